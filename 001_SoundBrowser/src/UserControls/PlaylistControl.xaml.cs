/*
 * Hosts playlist views as tabs in a tab control whose final item is a dummy tab, which fills the
 * rest of the strip and takes double-clicks, right-clicks and drops. SetPlaylistEvent builds new
 * tabs, CloseTabItem removes them, and dragging a header reorders them. PlaylistManager's static
 * update event and a 100 ms timer re-run AdjustDummyTab after layout changes. Most outside
 * commands go to the selected tab's view through GetActiveList. Playback calls go instead to the
 * view recorded in _playingListView by SetPlay or a double-click. GetConfigElement and
 * SetConfigElement save and restore the open playlist names and the selected tab index as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static WpfLibrary.CustomControls.CustomListView;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using AvalonDock;
using SoundBrowser.Models;
using SoundBrowser.ViewModels;
using SoundBrowser.CustomControls;
using WpfLibrary.Components;
using WpfLibrary.Models;
using System.Windows.Threading;

namespace SoundBrowser.UserControls
{
    public partial class PlaylistControl : UserControl
    {
        /// <summary>
        /// Snapshot built by GetPlaylistStatus: the selected tab index, which is -1 when no tab is
        /// selected, and in Files the names of the open playlists in tab order, without the dummy
        /// tab.
        /// </summary>
        public class PlaylistStatus
        {
            public int ActivePlaylistIndex;
            public List<string> Files = new List<string>();
        }

        /// <summary>
        /// Header for each playlist tab: a 16x16 icon on the left, a close button docked right, and
        /// the name text filling the space between them. It raises CloseButtonClicked when the
        /// button is pressed. It raises Shown once, on the first layout pass that gives it a
        /// nonzero width, so the owner can measure tabs only after they have a size.
        /// </summary>
        public class TabItemHeader : DockPanel
        {
            public event EventHandler CloseButtonClicked;
            public event EventHandler Shown;

            private Image _iconImage = new Image();
            private Button _closeButton = new Button();
            private TextBlock _textBlock = new TextBlock();
            public TabItemHeader(ImageSource icon, string headerText)
            {
                // Negative side margins extend the header 2 units past its slot on the left and 4
                // on the right.
                Margin = new Thickness(-2, 0, -4, 0);

                _iconImage.Source = icon;
                _iconImage.Width = 16;
                _iconImage.Height = 16;
                _iconImage.Margin = new Thickness(0, 0, 4, 0);
                this.Children.Add(_iconImage);

                // The close button uses a flat template and is not focusable, so clicking it
                // leaves keyboard focus where it was.
                _closeButton.Template = ViewTemplate.FlatButtonTemplate;
                _closeButton.HorizontalContentAlignment = HorizontalAlignment.Center;
                _closeButton.VerticalContentAlignment = VerticalAlignment.Center;
                _closeButton.Focusable = false;

                // The close glyph is an X: two 1.5-wide lines in the same 8x8 box, one from (0,0)
                // to (7,7) and one from (7,0) to (0,7), stacked in one grid cell.
                Grid grid = new Grid();
                Line line1 = new Line();
                line1.StrokeThickness = 1.5;
                line1.Stroke = Brushes.DarkGray;
                line1.X1 = 0;
                line1.Y1 = 0;
                line1.X2 = 7;
                line1.Y2 = 7;
                line1.Width = 8;
                line1.Height = 8;
                Line line2 = new Line();
                line2.StrokeThickness = 1.5;
                line2.Stroke = Brushes.DarkGray;
                line2.X1 = 7;
                line2.Y1 = 0;
                line2.X2 = 0;
                line2.Y2 = 7;
                line2.Width = 8;
                line2.Height = 8;
                grid.Children.Add(line1);
                grid.Children.Add(line2);
                _closeButton.Content = grid;
                _closeButton.Click += new RoutedEventHandler(_closeButton_Click);

                // The button is docked right before the text block is added, so the text block, as
                // the DockPanel's last child, fills the space between icon and button.
                DockPanel.SetDock(_closeButton, Dock.Right);
                this.Children.Add(_closeButton);

                _textBlock.Text = headerText;
                _textBlock.TextAlignment = TextAlignment.Left;
                _textBlock.Padding = new Thickness(0, 0, 4, 0);
                this.Children.Add(_textBlock);

                // TabItemHeader_LayoutUpdated removes this subscription again after the first pass
                // that has a width.
                this.LayoutUpdated += new System.EventHandler(TabItemHeader_LayoutUpdated);
            }

            /// <summary>
            /// Callers in this class pass the plain or the favorite playlist image, chosen from the
            /// playlist's IsFavorite flag.
            /// </summary>
            public void SetHeader(ImageSource icon, string headerText)
            {
                _iconImage.Source = icon;
                _textBlock.Text = headerText;
            }

            public void SetHeaderText(string headerText)
            {
                _textBlock.Text = headerText;
            }

            /// <summary>
            /// Forwards the click with this header as sender and null event args; the owner looks
            /// up the tab from the header.
            /// </summary>
            private void _closeButton_Click(object sender, RoutedEventArgs e)
            {
                if (CloseButtonClicked != null)
                {
                    CloseButtonClicked(this, null);
                }
            }

            /// <summary>
            /// LayoutUpdated fires on every layout pass anywhere in the tree, so the handler
            /// detaches itself once the header has a width, and Shown fires at most once per
            /// header. Removing a newly created delegate works because delegates compare equal by
            /// target and method.
            /// </summary>
            private void TabItemHeader_LayoutUpdated(object sender, EventArgs e)
            {
                if (this.ActualWidth > 0)
                {
                    LayoutUpdated -= new EventHandler(TabItemHeader_LayoutUpdated);

                    if (Shown != null)
                    {
                        Shown(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Receives the playlist of the tab chosen through the tab menu's Add To Favorites item.
        /// </summary>
        public delegate void AddFavoriteHandler(PlayListView playlist);

        public event ListViewItemHandler FileDoubleClicked;

        public event ListViewItemsHandler SelectStatusChanged;

        public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

        public event MouseButtonEventHandler MouseRightButtonUpWithSelection;

        public event AddFavoriteHandler AddFavorite;

        /// <summary>
        /// Subtracts one for the dummy tab at the end, so with only the dummy present this is 0.
        /// </summary>
        public int PlaylistCount
        {
            get
            {
                return (this.tabControl.Items.Count - 1);
            }
        }

        public bool IsPlaying
        {
            get
            {
                return this._isPlaying;
            }
        }

        public string FocusedFile
        {
            get
            {
                PlayListView playlist = this.GetActiveList();
                if (playlist != null)
                {
                    return playlist.FocusedFile;
                }
                return string.Empty;
            }
        }

        public string SelectedFile
        {
            get
            {
                PlayListView playlist = this.GetActiveList();
                if (playlist != null)
                {
                    return playlist.GetSelectedFile();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike FocusedFile and SelectedFile, which give an empty string, this returns null when
        /// no tab content is selected, so callers must check for null.
        /// </summary>
        public List<string> SelectedFiles
        {
            get
            {
                PlayListView playlist = this.GetActiveList();
                if (playlist != null)
                {
                    return playlist.GetSelectedFiles();
                }
                return null;
            }
        }

        /// <summary>
        /// Height of the first tab, or 0 when the control has no items; ActualHeight stays 0 until
        /// that tab has been laid out.
        /// </summary>
        public double TabHeight
        {
            get
            {
                if (this.tabControl.Items.Count != 0)
                {
                    return ((TabItem)this.tabControl.Items[0]).ActualHeight;
                }
                return 0;
            }
        }

        public bool HasFocus
        {
            get
            {
                return this.IsKeyboardFocusWithin;
            }
        }

        public PlayListView ActiveList
        {
            get
            {
                return this.GetActiveList();
            }
        }

        /// <summary>
        /// Reads true only for Top. The setter switches between Top and Bottom, the same two
        /// placements the Tab submenu offers.
        /// </summary>
        public bool IsTabPositionTop
        {
            get
            {
                return (this.tabControl.TabStripPlacement == Dock.Top);
            }
            set
            {
                if (value)
                {
                    this.tabControl.TabStripPlacement = Dock.Top;
                    return;
                }
                this.tabControl.TabStripPlacement = Dock.Bottom;
            }
        }

        /// <summary>
        /// Menu for a single tab header. header_PreviewMouseRightButtonUp stores the clicked
        /// TabItem in its Tag before opening it, and each of its item handlers reads the tab back
        /// from there.
        /// </summary>
        private ContextMenu _tabMenu = new ContextMenu();
        /// <summary>
        /// Opened by a right-click on the dummy tab: new playlist, tab strip position, float and
        /// hide.
        /// </summary>
        private ContextMenu _controlMenu = new ContextMenu();
        /// <summary>
        /// Debounces AdjustDummyTab. Most callers stop and restart it, and its Tick handler
        /// measures once and stops, so a burst of changes leads to one measurement 100 ms after the
        /// last.
        /// </summary>
        private DispatcherTimer _sizeChangedTimer = new DispatcherTimer();
        /// <summary>
        /// Set in UserControl_Loaded; AdjustDummyTab returns at once until then.
        /// </summary>
        private bool _isLoaded = false;

        /// <summary>
        /// Item-level menu shown by ShowContextMenu and on right-clicks inside a list. In this
        /// class it is created empty and only positioned and opened.
        /// </summary>
        public ContextMenu PlaylistMenu = new ContextMenu();

        public PlaylistControl()
        {
            this.InitializeComponent();

            // Setup tabMenu
            MenuItem mnRename = new MenuItem();
            mnRename.Header = "_Rename";
            mnRename.Click += new RoutedEventHandler(mnRename_Click);
            MenuItem mnAddLink = new MenuItem();
            mnAddLink.Header = "_Add To Favorites";
            mnAddLink.Click += new RoutedEventHandler(mnAddLink_Click);
            MenuItem mnDuplicate = new MenuItem();
            mnDuplicate.Header = "_Duplicate";
            mnDuplicate.Click += new RoutedEventHandler(mnDuplicate_Click);
            MenuItem mnClose = new MenuItem();
            mnClose.Header = "_Close";
            mnClose.Click += new RoutedEventHandler(mnClose_Click);
            // Items display in the order added: Add To Favorites, then Close and Duplicate, then
            // Rename, with separators between the groups.
            _tabMenu.Items.Add(mnAddLink);
            _tabMenu.Items.Add(new Separator());
            _tabMenu.Items.Add(mnClose);
            _tabMenu.Items.Add(mnDuplicate);
            _tabMenu.Items.Add(new Separator());
            _tabMenu.Items.Add(mnRename);


            // Setup controlMenu
            MenuItem mnCreatePlaylist = new MenuItem();
            mnCreatePlaylist.Header = "New _Playlist";
            mnCreatePlaylist.Click += new RoutedEventHandler(mnCreatePlaylist_Click);
            MenuItem mnFloat = new MenuItem();
            mnFloat.Header = "F_loat";
            mnFloat.Click += new RoutedEventHandler(mnFloat_Click);
            MenuItem mnHide = new MenuItem();
            mnHide.Header = "_Hide";
            mnHide.Click += new RoutedEventHandler(mnHide_Click);
            MenuItem mnTabPosition = new MenuItem();
            mnTabPosition.Header = "_Tab";
            MenuItem mnTop = new MenuItem();
            mnTop.Header = "_Top";
            mnTop.Click += new RoutedEventHandler(mnTop_Click);
            MenuItem mnBottom = new MenuItem();
            mnBottom.Header = "_Bottom";
            mnBottom.Click += new RoutedEventHandler(mnBottom_Click);
            mnTabPosition.Items.Add(mnTop);
            mnTabPosition.Items.Add(mnBottom);
            _controlMenu.Items.Add(mnCreatePlaylist);
            _controlMenu.Items.Add(new Separator());
            _controlMenu.Items.Add(mnTabPosition);
            _controlMenu.Items.Add(new Separator());
            _controlMenu.Items.Add(mnFloat);
            _controlMenu.Items.Add(mnHide);

            // The control menu always opens relative to this control, because the dummy tab that
            // triggers it passes no target of its own.
            _controlMenu.PlacementTarget = this;

            _sizeChangedTimer.Tick += new System.EventHandler(_sizeChangedTimer_Tick);
            // The 100 ms interval lets layout settle before the dummy tab is measured again.
            _sizeChangedTimer.Interval = TimeSpan.FromMilliseconds(100);

            // PlaylistUpdated is a static event on PlaylistManager, so every instance hears
            // updates for every playlist and must look for a matching tab itself.
            PlaylistManager.PlaylistUpdated += new PlaylistManager.PlaylistUpdatedHander(PlaylistManager_PlaylistUpdated);
        }

        private void PlaylistManager_PlaylistUpdated(PlayListView playlist)
        {
            // Set dummy tab width minimum.
            dummyTabItem.Width = 0;

            // Searches the real tabs only, stopping before the dummy at the end. It updates the
            // header of the first tab whose content is the updated view, picking the favorite or
            // plain icon from IsFavorite.
            for (int i = 0; i < this.tabControl.Items.Count - 1; i++)
            {
                TabItem tabItem = this.tabControl.Items[i] as TabItem;

                if (tabItem != null)
                {
                    PlayListView pl = tabItem.Content as PlayListView;

                    if (pl != null && pl == playlist)
                    {
                        TabItemHeader header = (TabItemHeader)tabItem.Header;

                        if (header != null)
                        {
                            if (playlist.IsFavorite == true)
                            {
                                header.SetHeader(PlaylistManager.PlaylistFavImage, playlist.PlaylistName);
                            }
                            else
                            {
                                header.SetHeader(PlaylistManager.PlaylistImage, playlist.PlaylistName);
                            }
                        }

                        break;
                    }
                }
            }

            // Stop then Start restarts the interval, so repeated updates push the remeasure back
            // instead of stacking. The dummy tab stays at width 0 until the tick measures the new
            // header widths.
            _sizeChangedTimer.Stop();
            _sizeChangedTimer.Start();
        }

        /// <summary>
        /// Asks the manager for a new playlist and opens it in a new, selected tab. CloseTabItem
        /// also calls this to keep at least one real tab after the last one closes.
        /// </summary>
        public void CreatePlaylist()
        {
            PlayListView pl = PlaylistManager.CreatePlaylist(string.Empty);
            pl.IsOpened = true;
            SetPlaylistEvent(pl);
        }

        /// <summary>
        /// Duplicates the playlist through the manager and opens the copy as a new selected tab;
        /// the source tab stays open.
        /// </summary>
        private void ClonePlaylist(PlayListView playlist)
        {
            PlayListView pl = PlaylistManager.ClonePlaylist(playlist);
            pl.IsOpened = true;
            SetPlaylistEvent(pl);
        }

        public void OpenPlaylist(PlayListView playlist)
        {
            // If a tab already shows this exact view, that tab is selected and nothing new is
            // created; otherwise the view is added as a new tab before the dummy.
            for (int i = 0; i < this.tabControl.Items.Count - 1; i++)
            {
                TabItem tabItem = this.tabControl.Items[i] as TabItem;

                if (tabItem != null)
                {
                    PlayListView pl = tabItem.Content as PlayListView;

                    if (pl != null && pl == playlist)
                    {
                        this.tabControl.SelectedIndex = i;

                        return;
                    }
                }
            }

            PlaylistManager.GetPlaylist(playlist.PlaylistName);
            
            this.SetPlaylistEvent(playlist);
        }

        public void ClosePlaylist()
        {
            // CloseTabItem handles both the last-tab case and the case where the closed tab holds
            // the playing list.
            if (this.tabControl.SelectedItem != null)
            {
                this.CloseTabItem((TabItem)this.tabControl.SelectedItem);
            }
        }


        private void CloseTabItem(TabItem tabItem)
        {
            // Count > 1 means at least one real tab exists besides the dummy; with only the dummy
            // left nothing is removed.
            if (this.tabControl.Items.Count > 1)
            {
                PlayListView pl = (PlayListView)tabItem.Content;

                if (pl != null)
                {
                    // Closing the tab that holds the playing list clears the playback state. Until
                    // SetPlay or a double-click picks a list again, the status calls below do
                    // nothing and GetNextPlayModel returns null.
                    if (pl == this._playingListView)
                    {
                        this._playingListView = null;
                        this._isPlaying = false;
                    }

                    PlaylistManager.ClosePlaylist(pl);
                }

                // Clearing Content detaches the view from this TabItem. A WPF element can have
                // only one logical parent, so the same view can then be placed in a new tab later.
                tabItem.Content = null;
                this.tabControl.Items.Remove(tabItem);
            }

            // When only the dummy remains, a fresh playlist is created, so the control never stays
            // without a real tab. Example: [A, dummy], close A gives [dummy], then CreatePlaylist
            // gives [new, dummy].
            if (this.tabControl.Items.Count == 1)
            {
                this.CreatePlaylist();
            }

            // Removing a tab changes the strip's content width, so the dummy tab is remeasured
            // once the debounce interval ends.
            _sizeChangedTimer.Stop();
            _sizeChangedTimer.Start();
        }

        private void SetPlaylistEvent(PlayListView playlist)
        {
            // New TabItems are constructed only here. Every real tab therefore gets a
            // TabItemHeader header and a PlayListView content, which the loops and casts over tabs
            // elsewhere in this class rely on. The header's mouse, drop, close and Shown events
            // all route back to this control.
            TabItem tabItem = new TabItem();
            TabItemHeader header = new TabItemHeader(PlaylistManager.PlaylistImage, playlist.PlaylistName);

            if (playlist.IsFavorite == true)
            {
                header.SetHeader(PlaylistManager.PlaylistFavImage, playlist.PlaylistName);
            }
            header.CloseButtonClicked += new EventHandler(this.header_CloseButtonClicked);
            header.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(header_PreviewMouseLeftButtonDown);
            header.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(header_PreviewMouseLeftButtonUp);
            header.PreviewMouseRightButtonUp += new MouseButtonEventHandler(this.header_PreviewMouseRightButtonUp);
            header.MouseMove += new MouseEventHandler(this.header_MouseMove);
            header.Drop += new DragEventHandler(this.header_Drop);
            header.Shown += new EventHandler(this.header_Shown);
            tabItem.Header = header;
            tabItem.Content = playlist;

            // The view keeps its header in Tag, so code holding only the view can reach the
            // header.
            playlist.Tag = header;

            // The view's double-click and selection events are forwarded out through this
            // control's own events; right-clicks on items or on empty selection open PlaylistMenu.
            playlist.ListViewItemDoubleClicked += new ListViewItemHandler(playListView_ListViewItemDoubleClicked);
            playlist.SelectStatusChanged += new ListViewItemsHandler(this.playListView_SelectStatusChanged);
            playlist.MouseRightButtonUpWithNoSelection += new MouseButtonEventHandler(playlistView_MouseRightButtonUpWithNoSelection);
            playlist.ListViewItemRightMouseUp += new ListViewItemsHandler(playListView_ListViewItemRightMouseUp);

            playlist.IsOpened = true;

            // Set dummy tab width minimum.
            dummyTabItem.Width = 0;

            // Inserting at Count - 1 keeps the dummy tab last. Example: [A, B, dummy] has Count 3,
            // so the new tab goes to index 2, giving [A, B, new, dummy]. The dummy is remeasured
            // when the new header raises Shown.
            this.tabControl.Items.Insert(this.tabControl.Items.Count - 1, tabItem);
            this.tabControl.SelectedItem = tabItem;
            playlist.Focus();
        }

        public void Rename(PlayListView playlist)
        {
            // A null argument means the selected tab's playlist.
            if (playlist == null)
            {
                playlist = this.GetActiveList();
            }

            if (playlist != null)
            {
                InputWindow win = new InputWindow();
                win.SetWindow(Application.Current.MainWindow, "Rename", "Input New Playlist Name.", playlist.PlaylistName, false);

                bool? bRslt = win.ShowDialog();
                // Only a true dialog result with non-blank text renames. The text is trimmed, so "
                // Drums " becomes "Drums"; cancelling or entering only spaces leaves the name
                // unchanged.
                if (bRslt == true)
                {
                    if (win.inputTextBox.Text.Trim() != string.Empty)
                    {
                        PlaylistManager.Rename(playlist, win.inputTextBox.Text.Trim());
                    }
                }
            }
        }

        public XElement GetConfigElement()
        {
            // Produces a Playlist element with an ActivePlaylistIndex attribute and one Data child
            // with a Name attribute per open tab, in tab order, the shape SetConfigElement reads
            // back.
            XElement config = new XElement("Playlist");

            PlaylistStatus status = GetPlaylistStatus();

            config.Add(new XAttribute("ActivePlaylistIndex", status.ActivePlaylistIndex));

            foreach (String filename in status.Files)
            {
                XElement element = new XElement("Data");
                element.Add(new XAttribute("Name", filename));
                config.Add(element);
            }

            return config;
        }

        public void SetConfigElement(XElement element)
        {
            // An element with any other name is ignored entirely.
            if (element.Name == "Playlist")
            {
                // Descendants finds Data elements at any depth in document order, so tabs reopen
                // in their saved order. A name for which the manager returns no playlist is
                // skipped.
                IEnumerable<XElement> datas = element.Descendants("Data");
                
                foreach (XElement data in datas)
                {
                    PlayListView pl = PlaylistManager.GetPlaylist(Utility.ParseStringAttribute(data, "Name", string.Empty));
                    if (pl != null)
                    {
                        this.SetPlaylistEvent(pl);
                    }
                }

                PlaylistManager.DeleteUnusedPlaylist();

                // A missing attribute defaults to 0. The value -1, saved when nothing was
                // selected, and any index past the last real tab are ignored, leaving the tab
                // selected by the last SetPlaylistEvent. Example: with 3 real tabs, a saved 3
                // would point at the dummy and is skipped.
                int selectIndex = Utility.ParseIntAttribute(element, "ActivePlaylistIndex", 0);
                if (selectIndex != -1 && selectIndex < this.tabControl.Items.Count - 1)
                {
                    this.tabControl.SelectedIndex = selectIndex;
                }
            }
        }

        public PlaylistStatus GetPlaylistStatus()
        {
            PlaylistStatus status = new PlaylistStatus();
            status.ActivePlaylistIndex = this.tabControl.SelectedIndex;

            // Stops before the dummy tab. Tabs with no content are left out, so Files can be
            // shorter than PlaylistCount.
            for (int i = 0; i < this.tabControl.Items.Count - 1; i++)
            {
                TabItem tabItem = (TabItem)this.tabControl.Items[i];

                if (tabItem != null)
                {
                    PlayListView pl = (PlayListView)tabItem.Content;

                    if (pl != null)
                    {
                        status.Files.Add(pl.PlaylistName);
                    }
                }
            }

            return status;
        }


        public void AddFiles(List<string> files)
        {
            // With no selected content the files are dropped without notice.
            if (this.ActiveList != null)
            {
                this.ActiveList.AddFiles(files);
            }
        }

        public void ShowPlaylistContextMenu(ContextMenu menu)
        {
            // Opens the given menu under the focused item if there is one, else under the selected
            // item's container, else at a point relative to the list itself. ShowContextMenu uses
            // the same order for PlaylistMenu.
            if (this.tabControl.SelectedContent != null)
            {
                PlayListView playlistView = this.tabControl.SelectedContent as PlayListView;

                if (playlistView != null)
                {
                    if (playlistView.FocusedItem != null)
                    {
                        menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                        menu.PlacementTarget = playlistView.FocusedItem;
                        menu.IsOpen = true;
                    }
                    else if (playlistView.SelectedItem != null)
                    {
                        menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                        // ContainerFromItem returns null when no container has been generated for
                        // the item; the cast of null succeeds and the menu then has no placement
                        // target.
                        ListBoxItem lbi = (ListBoxItem)playlistView.ItemContainerGenerator.ContainerFromItem(playlistView.SelectedItem);
                        menu.PlacementTarget = lbi;
                        menu.IsOpen = true;
                    }
                    else
                    {
                        menu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
                        menu.PlacementTarget = playlistView;
                        menu.IsOpen = true;
                    }
                }
            }
        }


        #region Play/Stop
        /// <summary>
        /// View whose tracks are being played, which can differ from the selected tab. The status
        /// calls below all go to it and do nothing when it is null.
        /// </summary>
        private PlayListView _playingListView;

        /// <summary>
        /// Set by SetPlay and cleared by SetStop and when the playing tab is closed.
        /// </summary>
        private bool _isPlaying = false;

        public void SetPlay()
        {
            // Stopping first resets the previously playing list before the selected tab's list
            // becomes the playing one.
            SetStop();

            this._playingListView = GetActiveList();
            this._isPlaying = true;
        }

        public void SetStop()
        {
            // The old list is reset before the reference is dropped, because afterwards this class
            // can no longer reach it.
            if (this._playingListView != null)
            {
                this._playingListView.ResetStatus();
                this._playingListView = null;
            }
            this._isPlaying = false;
        }

        public void SetPlayStatus()
        {
            if (this._playingListView != null)
            {
                this._playingListView.SetPlayStatus();
            }
        }
        public void SetPlayStatus(SoundFileDataModel model)
        {
            if (this._playingListView != null)
            {
                this._playingListView.SetPlayStatus(model);
            }
        }

        public void SetInvalidStatus()
        {
            if (this._playingListView != null)
            {
                this._playingListView.SetInvalidStatus();
            }
        }
        public void SetInvalidStatus(SoundFileDataModel model)
        {
            if (this._playingListView != null)
            {
                this._playingListView.SetInvalidStatus(model);
            }
        }

        public void SetNotPlayedStatus()
        {
            if (this._playingListView != null)
            {
                this._playingListView.SetNotPlayedStatus();
            }
        }

        public SoundFileDataModel GetFirstPlayModel()
        {
            // Reads the selected tab rather than _playingListView, so it works before any list is
            // playing. Returns the first track whose status is not INVALID, or null for an empty
            // list or one holding only invalid tracks.
            PlayListView playingListView = this.GetActiveList();
            if ((playingListView != null) && (playingListView.Models.Count != 0))
            {
                for (int i = 0; i < playingListView.Models.Count; i++)
                {
                    if (playingListView.Models[i].Status != SoundFileDataModel.PlayStatus.INVALID)
                    {
                        return playingListView.Models[i];
                    }
                }
            }
            return null;
        }

        public SoundFileDataModel GetNextPlayModel()
        {
            if (this._playingListView == null)
            {
                return null;
            }

            // The search is anchored at the first PLAYING track; it scans forward from there, then
            // wraps to the start, returning the first NOT_PLAYED track. Example: statuses
            // [NOT_PLAYED, PLAYED, PLAYING] give anchor 2, the forward scan finds nothing, and the
            // wrap returns index 0.
            IEnumerable<SoundFileDataModel> enumerable = from x in this._playingListView.Models
                                                         where x.Status == SoundFileDataModel.PlayStatus.PLAYING
                                                         select x;

            if (enumerable.Any<SoundFileDataModel>())
            {
                int index = this._playingListView.Models.IndexOf(enumerable.First<SoundFileDataModel>());

                for (int i = index; i < this._playingListView.Models.Count; i++)
                {
                    if (this._playingListView.Models[i].Status == SoundFileDataModel.PlayStatus.NOT_PLAYED)
                    {
                        return this._playingListView.Models[i];
                    }
                }

                for (int j = 0; j < index; j++)
                {
                    if (this._playingListView.Models[j].Status == SoundFileDataModel.PlayStatus.NOT_PLAYED)
                    {
                        return this._playingListView.Models[j];
                    }
                }
            }
            else
            {
                // With nothing PLAYING, the anchor is the last PLAYED track instead, using the
                // same forward-then-wrap scan. With no PLAYED track either, the first NOT_PLAYED
                // track is returned. Null means no NOT_PLAYED track remains, for example when
                // every track is PLAYED or INVALID.
                IEnumerable<SoundFileDataModel> source = from x in this._playingListView.Models
                                                         where x.Status == SoundFileDataModel.PlayStatus.PLAYED
                                                         select x;

                if (source.Any<SoundFileDataModel>())
                {
                    int lastPlayedIndex = this._playingListView.Models.IndexOf(source.Last<SoundFileDataModel>());
                    
                    for (int k = lastPlayedIndex; k < this._playingListView.Models.Count; k++)
                    {
                        if (this._playingListView.Models[k].Status == SoundFileDataModel.PlayStatus.NOT_PLAYED)
                        {
                            return this._playingListView.Models[k];
                        }
                    }

                    for (int m = 0; m < lastPlayedIndex; m++)
                    {
                        if (this._playingListView.Models[m].Status == SoundFileDataModel.PlayStatus.NOT_PLAYED)
                        {
                            return this._playingListView.Models[m];
                        }
                    }
                }
                else
                {
                    for (int n = 0; n < this._playingListView.Models.Count; n++)
                    {
                        if (this._playingListView.Models[n].Status == SoundFileDataModel.PlayStatus.NOT_PLAYED)
                        {
                            return this._playingListView.Models[n];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// PlayOrderList ends with the current track, so that entry is dropped first and then the
        /// one before it is popped and returned. With one entry the lone entry is returned and the
        /// list becomes empty. An empty list returns null.
        /// </summary>
        public SoundFileDataModel GetPreviousPlayModel()
        {
            if (this._playingListView != null && this._playingListView.PlayOrderList.Count > 0)
            {
                if (this._playingListView.PlayOrderList.Count > 1)
                {
                    // Example: [x, y, z] drops z, then y is read and removed, leaving [x] and
                    // returning y.
                    this._playingListView.PlayOrderList.RemoveAt(this._playingListView.PlayOrderList.Count - 1);
                }
                SoundFileDataModel model = this._playingListView.PlayOrderList[this._playingListView.PlayOrderList.Count - 1];
                this._playingListView.PlayOrderList.RemoveAt(this._playingListView.PlayOrderList.Count - 1);
                return model;
            }
            return null;
        }
        #endregion

        private void playListView_ListViewItemDoubleClicked(object sender, ListViewItem item, MouseButtonEventArgs e)
        {
            // A double-click in another tab resets the old playing list before that tab's view
            // becomes the playing list; a double-click in the same list keeps its statuses. The
            // event is forwarded afterwards, so outside handlers already see the new playing list.
            if (this._playingListView != null)
            {
                if (sender != this._playingListView)
                {
                    this._playingListView.ResetStatus();
                }
            }

            this._playingListView = sender as PlayListView;

            if (this.FileDoubleClicked != null)
            {
                this.FileDoubleClicked(sender, item, e);
            }
        }

        private void playListView_SelectStatusChanged(object sender, IList items)
        {
            if (this.SelectStatusChanged != null)
            {
                this.SelectStatusChanged(sender, items);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // First point at which AdjustDummyTab may run; it is called at once so the dummy fills
            // the strip after loading.
            _isLoaded = true;
            AdjustDummyTab();
        }

        public void ShowContextMenu()
        {
            // Same placement order as ShowPlaylistContextMenu, but always for PlaylistMenu and the
            // selected tab's view.
            PlayListView playlistView = this.GetActiveList();

            if (playlistView == null)
            {
                return;
            }

            if (playlistView.FocusedItem != null)
            {
                PlaylistMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                PlaylistMenu.PlacementTarget = playlistView.FocusedItem;
                PlaylistMenu.IsOpen = true;
            }
            else if (playlistView.SelectedItem != null)
            {
                PlaylistMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                ListBoxItem lbi = (ListBoxItem)playlistView.ItemContainerGenerator.ContainerFromItem(playlistView.SelectedItem);
                PlaylistMenu.PlacementTarget = lbi;
                PlaylistMenu.IsOpen = true;
            }
            else
            {
                PlaylistMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
                PlaylistMenu.PlacementTarget = playlistView;
                PlaylistMenu.IsOpen = true;
            }
        }

        public void Open()
        {
            // This and the commands below act on the selected tab's view and do nothing when no
            // tab content is selected.
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.Open();
            }
        }

        public void Open(String exeName)
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.Open(exeName);
            }
        }

        public void ShowInExplorer()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.ShowInExplorer();
            }
        }

        public void ShowProperty()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.ShowProperty();
            }
        }

        public void CopyToClipboard()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.CopyToClipboard();
            }
        }

        public void CopyPathToClipboard()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.CopyPathToClipboard();
            }
        }

        public void PasteFromClipboard()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.PasteFromClipboard();
            }
        }

        public void Delete()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.Delete();
            }
        }

        public void SelectAll()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.SelectAll();
            }
        }

        public void InvertSelection()
        {
            PlayListView playlist = this.GetActiveList();
            if (playlist != null)
            {
                playlist.InvertSelection();
            }
        }

        private PlayListView GetActiveList()
        {
            // SelectedContent is the selected tab's Content; null here tells callers that no tab
            // is selected.
            if (this.tabControl.SelectedContent != null)
            {
                return (PlayListView)(this.tabControl.SelectedContent);
            }

            return null;
        }

        #region Tab Envent

        private void header_CloseButtonClicked(object sender, EventArgs e)
        {
            TabItemHeader header = sender as TabItemHeader;

            if (header != null)
            {
                // The header does not hold its tab, so the TabItem is looked up from the header
                // with Utility.GetParentDependencyObject; the other header handlers use the same
                // lookup.
                TabItem tabItem = Utility.GetParentDependencyObject(header, typeof(TabItem)) as TabItem;

                if (tabItem != null)
                {
                    this.CloseTabItem(tabItem);
                }
            }
        }

        private void header_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TabItem tabItem = Utility.GetParentDependencyObject(sender as DockPanel, typeof(TabItem)) as TabItem;

            if (tabItem != null)
            {
                ((PlayListView)tabItem.Content).Focus();
                tabItem.Tag = e.GetPosition(this);
            }
        }

        private void header_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TabItem tabItem = Utility.GetParentDependencyObject(sender as DockPanel, typeof(TabItem)) as TabItem;

            if (tabItem != null)
            {
                tabItem.Tag = null;
            }
        }

        /// <summary>
        /// Non-null only while DoDragDrop runs for a tab; both drop handlers return early when it
        /// is null, so they ignore drops from other sources.
        /// </summary>
        TabItem _draggingTabItem;
        #region Drag and Drop
        private void header_MouseMove(object sender, MouseEventArgs e)
        {
            TabItem tabItem = Utility.GetParentDependencyObject(sender as DockPanel, typeof(TabItem)) as TabItem;

            if (_draggingTabItem == null && tabItem != null && tabItem.Tag != null)
            {
                Point p = (Point)tabItem.Tag;
                // A drag starts once the pointer moves at least 8 units on either axis while a
                // press point is stored. Example: press at (100, 10), move to (105, 17): neither
                // difference reaches 8. Move to (109, 10): X differs by 9 and the drag starts.
                if (Math.Abs(p.X - e.GetPosition(this).X) >= 8 ||
                    Math.Abs(p.Y - e.GetPosition(this).Y) >= 8)
                {
                    this._draggingTabItem = tabItem;
                    this.tabControl.AllowDrop = true;
                    // DoDragDrop blocks until the drop completes or is cancelled, so the cleanup
                    // below runs after the drop handlers; the tab control accepts drops only
                    // during this call.
                    DragDrop.DoDragDrop(tabItem, _draggingTabItem, DragDropEffects.Move);
                    this._draggingTabItem = null;
                    this.tabControl.AllowDrop = false;
                    tabItem.Tag = null;
                }
            }
        }

        private void header_Drop(object sender, DragEventArgs e)
        {
            if (_draggingTabItem == null)
            {
                return;
            }

            TabItem tabItem = Utility.GetParentDependencyObject(sender as DockPanel, typeof(TabItem)) as TabItem;

            if (tabItem != null)
            {
                // Removes the dragged tab and reinserts it at the target's former index. Example:
                // [A, B, C, dummy], dropping A on C: C was at 2, removal gives [B, C, dummy], and
                // inserting at 2 gives [B, C, A, dummy]. Dropping C on A gives [C, A, B, dummy].
                // An index past the last position appends instead.
                int newPosition = this.tabControl.Items.IndexOf(tabItem);

                this.tabControl.Items.Remove(_draggingTabItem);
                if (this.tabControl.Items.Count - 1 < newPosition)
                {
                    this.tabControl.Items.Add(_draggingTabItem);
                }
                else
                {
                    this.tabControl.Items.Insert(newPosition, _draggingTabItem);
                }
                this.tabControl.SelectedItem = _draggingTabItem;
                // Clearing the field also makes UserControl_Drop return at once if the same drop
                // reaches it afterwards.
                _draggingTabItem = null;
            }
        }
        #endregion

        private void header_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TabItem tabItem = Utility.GetParentDependencyObject(sender as DockPanel, typeof(TabItem)) as TabItem;

            if (tabItem != null)
            {
                // The clicked tab travels to the menu item handlers through Tag.
                _tabMenu.Tag = tabItem;
                _tabMenu.PlacementTarget = this;
                _tabMenu.IsOpen = true;
            }
        }

        private void mnAddLink_Click(object sender, RoutedEventArgs e)
        {
            // Each tab menu handler reads the tab stored when the menu opened and does nothing
            // when Tag holds no TabItem.
            TabItem tabItem = _tabMenu.Tag as TabItem;

            if (tabItem != null)
            {
                PlayListView pl = tabItem.Content as PlayListView;

                if (pl != null)
                {
                    if (this.AddFavorite != null)
                    {
                        AddFavorite(pl);
                    }
                }
            }
        }

        private void mnRename_Click(object sender, RoutedEventArgs e)
        {
            TabItem tabItem = _tabMenu.Tag as TabItem;

            if (tabItem != null)
            {
                PlayListView pl = tabItem.Content as PlayListView;

                if (pl != null)
                {
                    this.Rename(pl);
                }
            }
        }

        private void mnClose_Click(object sender, RoutedEventArgs e)
        {
            TabItem tabItem = _tabMenu.Tag as TabItem;

            if (tabItem != null)
            {
                this.CloseTabItem(tabItem);
            }
        }

        private void mnDuplicate_Click(object sender, RoutedEventArgs e)
        {
            TabItem tabItem = _tabMenu.Tag as TabItem;

            // Duplicating requires content; the copy opens as a new selected tab.
            if (tabItem != null && tabItem.Content != null)
            {
                this.ClonePlaylist((PlayListView)tabItem.Content);
            }
        }

        private void mnCreatePlaylist_Click(object sender, RoutedEventArgs e)
        {
            this.CreatePlaylist();
        }

        private void mnTop_Click(object sender, RoutedEventArgs e)
        {
            // Same effect as setting IsTabPositionTop to true; the Bottom item below matches
            // setting it to false.
            this.tabControl.TabStripPlacement = Dock.Top;
        }

        private void mnBottom_Click(object sender, RoutedEventArgs e)
        {
            this.tabControl.TabStripPlacement = Dock.Bottom;
        }

        private void mnFloat_Click(object sender, RoutedEventArgs e)
        {
            DockableContent dockableContent = Utility.GetParentDependencyObject(this.Parent, typeof(DockableContent)) as DockableContent;

            if (dockableContent != null)
            {
                // Size is read before floating, since moving the content into a floating pane
                // changes this control's layout. The floating window then gets the same width and
                // height, with its top edge at the mouse's vertical position within the main
                // window.
                double width = this.ActualWidth;
                double height = this.ActualHeight;
                dockableContent.ShowAsFloatingWindow(false);
                FloatingDockablePane floatingContent = dockableContent.Parent as FloatingDockablePane;
                if (floatingContent != null)
                {
                    floatingContent.FloatingWindow.Top = Mouse.GetPosition(Application.Current.MainWindow).Y;
                    floatingContent.FloatingWindow.Width = width;
                    floatingContent.FloatingWindow.Height = height;
                }
            }
        }

        private void mnHide_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no DockableContent is found above this control.
            DockableContent dockableContent = Utility.GetParentDependencyObject(this.Parent, typeof(DockableContent)) as DockableContent;

            if (dockableContent != null)
            {
                dockableContent.Hide();
            }
        }
        #endregion

        private void playlistView_MouseRightButtonUpWithNoSelection(object sender, MouseButtonEventArgs e)
        {
            // A right-click in a list with nothing selected opens PlaylistMenu with the same
            // placement rules as ShowContextMenu.
            this.ShowContextMenu();
        }

        private void AdjustDummyTab()
        {
            if (_isLoaded == false)
            {
                return;
            }

            // Sums, for each real tab, the width of the nearest Grid above its header, skipping
            // the dummy at the end.
            double tabItemsWidth = 0;

            for (int i = 0; i < this.tabControl.Items.Count - 1; i++)
            {
                TabItemHeader header = ((TabItem)tabControl.Items[i]).Header as TabItemHeader;

                if (header != null)
                {
                    Grid grid = (Grid)Utility.GetParentDependencyObject(header, typeof(Grid));

                    if (grid != null)
                    {
                        tabItemsWidth += grid.ActualWidth;
                    }
                }
            }

            // A zero total means no header has been measured yet, so the dummy width is left
            // alone.
            if (tabItemsWidth != 0)
            {
                double dummyTabItemWidth = this.ActualWidth - tabItemsWidth;

                // When the tabs are wider than the control, the control width is added until the
                // leftover is non-negative, as if the tabs wrapped into rows of that width.
                // Example: control 300, tabs 650: 300 - 650 = -350, then -50, then 250, so the
                // dummy gets 240.
                while (dummyTabItemWidth < 0)
                {
                    dummyTabItemWidth += this.ActualWidth;
                }

                // The last 10 units stay free; with 10 or less left over, the width is not
                // changed.
                if (dummyTabItemWidth > 10)
                {
                    dummyTabItem.Width = dummyTabItemWidth - 10;
                }
            }
        }

        #region For Playlist ContextMenu
        private void playListView_ListViewItemRightMouseUp(object sender, IList items)
        {
            // Opens PlaylistMenu at the mouse pointer; the item list argument is not used for
            // placement.
            PlaylistMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            PlaylistMenu.PlacementTarget = this;
            PlaylistMenu.IsOpen = true;
        }
        #endregion

        private void header_Shown(object sender, EventArgs e)
        {
            // Each new header reports once, when it first has a width, which is when its tab can
            // be measured.
            AdjustDummyTab();
        }

        private void UserControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hit-tests at the pointer and looks up the TabItem containing the hit; a double-click
            // landing inside the dummy tab creates a new playlist.
            HitTestResult result = VisualTreeHelper.HitTest(this, e.GetPosition(this));
            if (result != null)
            {
                TabItem tabItem = Utility.GetParentDependencyObject(result.VisualHit, typeof(TabItem)) as TabItem;

                if (tabItem == this.dummyTabItem && e.ClickCount == 2)
                {
                    this.CreatePlaylist();
                }
            }
        }

        private void UserControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            HitTestResult result = VisualTreeHelper.HitTest(this, e.GetPosition(this));

            if (result == null)
            {
                return;
            }

            TabItem tabItem = Utility.GetParentDependencyObject(result.VisualHit, typeof(TabItem)) as TabItem;

            // A right-button release over the dummy tab opens the control menu; releases over real
            // tab headers open the tab menu through header_PreviewMouseRightButtonUp.
            if (tabItem == this.dummyTabItem)
            {
                _controlMenu.IsOpen = true;
            }
        }

        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            if (_draggingTabItem == null)
            {
                return;
            }
            HitTestResult result = VisualTreeHelper.HitTest(this, e.GetPosition(this));

            if (result != null)
            {
                TabItem tabItem = Utility.GetParentDependencyObject(result.VisualHit, typeof(TabItem)) as TabItem;

                // Dropping a dragged tab on the dummy moves it to the last real position. Example:
                // [A, B, C, dummy], dropping A on the dummy: removal gives [B, C, dummy], and
                // inserting at Count - 1 = 2 gives [B, C, A, dummy].
                if (tabItem == dummyTabItem)
                {
                    tabControl.Items.Remove(_draggingTabItem);
                    tabControl.Items.Insert(tabControl.Items.Count - 1, _draggingTabItem);
                    tabControl.SelectedItem = _draggingTabItem;
                    _draggingTabItem = null;
                }
            }
        }


        private void _sizeChangedTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: measures once and stays stopped until the next start.
            this.AdjustDummyTab();
            this._sizeChangedTimer.Stop();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_isLoaded == true)
            {
                // When the control shrinks, the dummy is zeroed at once so it does not hold the
                // strip at the old width, and it is measured again when the timer fires. The timer
                // is only started if idle, so repeated shrink events do not delay it. When the
                // control grows, the dummy is resized right away.
                if (e.NewSize.Width < e.PreviousSize.Width)
                {
                    dummyTabItem.Width = 0;

                    if (_sizeChangedTimer.IsEnabled == false)
                    {
                        _sizeChangedTimer.Start();
                    }
                }
                else
                {
                    this.AdjustDummyTab();
                }
            }
        }
    }
}
