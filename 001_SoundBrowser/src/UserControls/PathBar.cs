/*
 * Shows a folder path as a row of breadcrumb buttons, one for each ancestor folder from the root
 * down. Each crumb has an optional shell icon and, when the folder has subfolders, an arrow button
 * that drops down a menu of them. Setting CurrentPath rebuilds the DirectoryData list and calls
 * Update, which redraws the row and puts the path at the front of a history menu of at most 20
 * entries. Crumb, subfolder, drive, link and history clicks do not change CurrentPath; they raise
 * PathChanged with the chosen path. A mask button shows a file filter and raises
 * MaskButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Threading;
using System.IO;
using System.Runtime.InteropServices;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;

namespace SoundBrowser.UserControls
{
    public partial class PathBar : UserControl
    {
        /// <summary>
        /// One entry per crumb, root first; Update lays out the buttons in this order.
        /// </summary>
        private List<DirectoryData> _directoryDatas = new List<DirectoryData>();
        public List<DirectoryData> DirectoryDatas
        {
            get { return _directoryDatas; }
        }

        private string _currentPath = string.Empty;
        public string CurrentPath
        {
            get { return _currentPath; }
            // Old entries are dropped before the rebuild, and Update runs even for an empty path
            // so that the row is cleared.
            set
            {
                if (_currentPath != value)
                {
                    _currentPath = value;
                    _directoryDatas.Clear();
                    if (_currentPath != string.Empty)
                    {
                        //Get NameSpace Tree
                        List<string> paths = new List<string>();
                        string path = _currentPath;
                        // Climbs with GetDirectoryName until it returns null at the root,
                        // inserting each path at the front: C:\Music\Drums yields C:\, C:\Music
                        // and C:\Music\Drums.
                        while (path != string.Empty && path != null)
                        {
                            paths.Insert(0, path);
                            path = System.IO.Path.GetDirectoryName(path);
                        }
                        foreach (string p in paths)
                        {
                            _directoryDatas.Add(new DirectoryData(p) { IsShowHidden = _isShowHidden });
                        }
                    }
                    Update();
                }
            }
        }

        public PathBar()
        {
            InitializeComponent();

            this.driveImage.Source = Shell.GetIcon(Shell.ShellSpecialFolder.MyComputer);
            driveButton.Template = ViewTemplate.FlatButtonTemplate;
            historyButton.Template = ViewTemplate.FlatButtonTemplate;
            maskButton.Template = ViewTemplate.FlatButtonTemplate;
            this.maskButton.Foreground = Config.MaskNormalForgroud;

            driveMenu.Placement = PlacementMode.Bottom;
            driveMenu.PlacementTarget = this.driveButton;

            historyMenu.Placement = PlacementMode.Bottom;
            historyMenu.PlacementTarget = this.historyButton;
        }

        /// <summary>
        /// Sets the lists to null, so this has to be the last call made on the bar.
        /// </summary>
        public void Free()
        {
            foreach (DirectoryData d in _directoryDatas)
            {
                d.Free();
            }
            _directoryDatas.Clear();
            _directoryDatas = null;
            _historyList.Clear();
            _historyList = null;
            _selectButton = null;
            this.driveImage.Source = null;
            driveMenu.Items.Clear();
        }

        public void ShowDriveList()
        {
            driveMenu.Items.Clear();
            string[] drives = Directory.GetLogicalDrives();
            MenuItem item;
            Image image;
            foreach (string d in drives)
            {
                item = new MenuItem();
                // Puts an underscore before the drive letter, which WPF menus read as the access
                // key marker: for C:\ the text "(C:)" becomes "(_C:)", so pressing C picks that
                // drive.
                item.Header = Shell.GetDisplayName(d).Replace("(" + d.Replace("\\", string.Empty) + ")", "(_" +
                                                                                                d.Replace("\\",string.Empty) + ")");
                image = new Image();
                image.Width = 16;
                image.Height = 16;
                image.Source = Shell.GetIcon(d);
                item.Icon = image;
                item.Tag = d;
                item.Click += new RoutedEventHandler(item_Click);
                driveMenu.Items.Add(item);
            }

            // Link items use the same handler, so each one's Tag must hold a path that is not
            // null.
            List<MenuItem> items = SoundBrowser.CustomControls.LinkListView.GetLinkMenuItems();
            if (items.Count != 0)
            {
                driveMenu.Items.Add(new Separator());
                foreach (MenuItem item1 in items)
                {
                    item1.Click += new RoutedEventHandler(item_Click);
                    driveMenu.Items.Add(item1);
                }
            }

            if (driveMenu.Items.Count != 0)
            {
                driveMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Update fills this menu; this method only opens it once it has entries.
        /// </summary>
        public void ShowHistoryList()
        {
            if (historyMenu.Items.Count != 0)
            {
                historyMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Reads _selectButton, set by directoryButton_Click, whose Tag is the DirectoryData that
        /// Update placed there.
        /// </summary>
        public void ShowDirectoryList()
        {
            if (_selectButton != null)
            {
                DirectoryData data = _selectButton.Tag as DirectoryData;
                _selectButton.ContextMenu.Items.Clear();
                // Names and paths come from two separate folder reads and are paired by index, so
                // both reads must return the same folders in the same order.
                List<string> childDirs = data.ChildDirectories;
                List<string> childDirDispNames = data.ChildDirectoryDisplayName;
                for (int i = 0; i < childDirDispNames.Count; i++)
                {
                    MenuItem item = new MenuItem();
                    // Underscores are doubled so that WPF shows them instead of treating them as
                    // access keys.
                    item.Header = childDirDispNames[i].Replace("_", "__");
                    item.Tag = childDirs[i];
                    item.Click += new RoutedEventHandler(item_Click);
                    _selectButton.ContextMenu.Items.Add(item);
                }
                if (_selectButton.ContextMenu.Items.Count != 0)
                {
                    _selectButton.ContextMenu.Placement = PlacementMode.Bottom;
                    _selectButton.ContextMenu.PlacementTarget = _selectButton;
                    _selectButton.ContextMenu.IsOpen = true;
                    // Turns the arrow stored in the menu's Tag to point down while the menu is
                    // open; ContextMenu_Closed turns it back.
                    Polygon normal1 = _selectButton.ContextMenu.Tag as Polygon;
                    normal1.Points.Clear();
                    normal1.Points.Add(new Point(0, 3.5));
                    normal1.Points.Add(new Point(7, 3.5));
                    normal1.Points.Add(new Point(3.5, 7));
                }
            }
        }

        private void Update()
        {
            dockPanel.Children.Clear();
            Button button;
            DockPanel dock2,dock3;
            Image image;
            TextBlock text;
            string[] directories;
            Button spaceButton;
            Polygon normal;
            foreach (DirectoryData d in _directoryDatas)
            {
                button = new Button();
                button.Focusable = false;
                button.Template = ViewTemplate.FlatButtonTemplate;
                button.MinHeight = 26;
                dock2 = new DockPanel();
                dock3 = new DockPanel();
                // ShowIcon is read only here, so a change takes effect at the next Update.
                if (ShowIcon)
                {
                    image = new Image();
                    image.Height = 16;
                    image.Width = 16;
                    image.Source = d.Icon;
                    dock3.Children.Add(image);
                }
                text = new TextBlock();
                text.Text = d.DisplayName;
                text.Margin = new Thickness(4, 0, 4, 0);
                dock3.Children.Add(text);
                button.Content = dock3;
                // The crumb carries the path string for rootButton_Click, while the arrow button
                // carries the DirectoryData that ShowDirectoryList needs.
                button.Tag = d.Path;
                button.Click += new RoutedEventHandler(rootButton_Click);
                button.Background = Brushes.Transparent;
                button.BorderThickness = new Thickness(0);
                button.BorderBrush = Brushes.Transparent;
                dock2.Children.Add(button);
                try
                {
                    // If listing the subfolders throws, for example on a folder that cannot be
                    // read, the message is shown and the crumb is left out of the row, because
                    // dock2 is added only after the call succeeds.
                    directories = Directory.GetDirectories(d.Path);
                    if (directories.Length != 0)
                    {
                        spaceButton = new Button();
                        spaceButton.Template = ViewTemplate.FlatButtonTemplate;
                        spaceButton.Tag = d;
                        spaceButton.Focusable = false;
                        spaceButton.ContextMenu = new ContextMenu();
                        spaceButton.Click += new RoutedEventHandler(directoryButton_Click);
                        spaceButton.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
                        spaceButton.Background = Brushes.Transparent;
                        spaceButton.BorderThickness = new Thickness(0);
                        spaceButton.BorderBrush = Brushes.Transparent;
                        // This right-pointing triangle is kept in the context menu's Tag so that
                        // ShowDirectoryList and ContextMenu_Closed can reshape it.
                        normal = new Polygon();
                        normal.Fill = Brushes.Black;
                        normal.Points.Add(new Point(2, 0));
                        normal.Points.Add(new Point(2, 7));
                        normal.Points.Add(new Point(6, 3.5));
                        normal.Width = 8;
                        normal.Height = 8;
                        spaceButton.Content = normal;
                        spaceButton.ContextMenu.Tag = normal;
                        dock2.Children.Add(spaceButton);
                    }
                    dockPanel.Children.Add(dock2);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }

            #region AddHistory
            // _historyList and historyMenu.Items are kept index-aligned, so each insert and
            // removal is done on both.
            if (_currentPath != string.Empty)
            {
                // A path already in the history moves to the front: with A, B, C and a new visit
                // to B, index 1 is removed from both, giving B, A, C.
                if (_historyList.Contains(_currentPath))
                {
                    int index = _historyList.IndexOf(_currentPath);
                    _historyList.RemoveAt(index);
                    historyMenu.Items.RemoveAt(index);
                }
                _historyList.Insert(0, _currentPath);
                MenuItem item = new MenuItem();
                item.Header = _currentPath;
                item.Click += new RoutedEventHandler(item_Click);
                item.Tag = _currentPath;
                historyMenu.Items.Insert(0, item);
                // Anything past the first 20 entries is trimmed from the end of both lists.
                while (_historyList.Count > 20)
                {
                    _historyList.RemoveAt(20);
                    historyMenu.Items.RemoveAt(20);
                }
            }
            #endregion
        }

        public class DirectoryData
        {
            private string _path = string.Empty;
            public string Path
            {
                get { return _path; }
                // Asks the shell once for the display name and icon handle, and drops the cached
                // bitmap so that Icon is rebuilt from the new handle.
                set
                {
                    if (_path != value)
                    {
                        _path = value;
                        Shell.SHFILEINFO info = new Shell.SHFILEINFO();
                        Shell.GetShellInfo(_path, ref info);
                        _displayName = info.szDisplayName;
                        _iconHandle = info.hIcon;
                        _icon = null;
                    }
                }
            }

            /// <summary>
            /// Reads the folder on every access, passing IsShowHidden through to
            /// Shell.GetDirectories.
            /// </summary>
            public List<string> ChildDirectories
            {
                get { return Shell.GetDirectories(_path, true, _isShowHidden); }
            }
            public List<string> ChildDirectoryDisplayName
            {
                get
                {
                    List<string> paths = ChildDirectories;
                    List<string> dispNames = new List<string>();
                    foreach (string path in paths)
                    {
                        dispNames.Add(Shell.GetDisplayName(path));
                    }
                    return dispNames;
                }
            }

            private string _displayName = string.Empty;
            public string DisplayName
            {
                get { return _displayName; }
            }

            private bool _isShowHidden = false;
            public bool IsShowHidden
            {
                get { return _isShowHidden; }
                set
                {
                    _isShowHidden = value;
                }
            }

            private BitmapSource _icon;
            private IntPtr _iconHandle = IntPtr.Zero;
            /// <summary>
            /// Built from the handle on the first read and cached until Path changes or Free runs.
            /// </summary>
            public BitmapSource Icon
            {
                get
                {
                    if (_icon == null)
                    {
                        _icon = Shell.GetIcon(_iconHandle);
                    }
                    return _icon;
                }
            }

            public DirectoryData()
            {
                
            }

            public DirectoryData(string path)
            {
                this.Path = path;
            }

            /// <summary>
            /// Only the bitmap is cleared; the handle stays, so a later read of Icon builds it
            /// again.
            /// </summary>
            public void Free()
            {
                _icon = null;
            }
        }

        public delegate void PathChangedHandler(object sender, string path);
        public event PathChangedHandler PathChanged;

        public event EventHandler MaskButtonClicked;

        /// <summary>
        /// Most recent first, at most 20 entries, mirrored by historyMenu.Items.
        /// </summary>
        private List<string> _historyList = new List<string>();

        public bool ShowIcon { get; set; }


        private bool _isShowHidden = false;
        public bool IsShowHidden
        {
            get { return _isShowHidden; }
            set
            {
                if (_isShowHidden != value)
                {
                    _isShowHidden = value;
                    // The current crumbs get the new setting; DirectoryData objects built
                    // later by CurrentPath take it from the bar when they are created.
                    foreach (DirectoryData d in _directoryDatas)
                    {
                        d.IsShowHidden = value;
                    }
                }
            }
        }

        /// <summary>
        /// These static brushes are shared by every bar; the constructor and Mask read them at
        /// assignment time.
        /// </summary>
        public static class Config
        {
            public static SolidColorBrush MaskNormalForgroud = Brushes.LightGray;
            public static SolidColorBrush MaskSpecificForgroud = Brushes.Maroon;

        }

        /// <summary>
        /// "*.*" is shown in the normal brush, and any other mask is shown in the specific one.
        /// </summary>
        public string Mask
        {
            get { return maskButton.Content.ToString(); }
            set
            {
                maskButton.Content = value;
                if (value == "*.*")
                {
                    maskButton.Foreground = Config.MaskNormalForgroud;
                }
                else
                {
                    maskButton.Foreground = Config.MaskSpecificForgroud;
                }
            }
        }

        public bool IsMaskVisible
        {
            get { return maskButton.Visibility == Visibility.Visible; }
            set
            {
                if (value)
                {
                    maskButton.Visibility = Visibility.Visible;
                }
                else
                {
                    maskButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The arrow button clicked last; ShowDirectoryList reads it and Free clears it.
        /// </summary>
        private Button _selectButton = null;


        /// <summary>
        /// Restores the right-pointing triangle, using the polygon stored in the menu's Tag.
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            Polygon normal = (sender as ContextMenu).Tag as Polygon;
            normal.Points.Clear();
            normal.Points.Add(new Point(2, 0));
            normal.Points.Add(new Point(2, 7));
            normal.Points.Add(new Point(6, 3.5));
        }

        #region Event

        private void driveButton_Click(object sender, RoutedEventArgs e)
        {
            ShowDriveList();
        }

        private void rootButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.PathChanged != null)
            {
                Button button = sender as Button;
                this.PathChanged(this, button.Tag.ToString());
            }
        }

        private void directoryButton_Click(object sender, RoutedEventArgs e)
        {
            _selectButton = sender as Button;
            ShowDirectoryList();
        }

        /// <summary>
        /// Shared by drive, link, subfolder and history items, each of which holds its path in Tag.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            if (this.PathChanged != null)
            {
                MenuItem item = sender as MenuItem;
                this.PathChanged(this, item.Tag.ToString());
            }
        }

        private void desktopItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.PathChanged != null)
            {
                MenuItem item = sender as MenuItem;
                this.PathChanged(this, item.Tag.ToString());
            }
        }

        private void historyButton_Click(object sender, RoutedEventArgs e)
        {
            ShowHistoryList();
        }
        #endregion

        /// <summary>
        /// Marking the preview event handled keeps the right-button release from reaching the
        /// controls inside the bar.
        /// </summary>
        private void UserControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Only passes the click on; the bar does not change Mask itself.
        /// </summary>
        private void maskButton_Click(object sender, RoutedEventArgs e)
        {
            if (MaskButtonClicked != null)
            {
                MaskButtonClicked(this, e);
            }
        }

    }

}
