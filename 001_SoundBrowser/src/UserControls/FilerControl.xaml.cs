/*
 * Hosts two file list panes (filer1, filer2), each paired with a path bar, and tracks which pane
 * is active so that properties and commands act on it. SetEvent makes filer1 active, filer_Enter
 * moves the active pane to whichever pane raised Enter, and the BrowseStatus constructor can
 * restore filer2 as active. Copy, move, sync and compare all run from one pane toward the other.
 * Path bars and panes drive each other: a path bar change sets its pane's root, and a pane's root
 * change updates its path bar. Pane events are forwarded outward, and Free undoes the
 * subscriptions that SetEvent makes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Interop;

using System.Drawing.Imaging;
using WpfLibrary;
using WpfLibrary.CustomControls;
using SoundBrowser.UserControls;

namespace SoundBrowser.UserControls
{
    /// <summary>
    /// FilerControl.xaml の相互作用ロジック
    /// </summary>
    public partial class FilerControl : UserControl
    {
        /// <summary>
        /// Raised with the active pane's root, both when the active pane switches and when the
        /// active pane's own root changes; the sender is this control, not the pane.
        /// </summary>
        public delegate void RootChangedhandler(object sender, string path);
        public event RootChangedhandler RootChanged;
        public event FileListView.FileDoubleClickedHandler FileDoubleClicked;
        public event CustomListView.ListViewItemsHandler SelectStatusChanged;
        public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

        /// <summary>
        /// Pane that properties and commands act on; it is filer1 after SetEvent, changes in
        /// filer_Enter or the BrowseStatus constructor, and is null after Free.
        /// </summary>
        FileListView _activeList;

        public FileListView ActiveList
        {
            get { return _activeList; }
        }

        public bool HasFocus
        {
            // False when there is no active pane, as after Free.
            get { return _activeList != null && _activeList.HasFocus; }
        }

        public string ActiveRootDisplayName
        {
            get
            {
                if (_activeList == null)
                {
                    return String.Empty;
                }
                else
                {
                    return WpfLibrary.Components.Shell.GetDisplayName(_activeList.Root);
                }
            }
        }

        public BitmapSource ActiveRootIcon
        {
            get
            {
                if (_activeList == null)
                {
                    return null;
                }
                else
                {
                    return WpfLibrary.Components.Shell.GetIcon(_activeList.Root);
                }
            }
        }


        /// <summary>
        /// Returns the focused entry rather than the selected one, read through the pane itself.
        /// </summary>
        public string FocusedFile
        {
            get
            {
                if (_activeList != null)
                {
                    // filerがすでにサウンドブラウザである場合があるので、
                    // filerの機能を使う。
                    return _activeList.GetFocusedFile();
                }

                return String.Empty;
            }
        }

        public string SelectedFile
        {
            get
            {
                // SelectedItem is checked before SelectedModel is read, so no selection yields an
                // empty string rather than a dereference.
                if (_activeList != null && _activeList.SelectedItem != null)
                {
                    // filerがすでにサウンドブラウザである場合があるので、
                    // filerの機能を使う。
                    return _activeList.SelectedModel.Filename;
                }

                return String.Empty;
            }
        }


        /// <summary>
        /// The getter reads only filer1, while the setter keeps both panes and both path bars in
        /// step. With true, only System entries are skipped and the getter returns true; with
        /// false, the mask becomes Hidden|System, which is not equal to System, so the getter
        /// returns false.
        /// </summary>
        public bool IsShowHidden
        {
            get { return filer1.IgnoreAttributes == FileAttributes.System; }
            set
            {
                if (value)
                {
                    filer1.IgnoreAttributes = FileAttributes.System;
                    filer2.IgnoreAttributes = FileAttributes.System;
                }
                else
                {
                    filer1.IgnoreAttributes = FileAttributes.Hidden | FileAttributes.System;
                    filer2.IgnoreAttributes = FileAttributes.Hidden | FileAttributes.System;
                }
                pathBar1.IsShowHidden = value;
                pathBar2.IsShowHidden = value;
            }
        }

        /// <summary>
        /// Any non-empty extension list counts as filtering on; turning it off assigns fresh empty
        /// lists, so Count is 0 and the getter reads false.
        /// </summary>
        public bool IsShowOnlySoundFiles
        {
            get { return filer1.ValidExtentions.Count != 0; }
            set
            {
                if (value)
                {
                    filer1.ValidExtentions = WpfLibrary.Components.BassEngine.AudioExtention;
                    filer2.ValidExtentions = WpfLibrary.Components.BassEngine.AudioExtention;
                }
                else
                {
                    filer1.ValidExtentions = new List<string>();
                    filer2.ValidExtentions = new List<string>();
                }
            }
        }

        ContextMenu _filerMenu = new ContextMenu();

        /// <summary>
        /// Both panes open at the root of the drive holding the system folder; for example,
        /// C:\Windows\System32 gives C:\.
        /// </summary>
        public FilerControl()
        {
            InitializeComponent();

            filer1.Root = System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
            filer2.Root = System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));

            SetEvent();
        }

        /// <summary>
        /// Roots are assigned before SetEvent, so filer1 is the active pane whatever paths are
        /// passed.
        /// </summary>
        public FilerControl(string path1, string path2)
        {
            InitializeComponent();

            filer1.Root = path1;
            filer2.Root = path2;

            SetEvent();
        }

        /// <summary>
        /// Restores a saved layout. The roots are applied only when at least two paths were saved,
        /// and otherwise the panes keep the roots they already have. The tab order and active pane
        /// are set after SetEvent because SetEvent resets them to filer1. Any nonzero index selects
        /// filer2 and gives it tab index 0.
        /// </summary>
        public FilerControl(BrowserControl.BrowseStatus status)
        {
            InitializeComponent();

            if (status.Paths.Count >= 2)
            {
                filer1.Root = status.Paths[0];
                filer2.Root = status.Paths[1];
            }

            SetEvent();

            // タブ順を復元する
            if (status.ActiveListIndex != 0)
            {
                filer1.TabIndex = 1;
                filer2.TabIndex = 0;
                _activeList = filer2;
            }
            else
            {
                filer1.TabIndex = 0;
                filer2.TabIndex = 1;
                _activeList = filer1;
            }
        }

        /// <summary>
        /// Removes exactly the handlers SetEvent attached, then frees the child panes and path
        /// bars; afterwards ActiveList is null, HasFocus is false and Browse returns without
        /// acting.
        /// </summary>
        public void Free()
        {
            filer1.FileDoubleClicked -= filer_FileDoubleClicked;
            filer2.FileDoubleClicked -= filer_FileDoubleClicked;

            filer1.SelectStatusChanged -= filer_SelectStatusChanged;
            filer2.SelectStatusChanged -= filer_SelectStatusChanged;

            filer1.Enter -= filer_Enter;
            filer2.Enter -= filer_Enter;

            filer1.MouseRightButtonUpWithNoSelection -= filer_MouseRightButtonUpWithNoSelection;
            filer2.MouseRightButtonUpWithNoSelection -= filer_MouseRightButtonUpWithNoSelection;

            filer1.Free();
            filer2.Free();

            _activeList = null;

            _filerMenu = null;

            pathBar1.Free();
            pathBar2.Free();
        }

        /// <summary>
        /// Each += adds another subscription, so calling this more than once per instance would
        /// forward every pane event more than once; it also resets the active pane to filer1 and
        /// the tab order to filer1 first.
        /// </summary>
        void SetEvent()
        {
            // アクティブリストの初期設定は１を対象に行うため
            _activeList = filer1;

            filer1.TabIndex = 0;
            filer2.TabIndex = 1;

            filer1.FileDoubleClicked += filer_FileDoubleClicked;
            filer2.FileDoubleClicked += filer_FileDoubleClicked;

            filer1.SelectStatusChanged += filer_SelectStatusChanged;
            filer2.SelectStatusChanged += filer_SelectStatusChanged;

            filer1.Enter += filer_Enter;
            filer2.Enter += filer_Enter;

            filer1.MouseRightButtonUpWithNoSelection += filer_MouseRightButtonUpWithNoSelection;
            filer2.MouseRightButtonUpWithNoSelection += filer_MouseRightButtonUpWithNoSelection;
        }

        /// <summary>
        /// Mirror of the BrowseStatus constructor: index 1 only when filer2 is active, and paths
        /// are stored in pane order, filer1 first.
        /// </summary>
        public BrowserControl.BrowseStatus GetBrowseStatus()
        {
            BrowserControl.BrowseStatus status = new BrowserControl.BrowseStatus();

            status.BrowserType = BrowserControl.BrowseStatus.BrowserTypes.Filer;
            if (_activeList == filer2)
            {
                status.ActiveListIndex = 1;
            }
            else
            {
                status.ActiveListIndex = 0;
            }

            status.Paths.Add(filer1.Root);
            status.Paths.Add(filer2.Root);

            return status;
        }

        /// <summary>
        /// A directory becomes the active pane's root; an existing file is handed to the pane's own
        /// Browse; a path that is neither is ignored.
        /// </summary>
        public void Browse(String filename)
        {
            if (_activeList == null)
            {
                return;
            }

            if (Directory.Exists(filename))
            {
                _activeList.Root = filename;
            }
            else if (File.Exists(filename))
            {
                _activeList.Browse(filename);
            }
        }

        /// <summary>
        /// The menu is anchored below the focused item's container if there is one, otherwise below
        /// the container of the selected item. With neither, it is placed relative to the list
        /// itself.
        /// </summary>
        public void ShowContextMenu(ContextMenu menu)
        {
            if (_activeList.FocusedItem != null)
            {
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                menu.PlacementTarget = _activeList.FocusedItem;
                menu.IsOpen = true;
            }
            else if (_activeList.SelectedItem != null)
            {
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                ListBoxItem item = (ListBoxItem)_activeList.ItemContainerGenerator.ContainerFromItem(_activeList.SelectedItem);
                menu.PlacementTarget = item;
                menu.IsOpen = true;
            }
            else
            {
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
                menu.PlacementTarget = _activeList;
                menu.IsOpen = true;
            }
        }

        /// <summary>
        /// Copies from the active pane into the other one. filer2 is the source only when it is
        /// active and has a selection; otherwise filer1 is used if it has a selection, even when
        /// filer2 is active. Focus returns to the source pane. The root comparison ignores case, so
        /// "C:\Music" and "c:\music" count as the same folder and nothing is copied.
        /// </summary>
        public void FilerCopy()
        {
            if (String.Compare(filer1.Root, filer2.Root, true) == 0)
            {
                // Windowsのエクスプローラとは違い、なにもしない
                return;
            }

            if (_activeList == filer2 && filer2.SelectedItems.Count != 0)
            {
                filer1.CopyFiles(filer2.GetSelectedFiles());
                filer2.Focus();
            }
            else if (filer1.SelectedItems.Count != 0)
            {
                filer2.CopyFiles(filer1.GetSelectedFiles());
                filer1.Focus();
            }
        }

        /// <summary>
        /// Same source choice and case-insensitive same-folder check as FilerCopy, but the files
        /// are moved.
        /// </summary>
        public void FilerMove()
        {
            if (String.Compare(filer1.Root, filer2.Root, true) == 0)
            {
                // Windowsのエクスプローラとは違い、なにもしない
                return;
            }

            if (_activeList == filer2 && filer2.SelectedItems.Count != 0)
            {
                filer1.MoveFiles(filer2.GetSelectedFiles());
                filer2.Focus();
            }
            else if (filer1.SelectedItems.Count != 0)
            {
                filer2.MoveFiles(filer1.GetSelectedFiles());
                filer1.Focus();
            }
        }

        /// <summary>
        /// Gives the other pane the active pane's root. Unlike copy and move, this uses the
        /// case-sensitive != comparison. When filer1 is not active, or the roots already match, the
        /// else branch copies filer2's root into filer1 when they differ. For example, with filer2
        /// active on "D:\b" and filer1 on "C:\a", filer1 becomes "D:\b".
        /// </summary>
        public void FilerSync()
        {
            if (_activeList == filer1 && filer1.Root != filer2.Root)
            {
                filer2.Root = filer1.Root;
            }
            else
            {
                if (filer1.Root != filer2.Root)
                {
                    filer1.Root = filer2.Root;
                }
            }
        }

        /// <summary>
        /// Runs only when both roots exist, differ ignoring case, and the dialog returns true. The
        /// active pane compares itself against the other pane. The mode is read from the static
        /// CompareWindow.Config after the dialog closes.
        /// </summary>
        public void FilerCompare()
        {
            if (!Directory.Exists(filer1.Root) || !Directory.Exists(filer2.Root))
            {
                // ドライブがなかった場合。強制ドライブ選択になどしない。
                return;
            }
            if (String.Compare(filer1.Root, filer2.Root, true) == 0)
            {
                return;
            }

            CompareWindow win = new CompareWindow();
            if (win.ShowDialog(Application.Current.MainWindow) == true)
            {
                if (_activeList == filer1)
                {
                    filer1.Compare(filer2, CompareWindow.Config.CompareMode);
                }
                else
                {
                    filer2.Compare(filer1, CompareWindow.Config.CompareMode);
                }
            }
        }

        /// <summary>
        /// Same dialog as pathBar_MaskButtonClicked, but the pane is chosen by which one is active
        /// rather than by sender. The path bar's Mask is copied from the pane so both show the same
        /// value.
        /// </summary>
        public void SetMask()
        {
            if (_activeList == filer2)
            {
                InputWindow win = new InputWindow();
                win.SetWindow(Application.Current.MainWindow, "Mask", "Input Mask.", filer2.Mask, false);
                if (win.ShowDialog() == true)
                {
                    filer2.Mask = win.inputTextBox.Text;
                    pathBar2.Mask = filer2.Mask;
                }
            }
            else
            {
                InputWindow win = new InputWindow();
                win.SetWindow(Application.Current.MainWindow, "Mask", "Input Mask.", filer1.Mask, false);
                if (win.ShowDialog() == true)
                {
                    filer1.Mask = win.inputTextBox.Text;
                    pathBar1.Mask = filer1.Mask;
                }
            }
        }

        #region イベントハンドラ

        void filer_SelectStatusChanged(object sender, IList items)
        {
            if (SelectStatusChanged != null)
            {
                SelectStatusChanged(sender, items);
            }
        }

        void filer_FileDoubleClicked(object sender, string filename)
        {
            if (FileDoubleClicked != null)
            {
                FileDoubleClicked(sender, filename);
            }
        }

        /// <summary>
        /// Acts only on a real switch: the entered pane becomes active, takes tab index 0 and is
        /// announced through RootChanged. Entering the pane that is already active raises nothing.
        /// </summary>
        void filer_Enter(object sender, EventArgs e)
        {
            if (sender == filer1)
            {
                if (_activeList != filer1)
                {
                    _activeList = filer1;

                    filer1.TabIndex = 0;
                    filer2.TabIndex = 1;

                    if (RootChanged != null)
                    {
                        RootChanged(this, filer1.Root);
                    }
                }
            }
            else if (sender == filer2)
            {
                if (_activeList != filer2)
                {
                    _activeList = filer2;

                    filer1.TabIndex = 1;
                    filer2.TabIndex = 0;

                    if (RootChanged != null)
                    {
                        RootChanged(this, filer2.Root);
                    }
                }
            }
        }

        /// <summary>
        /// Any sender other than filer1 is treated as filer2. The path bar always follows its pane,
        /// but RootChanged is raised only for the active pane, so navigation in the inactive pane
        /// is not reported outward.
        /// </summary>
        void filer_RootChanged(object sender, String root)
        {
            if (sender == filer1)
            {
                pathBar1.CurrentPath = root;

                if (_activeList == filer1)
                {
                    if (RootChanged != null)
                    {
                        RootChanged(this, filer1.Root);
                    }
                }
            }
            else
            {
                pathBar2.CurrentPath = root;

                if (_activeList == filer2)
                {
                    if (RootChanged != null)
                    {
                        RootChanged(this, filer2.Root);
                    }
                }
            }
        }

        /// <summary>
        /// Any sender other than pathBar1 drives filer2; after the root changes, the first entry is
        /// selected.
        /// </summary>
        void pathBar_PathChanged(object sender, string path)
        {
            if (sender == pathBar1)
            {
                filer1.Root = path;
                filer1.SelectFirst();
            }
            else
            {
                filer2.Root = path;
                filer2.SelectFirst();
            }
        }

        /// <summary>
        /// Chooses the pane by which path bar raised the click, and writes the confirmed text to
        /// both the pane and its path bar.
        /// </summary>
        void pathBar_MaskButtonClicked(object sender, EventArgs e)
        {
            if (sender == pathBar1)
            {
                InputWindow win = new InputWindow();
                win.SetWindow(Application.Current.MainWindow, "Mask", "Input Mask.", filer1.Mask, false);
                if (win.ShowDialog() == true)
                {
                    filer1.Mask = win.inputTextBox.Text;
                    pathBar1.Mask = filer1.Mask;
                }
            }
            else
            {
                InputWindow win = new InputWindow();
                win.SetWindow(Application.Current.MainWindow, "Mask", "Input Mask.", filer2.Mask, false);
                if (win.ShowDialog() == true)
                {
                    filer2.Mask = win.inputTextBox.Text;
                    pathBar2.Mask = filer2.Mask;
                }
            }
        }

        void filer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any held modifier, such as Shift+Tab or Ctrl+D, lets the key pass through untouched,
            // so only bare D, H and Tab are taken over here.
            if (Keyboard.Modifiers != ModifierKeys.None)
            {
                return;
            }
            else
            {
                switch (e.Key)
                {
                    // Each handled key sets Handled so the pane does not also process it; for Tab,
                    // that replaces the default focus navigation with a jump to the other pane.
                    case Key.D:
                        {
                            if (sender == filer1)
                            {
                                pathBar1.ShowDriveList();
                                e.Handled = true;
                            }
                            else
                            {
                                pathBar2.ShowDriveList();
                                e.Handled = true;
                            }

                            break;
                        }
                    case Key.H:
                        {
                            if (sender == filer1)
                            {
                                pathBar1.ShowHistoryList();
                                e.Handled = true;
                            }
                            else
                            {
                                pathBar2.ShowHistoryList();
                                e.Handled = true;
                            }

                            break;
                        }
                    case Key.Tab:
                        {
                            if (sender == filer1)
                            {
                                filer2.Focus();
                                e.Handled = true;
                            }
                            else
                            {
                                filer1.Focus();
                                e.Handled = true;
                            }
                            break;
                        }
                }
            }
        }
        #endregion

        /// <summary>
        /// Relays the pane's event with the pane as sender, so listeners can tell which pane was
        /// clicked.
        /// </summary>
        void filer_MouseRightButtonUpWithNoSelection(object sender, MouseButtonEventArgs e)
        {
            if (MouseRightButtonUpWithNoSelection != null)
            {
                MouseRightButtonUpWithNoSelection(sender, e);
            }
        }
    }
}
