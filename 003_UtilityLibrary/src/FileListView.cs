/*
 * A details-mode ListView in virtual mode that shows the entries of one folder, or a pseudo-root
 * named "HOME" that lists the personal folder, the desktop and the logical drives, and lets the
 * user navigate, select, rename, copy, move, delete and compare files. Root is the single entry
 * point for loading: its setter calls SetRootPath, which fills _fileDataList through GetFileData.
 * RetrieveVirtualItem then builds each visible row from that list on demand, fetching shell names,
 * type names and icon indices lazily. Several instances can be chained through ParentList and
 * ChildList into side-by-side columns: SelectFileChange shows a selected folder in the child list,
 * and CopyFromList shifts contents between neighbours when navigation runs off either end. File
 * operations follow one order: perform the operation, reload with Root = _rootPath, then reselect
 * items by path or name, because a reload replaces the list and the same index no longer refers to
 * the same entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace UtilityLibrary
{
    /// <summary>
    /// Selection state lives in the control (SelectedIndices, FocusedItem), while file data lives
    /// in _fileDataList. The two are tied together only by index, so any method that reorders or
    /// reloads the list must clear and rebuild the selection itself.
    /// </summary>
    public class FileListView : ListView
    {
        /// <summary>
        /// Raised at the end of every KeyDown, after this control's own key handling, with the same
        /// event arguments.
        /// </summary>
        public delegate void ListKeyDownHandler(object sender, KeyEventArgs e);
        /// <summary>
        /// SelCount is the number of selected items. The FileDataInfo is the reported item's data,
        /// or a default-valued struct (null strings, zero size) when no single item applies.
        /// </summary>
        public delegate void SelectFileChangedHandler(object sender, int SelCount, FileDataInfo e);
        /// <summary>
        /// Raised after the list's root changes, including when it is cleared, set to HOME or
        /// copied from a neighbour.
        /// </summary>
        public delegate void RootChangedHandler(object sender);
        /// <summary>
        /// x and y are the mouse's screen coordinates, taken when WndProc intercepts message 123
        /// over the header area.
        /// </summary>
        public delegate void ColumnClickRightButtonHandler(object sender, int x, int y);
        
        /// <summary>
        /// A value type, so reading an element from _fileDataList yields a copy. Code that fills in
        /// shell data reads an entry, changes the copy and writes it back at the same index.
        /// </summary>
        public struct FileDataInfo
        {
            /// <summary>
            /// Full path of the entry; for HOME drive entries it is the drive root string from
            /// GetLogicalDrives. Some methods compare it exactly and others case-insensitively.
            /// </summary>
            public string FileName;
            /// <summary>
            /// Null until the shell has been asked for it, either by RetrieveVirtualItem or by the
            /// type-ahead search.
            /// </summary>
            public string DisplayName;
            public string TypeName;
            /// <summary>
            /// -1 marks an entry this class treats as a folder or drive. Such entries are coloured
            /// as folders, opened on selection, used as drop targets and skipped by size totals.
            /// </summary>
            public long FileSize;
            public DateTime Date;
            /// <summary>
            /// Index into the system image list that HandleCreated attaches to the control.
            /// </summary>
            public int ImageIndex;
            public FileAttributes Attributes;
            /// <summary>
            /// True once DisplayName, TypeName and ImageIndex have been filled from SHGetFileInfo.
            /// It is cleared after a rename so the next row fetch refreshes them.
            /// </summary>
            public bool ShellOk;
        }

        /// <summary>
        /// Row i of the virtual list always shows element i. GetFileData replaces this instance on
        /// each load, so a reference obtained earlier through Files stops tracking it.
        /// </summary>
        private List<FileDataInfo> _fileDataList;
        /// <summary>
        /// True while a drag that started in this list is in progress. DragDrop uses it to tell a
        /// drop from this list apart from one coming from elsewhere, including a sibling list.
        /// </summary>
        private bool _dragNow;
        /// <summary>
        /// Neighbours in a chain of lists; null at either end of the chain or for a standalone
        /// list.
        /// </summary>
        private FileListView _parentList;
        private FileListView _childList;
        /// <summary>
        /// When true, the list has one headerless name column sized to the control width instead of
        /// the size, type and date columns.
        /// </summary>
        private bool _multiColumnView;
        private bool _columnViewType;
        /// <summary>
        /// -1 scrolls up, 1 scrolls down and 0 stops; ScrollTimer_Tick reads it during a drag.
        /// </summary>
        private int _scrollSpeed;

        /// <summary>
        /// "" means the list is empty and disabled, "HOME" is the pseudo-root built by GoHome, and
        /// anything else is a directory path.
        /// </summary>
        private string _rootPath = "";
        /// <summary>
        /// Drive root at which the leftmost list of a chain returns to HOME. GoParentDirectory or
        /// SelectFileChange sets it, and it is cleared after the return.
        /// </summary>
        private string _homePath = "";
        /// <summary>
        /// Point.Empty means no left-button press is pending; any other value arms drag detection
        /// in MouseMove and MouseLeave.
        /// </summary>
        private Point _dragStartPoint = Point.Empty;
        private int _columnWidthName = 120;
        private int _columnWidthSize = 80;
        private int _columnWidthType = 80;
        private int _columnWidthDate = 80;
        private bool _columnViewSize = true;
        private bool _columnViewDate = true;
        private bool _useItemColor;
        private bool _useStripeColor;
        private bool _useNetDriveColor;
        /// <summary>
        /// Index of a folder item that is selected only as a drop highlight while a drag moves over
        /// the list; -1 when there is none.
        /// </summary>
        private int _dropTargetIndex = -1;
        /// <summary>
        /// Fires every 100 ms while a drag hovers near the top or bottom edge.
        /// </summary>
        private Timer _scrollTimer = new Timer();
        private Color _itemColorHidden = Color.Silver;
        private Color _itemColorFolder = Color.Green;
        private Color _itemColorExe = Color.Red;
        private Color _itemColorSpecial1 = Color.Blue;
        private Color _itemColorSpecial2 = Color.Purple;
        private Color _itemColorSpecial3 = Color.Orange;
        private Color _itemColorNormal = Color.Black;
        /// <summary>
        /// Extension lists are matched with Contains(ext + ";") on the lower-case extension, so
        /// each entry needs a trailing semicolon. For example, ".mp3;.wav;" matches "song.MP3", but
        /// ".mp3,.wav" matches nothing.
        /// </summary>
        private string _itemColorSpecial1Ext = "";
        private string _itemColorSpecial2Ext = "";
        private string _itemColorSpecial3Ext = "";
        private Color _backgroundColor = Color.White;
        private Color _backgroundColorNetDrive = Color.FromArgb(255, 232, 232);
        private Color _backgroundColorStripe = Color.FromArgb(255, 255, 225);
        /// <summary>
        /// Passed unchanged to ShellAPI.GetDirectoryInfo on every load.
        /// </summary>
        private string _mask = "*.*";
        private bool _showHiddenFile;
        private bool _showSpecial1FileOnly;
        private bool _showSpecial2FileOnly;
        private bool _showSpecial3FileOnly;
        /// <summary>
        /// Characters typed so far with Shift held, for type-ahead search. _nowSearch tells KeyUp
        /// whether to append to the string or start a new one.
        /// </summary>
        private string _searchStr = "";
        private bool _nowSearch;
        /// <summary>
        /// When true, a drop that would copy or move files first asks for confirmation.
        /// </summary>
        private bool _checkDrop = true;
        /// <summary>
        /// In this mode focus moves independently of the selection: Up and Down move only the
        /// focus, and X toggles the focused item's selection.
        /// </summary>
        private bool _multiSelectMode;
        /// <summary>
        /// When true, file sizes are shown as full byte counts with digit grouping instead of
        /// through MyUtil.ConvertSize.
        /// </summary>
        private bool _byteView;
        /// <summary>
        /// Current sort key and direction. GetFileData reapplies them after each load, and
        /// SetSortType changes them.
        /// </summary>
        private FileListComparer.SortKey _sortType = FileListComparer.SortKey.fileName;
        private bool _sortAscending = true;

        public event ListKeyDownHandler ListKeyDown;
        public event SelectFileChangedHandler SelectFileChanged;
        public event RootChangedHandler RootChanged;
        public event ColumnClickRightButtonHandler ColumnClickRightButton;

        /// <summary>
        /// Colour setters only repaint. RetrieveVirtualItem picks each row's colour as the row is
        /// drawn, and only while UseItemColor is on.
        /// </summary>
        public Color ItemColorNormal
        {
            get { return _itemColorNormal; }
            set { _itemColorNormal = value; Invalidate(); }
        }
        public Color ItemColorFolder
        {
            get { return _itemColorFolder; }
            set { _itemColorFolder = value; Invalidate(); }
        }
        public Color ItemColorHidden
        {
            get { return _itemColorHidden; }
            set { _itemColorHidden = value; Invalidate(); }
        }
        public Color ItemColorExe
        {
            get { return _itemColorExe; }
            set { _itemColorExe = value; Invalidate(); }
        }
        public Color ItemColorSpecial1
        {
            get { return _itemColorSpecial1; }
            set { _itemColorSpecial1 = value; Invalidate(); }
        }
        public Color ItemColorSpecial2
        {
            get { return _itemColorSpecial2; }
            set { _itemColorSpecial2 = value; Invalidate(); }
        }
        public Color ItemColorSpecial3
        {
            get { return _itemColorSpecial3; }
            set { _itemColorSpecial3 = value; Invalidate(); }
        }
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                // A colour equal to FromArgb(0, 0, 0, 0) is stored as white. Color equality also
                // compares how a colour was created, so a named colour with the same channels does
                // not take this path.
                if (value == Color.FromArgb(0, 0, 0, 0))
                {
                    value = Color.White;
                }
                _backgroundColor = value;
                // The stored colour reaches BackColor only while net-drive colouring is on and the
                // current root is not a network drive. With that option off, the control is
                // painted white here.
                if (_useNetDriveColor)
                {
                    if (MyUtil.IsNetworkDrive(_rootPath))
                    {
                        this.BackColor = _backgroundColorNetDrive;
                    }
                    else
                    {
                        this.BackColor = _backgroundColor;
                    }
                }
                else
                {
                    this.BackColor = Color.White;
                }
            }
        }
        public Color BackgroundColorNetDrive
        {
            get { return _backgroundColorNetDrive; }
            set
            {
                // Applies the same BackColor choice as BackgroundColor, so the new net-drive
                // colour shows at once only if colouring is on and the root is on a network drive.
                _backgroundColorNetDrive = value;
                if (UseNetDriveColor)
                {
                    if (MyUtil.IsNetworkDrive(_rootPath))
                    {
                        this.BackColor = _backgroundColorNetDrive;
                    }
                    else
                    {
                        this.BackColor = _backgroundColor;
                    }
                }
                else
                {
                    this.BackColor = Color.White;
                }
            }
        }
        public Color BackgroundColorStripe
        {
            get { return _backgroundColorStripe; }
            set { _backgroundColorStripe = value; Invalidate(); }
        }
        public string ItemColorSpecial2Ext
        {
            get { return _itemColorSpecial2Ext; }
            set { _itemColorSpecial2Ext = value; Invalidate(); }
        }
        public string ItemColorSpecial3Ext
        {
            get { return _itemColorSpecial3Ext; }
            set { _itemColorSpecial3Ext = value; Invalidate(); }
        }
        public bool UseItemColor
        {
            get { return _useItemColor; }
            // Refresh repaints immediately rather than waiting for the next paint cycle.
            set { _useItemColor = value; Refresh(); }
        }
        public bool UseStripeColor
        {
            get { return _useStripeColor; }
            set { _useStripeColor = value; Refresh(); }
        }
        public bool UseNetDriveColor
        {
            get { return _useNetDriveColor; }
            set
            {
                _useNetDriveColor = value;
                // Turning the option off restores the stored background colour; turning it on
                // picks the net-drive colour only for a root that MyUtil.IsNetworkDrive accepts.
                if (_useNetDriveColor)
                {
                    if (MyUtil.IsNetworkDrive(_rootPath))
                    {
                        this.BackColor = _backgroundColorNetDrive;
                    }
                    else
                    {
                        this.BackColor = _backgroundColor;
                    }
                }
                else
                {
                    this.BackColor = _backgroundColor;
                }
            }
        }
        public List<FileDataInfo> Files
        {
            // Returns the live list, not a copy. It is replaced on the next load, and changing it
            // directly leaves the virtual row count out of step until VirtualListSize is set
            // again.
            get { return _fileDataList; }
        }
        public bool MultiColumnView
        {
            get { return _multiColumnView; }
            set
            {
                // RebuildColumn runs only on an actual change, because it clears and recreates
                // every column.
                if (_multiColumnView != value)
                {
                    _multiColumnView = value; RebuildColumn();
                }
            }
        }
        /// <summary>
        /// The chain is formed by setting ParentList on one list and ChildList on its neighbour.
        /// The navigation methods walk both links.
        /// </summary>
        public FileListView ParentList
        {
            get { return _parentList; }
            set { if (value == null) { _parentList = null; } else { _parentList = value; } }
        }
        public FileListView ChildList
        {
            get { return _childList; }
            set { if (value == null) { _childList = null; } else { _childList = value; } }
        }
        /// <summary>
        /// GoParentDirectory reads this to decide when the leftmost list returns to HOME.
        /// </summary>
        public string HomePath
        {
            get { return _homePath; }
            set { _homePath = value; }
        }
        public string Root
        {
            get { return _rootPath; }
            // Every reload in this class goes through this setter with Root = _rootPath, so the
            // wait cursor shows during each one.
            set { MyUtil.ChangeFormCursor(this, Cursors.WaitCursor); SetRootPath(value); MyUtil.ChangeFormCursor(this, Cursors.Default); }
        }
        public int SelectedCount
        {
            get { return this.SelectedIndices.Count; }
        }
        public List<string> SelectedFiles
        {
            get
            {
                // Built fresh on each call from SelectedIndices, in the order the control reports
                // them, so a caller that keeps the list holds a snapshot.
                List<string> files = new List<string>();
                foreach (int i in this.SelectedIndices)
                {
                    files.Add(_fileDataList[i].FileName);
                }
                return files;
            }
        }
        public string AudioExt
        {
            get { return _itemColorSpecial1Ext; }
            // Shares its field with the special1 colouring in RetrieveVirtualItem and the special1
            // filter in GetFileData. The list reloads only when that filter is on, and it passes
            // false so no selection event fires.
            set { if (_itemColorSpecial1Ext != value) { _itemColorSpecial1Ext = value; if (_showSpecial1FileOnly) UpdateList(false); } }
        }
        public string Mask
        {
            get { return _mask; }
            // Changing the mask reloads the folder and raises the selection event.
            set { if (_mask != value) { _mask = value; UpdateList(true); } }
        }
        public bool ShowHiddenFile
        {
            get { return _showHiddenFile; }
            set
            {
                if (_showHiddenFile != value)
                {
                    _showHiddenFile = value; UpdateList(true);
                }
            }
        }
        /// <summary>
        /// Each of the three ShowSpecial setters reloads through UpdateList(true) when its value
        /// changes. While the special1 flag is on, GetFileData keeps folders plus only those files
        /// whose extension is in the special1 list.
        /// </summary>
        public bool ShowSpecial1FileOnly
        {
            get { return _showSpecial1FileOnly; }
            set
            {
                if (_showSpecial1FileOnly != value)
                {
                    _showSpecial1FileOnly = value; UpdateList(true);
                }
            }
        }
        public bool ShowSpecial2FileOnly
        {
            get { return _showSpecial2FileOnly; }
            set
            {
                if (_showSpecial2FileOnly != value)
                {
                    _showSpecial2FileOnly = value; UpdateList(true);
                }
            }
        }
        public bool ShowSpecial3FileOnly
        {
            get { return _showSpecial3FileOnly; }
            set
            {
                if (_showSpecial3FileOnly != value)
                {
                    _showSpecial3FileOnly = value; UpdateList(true);
                }
            }
        }
        public int ColumnWidthName
        {
            get { return _columnWidthName; }
            set
            {
                _columnWidthName = value;
                ColumnHeader c = this.Columns["NAME"];
                if (c != null)
                {
                    // In multi-column view the width is stored but not applied, because Resize
                    // keeps that single column sized to the control.
                    if (!_multiColumnView)
                    {
                        c.Width = _columnWidthName;
                    }
                }
            }
        }
        public int ColumnWidthSize
        {
            get { return _columnWidthSize; }
            set
            {
                _columnWidthSize = value;
                // Width setters look up their column by key and leave the control alone when that
                // column is hidden. The value is still stored, and the next RebuildColumn uses it.
                ColumnHeader c = this.Columns["SIZE"];
                if (c != null)
                {
                    c.Width = _columnWidthSize;
                }
            }
        }
        public int ColumnWidthType
        {
            get { return _columnWidthType; }
            set
            {
                _columnWidthType = value;
                ColumnHeader c = this.Columns["TYPE"];
                if (c != null)
                {
                    c.Width = _columnWidthType;
                }
            }
        }
        public int ColumnWidthDate
        {
            get { return _columnWidthDate; }
            set
            {
                _columnWidthDate = value;
                ColumnHeader c = this.Columns["DATE"];
                if (c != null)
                {
                    c.Width = _columnWidthDate;
                }
            }
        }
        public bool ColumnViewSize
        {
            get { return _columnViewSize; }
            // Toggling a column rebuilds all columns. RetrieveVirtualItem adds subitems according
            // to the same flags, so rows stay aligned with the headers.
            set { if (_columnViewSize != value) { _columnViewSize = value; RebuildColumn(); } }
        }
        public bool ColumnViewType
        {
            get { return _columnViewType; }
            set { if (_columnViewType != value) { _columnViewType = value; RebuildColumn(); } }
        }
        public bool ColumnViewDate
        {
            get { return _columnViewDate; }
            set { if (_columnViewDate != value) { _columnViewDate = value; RebuildColumn(); } }
        }
        public bool MultiSelectMode
        {
            get { return _multiSelectMode; }
            set
            {
                if (_multiSelectMode != value)
                {
                    _multiSelectMode = value;
                    // Entering multi-select empties the child list; SelectFileChange does not
                    // navigate neighbours while this mode is on.
                    if (_multiSelectMode)
                    {
                        if (_childList != null)
                        {
                            _childList.Root = "";
                        }
                    }
                    else
                    {
                        // Leaving multi-select collapses the selection to the focused item, or to
                        // the first item when nothing has focus, and then reports it so a chained
                        // child list follows. BeginUpdate and EndUpdate suppress repaints while
                        // every item's selection is rewritten.
                        this.BeginUpdate();
                        for (int i = 0; i < _fileDataList.Count; i++)
                        {
                            if (this.Items[i].Focused)
                            {
                                this.Items[i].Selected = true;
                                Items[i].EnsureVisible();
                            }
                            else
                            {
                                this.Items[i].Selected = false;
                            }
                        }
                        if (_fileDataList.Count != 0)
                        {
                            if (this.FocusedItem == null)
                            {
                                Items[0].Selected = true;
                                Items[0].Focused = true;
                                Items[0].EnsureVisible();
                            }
                        }
                        this.EndUpdate();
                        SelectFileChange();
                    }
                }
            }
        }
        public bool ByteView
        {
            get { return _byteView; }
            set { if (_byteView != value) { _byteView = value; Invalidate(); } }
        }
        public string ActiveFile
        {
            get
            {
                // In multi-select mode the focused item counts as active even if it is not
                // selected; otherwise the first entry of SelectedIndices is used. Returns "" when
                // neither exists.
                if (_multiSelectMode)
                {
                    if (this.FocusedItem != null)
                    {
                        return _fileDataList[this.FocusedItem.Index].FileName;
                    }
                }
                else
                {
                    if (this.SelectedCount != 0)
                    {
                        return _fileDataList[this.SelectedIndices[0]].FileName;
                    }
                }
                return "";
            }
        }
        public bool CheckDrop
        {
            get { return _checkDrop; }
            set { _checkDrop = value; }
        }
        /// <summary>
        /// Read-only; change it through SetSortType, which also flips the direction on a repeated
        /// key.
        /// </summary>
        public FileListComparer.SortKey SortType
        {
            get { return _sortType; }
        }

        public FileListView()
        {
            // 100 ms between automatic scroll steps while dragging near an edge.
            this._scrollTimer.Interval = 100;
            this._scrollTimer.Tick += ScrollTimer_Tick;

            View = View.Details;
            HideSelection = false;
            MultiSelect = true;
            FullRowSelect = true;
            // In VirtualMode no items are stored in the control. Each row comes from
            // RetrieveVirtualItem, and the row count comes from VirtualListSize.
            VirtualMode = true;
            Alignment = ListViewAlignment.Left;
            ShowItemToolTips = true;
            this.AllowDrop = true;

            this.HandleCreated += FileListView_HandleCreated;
            this.KeyDown += FileListView_KeyDown;
            this.KeyUp += FileListView_KeyUp;
            this.Click += FileListView_Click;
            this.MouseDown += FileListView_MouseDown;
            this.MouseMove += FileListView_MouseMove;
            this.MouseUp += FileListView_MouseUp;
            this.DragOver += FileListView_DragOver;
            this.DragEnter += FileListView_DragEnter;
            this.DragLeave += FileListView_DragLeave;
            this.DragDrop += FileListView_DragDrop;
            this.Enter += FileListView_Enter;
            this.Resize += FileListView_Resize;
            this.RetrieveVirtualItem += FileListView_RetrieveVirtualItem;
            this.ColumnWidthChanged += FileListView_ColumnWidthChanged;
            this.AfterLabelEdit += FileListView_AfterLabelEdit;
            this.SearchForVirtualItem += FileListView_SearchForVirtualItem;
            this.ColumnClick += FileListView_ColumnClick;
            this.ColumnWidthChanged += FileListView_ColumnWidthChanged;
            this.MouseLeave += FileListView_MouseLeave;

            // Painting goes through an off-screen buffer, and background erasing is folded into
            // the paint message.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Must be created before RebuildColumn, which reads _fileDataList.Count to set
            // VirtualListSize.
            _fileDataList = new List<FileDataInfo>();

            RebuildColumn();
        }

        /// <summary>
        /// Calling it with the current key reverses the direction, and a different key starts
        /// ascending. For example, when the list is sorted by name ascending, two calls with
        /// fileSize give size ascending and then size descending. Selection and focus are
        /// remembered by full path and reapplied after sorting, because the same index now holds a
        /// different file.
        /// </summary>
        public void SetSortType(FileListComparer.SortKey sortType)
        {
            // Snapshot of the selected paths, taken before sorting while the indices still match.
            List<string> files = new List<string>();
            foreach (string file in SelectedFiles)
            {
                files.Add(file);
            }
            string focusedF = "";
            if (FocusedItem != null) {
                focusedF = _fileDataList[FocusedItem.Index].FileName;
            }
            FileListComparer flc = new FileListComparer();
            flc.Key = sortType;
            if (sortType == _sortType) {
                if (_sortAscending) {
                    _sortAscending = false;
                    flc.Order = SortOrder.Descending;
                }
                else {
                    _sortAscending = true;
                    flc.Order = SortOrder.Ascending;
                }
            }
            else {
                _sortAscending = true;
                flc.Order = SortOrder.Ascending;
            }
            _sortType = sortType;
            _fileDataList.Sort(flc);
            // Clears every row first; otherwise the old selections would mark whichever files
            // moved into those indices.
            for (int i = 0; i < _fileDataList.Count; i++) {
                Items[i].Selected = false;
            }
            // Reselection does a linear search per remembered path, so the cost grows with the
            // number of selected items times the list length.
            foreach (string file in files) {
                for (int i = 0; i < _fileDataList.Count; i++) {
                    if (_fileDataList[i].FileName == file) {
                        Items[i].Selected = true;
                        if (focusedF == file) {
                            Items[i].Focused = true;
                        }
                        break;
                    }
                }
            }
            // Scrolls the refocused item into view; without a focused item the scroll position
            // stays where it was.
            if (FocusedItem != null)
            {
                FocusedItem.EnsureVisible();
            }
            // Repaints so that RetrieveVirtualItem supplies the rows in their new order.
            this.Invalidate();
        }
        
        private void FileListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Dispatches by header text, matching the texts RebuildColumn gives the SIZE, TYPE and
            // DATE columns. The name column and any other text sort by file name, so the texts
            // here and in RebuildColumn must change together.
            if (this.Columns[e.Column].Text == "サイズ") {
                SetSortType(FileListComparer.SortKey.fileSize);
            }
            else if (this.Columns[e.Column].Text == "種類") {
                SetSortType(FileListComparer.SortKey.fileType);
            }
            else if (this.Columns[e.Column].Text == "更新日時") {
                SetSortType(FileListComparer.SortKey.fileDate);
            }
            else {
                SetSortType(FileListComparer.SortKey.fileName);
            }
        }

        /// <summary>
        /// Empties the caller's list and appends each entry; because FileDataInfo is a struct, the
        /// caller gets independent copies of the values. CopyFromList passes the receiving list's
        /// own _fileDataList, so this fills that list's storage directly.
        /// </summary>
        public void CopyFileData(ref List<FileDataInfo> data)
        {
            data.Clear();
            for (int i = 0; i < _fileDataList.Count; i++)
            {
                data.Add(_fileDataList[i]);
            }
        }
        /// <summary>
        /// Matches the full path case-insensitively and stops at the first hit. Existing selections
        /// are left in place, so a caller that wants a single selection must clear them first.
        /// Returns false without raising any event when nothing matches.
        /// </summary>
        public bool ForceSelect(string FileName, bool NeedSelectChangeEvent)
        {
            for(int i = 0;i<_fileDataList.Count;i++)
            {
                if(string.Compare(_fileDataList[i].FileName, FileName, true) == 0)
                {
                    this.Items[i].Selected = true;
                    this.Items[i].Focused = true;
                    this.Items[i].EnsureVisible();
                    if (NeedSelectChangeEvent)
                    {
                        SelectFileChange();
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The selection event fires even when the list is empty; in that case SelectFileChange
        /// reports zero selected and clears the child list.
        /// </summary>
        public void SelectFirst()
        {
            if (_fileDataList.Count != 0)
            {
                this.Items[0].Selected = true;
                this.Items[0].Focused = true;
                this.Items[0].EnsureVisible();
            }
            SelectFileChange();
        }
        /// <summary>
        /// Reloads the current root while keeping the user's place. The selected paths, the focused
        /// path and the top visible row are captured first, the folder is read again through Root,
        /// and then each is reapplied by exact path. Files that disappeared are simply not
        /// reselected, and if the focused file is gone, focus falls to the first selected item.
        /// </summary>
        public void UpdateList(bool needSelectFileChange)
        {
            List<string> files = new List<string>();
            foreach (string file in SelectedFiles)
            {
                files.Add(file);
            }
            string focusedF = "";
            if (FocusedItem != null) {
                focusedF = _fileDataList[FocusedItem.Index].FileName;
            }
            // Index of the first visible row, used to restore the scroll position.
            int topInd = 0;
            if (this.TopItem != null) {
                topInd = this.TopItem.Index;
            }
            // Reassigning Root runs SetRootPath, which replaces _fileDataList; indices captured
            // above are no longer valid after this line.
            Root = _rootPath;
            foreach (string file in files)
            {
                for (int i = 0; i < _fileDataList.Count; i++)
                {
                    if (_fileDataList[i].FileName == file)
                    {
                        Items[i].Selected = true;
                        break;
                    }
                }
            }
            if (focusedF != "")
            {
                for (int i = 0; i < _fileDataList.Count; i++)
                {
                    if (_fileDataList[i].FileName == focusedF)
                    {
                        Items[i].Focused = true;
                        break;
                    }
                }
            }
            if (this.FocusedItem == null)
            {
                if (this.SelectedCount != 0)
                {
                    Items[this.SelectedIndices[0]].Focused = true;
                }
            }
            // Showing the last row first scrolls to the bottom, so the later EnsureVisible on
            // topInd scrolls up just far enough to put that row at the top. For example, with
            // topInd 40 in 100 rows, row 99 is shown first and then row 40 becomes the first
            // visible row again. Skipped when topInd is 0 or beyond the new list length.
            if (topInd != 0)
            {
                if (topInd <= _fileDataList.Count - 1)
                {
                    Items[_fileDataList.Count - 1].EnsureVisible();
                    Items[topInd].EnsureVisible();
                }
            }
            // Callers pass false when they raise their own event or want no navigation of
            // neighbours.
            if (needSelectFileChange) SelectFileChange();
        }
        /// <summary>
        /// Makes this list a copy of the neighbour flv: entries, selected indices, focused index,
        /// scroll position and root. The chain-shifting code calls it in an order where the source
        /// still holds its old contents. flv is passed by ref but never reassigned.
        /// </summary>
        public void CopyFromList(ref FileListView flv)
        {
            // A disabled source, such as a list whose root was cleared, empties and disables this
            // one too.
            if (!flv.Enabled) {
                _fileDataList.Clear();
                this.VirtualListSize = 0;
                this.Enabled = false;
                return;
            }
            flv.CopyFileData(ref _fileDataList);
            // Dropping the size to zero first makes the count change even when both lists have the
            // same number of entries, so the rows are fetched again.
            VirtualListSize = 0;
            VirtualListSize = _fileDataList.Count;
            // Copies the selection by index, which is valid because _fileDataList now holds the
            // same entries in the same order as the source.
            foreach (int i in flv.SelectedIndices)
            {
                Items[i].Selected = true;
            }
            if (flv.FocusedItem != null)
            {
                Items[flv.FocusedItem.Index].Focused = true;
            }
            // Restores the source's scroll position with the same last-then-top EnsureVisible
            // order as UpdateList, but only when something is selected.
            if(flv.TopItem != null)
            {
                if (this.SelectedIndices.Count != 0)
                {
                    Items[_fileDataList.Count - 1].EnsureVisible();
                    Items[flv.TopItem.Index].EnsureVisible();
                }
            }
            // _rootPath is set directly, bypassing SetRootPath, so nothing is reread from disk.
            _rootPath = flv.Root;
            if (_useNetDriveColor)
            {
                if (MyUtil.IsNetworkDrive(_rootPath))
                {
                    this.BackColor = _backgroundColorNetDrive;
                }
                else
                {
                    this.BackColor = _backgroundColor;
                }
            }
            // Enables the list when it has entries; an empty copy leaves Enabled as it was.
            if (_fileDataList.Count != 0)
            {
                this.Enabled = true;
            }
            // RootChanged is raised but SelectFileChanged is not, so a shift does not trigger
            // further navigation.
            if (RootChanged != null) {
                RootChanged(this);
            }
        }

        /// <summary>
        /// Moves one level up. For the leftmost list of a chain (no parent, has a child), every
        /// list first takes over its left neighbour's contents, so the whole chain shifts one step
        /// right; this list then shows the parent folder or HOME. Any other list simply loads the
        /// parent folder. Returns false only for a list outside that leftmost case that sits at a
        /// drive root.
        /// </summary>
        public bool GoParentDirectory()
        {
            if ((_parentList == null) && (_childList != null))
            {
                // At a drive root with no home path recorded, the root itself becomes the home
                // path, so the next test sends this list to HOME.
                if ((Directory.GetDirectoryRoot(_rootPath) == _rootPath) && (_homePath == ""))
                {
                    _homePath = _rootPath;
                }
                // Going up from the recorded home path shows HOME and reselects the entry for that
                // path.
                if (_homePath == _rootPath)
                {
                    // Collects the child lists so that fl[0] is the rightmost, because inserting
                    // at the front while walking right reverses the order. With children C1, C2
                    // and C3, fl ends as [C3, C2, C1].
                    List<FileListView> fl = new List<FileListView>();
                    FileListView f = _childList;
                    while (f != null)
                    {
                        fl.Insert(0, f);
                        f = f.ChildList;
                    }
                    // Copies run from right to left, C3 from C2 and then C2 from C1, so each list
                    // is read before it is overwritten; the rightmost list's old contents are
                    // discarded.
                    for (int i = 0; i < fl.Count - 1; i++)
                    {
                        f = fl[i + 1];
                        fl[i].CopyFromList(ref f);
                    }
                    f = this;
                    // Last step of the shift: the first child takes over this list's current
                    // contents before this list changes.
                    _childList.CopyFromList(ref f);

                    GoHome();
                    // Reselects the entry whose path equals the recorded home path, such as a
                    // drive root among the logical drive entries, and then clears the recorded
                    // path.
                    for (int i = 0; i <= _fileDataList.Count - 1; i++)
                    {
                        if (_fileDataList[i].FileName == _homePath)
                        {
                            Items[i].Selected = true;
                            this.Items[i].Focused = true;
                            this.Items[i].EnsureVisible();
                            break;
                        }
                    }
                    _homePath = "";
                    // Falls back to the first entry when nothing matched.
                    if (this.SelectedCount == 0)
                    {
                        if (this.Items.Count != 0)
                        {
                            this.Items[0].Selected = true;
                            this.Items[0].Focused = true;
                        }
                    }
                }
                else if ((Directory.GetDirectoryRoot(_rootPath) != _rootPath) && (_rootPath != "HOME"))
                {
                    // Inside a folder below a drive root, and not at HOME: the chain shifts right
                    // as above, then this list opens the parent folder and reselects the folder it
                    // just left. For C:\a\b the list reloads C:\a and selects C:\a\b.
                    List<FileListView> fl = new List<FileListView>();
                    FileListView f = _childList;
                    while (f != null)
                    {
                        fl.Insert(0, f);
                        f = f.ChildList;
                    }
                    for (int i = 0; i < fl.Count - 1; i++)
                    {
                        f = fl[i + 1];
                        fl[i].CopyFromList(ref f);
                    }
                    f = this;
                    _childList.CopyFromList(ref f);

                    // Remembered before Root changes, because the reload overwrites _rootPath.
                    string orgPath = _rootPath;
                    Root = Directory.GetParent(_rootPath).ToString();
                    for (int i = 0; i <= _fileDataList.Count - 1; i++)
                    {
                        if (_fileDataList[i].FileName == orgPath)
                        {
                            Items[i].Selected = true;
                            this.Items[i].Focused = true;
                            this.Items[i].EnsureVisible();
                            break;
                        }
                    }
                    if (this.SelectedCount == 0)
                    {
                        if (this.Items.Count != 0)
                        {
                            this.Items[0].Selected = true;
                            this.Items[0].Focused = true;
                        }
                    }
                }
                // Reports the focused entry directly rather than through SelectFileChange, which
                // would move the neighbour lists again; when nothing is focused, an empty struct
                // is sent. If neither branch above applied, the lists stay unchanged, but the
                // event still fires and true is returned.
                if (this.FocusedItem != null)
                {
                    if (SelectFileChanged != null)
                    {
                        SelectFileChanged(this, this.SelectedCount, _fileDataList[this.FocusedItem.Index]);
                    }
                }
                else
                {
                    if (SelectFileChanged != null)
                    {
                        SelectFileChanged(this, this.SelectedCount, new FileDataInfo());
                    }
                }
                return true;
            }
            else
            {
                // Middle lists, rightmost lists and standalone lists just load the parent folder.
                // At a drive root there is nowhere to go, so false is returned.
                if (Directory.GetDirectoryRoot(_rootPath) != _rootPath)
                {
                    string orgPath = _rootPath;
                    Root = Directory.GetParent(_rootPath).ToString();
                    for (int i = 0; i <= _fileDataList.Count - 1; i++)
                    {
                        if (_fileDataList[i].FileName == orgPath)
                        {
                            Items[i].Selected = true;
                            this.Items[i].Focused = true;
                            this.Items[i].EnsureVisible();
                            break;
                        }
                    }
                    if (this.SelectedCount == 0)
                    {
                        if (this.Items.Count != 0)
                        {
                            this.Items[0].Selected = true;
                            this.Items[0].Focused = true;
                        }
                    }
                    // Here SelectFileChange is used, so a chained child list follows the
                    // reselected folder.
                    SelectFileChange();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool GoChildDirectory()
        {
            // The rightmost list of a chain does not open the folder itself. Instead,
            // SelectFileChange's parent branch shifts the chain left and opens the selected folder
            // in this list. Returns true in that case, whatever is selected.
            if ((_parentList != null) && (_childList == null))
            {
                SelectFileChange();
                return true;
            }
            // Other lists open the single selected entry when it is a directory and then select
            // its first item. Returns true whenever exactly one item is selected, even a file that
            // cannot be opened, and false for zero or several.
            if ((this.SelectedCount == 1))
            {
                if (Directory.Exists(SelectedFiles[0]))
                {
                    MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                    if (SetRootPath(SelectedFiles[0]))
                    {
                        if (this.Items.Count != 0)
                        {
                            this.Items[0].Selected = true;
                            this.Items[0].Focused = true;
                        }
                    }
                    SelectFileChange();
                    MyUtil.ChangeFormCursor(this, Cursors.Default);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the HOME pseudo-root in memory without reading a folder: the personal documents
        /// folder, the desktop folder and one entry per logical drive, all with FileSize -1 so they
        /// behave as folders. The background is reset to the stored normal colour, whatever the
        /// net-drive setting.
        /// </summary>
        private void GoHome()
        {
            _rootPath = "HOME";
            this.BackColor = _backgroundColor;
            _fileDataList.Clear();
            // One struct is reused, and each Add stores a copy, so later assignments do not change
            // entries already added.
            FileDataInfo fdi;
            fdi = new FileDataInfo();

            string pathPersonal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            FileInfo fi = new FileInfo(pathPersonal);
            fdi.FileName = pathPersonal;
            fdi.Attributes = fi.Attributes;
            fdi.FileSize = -1;
            fdi.Date = fi.LastWriteTime;
            fdi.ShellOk = false;
            _fileDataList.Add(fdi);

            string pathDesktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            FileInfo fi2 = new FileInfo(pathDesktop);
            fdi.FileName = pathDesktop;
            fdi.Attributes = fi2.Attributes;
            fdi.FileSize = -1;
            fdi.Date = fi2.LastWriteTime;
            fdi.ShellOk = false;
            _fileDataList.Add(fdi);

            // Only FileName, FileSize and ShellOk are assigned for drive entries; no FileInfo is
            // created for them.
            string[] drives = System.IO.Directory.GetLogicalDrives();
            foreach (string d in drives)
            {
                fdi.FileName = d;
                fdi.FileSize = -1;
                fdi.ShellOk = false;
                _fileDataList.Add(fdi);
            }

            VirtualListSize = 0;
            VirtualListSize = _fileDataList.Count;
            // Going to HOME enables the list again, even after a cleared root had disabled it.
            this.Enabled = true;
            if (RootChanged != null) {
                RootChanged(this);
            }
        }

        /// <summary>
        /// The one loader behind Root. "" clears and disables the list and cascades the clear to
        /// the child list, and "HOME" delegates to GoHome. A file path lists the file's folder, and
        /// a path that is neither a file nor a folder returns false and changes nothing.
        /// </summary>
        private bool SetRootPath(string Path)
        {
            string searchPath = Path;
            // A reload resets this list's drag-in-progress flag.
            _dragNow = false;
            if (Path == "")
            {
                _fileDataList.Clear();
                VirtualListSize = 0;
                this.Enabled = false;
                _rootPath = Path;
                if (RootChanged != null) {
                    RootChanged(this);
                }
                if (_childList != null)
                {
                    // The clear cascades through the whole chain, because the child's own Root
                    // setter clears its child in turn.
                    _childList.Root = "";
                }
                return true;
            }
            if (Path == "HOME")
            {
                GoHome();
                return true;
            }
            // Given C:\a\b.txt, the folder C:\a is listed; the file itself is not selected.
            if (File.Exists(searchPath))
            {
                searchPath = Directory.GetParent(Path).ToString();
            }
            else if (!Directory.Exists(searchPath))
            {
                return false;
            }
            // GetFileData fills _fileDataList; on failure it has shown a message and kept the
            // previous list.
            bool Result = GetFileData(searchPath);
            // A chained list mirrors success in Enabled, and on failure it is emptied with root ""
            // rather than keeping stale entries. A standalone list keeps its previous contents and
            // root on failure and raises no event.
            if (this._childList != null || this._parentList != null)
            {
                this.Enabled = Result;
                if (Result)
                {
                    // The size is set to zero before the new count, so a folder with the same
                    // number of entries still refreshes its rows.
                    VirtualListSize = 0;
                    VirtualListSize = this._fileDataList.Count;
                    _rootPath = searchPath;
                }
                else
                {
                    _fileDataList.Clear();
                    VirtualListSize = 0;
                    _rootPath = "";
                }
                if (RootChanged != null)
                {
                    RootChanged(this);
                }
            }
            else
            {
                if (Result)
                {
                    this.Enabled = Result;
                    VirtualListSize = 0;
                    VirtualListSize = this._fileDataList.Count;
                    _rootPath = searchPath;
                    if (RootChanged != null)
                    {
                        RootChanged(this);
                    }
                }
            }

            // The background follows the new root; with net-drive colouring off, BackColor is left
            // as it was.
            if(_useNetDriveColor)
            {
                if (MyUtil.IsNetworkDrive(_rootPath))
                {
                    this.BackColor = _backgroundColorNetDrive;
                }
                else
                {
                    this.BackColor = _backgroundColor;
                }
            }

            return Result;
        }
        /// <summary>
        /// Selects the first row, then queues Shift+End to the focused control so the built-in
        /// range selection extends to the last row. SendKeys.Send returns before the keystroke is
        /// processed, so the full selection exists only after the message loop runs. The End key it
        /// sends then reaches KeyUp, which reports the selection.
        /// </summary>
        public void SelectAll()
        {
            if (_fileDataList.Count != 0)
            {
                Focus();
                Items[0].Selected = true;
                SendKeys.Send("+{END}");
            }
        }
        /// <summary>
        /// Reads DirectoryPath into a new list, applies the special1 filter and the current sort,
        /// and returns true. Only UnauthorizedAccessException is caught, shown in a message box and
        /// turned into false; other exceptions from the listing reach whoever assigned Root.
        /// </summary>
        private bool GetFileData(string DirectoryPath)
        {
            try
            {
                FileAttributes fa;
                // The attribute handed to ShellAPI.GetDirectoryInfo depends on ShowHiddenFile:
                // System when hidden files are shown, Hidden otherwise.
                if (_showHiddenFile) {
                    fa = FileAttributes.System;
                }
                else {
                    fa = FileAttributes.Hidden;
                }
                // Listed into a local first, so a folder that cannot be read leaves the old
                // contents in place.
                List<FileDataInfo> fileDataList;
                ShellAPI.GetDirectoryInfo(DirectoryPath, out fileDataList, _mask, fa);
                _fileDataList = fileDataList;

                // When the special1 filter is on and its list is not empty, folders are kept, and
                // a file is kept only when its lower-case extension plus ";" occurs in the list.
                // With ".mp3;.wav;", a.MP3 stays, while b.txt and a file with no extension are
                // removed.
                if (_showSpecial1FileOnly && _itemColorSpecial1Ext != "")
                {
                    string ext = "";
                    // Walking backwards lets RemoveAt run without shifting entries that are still
                    // to be visited.
                    for (int i = _fileDataList.Count - 1; i >= 0; i--)
                    {
                        if (_fileDataList[i].FileSize != -1)
                        {
                            ext = Path.GetExtension(_fileDataList[i].FileName).ToLower();
                            if (!_itemColorSpecial1Ext.Contains(ext + ";") || ext == "")
                            {
                                _fileDataList.RemoveAt(i);
                            }
                        }
                    }
                }

                // Name ascending skips sorting and keeps the order ShellAPI.GetDirectoryInfo
                // produced; every other key or direction sorts with FileListComparer.
                if (_sortType != FileListComparer.SortKey.fileName || !_sortAscending)
                {
                    FileListComparer flc = new FileListComparer();
                    flc.Key = _sortType;
                    if (_sortAscending)
                    {
                        flc.Order = SortOrder.Ascending;
                    }
                    else
                    {
                        flc.Order = SortOrder.Descending;
                    }
                    _fileDataList.Sort(flc);
                }
                return true;
            }
            catch (UnauthorizedAccessException b)
            {
                MessageBox.Show(b.Message, "アクセス権限", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        
        /// <summary>
        /// Sets all three column flags at once and rebuilds only if one of them changed. The four
        /// widths are saved first and written back to both the columns and the fields after
        /// RebuildColumn, so width-change events raised while columns are cleared and recreated
        /// cannot leave other values behind. In multi-column view only the flags are stored; they
        /// take effect when RebuildColumn next runs.
        /// </summary>
        public void SetViewColumn(bool sizeCol, bool typeCol, bool dateCol)
        {
            if (sizeCol != _columnViewSize || typeCol != _columnViewType || dateCol != _columnViewDate)
            {
                int wName = _columnWidthName;
                int wSize = _columnWidthSize;
                int wType = _columnWidthType;
                int wDate = _columnWidthDate;
                _columnViewSize = sizeCol;
                _columnViewType = typeCol;
                _columnViewDate = dateCol;
                if (!_multiColumnView)
                {
                    RebuildColumn();
                    ColumnHeader c;
                    c = this.Columns["NAME"];
                    if (c != null)
                    {
                        c.Width = wName;
                    }
                    c = this.Columns["SIZE"];
                    if (c != null)
                    {
                        c.Width = wSize;
                    }
                    c = this.Columns["TYPE"];
                    if (c != null)
                    {
                        c.Width = wType;
                    }
                    c = this.Columns["DATE"];
                    if (c != null)
                    {
                        c.Width = wDate;
                    }
                    _columnWidthName = wName;
                    _columnWidthSize = wSize;
                    _columnWidthType = wType;
                    _columnWidthDate = wDate;
                }
            }
        }
        /// <summary>
        /// Recreates the header from the view flags. ColumnWidthChanged and the width properties
        /// look up the column keys NAME, SIZE, TYPE and DATE. The column order must match the
        /// subitem order RetrieveVirtualItem produces: size, type, date.
        /// </summary>
        private void RebuildColumn()
        {
            Columns.Clear();
            if (_multiColumnView)
            {
                this.HeaderStyle = ColumnHeaderStyle.None;
                this.Columns.Add("NAME", "名前");
                // Leaves 22 pixels of the control width unused by the name column, so a 300-pixel
                // control gets a 278-pixel column. Resize applies the same rule.
                this.Columns[0].Width = this.Width - 22;
            }
            else
            {
                this.HeaderStyle = ColumnHeaderStyle.Clickable;
                this.Columns.Add("NAME", "名前");
                this.Columns[0].Width = _columnWidthName;
                if (_columnViewSize)
                {
                    // When SIZE is present it is always index 1, because only NAME precedes it.
                    // TYPE and DATE are looked up by key, since their index depends on which
                    // columns are shown.
                    Columns.Add("SIZE", "サイズ"); Columns[1].Width = _columnWidthSize;
                    Columns[1].TextAlign = HorizontalAlignment.Right;
                }
                if (_columnViewType)
                {
                    Columns.Add("TYPE", "種類"); Columns["TYPE"].Width = _columnWidthType;
                }
                if (_columnViewDate)
                {
                    Columns.Add("DATE", "更新日時"); Columns["DATE"].Width = _columnWidthDate;
                }
            }
            // Keeps the row count in step with the data after the column change.
            VirtualListSize = _fileDataList.Count;
        }
        
        private void FileListView_HandleCreated(object sender, EventArgs e)
        {
            // Attaches the system image list to the new window handle; the ImageIndex values from
            // SHGetFileInfo index into it. HandleCreated fires again if the handle is recreated,
            // so the list is attached again each time.
            ShellAPI.SetSystemImageList(this.Handle);
        }

        private void FileListView_Click(object sender, EventArgs e)
        {
            // A click reports the current selection, which in a chain also updates the child list.
            SelectFileChange();
        }

        private void FileListView_Resize(object sender, EventArgs e)
        {
            if (_multiColumnView)
            {
                if (Columns.Count != 0)
                {
                    Columns[0].Width = this.Width - 22;
                }
            }
        }
        /// <summary>
        /// Copies the user's widths back into the fields so that RebuildColumn and SetViewColumn
        /// reuse them; hidden columns keep their last stored width. In multi-column view the single
        /// column's width, which follows the control size, overwrites the stored name width.
        /// </summary>
        private void FileListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (_multiColumnView)
            {
                _columnWidthName = (short)Columns[0].Width;
            }
            else
            {
                ColumnHeader c;
                c = this.Columns["NAME"];
                if (c != null)
                {
                    _columnWidthName = (short)c.Width;
                }
                c = this.Columns["SIZE"];
                if (c != null)
                {
                    _columnWidthSize = (short)c.Width;
                }
                c = this.Columns["TYPE"];
                if (c != null)
                {
                    _columnWidthType = (short)c.Width;
                }
                c = this.Columns["DATE"];
                if (c != null)
                {
                    _columnWidthDate = (short)c.Width;
                }
            }
        }

        /// <summary>
        /// Intercepts window message 123 while a header is shown. If the mouse is within the
        /// header's height in client coordinates, ColumnClickRightButton is raised with screen
        /// coordinates and the message is not passed to the base class. Otherwise processing
        /// continues normally.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 123 && this.HeaderStyle != ColumnHeaderStyle.None)
            {
                Point cp = this.PointToClient(Control.MousePosition);
                if(cp.Y <= ShellAPI.GetListViewHeaderHeight(this.Handle))
                {
                    if(ColumnClickRightButton != null)
                    {
                        ColumnClickRightButton(this, Control.MousePosition.X, Control.MousePosition.Y);
                    }
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private void FileListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button arms a drag; the press point is stored in client coordinates.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _dragStartPoint = new Point(e.X, e.Y);
            }
        }
        private void FileListView_MouseMove(object sender, MouseEventArgs e)
        {
            // Starts a file drag once the mouse moves more than 8 pixels on either axis from the
            // press point. From (100, 50), a move to (109, 50) starts it, but (108, 50) does not.
            if ((_dragNow == false) && (_dragStartPoint != Point.Empty))
            {
                if ((Math.Abs(_dragStartPoint.X - e.X) > 8) || (Math.Abs(_dragStartPoint.Y - e.Y) > 8))
                {
                    // The selected paths become a FileDrop data object, so other applications and
                    // other lists receive file paths.
                    string[] temp = new string[this.SelectedCount];
                    this.SelectedFiles.CopyTo(temp);
                    DataObject dataObj = new DataObject(DataFormats.FileDrop, temp);
                    // Set before DoDragDrop so that a drop back onto this list is recognised as
                    // internal and MouseMove does not start a second drag.
                    _dragNow = true;
                    // DoDragDrop returns only when the drag ends. After it returns, the selection
                    // is reported again if anything is still selected.
                    this.DoDragDrop(dataObj, DragDropEffects.Copy | DragDropEffects.Move);
                    if (this.SelectedCount != 0)
                    {
                        SelectFileChange();
                    }
                }
            }
        }
        private void FileListView_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control while the button is still armed starts the same drag
            // immediately, without the 8-pixel threshold.
            if ((_dragNow == false) && (_dragStartPoint != Point.Empty))
            {
                string[] temp = new string[this.SelectedCount];
                this.SelectedFiles.CopyTo(temp);
                DataObject dataObj = new DataObject(DataFormats.FileDrop, temp);
                _dragNow = true;
                this.DoDragDrop(dataObj, DragDropEffects.Copy | DragDropEffects.Move);
                if (this.SelectedCount != 0)
                {
                    SelectFileChange();
                }
            }
        }
        private void FileListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends any drag state, stops auto-scroll and disarms drag
            // detection. If nothing is selected afterwards, SelectFileChange reports zero and
            // clears the child list.
            _dragNow = false;
            _dropTargetIndex = -1;
            _scrollSpeed = 0;
            _scrollTimer.Enabled = false;
            _dragStartPoint = Point.Empty;
            if (this.SelectedCount == 0)
            {
                SelectFileChange();
            }
        }
        private void FileListView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // Answers the control's type-ahead lookup only while Shift is the sole modifier,
            // matching the Shift-letter search that KeyUp drives through FindItemWithText. It
            // looks for a case-insensitive prefix match of the display name from StartIndex to the
            // end, then wraps to the start: with StartIndex 5 and 10 entries, the order is 5 to 9,
            // then 0 to 4. Leaving e.Index unset means no match.
            if (Control.ModifierKeys != Keys.Shift) return;
            for (int i = e.StartIndex; i < _fileDataList.Count; i++)
            {
                // Display names not yet fetched are obtained from the shell here and written back
                // through a struct copy. ShellOk stays false, so RetrieveVirtualItem still fills
                // in the type name and icon later.
                if (_fileDataList[i].DisplayName == null)
                {
                    FileDataInfo fs = _fileDataList[i];
                    fs.DisplayName = ShellAPI.GetDisplayName(_fileDataList[i].FileName, "");
                    _fileDataList[i] = fs;
                }
                if (_fileDataList[i].DisplayName.ToLower().StartsWith(e.Text.ToLower()))
                {
                    e.Index = i;
                    SelectFileChange();
                    return;
                }
            }
            for (int i = 0; i < e.StartIndex; i++)
            {
                if (_fileDataList[i].DisplayName == null)
                {
                    FileDataInfo fs = _fileDataList[i];
                    fs.DisplayName = ShellAPI.GetDisplayName(_fileDataList[i].FileName, "");
                    _fileDataList[i] = fs;
                }
                if (_fileDataList[i].DisplayName.ToLower().StartsWith(e.Text.ToLower()))
                {
                    e.Index = i;
                    SelectFileChange();
                    return;
                }
            }
        }

        private void FileListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape leaves multi-select, which collapses the selection to the focused item.
            if (e.KeyCode == Keys.Escape)
            {
                MultiSelectMode = false;
            }
            else if (e.KeyCode == Keys.Down && _multiSelectMode)
            {
                // In multi-select, Down moves only the focus; Handled and SuppressKeyPress stop
                // the control's default handling, which would move the selection as well. At the
                // last row nothing moves, and with no focus the first row gets it.
                if (FocusedItem != null)
                {
                    if (FocusedItem.Index < _fileDataList.Count - 1)
                    {
                        int i = FocusedItem.Index;
                        Items[i + 1].Focused = true;
                        Items[i + 1].EnsureVisible();
                        SelectFileChange();
                    }
                }
                else
                {
                    if (_fileDataList.Count != 0)
                    {
                        Items[0].Focused = true;
                        Items[0].EnsureVisible();
                        SelectFileChange();
                    }
                }
                // Repaints so the focus rectangle is redrawn at its new row without a selection
                // change.
                Invalidate();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Up && _multiSelectMode)
            {
                // Up mirrors Down: it stops at row 0, and it focuses the first row when nothing
                // has focus.
                if (FocusedItem != null)
                {
                    if (FocusedItem.Index > 0)
                    {
                        int i = FocusedItem.Index;
                        Items[i - 1].Focused = true;
                        Items[i - 1].EnsureVisible();
                        SelectFileChange();
                    }
                }
                else
                {
                    if (_fileDataList.Count != 0)
                    {
                        Items[0].Focused = true;
                        Items[0].EnsureVisible();
                        SelectFileChange();
                    }
                }
                Invalidate();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Back)
            {
                // Left or Backspace in a list without a parent goes up a folder; in a chained list
                // with a parent it only moves focus left. Here the field is cleared directly, so
                // the MultiSelectMode setter's collapse of the selection does not run before the
                // directory change.
                if (this._parentList == null)
                {
                    _multiSelectMode = false;
                    GoParentDirectory();
                    Focus();
                }
                else
                {
                    MultiSelectMode = false;
                    _parentList.Focus();
                }
            }
            else if (e.KeyCode == Keys.Right)
            {
                // Right opens the selected folder in the rightmost or a standalone list; otherwise
                // it moves focus to the child list.
                if (_childList == null)
                {
                    _multiSelectMode = false;
                    GoChildDirectory();
                }
                else
                {
                    MultiSelectMode = false;
                    _childList.Focus();
                }
            }
            else if (e.KeyCode == Keys.X)
            {
                // X toggles the focused item's selection only when multi-select is already on; the
                // first press just turns the mode on. So from normal mode, the user presses X once
                // to enter the mode and then X on each item to flip it.
                if (FocusedItem != null && _multiSelectMode)
                {
                    if (FocusedItem.Selected)
                    {
                        FocusedItem.Selected = false;
                    }
                    else
                    {
                        FocusedItem.Selected = true;
                    }
                    SelectFileChange();
                }
                MultiSelectMode = true;
            }
            else if (e.KeyCode == Keys.F2)
            {
                // F2 renames a single selection in place. LabelEdit is switched on just for this
                // edit, and AfterLabelEdit switches it off again.
                if (this.SelectedCount == 1)
                {
                    LabelEdit = true;
                    Items[this.SelectedIndices[0]].BeginEdit();
                }
            }
            if(ListKeyDown != null)
            {
                ListKeyDown(this, e);
            }
        }

        /// <summary>
        /// Central reaction to any selection or focus change: it raises SelectFileChanged and,
        /// outside multi-select, keeps a chain of lists in step. A single selected folder is shown
        /// in the child list, or, for the rightmost list, the chain shifts left and this list opens
        /// the folder. A single selected file, an empty selection or several selected items clear
        /// the child list.
        /// </summary>
        private void SelectFileChange()
        {
            // Multi-select reports the focused item with the selected count and never navigates
            // neighbours.
            if (_multiSelectMode)
            {
                if (FocusedItem != null)
                {
                    if (SelectFileChanged != null)
                    {
                        SelectFileChanged(this, SelectedCount, _fileDataList[FocusedItem.Index]);
                    }
                }
                else
                {
                    if (SelectFileChanged != null)
                    {
                        SelectFileChanged(this, SelectedCount, new FileDataInfo());
                    }
                }
                return;
            }
            if (this.SelectedCount == 1)
            {
                int i = this.SelectedIndices[0];
                if (SelectFileChanged != null)
                {
                    SelectFileChanged(this, this.SelectedCount, _fileDataList[i]);
                }
                // A folder entry, including HOME's drive and folder entries.
                if (_fileDataList[i].FileSize == -1)
                {
                    if (_childList != null)
                    {
                        // A drive root that MyUtil.IsReadyDrive rejects clears the child list
                        // instead of being listed.
                        if ((Directory.GetDirectoryRoot(_fileDataList[i].FileName) == _fileDataList[i].FileName) && !MyUtil.IsReadyDrive(_fileDataList[i].FileName))
                        {
                            ChildList.Root = "";
                        }
                        else
                        {
                            // Setting the child's root does not touch the grandchild, so it is
                            // cleared here; its own clear then cascades further right.
                            _childList.Root = _fileDataList[i].FileName;
                            if (_childList.ChildList != null)
                            {
                                _childList.ChildList.Root = "";
                            }
                        }
                    }
                    else if (_parentList != null)
                    {
                        // Rightmost list of a chain with a folder selected: the parents are
                        // collected so that fl[0] is the leftmost list. With lists A, B and this
                        // one C, fl is [A, B].
                        List<FileListView> fl = new List<FileListView>();
                        FileListView f = _parentList;
                        while (f != null)
                        {
                            fl.Insert(0, f);
                            f = f.ParentList;
                        }
                        // When the leftmost list shows the "HOME" pseudo-root, the path it is
                        // about to take over (its right neighbour's, or this list's in a two-column
                        // chain) is kept in HomePath, so GoParentDirectory can later scroll back to
                        // HOME and reselect it.
                        if (fl[0].Root == "HOME")
                        {
                            fl[0].HomePath = (fl.Count > 1 ? fl[1] : this).Root;
                        }
                        // Copies run left to right, A from B and then B from C, so each source is
                        // read before it is overwritten; A's old contents are discarded.
                        for (int j = 0; j < fl.Count - 1; j++)
                        {
                            f = fl[j + 1];
                            fl[j].CopyFromList(ref f);
                        }
                        f = this;
                        _parentList.CopyFromList(ref f);

                        // This list now opens the selected folder, whose path is read before the
                        // reload replaces the list. Focus moves to the parent, which now holds
                        // this list's former contents with that folder still selected.
                        Root = _fileDataList[i].FileName;
                        ParentList.Focus();
                    }
                }
                else if (_childList != null)
                {
                    // A single selected file leaves nothing for the child list to show.
                    _childList.Root = "";
                }
            }
            else
            {
                // With zero or several items selected, the child list is cleared and an empty
                // struct is reported.
                if (_childList != null)
                {
                    _childList.Root = "";
                }
                if (SelectFileChanged != null)
                {
                    SelectFileChanged(this, this.SelectedCount, new FileDataInfo());
                }
            }
        }
        private void FileListView_KeyUp(object sender, KeyEventArgs e)
        {
            // Builds a type-ahead string from Shift plus key values 48 to 90, each converted with
            // Convert.ToChar, so Shift+A (65) appends "A". Consecutive keys of this kind extend
            // the string, and the first one after any other key starts a new string.
            if (e.Shift && e.KeyValue >= 48 && e.KeyValue <= 90)
            {
                if (_nowSearch)
                {
                    _searchStr += Convert.ToChar(e.KeyValue).ToString();
                }
                else
                {
                    _nowSearch = true;
                    _searchStr = Convert.ToChar(e.KeyValue).ToString();
                }
                // SearchForVirtualItem answers FindItemWithText; a non-null result leads to
                // another selection report.
                if (FindItemWithText(_searchStr) != null)
                {
                    SelectFileChange();
                }
            }
            else
            {
                // Navigation keys report the selection on release, so a held key produces one
                // report after the last repeat.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
                {
                    SelectFileChange();
                }
                // Any key that is not a Shift search key ends the current search string, including
                // the release of Shift itself.
                _nowSearch = false;
            }
        }

        /// <summary>
        /// Builds the row for e.ItemIndex from _fileDataList; an index outside the list leaves
        /// e.Item unset.
        /// </summary>
        private void FileListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (0 <= e.ItemIndex && e.ItemIndex < _fileDataList.Count)
            {
                // Shell data is fetched only the first time a row is requested after a load or
                // rename. One SHGetFileInfo call returns the display name, type name and system
                // icon index, which are stored back into the list through a struct copy with
                // ShellOk set.
                if (!_fileDataList[e.ItemIndex].ShellOk)
                {
                    ShellAPI.SHFileInfo shFileInfo = new ShellAPI.SHFileInfo();
                    ShellAPI.SHGFIFlags flags = ShellAPI.SHGFIFlags.DisplayName | ShellAPI.SHGFIFlags.TypeName | ShellAPI.SHGFIFlags.SysIconIndex;
                    ShellAPI.SHGetFileInfo(_fileDataList[e.ItemIndex].FileName, 0,
                                           ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), flags);
                    FileDataInfo fs = _fileDataList[e.ItemIndex];
                    fs.DisplayName = shFileInfo.DisplayName;
                    fs.TypeName = shFileInfo.TypeName;
                    fs.ImageIndex = shFileInfo.IconIndex;
                    fs.ShellOk = true;
                    _fileDataList[e.ItemIndex] = fs;
                }
                e.Item = new ListViewItem(_fileDataList[e.ItemIndex].DisplayName, _fileDataList[e.ItemIndex].ImageIndex);

                // Subitems follow RebuildColumn's order of size, type and date, each added only
                // when its column is shown, so each subitem lines up with its header.
                if (!_multiColumnView)
                {
                    if (_columnViewSize)
                    {
                        // Byte view shows exact sizes for files, for example 1234567 as 1,234,567
                        // and 0 as 0 because of the final 0 in the pattern, using the culture's
                        // group separator. Folders (-1) and the normal view go through
                        // MyUtil.ConvertSize.
                        if (_byteView && _fileDataList[e.ItemIndex].FileSize != -1)
                        {
                            e.Item.SubItems.Add(_fileDataList[e.ItemIndex].FileSize.ToString("###,###,###,###,###,##0"));
                        }
                        else
                        {
                            e.Item.SubItems.Add(MyUtil.ConvertSize(_fileDataList[e.ItemIndex].FileSize, MyUtil.SiseStyle.ssKB));
                        }
                    }
                    if (_columnViewType)
                    {
                        e.Item.SubItems.Add(_fileDataList[e.ItemIndex].TypeName);
                    }
                    if (_columnViewDate)
                    {
                        // In this custom format, / is replaced by the current culture's date
                        // separator and : by its time separator.
                        e.Item.SubItems.Add(_fileDataList[e.ItemIndex].Date.ToString("yyyy/MM/dd HH:mm"));
                    }
                }

                // Colour priority is: hidden attribute first, then folder, then .exe, then no
                // extension (normal colour), then the three extension lists in order, then the
                // normal colour. For example, a file listed in both the special1 and special2
                // lists gets the special1 colour.
                if (_useItemColor)
                {
                    if ((_fileDataList[e.ItemIndex].Attributes & FileAttributes.Hidden) != 0)
                    {
                        e.Item.ForeColor = _itemColorHidden;
                    }
                    else if (_fileDataList[e.ItemIndex].FileSize == -1)
                    {
                        e.Item.ForeColor = _itemColorFolder;
                    }
                    else
                    {
                        string ext = Path.GetExtension(_fileDataList[e.ItemIndex].FileName).ToLower();
                        if (ext == ".exe")
                        {
                            e.Item.ForeColor = _itemColorExe;
                        }
                        else if (ext == "")
                        {
                            e.Item.ForeColor = _itemColorNormal;
                        }
                        else if (_itemColorSpecial1Ext.Contains(ext + ";"))
                        {
                            e.Item.ForeColor = _itemColorSpecial1;
                        }
                        else if (_itemColorSpecial2Ext.Contains(ext + ";"))
                        {
                            e.Item.ForeColor = _itemColorSpecial2;
                        }
                        else if (_itemColorSpecial3Ext.Contains(ext + ";"))
                        {
                            e.Item.ForeColor = _itemColorSpecial3;
                        }
                        else
                        {
                            e.Item.ForeColor = _itemColorNormal;
                        }
                    }
                }
                // Odd indices get the stripe colour, so counting from 0, rows 1, 3, 5 and so on
                // are shaded.
                if (e.ItemIndex % 2 != 0 && _useStripeColor)
                {
                    e.Item.BackColor = _backgroundColorStripe;
                }
            }
        }
        
        private void FileListView_Enter(object sender, EventArgs e)
        {
            // When focus arrives with no mouse button down and nothing selected, the first row is
            // selected and reported. With exactly one selected item, its data is reported directly
            // rather than through SelectFileChange, so neighbour lists are not reloaded when focus
            // moves between them.
            if (this.Items.Count != 0 && this.SelectedCount == 0 && Control.MouseButtons == MouseButtons.None)
            {
                this.Items[0].Selected = true;
                this.Items[0].Focused = true;
                this.EnsureVisible(0);
                SelectFileChange();
            }
            else if (this.SelectedCount == 1)
            {
                int i = this.SelectedIndices[0];
                if (SelectFileChanged != null)
                {
                    SelectFileChanged(this, this.SelectedCount, _fileDataList[i]);
                }
            }
            // IME input is turned off whenever the list gains focus.
            this.ImeMode = ImeMode.Disable;
        }

        private void FileListView_DragOver(object sender, DragEventArgs e)
        {
            // Non-file data is ignored. Ctrl alone gives Copy and anything else gives Move;
            // DragDrop later uses this effect to choose between CopyFiles and MoveFiles.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            if (Control.ModifierKeys == Keys.Control)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
            // The event's screen coordinates are converted to client coordinates for the edge
            // tests and hit-testing.
            Point unnamed = new Point(e.X, e.Y);
            unnamed = this.PointToClient(unnamed);
            // Within 22 pixels of the top, and only when the first row is not already at the top,
            // auto-scroll goes up; within 8 pixels of the bottom it goes down. Anywhere else,
            // auto-scroll stops and the hovered row is considered for highlighting.
            if (unnamed.Y < 22 && this.TopItem != null && this.TopItem.Index != 0)
            {
                _scrollSpeed = -1;
                _scrollTimer.Enabled = true;
            }
            else if (this.Height - unnamed.Y < 8)
            {
                _scrollSpeed = 1;
                _scrollTimer.Enabled = true;
            }
            else
            {
                _scrollSpeed = 0;
                _scrollTimer.Enabled = false;
                ListViewItem lvi = GetItemAt(unnamed.X, unnamed.Y);
                if (lvi != null)
                {
                    // Hovering an unselected folder selects it as the drop highlight and deselects
                    // the previous highlight if that was a different row. Hovering an already
                    // selected folder changes nothing.
                    if (_fileDataList[lvi.Index].FileSize == -1 && !lvi.Selected)
                    {
                        if (_dropTargetIndex != -1 && _dropTargetIndex != lvi.Index)
                        {
                            Items[_dropTargetIndex].Selected = false;
                        }
                        lvi.Selected = true;
                        _dropTargetIndex = lvi.Index;
                    }
                    else
                    {
                        // Over a file, the highlight row is deselected, but its index is kept
                        // until DragLeave, DragDrop or MouseUp resets it.
                        if (_fileDataList[lvi.Index].FileSize != -1 && this._dropTargetIndex != -1)
                        {
                            Items[_dropTargetIndex].Selected = false;
                        }
                    }
                }
                else
                {
                    // Over empty space, the highlight row is deselected in the same way.
                    if (_dropTargetIndex != -1)
                    {
                        Items[_dropTargetIndex].Selected = false;
                    }
                }
            }
        }
        private void FileListView_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts only file drops; DragOver then narrows the effect to Copy or Move.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        private void FileListView_DragLeave(object sender, EventArgs e)
        {
            // Drops the highlight and stops auto-scroll when the drag leaves the list.
            if (_dropTargetIndex != -1)
            {
                Items[_dropTargetIndex].Selected = false;
                _dropTargetIndex = -1;
            }
            _scrollTimer.Enabled = false;
        }
        /// <summary>
        /// The destination is the folder under the cursor, or the current root when the cursor is
        /// over a file or empty space. Nothing happens when that path is not an existing directory.
        /// </summary>
        private void FileListView_DragDrop(object sender, DragEventArgs e)
        {
            string[] dirList = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (dirList != null)
            {
                string cPath = Root;
                Point unnamed = new Point(e.X, e.Y);
                unnamed = PointToClient(unnamed);
                ListViewItem itm = GetItemAt(unnamed.X, unnamed.Y);
                if (itm != null)
                {
                    if (_fileDataList[itm.Index].FileSize == -1)
                    {
                        cPath = _fileDataList[itm.Index].FileName;
                    }
                }
                if (!Directory.Exists(cPath))
                {
                    if (_dropTargetIndex != -1)
                    {
                        Items[_dropTargetIndex].Selected = false;
                        _dropTargetIndex = -1;
                    }
                    _dragNow = false;
                    return;
                }
                // A drop is refused with a message when the destination path contains a dropped
                // path as a substring, which covers dropping a folder onto itself or into one of
                // its subfolders: dropping C:\a onto C:\a\b stops here. The loop ends at the first
                // dropped item whose folder differs from the destination, which sets someCopy.
                // When every item already sits in the destination, nothing is copied or moved.
                bool someCopy = false;
                foreach (string dir in dirList)
                {
                    if (cPath.Contains(dir))
                    {
                        if (_dropTargetIndex != -1)
                        {
                            Items[_dropTargetIndex].Selected = false;
                            _dropTargetIndex = -1;
                        }
                        MessageBox.Show("親フォルダはコピーできません", "親フォルダのコピー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        _dragNow = false;
                        return;
                    }
                    else
                    {
                        if (string.Compare(cPath, Path.GetDirectoryName(dir), true) != 0)
                        {
                            someCopy = true;
                            break;
                        }
                    }
                }
                if (someCopy)
                {
                    // Confirmation is asked only when CheckDrop is on. The answer starts as No, so
                    // an effect other than Copy or Move cancels the drop.
                    DialogResult res = DialogResult.No;
                    if (_checkDrop)
                    {
                        res = DialogResult.No;
                        if (e.Effect == DragDropEffects.Copy)
                        {
                            res = MessageBox.Show("ファイルをコピーしようとしています。" + Environment.NewLine + "よろしいですか？", "ファイルコピー", MessageBoxButtons.YesNo, MessageBoxIcon.None);
                        }
                        else if (e.Effect == DragDropEffects.Move)
                        {
                            res = MessageBox.Show("ファイルを移動しようとしています。" + Environment.NewLine + "よろしいですか？", "ファイル移動", MessageBoxButtons.YesNo, MessageBoxIcon.None);
                        }
                        if (res == DialogResult.No)
                        {
                            if (_dropTargetIndex != -1)
                            {
                                Items[_dropTargetIndex].Selected = false;
                                _dropTargetIndex = -1;
                            }
                            _dragNow = false;
                            return;
                        }
                    }
                    // A drag that started in this list acts only when it is dropped on a folder
                    // row; dropped on a file or on empty space, it does nothing.
                    if (_dragNow)
                    {
                        if (itm != null)
                        {
                            if (_fileDataList[itm.Index].FileSize == -1)
                            {
                                // Dropping a folder onto itself is ignored.
                                foreach (string dir in dirList)
                                {
                                    if (dir == _fileDataList[itm.Index].FileName)
                                    {
                                        if (_dropTargetIndex != -1)
                                        {
                                            Items[_dropTargetIndex].Selected = false;
                                            _dropTargetIndex = -1;
                                        }
                                        _dragNow = false;
                                        return;
                                    }
                                }
                                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                                if (e.Effect == DragDropEffects.Copy)
                                {
                                    ShellAPI.CopyFiles(this.Handle, dirList, _fileDataList[itm.Index].FileName);
                                }
                                else
                                {
                                    if (e.Effect == DragDropEffects.Move)
                                    {
                                        // After a move, the list is reloaded because the moved
                                        // items have left it, and the destination folder is
                                        // reselected by its path.
                                        string orgPath = _fileDataList[itm.Index].FileName;
                                        ShellAPI.MoveFiles(this.Handle, dirList, _fileDataList[itm.Index].FileName);
                                        Root = _rootPath;
                                        for (int i = 0; i < _fileDataList.Count; i++)
                                        {
                                            if (_fileDataList[i].FileName == orgPath)
                                            {
                                                _dropTargetIndex = -1;
                                                Items[i].Selected = true;
                                                Items[i].Focused = true;
                                                Items[i].EnsureVisible();
                                                break;
                                            }
                                        }
                                    }
                                }
                                SelectFileChange();
                                MyUtil.ChangeFormCursor(this, Cursors.Default);
                            }
                        }
                    }
                    else if (itm != null)
                    {
                        // A drop from elsewhere onto a folder row copies or moves into that folder
                        // and selects the folder; the current list is not reloaded.
                        if (_fileDataList[itm.Index].FileSize == -1)
                        {
                            foreach (string dir in dirList)
                            {
                                if (dir == _fileDataList[itm.Index].FileName)
                                {
                                    if (this._dropTargetIndex != -1)
                                    {
                                        Items[_dropTargetIndex].Selected = false;
                                        _dropTargetIndex = -1;
                                    }
                                    _dragNow = false;
                                    return;
                                }
                            }
                            MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                            if (e.Effect == DragDropEffects.Copy)
                            {
                                ShellAPI.CopyFiles(this.Handle, dirList, _fileDataList[itm.Index].FileName);
                            }
                            else if (e.Effect == DragDropEffects.Move)
                            {
                                ShellAPI.MoveFiles(this.Handle, dirList, _fileDataList[itm.Index].FileName);
                            }
                            _dropTargetIndex = -1;
                            itm.Selected = true;
                            itm.Focused = true;
                            itm.EnsureVisible();
                            SelectFileChange();
                            MyUtil.ChangeFormCursor(this, Cursors.Default);
                        }
                        else
                        {
                            // A drop onto a file row goes into the current root; the list is then
                            // reloaded and the dropped names are selected.
                            MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);

                            if (e.Effect == DragDropEffects.Copy)
                            {
                                ShellAPI.CopyFiles(this.Handle, dirList, _rootPath);
                            }
                            else if (e.Effect == DragDropEffects.Move)
                            {
                                ShellAPI.MoveFiles(this.Handle, dirList, _rootPath);
                            }
                            Root = _rootPath;
                            _dropTargetIndex = -1;

                            // After a move in multi-column view, the parent lists are checked.
                            // When a moved item's folder occurs within this root path (compared
                            // case-insensitively), as it does for a folder that a parent list
                            // shows, every parent list is reloaded. Each one, walking left to the
                            // first list, reselects the folder its child list shows.
                            if (e.Effect == DragDropEffects.Move && _multiColumnView)
                            {
                                bool isChild = false;
                                string dir = "";
                                foreach (string s in dirList)
                                {
                                    dir = Path.GetDirectoryName(s);
                                    if (_rootPath.ToLower().Contains(dir.ToLower()))
                                    {
                                        isChild = true;
                                        break;
                                    }
                                }
                                if (isChild)
                                {
                                    FileListView fl = this.ParentList;
                                    while (fl != null)
                                    {
                                        fl.UpdateList(false);
                                        fl.ForceSelect(fl.ChildList.Root, false);

                                        fl = fl.ParentList;
                                    }
                                }
                            }

                            // Dropped items are matched by file name alone, case-insensitively, so
                            // an existing entry with the same name as a dropped item is selected
                            // as well.
                            for (int i = 0; i < _fileDataList.Count; i++)
                            {
                                foreach (string s in dirList)
                                {

                                    if (string.Compare(Path.GetFileName(s), Path.GetFileName(_fileDataList[i].FileName), true) == 0)
                                    {
                                        Items[i].Selected = true;
                                        break;
                                    }
                                }
                            }
                            if (this.SelectedCount != 0)
                            {
                                Items[this.SelectedIndices[0]].Focused = true;
                                Items[this.SelectedIndices[0]].EnsureVisible();
                            }
                            SelectFileChange();
                            Focus();
                            MyUtil.ChangeFormCursor(this, Cursors.Default);
                        }
                    }
                    else
                    {
                        // A drop onto empty space goes into the current root. After reloading,
                        // entries whose file name exactly equals a dropped name are selected, and
                        // the first one receives focus.
                        MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                        if (e.Effect == DragDropEffects.Copy)
                        {
                            ShellAPI.CopyFiles(this.Handle, dirList, _rootPath);
                            Root = _rootPath;
                            for (int i = 0; i < this._fileDataList.Count; i++)
                            {
                                for (int j = 0; j < dirList.Length; j++)
                                {
                                    if (Path.GetFileName(_fileDataList[i].FileName) == Path.GetFileName(dirList[j]))
                                    {
                                        Items[i].Selected = true;
                                        break;
                                    }
                                }

                            }
                            if (SelectedCount != 0)
                            {
                                Items[SelectedIndices[0]].Focused = true;
                                Items[SelectedIndices[0]].EnsureVisible();
                            }
                        }
                        else if (e.Effect == DragDropEffects.Move)
                        {
                            ShellAPI.MoveFiles(this.Handle, dirList, _rootPath);
                            Root = _rootPath;
                            for (int i = 0; i < _fileDataList.Count; i++)
                            {
                                for (int j = 0; j < dirList.Length; j++)
                                {
                                    if (Path.GetFileName(this._fileDataList[i].FileName) == Path.GetFileName(dirList[j]))
                                    {
                                        Items[i].Selected = true;
                                        break;
                                    }
                                }

                            }
                            if (SelectedCount != 0)
                            {
                                Items[SelectedIndices[0]].Focused = true;
                                Items[SelectedIndices[0]].EnsureVisible();
                            }
                        }
                        Focus();
                        SelectFileChange();
                        MyUtil.ChangeFormCursor(this, Cursors.Default);
                    }
                }
            }
            // Every path that reaches the end clears the drop highlight and the internal-drag
            // flag.
            if (_dropTargetIndex != -1)
            {
                Items[_dropTargetIndex].Selected = false;
                _dropTargetIndex = -1;
            }
            _dragNow = false;
        }

        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            // Runs only while the left button is held; once the button is released, the timer
            // stops itself. The message carries -120 times _scrollSpeed shifted into the upper 16
            // bits, so speed -1 gives 120 << 16 = 7864320 and speed 1 gives -7864320.
            if (Control.MouseButtons == MouseButtons.Left)
            {
                ShellAPI.SendMessage(Handle, 0x20A, -120 * this._scrollSpeed << 16, IntPtr.Zero);
            }
            else
            {
                _scrollSpeed = 0;
                _scrollTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Commits an in-place rename through ShellAPI.RenameFile. e.Label is null when the edit
        /// ends without a change. Edits are refused for the HOME pseudo-root and for empty or
        /// whitespace-only names, and every exit turns LabelEdit off again.
        /// </summary>
        private void FileListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (_rootPath == "HOME" || e.Label == null || e.Label == string.Empty)
            {
                e.CancelEdit = true;
                LabelEdit = false;
                return;
            }
            if (e.Label.Trim() == "")
            {
                e.CancelEdit = true;
                LabelEdit = false;
                return;
            }

            // e.Item is the virtual index, so it indexes _fileDataList directly; the new name is
            // joined to the current root.
            FileDataInfo file = _fileDataList[e.Item];
            string newName = Path.Combine(_rootPath, e.Label);
            // The existence check runs when the new path equals the old one exactly or differs by
            // more than letter case. Renaming a.txt to A.txt skips it, because a case-insensitive
            // lookup would find the file itself. Keeping a.txt unchanged, or renaming it to b.txt
            // when b.txt exists, cancels the edit.
            if (file.FileName == newName || string.Compare(file.FileName, newName, true) != 0)
            {
                if (file.FileSize == -1)
                {
                    if (Directory.Exists(newName))
                    {
                        e.CancelEdit = true;
                        LabelEdit = false;
                        return;
                    }
                }
                else
                {
                    if (File.Exists(newName))
                    {
                        e.CancelEdit = true;
                        LabelEdit = false;
                        return;
                    }
                }
            }
            // On success the entry takes the new path and ShellOk is cleared, so the next row
            // request reads the new display name and type from the shell.
            if (ShellAPI.RenameFile(this.Handle, file.FileName, newName))
            {
                e.CancelEdit = false;
                file.FileName = newName;
                file.ShellOk = false;
                _fileDataList[e.Item] = file;
                SelectFileChange();
            }
            LabelEdit = false;
        }

        /// <summary>
        /// Copies the given paths into the current root, which must be an existing directory, then
        /// reloads. Entries whose file name exactly equals a copied name are selected, and the
        /// first one gets focus. A null array does nothing.
        /// </summary>
        public void FileCopy(string[] fileNames)
        {
            if (!Directory.Exists(_rootPath))
            {
                return;
            }
            if (fileNames != null)
            {
                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                ShellAPI.CopyFiles(this.Handle, fileNames, _rootPath);
                Root = _rootPath;
                for (int i = 0; i < _fileDataList.Count; i++)
                {
                    for (int j = 0; j < fileNames.Length; j++)
                    {
                        if (Path.GetFileName(_fileDataList[i].FileName) == Path.GetFileName(fileNames[j]))
                        {
                            Items[i].Selected = true;
                            break;
                        }
                    }
                }
                if (SelectedCount != 0)
                {
                    Items[SelectedIndices[0]].Focused = true;
                    Items[SelectedIndices[0]].EnsureVisible();
                }
                SelectFileChange();
                MyUtil.ChangeFormCursor(this, Cursors.Default);
            }
        }
        /// <summary>
        /// Same flow as FileCopy, using MoveFiles instead.
        /// </summary>
        public void FileMove(string[] fileNames)
        {
            if (!Directory.Exists(_rootPath))
            {
                return;
            }
            if (fileNames != null)
            {
                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                ShellAPI.MoveFiles(this.Handle, fileNames, _rootPath);
                Root = _rootPath;
                for (int i = 0; i < _fileDataList.Count; i++)
                {
                    for (int j = 0; j < fileNames.Length; j++)
                    {
                        if (Path.GetFileName(_fileDataList[i].FileName) == Path.GetFileName(fileNames[j]))
                        {
                            Items[i].Selected = true;
                            break;
                        }
                    }
                }
                if (SelectedCount != 0)
                {
                    Items[SelectedIndices[0]].Focused = true;
                    Items[SelectedIndices[0]].EnsureVisible();
                }
                SelectFileChange();
                MyUtil.ChangeFormCursor(this, Cursors.Default);
            }
        }
        /// <summary>
        /// Pastes file paths from the clipboard's FileDrop data into the current root.
        /// </summary>
        public void FileCopyFromClipboard()
        {
            if (!Directory.Exists(_rootPath))
            {
                return;
            }
            IDataObject iData = Clipboard.GetDataObject() as IDataObject;
            string[] fileNames = (string[])iData.GetData(DataFormats.FileDrop);
            if (fileNames != null)
            {
                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                // sameDrive is set when at least one source already lies in the root folder
                // itself, compared case-insensitively. In that case CopyFilesClone is used, and
                // the paths it returns are matched case-insensitively against the reloaded list.
                // Otherwise CopyFiles is used, and entries are matched by file name, also
                // case-insensitively.
                bool sameDrive = false;
                foreach (string s in fileNames)
                {
                    if (string.Compare(_rootPath, Path.GetDirectoryName(s), true) == 0)
                    {
                        sameDrive = true;
                        break;
                    }
                }
                if (sameDrive)
                {
                    List<string> list = ShellAPI.CopyFilesClone(this.Handle, fileNames, _rootPath);
                    Root = _rootPath;
                    for (int i = 0; i < _fileDataList.Count; i++)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (string.Compare(_fileDataList[i].FileName, list[j], true) == 0)
                            {
                                Items[i].Selected = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    ShellAPI.CopyFiles(this.Handle, fileNames, _rootPath);
                    Root = _rootPath;
                    for (int i = 0; i < _fileDataList.Count; i++)
                    {
                        for (int j = 0; j < fileNames.Length; j++)
                        {
                            if (string.Compare(Path.GetFileName(_fileDataList[i].FileName), Path.GetFileName(fileNames[j]), true) == 0)
                            {
                                Items[i].Selected = true;
                                break;
                            }
                        }
                    }
                }
                if (SelectedCount != 0)
                {
                    Items[SelectedIndices[0]].Focused = true;
                    Items[SelectedIndices[0]].EnsureVisible();
                }
                SelectFileChange();
                MyUtil.ChangeFormCursor(this, Cursors.Default);
            }
        }
        /// <summary>
        /// Moves the clipboard's file paths into the root. After the reload, entries are matched by
        /// exact file name, unlike the case-insensitive match used for pasted copies.
        /// </summary>
        public void FileMoveFromClipboard()
        {
            if (!Directory.Exists(_rootPath))
            {
                return;
            }
            IDataObject iData = Clipboard.GetDataObject() as IDataObject;
            string[] fileNames = (string[])iData.GetData(DataFormats.FileDrop);
            if (fileNames != null)
            {
                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                ShellAPI.MoveFiles(this.Handle, fileNames, _rootPath);
                Root = _rootPath;
                for (int i = 0; i < _fileDataList.Count; i++)
                {
                    for (int j = 0; j < fileNames.Length; j++)
                    {
                        if (Path.GetFileName(_fileDataList[i].FileName) == Path.GetFileName(fileNames[j]))
                        {
                            Items[i].Selected = true;
                            break;
                        }
                    }
                }
                if (this.SelectedCount != 0)
                {
                    Items[this.SelectedIndices[0]].Focused = true;
                    Items[this.SelectedIndices[0]].EnsureVisible();
                }
                SelectFileChange();
                MyUtil.ChangeFormCursor(this, Cursors.Default);
            }
        }
        /// <summary>
        /// Deletes the selection through ShellAPI.DeleteFiles, reloads, and selects the row at the
        /// index of the first deleted item so the cursor stays in place. That index is clamped to
        /// the new last row: deleting the last two of ten rows, indices 8 and 9, leaves eight rows
        /// and selects index 7.
        /// </summary>
        public void DeleteSelectedFiles()
        {
            if (this.SelectedCount != 0)
            {
                MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
                int top = 0;
                if (this.TopItem != null)
                {
                    top = this.TopItem.Index;
                }
                int focus = this.SelectedIndices[0];
                string[] files = new string[this.SelectedCount];
                this.SelectedFiles.CopyTo(files);
                ShellAPI.DeleteFiles(this.Handle, files);
                Root = _rootPath;
                if (_fileDataList.Count != 0)
                {
                    if (_fileDataList.Count - 1 < focus)
                    {
                        focus = _fileDataList.Count - 1;
                    }
                    Items[focus].Selected = true;
                    Items[focus].Focused = true;
                    // The scroll position is restored with the last-then-top EnsureVisible order
                    // used in UpdateList. When the old top row no longer exists, the focused row
                    // is scrolled into view instead.
                    if (top <= _fileDataList.Count - 1)
                    {
                        Items[_fileDataList.Count - 1].EnsureVisible();
                        Items[top].EnsureVisible();
                    }
                    else
                    {
                        Items[focus].EnsureVisible();
                    }
                }
                SelectFileChange();
                MyUtil.ChangeFormCursor(this, Cursors.Default);
            }
        }
        /// <summary>
        /// Puts the selected paths on the clipboard as FileDrop data, the same format that
        /// FileCopyFromClipboard and the drag code read. SetDataObject without the copy flag keeps
        /// the data available only while this application runs.
        /// </summary>
        public void CopyToClipboard()
        {
            if (this.SelectedCount != 0)
            {
                string[] files = new string[this.SelectedCount];
                this.SelectedFiles.CopyTo(files);
                IDataObject iData = new DataObject(DataFormats.FileDrop, files);
                Clipboard.SetDataObject(iData);
            }
        }
        /// <summary>
        /// Places the paths on the clipboard as text, one per line with a newline after the last
        /// one too. The true argument keeps the text on the clipboard after the application exits.
        /// </summary>
        public void CopyPathToClipboard()
        {
            if (this.SelectedCount != 0)
            {
                string files = "";
                foreach (string file in this.SelectedFiles)
                {
                    files = files + file + Environment.NewLine;
                }
                Clipboard.SetDataObject(files, true);
            }
        }
        /// <summary>
        /// Selects exactly the entries whose extension appears in AudioExt in the form "*.ext;" and
        /// deselects the rest. With AudioExt "*.mp3;*.wav;", song.MP3 builds "*.mp3;" and is
        /// selected; that string also contains ".mp3;", so one list serves this method, the
        /// special1 filter and the special1 colour.
        /// </summary>
        public void SelectAudioFiles()
        {
            string ext;
            for (int i = 0; i < _fileDataList.Count; i++)
            {
                ext = "*" + Path.GetExtension(_fileDataList[i].FileName).ToLower() + ";";
                if (AudioExt.Contains(ext))
                {
                    Items[i].Selected = true;
                }
                else if (Items[i].Selected)
                {
                    Items[i].Selected = false;
                }
            }
            if (SelectedCount != 0)
            {
                Items[this.SelectedIndices[0]].Focused = true;
                Items[this.SelectedIndices[0]].EnsureVisible();
            }
            SelectFileChange();
        }
        /// <summary>
        /// Inverts the selection. In a standalone list, folders are always left unselected, so
        /// inverting picks files only; in a chained list, folders are inverted too.
        /// </summary>
        public void SelectReverse()
        {
            for (int i = 0; i < _fileDataList.Count; i++)
            {
                if (_fileDataList[i].FileSize == -1 && _childList == null && _parentList == null)
                {
                    if (Items[i].Selected) Items[i].Selected = false;
                }
                else if (Items[i].Selected)
                {
                    Items[i].Selected = false;
                }
                else
                {
                    Items[i].Selected = true;
                }
            }
            if (SelectedCount != 0)
            {
                Items[this.SelectedIndices[0]].Focused = true;
                Items[this.SelectedIndices[0]].EnsureVisible();
            }
            SelectFileChange();
        }
        /// <summary>
        /// Clears the selection without raising SelectFileChanged, so neighbour lists keep what
        /// they show.
        /// </summary>
        public void ClearSelection()
        {
            this.SelectedIndices.Clear();
        }

        /// <summary>
        /// Creates a subfolder of the current root, refusing HOME, a missing root and an existing
        /// folder of the same name. Only IOException is caught and shown; other exceptions reach
        /// the caller. After reloading, the new folder is selected, focused and scrolled into view
        /// by its exact path.
        /// </summary>
        public bool CreateFolder(string FolderName)
        {
            if (_rootPath == "HOME" || !Directory.Exists(_rootPath))
            {
                return false;
            }
            if (Directory.Exists(Path.Combine(_rootPath, FolderName)))
            {
                MessageBox.Show("すでに同じ名前のフォルダが存在します", "フォルダ名の重複", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            try
            {
                Directory.CreateDirectory(Path.Combine(_rootPath, FolderName));
            }
            catch (System.IO.IOException iox)
            {
                MessageBox.Show(iox.Message);
                return false;
            }

            Root = _rootPath;
            for (int i = 0; i < _fileDataList.Count; i++)
            {
                if (_fileDataList[i].FileName == Path.Combine(_rootPath, FolderName))
                {
                    Items[i].Selected = true;
                    this.Items[i].Focused = true;
                    this.Items[i].EnsureVisible();
                }
            }
            SelectFileChange();
            return true;
        }
        /// <summary>
        /// Creates an empty file in the current root; a name with no extension gets .txt, so memo
        /// becomes memo.txt while memo.md stays as given. The checks and the reselection follow
        /// CreateFolder.
        /// </summary>
        public bool CreateText(string TextName)
        {
            if (_rootPath == "HOME" || !Directory.Exists(_rootPath))
            {
                return false;
            }
            string newName = Path.Combine(_rootPath, TextName);
            if (Path.GetExtension(newName) == string.Empty)
            {
                newName += ".txt";
            }
            if (File.Exists(newName))
            {
                MessageBox.Show("すでに同じ名前のファイルが存在します", "ファイル名の重複", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            FileStream fs;
            try
            {
                // Closing the stream right away leaves a zero-byte file and releases the handle
                // before the folder is reloaded.
                fs = File.Create(newName);
                fs.Close();
            }
            catch (System.IO.IOException iox)
            {
                MessageBox.Show(iox.Message);
                return false;
            }

            Root = _rootPath;
            for (int i = 0; i < _fileDataList.Count; i++)
            {
                if (_fileDataList[i].FileName == newName)
                {
                    Items[i].Selected = true;
                    this.Items[i].Focused = true;
                    this.Items[i].EnsureVisible();
                }
            }
            SelectFileChange();
            return true;
        }

        /// <summary>
        /// Fills a caller-supplied ListView with one row per selected entry, replacing its items.
        /// The call is refused for a null view, an empty selection or the HOME pseudo-root.
        /// </summary>
        public bool SelFilesToListView(ListView lv)
        {
            if (lv == null || SelectedCount == 0 || _rootPath == "HOME") return false;

            lv.Items.Clear();
            string aCol;
            lv.BeginUpdate();
            foreach (int i in SelectedIndices)
            {
                // Row layout: the text is the file name, followed by these subitems: empty, date,
                // attribute letters, empty, the name again, the date again, the attribute letters
                // again, and "0" for files or "-1" for folders. The caller's columns must follow
                // this order.
                lv.Items.Add(Path.GetFileName(_fileDataList[i].FileName), _fileDataList[i].ImageIndex);
                lv.Items[lv.Items.Count - 1].SubItems.Add("");
                lv.Items[lv.Items.Count - 1].SubItems.Add(_fileDataList[i].Date.ToString());
                // Attribute letters are R for read-only, H for hidden, RH for both and empty for
                // neither.
                aCol = "";
                if ((_fileDataList[i].Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    aCol = "R";
                }
                if ((_fileDataList[i].Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    aCol += "H";
                }
                lv.Items[lv.Items.Count - 1].SubItems.Add(aCol);
                lv.Items[lv.Items.Count - 1].SubItems.Add("");
                lv.Items[lv.Items.Count - 1].SubItems.Add(lv.Items[lv.Items.Count - 1].Text);
                lv.Items[lv.Items.Count - 1].SubItems.Add(_fileDataList[i].Date.ToString());
                lv.Items[lv.Items.Count - 1].SubItems.Add(aCol);
                if (_fileDataList[i].FileSize != -1)
                {
                    lv.Items[lv.Items.Count - 1].SubItems.Add("0");
                }
                else
                {
                    lv.Items[lv.Items.Count - 1].SubItems.Add("-1");
                }
            }
            lv.EndUpdate();
            return true;
        }

        /// <summary>
        /// Checks a batch rename before RenameFiles. The two lists must be the same length, and no
        /// new name may collide with an existing entry of the root that is not itself being
        /// renamed; an empty batch is allowed. Swapping a.txt and b.txt passes because both are
        /// removed from the existing set, while renaming a.txt to c.txt when c.txt stays fails with
        /// a message. Comparisons are case-insensitive.
        /// </summary>
        public bool RenameEnable(List<string> OldNames, List<string> NewNames)
        {
            if (_rootPath == "HOME" || OldNames.Count != NewNames.Count) return false;
            if (OldNames.Count == 0) return true;
            // Reads the folder from disk rather than from _fileDataList, so entries hidden by the
            // mask or the filters are checked too.
            string[] dirArray = Directory.GetDirectories(_rootPath);
            string[] fileArray = Directory.GetFiles(_rootPath);
            List<string> list = new List<string>();
            foreach (string s in dirArray)
            {
                list.Add(s);
            }
            foreach (string s in fileArray)
            {
                list.Add(s);
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < OldNames.Count; j++)
                {
                    if (string.Compare(list[i], Path.Combine(_rootPath, OldNames[j]), true) == 0)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
            foreach (string s in NewNames)
            {
                if (list.Exists(f => string.Compare(f, Path.Combine(_rootPath, s), true) == 0))
                {
                    MessageBox.Show("すでに同じ名前のファイルが存在します", "ファイル名の重複", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Renames OldNames[j] to NewNames[j] in the current root in two passes, so names can be
        /// swapped or shifted without one rename blocking another. Pass one renames each file to
        /// its final name when that name is free, and otherwise to a temporary name; pass two
        /// renames the temporary names to their final names.
        /// </summary>
        public void RenameFiles(List<string> OldNames, List<string> NewNames)
        {
            // First the selected paths are translated to their post-rename paths, so the same
            // files can be reselected after the reload.
            string[] selectedfiles = new string[this.SelectedCount];
            this.SelectedFiles.CopyTo(selectedfiles);
            for (int i = 0; i < selectedfiles.Length; i++)
            {
                for (int j = 0; j < OldNames.Count; j++)
                {
                    if (string.Compare(Path.Combine(_rootPath, OldNames[j]), selectedfiles[i], true) == 0)
                    {
                        selectedfiles[i] = Path.Combine(_rootPath, NewNames[j]);
                        break;
                    }
                }
            }
            int cnt = 0;
            string temp = "";
            string[] tempNames = new string[NewNames.Count];
            foreach (string s in OldNames)
            {
                temp = Path.Combine(_rootPath, NewNames[cnt]);
                // The temporary name is made of up to the first three characters of the new name,
                // "_t" and the current millisecond, and it is rebuilt until no entry has that
                // name. Swapping a.txt and b.txt when the millisecond is 123: a.txt becomes
                // b.t_t123 because b.txt exists, then b.txt becomes a.txt directly because that
                // name is now free, and pass two renames b.t_t123 to b.txt.
                while (Directory.Exists(temp) || File.Exists(temp))
                {
                    temp = Path.Combine(_rootPath, NewNames[cnt].Substring(0, Math.Min(3, NewNames[cnt].Length)) + "_t" + System.DateTime.Now.Millisecond.ToString());
                }
                tempNames[cnt] = temp;
                ShellAPI.RenameFile(this.Handle, Path.Combine(_rootPath, s), temp);
                cnt++;
            }
            cnt = 0;
            foreach (string s in tempNames)
            {
                // Entries that pass one already renamed to their final name are skipped.
                if (Path.Combine(_rootPath, NewNames[cnt]) != s)
                {
                    ShellAPI.RenameFile(this.Handle, s, Path.Combine(_rootPath, NewNames[cnt]));
                }
                cnt++;
            }

            // After reloading, the translated paths are reselected case-insensitively, and the
            // first one gets focus.
            Root = _rootPath;
            for (int i = 0; i < selectedfiles.Length; i++)
            {
                for (int j = 0; j < _fileDataList.Count; j++)
                {
                    if (string.Compare(_fileDataList[j].FileName, selectedfiles[i], true) == 0)
                    {
                        Items[j].Selected = true;
                        break;
                    }
                }
            }
            if (SelectedCount != 0)
            {
                Items[this.SelectedIndices[0]].Focused = true;
                Items[this.SelectedIndices[0]].EnsureVisible();
            }
            SelectFileChange();
        }

        /// <summary>
        /// CompareList calls this on the other list. It returns "" past either end, which ends the
        /// iteration; "*" for any folder, so a folder never equals a file name; and for files, the
        /// name without the folder.
        /// </summary>
        public string GetItemName(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex > _fileDataList.Count - 1)
            {
                return "";
            }
            else
            {
                if (_fileDataList[itemIndex].FileSize == -1)
                {
                    return "*";
                }
                else
                {
                    return Path.GetFileName(_fileDataList[itemIndex].FileName);
                }
            }
        }
        /// <summary>
        /// Returns -1 both for an index out of range and for a folder entry, so the value alone
        /// does not tell the two apart.
        /// </summary>
        public long GetItemSize(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex > _fileDataList.Count - 1)
            {
                return -1;
            }
            else
            {
                return _fileDataList[itemIndex].FileSize;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue for an out-of-range index.
        /// </summary>
        public DateTime GetItemDate(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex > _fileDataList.Count - 1)
            {
                return DateTime.MinValue;
            }
            else
            {
                return _fileDataList[itemIndex].Date;
            }
        }
        /// <summary>
        /// Selects files in this list according to how they compare with same-named files in
        /// TargetList, matched by file name case-insensitively; folders on either side take no
        /// part. Mode 0 selects files newer than the target's copy, 1 files missing from the
        /// target, 2 both of these, 3 files older than the target's copy, and 4 files with the same
        /// timestamp; any other mode selects nothing new. With a.txt here at 10:00 and there at
        /// 09:00, and b.txt only here, mode 0 selects a.txt, mode 1 selects b.txt and mode 2
        /// selects both.
        /// </summary>
        public void CompareList(FileListView TargetList, int CompareMode)
        {
            // A disabled list does nothing. If either folder is missing, a message is shown and
            // both lists are reloaded with their selection events.
            if (TargetList == null || !Enabled) return;
            if (!Directory.Exists(this.Root) || !Directory.Exists(TargetList.Root))
            {
                MessageBox.Show("見つからないフォルダがありました", "存在しないフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.UpdateList(true);
                TargetList.UpdateList(true);
                return;
            }
            // Comparing a folder with itself is refused.
            if (string.Compare(TargetList.Root, _rootPath, true) == 0)
            {
                MessageBox.Show("同じフォルダ間で比較はできません", "同じフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Both lists are reread so the comparison uses current dates.
            this.Root = _rootPath;
            TargetList.UpdateList(true);
            BeginUpdate();
            string TargetName = "";
            int i = 0;
            bool found = false;
            switch (CompareMode)
            {
                case 0:
                    for (int j = 0; j < _fileDataList.Count; j++)
                    {
                        if (_fileDataList[j].FileSize != -1)
                        {
                            // Walks the target by index until GetItemName returns "", so each file
                            // costs one pass over the target list.
                            i = 0; TargetName = TargetList.GetItemName(i);
                            while (TargetName != "")
                            {
                                if (string.Compare(Path.GetFileName(this._fileDataList[j].FileName), TargetName, true) == 0 && TargetName != "*")
                                {
                                    if (_fileDataList[j].Date > TargetList.GetItemDate(i))
                                    {
                                        Items[j].Selected = true;
                                        break;
                                    }
                                }
                                i += 1; TargetName = TargetList.GetItemName(i);
                            }
                        }
                    }
                    break;
                case 1:
                    for (int j = 0; j < _fileDataList.Count; j++)
                    {
                        if (_fileDataList[j].FileSize != -1)
                        {
                            found = false; i = 0; TargetName = TargetList.GetItemName(i);
                            while (TargetName != "")
                            {
                                if (string.Compare(Path.GetFileName(this._fileDataList[j].FileName), TargetName, true) == 0 && TargetName != "*")
                                {
                                    found = true;
                                    break;
                                }
                                i += 1; TargetName = TargetList.GetItemName(i);
                            }
                            if (!found)
                            {
                                Items[j].Selected = true;
                            }
                        }
                    }
                    break;
                case 2:
                    for (int j = 0; j < _fileDataList.Count; j++)
                    {
                        if (_fileDataList[j].FileSize != -1)
                        {
                            found = false; i = 0; TargetName = TargetList.GetItemName(i);
                            while (TargetName != "")
                            {
                                if (string.Compare(Path.GetFileName(this._fileDataList[j].FileName), TargetName, true) == 0 && TargetName != "*")
                                {
                                    if (_fileDataList[j].Date > TargetList.GetItemDate(i))
                                    {
                                        Items[j].Selected = true;
                                    }
                                    found = true;
                                    break;
                                }
                                i += 1; TargetName = TargetList.GetItemName(i);
                            }
                            if (!found)
                            {
                                Items[j].Selected = true;
                            }
                        }
                    }
                    break;
                case 3:
                    for (int j = 0; j < _fileDataList.Count; j++)
                    {
                        if (_fileDataList[j].FileSize != -1)
                        {
                            i = 0; TargetName = TargetList.GetItemName(i);
                            while (TargetName != "")
                            {
                                if (string.Compare(Path.GetFileName(this._fileDataList[j].FileName), TargetName, true) == 0 && TargetName != "*")
                                {
                                    if (_fileDataList[j].Date < TargetList.GetItemDate(i))
                                    {
                                        Items[j].Selected = true;
                                        break;
                                    }
                                }
                                i += 1; TargetName = TargetList.GetItemName(i);
                            }
                        }
                    }
                    break;
                case 4:
                    for (int j = 0; j < _fileDataList.Count; j++)
                    {
                        if (_fileDataList[j].FileSize != -1)
                        {
                            i = 0; TargetName = TargetList.GetItemName(i);
                            while (TargetName != "")
                            {
                                if (string.Compare(Path.GetFileName(this._fileDataList[j].FileName), TargetName, true) == 0 && TargetName != "*")
                                {
                                    if (_fileDataList[j].Date == TargetList.GetItemDate(i))
                                    {
                                        Items[j].Selected = true;
                                        break;
                                    }
                                }
                                i += 1; TargetName = TargetList.GetItemName(i);
                            }
                        }
                    }
                    break;
            }
            // The first selected entry gets focus. SelectFileChange after EndUpdate reports the
            // result, and with several items selected it clears any child list.
            if (SelectedCount != 0)
            {
                Items[this.SelectedIndices[0]].Focused = true;
                Items[this.SelectedIndices[0]].EnsureVisible();
            }
            EndUpdate();
            SelectFileChange();
        }
        /// <summary>
        /// Sums the sizes of the selected files in bytes; folders add nothing, because their size
        /// is the -1 marker.
        /// </summary>
        public long GetTotalSize()
        {
            long lSize = 0;
            foreach (int i in SelectedIndices)
            {
                if (_fileDataList[i].FileSize != -1)
                {
                    lSize += _fileDataList[i].FileSize;
                }
            }
            return lSize;
        }
        /// <summary>
        /// Sets the four display flags without reloading, unlike their individual properties. The
        /// new values take effect at the next load, such as UpdateList or an assignment to Root.
        /// </summary>
        public void SetShowInfo(bool showHidden, bool showSpecial1, bool showSpecial2, bool showSpecial3)
        {
            _showHiddenFile = showHidden;
            _showSpecial1FileOnly = showSpecial1;
            _showSpecial2FileOnly = showSpecial2;
            _showSpecial3FileOnly = showSpecial3;
        }
    }
}
