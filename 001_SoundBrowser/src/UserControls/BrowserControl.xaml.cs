/*
 * Hosts a tab strip of file browsers of three kinds (multi-column, filer and library) and routes
 * commands from the host window to the selected one, found by an exact runtime type check on the
 * selected tab's content. Each real tab is inserted just before a trailing dummy tab,
 * dummyTabItem. That tab is stretched over the rest of the strip so that double-clicking it opens
 * a browser of the last created kind, right-clicking it opens the control menu, and dropping a
 * dragged tab on it moves that tab to the end. Creating a browser wires its header and browser
 * events and applies the shared Config flags; closing a tab unhooks the same handlers, frees the
 * browser and recreates one if none remain. Open tabs are saved to and restored from a Browse XML
 * element built from each browser's BrowseStatus, and header width changes are coalesced through a
 * 100 ms timer before the dummy tab is resized.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using WpfLibrary.Components;

using WpfLibrary.CustomControls;
using AvalonDock;

namespace SoundBrowser.UserControls
{
	/// <summary>
	/// Interaction logic for BrowserControl.xaml
	/// </summary>
	public partial class BrowserControl : UserControl
	{
		/// <summary>
		/// Display flags shared by the browser tabs: newly created browsers copy them, and
		/// SetShowHidden and SetShowOnlySoundFiles change them together with the open tabs.
		/// </summary>
		public static class Config
		{
			public static bool IsShowHidden = false;
			public static bool IsShowOnlySoundFiles = false;
		}

		/// <summary>
		/// Snapshot of one browser tab. GetConfigElement writes it to XML and SetConfigElement
		/// reads it back to recreate the tab; duplicating a tab also hands one of these to the new
		/// browser.
		/// </summary>
		public class BrowseStatus
		{
			public enum BrowserTypes
			{
				MultiColumn,
				Filer,
				Library
			}

			public BrowserTypes BrowserType;
			public int ActiveListIndex = 0;
			/// <summary>
			/// Paths are written as repeated Path child elements and Groups as repeated Group child
			/// elements, both in list order, and are read back in document order.
			/// </summary>
			public List<string> Paths = new List<string>();
			public List<int> Groups = new List<int>();
			public string SearchWord = string.Empty;
		}
		/// <summary>
		/// Observable list of BrowseStatus entries together with the index of the active browser.
		/// </summary>
		public class BrowseStatusCollection : ObservableCollection<BrowseStatus>
		{
			public int ActiveBrowserIndex = 0;
		}

		/// <summary>
		/// Tab header with the icon on the left, a flat close button docked to the right and the
		/// title filling the rest. It raises CloseButtonClicked for the close button and raises
		/// Shown once, on the first layout pass in which it has a nonzero width.
		/// </summary>
		public class TabItemHeader : DockPanel
		{
			public event EventHandler CloseButtonClicked;
			public event EventHandler Shown;

			private Image _iconImage = new Image();
			private Button _closeButton = new Button();
			private TextBlock _textBlock = new TextBlock();

			public TabItemHeader( ImageSource icon, string headerText )
			{
				// Negative side margins pull the header content outward into the surrounding tab
				// item's space.
				Margin = new Thickness( -2, 0, -4, 0 );

				_iconImage.Source = icon;
				_iconImage.Width = 16;
				_iconImage.Height = 16;
				_iconImage.Margin = new Thickness( 0, 0, 4, 0 );
				Children.Add( _iconImage );

				_closeButton.Template = ViewTemplate.FlatButtonTemplate;
				_closeButton.HorizontalContentAlignment = HorizontalAlignment.Center;
				_closeButton.VerticalContentAlignment = VerticalAlignment.Center;
				_closeButton.Focusable = false;

				// The close glyph is two 1.5-pixel dark gray diagonals, one from (0,0) to (7,7)
				// and one from (7,0) to (0,7), stacked in one grid so that they cross as an X
				// inside an 8 by 8 area.
				Grid grid = new Grid();
				Line line = new Line();
				line.StrokeThickness = 1.5;
				line.Stroke = Brushes.DarkGray;
				line.X1 = 0;
				line.Y1 = 0;
				line.X2 = 7;
				line.Y2 = 7;
				line.Width = 8;
				line.Height = 8;
				Line line2 = new Line();
				line2.StrokeThickness = 1.5;
				line2.Stroke = Brushes.DarkGray;
				line2.X1 = 7;
				line2.Y1 = 0;
				line2.X2 = 0;
				line2.Y2 = 7;
				line2.Width = 8;
				line2.Height = 8;
				grid.Children.Add( line );
				grid.Children.Add( line2 );
				_closeButton.Content = grid;
				_closeButton.Click += _closeButton_Click;
				// The button is docked right and added before the text block because a DockPanel
				// lets its last child fill the remaining space; adding it after the text would
				// break this layout.
				DockPanel.SetDock( _closeButton, Dock.Right );
				Children.Add( _closeButton );

				_textBlock.Text = headerText;
				_textBlock.TextAlignment = TextAlignment.Left;
				_textBlock.Padding = new Thickness( 0, 0, 4, 0 );
				Children.Add( _textBlock );

				// LayoutUpdated fires on every layout pass, so the handler removes itself once it
				// has seen a real width, and Shown is raised only once.
				LayoutUpdated += new EventHandler( TabItemHeader_LayoutUpdated );
			}

			public void SetHeader( ImageSource icon, string headerText )
			{
				_iconImage.Source = icon;
				_textBlock.Text = headerText;
			}

			private void _closeButton_Click(object sender, RoutedEventArgs e)
			{
				if (CloseButtonClicked != null)
				{
					CloseButtonClicked(this, null);
				}
			}

			private void TabItemHeader_LayoutUpdated(object sender, EventArgs e)
			{
				if( ActualWidth > 0 )
				{
					LayoutUpdated -= TabItemHeader_LayoutUpdated;

					if (Shown != null)
					{
						Shown(this, null);
					}
				}
			}

			static Image _closeImage = new Image();

		}

		/// <summary>
		/// These events are relayed from whichever browser raised them, with the original sender
		/// kept.
		/// </summary>
		public event FileListView.FileDoubleClickedHandler FileDoubleClicked;
		public event CustomListView.ListViewItemsHandler SelectStatusChanged;
		public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

		/// <summary>
		/// Path of the focused item in the selected tab's active list, or an empty string when no
		/// browser tab is selected.
		/// </summary>
		public string FocusedFile
		{
			get
			{
				IBrowser browser = GetActiveList();

				if (browser != null)
				{
					return browser.GetFocusedFile();
				}

				return String.Empty;
			}
		}

		public string SelectedFile
		{
			get
			{
				IBrowser browser = GetActiveList();

				if (browser != null)
				{
					return browser.GetSelectedFile();
				}

				return String.Empty;
			}
		}

		/// <summary>
		/// Unlike the string properties, this returns null rather than an empty list when there is
		/// no active list, so callers must check for null.
		/// </summary>
		public List<string> SelectedFiles
		{
			get
			{
				IBrowser browser = GetActiveList();

				if (browser != null)
				{
					return browser.GetSelectedFiles();
				}

				return null;
			}
		}

		/// <summary>
		/// The last item is always the dummy tab, so it is not counted. For example, three browsers
		/// give four items and a count of three.
		/// </summary>
		public int BrowserCount
		{
			get
			{
				return tabControl.Items.Count - 1;
			}
		}

		/// <summary>
		/// Uses the height of the first tab item for the whole strip, and 0 when the strip has no
		/// items.
		/// </summary>
		public double TabHeight
		{
			get
			{
				if (tabControl.Items.Count != 0)
				{
					return ((TabItem)tabControl.Items[0]).ActualHeight;
				}
				else
				{
					return 0;
				}
			}
		}

		public bool HasFocus
		{
			get
			{
				return this.IsKeyboardFocusWithin;
			}
		}

		/// <summary>
		/// Only a library tab has a search box, so every other case answers false.
		/// </summary>
		public bool SearchBoxIsFocused
		{
			get
			{
				if (tabControl.SelectedContent != null && tabControl.SelectedContent.GetType() == typeof(LibraryControl))
				{
					return ((LibraryControl)tabControl.SelectedContent).SearchBoxIsFocused;
				}
				return false;
			}
		}

		public bool IsTabPositionTop
		{
			get
			{
				return (tabControl.TabStripPlacement == Dock.Top);
			}
			set
			{
				if (value)
				{
					tabControl.TabStripPlacement = Dock.Top;
				}
				else
				{
					tabControl.TabStripPlacement = Dock.Bottom;
				}
			}
		}

		/// <summary>
		/// _tabMenu is the right-click menu of a single tab header, and its Tag holds the TabItem
		/// it was opened on; _controlMenu is opened from the dummy tab.
		/// </summary>
		ContextMenu _tabMenu = new ContextMenu();
		ContextMenu _controlMenu = new ContextMenu();
		/// <summary>
		/// Kind of browser created most recently. Every Set*Event method updates it, including
		/// duplication and restore, and CreateLatestTypeBrowser reads it.
		/// </summary>
		Type _latestCreateType = typeof(MultiColumnControl);
		/// <summary>
		/// Debounces header width changes: restarting it delays AdjustDummyTab until 100 ms after
		/// the last restart.
		/// </summary>
		DispatcherTimer _sizeChangedTimer = new DispatcherTimer();
		/// <summary>
		/// Tab being dragged. It is set only while DragDrop.DoDragDrop runs in header_MouseMove,
		/// and both drop handlers check it so that other drops are ignored.
		/// </summary>
		private TabItem _draggingTabItem;

		/// <summary>
		/// Menus handed to the browsers by kind: ShowContextMenu passes one of the first three, and
		/// NoSelectionMenu and LibraryMenu also open on a right click that selects nothing.
		/// </summary>
		public ContextMenu FilerMenu = new ContextMenu();
		public ContextMenu MultiColumnMenu = new ContextMenu();
		public ContextMenu LibraryMenu = new ContextMenu();
		public ContextMenu NoSelectionMenu = new ContextMenu();

		/// <summary>
		/// Builds both context menus in code and hooks the debounce timer. No browser tab is
		/// created here; tabs come from a Create method, SetConfigElement or the dummy tab.
		/// </summary>
		public BrowserControl()
		{
			InitializeComponent();

			MenuItem mnDuplicate = new MenuItem();
			mnDuplicate.Header = "_Duplicate";
			mnDuplicate.Click += mnDuplicate_Click;
			MenuItem mnClose = new MenuItem();
			mnClose.Header = "_Close";
			mnClose.Click += mnClose_Click;
			this._tabMenu.Items.Add( mnClose );
			this._tabMenu.Items.Add( mnDuplicate );

			MenuItem mnCreateMultiColumn = new MenuItem();
			mnCreateMultiColumn.Header = "New _MultiColumn";
			mnCreateMultiColumn.Click += mnCreateMultiColumn_Click;
			MenuItem mnCreateFiler = new MenuItem();
			mnCreateFiler.Header = "New _Filer";
			mnCreateFiler.Click += mnCreateFiler_Click;
			MenuItem mnCreateLibrary = new MenuItem();
			mnCreateLibrary.Header = "New _Library";
			mnCreateLibrary.Click += mnCreateLibrary_Click;
			MenuItem mnFloat = new MenuItem();
			mnFloat.Header = "F_loat";
			mnFloat.Click += mnFloat_Click;
			MenuItem mnHide = new MenuItem();
			mnHide.Header = "_Hide";
			mnHide.Click += mnHide_Click;
			MenuItem mnTab = new MenuItem();
			mnTab.Header = "_Tab";
			MenuItem mnTop = new MenuItem();
			mnTop.Header = "_Top";
			mnTop.Click += mnTop_Click;
			MenuItem mnBottom = new MenuItem();
			mnBottom.Header = "_Bottom";
			mnBottom.Click += mnBottom_Click;
			MenuItem mnAllFloat = new MenuItem();
			mnTab.Items.Add( mnTop );
			mnTab.Items.Add( mnBottom );
			this._controlMenu.Items.Add( mnCreateMultiColumn );
			this._controlMenu.Items.Add( mnCreateFiler );
			this._controlMenu.Items.Add( mnCreateLibrary );
			this._controlMenu.Items.Add( new Separator() );
			this._controlMenu.Items.Add( mnTab );
			this._controlMenu.Items.Add( new Separator() );
			this._controlMenu.Items.Add( mnFloat );
			this._controlMenu.Items.Add( mnHide );
			this._controlMenu.PlacementTarget = this;

			_sizeChangedTimer.Tick += _sizeChangedTimer_Tick;
			_sizeChangedTimer.Interval = TimeSpan.FromMilliseconds( 100 );
		}

		#region public method

		/// <summary>
		/// Points the selected browser at root. A multi-column browser browses to it, a filer
		/// changes only its active list's root, and a library takes it through its own SetRoot.
		/// </summary>
		public void SetRoot( string root )
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(MultiColumnControl))
				{
					((MultiColumnControl)tabControl.SelectedContent).Browse( root );
				}
				else if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).ActiveList.Root = root;
				}
				else if (tabControl.SelectedContent.GetType() == typeof(LibraryControl))
				{
					((LibraryControl)tabControl.SelectedContent).SetRoot( root );
				}
			}
		}

		/// <summary>
		/// Does nothing if _latestCreateType holds any other type. It starts as MultiColumnControl,
		/// so the first default browser is multi-column.
		/// </summary>
		public void CreateLatestTypeBrowser()
		{
			if( _latestCreateType == typeof( MultiColumnControl ) )
			{
				CreateMultiColumn();
			}
			else if( _latestCreateType == typeof( FilerControl ) )
			{
				CreateFiler();
			}
			else if( _latestCreateType == typeof( LibraryControl ) )
			{
				CreateLibrary();
			}
		}

		public void CreateMultiColumn()
		{
			MultiColumnControl data = new MultiColumnControl();
			SetMultiColumnEvent( data );
		}
		/// <summary>
		/// The tab and header are created before SetStatus runs, so the header still shows the
		/// default root until it is refreshed from the restored status just below.
		/// </summary>
		public void CreateMultiColumn( BrowseStatus status )
		{
			MultiColumnControl data = new MultiColumnControl();
			SetMultiColumnEvent( data );
			data.SetStatus( status );

			TabItemHeader header = (TabItemHeader)data.Tag;
			if (header != null)
			{
				header.SetHeader( data.ActiveRootIcon, data.ActiveRootDisplayName );
			}
		}
		/// <summary>
		/// Duplicates a multi-column tab by copying its current BrowseStatus into a new browser,
		/// which becomes a new selected tab.
		/// </summary>
		private void CreateMultiColumn(MultiColumnControl multiColumn)
		{
			MultiColumnControl data = new MultiColumnControl();
			SetMultiColumnEvent(data);
			data.SetStatus(multiColumn.GetBrowseStatus());

			TabItemHeader header = (TabItemHeader)data.Tag;
			if (header != null)
			{
				header.SetHeader(data.ActiveRootIcon, data.ActiveRootDisplayName);
			}
		}
		/// <summary>
		/// Wraps the browser in a new TabItem with a TabItemHeader and wires the header's close,
		/// mouse, drag and Shown handlers and the browser's relay events. It then inserts the tab
		/// just before the dummy tab, selects it and focuses its active list.
		/// RemoveMultiColumnEvent must unsubscribe everything added here.
		/// </summary>
		private void SetMultiColumnEvent( MultiColumnControl multiColumn )
		{
			multiColumn.IsShowHidden = Config.IsShowHidden;
			multiColumn.IsShowOnlySoundFiles = Config.IsShowOnlySoundFiles;

			TabItem item = new TabItem();
			TabItemHeader header = new TabItemHeader(multiColumn.ActiveRootIcon, multiColumn.ActiveRootDisplayName);
			header.CloseButtonClicked += header_CloseButtonClicked;
			header.PreviewMouseLeftButtonDown += header_PreviewMouseLeftButtonDown;
			header.PreviewMouseLeftButtonUp += header_PreviewMouseLeftButtonUp;
			header.PreviewMouseRightButtonUp += header_PreviewMouseRightButtonUp;
			header.MouseMove += header_MouseMove;
			header.Drop += header_Drop;
			header.Shown += header_Shown;

			item.Header = header;
			item.Content = multiColumn;
			// The browser's Tag holds its header, so root changes and removal can reach the header
			// without walking the visual tree.
			multiColumn.Tag = header;
			multiColumn.RootChanged += browser_RootChanged;
			multiColumn.FileDoubleClicked += browser_FileDoubleClicked;
			multiColumn.SelectStatusChanged += browser_SelectStatusChanged;
			multiColumn.MouseRightButtonUpWithNoSelection += filer_MouseRightButtonUpWithNoSelection;

			// Collapsing the dummy tab first leaves room for the new header; AdjustDummyTab widens
			// it again when the header raises Shown.
			dummyTabItem.Width = 0;
			// Inserting at Count - 1 keeps the dummy tab last. For example, with the items [A,
			// dummy] the new tab goes to index 1, giving [A, new, dummy].
			tabControl.Items.Insert( tabControl.Items.Count - 1, item );
			tabControl.SelectedItem = item;

			multiColumn.ActiveList.Focus();

			_latestCreateType = typeof( MultiColumnControl );
		}

		/// <summary>
		/// Mirror of SetMultiColumnEvent, run by CloseTabItem before Free. Any handler added there
		/// and not removed here stays attached to the closed browser.
		/// </summary>
		private void RemoveMultiColumnEvent( MultiColumnControl multiColumn )
		{
			TabItemHeader header = multiColumn.Tag as TabItemHeader;
			if( header != null )
			{
				header.CloseButtonClicked -= header_CloseButtonClicked;
				header.PreviewMouseLeftButtonDown -= header_PreviewMouseLeftButtonDown;
				header.PreviewMouseLeftButtonUp -= header_PreviewMouseLeftButtonUp;
				header.PreviewMouseRightButtonUp -= header_PreviewMouseRightButtonUp;
				header.MouseMove -= header_MouseMove;
				header.Drop -= header_Drop;
				header.Shown -= header_Shown;
			}

			multiColumn.RootChanged -= browser_RootChanged;
			multiColumn.FileDoubleClicked -= browser_FileDoubleClicked;
			multiColumn.SelectStatusChanged -= browser_SelectStatusChanged;
			multiColumn.MouseRightButtonUpWithNoSelection -= filer_MouseRightButtonUpWithNoSelection;
		}

		public void CreateFiler()
		{
			FilerControl filer = new FilerControl();
			SetFilerEvent( filer );
		}
		/// <summary>
		/// Filer and library browsers take the status in their constructor, so their headers
		/// already show the restored root when the tab is created.
		/// </summary>
		private void CreateFiler(BrowseStatus status)
		{
			FilerControl filer = new FilerControl(status);
			SetFilerEvent(filer);
		}
		private void CreateFiler(FilerControl filer)
		{
			FilerControl newFiler = new FilerControl(filer.GetBrowseStatus());
			SetFilerEvent(newFiler);
		}
		/// <summary>
		/// Same wiring as SetMultiColumnEvent, for a filer; keep it in step with RemoveFilerEvent.
		/// </summary>
		private void SetFilerEvent( FilerControl filer )
		{
			filer.IsShowHidden = Config.IsShowHidden;
			filer.IsShowOnlySoundFiles = Config.IsShowOnlySoundFiles;

			TabItem item = new TabItem();
			TabItemHeader header = new TabItemHeader(filer.ActiveRootIcon, filer.ActiveRootDisplayName);
			header.CloseButtonClicked += header_CloseButtonClicked;
			header.PreviewMouseLeftButtonDown += header_PreviewMouseLeftButtonDown;
			header.PreviewMouseLeftButtonUp += header_PreviewMouseLeftButtonUp;
			header.PreviewMouseRightButtonUp += header_PreviewMouseRightButtonUp;
			header.MouseMove += header_MouseMove;
			header.Drop += header_Drop;
			header.Shown += header_Shown;

			item.Header = header;
			item.Content = filer;
			filer.Tag = header;
			filer.RootChanged += browser_RootChanged;
			filer.FileDoubleClicked += browser_FileDoubleClicked;
			filer.SelectStatusChanged += browser_SelectStatusChanged;
			filer.MouseRightButtonUpWithNoSelection += filer_MouseRightButtonUpWithNoSelection;

			dummyTabItem.Width = 0;
			tabControl.Items.Insert(tabControl.Items.Count - 1, item);
			tabControl.SelectedItem = item;

			filer.ActiveList.Focus();

			_latestCreateType = typeof( FilerControl );
		}

		private void RemoveFilerEvent(FilerControl filer)
		{
			TabItemHeader header = filer.Tag as TabItemHeader;
			if (header != null)
			{
				header.CloseButtonClicked -= header_CloseButtonClicked;
				header.PreviewMouseLeftButtonDown -= header_PreviewMouseLeftButtonDown;
				header.PreviewMouseLeftButtonUp -= header_PreviewMouseLeftButtonUp;
				header.PreviewMouseRightButtonUp -= header_PreviewMouseRightButtonUp;
				header.MouseMove -= header_MouseMove;
				header.Drop -= header_Drop;
				header.Shown -= header_Shown;
			}

			filer.RootChanged -= browser_RootChanged;
			filer.FileDoubleClicked -= browser_FileDoubleClicked;
			filer.SelectStatusChanged -= browser_SelectStatusChanged;
			filer.MouseRightButtonUpWithNoSelection -= filer_MouseRightButtonUpWithNoSelection;
		}

		public void CreateLibrary()
		{
			LibraryControl library = new LibraryControl();
			SetLibraryEvent( library );
		}
		public void CreateLibrary(BrowseStatus status)
		{
			LibraryControl library = new LibraryControl(status);
			SetLibraryEvent(library);
		}
		private void CreateLibrary(LibraryControl library)
		{
			LibraryControl newLib = new LibraryControl(library.GetBrowseStatus());
			SetLibraryEvent(newLib);
		}

		/// <summary>
		/// Library tabs differ: only the hidden-file flag is applied, root changes go to
		/// library_RootChanged, a right click with no selection opens LibraryMenu, and group panel
		/// changes are shared with all library tabs.
		/// </summary>
		private void SetLibraryEvent( LibraryControl library )
		{
			library.IsShowHidden = Config.IsShowHidden;

			TabItem item = new TabItem();
			// Initial title only; library_RootChanged is called below to replace it at once with
			// the library's actual title.
			TabItemHeader header = new TabItemHeader(library.ActiveRootIcon, "[All Library]");
			header.CloseButtonClicked += header_CloseButtonClicked;
			header.PreviewMouseLeftButtonDown += header_PreviewMouseLeftButtonDown;
			header.PreviewMouseLeftButtonUp += header_PreviewMouseLeftButtonUp;
			header.PreviewMouseRightButtonUp += header_PreviewMouseRightButtonUp;
			header.MouseMove += header_MouseMove;
			header.Drop += header_Drop;
			header.Shown += header_Shown;

			item.Header = header;
			item.Content = library;
			library.Tag = header;
			library.RootChanged += library_RootChanged;
			library.FileDoubleClicked += browser_FileDoubleClicked;
			library.SelectStatusChanged += browser_SelectStatusChanged;
			library.MouseRightButtonUpWithNoSelection += library_MouseRightButtonUpWithNoSelection;
			library.GroupPanelVisibleChanged += library_GroupPanelVisibleChanged;

			dummyTabItem.Width = 0;
			tabControl.Items.Insert(tabControl.Items.Count - 1, item);
			tabControl.SelectedItem = item;

			library.ActiveList.Focus();

			library_RootChanged(library, library.Root);

			_latestCreateType = typeof( LibraryControl );
		}

		private void RemoveLibraryEvent(LibraryControl library)
		{
			TabItemHeader header = library.Tag as TabItemHeader;
			if (header != null)
			{
				header.CloseButtonClicked -= header_CloseButtonClicked;
				header.PreviewMouseLeftButtonDown -= header_PreviewMouseLeftButtonDown;
				header.PreviewMouseLeftButtonUp -= header_PreviewMouseLeftButtonUp;
				header.PreviewMouseRightButtonUp -= header_PreviewMouseRightButtonUp;
				header.MouseMove -= header_MouseMove;
				header.Drop -= header_Drop;
				header.Shown -= header_Shown;
			}

			library.RootChanged -= library_RootChanged;
			library.FileDoubleClicked -= browser_FileDoubleClicked;
			library.SelectStatusChanged -= browser_SelectStatusChanged;
			library.MouseRightButtonUpWithNoSelection -= library_MouseRightButtonUpWithNoSelection;
			library.GroupPanelVisibleChanged -= library_GroupPanelVisibleChanged;
		}

		/// <summary>
		/// Stores the flag in LibraryControl.Config and pushes it to each library tab. The loop
		/// stops at Count - 1 to skip the dummy tab.
		/// </summary>
		public void SetLibraryGroupVisible( bool visible )
		{
			LibraryControl.Config.ShowGroupPanel = visible;
			for( int i = 0; i < tabControl.Items.Count - 1; i++ )
			{
				if( ((TabItem)tabControl.Items[i]).Content.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)((TabItem)tabControl.Items[i]).Content).IsShowGroupPanel = LibraryControl.Config.ShowGroupPanel;
				}
			}
		}
		/// <summary>
		/// When one library toggles its group panel, the shared flag is applied again to every
		/// library tab so that they all agree.
		/// </summary>
		private void library_GroupPanelVisibleChanged( object sender, EventArgs e )
		{
			SetLibraryGroupVisible( LibraryControl.Config.ShowGroupPanel );
		}

		public void SearchBoxFocus()
		{
			if (tabControl.SelectedContent != null)
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).SearchBoxFocus();
				}
			}
		}

		/// <summary>
		/// Each kind of browser receives its own menu: MultiColumnMenu, FilerMenu or LibraryMenu.
		/// </summary>
		public void ShowContextMenu()
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(MultiColumnControl))
				{
					((MultiColumnControl)tabControl.SelectedContent).ShowContextMenu( MultiColumnMenu );
				}
				else if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).ShowContextMenu( FilerMenu );
				}
				else if (tabControl.SelectedContent.GetType() == typeof(LibraryControl))
				{
					((LibraryControl)tabControl.SelectedContent).ShowContextMenu( LibraryMenu );
				}
			}
		}

		/// <summary>
		/// Filer-only commands such as this one do nothing when any other kind of tab is selected.
		/// </summary>
		public void FilerCopy()
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).FilerCopy();
				}
			}
		}

		public void FilerMove()
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).FilerMove();
				}
			}
		}

		public void FilerSync()
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).FilerSync();
				}
			}
		}
  
		public void FilerCompare()
		{
			if (tabControl.SelectedContent != null)
			{
				if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					((FilerControl)tabControl.SelectedContent).FilerCompare();
				}
			}
		}

		/// <summary>
		/// Produces a Browse element with an ActiveBrowserIndex attribute and one Status child per
		/// real tab, in tab order. A filer with two paths, for example, becomes a Status element
		/// with BrowserType="Filer", ActiveListIndex and SearchWord attributes and two Path
		/// children. When the tab control has no items at all, the Browse element has no attribute.
		/// </summary>
		public XElement GetConfigElement()
		{
			XElement element = new XElement( "Browse" );
			BrowseStatusCollection statusCollection = new BrowseStatusCollection();

			if( tabControl.Items.Count != 0 )
			{
				// SelectedIndex counts from the first tab. SetConfigElement applies it directly,
				// so it points at the same tab only if no tabs exist before the restore.
				element.Add( new XAttribute( "ActiveBrowserIndex", tabControl.SelectedIndex ) );

				// Count - 1 leaves out the dummy tab, which has no browser status.
				for( int i = 0; i < tabControl.Items.Count - 1; i++ )
				{
					BrowseStatus status = null;
					if( ((TabItem)tabControl.Items[i]).Content.GetType() == typeof( MultiColumnControl ) )
					{
						status = ((MultiColumnControl)((TabItem)tabControl.Items[i]).Content).GetBrowseStatus();
					}
					else if( ((TabItem)tabControl.Items[i]).Content.GetType() == typeof( FilerControl ) )
					{
						status = ((FilerControl)((TabItem)tabControl.Items[i]).Content).GetBrowseStatus();
					}
					else if( ((TabItem)tabControl.Items[i]).Content.GetType() == typeof( LibraryControl ) )
					{
						status = ((LibraryControl)((TabItem)tabControl.Items[i]).Content).GetBrowseStatus();
					}

					if( status != null )
					{
						XElement status1 = new XElement( "Status" );
						status1.Add( new XAttribute( "BrowserType", status.BrowserType ) );
						status1.Add( new XAttribute( "ActiveListIndex", status.ActiveListIndex ) );
						foreach( string item in status.Paths )
						{
							status1.Add( new XElement( "Path", item ) );
						}
						foreach( int item in status.Groups )
						{
							status1.Add( new XElement( "Group", item ) );
						}
						status1.Add( new XAttribute( "SearchWord", status.SearchWord ) );

						element.Add( status1 );
					}
				}
			}

			return element;
		}
		/// <summary>
		/// Recreates one tab per Status element, in document order and appended before the dummy
		/// tab, then selects the saved ActiveBrowserIndex, or index 0 when the attribute is
		/// missing.
		/// </summary>
		public void SetConfigElement( XElement element )
		{
			if( element.Name == "Browse" )
			{
				// Descendants finds Status elements at any depth, not only direct children, and
				// Path and Group below are found the same way.
				var statusList = element.Descendants( "Status" );
				foreach( XElement item in statusList )
				{
					BrowseStatus status = new BrowseStatus();

					// The last arguments are the status's own initial values, MultiColumn and 0.
					status.BrowserType = (BrowseStatus.BrowserTypes)Utility.ParseEnumAttribute( item, typeof( BrowseStatus.BrowserTypes ), "BrowserType", status.BrowserType );
					status.ActiveListIndex = Utility.ParseIntAttribute( item, "ActiveListIndex", status.ActiveListIndex );

					var pathList = item.Descendants( "Path" );
					foreach( XElement item1 in pathList )
					{
						status.Paths.Add( item1.Value );
					}
					var groupList = item.Descendants( "Group" );
					foreach( XElement item1 in groupList )
					{
						// int.Parse throws FormatException on a Group value that is not an
						// integer, which stops the restore at that tab.
						status.Groups.Add( int.Parse( item1.Value ) );
					}
					status.SearchWord = Utility.ParseStringAttribute( item, "SearchWord", string.Empty );

					// A BrowserType outside these three cases creates no tab.
					switch( status.BrowserType )
					{
						case BrowseStatus.BrowserTypes.MultiColumn:
							CreateMultiColumn( status );
							break;

						case BrowseStatus.BrowserTypes.Filer:
							CreateFiler( status );
							break;

						case BrowseStatus.BrowserTypes.Library:
							CreateLibrary( status );
							break;
					}
				}
			}

			// This runs even when the element is not named Browse.
			tabControl.SelectedIndex = Utility.ParseIntAttribute( element, "ActiveBrowserIndex", 0 );
		}

		public void FocusActiveList()
		{
			IBrowser browser = GetActiveList();

			if (browser != null)
			{
				browser.SetFocus();
			}
		}

		public void Open()
		{
			IBrowser browser = GetActiveList();

			if (browser != null)
			{
				browser.Open();
			}
		}

		public void Open(string exeName)
		{
			IBrowser browser = GetActiveList();

			if (browser != null)
			{
				browser.Open(exeName);
			}
		}

		public void ShowInExplorer()
		{
			IBrowser browser = GetActiveList();

			if (browser != null)
			{
				browser.ShowInExplorer();
			}
		}

		/// <summary>
		/// Asks for a file name in a modal dialog and creates the file through the active list. A
		/// name with no extension gets .txt, so "notes" becomes "notes.txt" while "notes.md" is
		/// kept.
		/// </summary>
		public void CreateFile()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				InputWindow win = new InputWindow();
				win.SetWindow( App.Current.MainWindow, "New Text File", "Input Filename.", "New Document.txt", true );
				bool? result = win.ShowDialog();
				if( result == true )
				{
					string fileName = win.inputTextBox.Text;
					if( System.IO.Path.GetExtension( fileName ) == string.Empty )
					{
						fileName = System.IO.Path.ChangeExtension( fileName, ".txt" );
					}
					browser.CreateFile( fileName );
				}
			}
		}

		public void CreateDirectory()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				InputWindow win = new InputWindow();
				win.SetWindow( App.Current.MainWindow, "New Folder", "Input Folder Name.", "New Folder", false );
				bool? result = win.ShowDialog();
				if( result == true )
				{
					string fileName = win.inputTextBox.Text;
					browser.CreateDirectory( fileName );
				}
			}
		}

		/// <summary>
		/// Only a single selected item can be renamed. The dialog starts with its current file
		/// name, and the last argument is true for a file and false for a directory, matching
		/// CreateFile and CreateDirectory.
		/// </summary>
		public void Rename()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				if( browser.GetSelectedFiles().Count == 1 )
				{
					InputWindow win = new InputWindow();
					win.SetWindow( App.Current.MainWindow, "Rename", "Input New Name.", System.IO.Path.GetFileName( browser.GetSelectedFile() ), !Directory.Exists( browser.GetSelectedFile() ) );
					bool? result = win.ShowDialog();
					if( result == true )
					{
						string fileName = win.inputTextBox.Text;
						browser.Rename( fileName );
					}
				}
			}
		}

		/// <summary>
		/// Opens the multi rename window on the active file list; a library list is not renamed.
		/// </summary>
		public void MultiRename()
		{
			FileListView list = GetActiveList() as FileListView;

			if( list != null )
			{
				new MultiRenameWindow().ShowDialog( App.Current.MainWindow, list );
				list.Focus();
			}
		}

		public void ShowProperty()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.ShowProperty();
			}
		}

		public void CopyToClipboard()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.CopyToClipboard();
			}
		}

		public void CopyPathToClipboard()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.CopyPathToClipboard();
			}
		}

		public void PasteFromClipboard()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.PasteFromClipboard();
			}
		}

		public void MoveFromClipboard()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.MoveFromClipboard();
			}
		}

		public void Delete()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.Delete();
			}
		}

		public void SelectAll()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.SelectAll();
			}
		}

		/// <summary>
		/// Selects the items whose extension is in BassEngine's audio extension list.
		/// </summary>
		public void SelectSoundFiles()
		{
			IBrowser browser = GetActiveList();

			if (browser != null)
			{
				browser.SelectExtention(WpfLibrary.Components.BassEngine.AudioExtention);
			}
		}

		public void InvertSelection()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.InvertSelection();
			}
		}

		public void Browse( string filename )
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( MultiColumnControl ) )
				{
					((MultiColumnControl)tabControl.SelectedContent).Browse( filename );
				}
				else if( tabControl.SelectedContent.GetType() == typeof( FilerControl ) )
				{
					((FilerControl)tabControl.SelectedContent).Browse( filename );
				}
				else if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).Browse( filename );
				}
			}
		}

		/// <summary>
		/// SelectedIndex is -1 when nothing is selected, and then nothing is closed.
		/// </summary>
		public void CloseBrowser()
		{
			if( tabControl.SelectedIndex != -1 )
			{
				CloseTabItem( (TabItem)tabControl.Items[tabControl.SelectedIndex] );
			}
		}

		/// <summary>
		/// Unhooks and frees the browser, removes the tab, and creates a browser of the last
		/// created kind if only the dummy tab is left, so one browser stays open. The Count &gt; 1
		/// check does nothing when the dummy tab is the only item.
		/// </summary>
		private void CloseTabItem( TabItem tabItem )
		{
			if( tabItem != null && tabItem.Content != null  && tabControl.Items.Count > 1 )
			{
				if( tabItem.Content.GetType() == typeof( MultiColumnControl ) )
				{
					MultiColumnControl multiColumn = (MultiColumnControl)tabItem.Content;
					
					if( multiColumn != null )
					{
						RemoveMultiColumnEvent( multiColumn );
						multiColumn.Free();
					}
				}
				else if( tabItem.Content.GetType() == typeof( FilerControl ) )
				{
					FilerControl filer = (FilerControl)tabItem.Content;

					if( filer != null )
					{
						RemoveFilerEvent( filer );
						filer.Free();
					}
				}
				else if( tabItem.Content.GetType() == typeof( LibraryControl ) )
				{
					LibraryControl library = (LibraryControl)tabItem.Content;
					if (library != null)
					{
						RemoveLibraryEvent( library );
						library.Free();
					}
				}

				tabControl.Items.Remove( tabItem );

				if( tabControl.Items.Count == 1 )
				{
					CreateLatestTypeBrowser();
				}

				// Resizes the dummy tab at once so that it fills the space left by the removed
				// header.
				AdjustDummyTab();
			}
		}

		/// <summary>
		/// The foreach covers every item, including the dummy tab, whose content is skipped by the
		/// null check or the type tests.
		/// </summary>
		public void SetShowHidden( bool visible )
		{
			Config.IsShowHidden = visible;

			foreach( TabItem item in tabControl.Items )
			{
				if( item.Content != null )
				{
					if( item.Content.GetType() == typeof( MultiColumnControl ) )
					{
						((MultiColumnControl)item.Content).IsShowHidden = visible;
					}
					else if( item.Content.GetType() == typeof( FilerControl ) )
					{
						((FilerControl)item.Content).IsShowHidden = visible;
					}
					else if( item.Content.GetType() == typeof( LibraryControl ) )
					{
						((LibraryControl)item.Content).IsShowHidden = visible;
					}
				}
			}
		}

		/// <summary>
		/// Library tabs are left unchanged by this flag.
		/// </summary>
		public void SetShowOnlySoundFiles( bool visible )
		{
			Config.IsShowOnlySoundFiles = visible;

			foreach( TabItem item in tabControl.Items )
			{
				if( item.Content != null )
				{
					if( item.Content.GetType() == typeof( MultiColumnControl ) )
					{
						((MultiColumnControl)item.Content).IsShowOnlySoundFiles = visible;
					}
					else if( item.Content.GetType() == typeof( FilerControl ) )
					{
						((FilerControl)item.Content).IsShowOnlySoundFiles = visible;
					}
				}
			}
		}

		public void SetMask()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( MultiColumnControl ) )
				{
					((MultiColumnControl)tabControl.SelectedContent).SetMask();
				}
				else if( tabControl.SelectedContent.GetType() == typeof( FilerControl ) )
				{
					((FilerControl)tabControl.SelectedContent).SetMask();
				}
			}
		}

		public void Refresh()
		{
			IBrowser browser = GetActiveList();

			if( browser != null )
			{
				browser.Update();
			}
		}

		public void AddGroup()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).AddGroup();
				}
			}
		}
		public void RemoveGroup()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).RemoveGroup();
				}
			}
		}
		public void ChangeGroupName()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).ChangeGroupName();
				}
			}
		}
		public void UncheckAllGroup()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).UncheckAllGroup();
				}
			}
		}
		public void EditLibraryProperty()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).EditLibraryProperty();
				}
			}
		}
		public void SetLibraryGroup( string groupName )
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).SetLibraryGroup( groupName );
				}
			}
		}
		public void SetLibraryNewGroup()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).SetLibraryNewGroup();
				}
			}
		}
		public void UpdateLibrary()
		{
			if( tabControl.SelectedContent != null )
			{
				if( tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
				{
					((LibraryControl)tabControl.SelectedContent).UpdateLibrary();
				}
			}
		}
		/// <summary>
		/// With a library tab selected, the library handles the replacement itself. Otherwise a
		/// dialog is shown here, and the replacement runs over the libraries only when the dialog
		/// is accepted, the new path is not empty, it differs from the old one ignoring case, and
		/// ApplyAllLibrary is set.
		/// </summary>
		public void ReplaceLibraryPath()
		{
			if( tabControl.SelectedContent != null && tabControl.SelectedContent.GetType() == typeof( LibraryControl ) )
			{
				((LibraryControl)tabControl.SelectedContent).ReplaceLibraryPath();
			}
			else
			{
				LibraryPathReplaceWindow win = new LibraryPathReplaceWindow();
				bool? result = win.ShowDialog( App.Current.MainWindow );
				if( result == true )
				{
					if( win.NewPath != string.Empty )
					{
						if( string.Compare( win.OldPath, win.NewPath, true ) != 0 )
						{
							if( win.ApplyAllLibrary )
							{
								SoundBrowser.ViewModels.LibraryViewModel.ReplaceLibraryPath( null, win.OldPath, win.NewPath );
							}
						}
					}
				}
			}
		}
		#endregion // public method

		#region local method

		/// <summary>
		/// 이벤트 형식을 가지고 있는 IBrowser Control을 반환
		/// </summary>
		private IBrowser GetActiveList()
		{
			// The match is on the exact type, so a subclass of one of the three browsers gives
			// null.
			if( tabControl.SelectedContent != null )
			{
				if (tabControl.SelectedContent.GetType() == typeof(MultiColumnControl))
				{
					return ((MultiColumnControl)tabControl.SelectedContent).ActiveList;
				}
				else if (tabControl.SelectedContent.GetType() == typeof(FilerControl))
				{
					return ((FilerControl)tabControl.SelectedContent).ActiveList;
				}
				else if (tabControl.SelectedContent.GetType() == typeof(LibraryControl))
				{
					return ((LibraryControl)tabControl.SelectedContent).ActiveList;
				}
			}

			return null;
		}

		/// <summary>
		/// 각 Browser Control에서 호출되는 이벤트를 Mainwindow로 중계하는 핸들러
		/// </summary>
		void browser_SelectStatusChanged( object sender, System.Collections.IList items )
		{
			if( SelectStatusChanged != null )
			{
				SelectStatusChanged( sender, items );
			}
		}

		/// <summary>
		/// 각 Browser Control에서 호출되는 이벤트를 Mainwindow로 중계하는 핸들러
		/// </summary>
		void browser_FileDoubleClicked( object sender, string filename )
		{
			if( FileDoubleClicked != null )
			{
				FileDoubleClicked( sender, filename );
			}
		}

		/// <summary>
		/// Retitles the sender's header with its new root. It then collapses the dummy tab and
		/// restarts the timer, so after several quick root changes the dummy tab is resized once,
		/// 100 ms after the last one, when the new title width is known.
		/// </summary>
		void browser_RootChanged(object sender, string path)
		{
			dummyTabItem.Width = 0;

			if (sender.GetType() == typeof(MultiColumnControl))
			{
				MultiColumnControl multiColumn = sender as MultiColumnControl;

				if (multiColumn != null)
				{
					TabItemHeader header = multiColumn.Tag as TabItemHeader;

					if (header != null)
					{
						header.SetHeader(multiColumn.ActiveRootIcon, multiColumn.ActiveRootDisplayName);
					}
				}
			}
			else if (sender.GetType() == typeof(FilerControl))
			{
				FilerControl filer = sender as FilerControl;

				if (filer != null)
				{
					TabItemHeader header = filer.Tag as TabItemHeader;

					if (header != null)
					{
						header.SetHeader(filer.ActiveRootIcon, filer.ActiveRootDisplayName);
					}
				}
			}

			_sizeChangedTimer.Stop();
			_sizeChangedTimer.Start();
		}

		/// <summary>
		/// Title rules: a search result shows [Library] Search : "word", a named root shows
		/// [Library] followed by its name, and an empty name shows [All Library].
		/// </summary>
		void library_RootChanged(object sender, string path)
		{
			dummyTabItem.Width = 0;

			LibraryControl library = sender as LibraryControl;

			if (library != null)
			{
				TabItemHeader header = library.Tag as TabItemHeader;

				if (header != null)
				{
					if (library.IsSearchResult)
					{
						header.SetHeader(library.ActiveRootIcon, "[Library] Search : \"" + library.SearchWord + "\"");
					}
					else if (library.ActiveRootDisplayName != string.Empty)
					{
						header.SetHeader(library.ActiveRootIcon, "[Library] " + library.ActiveRootDisplayName);
					}
					else
					{
						header.SetHeader(library.ActiveRootIcon, "[All Library]");
					}
				}
			}

			_sizeChangedTimer.Stop();
			_sizeChangedTimer.Start();
		}

		/// <summary>
		/// AdjustDummyTab does nothing until this flag is set, because before loading the header
		/// widths it measures are not laid out yet.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			_isLoaded = true;

			AdjustDummyTab();
		}

		/// <summary>
		/// 각 탭의 닫기버튼 눌렀을때 이벤트 핸들러
		/// </summary>
		void header_CloseButtonClicked( object sender, EventArgs e )
		{
			TabItemHeader header = sender as TabItemHeader;
			if( header != null )
			{
				// The header sits inside its TabItem in the visual tree, so the tab is found by
				// walking up from the header.
				TabItem item = Utility.GetParentDependencyObject( header, typeof( TabItem ) ) as TabItem;
				if( item != null )
				{
					CloseTabItem( item );
				}
			}
		}

		/// <summary>
		/// Focuses the tab's active list for multi-column and filer tabs, but not for library tabs.
		/// It records the press position in TabItem.Tag as the start of a possible drag.
		/// </summary>
		private void header_PreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			TabItem item = Utility.GetParentDependencyObject( (DockPanel)sender, typeof( TabItem ) ) as TabItem;

			if( item != null )
			{
				if( item.Content.GetType() == typeof( MultiColumnControl ) && ((MultiColumnControl)item.Content).ActiveList != null )
				{
					((MultiColumnControl)item.Content).ActiveList.Focus();
				}
				else if( item.Content.GetType() == typeof( FilerControl ) && ((FilerControl)item.Content).ActiveList != null )
				{
					((FilerControl)item.Content).ActiveList.Focus();
				}

				item.Tag = e.GetPosition( this );
			}
		}

		/// <summary>
		/// Clearing Tag on release means that a later mouse move without a press cannot start a
		/// drag.
		/// </summary>
		private void header_PreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
		{
			TabItem item = Utility.GetParentDependencyObject( (DockPanel)sender, typeof( TabItem ) ) as TabItem;

			if( item != null )
			{
				item.Tag = null;
			}
		}

		/// <summary>
		/// Starts a drag once the pointer has moved at least 8 units on either axis from the
		/// recorded press. For example, a press at (100,10) and a move to (106,17) does nothing,
		/// while a move to (108,10) starts the drag. DoDragDrop blocks until the drop ends, so drop
		/// is enabled on the tab control only for that span and the state is cleared right after.
		/// </summary>
		private void header_MouseMove( object sender, MouseEventArgs e )
		{
			TabItem item = Utility.GetParentDependencyObject( (DockPanel)sender, typeof( TabItem ) ) as TabItem;

			if( _draggingTabItem == null && item != null && item.Tag != null )
			{
				Point startContentDragPosition = (Point)item.Tag;

				if( Math.Abs( startContentDragPosition.X - e.GetPosition( this ).X ) >= 8
				||  Math.Abs( startContentDragPosition.Y - e.GetPosition( this ).Y ) >= 8 )
				{
					_draggingTabItem = item;
					tabControl.AllowDrop = true;
					DragDrop.DoDragDrop( item, _draggingTabItem, DragDropEffects.Move );
					_draggingTabItem = null;
					tabControl.AllowDrop = false;
					item.Tag = null;
				}
			}
		}

		/// <summary>
		/// Moves the dragged tab to the position of the tab it is dropped on. With [A, B, C,
		/// dummy], dropping A on C gives num 2; removing A leaves [B, C, dummy], and inserting at 2
		/// gives [B, C, A, dummy]. Dropping C on A gives [C, A, B, dummy].
		/// </summary>
		private void header_Drop( object sender, DragEventArgs e )
		{
			if( _draggingTabItem == null )
			{
				return;
			}

			TabItem item = Utility.GetParentDependencyObject( (DockPanel)sender, typeof( TabItem ) ) as TabItem;

			if( item != null )
			{
				int num = tabControl.Items.IndexOf( item );

				tabControl.Items.Remove( _draggingTabItem );

				// Appends when the saved index lies past the last position once the dragged tab
				// has been removed.
				if( tabControl.Items.Count - 1 < num )
				{
					tabControl.Items.Add( _draggingTabItem );
				}
				else
				{
					tabControl.Items.Insert( num, _draggingTabItem );
				}

				tabControl.SelectedItem = _draggingTabItem;
				_draggingTabItem = null;
			}
		}

		/// <summary>
		/// Remembers which tab was right-clicked so that the Close and Duplicate menu items act on
		/// that tab, not on the selected one.
		/// </summary>
		private void header_PreviewMouseRightButtonUp( object sender, MouseButtonEventArgs e )
		{
			TabItem item = Utility.GetParentDependencyObject( (DockPanel)sender, typeof( TabItem ) ) as TabItem;

			if( item != null )
			{
				_tabMenu.Tag = item;
				_tabMenu.PlacementTarget = this;
				_tabMenu.IsOpen = true;
			}
		}
		private void mnClose_Click( object sender, RoutedEventArgs e )
		{
			CloseTabItem( _tabMenu.Tag as TabItem );
		}

		/// <summary>
		/// Creates a new tab of the same kind from the clicked tab's current status. The copy is
		/// inserted before the dummy tab and selected, not placed next to the original.
		/// </summary>
		private void mnDuplicate_Click( object sender, RoutedEventArgs e )
		{
			TabItem item = _tabMenu.Tag as TabItem;

			if( item != null && item.Content != null )
			{
				if( item.Content.GetType() == typeof( MultiColumnControl ) )
				{
					CreateMultiColumn( (MultiColumnControl)item.Content );
				}
				else if( item.Content.GetType() == typeof( FilerControl ) )
				{
					CreateFiler( (FilerControl)item.Content );
				}
				else if( item.Content.GetType() == typeof( LibraryControl ) )
				{
					CreateLibrary( (LibraryControl)item.Content );
				}
			}
		}

		private void mnCreateMultiColumn_Click( object sender, RoutedEventArgs e )
		{
			CreateMultiColumn();
		}
		private void mnCreateFiler_Click( object sender, RoutedEventArgs e )
		{
			CreateFiler();
		}
		private void mnCreateLibrary_Click( object sender, RoutedEventArgs e )
		{
			CreateLibrary();
		}

		private void mnTop_Click( object sender, RoutedEventArgs e )
		{
			tabControl.TabStripPlacement = Dock.Top;
		}

		private void mnBottom_Click( object sender, RoutedEventArgs e )
		{
			tabControl.TabStripPlacement = Dock.Bottom;
		}

		/// <summary>
		/// Records the size before floating so the floating window can be given the same width and
		/// height. Its top is placed at the mouse's vertical position relative to the main window.
		/// </summary>
		private void mnFloat_Click( object sender, RoutedEventArgs e )
		{
			DockableContent dockableContent = Utility.GetParentDependencyObject( this.Parent, typeof( DockableContent ) ) as DockableContent;

			if( dockableContent != null )
			{
				double width = this.ActualWidth;
				double height = this.ActualHeight;
				dockableContent.ShowAsFloatingWindow( false );

				var floatingDPane = dockableContent.Parent as FloatingDockablePane;
				if( floatingDPane != null )
				{
					floatingDPane.FloatingWindow.Top = Mouse.GetPosition( App.Current.MainWindow ).Y;
					floatingDPane.FloatingWindow.Width = width;
					floatingDPane.FloatingWindow.Height = height;
				}
			}
		}

		/// <summary>
		/// Hides the docking content that contains this control, if one is found above it.
		/// </summary>
		private void mnHide_Click( object sender, RoutedEventArgs e )
		{
			DockableContent dockableContent = Utility.GetParentDependencyObject( this.Parent, typeof( DockableContent ) ) as DockableContent;

			if( dockableContent != null )
			{
				dockableContent.Hide();
			}
		}

		/// <summary>
		/// Opens the shared menu at the file list that reported a right click with nothing
		/// selected.
		/// </summary>
		private void filer_MouseRightButtonUpWithNoSelection( object sender, MouseButtonEventArgs e )
		{
			NoSelectionMenu.PlacementTarget = sender as FileListView;
			NoSelectionMenu.IsOpen = true;
		}

		/// <summary>
		/// Sets the dummy tab's width to the strip space left by the real tabs, minus 10, taking
		/// each header's width from its nearest Grid ancestor. If the headers are wider than the
		/// control, the control width is added until the remainder is not negative; a 500-wide
		/// control with 1200 of headers goes -700, -200, 300, giving a width of 290. A remainder of
		/// 10 or less, or no measured width, leaves the width unchanged.
		/// </summary>
		private void AdjustDummyTab()
		{
			if( _isLoaded != true )
			{
				return;
			}

			double totalWidth = 0;

			for (int i = 0; i < tabControl.Items.Count - 1; i++ )
			{
				TabItemHeader header = ((TabItem)tabControl.Items[i]).Header as TabItemHeader;
				
				if( header != null )
				{
					Grid grid = (Grid)Utility.GetParentDependencyObject( header, typeof( Grid ) );
					if( grid != null )
					{
						totalWidth += grid.ActualWidth;
					}
				}
			}

			if( totalWidth != 0 )
			{
				double restWidth = this.ActualWidth - totalWidth;
				while( restWidth < 0 )
				{
					restWidth += this.ActualWidth;
				}

				if( restWidth > 10 )
				{
					dummyTabItem.Width = restWidth - 10;
				}
			}
		}

		private void header_Shown( object sender, EventArgs e )
		{
			AdjustDummyTab();
		}

		private bool _isLoaded = false;

		/// <summary>
		/// A double-click on the dummy tab, found by hit testing and walking up to the TabItem,
		/// opens a browser of the last created kind.
		/// </summary>
		private void UserControl_PreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			HitTestResult hit = VisualTreeHelper.HitTest( this, e.GetPosition( this ) );

			if( hit != null )
			{
				TabItem tabItem = Utility.GetParentDependencyObject( hit.VisualHit, typeof( TabItem ) ) as TabItem;

				if( tabItem == dummyTabItem && e.ClickCount == 2 )
				{
					CreateLatestTypeBrowser();
				}
			}
		}

		/// <summary>
		/// A right click on the dummy tab opens the control menu for creating browsers, moving the
		/// tab strip, floating and hiding.
		/// </summary>
		private void UserControl_PreviewMouseRightButtonUp( object sender, MouseButtonEventArgs e )
		{
			HitTestResult hit = VisualTreeHelper.HitTest( this, e.GetPosition( this ) );

			if( hit != null )
			{
				TabItem tabItem = Utility.GetParentDependencyObject( hit.VisualHit, typeof( TabItem ) ) as TabItem;

				if( tabItem == dummyTabItem )
				{
					_controlMenu.IsOpen = true;
				}
			}
		}

		/// <summary>
		/// A tab dropped on the dummy tab moves to the last real position. After the removal, Count
		/// - 1 is the dummy tab's index, so inserting there puts the tab just before it.
		/// </summary>
		private void UserControl_Drop( object sender, DragEventArgs e )
		{
			if( _draggingTabItem == null )
			{
				return;
			}

			HitTestResult hit = VisualTreeHelper.HitTest( this, e.GetPosition( this ) );

			if( hit != null )
			{
				TabItem tabItem = Utility.GetParentDependencyObject( hit.VisualHit, typeof( TabItem ) ) as TabItem;

				if( tabItem == dummyTabItem )
				{
					tabControl.Items.Remove( _draggingTabItem );
					tabControl.Items.Insert( tabControl.Items.Count - 1, _draggingTabItem );
					tabControl.SelectedItem = _draggingTabItem;
					_draggingTabItem = null;
				}

			}
		}

		/// <summary>
		/// Stops after the first tick, so each restart of the timer gives a single resize.
		/// </summary>
		private void _sizeChangedTimer_Tick( object sender, EventArgs e )
		{
			AdjustDummyTab();
			_sizeChangedTimer.Stop();
		}

		/// <summary>
		/// When the control shrinks, the dummy tab is collapsed at once so it cannot keep its
		/// older, wider width, and it is resized after the debounce. When the control grows, it is
		/// resized immediately.
		/// </summary>
		private void UserControl_SizeChanged( object sender, SizeChangedEventArgs e )
		{
			if( _isLoaded == true )
			{
				if( e.NewSize.Width < e.PreviousSize.Width )
				{
					dummyTabItem.Width = 0;

					_sizeChangedTimer.Stop();
					_sizeChangedTimer.Start();
				}
				else
				{
					AdjustDummyTab();
				}
			}
		}

		/// <summary>
		/// Opens LibraryMenu at the mouse pointer, targeted at the library that raised the event.
		/// </summary>
		private void library_MouseRightButtonUpWithNoSelection( object sender, MouseButtonEventArgs e )
		{
			LibraryMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
			LibraryMenu.PlacementTarget = sender as LibraryControl;
			LibraryMenu.IsOpen = true;
		}
		#endregion // local method
	}
}
