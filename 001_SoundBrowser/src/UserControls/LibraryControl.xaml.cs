/*
 * A WPF control for browsing a sound library. It hosts a library list view, a group tree view, a
 * path bar and a search combo box, and passes their events on to its own listeners. Settings
 * shared by every instance (group panel width and visibility, search history) sit in the static
 * Config class and go to and from XML. If the shared LibraryViewModel is still Loading at
 * construction, the control disables itself, shows a wait cursor and keeps the requested browse
 * status; LibraryViewModel_LibraryUpdateEnd later enables it, binds the groups and replays that
 * status. Free must be called before the control is dropped, because the static view-model events
 * keep a reference to it until they are unsubscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml.Linq;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;
using SoundBrowser.CustomControls;

namespace SoundBrowser.UserControls
{
    public partial class LibraryControl : UserControl
    {
        /// <summary>
        /// Static settings shared by all LibraryControl instances and saved as one XML element; a
        /// change made through one control is seen by every other.
        /// </summary>
        public static class Config
        {
            public const string XELEMENT_NAME = "LibraryControl";

            /// <summary>
            /// Writes only GroupWidth and ShowGroupPanel as child elements of an element named
            /// LibraryControl; SearchWords is not written here.
            /// </summary>
            public static XElement GetConfigElement()
            {
                XElement element = new XElement(XELEMENT_NAME);

                element.Add(new XElement("GroupWidth", GroupWidth));
                element.Add(new XElement("ShowGroupPanel", ShowGroupPanel));

                return element;
            }

            /// <summary>
            /// Ignores any element with a different name. The current field value is passed as the
            /// last argument of each parse helper, so the value from the element replaces it.
            /// </summary>
            public static void SetCongifElement(XElement element)
            {
                if (element.Name == XELEMENT_NAME)
                {
                    GroupWidth = Utility.ParseDoubleElement(element, "GroupWidth", GroupWidth);
                    ShowGroupPanel = Utility.ParseBoolElement(element, "ShowGroupPanel", ShowGroupPanel);
                }
            }

            /// <summary>
            /// -1 means no width has been recorded yet; IsShowGroupPanel then sizes the group
            /// column to Auto instead of a fixed width.
            /// </summary>
            public static double GroupWidth = -1;
            public static bool ShowGroupPanel = false;
            /// <summary>
            /// Search history, most recent first. SearchLibrary caps it at 20 entries, and the
            /// search box drop-down is rebuilt from it each time it opens.
            /// </summary>
            public static List<string> SearchWords = new List<string>();
        }

        public delegate void RootChangedhandler(object sender, string path);
        public event RootChangedhandler RootChanged;
        public event EventHandler DisplayItemCountChanged;
        public event EventHandler GroupPanelVisibleChanged;
        public event FileListView.FileDoubleClickedHandler FileDoubleClicked;
        public event CustomListView.ListViewItemsHandler SelectStatusChanged;
        public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;
        /// <summary>
        /// IME state saved when the search box loses focus and restored when it gets focus again;
        /// it is static, so all instances share one value.
        /// </summary>
        private static InputMethodState _imeMode = InputMethodState.DoNotCare;
        private static SolidColorBrush _arrowBrush = new SolidColorBrush(Color.FromRgb(0x82, 0x82, 0x82));

        /// <summary>
        /// Browse status kept while the library is loading, replayed and then set back to null at
        /// the end of the update. While it is set, SearchWord and IsSearchResult read it, because
        /// the list view has not run the search yet.
        /// </summary>
        private BrowserControl.BrowseStatus _status;

        public bool SearchBoxIsFocused
        {
            get { return searchComboBox.IsKeyboardFocusWithin; }
        }
        public SoundBrowser.CustomControls.LibraryListView ActiveList
        {
            get
            {
                return libraryListView;
            }
        }

        private string _activeRootDisplayName = string.Empty;
        public string ActiveRootDisplayName
        {
            get { return _activeRootDisplayName; }
        }

        /// <summary>
        /// Cached in a static field, so the My Music icon is looked up once for all instances;
        /// RemoveEvent clears it, so the next read fetches it again.
        /// </summary>
        private static BitmapSource _activeRootIcon = null;
        public BitmapSource ActiveRootIcon
        {
            get
            {
                if (_activeRootIcon == null)
                {
                    _activeRootIcon = Shell.GetIcon(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
                }
                return _activeRootIcon;
            }
        }
        /// <summary>
        /// Returns the pending status's search word while loading; after that it returns the list
        /// view's own value.
        /// </summary>
        public string SearchWord
        {
            get
            {
                if (_status != null)
                {
                    return _status.SearchWord;
                }
                return libraryListView.SearchWord; 
            }
        }
        /// <summary>
        /// While a status is pending, any non-empty search word counts as a search result, even
        /// though no search has run yet.
        /// </summary>
        public bool IsSearchResult
        {
            get 
            {
                if (_status != null)
                {
                    return _status.SearchWord != string.Empty;
                }
                return libraryListView.IsSearchResult;
            }
        } 
        public string Root
        {
            get
            {
                return libraryListView.Root;
            }
        }
        public bool IsShowHidden
        {
            get
            {
                return pathBar.IsShowHidden;
            }
            set 
            {
                pathBar.IsShowHidden = value;
            }
        }

        /// <summary>
        /// The tree view's IsEnabled serves as the visibility flag. Hiding sets both the group and
        /// splitter columns to zero width; showing restores the recorded Config.GroupWidth, or Auto
        /// if the width is still -1.
        /// </summary>
        public bool IsShowGroupPanel
        {
            get
            {
                return libraryGroupTreeView.IsEnabled;
            }
            set
            {
                if (value)
                {
                    libraryGroupTreeView.IsEnabled = true;
                    if (Config.GroupWidth != -1)
                    {
                        groupColumn.Width = new GridLength(Config.GroupWidth);
                    }
                    else
                    {
                        groupColumn.Width = GridLength.Auto;
                    }
                    splitterColumn.Width = GridLength.Auto;
                }
                else
                {
                    libraryGroupTreeView.IsEnabled = false;
                    groupColumn.Width = new GridLength(0);
                    splitterColumn.Width = new GridLength(0);
                }
            }
        }

        /// <summary>
        /// Creates a control with no browse status to restore. If the library is still loading, the
        /// control stays disabled with a wait cursor and an empty path until LibraryUpdateEnd;
        /// otherwise it opens on an empty root at once.
        /// </summary>
        public LibraryControl()
        {
            this.InitializeComponent();
            SetEvent();

            if (ViewModels.LibraryViewModel.LibraryStatus == SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Loading)
            {
                _status = null;
                this.IsEnabled = false;
                pathBar.CurrentPath = string.Empty;
                _activeRootDisplayName = string.Empty;
                if (RootChanged != null)
                {
                    RootChanged(this, pathBar.CurrentPath);
                }
                this.Cursor = Cursors.Wait;
            }
            else
            {
                // An empty root is the same call the all-library button makes.
                SetRoot(string.Empty);
            }
        }

        /// <summary>
        /// Creates a control that restores the given status. While loading, it only shows the first
        /// path (when that path exists as a directory) and the search text, and keeps the status so
        /// LibraryUpdateEnd can apply it in full.
        /// </summary>
        public LibraryControl(BrowserControl.BrowseStatus status)
        {
            this.InitializeComponent();
            SetEvent();

            if (ViewModels.LibraryViewModel.LibraryStatus == SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Loading)
            {
                _status = status;
                this.IsEnabled = false;
                if (status.Paths.Count != 0 && Directory.Exists(status.Paths[0]))
                {
                    pathBar.CurrentPath = status.Paths[0];
                    _activeRootDisplayName = Shell.GetDisplayName(status.Paths[0]);
                }
                else
                {
                    pathBar.CurrentPath = string.Empty;
                    _activeRootDisplayName = string.Empty;
                }
                if (RootChanged != null)
                {
                    RootChanged(this, pathBar.CurrentPath);
                }
                searchComboBox.Text = status.SearchWord;
                this.Cursor = Cursors.Wait;
            }
            else
            {
                SetBrowseStatus(status);
            }
        }

        /// <summary>
        /// Unsubscribes from the static view-model events before freeing the child controls.
        /// Without this call, the static events would keep the control reachable.
        /// </summary>
        public void Free()
        {
            RemoveEvent();
            libraryListView.Free();
            libraryGroupTreeView.Free();
            pathBar.Free();
        }

        /// <summary>
        /// Takes a snapshot of the current view for later use with SetBrowseStatus. ActiveListIndex
        /// is always 0 because there is one list, the search word is recorded only for search
        /// results, and only checked group IDs are added.
        /// </summary>
        public BrowserControl.BrowseStatus GetBrowseStatus()
        {
            BrowserControl.BrowseStatus status = new BrowserControl.BrowseStatus();
            status.BrowserType = BrowserControl.BrowseStatus.BrowserTypes.Library;
            status.ActiveListIndex = 0;
            status.Paths.Add(libraryListView.Root);
            if (IsSearchResult)
            {
                status.SearchWord = searchComboBox.Text;
            }
            foreach (Models.LibraryGroupModel group in libraryListView.Groups)
            {
                if (group.IsChecked)
                {
                    status.Groups.Add(group.GroupID);
                }
            }

            return status;
        }

        /// <summary>
        /// Checks groups and applies the group filter first, then runs either the search or the
        /// root change. A non-empty search word wins over Paths, and a status with no search and no
        /// paths leaves the root unchanged. A null status opens the empty root.
        /// </summary>
        public void SetBrowseStatus(BrowserControl.BrowseStatus status)
        {
            if (status == null)
            {
                SetRoot(string.Empty);
                return;
            }

            foreach (Models.LibraryGroupModel group in libraryListView.Groups)
            {
                if (status.Groups.Contains(group.GroupID))
                {
                    group.IsChecked = true;
                }
                else
                {
                    group.IsChecked = false;
                }
            }
            libraryListView.ApplyGroup();

            if (status.SearchWord != string.Empty)
            {
                searchComboBox.Text = status.SearchWord;
                SearchLibrary();
            }
            else
            {
                if (status.Paths.Count != 0)
                {
                    SetRoot(status.Paths[0]);
                }
            }
        }

        /// <summary>
        /// Sets up templates, the icon and event handlers. Groups are cloned and bound only when
        /// the library is not Loading; otherwise LibraryViewModel_LibraryUpdateEnd binds them. The
        /// progress row is filled in at once if an update is already running.
        /// </summary>
        private void SetEvent()
        {
            groupButton.Template = ViewTemplate.FlatButtonTemplate;
            allLibraryButton.Template = ViewTemplate.FlatButtonTemplate;
            libraryImage.Source = ActiveRootIcon;

            libraryListView.PreviewKeyDown += new KeyEventHandler(libraryListView_PreviewKeyDown);

            //event
            ViewModels.LibraryViewModel.LibraryUpdateStart += new EventHandler(LibraryViewModel_LibraryUpdateStart);
            ViewModels.LibraryViewModel.LibraryUpdateProgress += new ViewModels.LibraryViewModel.LibraryUpdateProgressHandler(LibraryViewModel_LibraryUpdateProgress);
            ViewModels.LibraryViewModel.LibraryUpdateEnd += new EventHandler(LibraryViewModel_LibraryUpdateEnd);
            ViewModels.LibraryViewModel.GroupsUpdated += new EventHandler(Groups_GroupsUpdated);

            IsShowGroupPanel = Config.ShowGroupPanel;

            if (ViewModels.LibraryViewModel.LibraryStatus != SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Loading)
            {
                // Each control works on its own clone of the groups, so checking a group here
                // filters only this control's list; Groups_GroupsUpdated keeps the clone in step
                // with the view model.
                libraryListView.Groups = ViewModels.LibraryViewModel.Groups.CloneGroups();
                libraryGroupTreeView.ItemsSource = libraryListView.Groups;
            }

            if (ViewModels.LibraryViewModel.LibraryStatus != SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Idle)
            {
                UpdateProgress();
            }
        }

        /// <summary>
        /// Removing with a new delegate instance works because delegates compare equal when their
        /// target and method match. ItemsSource is cleared to release the bound group list.
        /// </summary>
        private void RemoveEvent()
        {
            _activeRootIcon = null;

            libraryImage.Source = null;

            libraryListView.PreviewKeyDown -= new KeyEventHandler(libraryListView_PreviewKeyDown);

            //event
            ViewModels.LibraryViewModel.LibraryUpdateStart -= new EventHandler(LibraryViewModel_LibraryUpdateStart);
            ViewModels.LibraryViewModel.LibraryUpdateProgress -= new ViewModels.LibraryViewModel.LibraryUpdateProgressHandler(LibraryViewModel_LibraryUpdateProgress);
            ViewModels.LibraryViewModel.LibraryUpdateEnd -= new EventHandler(LibraryViewModel_LibraryUpdateEnd);
            ViewModels.LibraryViewModel.GroupsUpdated -= new EventHandler(Groups_GroupsUpdated);

            libraryGroupTreeView.ItemsSource = null;
        }

        /// <summary>
        /// Does nothing while the control is disabled during loading. The wait cursor covers the
        /// synchronous load; setting Cursor back to null returns to the inherited cursor.
        /// </summary>
        public void SetRoot(string root)
        {
            if (this.IsEnabled == false)
            {
                return;
            }

            Cursor = Cursors.Wait;
            libraryListView.SetRoot(root);
            Cursor = null;
        }

        /// <summary>
        /// A directory becomes the new root, an existing file is selected in the list, and any
        /// other path is ignored. Only the directory case goes through the IsEnabled check in
        /// SetRoot.
        /// </summary>
        public void Browse(string filename)
        {
            if (Directory.Exists(filename))
            {
                SetRoot(filename);
            }
            else if (File.Exists(filename))
            {
                libraryListView.SetSelectFile(filename);
            }
        }

        public void SearchBoxFocus()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            searchComboBox.Focus();
        }

        /// <summary>
        /// Maps the shared library status to the progress row. Idle collapses the row to zero
        /// height. The cancel button is disabled only for Loading and enabled for Adding and
        /// Updating, and the text shows the path being processed.
        /// </summary>
        private void UpdateProgress()
        {
            switch (ViewModels.LibraryViewModel.LibraryStatus)
            {
                case SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Idle:
                    progressRow.Height = new GridLength(0);
                    break;
                case SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Loading:
                    processTextBlock.Text = "Loading :" + ViewModels.LibraryViewModel.UpdatePath;
                    progressBar.Value = ViewModels.LibraryViewModel.UpdatePercentage;
                    cancelButton.IsEnabled = false;
                    progressRow.Height = GridLength.Auto;
                    break;
                case SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Adding:
                    processTextBlock.Text = "Adding :" + ViewModels.LibraryViewModel.UpdatePath;
                    progressBar.Value = ViewModels.LibraryViewModel.UpdatePercentage;
                    cancelButton.IsEnabled = true;
                    progressRow.Height = GridLength.Auto;
                    break;
                case SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Updating:
                    processTextBlock.Text = "Updating :" + ViewModels.LibraryViewModel.UpdatePath;
                    progressBar.Value = ViewModels.LibraryViewModel.UpdatePercentage;
                    cancelButton.IsEnabled = true;
                    progressRow.Height = GridLength.Auto;
                    break;
            }
        }

        /// <summary>
        /// Trims the text, searches, then moves the words to the front of the history. For example,
        /// with history [a, b, c], searching b gives [b, a, c]; a new 21st entry pushes the oldest
        /// one off the end. The path bar and display name are cleared because search results do not
        /// belong to one folder.
        /// </summary>
        private void SearchLibrary()
        {
            Cursor = Cursors.Wait;

            string words = searchComboBox.Text.Trim();
            libraryListView.Search(words);

            if (Config.SearchWords.Contains(words))
            {
                Config.SearchWords.Remove(words);
            }
            Config.SearchWords.Insert(0, words);
            while (Config.SearchWords.Count > 20)
            {
                Config.SearchWords.RemoveAt(Config.SearchWords.Count - 1);
            }
            searchComboBox.Text = words;

            pathBar.CurrentPath = string.Empty;
            _activeRootDisplayName = string.Empty;

            Cursor = null;
        }

        /// <summary>
        /// The trimmed text of an accepted dialog is passed to the view model; a cancelled or
        /// closed dialog (false or null) does nothing.
        /// </summary>
        public void AddGroup()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            InputWindow window = new InputWindow();     
            window.SetWindow(App.Current.MainWindow, "Input New Group Name", "Input New Group Name", "New Group", false);
            bool? ret = window.ShowDialog();
            if (ret.HasValue && ret.Value)
            {
                ViewModels.LibraryViewModel.AddGroup(window.inputTextBox.Text.Trim());
            }
        }

        /// <summary>
        /// Removes the group selected in the tree view, identified by its name; nothing happens if
        /// no group is selected.
        /// </summary>
        public void RemoveGroup()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryGroupTreeView.SelectedGroup != null)
            {
                ViewModels.LibraryViewModel.RemoveGroup(libraryGroupTreeView.SelectedGroup.GroupName);
            }
        }

        /// <summary>
        /// Renames only when the dialog is accepted and the trimmed name is non-empty and differs
        /// from the current one, so an unchanged name makes no view-model call.
        /// </summary>
        public void ChangeGroupName()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryGroupTreeView.SelectedGroup != null)
            {
                InputWindow window = new InputWindow();
                window.SetWindow(App.Current.MainWindow, "Change Group Name", "Input New Group Name", libraryGroupTreeView.SelectedGroup.GroupName, false);
                bool? ret = window.ShowDialog();
                if (ret.HasValue && ret.Value && window.inputTextBox.Text.Trim() != string.Empty && window.inputTextBox.Text.Trim() != libraryGroupTreeView.SelectedGroup.GroupName)
                {
                    ViewModels.LibraryViewModel.ChangeGroupName(libraryGroupTreeView.SelectedGroup.GroupName, window.inputTextBox.Text.Trim());
                }
            }
        }

        /// <summary>
        /// Clears every check on this control's cloned groups, then applies the now empty group
        /// filter again.
        /// </summary>
        public void UncheckAllGroup()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            foreach (Models.LibraryGroupModel group in libraryListView.Groups)
            {
                group.IsChecked = false;
            }
            libraryListView.ApplyGroup();
        }

        /// <summary>
        /// Applies to the selected items only the parts the dialog reports as edited (memo, lock,
        /// groups), each as its own view-model call.
        /// </summary>
        public void EditLibraryProperty()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryListView.SelectedItems.Count != 0)
            {
                LibraryPropertyWindow window = new LibraryPropertyWindow();
                bool? ret = window.ShowDialog(App.Current.MainWindow, libraryListView.SelectedItems);
                if (ret.HasValue && ret.Value)
                {
                    if (window.MemoEdited)
                    {
                        ViewModels.LibraryViewModel.EditMemo(libraryListView.SelectedItems, window.Memo, true);
                    }
                    if (window.LockEdited)
                    {
                        ViewModels.LibraryViewModel.EditLock(libraryListView.SelectedItems, window.IsLock);
                    }
                    if (window.GroupEdited)
                    {
                        ViewModels.LibraryViewModel.EditGroup(libraryListView.SelectedItems, window.Groups, true);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only if the dialog is accepted, the new path is non-empty and it differs from the
        /// old one ignoring case, so "C:\A" to "c:\a" is skipped. A null item list means the
        /// replacement covers the whole library; otherwise it needs a selection.
        /// </summary>
        public void ReplaceLibraryPath()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            LibraryPathReplaceWindow window = new LibraryPathReplaceWindow();
            bool? ret = window.ShowDialog(App.Current.MainWindow);
            if (ret.HasValue && ret.Value && window.NewPath != string.Empty && string.Compare(window.OldPath, window.NewPath, true) != 0)
            {
                if (window.ApplyAllLibrary)
                {
                    ViewModels.LibraryViewModel.ReplaceLibraryPath(null, window.OldPath, window.NewPath);
                }
                else
                {
                    if (libraryListView.SelectedItems.Count != 0)
                    {
                        ViewModels.LibraryViewModel.ReplaceLibraryPath(libraryListView.SelectedItems, window.OldPath, window.NewPath);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the named group to the current selection; with no selection nothing is called.
        /// </summary>
        public void SetLibraryGroup(string groupName)
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryListView.SelectedItems.Count != 0)
            {
                ViewModels.LibraryViewModel.SetGroup(libraryListView.SelectedItems, groupName);
            }
        }

        public void SetLibraryNewGroup()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryListView.SelectedItems.Count != 0)
            {
                ViewModels.LibraryViewModel.SetNewGroup(libraryListView.SelectedItems);
            }
        }

        public void UpdateLibrary()
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryListView.SelectedItems.Count != 0)
            {
                ViewModels.LibraryViewModel.UpdateLibrary(libraryListView.SelectedItems);
            }
        }

        /// <summary>
        /// Places the menu under the focused item if there is one, otherwise under the container of
        /// the selected item, and otherwise opens it at a relative point on the list itself.
        /// </summary>
        public void ShowContextMenu(ContextMenu menu)
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (libraryListView.FocusedItem != null)
            {
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                menu.PlacementTarget = libraryListView.FocusedItem;
                menu.IsOpen = true;
            }
            else if (libraryListView.SelectedItem != null)
            {
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                ListBoxItem item = (ListBoxItem)libraryListView.ItemContainerGenerator.ContainerFromItem(libraryListView.SelectedItem);
                menu.PlacementTarget = item;
                menu.IsOpen = true;
            }
            else
            {

                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
                menu.PlacementTarget = libraryListView;
                menu.IsOpen = true;
            }
        }

        /// <summary>
        /// Formats the item count: 0 gives an empty text, 1 gives "1 Item." and 5 gives "5 Items.".
        /// </summary>
        private void UpdateLibraryCountText()
        {
            if (libraryListView.DataCount == 0)
            {
                countTextBlock.Text = string.Empty;
            }
            else if (libraryListView.DataCount == 1)
            {
                countTextBlock.Text = "1 Item.";
            }
            else
            {
                countTextBlock.Text = libraryListView.DataCount.ToString() + " Items.";
            }
        }

        /// <summary>
        /// The path bar and display name show the path only if it is an existing directory.
        /// RootChanged is still raised with the path as given, even when it is not a directory.
        /// </summary>
        private void libraryListView_RootChanged(object sender, string path)
        {
            if (Directory.Exists(path))
            {
                pathBar.CurrentPath = path;
                _activeRootDisplayName = Shell.GetDisplayName(path);
            }
            else
            {
                pathBar.CurrentPath = string.Empty;
                _activeRootDisplayName = string.Empty;
            }
            if (RootChanged != null)
            {
                RootChanged(this, path);
            }
        }

        /// <summary>
        /// Enter starts the search; marking it Handled stops the key from being processed further.
        /// </summary>
        private void searchComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchLibrary();
                e.Handled = true;
            }
        }

        private void libraryListView_FileDoubleClicked(object sender, string filename)
        {
            if (FileDoubleClicked != null)
            {
                FileDoubleClicked(sender, filename);
            }
        }

        /// <summary>
        /// A path chosen in the path bar goes through SetRoot, so it is ignored while the control
        /// is disabled.
        /// </summary>
        private void pathBar_PathChanged(object sender, string path)
        {
            SetRoot(path);
        }

        private void libraryListView_SelectStatusChanged(object sender, IList items)
        {
            if (SelectStatusChanged != null)
            {
                SelectStatusChanged(sender, items);
            }
        }

        /// <summary>
        /// Shows the progress row as soon as an update starts; UpdateProgress then fills in the
        /// text, the value and the cancel button state.
        /// </summary>
        private void LibraryViewModel_LibraryUpdateStart(object sender, EventArgs e)
        {
            progressRow.Height = GridLength.Auto;
            UpdateProgress();
        }

        /// <summary>
        /// The percent and path arguments are not used; UpdateProgress reads the current values
        /// from the view model.
        /// </summary>
        private void LibraryViewModel_LibraryUpdateProgress(int percent, string path)
        {
            UpdateProgress();
        }

        /// <summary>
        /// The disabled branch completes a construction that happened during loading. Groups are
        /// cloned and bound before SetBrowseStatus because it matches statuses to groups by ID.
        /// _status is cleared afterwards, so SearchWord and IsSearchResult then read the list view.
        /// With a null status (default constructor), SetBrowseStatus opens the empty root.
        /// </summary>
        private void LibraryViewModel_LibraryUpdateEnd(object sender, EventArgs e)
        {
            UpdateProgress();

            if (this.IsEnabled == false)
            {
                this.IsEnabled = true;
                libraryListView.Groups = ViewModels.LibraryViewModel.Groups.CloneGroups();
                libraryGroupTreeView.ItemsSource = libraryListView.Groups;
                SetBrowseStatus(_status);
                _status = null;
                Cursor = null;
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModels.LibraryViewModel.Cancel();
        }

        /// <summary>
        /// Brings this control's cloned groups in line with the view model's groups after they
        /// change.
        /// </summary>
        private void Groups_GroupsUpdated(object sender, EventArgs e)
        {
            ViewModels.LibraryViewModel.Groups.SyncGroups(libraryListView.Groups);
        }

        /// <summary>
        /// The tree view's group commands ignore the model argument and act on the tree view's
        /// selected group or on all groups through the public methods, which also check IsEnabled.
        /// </summary>
        private void libraryGroupTreeView_LibraryGroupAdd(Models.LibraryGroupModel model)
        {
            AddGroup();
        }

        private void libraryGroupTreeView_LibraryGroupRemove(Models.LibraryGroupModel model)
        {
            RemoveGroup();
        }

        private void libraryGroupTreeView_LibraryGroupRename(Models.LibraryGroupModel model)
        {
            ChangeGroupName();
        }

        private void libraryGroupTreeView_LibraryGroupUncheckAll(Models.LibraryGroupModel model)
        {
            UncheckAllGroup();
        }

        /// <summary>
        /// Checking or unchecking a group in the tree view filters the list again at once.
        /// </summary>
        private void libraryGroupTreeView_LibraryGroupCheckChagned(Models.LibraryGroupModel model)
        {
            libraryListView.ApplyGroup();
        }

        /// <summary>
        /// Restores the IME state that was in use the last time the search box had focus.
        /// </summary>
        private void searchComboBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            InputMethod.Current.ImeState = _imeMode;
        }

        /// <summary>
        /// Saves the IME state when focus leaves, unless the combo box element itself is still
        /// focused.
        /// </summary>
        private void searchComboBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (searchComboBox.IsFocused == false)
            {
                _imeMode = InputMethod.Current.ImeState;
            }
        }

        /// <summary>
        /// Both right-button handlers raise the same event with this control as sender, so
        /// listeners see one source.
        /// </summary>
        private void libraryListView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseRightButtonUpWithNoSelection != null)
            {
                MouseRightButtonUpWithNoSelection(this, e);
            }
        }

        private void libraryListView_MouseRightButtonUpWithNoSelection(object sender, MouseButtonEventArgs e)
        {
            if (MouseRightButtonUpWithNoSelection != null)
            {
                MouseRightButtonUpWithNoSelection(this, e);
            }
        }

        private void allLibraryButton_Click(object sender, RoutedEventArgs e)
        {
            SetRoot(string.Empty);
        }

        /// <summary>
        /// The plain D and H keys open the path bar's drive list and history list. Any modifier
        /// such as Ctrl or Shift lets the key pass to the list view unchanged.
        /// </summary>
        private void libraryListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsEnabled == false)
            {
                return;
            }
            if (Keyboard.Modifiers != ModifierKeys.None)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.D:
                    pathBar.ShowDriveList();
                    e.Handled = true;
                    break;
                case Key.H:
                    pathBar.ShowHistoryList();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Refreshes the count text, then tells listeners the number of displayed items changed;
        /// the event args are null.
        /// </summary>
        private void libraryListView_ItemCountChanged(object sender, EventArgs e)
        {
            UpdateLibraryCountText();

            if (DisplayItemCountChanged != null)
            {
                DisplayItemCountChanged(this, null);
            }
        }

        /// <summary>
        /// The width is recorded only while the panel is shown, so collapsing it to zero width does
        /// not overwrite the saved width.
        /// </summary>
        private void libraryGroupTreeView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (libraryGroupTreeView.IsEnabled)
            {
                Config.GroupWidth = e.NewSize.Width;
            }
        }

        /// <summary>
        /// Toggles only this control's panel and does not change Config.ShowGroupPanel.
        /// </summary>
        private void mnShowGroupPanel_Click(object sender, RoutedEventArgs e)
        {
            IsShowGroupPanel = !IsShowGroupPanel;
        }

        private void mnEditGroup_Click(object sender, RoutedEventArgs e)
        {
            GroupEditWindow window = new GroupEditWindow();
            window.ShowDialog(App.Current.MainWindow);
        }

        /// <summary>
        /// Flips the shared setting and raises GroupPanelVisibleChanged, but does not resize this
        /// control's columns itself; listeners of the event decide what to apply.
        /// </summary>
        private void groupButton_Click(object sender, RoutedEventArgs e)
        {
            Config.ShowGroupPanel = !Config.ShowGroupPanel;

            if (GroupPanelVisibleChanged != null)
            {
                GroupPanelVisibleChanged(this, null);
            }
        }

        /// <summary>
        /// The drop-down is rebuilt from the shared history each time it opens, so it includes
        /// searches made in any instance.
        /// </summary>
        private void searchComboBox_DropDownOpened(object sender, EventArgs e)
        {            
            searchComboBox.Items.Clear();
            foreach (string word in Config.SearchWords)
            {
                searchComboBox.Items.Add(word);
            }
        }
    }
}
