/*
 * Keeps a list of named groups with integer IDs, and gives each group the check, selection and
 * activity state that a list view binds to. The collection type adds, renames, removes and looks
 * up groups. It matches names without regard to case and gives a new group the lowest non-negative
 * ID not in use. CloneGroups and SyncGroups build or update a separate name-sorted collection that
 * holds only IDs and names, so an edited copy can be kept in step with this list. GetGroupString
 * turns a list of group IDs into readable text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using WpfLibrary.Models;
using System.Data;
using System.Windows.Media;
using WpfLibrary.CustomControls;

namespace SoundBrowser.Models
{
    public class LibraryGroupModel : ModelBase
    {
        #region Member

        /// <summary>
        /// -1 means the group has no ID yet; GetGroupID also returns -1 for a name it cannot find.
        /// </summary>
        private int _gruopID = -1;  
        public int GroupID
        {
            get { return _gruopID; }
            set { _gruopID = value; OnPropertyChanged("GroupID"); }
        }

        private string _gruopName = string.Empty;
        public string GroupName
        {
            get { return _gruopName; }
            set { _gruopName = value; OnPropertyChanged("GroupName"); }
        }

        private bool _isChecked = false;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value;OnPropertyChanged("IsChecked"); }
        }

        private bool _isActive = true;

        /// <summary>
        /// This only repaints while the group is selected, switching between the active and the
        /// deactivated selection brushes; an unselected row keeps the plain brushes whatever this
        /// value is.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    if (_isSelected)
                    {
                        this._backgroundBrush = _isActive ? CustomListView.Config.SelectedBackgroundBrush : CustomListView.Config.DeactiveSelectedBackgroundBrush;
                        this._borderBrush = _isActive ? CustomListView.Config.SelectedBorderBrush : CustomListView.Config.DeactiveSelectedBorderBrush;
                        OnPropertyChanged("BackgroundBrush");
                        OnPropertyChanged("BorderBrush");
                    }
                }
            }
        }

        private bool _isSelected = false;

        /// <summary>
        /// The brush pair comes from both flags: selected and active gives the selected brushes,
        /// selected and inactive gives the deactivated selection brushes, and unselected gives the
        /// plain list brushes. Nothing is raised when the value does not change.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;               
                    if (_isSelected)
                    {
                        if (_isActive)
                        {
                            this._backgroundBrush = CustomListView.Config.SelectedBackgroundBrush;
                            this._borderBrush = CustomListView.Config.SelectedBorderBrush;
                        }
                        else
                        {
                            this._backgroundBrush = CustomListView.Config.DeactiveSelectedBackgroundBrush;
                            this._borderBrush = CustomListView.Config.DeactiveSelectedBorderBrush;
                        }
                    }
                    else
                    {
                        this._backgroundBrush = CustomListView.Config.BackgroundBrush;
                        this._borderBrush = CustomListView.Config.BorderBrush;
                    }
                    OnPropertyChanged("BackgroundBrush");
                    OnPropertyChanged("BorderBrush");
                }
            }
        }

        /// <summary>
        /// The brushes have no setters, so only IsSelected and IsActive change them, and those
        /// setters raise the notifications by name.
        /// </summary>
        private Brush _backgroundBrush = CustomListView.Config.BackgroundBrush;
        public Brush BackgroundBrush
        {
            get { return _backgroundBrush; }
        }

        private Brush _borderBrush = CustomListView.Config.BorderBrush;
        public Brush BorderBrush
        {
            get { return _borderBrush; }
        }
        public LibraryGroupModel Model
        {
            get { return this; }
        }

        /// <summary>
        /// CloneGroups and SyncGroups do not copy this collection.
        /// </summary>
        private LibraryGroupModelCollection _childModels = new LibraryGroupModelCollection();
        public LibraryGroupModelCollection ChildModels
        {
            get { return _childModels; }
        }

        #endregion Member
    }

    public class LibraryGroupModelCollection : ObservableCollection<LibraryGroupModel>
    {
        /// <summary>
        /// The sorted items are copied into a temporary collection first, because the OrderBy query
        /// is deferred and clearing this list before enumerating it would leave the query nothing
        /// to read. Ordering uses the default string comparer.
        /// </summary>
        private void SortByGroupName()
        {
            IOrderedEnumerable<LibraryGroupModel> sortQuery =
                this.Cast<LibraryGroupModel>().OrderBy(x => x.GroupName);
            LibraryGroupModelCollection temps = new LibraryGroupModelCollection();
            foreach (LibraryGroupModel model in sortQuery)
            {
                temps.Add(model);
            }
            this.Clear();
            foreach (LibraryGroupModel model in temps)
            {
                this.Add(model);
            }
        }

        /// <summary>
        /// Returns new, name-sorted group objects that carry only ID and name; check, selection and
        /// child groups keep their defaults, and edits to the copy leave this list untouched.
        /// </summary>
        public LibraryGroupModelCollection CloneGroups()
        {
            LibraryGroupModelCollection groups = new LibraryGroupModelCollection();
            foreach (LibraryGroupModel group in this)
            {
                LibraryGroupModel newGroup = new LibraryGroupModel();
                newGroup.GroupID = group.GroupID;
                newGroup.GroupName = group.GroupName;
                groups.Add(newGroup);
            }
            groups.SortByGroupName();
            return groups;
        }
        /// <summary>
        /// The first pass walks models from the end so that RemoveAt does not shift entries not yet
        /// visited. It renames each entry after the group here with the same ID, or removes it when
        /// that ID is gone. The second pass adds any group whose exact, case-sensitive name is
        /// missing from models. With this list holding 1:Drums and 2:Bass, and models holding
        /// 1:Drum and 5:Pad, entry 1 is renamed to Drums, entry 5 is removed, and 2:Bass is added.
        /// </summary>
        public void SyncGroups(LibraryGroupModelCollection models)
        {
            IEnumerable<LibraryGroupModel> query;
            for (int i = models.Count - 1; i >= 0; i--)
            {
                query = from m in this where m.GroupID == models[i].GroupID select m;
                if (query.Any())
                {
                    models[i].GroupName = query.First().GroupName;
                }
                else
                {
                    models.RemoveAt(i);
                }
            }
            foreach (LibraryGroupModel model in this)
            {
                query = from m in models where m.GroupName == model.GroupName select m;
                if (!query.Any())
                {
                    LibraryGroupModel temp = new LibraryGroupModel();
                    temp.GroupID = model.GroupID;
                    temp.GroupName = model.GroupName;
                    models.Add(temp);
                }
            }

            models.SortByGroupName();
        }

        /// <summary>
        /// Returns false when the name already exists, ignoring case. Otherwise it counts up from 0
        /// to the first free ID, so with IDs 0, 1 and 3 the new group gets 2. The new group is
        /// appended at the end rather than sorted.
        /// </summary>
        public bool AddGroup(string groupName)
        {
            if ((from c in this where string.Compare(c.GroupName, groupName, true) == 0 select c).Any())
            {
                return false;
            }
            int id = 0;
            while ((from c in this where c.GroupID == id select c).Any())
            {
                id++;
            }
            LibraryGroupModel gmodel = new LibraryGroupModel();
            gmodel.GroupID = id;
            gmodel.GroupName = groupName;
            this.Add(gmodel);
            return true;
        }

        /// <summary>
        /// Fails when no group matches oldName, or when a different group already uses newName,
        /// both ignoring case. The matched group is left out of the clash check, so a change of
        /// case only, such as drums to Drums, succeeds.
        /// </summary>
        public bool ChangeGroupName(string oldName, string newName)
        {
            IEnumerable<LibraryGroupModel> models = from res in this where string.Compare(res.GroupName, oldName, true) == 0 select res;
            if (models.Any())
            {
                if ((from res in this where string.Compare(res.GroupName, newName, true) == 0 && res != models.First() select res).Any())
                {
                    return false;
                }
                models.First().GroupName = newName;
                return true;
            }
            return false;
        }

        public bool RemoveGroup(string groupName)
        {
            IEnumerable<LibraryGroupModel> models = from res in this where string.Compare(res.GroupName, groupName, true) == 0 select res;
            if (models.Any())
            {
                this.Remove(models.First());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the ID of the first case-insensitive name match, or -1 when none exists.
        /// </summary>
        public int GetGroupID(string groupName)
        {
            var model = from res in this where string.Compare(res.GroupName, groupName, true) == 0 select res;
            if(model.Any())
            {
                return model.First().GroupID;
            }
            return -1;
        }

        /// <summary>
        /// Joins the names for the IDs in model.Groups with " | " in list order. An unknown ID adds
        /// no name but keeps its separator, so IDs 0, 7 and 2, where 0 is Drums, 2 is Bass and 7 is
        /// unknown, give "Drums |  | Bass". An empty list gives an empty string.
        /// </summary>
        public string GetGroupString(LibraryDataModel model)
        {
            StringBuilder sb = new StringBuilder();
            IEnumerable<LibraryGroupModel> models;
            for (int i = 0; i < model.Groups.Count; i++)
            {
                models = from res in this where res.GroupID == model.Groups[i] select res;
                if (models.Any())
                {
                    sb.Append(models.First().GroupName);
                }

                if (i != model.Groups.Count - 1)
                {
                    sb.Append(" | ");
                }
            }
            return sb.ToString();
        }
    }
}
