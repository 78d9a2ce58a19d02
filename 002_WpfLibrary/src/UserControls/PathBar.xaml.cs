/*
 * A breadcrumb path bar. Assigning CurrentPath splits the path into its ancestor folders, wraps
 * each in a DirectoryData, and rebuilds one flat button per folder. A folder that has subfolders
 * also gets an arrow button whose context menu lists those subfolders. Drive, history and mask
 * buttons open their own menus or raise MaskButtonClicked. Every navigation click only raises
 * PathChanged with the chosen path. The bar redraws only when CurrentPath is assigned again, which
 * also moves that path to the front of a history list capped at 20 entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using WpfLibrary.Components;
using System.ComponentModel;

namespace WpfLibrary.UserControls
{
    /// <summary>
    /// PathBar.xaml 的交互逻辑
    /// </summary>
    public partial class PathBar : UserControl
    {
        /// <summary>
        /// One breadcrumb segment. It holds a folder path plus the shell display name and icon
        /// handle, looked up when the path is set.
        /// </summary>
        public class DirectoryData
        {
            private string _path = string.Empty;
            private string _displayName = string.Empty;
            private IntPtr _iconHandle = IntPtr.Zero;
            private BitmapSource _icon = null;

            /// <summary>
            /// Passing an empty string does no shell lookup, because _path already equals
            /// string.Empty and the Path setter skips unchanged values.
            /// </summary>
            public DirectoryData(string path)
            {
                Path = path;
            }

            public DirectoryData()
            {

            }

            public string Path
            {
                get
                {
                    return _path;
                }
                set
                {
                    // The shell lookup runs only when the path actually changes. Clearing _icon
                    // makes Icon rebuild the bitmap from the new handle on its next read.
                    if (_path != value)
                    {
                        _path = value;
                        WpfLibrary.Components.Shell.SHFILEINFO sfi = new Shell.SHFILEINFO();
                        sfi = new Shell.SHFILEINFO();
                        Shell.GetShellInfo(_path, ref sfi);
                        _displayName = sfi.szDisplayName;
                        _iconHandle = sfi.hIcon;
                        _icon = null;
                    }
                }
            }

            /// <summary>
            /// Not cached: every read asks the shell for the folder's subdirectories again.
            /// </summary>
            public List<string> ChildDirectories
            {
                get
                {
                    return WpfLibrary.Components.Shell.GetDirectories(_path, true);
                }
            }

            public List<string> ChildDirectoryDisplayName
            {
                get
                {
                    // Reads ChildDirectories again, so these names come from a second enumeration,
                    // made separately from any list a caller already holds.
                    List<string> childs = ChildDirectories;
                    List<string> names = new List<string>();
                    foreach (string child in childs)
                    {
                        names.Add(WpfLibrary.Components.Shell.GetDisplayName(child));
                    }
                    return names;
                }
            }

            public string DisplayName
            {
                get
                {
                    return _displayName;
                }
            }

            public BitmapSource Icon
            {
                get
                {
                    // The BitmapSource is created from the stored handle on first read and reused
                    // until Path changes.
                    if (_icon == null)
                    {
                        _icon = WpfLibrary.Components.Shell.GetIcon(_iconHandle);
                    }
                    return _icon;
                }
            }
        }

        /// <summary>
        /// Clicks never assign CurrentPath themselves. They only raise this event with the target
        /// path, so the bar changes only when a handler sets CurrentPath.
        /// </summary>
        public delegate void PathChangedHandler(object sender, string path);
        public event PathChangedHandler PathChanged;

        public event EventHandler MaskButtonClicked;

        public List<DirectoryData> DirectoryDatas
        {
            get
            {
                return _directoryDatas;
            }
        }

        public string CurrentPath
        {
            get
            {
                return _currentPath;
            }
            set
            {
                // Assigning the same path again does nothing, so neither the buttons nor the
                // history are rebuilt.
                if (_currentPath != value)
                {
                    _currentPath = value;
                    _directoryDatas.Clear();

                    List<string> _pathList = new List<string>();

                    string str = _currentPath;
                    // GetDirectoryName walks up one level per pass and returns null at a root. For
                    // example, "C:\a\b" gives "C:\a", then "C:\", then null. Inserting at index 0
                    // leaves the list ordered root first: "C:\", "C:\a", "C:\a\b".
                    while (str != string.Empty && str != null)
                    {
                        _pathList.Insert(0, str);
                        str = System.IO.Path.GetDirectoryName(str);
                    }

                    foreach (string path in _pathList)
                    {
                        _directoryDatas.Add(new DirectoryData(path));
                    }

                    // Update both redraws the buttons and records _currentPath in the history.
                    Update();
                }
            }
        }

        /// <summary>
        /// Read only inside Update, so a change shows on the next CurrentPath change.
        /// </summary>
        public bool ShowIcon
        {
            get;
            set;
        }

        /// <summary>
        /// The getter returns the mask button's Content as text. The setter turns "*.*" light gray
        /// and any other mask maroon, using the shared Config brushes.
        /// </summary>
        public string Mask
        {
            get
            {
                return maskButton.Content.ToString();
            }
            set
            {
                maskButton.Content = value;
                if(value == "*.*")
                {
                    maskButton.Foreground = Config.MaskNormalForgroud;
                }
                else
                {
                    maskButton.Foreground = Config.MaskSpecificForgroud;
                }
            }
        }

        private List<DirectoryData> _directoryDatas = new List<DirectoryData>();
        private string _currentPath = string.Empty;

        /// <summary>
        /// Kept in step with historyMenu.Items, entry for entry, so one index can remove an entry
        /// from both.
        /// </summary>
        private List<string> _historyList = new List<string>();
        /// <summary>
        /// The arrow button whose subfolder menu is being shown. It is set by directoryButton_Click
        /// right before ShowDirectoryList runs.
        /// </summary>
        private Button _selectButton = null;

        public PathBar()
        {
            // Must run first: driveImage, the buttons and the menus used below are created by
            // InitializeComponent.
            InitializeComponent();

            driveImage.Source = Shell.GetIcon(Shell.ShellSpecialFolder.CSIDL_DRIVES);

            driveButton.Template = ViewTemplate.FlatButtonTemplate;
            historyButton.Template = ViewTemplate.FlatButtonTemplate;
            maskButton.Template = ViewTemplate.FlatButtonTemplate;
            maskButton.Foreground = Config.MaskNormalForgroud;

            // Both menus open directly below the button that owns them.
            driveMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            driveMenu.PlacementTarget = driveButton;

            historyMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            historyMenu.PlacementTarget = historyButton;
        }

        /// <summary>
        /// Rebuilds the drive menu from scratch on each call, so drives added or removed since the
        /// last call show up.
        /// </summary>
        public void ShowDriveList()
        {
            driveMenu.Items.Clear();

            //获取驱动器列表
            string[] drives = Directory.GetLogicalDrives();
            foreach (string drive in drives)
            {
                MenuItem childItem = new MenuItem();
                // Marks the drive letter inside the display name as the menu access key. For a
                // display name ending in "(C:)", drive "C:\" becomes "C:", so "(C:)" turns into
                // "(_C:)". If the name has no such text, it is left unchanged.
                childItem.Header = Shell.GetDisplayName(drive).Replace("(" + drive.Replace("\\", string.Empty) + ")", "(_" + drive.Replace("\\", string.Empty) + ")");
                Image img = new Image();
                img.Width = 16;
                img.Height = 16;
                img.Source = Shell.GetIcon(drive);
                childItem.Icon = img;
                // The Tag holds the drive root, which item_Click sends out through PathChanged.
                childItem.Tag = drive;
                childItem.Click += new RoutedEventHandler(item_Click);
                driveMenu.Items.Add(childItem);
            }

            // Any link entries go below a separator and use the same item_Click navigation as the
            // drives.
            var links = CustomControls.LinkListView.GetLinkMenuItems();
            if (links.Count != 0)
            {
                driveMenu.Items.Add(new Separator());
                foreach (var link in links)
                {
                    link.Click += new RoutedEventHandler(item_Click);
                    driveMenu.Items.Add(link);
                }
            }

            if (driveMenu.Items.Count != 0)
            {
                driveMenu.IsOpen = true;
            }
        }

        public void ShowHistoryList()
        {
            if (historyMenu.Items.Count != 0)
            {
                historyMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Does nothing until an arrow button has been clicked and stored in _selectButton.
        /// </summary>
        public void ShowDirectoryList()
        {
            if (_selectButton != null)
            {
                DirectoryData data = (DirectoryData)_selectButton.Tag;
                _selectButton.ContextMenu.Items.Clear();

                List<string> childPaths = data.ChildDirectories;
                List<string> childNames = data.ChildDirectoryDisplayName;

                // Paths and names are paired by position: entry i of childNames is labelled with
                // the path at entry i of childPaths.
                for (int i = 0; i < childNames.Count; i++)
                {
                    MenuItem item = new MenuItem();
                    // Doubling each underscore makes a folder name such as "my_docs" show its
                    // underscore literally, instead of turning the next letter into an access key.
                    item.Header = childNames[i].Replace("_", "__");
                    item.Tag = childPaths[i];
                    item.Click += new RoutedEventHandler(item_Click);

                    _selectButton.ContextMenu.Items.Add(item);
                }

                if (_selectButton.ContextMenu.Items.Count != 0)
                {
                    _selectButton.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                    _selectButton.ContextMenu.PlacementTarget = _selectButton;
                    _selectButton.ContextMenu.IsOpen = true;

                    // The arrow polygon is stored in the menu's Tag. While the menu is open it is
                    // redrawn as a downward triangle, and ContextMenu_Closed turns it back to
                    // point right.
                    Polygon polygon = _selectButton.ContextMenu.Tag as Polygon;
                    polygon.Points.Clear();

                    polygon.Points.Add(new Point(0, 3.5));
                    polygon.Points.Add(new Point(7, 3.5));
                    polygon.Points.Add(new Point(3.5, 7));
                }

            }
        }

        /// <summary>
        /// Clears and rebuilds every segment, so the whole bar reflects _directoryDatas after each
        /// path change.
        /// </summary>
        private void Update()
        {
            dockPanel.Children.Clear();
            // 构建按钮组
            foreach (DirectoryData data in _directoryDatas)
            {
                Button button = new Button();
                button.Focusable = false;
                button.Template = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
                button.MinHeight = 26;

                DockPanel buttonDockPanel = new DockPanel();

                DockPanel dock = new DockPanel();

                // 显示图标
                if (ShowIcon)
                {
                    Image image = new Image();
                    image.Height = 16;
                    image.Width = 16;
                    image.Source = data.Icon;
                    dock.Children.Add(image);
                }

                TextBlock title = new TextBlock();
                title.Text = data.DisplayName;
                title.Margin = new Thickness(4, 0, 4, 0);

                dock.Children.Add(title);

                button.Content = dock;

                // The plain segment button carries only the path string. The arrow button further
                // down carries the whole DirectoryData, which ShowDirectoryList needs to list
                // subfolders.
                button.Tag = data.Path;
                button.Click += new RoutedEventHandler(rootButton_Click);
                button.Background = Brushes.Transparent;
                button.BorderThickness = new Thickness(0);
                button.BorderBrush = Brushes.Transparent;
                buttonDockPanel.Children.Add(button);

                try
                {
                    // An arrow is added only when the folder has at least one subfolder. If
                    // listing throws, for example on a folder that cannot be read, the message is
                    // shown and this segment is left out of the bar.
                    if (Directory.GetDirectories(data.Path).Length != 0)
                    {
                        Button selectButton = new Button();
                        selectButton.Template = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
                        selectButton.Tag = data;
                        selectButton.Focusable = false;
                        selectButton.ContextMenu = new ContextMenu();
                        selectButton.Click += new RoutedEventHandler(directoryButton_Click);
                        selectButton.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
                        selectButton.Background = Brushes.Transparent;
                        selectButton.BorderThickness = new Thickness(0);
                        selectButton.BorderBrush = Brushes.Transparent;

                        Polygon p = new Polygon();
                        p.Fill = Brushes.Black;
                        p.Points.Add(new Point(2, 0));
                        p.Points.Add(new Point(2, 7));
                        p.Points.Add(new Point(6, 3.5));
                        p.Width = 8;
                        p.Height = 8;

                        selectButton.Content = p;
                        selectButton.ContextMenu.Tag = p;

                        buttonDockPanel.Children.Add(selectButton);
                    }
                    dockPanel.Children.Add(buttonDockPanel);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            //更新历史菜单
            if (_historyList.Contains(_currentPath))
            {
                int i = _historyList.IndexOf(_currentPath);
                _historyList.RemoveAt(i);
                historyMenu.Items.RemoveAt(i);
            }

            _historyList.Insert(0, _currentPath);

            MenuItem item = new MenuItem();
            item.Header = _currentPath;
            item.Click += new RoutedEventHandler(item_Click);
            item.Tag = _currentPath;
            historyMenu.Items.Insert(0, item);

            // Caps history at 20 entries by dropping the oldest. A 21st navigation removes index
            // 20 from both lists.
            while (_historyList.Count > 20)
            {
                _historyList.RemoveAt(20);
                historyMenu.Items.RemoveAt(20);
            }
        }

        /// <summary>
        /// Restores the right-pointing arrow shape the polygon was given in Update.
        /// </summary>
        void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            Polygon polygon = ((ContextMenu)sender).Tag as Polygon;
            polygon.Points.Clear();

            polygon.Points.Add(new Point(2, 0));
            polygon.Points.Add(new Point(2, 7));
            polygon.Points.Add(new Point(6, 3.5));
        }

        private void driveButton_Click(object sender, RoutedEventArgs e)
        {
            ShowDriveList();
        }

        /// <summary>
        /// Sends the path stored in the clicked segment button's Tag.
        /// </summary>
        private void rootButton_Click(object sender, RoutedEventArgs e)
        {
            //跳转
            if (PathChanged != null)
            {
                Button button = sender as Button;
                PathChanged(this, button.Tag.ToString());
            }
        }

        private void directoryButton_Click(object sender, RoutedEventArgs e)
        {
            _selectButton = sender as Button;
            ShowDirectoryList();
        }

        /// <summary>
        /// Shared by drive, link, subfolder and history items. Each item's Tag holds its target
        /// path.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            //跳转
            if (PathChanged != null)
            {
                MenuItem item = sender as MenuItem;
                PathChanged(this, item.Tag.ToString());
            }
        }

        /// <summary>
        /// Does the same as item_Click: it raises PathChanged with the menu item's Tag.
        /// </summary>
        private void desktopItem_Click(object sender, RoutedEventArgs e)
        {
            //跳转
            if (PathChanged != null)
            {
                MenuItem item = sender as MenuItem;
                PathChanged(this, item.Tag.ToString());
            }
        }

        private void historyButton_Click(object sender, RoutedEventArgs e)
        {
            ShowHistoryList();
        }

        private void UserControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the tunnelling right-button release as handled stops it at this control, so
            // the elements inside it never receive it.
            e.Handled = true;
        }

        /// <summary>
        /// Static brushes shared by every PathBar instance.
        /// </summary>
        public static class Config
        {
            public static SolidColorBrush MaskNormalForgroud = new SolidColorBrush(Colors.LightGray);
            public static SolidColorBrush MaskSpecificForgroud = new SolidColorBrush(System.Windows.Media.Colors.Maroon);
        }

        private void maskButton_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the click with its RoutedEventArgs passed as the EventArgs.
            if(MaskButtonClicked!=null)
                MaskButtonClicked(this,e);
        }
    }
}
