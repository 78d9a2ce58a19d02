/*
 * Lists one folder's contents as FileDataModel rows in a CustomListView and keeps them current.
 * Each change of Root, filter or sort order leads to LoadFiles, which reads the folder, filters by
 * mask, extensions and attributes, and sorts with CompareModels. It then rebuilds the bound
 * collection and restores the selection by file name. The static FileWatcher reports folder
 * changes off the UI thread; each report is passed to the dispatcher and delayed by a timer before
 * Update reloads. Copy, move, delete, rename and drag and drop go through Shell, and each is
 * followed by a reload that selects the affected names. Free unhooks the list from the static
 * watcher event, which otherwise keeps it referenced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using WpfLibrary.Components;
using WpfLibrary.Converters;
using WpfLibrary.Models;
using SizeConverter = WpfLibrary.Converters.SizeConverter;

namespace WpfLibrary.CustomControls
{
    /// <summary>
    /// File browser list: shows one folder (Root) through the mask, the valid extensions and the
    /// ignored attributes, sorts by the clicked header with folders first, and copies, moves,
    /// deletes and renames through the shell. In multi-column mode the lists form a chain: a folder
    /// selected in one column is shown by its ChildList.
    /// </summary>
    public class FileListView : CustomListView, IBrowser
    {
        #region デリゲート
        public delegate void FileDoubleClickedHandler(object sender, string filename);
        public delegate void RootChangedHandler(object sender, string root);
        #endregion

        #region 構造体および列挙体
        /// <summary>
        /// What Compare selects, named as CompareWindow stores its buttons: Newer for "new" (no
        /// file of that name in the other folder), Source for "update" (newer than the other
        /// folder's file), NewerToAdd for both, Older, and Same (same date).
        /// </summary>
        public enum FileCompareMode
        {
            Newer,
            NewerToAdd,
            Older,
            Same,
            Source
        }

        /// <summary>
        /// Chosen by a header click. Sorting by Type also makes LoadFiles fetch shell type names
        /// first.
        /// </summary>
        private enum SortKey
        {
            Name,
            Size,
            Type,
            Date
        }

        /// <summary>
        /// Columns of the filer lists, shared and persisted in config.xml.
        /// </summary>
        public static class FilerConfig
        {
            /// <summary>
            /// Every list built without the multi-column flag takes this same instance, so a resize
            /// or hide in any of them goes through the handlers below into the shared fields.
            /// </summary>
            public static ColumnDataCollection ColumnDatas = new ColumnDataCollection();

            /// <summary>
            /// The header texts also serve as keys. The width, visibility and sort handlers find a
            /// column by comparing its HeaderText with these fields.
            /// </summary>
            public static string NameHeaderText = "Name";
            public static string SizeHeaderText = "Size";
            public static string TypeHeaderText = "Type";
            public static string DateHeaderText = "Date Modified";

            /// <summary>
            /// Overwritten as the user resizes columns. UpdateColumnDatas reads whatever values
            /// these fields hold when it runs.
            /// </summary>
            public static double NameHeaderWidth = 200;
            public static double SizeHeaderWidth = 80;
            public static double TypeHeaderWidth = 120;
            public static double DateHeaderWidth = 120;

            public static bool SizeHeaderVisible = true;
            public static bool TypeHeaderVisible = true;
            public static bool DateHeaderVisible = true;

            /// <summary>
            /// Field initializers run before this body, so the texts, widths and flags are already
            /// set when the columns are first built. Values put into the fields later take effect
            /// only when UpdateColumnDatas runs again.
            /// </summary>
            static FilerConfig()
            {
                ColumnDatas.HeaderWidthChanged += ColumnDatas_HeaderWidthChanged;
                ColumnDatas.HeadeVisibleChanged += ColumnDatas_HeadeVisibleChanged;
                UpdateColumnDatas();
            }

            /// <summary>
            /// Rebuilds the columns from the stored widths and visibility; the name column cannot
            /// be hidden.
            /// </summary>
            public static void UpdateColumnDatas()
            {
                // The collection is cleared and refilled in place, so every list that took the
                // instance in its constructor still holds the current columns.
                ColumnDatas.Clear();
                // The name column gets enableHidden false and is always visible, which is why no
                // visibility field exists for it.
                ColumnDatas.Add(CreateColumn(NameHeaderText, NameHeaderWidth, HorizontalAlignment.Left, false, true, GetNameTemplate()));
                ColumnDatas.Add(CreateColumn(SizeHeaderText, SizeHeaderWidth, HorizontalAlignment.Right, true, SizeHeaderVisible, GetSizeTemplate()));
                ColumnDatas.Add(CreateColumn(TypeHeaderText, TypeHeaderWidth, HorizontalAlignment.Left, true, TypeHeaderVisible, GetTextTemplate("TypeName", null)));
                ColumnDatas.Add(CreateColumn(DateHeaderText, DateHeaderWidth, HorizontalAlignment.Left, true, DateHeaderVisible, GetTextTemplate("FileDate", new DateConverter())));
            }

            /// <summary>
            /// Internal so the multi-column constructor can build its own name column, separate
            /// from the shared set.
            /// </summary>
            internal static ColumnData CreateColumn(string text, double width, HorizontalAlignment alignment, bool enableHidden, bool isVisible, DataTemplate template)
            {
                ColumnData data = new ColumnData();
                data.HeaderText = text;
                data.HeaderWidth = width;
                data.HeaderAlignment = alignment;
                data.EnableHidden = enableHidden;
                data.IsVisible = isVisible;
                data.Template = template;
                return data;
            }

            internal static DataTemplate GetNameTemplate()
            {
                FrameworkElementFactory icon = new FrameworkElementFactory(typeof(Image));
                icon.SetBinding(Image.SourceProperty, new Binding("Model") { Converter = new IconConverter() });
                icon.SetValue(FrameworkElement.WidthProperty, 16d);
                icon.SetValue(FrameworkElement.HeightProperty, 16d);

                FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
                text.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));
                text.SetBinding(TextBlock.ForegroundProperty, new Binding("Model") { Converter = new FileColorConverter() });
                // Long names are cut with an ellipsis instead of widening the row.
                text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                text.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 0, 0));

                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
                panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
                panel.AppendChild(icon);
                panel.AppendChild(text);

                return new DataTemplate() { VisualTree = panel, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// Folders show no size.
            /// </summary>
            private static DataTemplate GetSizeTemplate()
            {
                DataTemplate template = GetTextTemplate("FileSize", new SizeConverter());
                // The template's root is the TextBlock made by GetTextTemplate, so setting the
                // alignment here right-aligns the number.
                template.VisualTree.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                DataTrigger directory = new DataTrigger() { Binding = new Binding("IsDirectory"), Value = true };
                // Hidden rather than Collapsed keeps the cell's layout space. The target "text" is
                // the name given to the TextBlock in GetTextTemplate.
                directory.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Hidden, "text"));
                template.Triggers.Add(directory);
                return template;
            }

            private static DataTemplate GetTextTemplate(string path, IValueConverter converter)
            {
                // Named "text" so that template triggers, such as the size column's folder
                // trigger, can target it.
                FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock), "text");
                text.SetBinding(TextBlock.TextProperty, new Binding(path) { Converter = converter });
                text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                return new DataTemplate() { VisualTree = text, DataType = typeof(FileDataModel) };
            }

            private static void ColumnDatas_HeaderWidthChanged(CustomListView sender, ColumnData data)
            {
                // Only the matching field is updated. The rebuilt columns use the new width the
                // next time UpdateColumnDatas runs.
                if (data.HeaderText == NameHeaderText) NameHeaderWidth = data.HeaderWidth;
                else if (data.HeaderText == SizeHeaderText) SizeHeaderWidth = data.HeaderWidth;
                else if (data.HeaderText == TypeHeaderText) TypeHeaderWidth = data.HeaderWidth;
                else if (data.HeaderText == DateHeaderText) DateHeaderWidth = data.HeaderWidth;
            }

            /// <summary>
            /// A null column means every column was made visible.
            /// </summary>
            private static void ColumnDatas_HeadeVisibleChanged(CustomListView sender, ColumnData data)
            {
                // With data null, all three flags become true. With a column given, only the flag
                // whose text matches takes that column's IsVisible.
                if (data == null || data.HeaderText == SizeHeaderText) SizeHeaderVisible = data == null || data.IsVisible;
                if (data == null || data.HeaderText == TypeHeaderText) TypeHeaderVisible = data == null || data.IsVisible;
                if (data == null || data.HeaderText == DateHeaderText) DateHeaderVisible = data == null || data.IsVisible;
            }
        }
        #endregion

        #region イベント
        public event RootChangedHandler RootChanged;
        public event FileDoubleClickedHandler FileDoubleClicked;
        public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;
        #endregion

        #region クラス内フィールド
        /// <summary>
        /// Empty means no folder; LoadFiles then shows an empty list and the watcher has nothing
        /// registered.
        /// </summary>
        private string _root = string.Empty;
        private string _mask = "*.*";
        private List<string> _validExtentions = new List<string>();
        /// <summary>
        /// By default, hidden and system entries are left out.
        /// </summary>
        private FileAttributes _ignoreAttributes = FileAttributes.Hidden | FileAttributes.System;
        /// <summary>
        /// LoadFiles replaces this with a new collection on every reload, so a reference taken
        /// earlier points to rows that are no longer shown.
        /// </summary>
        private FileDataModelCollection _models = new FileDataModelCollection();
        private SortKey _sortKey = SortKey.Name;
        private bool _sortAscending = true;
        /// <summary>
        /// True while LoadFiles rebuilds and reselects, so the selection changes it causes do not
        /// push a half-loaded state to ChildList.
        /// </summary>
        private bool _loading = false;
        /// <summary>
        /// True only while this list's own DoDragDrop runs. That call blocks until the drop ends,
        /// so the drag-over and drop handlers can tell the data came from this list.
        /// </summary>
        private bool _dragging = false;
        /// <summary>
        /// Decided in the drag-over handler and read when the drop arrives.
        /// </summary>
        private bool _dropMove = false;
        /// <summary>
        /// Built from Shift+letter and Shift+digit keys. Any key pressed without modifiers resets
        /// it.
        /// </summary>
        private string _incrementalWord = string.Empty;
        /// <summary>
        /// Gathers the watcher's reports of a change, so one reload follows a burst of them.
        /// </summary>
        private DispatcherTimer _watchTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(300) };
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// The folder shown. A file path shows its folder; a missing folder is ignored, except in
        /// a column chain, where it empties the list like "". The chain's child lists follow.
        /// </summary>
        public string Root
        {
            get { return _root; }
            set
            {
                // A null value is treated like "", which shows nothing.
                string path = value ?? string.Empty;
                if (path != string.Empty && File.Exists(path))
                {
                    // A file path is reduced to its folder, for example "D:\a\song.mp3" becomes
                    // "D:\a".
                    path = Path.GetDirectoryName(path);
                }
                if (path != string.Empty && !Directory.Exists(path))
                {
                    // A standalone list keeps its folder when given a missing path. A chained
                    // column is cleared instead, so it never keeps showing a folder its parent no
                    // longer selects.
                    if (ParentList == null && ChildList == null) return;
                    path = string.Empty;
                }

                // Setting the same folder, compared ignoring case, reloads through Update. That
                // keeps the selection, where a change of folder would clear it.
                if (string.Compare(path, _root, true) == 0)
                {
                    Update();
                    return;
                }

                // The watch registration moves with the folder: the old one is removed before the
                // new one is added.
                if (_root != string.Empty) FileWatcher.Remove(_root);
                _root = path;
                if (_root != string.Empty) FileWatcher.Add(_root);

                // A new folder starts with nothing selected and is scrolled to its first row.
                LoadFiles(null, null);
                ScrollToTop();
                // Clearing Root to "" raises no RootChanged.
                if (_root != string.Empty && RootChanged != null) RootChanged(this, _root);
            }
        }

        /// <summary>
        /// File name masks separated by ';' (folders are always shown); "" means "*.*".
        /// </summary>
        public string Mask
        {
            get { return _mask; }
            set
            {
                _mask = string.IsNullOrEmpty(value) ? "*.*" : value;
                Update();
            }
        }

        /// <summary>
        /// Lower-case extensions with the dot; files of other extensions are hidden. Empty shows all.
        /// </summary>
        public List<string> ValidExtentions
        {
            get { return _validExtentions; }
            set
            {
                _validExtentions = value ?? new List<string>();
                Update();
            }
        }

        /// <summary>
        /// Files and folders with any of these attributes are not shown.
        /// </summary>
        public FileAttributes IgnoreAttributes
        {
            get { return _ignoreAttributes; }
            set
            {
                _ignoreAttributes = value;
                Update();
            }
        }

        public FileDataModel SelectedModel
        {
            // SelectedItems[0] is the first item in the order the items were selected, which can
            // differ from the list order used by SelectedModels.
            get { return SelectedItems.Count != 0 ? SelectedItems[0] as FileDataModel : null; }
        }

        public FileDataModelCollection SelectedModels
        {
            get
            {
                FileDataModelCollection models = new FileDataModelCollection();
                // Walking _models rather than SelectedItems returns the selection in display
                // order.
                foreach (FileDataModel model in _models.Where(x => SelectedItems.Contains(x)))
                {
                    models.Add(model);
                }
                return models;
            }
        }

        /// <summary>
        /// This class only reads the chain links, apart from Free, which clears both. Linking is
        /// left to the code that creates the columns.
        /// </summary>
        public FileListView ParentList { get; set; }

        public FileListView ChildList { get; set; }
        #endregion

        #region コンストラクタ
        public FileListView()
            : this(false)
        {
        }

        /// <param name="isMultiColumn">true for a column of the multi-column browser: one name
        /// column that fills the width, no header.</param>
        public FileListView(bool isMultiColumn)
        {
            if (isMultiColumn)
            {
                // Width 0 is a placeholder; the SizeChanged handler stretches the column to the
                // list width.
                ColumnData name = FilerConfig.CreateColumn(FilerConfig.NameHeaderText, 0, HorizontalAlignment.Left, false, true, FilerConfig.GetNameTemplate());
                name.IsStatic = true;
                // A column gets its own collection, so its layout never touches the shared
                // FilerConfig columns.
                ColumnDatas = new ColumnDataCollection() { name };

                Style headerStyle = new Style(typeof(GridViewColumnHeader));
                headerStyle.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
                ((GridView)View).ColumnHeaderContainerStyle = headerStyle;
                // With no horizontal scroll bar, the single name column is sized to fit and long
                // names are cut with an ellipsis.
                ScrollViewer.SetHorizontalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
                SizeChanged += FileListView_SizeChanged;
            }
            else
            {
                ColumnDatas = FilerConfig.ColumnDatas;
            }
            ItemsSource = _models;

            ColumnHeaderClicked += FileListView_ColumnHeaderClicked;
            ListViewItemDoubleClicked += FileListView_ListViewItemDoubleClicked;
            ListViewItemRightMouseUp += FileListView_ListViewItemRightMouseUp;
            ListViewItemDragStarting += FileListView_ListViewItemDragStarting;
            ListViewItemDragEnter += FileListView_ListViewItemDragEnter;
            FileDrop += FileListView_FileDrop;
            DragEnter += FileListView_DragOver;
            DragOver += FileListView_DragOver;
            // Subscribing to a static event keeps this list referenced until Free unsubscribes.
            FileWatcher.DirectoryChanged += FileWatcher_DirectoryChanged;
            _watchTimer.Tick += _watchTimer_Tick;

            // Each row's tooltip shows its full path.
            ItemContainerStyle.Setters.Add(new Setter(ToolTipProperty, new Binding("Filename")));
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// Shows the file's folder and selects the file.
        /// </summary>
        public void Browse(string filename)
        {
            // Going through the Root setter means a folder already shown is reloaded rather than
            // reset, and then the file is selected.
            Root = Path.GetDirectoryName(filename);
            SetSelectFile(filename);
        }

        public void SetSelectFile(string filename)
        {
            SetSelectItem(_models.FirstOrDefault(x => string.Compare(x.Filename, filename, true) == 0));
        }

        /// <summary>
        /// Reloads both folders and selects the files of this one that the mode picks, comparing
        /// files of the same name (ignoring case) by date.
        /// </summary>
        public void Compare(FileListView other, FileCompareMode mode)
        {
            // Both lists need a folder. Comparing a list with one that shows nothing does nothing.
            if (other == null || _root == string.Empty || other.Root == string.Empty) return;
            // Both folders are reloaded first, so the dates compared are current on disk.
            Update();
            other.Update();

            // Only files take part, keyed by lower-case name, so "A.TXT" here matches "a.txt"
            // there. If two names differ only in case, the last one read wins.
            Dictionary<string, FileDataModel> others = new Dictionary<string, FileDataModel>();
            foreach (FileDataModel model in other._models.Where(x => !x.IsDirectory))
            {
                others[Path.GetFileName(model.Filename).ToLower()] = model;
            }

            List<object> selected = new List<object>();
            foreach (FileDataModel model in _models.Where(x => !x.IsDirectory))
            {
                FileDataModel target;
                bool found = others.TryGetValue(Path.GetFileName(model.Filename).ToLower(), out target);
                bool select;
                switch (mode)
                {
                    // Example: a file here dated later than its namesake there is picked by Source
                    // and NewerToAdd. A file with no namesake is picked by Newer and NewerToAdd,
                    // and none of these picks folders.
                    case FileCompareMode.Newer: select = !found; break;
                    case FileCompareMode.Source: select = found && model.FileDate > target.FileDate; break;
                    case FileCompareMode.NewerToAdd: select = !found || model.FileDate > target.FileDate; break;
                    case FileCompareMode.Older: select = found && model.FileDate < target.FileDate; break;
                    default: select = found && model.FileDate == target.FileDate; break;
                }
                if (select) selected.Add(model);
            }
            // The focus is taken before selecting, so the selection shows as active.
            Focus();
            SetSelectItems(selected, null);
        }

        /// <summary>
        /// Copies the files into Root and selects them.
        /// </summary>
        public void CopyFiles(List<string> files)
        {
            // Directory.Exists also fails for an empty Root, so nothing is copied while no folder
            // is shown.
            if (files == null || files.Count == 0 || !Directory.Exists(_root)) return;
            Shell.CopyFiles(files, _root);
            // The rows to select are the expected target paths, made from Root and each source's
            // file name.
            LoadFiles(files.Select(x => Path.Combine(_root, Path.GetFileName(x))), null);
        }

        /// <summary>
        /// Moves the files into Root and selects them.
        /// </summary>
        public void MoveFiles(List<string> files)
        {
            if (files == null || files.Count == 0 || !Directory.Exists(_root)) return;
            Shell.MoveFiles(files, _root);
            LoadFiles(files.Select(x => Path.Combine(_root, Path.GetFileName(x))), null);
        }

        public void Free()
        {
            // The static event is unhooked first, so no watcher report can queue a reload on a
            // list that is being freed.
            FileWatcher.DirectoryChanged -= FileWatcher_DirectoryChanged;
            if (_root != string.Empty) FileWatcher.Remove(_root);
            _watchTimer.Stop();
            ItemsSource = null;
            ParentList = null;
            ChildList = null;
            FreeCustomListView();
        }
        #endregion

        #region IBrowser メンバ
        public string GetSelectedFile()
        {
            return SelectedModel != null ? SelectedModel.Filename : string.Empty;
        }

        /// <summary>
        /// The selected files in list order.
        /// </summary>
        public List<string> GetSelectedFiles()
        {
            return SelectedModels.Select(x => x.Filename).ToList();
        }

        public string GetFocusedFile()
        {
            // FocusedItem is a row container; its Content is the model. With no focused row, the
            // first selected file is used.
            FileDataModel model = FocusedItem != null ? FocusedItem.Content as FileDataModel : null;
            return model != null ? model.Filename : GetSelectedFile();
        }

        public bool GetHasFocus()
        {
            return HasFocus;
        }

        public void SetFocus()
        {
            Focus();
        }

        public void Open()
        {
            foreach (string file in GetSelectedFiles())
            {
                Utility.FileOpen(file);
            }
        }

        public void Open(string exeName)
        {
            // An empty program name opens each file with its own association. Otherwise all
            // selected files go to that program in one call.
            if (exeName == string.Empty)
            {
                Open();
                return;
            }
            List<string> files = GetSelectedFiles();
            if (files.Count != 0) Utility.FileOpen(files, exeName);
        }

        public void ShowInExplorer()
        {
            string file = GetFocusedFile();
            // With nothing focused or selected, Explorer is opened on the folder itself.
            if (file == string.Empty) file = _root;
            if (file != string.Empty) Utility.ShowInExplorer(file);
        }

        public void CreateFile(string newName)
        {
            string path = Path.Combine(_root, newName);
            // CanCreate refuses when Root is missing or an entry of that name already exists, so
            // an existing file is never overwritten.
            if (!CanCreate(path)) return;
            try
            {
                // File.Create returns an open stream; disposing it at once leaves an empty file
                // that is not locked.
                File.Create(path).Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "New File", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Focus();
            // The new entry is both selected and focused after the reload.
            LoadFiles(new[] { path }, path);
        }

        public void CreateDirectory(string newName)
        {
            string path = Path.Combine(_root, newName);
            if (!CanCreate(path)) return;
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "New Folder", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Focus();
            LoadFiles(new[] { path }, path);
        }

        /// <summary>
        /// Renames the one selected file or folder within its folder.
        /// </summary>
        public void Rename(string newName)
        {
            // Runs only with exactly one selected row and a name that is not blank.
            if (SelectedItems.Count != 1 || newName.Trim() == string.Empty) return;
            string oldName = SelectedModel.Filename;
            string path = Path.Combine(Path.GetDirectoryName(oldName), newName);
            // The compare is exact, so a change of letter case alone still goes to the shell.
            if (path == oldName) return;
            // The list reloads only when the shell reports success, and the renamed entry is
            // selected.
            if (Shell.RenameFile(oldName, path))
            {
                LoadFiles(new[] { path }, path);
            }
        }

        public void ShowProperty()
        {
            List<string> files = GetSelectedFiles();
            // With nothing selected, the folder's own properties are shown.
            if (files.Count == 0 && _root != string.Empty) files.Add(_root);
            if (files.Count != 0) Shell.ShowPropertyWindow(files);
        }

        public void CopyToClipboard()
        {
            List<string> files = GetSelectedFiles();
            if (files.Count != 0) Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, files.ToArray()));
        }

        public void CopyPathToClipboard()
        {
            List<string> files = GetSelectedFiles();
            if (files.Count == 0) return;
            StringBuilder sb = new StringBuilder();
            foreach (string file in files)
            {
                // One path per line, and the text ends with a line break.
                sb.AppendLine(file);
            }
            Clipboard.SetText(sb.ToString());
        }

        public void PasteFromClipboard()
        {
            // The cast gives null when the clipboard holds no file list, and then nothing happens.
            string[] files = Clipboard.GetData(DataFormats.FileDrop) as string[];
            if (files != null) CopyFiles(files.ToList());
        }

        public void MoveFromClipboard()
        {
            string[] files = Clipboard.GetData(DataFormats.FileDrop) as string[];
            if (files != null) MoveFiles(files.ToList());
        }

        /// <summary>
        /// Deletes the selection through the shell (to the recycle bin) and selects the row that
        /// took the first deleted row's place.
        /// </summary>
        public void Delete()
        {
            List<string> files = GetSelectedFiles();
            if (files.Count == 0) return;
            // The position of the first selected row in list order. Example: with rows 0 to 9,
            // deleting 3 and 4 leaves 8 rows, and index 3 then selects what was row 5. If the rows
            // deleted were the last ones, the index is clamped to the new last row.
            int index = _models.IndexOf(SelectedModels[0]);
            Shell.DeleteFiles(files);
            LoadFiles(null, null);
            if (_models.Count != 0) SetSelectItem(_models[Math.Min(index, _models.Count - 1)]);
        }

        /// <summary>
        /// Folders take part only in a column chain; a standalone list inverts files alone.
        /// </summary>
        public void InvertSelection()
        {
            bool withFolders = ParentList != null || ChildList != null;
            // The new selection is every row not selected now. A standalone list leaves folders
            // out of it.
            SetSelectItems(_models.Where(x => !SelectedItems.Contains(x) && (withFolders || !x.IsDirectory)).ToList(), null);
        }

        public void SelectExtention(List<string> extentions)
        {
            // Each extension is lower-cased with its dot before the lookup, so the list passed in
            // must hold lower-case entries such as ".mp3".
            SetSelectItems(_models.Where(x => !x.IsDirectory && extentions.Contains(Path.GetExtension(x.Filename).ToLower())).ToList(), null);
        }

        /// <summary>
        /// Reloads the folder, keeping the selection and the focused row by file name. A folder
        /// that is gone gives way to its nearest existing parent.
        /// </summary>
        public void Update()
        {
            // Does nothing while no folder is shown.
            if (_root == string.Empty) return;
            if (!Directory.Exists(_root))
            {
                // Climbs until a folder exists. Example: if "D:\a\b" was deleted and "D:\a" still
                // exists, Root becomes "D:\a". Above a drive root, GetDirectoryName gives null,
                // and Root becomes "".
                string parent = Path.GetDirectoryName(_root);
                while (parent != null && !Directory.Exists(parent))
                {
                    parent = Path.GetDirectoryName(parent);
                }
                Root = parent ?? string.Empty;
                return;
            }
            // Selection and focus are carried over by file name, because the reload creates new
            // model objects.
            LoadFiles(GetSelectedFiles(), GetFocusedFile());
        }
        #endregion

        #region オーバーライド
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Every selection change, including one made from code, updates the child column
            // unless a load is in progress.
            UpdateChildList();
        }

        /// <summary>
        /// Back and Left go up (to the parent column in a chain), Right goes into the selected
        /// folder (to the child column), X is multi-select, Shift and a letter searches by name.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Any key pressed without modifiers ends the incremental search. X without modifiers
            // is taken for multi-select, so it never starts a search.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                _incrementalWord = string.Empty;
                switch (e.Key)
                {
                    case Key.Back:
                    case Key.Left:
                        GoParent();
                        e.Handled = true;
                        return;
                    case Key.Right:
                        GoChild();
                        e.Handled = true;
                        return;
                    case Key.X:
                        SetMultiSelectItem();
                        e.Handled = true;
                        return;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Shift && ((e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.D0 && e.Key <= Key.D9)))
            {
                // Digit keys are named "D0" to "D9", so their number is appended instead of the
                // key name; letters append their upper-case name, which the case-insensitive
                // search accepts.
                _incrementalWord += (e.Key >= Key.D0 && e.Key <= Key.D9) ? (e.Key - Key.D0).ToString() : e.Key.ToString();
                SearchName(_incrementalWord);
                e.Handled = true;
                return;
            }
            // Keys not handled above, including navigation such as Up and Down, go to the base
            // list.
            base.OnKeyDown(e);
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Reads Root into new models, sorted, then selects the given files. The keyboard focus
        /// stays in the list when it was there.
        /// </summary>
        private void LoadFiles(IEnumerable<string> selectFiles, string focusFile)
        {
            // Detaching ItemsSource removes the row containers, which can take the keyboard focus
            // with them; hadFocus is used to give it back.
            bool hadFocus = IsKeyboardFocusWithin;
            _loading = true;

            List<FileDataModel> models = _root == string.Empty ? new List<FileDataModel>() : ReadFiles();
            if (_sortKey == SortKey.Type)
            {
                // Shell type names are fetched only when sorting by type, and only for models that
                // lack them.
                foreach (FileDataModel model in models.Where(x => !x.HasShellInfo)) model.GetShellInfo();
            }
            // Sorting the plain list first lets the bound collection be filled in one pass.
            models.Sort(CompareModels);

            // The view is detached while the new collection fills, then bound once to the finished
            // list.
            ItemsSource = null;
            _models = new FileDataModelCollection();
            foreach (FileDataModel model in models)
            {
                _models.Add(model);
            }
            ItemsSource = _models;
            if (hadFocus) Focus();

            if (selectFiles != null)
            {
                List<string> files = selectFiles.ToList();
                // Names match ignoring case. When focusFile is null, no row matches, and focused
                // stays null.
                List<object> selected = _models.Where(x => files.Any(y => string.Compare(x.Filename, y, true) == 0)).Cast<object>().ToList();
                object focused = _models.FirstOrDefault(x => string.Compare(x.Filename, focusFile, true) == 0);
                SetSelectItems(selected, focused);
            }

            // The flag is cleared before UpdateChildList, so the child column is updated once,
            // with the final selection.
            _loading = false;
            UpdateChildList();
        }

        private List<FileDataModel> ReadFiles()
        {
            List<FileDataModel> models = new List<FileDataModel>();
            // Folders skip the mask and extension filters; only the attribute filter applies to
            // them.
            foreach (string directory in Shell.GetDirectories(_root, true, true))
            {
                FileDataModel model = new FileDataModel(directory);
                // An entry is kept only when it has none of the ignored attributes.
                if ((model.Attributes & _ignoreAttributes) == 0) models.Add(model);
            }

            Regex mask = GetMaskRegex(_mask);
            foreach (string file in Shell.GetOnlyFiles(_root))
            {
                // The mask is matched against the file name only, not the full path.
                if (!mask.IsMatch(Path.GetFileName(file))) continue;
                // The extension is lower-cased before the lookup, so ".MP3" on disk matches a list
                // holding ".mp3".
                if (_validExtentions.Count != 0 && !_validExtentions.Contains(Path.GetExtension(file).ToLower())) continue;
                FileDataModel model = new FileDataModel(file);
                if ((model.Attributes & _ignoreAttributes) == 0) models.Add(model);
            }
            return models;
        }

        /// <summary>
        /// "*.mp3;*.wav" style masks; "*.*" also takes names without an extension, as on Windows.
        /// </summary>
        private static Regex GetMaskRegex(string mask)
        {
            List<string> patterns = new List<string>();
            foreach (string part in mask.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // "*.*" becomes "*", so a name with no dot, such as "README", still matches.
                string pattern = part.Trim() == "*.*" ? "*" : part.Trim();
                if (pattern == string.Empty) continue;
                // Regex.Escape turns * into \* and ? into \?, which are then turned back into
                // wildcards. Example: "*.mp3" becomes "^.*\.mp3$".
                patterns.Add("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$");
            }
            // A mask made only of separators or blanks matches every name.
            if (patterns.Count == 0) patterns.Add("^.*$");
            // All patterns are joined into one alternation and matched ignoring case.
            return new Regex(string.Join("|", patterns), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Folders come first in either order; equal keys fall back to the name.
        /// </summary>
        private int CompareModels(FileDataModel x, FileDataModel y)
        {
            // Returned before the direction is applied, so folders stay above files in descending
            // order too.
            if (x.IsDirectory != y.IsDirectory) return x.IsDirectory ? -1 : 1;
            int result = 0;
            switch (_sortKey)
            {
                case SortKey.Size: result = x.FileSize.CompareTo(y.FileSize); break;
                case SortKey.Type: result = string.Compare(x.TypeName, y.TypeName, StringComparison.CurrentCultureIgnoreCase); break;
                case SortKey.Date: result = x.FileDate.CompareTo(y.FileDate); break;
            }
            if (result == 0) result = string.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCultureIgnoreCase);
            // Negation reverses both the key and the name tie-break, but never the folder
            // grouping.
            return _sortAscending ? result : -result;
        }

        private bool CanCreate(string path)
        {
            // Refuses when the name is taken by either a file or a folder.
            return Directory.Exists(_root) && !File.Exists(path) && !Directory.Exists(path);
        }

        /// <summary>
        /// A single selected folder is shown by the child column; anything else empties it.
        /// </summary>
        private void UpdateChildList()
        {
            if (ChildList == null || _loading) return;
            // Only exactly one selected row that is a folder gives the child a path; any other
            // selection gives "".
            FileDataModel model = SelectedItems.Count == 1 ? SelectedItems[0] as FileDataModel : null;
            string path = (model != null && model.IsDirectory) ? model.Filename : string.Empty;
            // The child's Root is set only when it differs. Setting the same value would make the
            // child reload, and its own child after it.
            if (string.Compare(ChildList.Root, path, true) != 0) ChildList.Root = path;
        }

        private void GoParent()
        {
            // In a column chain, going up only moves the focus to the parent column; Root stays
            // the same.
            if (ParentList != null)
            {
                ParentList.Focus();
                return;
            }
            // At a drive root, GetDirectoryName gives null and nothing happens.
            string parent = _root != string.Empty ? Path.GetDirectoryName(_root) : null;
            if (parent == null) return;
            string oldRoot = _root;
            Root = parent;
            // The folder just left is selected in its parent. Example: leaving "C:\a\b" shows
            // "C:\a" with "C:\a\b" selected.
            SetSelectFile(oldRoot);
        }

        private void GoChild()
        {
            if (ChildList != null)
            {
                // An empty child Root means this column has no single folder selected, so there is
                // nowhere to go.
                if (ChildList.Root == string.Empty) return;
                ChildList.Focus();
                if (ChildList.SelectedItems.Count == 0) ChildList.SelectFirst();
                return;
            }
            if (SelectedItems.Count == 1 && SelectedModel.IsDirectory)
            {
                Root = SelectedModel.Filename;
                SelectFirst();
            }
        }

        /// <summary>
        /// Selects the first row after the current one whose name starts with the word, then the
        /// first that contains it, wrapping round.
        /// </summary>
        private void SearchName(string word)
        {
            // SelectedIndex -1 counts as 0. The order starts at the selected row itself and wraps
            // round; with 5 rows and index 2, it is 2, 3, 4, 0, 1.
            int start = Math.Max(0, SelectedIndex);
            List<FileDataModel> order = _models.Skip(start).Concat(_models.Take(start)).ToList();
            FileDataModel model = order.FirstOrDefault(x => x.DisplayName.StartsWith(word, StringComparison.CurrentCultureIgnoreCase))
                ?? order.FirstOrDefault(x => x.DisplayName.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0);
            if (model != null) SetSelectItem(model);
        }

        /// <summary>
        /// The folder a drop goes to: the folder row under the pointer, unless it is one of the
        /// dropped items, else Root.
        /// </summary>
        private string GetDropDirectory(ListViewItem item, IEnumerable<string> files)
        {
            FileDataModel model = item != null ? item.Content as FileDataModel : null;
            // A folder that is itself among the dropped items is not taken as the target, so
            // dropping a folder onto itself falls back to Root.
            if (model != null && model.IsDirectory && !files.Any(x => string.Compare(x, model.Filename, true) == 0))
            {
                return model.Filename;
            }
            return _root;
        }
        #endregion

        #region イベントハンドラ
        private void FileListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GridView view = (GridView)View;
            // The name column fills the width, less a vertical scroll bar and 8 pixels, and never
            // goes below 0.
            if (view.Columns.Count != 0) view.Columns[0].Width = Math.Max(0, ActualWidth - SystemParameters.VerticalScrollBarWidth - 8);
        }

        private void FileListView_ColumnHeaderClicked(object sender, ColumnData data, bool ascending)
        {
            // Any header not matched here, including the name header, sorts by name.
            if (data.HeaderText == FilerConfig.SizeHeaderText) _sortKey = SortKey.Size;
            else if (data.HeaderText == FilerConfig.TypeHeaderText) _sortKey = SortKey.Type;
            else if (data.HeaderText == FilerConfig.DateHeaderText) _sortKey = SortKey.Date;
            else _sortKey = SortKey.Name;
            _sortAscending = ascending;
            // Update re-sorts through a reload that keeps the selection.
            Update();
        }

        private void FileListView_ListViewItemDoubleClicked(object sender, ListViewItem item, MouseButtonEventArgs e)
        {
            FileDataModel model = item.Content as FileDataModel;
            if (model == null) return;
            if (!model.IsDirectory)
            {
                // A double-clicked file only raises the event; the list does not open the file
                // itself.
                if (FileDoubleClicked != null) FileDoubleClicked(this, model.Filename);
            }
            else if (ChildList != null)
            {
                GoChild();
            }
            else
            {
                Root = model.Filename;
                SelectFirst();
            }
            e.Handled = true;
        }

        /// <summary>
        /// A row gets the Explorer menu of the selection; empty space raises
        /// MouseRightButtonUpWithNoSelection.
        /// </summary>
        private void FileListView_ListViewItemRightMouseUp(object sender, IList items)
        {
            if (items != null)
            {
                // The mouse position is turned into screen coordinates for the shell menu. The
                // menu is built from SelectedItems, not from items.
                Point pt = PointToScreen(Mouse.GetPosition(this));
                new ShellContextMenu().ShowContextMenu(SelectedItems, new System.Drawing.Point((int)pt.X, (int)pt.Y));
            }
            else if (MouseRightButtonUpWithNoSelection != null)
            {
                Focus();
                // The list takes the focus first and then raises the event with null arguments.
                MouseRightButtonUpWithNoSelection(this, null);
            }
        }

        private void FileListView_ListViewItemDragStarting(object sender, IList items)
        {
            string[] files = items.Cast<FileDataModel>().Select(x => x.Filename).ToArray();
            _dragging = true;
            // DoDragDrop blocks until the drop finishes or is cancelled, so _dragging covers this
            // list's own drag-over and drop events.
            DragDrop.DoDragDrop(this, new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy | DragDropEffects.Move);
            _dragging = false;
        }

        private void FileListView_ListViewItemDragEnter(object sender, ListViewItem item, DragEventArgs e, ref bool allowDrop)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // A row accepts the drop only when it is a folder target other than Root.
            allowDrop = files != null && GetDropDirectory(item, files) != _root;
        }

        /// <summary>
        /// As Explorer: Ctrl copies, Shift moves, and otherwise files move within a drive and copy
        /// across drives. A drop of this list's own files onto its own folder does nothing.
        /// </summary>
        private void FileListView_DragOver(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // The effect stays None unless a valid target is found below.
            e.Effects = DragDropEffects.None;
            if (files != null && files.Length != 0 && _root != string.Empty)
            {
                ListViewItem item = Utility.GetParentDependencyObject(e.OriginalSource as DependencyObject, typeof(ListViewItem)) as ListViewItem;
                string directory = GetDropDirectory(item, files);
                // Dropping this list's own drag back onto its folder keeps the effect None.
                if (!(_dragging && directory == _root))
                {
                    // Only the first file's drive is compared with the target's. Example:
                    // "C:\x.txt" dropped into "C:\dir" counts as the same drive, so it moves
                    // unless Ctrl is held.
                    bool sameDrive = string.Compare(Path.GetPathRoot(files[0]), Path.GetPathRoot(directory), true) == 0;
                    _dropMove = (e.KeyStates & DragDropKeyStates.ShiftKey) != 0 ||
                                ((e.KeyStates & DragDropKeyStates.ControlKey) == 0 && sameDrive);
                    // When the source does not allow a move, the drop is always a copy.
                    if ((e.AllowedEffects & DragDropEffects.Move) == 0) _dropMove = false;
                    e.Effects = _dropMove ? DragDropEffects.Move : DragDropEffects.Copy;
                }
            }
            e.Handled = true;
        }

        private void FileListView_FileDrop(object sender, List<string> files, ListViewItem item, DragDropEffects effects)
        {
            string directory = GetDropDirectory(item, files);
            // The target is checked again at the drop, because the folder may have gone since the
            // drag-over.
            if (!Directory.Exists(directory) || (_dragging && directory == _root)) return;

            if (_dropMove)
            {
                Shell.MoveFiles(files, directory);
            }
            else
            {
                Shell.CopyFiles(files, directory);
            }
            // A drop into Root selects the arrived names. A drop into a subfolder only reloads,
            // keeping the current selection.
            if (directory == _root)
            {
                LoadFiles(files.Select(x => Path.Combine(_root, Path.GetFileName(x))), null);
            }
            else
            {
                Update();
            }
        }

        /// <summary>
        /// Called on the watcher's thread; the reload runs on the list's own thread.
        /// </summary>
        private void FileWatcher_DirectoryChanged(string directory)
        {
            // BeginInvoke queues the check on the list's dispatcher, so _root and the timer are
            // only touched on that thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Trailing backslashes are trimmed and case is ignored, so "C:\Music\" and
                // "c:\music" count as the same folder.
                if (_root != string.Empty && string.Compare(directory.TrimEnd('\\'), _root.TrimEnd('\\'), true) == 0)
                {
                    // Restarting the timer on each report pushes the reload back to 300 ms after
                    // the last report in a burst.
                    _watchTimer.Stop();
                    _watchTimer.Start();
                }
            }));
        }

        private void _watchTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each burst of reports gives one reload.
            _watchTimer.Stop();
            Update();
        }
        #endregion
    }
}
