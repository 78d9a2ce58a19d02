/*
 * Keeps an observable list of library entries and reorders it by one chosen column, ascending or
 * descending. Sort runs a LINQ orderby query over the current items and copies the result into a
 * temporary collection. It then clears this collection and adds the items back in the new order.
 * Because it does not move items in place, observers get one Reset notification from Clear and
 * then one Add notification per item, and the list is briefly empty between the two.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoundBrowser.Models
{
    /// <summary>
    /// Everything except Sort comes from ObservableCollection, so code bound to this list receives
    /// the change notifications raised by Clear and Add below.
    /// </summary>
    public class LibraryDataModelCollection : ObservableCollection<LibraryDataModel>
    {
        /// <summary>
        /// Each column has an ascending member, and a Descending member with the same stem appears
        /// later in the same order. Sort reads the same property for both members of a pair.
        /// Several names differ from the property they sort by: Time uses Duration, Channel uses
        /// ChannelCount, Filename uses FilenameWithoutDirectory, Size uses FileSize, Type uses
        /// TypeName, Date uses FileDate and Groups uses GroupString.
        /// </summary>
        public enum LibrarySortKey
        {
            Title,
            Time,
            Artist,
            AlbumArtist,
            Year,
            Comment,
            Genre,
            Composer,
            Track,
            Disc,
            Channel,
            Bit,
            Rate,
            Bitrate,
            LoopPoint,
            Filename,
            Size,
            Type,
            Date,
            DirectoryName,
            AddedDate,
            Groups,
            Memo,
            Lock,
            TitleDescending,
            TimeDescending,
            ArtistDescending,
            AlbumArtistDescending,
            YearDescending,
            CommentDescending,
            GenreDescending,
            ComposerDescending,
            TrackDescending,
            DiscDescending,
            ChannelDescending,
            BitDescending,
            RateDescending,
            BitrateDescending,
            LoopPointDescending,
            FilenameDescending,
            SizeDescending,
            TypeDescending,
            DateDescending,
            DirectoryNameDescending,
            AddedDateDescending,
            GroupsDescending,
            MemoDescending,
            LockDescending,
        }

        /// <summary>
        /// Replaces the current order with the order for sortKey. Each case orders by one property
        /// with its type's default comparer. OrderBy and OrderByDescending are stable sorts, so
        /// items with equal keys keep the relative order they had before the call. Sorting by a
        /// second key and then by a first key therefore gives a two-level order.
        /// </summary>
        public void Sort(LibrarySortKey sortKey)
        {
            // Holds the sorted snapshot. The query is lazy and reads from this collection, so
            // every item must be copied out before Clear runs. If Clear came first, the query
            // would see an empty source. Adding to this collection while the query enumerates it
            // would throw, because ObservableCollection does not allow changes during enumeration.
            var tmpCollection = new LibraryDataModelCollection();
            // The cases follow the enum's layout, with all ascending keys first and then all
            // descending keys. A new enum member needs its own case here.
            switch (sortKey)
            {
                // The explicit LibraryDataModel range type adds a Cast over items that already
                // have that type, so it changes nothing. For example, titles B, A, B′ (two entries
                // that share the title B) come out as A, B, B′, because the stable sort keeps B
                // ahead of B′.
                case LibrarySortKey.Title: foreach (var x in from LibraryDataModel x in this orderby x.Title select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Time: foreach (var x in from LibraryDataModel x in this orderby x.Duration select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Artist: foreach (var x in from LibraryDataModel x in this orderby x.Artist select x) tmpCollection.Add(x); break;
                case LibrarySortKey.AlbumArtist: foreach (var x in from LibraryDataModel x in this orderby x.AlbumArtist select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Year: foreach (var x in from LibraryDataModel x in this orderby x.Year select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Comment: foreach (var x in from LibraryDataModel x in this orderby x.Comment select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Genre: foreach (var x in from LibraryDataModel x in this orderby x.Genre select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Composer: foreach (var x in from LibraryDataModel x in this orderby x.Composer select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Track: foreach (var x in from LibraryDataModel x in this orderby x.Track select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Disc: foreach (var x in from LibraryDataModel x in this orderby x.Disc select x) tmpCollection.Add(x); break;
                // Channel sorts by ChannelCount, so ordering is numeric if that property is
                // numeric, and follows that property's own comparer otherwise.
                case LibrarySortKey.Channel: foreach (var x in from LibraryDataModel x in this orderby x.ChannelCount select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Bit: foreach (var x in from LibraryDataModel x in this orderby x.Bit select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Rate: foreach (var x in from LibraryDataModel x in this orderby x.Rate select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Bitrate: foreach (var x in from LibraryDataModel x in this orderby x.Bitrate select x) tmpCollection.Add(x); break;
                case LibrarySortKey.LoopPoint: foreach (var x in from LibraryDataModel x in this orderby x.LoopPoint select x) tmpCollection.Add(x); break;
                // Sorting uses only the file name without its directory, so files with the same
                // name in different folders compare as equal. They keep their previous relative
                // order.
                case LibrarySortKey.Filename: foreach (var x in from LibraryDataModel x in this orderby x.FilenameWithoutDirectory select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Size: foreach (var x in from LibraryDataModel x in this orderby x.FileSize select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Type: foreach (var x in from LibraryDataModel x in this orderby x.TypeName select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Date: foreach (var x in from LibraryDataModel x in this orderby x.FileDate select x) tmpCollection.Add(x); break;
                case LibrarySortKey.DirectoryName: foreach (var x in from LibraryDataModel x in this orderby x.DirectoryName select x) tmpCollection.Add(x); break;
                case LibrarySortKey.AddedDate: foreach (var x in from LibraryDataModel x in this orderby x.AddedDate select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Groups: foreach (var x in from LibraryDataModel x in this orderby x.GroupString select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Memo: foreach (var x in from LibraryDataModel x in this orderby x.Memo select x) tmpCollection.Add(x); break;
                case LibrarySortKey.Lock: foreach (var x in from LibraryDataModel x in this orderby x.Lock select x) tmpCollection.Add(x); break;
                // From here on each case mirrors the matching ascending case but adds descending.
                // With the titles above, B, A, B′ becomes B, B′, A, because equal keys still keep
                // their earlier order rather than being reversed.
                case LibrarySortKey.TitleDescending: foreach (var x in from LibraryDataModel x in this orderby x.Title descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.TimeDescending: foreach (var x in from LibraryDataModel x in this orderby x.Duration descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.ArtistDescending: foreach (var x in from LibraryDataModel x in this orderby x.Artist descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.AlbumArtistDescending: foreach (var x in from LibraryDataModel x in this orderby x.AlbumArtist descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.YearDescending: foreach (var x in from LibraryDataModel x in this orderby x.Year descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.CommentDescending: foreach (var x in from LibraryDataModel x in this orderby x.Comment descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.GenreDescending: foreach (var x in from LibraryDataModel x in this orderby x.Genre descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.ComposerDescending: foreach (var x in from LibraryDataModel x in this orderby x.Composer descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.TrackDescending: foreach (var x in from LibraryDataModel x in this orderby x.Track descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.DiscDescending: foreach (var x in from LibraryDataModel x in this orderby x.Disc descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.ChannelDescending: foreach (var x in from LibraryDataModel x in this orderby x.ChannelCount descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.BitDescending: foreach (var x in from LibraryDataModel x in this orderby x.Bit descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.RateDescending: foreach (var x in from LibraryDataModel x in this orderby x.Rate descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.BitrateDescending: foreach (var x in from LibraryDataModel x in this orderby x.Bitrate descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.LoopPointDescending: foreach (var x in from LibraryDataModel x in this orderby x.LoopPoint descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.FilenameDescending: foreach (var x in from LibraryDataModel x in this orderby x.FilenameWithoutDirectory descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.SizeDescending: foreach (var x in from LibraryDataModel x in this orderby x.FileSize descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.TypeDescending: foreach (var x in from LibraryDataModel x in this orderby x.TypeName descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.DateDescending: foreach (var x in from LibraryDataModel x in this orderby x.FileDate descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.DirectoryNameDescending: foreach (var x in from LibraryDataModel x in this orderby x.DirectoryName descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.AddedDateDescending: foreach (var x in from LibraryDataModel x in this orderby x.AddedDate descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.GroupsDescending: foreach (var x in from LibraryDataModel x in this orderby x.GroupString descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.MemoDescending: foreach (var x in from LibraryDataModel x in this orderby x.Memo descending select x) tmpCollection.Add(x); break;
                case LibrarySortKey.LockDescending: foreach (var x in from LibraryDataModel x in this orderby x.Lock descending select x) tmpCollection.Add(x); break;
            }
            // Runs only after the snapshot is complete. Observers receive a single Reset here, and
            // the collection holds no items until the loop below finishes.
            Clear();
            // Re-adds the same item instances in sorted order, raising one Add notification each.
            // The item count and object references are the same as before the call; only their
            // positions change.
            foreach (var item in tmpCollection) Add(item);
        }
    }
}
