/*
 * Orders FileListView.FileDataInfo entries for a list view by the column chosen in Key, in the
 * direction chosen in Order. When sorting by name or date, entries whose FileSize is -1 come
 * before all others, and descending order negates the result, which moves that group to the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace UtilityLibrary
{
    /// <summary>
    /// リストビュー表示に使用するファイル情報を比較し、比較結果を返すプログラム
    /// </summary>
    public class FileListComparer : System.Collections.Generic.IComparer<FileListView.FileDataInfo>
    {
        /// <summary>
        /// ソートするとき使用.
        /// </summary>
        public enum SortKey
        {
            fileName = 0,
            fileSize = 1,
            fileType = 2,
            fileDate = 3
        }
        /// <summary>
        /// Defaults to fileName, the enum's zero value, until set.
        /// </summary>
        public SortKey Key;
        public SortOrder Order = SortOrder.Ascending;

        public int Compare(FileListView.FileDataInfo x, FileListView.FileDataInfo y)
        {
            int c = 0;
            FileListView.FileDataInfo ix = x;
            FileListView.FileDataInfo iy = y;

            switch(Key)
            {
                case SortKey.fileName:
                    // If only x has size -1 it sorts first. For example, sizes -1 and 200 give -1.
                    // Pairs where both or neither are -1 fall through to the name comparison.
                    if (ix.FileSize == -1 && iy.FileSize != -1)
                    {
                        c = -1;
                    }
                    else if (ix.FileSize != -1 && iy.FileSize == -1)
                    {
                        c = 1;
                    }
                    else
                    {
                        // Case-sensitive and culture-aware, unlike the extension comparison below.
                        c = string.Compare(ix.FileName, iy.FileName);
                    }
                    break;
                case SortKey.fileSize:
                    // A size of -1 is below any size of zero or more, so this key needs no special
                    // case.
                    c = ix.FileSize.CompareTo(iy.FileSize);
                    break;
                case SortKey.fileType:
                    c = string.Compare(Path.GetExtension(ix.FileName), Path.GetExtension(iy.FileName), true);
                    break;
                case SortKey.fileDate:
                    if (ix.FileSize == -1 && iy.FileSize != -1)
                    {
                        c = -1;
                    }
                    else if (ix.FileSize != -1 && iy.FileSize == -1)
                    {
                        c = 1;
                    }
                    else
                    {
                        c = DateTime.Compare(ix.Date, iy.Date);
                    }
                    break;
            }

            if(Order == SortOrder.Descending)
            {
                // Flipping the sign reverses every key, including the -1 grouping.
                c = -c;
            }

            return c;
        }
    }
}
