/*
 * Keeps a list of SourceDataModel items in an order chosen by a sort key, for WPF views that bind
 * to an ObservableCollection. Assigning SortType stores the key and re-sorts straight away. The
 * items are copied out and ordered with LINQ into a new collection. The live collection is then
 * cleared and refilled in that order. Sorting happens only on that assignment, so items added
 * later stay where Add puts them until SortType is set again.
 */
using System.Linq;
using System.Collections.ObjectModel;

namespace WpfLibrary.Models
{
    public class SourceDataModelCollection : ObservableCollection<SourceDataModel>
    {
        /// <summary>
        /// Starts as Filename, but nothing is sorted until SortType is first assigned.
        /// </summary>
        private SortKey _sortType = SortKey.Filename;

        /// <summary>
        /// Each sortable property has an ascending member and a separate Descending member, so the
        /// direction is part of the key and not a separate flag.
        /// </summary>
        public enum SortKey
        {
            IsEdited,
            Filename,
            Length,
            Bit,
            Rate,
            ChannelCount,
            PlayStart,
            PlayEnd,
            RMS,
            Gain,

            IsEditedDescending,
            FilenameDescending,
            LengthDescending,
            BitDescending,
            RateDescending,
            ChannelCountDescending,
            PlayStartDescending,
            PlayEndDescending,
            RMSDescending,
            GainDescending,
        }

        public SortKey SortType
        {
            // Re-sorts on every assignment, even when the new key equals the current one, so
            // setting the same key again refreshes the order after items were added.
            set
            {
                // The field has to be written before Sort runs, because Sort(ref) reads _sortType
                // to pick the key; the other order would sort by the old key.
                this._sortType = value;
                this.Sort();
            }
            get
            {
                return this._sortType;
            }
        }

        /// <summary>
        /// Moves all items into a temporary collection, sorts it, then refills this instance,
        /// keeping the same collection object that bindings hold.
        /// </summary>
        private void Sort()
        {
            // The current instance cannot be passed by ref, so a new collection holds the items
            // for Sort(ref) to replace.
            SourceDataModelCollection data = new SourceDataModelCollection();
            foreach (SourceDataModel model in this)
            {
                data.Add(model);
            }
            // After this call, data points to the new sorted collection built inside Sort(ref),
            // not to the copy made above.
            this.Sort(ref data);
            // Clear raises a Reset notification and each Add below raises one more, so bound views
            // see the list emptied and rebuilt item by item; an empty collection just stays empty.
            this.Clear();
            foreach (SourceDataModel model in data)
            {
                this.Add(model);
            }
        }

        /// <summary>
        /// Orders models by the key in this instance's _sortType and replaces the caller's
        /// reference with a new sorted collection; the collection passed in is left unchanged.
        /// </summary>
        private void Sort(ref SourceDataModelCollection models)
        {
            SourceDataModelCollection datas = new SourceDataModelCollection();
            IOrderedEnumerable<SourceDataModel> orderedEnumerable;
            // The switch reads this._sortType; datas, like any new instance, holds the default
            // Filename key, which plays no part here.
            switch (this._sortType)
            {
                case SortKey.IsEdited:
                    // LINQ OrderBy is stable, so items with equal keys keep their current relative
                    // order; sorting by Filename and then by IsEdited leaves each IsEdited group
                    // in filename order.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.IsEdited);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.IsEditedDescending:
                    // OrderByDescending is also stable, so ties keep their existing order and are
                    // not reversed.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.IsEdited);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.Filename:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.Filename);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.FilenameDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.Filename);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.Length:
                    // For lengths 3, 1, 2 this yields 1, 2, 3, and LengthDescending below yields
                    // 3, 2, 1.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.Length);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.LengthDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.Length);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.Bit:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.Bit);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.BitDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.Bit);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.Rate:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.Rate);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.RateDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.Rate);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.ChannelCount:
                    // Equal channel counts are common, so the order among them comes from whatever
                    // key was applied before.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.ChannelCount);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.ChannelCountDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.ChannelCount);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.PlayStart:
                    // The PlayStart key sorts on the PlayStartSample property.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.PlayStartSample);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.PlayStartDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.PlayStartSample);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.PlayEnd:
                    // The PlayEnd key sorts on the PlayEndSample property.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.PlayEndSample);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.PlayEndDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.PlayEndSample);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.RMS:
                    // The RMS key sorts on the RMSRatio property.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.RMSRatio);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.RMSDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.RMSRatio);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.Gain:
                    // Gain sorts ascending here and descending in the next case, using the
                    // property's default comparer.
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderBy(x => x.Gain);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    models = datas;
                    break;
                case SortKey.GainDescending:
                    orderedEnumerable = models.Cast<SourceDataModel>().OrderByDescending(x => x.Gain);
                    foreach (SourceDataModel data in orderedEnumerable)
                    {
                        datas.Add(data);
                    }
                    // Each case ends by swapping the caller's reference to the sorted collection;
                    // a key that matches no case leaves models as it was, so Sort refills the
                    // items in their current order.
                    models = datas;
                    break;
            }
        }
    }
}
