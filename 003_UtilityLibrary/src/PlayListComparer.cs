/*
 * Orders audio file entries for a playlist by one chosen field, with the sort direction held
 * alongside it. Callers set Key and Order before sorting, and each Compare call reads both. Text
 * fields compare with string.Compare, numeric fields by subtraction and dates with
 * DateTime.Compare; the sign is then flipped for descending order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UtilityLibrary
{
    public class PlayListComparer : IComparer<AudioInfo.AudioFileInfo>
    {
        public enum SortKey
        {
            TagTitle,
            TagArtist,
            TagAlbum,
            TagYear,
            TagComment,
            Format,
            Duration,
            Size,
            Date,
            Bit,
            Rate,
            Channel,
            Path
        };

        /// <summary>
        /// Chooses which field Compare reads; it can be changed between sorts without making a new
        /// comparer.
        /// </summary>
        public SortKey Key = SortKey.TagTitle;
        /// <summary>
        /// Only Descending changes the result; any other SortOrder value, including None, sorts
        /// ascending.
        /// </summary>
        public SortOrder Order = SortOrder.Ascending;

        public int Compare(AudioInfo.AudioFileInfo x, AudioInfo.AudioFileInfo y)
        {
            int result = 0;
            AudioInfo.AudioFileInfo a = x;
            AudioInfo.AudioFileInfo b = y;
            switch (Key)
            {
                case SortKey.TagTitle:
                    // An empty title is replaced by the file name without its directory, so
                    // untitled entries sort among titled ones by name.
                    string A = a.TagTitle;
                    string B = b.TagTitle;
                    if (A == "") A = System.IO.Path.GetFileName(a.FileName);
                    if (B == "") B = System.IO.Path.GetFileName(b.FileName);
                    // string.Compare is culture-sensitive and ranks null before any non-null
                    // string.
                    result = string.Compare(A, B);
                    break;
                case SortKey.TagArtist:
                    result = string.Compare(a.TagArtist, b.TagArtist);
                    break;
                case SortKey.TagAlbum:
                    result = string.Compare(a.TagAlbum, b.TagAlbum);
                    break;
                case SortKey.TagYear:
                    result = string.Compare(a.TagYear, b.TagYear);
                    break;
                case SortKey.TagComment:
                    result = string.Compare(a.TagComment, b.TagComment);
                    break;
                case SortKey.Bit:
                    result = a.Bit - b.Bit;
                    break;
                case SortKey.Channel:
                    result = a.Channel - b.Channel;
                    break;
                case SortKey.Date:
                    result = DateTime.Compare(a.Date, b.Date);
                    break;
                case SortKey.Duration:
                    // The cast to int drops the fraction, so durations 0.5 apart give 0 and count
                    // as equal.
                    result = (int)(a.Duration - b.Duration);
                    break;
                case SortKey.Format:
                    result = string.Compare(a.FormatName, b.FormatName);
                    break;
                case SortKey.Rate:
                    result = a.Rate - b.Rate;
                    break;
                case SortKey.Size:
                    result = (int)(a.FileSize - b.FileSize);
                    break;
                case SortKey.Path:
                    result = string.Compare(a.FileName, b.FileName);
                    break;
                // No case matches here, so result stays 0 and every pair counts as equal.
                default:
                    break;
            }

            // Negating after the switch reverses every key the same way, e.g. 3 becomes -3.
            if (Order == SortOrder.Descending) result = -result;
            return result;
        }
    }
}
