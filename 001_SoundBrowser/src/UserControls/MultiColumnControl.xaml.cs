/*
 * Lays out a row of FileListView columns in a grid, linked left to right through ParentList and
 * ChildList, and keeps a path bar in step with them. The lists' double-click, selection and
 * right-click events are re-raised from this control. The last list entered becomes the active
 * one, and tab order is rotated to start there. Browse and SetStatus split a path into ancestor
 * folders and fill the columns from the left, while GetBrowseStatus records the roots and active
 * index to feed back into SetStatus.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using WpfLibrary;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;


namespace SoundBrowser.UserControls
{
	public partial class MultiColumnControl : System.Windows.Controls.UserControl
	{
		public delegate void RootChangedhandler( object sender, string path );
		public event RootChangedhandler RootChanged;
		public event FileListView.FileDoubleClickedHandler FileDoubleClicked;
		public event CustomListView.ListViewItemsHandler SelectStatusChanged;
		public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

		/// <summary>
		/// Static, so it is shared by every instance. The constructor reads it to size a new
		/// control, and IncreaseList and DecreaseList write it back, so a control created later
		/// starts with the last count chosen.
		/// </summary>
		public static class Config
		{
			public static int ColumnCount = 3;
		}

		/// <summary>
		/// Points at the list that last raised Enter, or the one CreateList or SetStatus picked;
		/// Free sets it to null.
		/// </summary>
		FileListView _activeList = null;
		public FileListView ActiveList { get { return _activeList; } }
		public bool HasFocus { get { return _activeList == null ? false : _activeList.HasFocus; } }

		public string ActiveRootDisplayName
		{
			get
			{
				if( _activeList == null ) return String.Empty;
				return Shell.GetDisplayName( _activeList.Root );
			}
		}

		public BitmapSource ActiveRootIcon
		{
			get
			{
				if( _activeList == null ) return null;
				return Shell.GetIcon( _activeList.Root );
			}
		}

		public String FocusedFile
		{
			get
			{
				if( _activeList != null )
					return _activeList.GetFocusedFile();
				else
					return String.Empty;
			}
		}

		public String SelectedFile
		{
			get
			{
				if( _activeList != null && _activeList.SelectedItem != null )
					return _activeList.SelectedModel.Filename;
				else
					return String.Empty;
			}
		}

		public bool IsShowHidden
		{
			// Hidden files count as shown when the lists ignore only System. The first list is
			// read for all of them because the setter writes the same value to each.
			get { return _fileLists[0].IgnoreAttributes == FileAttributes.System; }
			set
			{
				// The change test compares against the path bar's flag, not the lists, so the path
				// bar decides whether anything is rewritten.
				if( pathBar.IsShowHidden != value )
				{
					if( value )
					{
						foreach( FileListView list in _fileLists )
							list.IgnoreAttributes = FileAttributes.System;
					}
					else
					{
						foreach( FileListView list in _fileLists )
							list.IgnoreAttributes = FileAttributes.Hidden | FileAttributes.System;
					}
					pathBar.IsShowHidden = value;
				}
			}
		}

		public bool IsShowOnlySoundFiles
		{
			// An empty extension list means no filtering, so any non-empty list reads as
			// sound-only.
			get { return ( _fileLists[0].ValidExtentions.Count == 0 ) ? false : true; }
			set
			{
				if( ( ( _fileLists[0].ValidExtentions.Count == 0 ) ? false : true ) != value )
				{
					if( value )
					{
						foreach( FileListView list in _fileLists )
							list.ValidExtentions = BassEngine.AudioExtention;
					}
					else
					{
						// A new empty list for each column is what the getter reads as filtering
						// switched off.
						foreach( FileListView list in _fileLists )
							list.ValidExtentions = new List<String>();
					}
				}
			}
		}

		ContextMenu _filerMenu = new ContextMenu();
		List<FileListView> _fileLists = new List<FileListView>();

		public MultiColumnControl()
		{
			this.InitializeComponent();

			CreateList( Config.ColumnCount );

			this.addColumnButton.Template = ViewTemplate.FlatButtonTemplate;
			this.deleteColumnButton.Template = ViewTemplate.FlatButtonTemplate;
		}

		/// <summary>
		/// Unhooks and frees every list, then drops the active list and menu references and
		/// releases the path bar.
		/// </summary>
		public void Free()
		{
			FreeLists();
			_activeList = null;
			_filerMenu = null;
			pathBar.Free();
		}

		/// <summary>
		/// Only unsubscribes and frees the lists; they stay in _fileLists and in the grid, so a
		/// caller that rebuilds must remove them afterwards, as CreateList does.
		/// </summary>
		void FreeLists()
		{
			foreach( FileListView list in _fileLists )
			{
				list.FileDoubleClicked -= list_FileDoubleClicked;
				list.SelectStatusChanged -= list_SelectStatusChanged;
				list.RootChanged -= list_RootChanged;
				list.Enter -= list_Enter;
				list.MouseRightButtonUpWithNoSelection -= list_MouseRightButtonUpWithNoSelection;
				list.PreviewKeyDown -= list_PreviewKeyDown;

				list.Free();
			}
		}

		/// <summary>
		/// Replaces all columns with count fresh, linked lists and makes the first one active; a
		/// count below one returns at once and keeps the current lists.
		/// </summary>
		void CreateList( int count )
		{
			if( count < 1 ) return;

			multiColumnGrid.ColumnDefinitions.Clear();

			for( int i = 0; i < count; i++ )
			{
				multiColumnGrid.ColumnDefinitions.Add( new ColumnDefinition() );
			}

			// The old lists are unhooked before they leave the grid so their events no longer
			// reach this control's handlers.
			FreeLists();
			foreach( FileListView old in _fileLists )
				multiColumnGrid.Children.Remove( old );
			_fileLists.Clear();

			for( int num = 0; num < count; num++ )
			{
				FileListView list = new FileListView( true );
				list.FileDoubleClicked += list_FileDoubleClicked;
				list.SelectStatusChanged += list_SelectStatusChanged;
				list.RootChanged += list_RootChanged;
				list.Enter += list_Enter;
				list.MouseRightButtonUpWithNoSelection += list_MouseRightButtonUpWithNoSelection;
				list.PreviewKeyDown += list_PreviewKeyDown;

				Grid.SetColumn( list, num );
				this.multiColumnGrid.Children.Add( list );
				this._fileLists.Add( list );
			}

			// With count 3, list 0 gets ChildList 1, list 1 gets ParentList 0 and ChildList 2, and
			// list 2 gets ParentList 1; the two ends keep null.
			for( int i = 0; i < count; i++ )
			{
				if( i != 0 )
					_fileLists[i].ParentList = _fileLists[i - 1];
				if( i != count - 1 )
					_fileLists[i].ChildList = _fileLists[i + 1];
			}

			_activeList = _fileLists[0];
			// The first column starts at the root of the drive holding the system folder, for
			// example C:\ when that folder is C:\Windows\System32.
			_activeList.Root = Path.GetPathRoot( System.Environment.GetFolderPath( System.Environment.SpecialFolder.System ) );
		}

		/// <summary>
		/// Rebuilds one column per stored path. Each list gets its root, and the list before it
		/// selects that folder. Paths must hold at least one entry, and ActiveListIndex must be a
		/// valid column index.
		/// </summary>
		public void SetStatus( BrowserControl.BrowseStatus status )
		{
			CreateList( status.Paths.Count );

			_fileLists[0].Root = status.Paths[0];
			for( int i = 0; i < status.Paths.Count - 1; i++ )
			{
				_fileLists[i].SetSelectFile( status.Paths[i + 1] );
				_fileLists[i + 1].Root = status.Paths[i + 1];
			}

			// Tab order starts at the active list and wraps around: with 4 lists and
			// ActiveListIndex 2, lists 2, 3, 0 and 1 get tab indices 0, 1, 2 and 3.
			int tabIndex = 0;
			for( int i = status.ActiveListIndex; i < _fileLists.Count; i++ )
			{
				_fileLists[i].TabIndex = tabIndex;
				tabIndex++;
			}
			for( int i = 0; i < status.ActiveListIndex; i++ )
			{
				_fileLists[i].TabIndex = tabIndex;
				tabIndex++;
			}
			_activeList = _fileLists[status.ActiveListIndex];
		}

		/// <summary>
		/// Roots are saved in column order together with the active position, so passing the result
		/// to SetStatus rebuilds the same columns.
		/// </summary>
		public BrowserControl.BrowseStatus GetBrowseStatus()
		{
			BrowserControl.BrowseStatus status = new BrowserControl.BrowseStatus();
			status.BrowserType = BrowserControl.BrowseStatus.BrowserTypes.MultiColumn;
			status.ActiveListIndex = _fileLists.IndexOf( _activeList );
			foreach( FileListView list in _fileLists )
			{
				status.Paths.Add( list.Root );
			}
			return status;
		}

		/// <summary>
		/// Adds one column at the right, up to ten in all, linked as the child of the former last
		/// list.
		/// </summary>
		public void IncreaseList()
		{
			if( _fileLists.Count >= 10 ) return;

			multiColumnGrid.ColumnDefinitions.Add( new ColumnDefinition() );

			FileListView list = new FileListView( true );
			list.FileDoubleClicked += list_FileDoubleClicked;
			list.SelectStatusChanged += list_SelectStatusChanged;
			list.RootChanged += list_RootChanged;
			list.Enter += list_Enter;
			list.MouseRightButtonUpWithNoSelection += list_MouseRightButtonUpWithNoSelection;
			list.PreviewKeyDown += list_PreviewKeyDown;

			Grid.SetColumn( list, multiColumnGrid.ColumnDefinitions.Count - 1 );
			this.multiColumnGrid.Children.Add( list );
			this._fileLists.Add( list );

			// The new list was already appended, so Count - 1 is it and Count - 2 is the previous
			// last column.
			this._fileLists[this._fileLists.Count - 1].ParentList = this._fileLists[this._fileLists.Count - 2];
			this._fileLists[this._fileLists.Count - 2].ChildList = this._fileLists[this._fileLists.Count - 1];

			MultiColumnControl.Config.ColumnCount = _fileLists.Count;
		}

		/// <summary>
		/// Removes the rightmost column but never goes below three. If the removed list was active,
		/// the list to its left takes over.
		/// </summary>
		public void DecreaseList()
		{
			if( _fileLists.Count <= 3 ) return;

			_fileLists[_fileLists.Count - 1].ParentList = null;
			_fileLists[_fileLists.Count - 2].ChildList = null;

			if( _activeList == _fileLists[_fileLists.Count - 1] )
				_activeList = _fileLists[_fileLists.Count - 2];
			multiColumnGrid.Children.Remove( _fileLists[_fileLists.Count - 1] );
			_fileLists.RemoveAt( _fileLists.Count - 1 );

			multiColumnGrid.ColumnDefinitions.RemoveAt( multiColumnGrid.ColumnDefinitions.Count - 1 );

			MultiColumnControl.Config.ColumnCount = _fileLists.Count;
		}

		/// <summary>
		/// Anchors the menu below the focused item, otherwise below the selected item's container,
		/// otherwise at a point relative to the active list.
		/// </summary>
		public void ShowContextMenu( ContextMenu menu )
		{
			if( _activeList.FocusedItem != null )
			{
				menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				menu.PlacementTarget = _activeList.FocusedItem;
				menu.IsOpen = true;

				return;
			}
			else if( _activeList.SelectedItem != null )
			{
				// ContainerFromItem returns the ListBoxItem that displays the selected data item,
				// giving the menu a visual element to attach to.
				ListBoxItem item = ( ListBoxItem )( _activeList.ItemContainerGenerator.ContainerFromItem( _activeList.SelectedItem ) );

				menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				menu.PlacementTarget = item;
				menu.IsOpen = true;

				return;
			}
			else
			{
				menu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
				menu.PlacementTarget = _activeList;
				menu.IsOpen = true;

				return;
			}
		}

		/// <summary>
		/// Asks for a mask prefilled with the first list's mask. On OK the same text goes to every
		/// list, and the path bar takes the first list's value.
		/// </summary>
		public void SetMask()
		{
			InputWindow win = new InputWindow();
			win.SetWindow( Application.Current.MainWindow, "Mask", "Input Mask.", _fileLists[0].Mask, false );
			if( win.ShowDialog() == true )
			{
				foreach( FileListView list in _fileLists )
					list.Mask = win.inputTextBox.Text;
				pathBar.Mask = _fileLists[0].Mask;
			}
		}

		/// <summary>
		/// Spreads filename across the columns. Each ancestor folder becomes a column root, each
		/// column selects the next folder, and the last used column selects the file itself. Paths
		/// that do not exist are ignored.
		/// </summary>
		public void Browse( string filename )
		{
			if( !( File.Exists( filename ) || Directory.Exists( filename ) ) ) return;

			// A drive root has no directory name, so it only goes into the first column, which
			// selects its first entry if nothing is selected yet.
			if( Path.GetDirectoryName( filename ) == null && Directory.Exists( filename ) )
			{
				_fileLists[0].Root = filename;
				_fileLists[0].Focus();
				if( _fileLists[0].SelectedItem == null )
					_fileLists[0].SelectFirst();

				return;
			}

			// For C:\Music\Live\a.wav the loop yields C:\Music\Live, then C:\Music, then C:\, each
			// inserted at the front in lower case, giving c:\, c:\music, c:\music\live.
			List<string> pathList = new List<string>();
			string path = filename;
			while( true )
			{
				if( Path.GetDirectoryName( path ) == null )
					break;

				path = Path.GetDirectoryName( path );
				pathList.Insert( 0, path.ToLower() );
			}

			if( pathList.Count == 0 )
				return;

			// Keeps at most one folder fewer than there are columns, dropping the outermost ones.
			// With 3 columns the example keeps c:\music and c:\music\live.
			while( pathList.Count > _fileLists.Count - 1 )
				pathList.RemoveAt( 0 );


			// Continuing the example, column 0 shows c:\music and selects c:\music\live, and
			// column 1 shows c:\music\live and then selects a.wav.
			_fileLists[0].Root = pathList[0];
			for( int i = 0; i < pathList.Count - 1; i++ )
			{
				_fileLists[i].SetSelectFile( pathList[i + 1] );
				_fileLists[i + 1].Root = pathList[i + 1];
			}

			_fileLists[pathList.Count - 1].SetSelectFile( filename );
			_fileLists[pathList.Count - 1].Focus();
			// For a folder, focus moves one column further, to index pathList.Count, which exists
			// because of the trimming above.
			if( Directory.Exists( filename ) )
				_fileLists[pathList.Count].Focus();
		}

		/// <summary>
		/// These handlers re-raise the list events with the originating list as sender, so
		/// subscribers can tell which column fired.
		/// </summary>
		void list_SelectStatusChanged( object sender, IList items )
		{
			if( SelectStatusChanged != null )
				SelectStatusChanged( sender, items );
		}

		void list_FileDoubleClicked( object sender, string filename )
		{
			if( FileDoubleClicked != null )
				FileDoubleClicked( sender, filename );
		}

		/// <summary>
		/// Makes the entered list active, rotates tab order to start from it as SetStatus does, and
		/// reports its root through RootChanged.
		/// </summary>
		void list_Enter( object sender, EventArgs e )
		{
			_activeList = sender as FileListView;

			int tabIndex = 0;
			int listIndex = _fileLists.IndexOf( _activeList ); 
			if( listIndex != -1 )
			{
				for( int i = listIndex; i < _fileLists.Count; i++ )
				{
					_fileLists[i].TabIndex = tabIndex;
					tabIndex++;
				}
				for( int i = 0; i < listIndex; i++ )
				{
					_fileLists[i].TabIndex = tabIndex;
					tabIndex++;
				}
			}

			if( RootChanged != null ) RootChanged( this, _activeList.Root );
		}

		/// <summary>
		/// The loop only checks that sender is one of this control's lists before the path bar
		/// takes the new root.
		/// </summary>
		void list_RootChanged( object sender, string root )
		{
			for( int i = _fileLists.Count - 1; i >= 0; i-- )
			{
				if( sender == _fileLists[i] )
				{
					pathBar.CurrentPath = root;

					break;
				}
			}
		}

		/// <summary>
		/// Paths typed or picked in the path bar go through Browse, so ones that do not exist are
		/// ignored.
		/// </summary>
		private void pathBar_PathChanged( object sender, string path )
		{
			Browse( path );
		}

		/// <summary>
		/// Works like SetMask, then puts focus back on the first list.
		/// </summary>
		private void pathBar_MaskButtonClicked( object sender, EventArgs e )
		{
			InputWindow win = new InputWindow();
			win.SetWindow( Application.Current.MainWindow, "Mask", "Input Mask.", _fileLists[0].Mask, false );
			if( win.ShowDialog() == true )
			{
				foreach( FileListView list in _fileLists )
					list.Mask = win.inputTextBox.Text;
				pathBar.Mask = _fileLists[0].Mask;

				_fileLists[0].Focus();
			}
		}

		/// <summary>
		/// Unmodified D and H open the path bar's drive and history lists. Marking the key handled
		/// stops the list from processing it further.
		/// </summary>
		private void list_PreviewKeyDown( object sender, KeyEventArgs e )
		{
			if( Keyboard.Modifiers != ModifierKeys.None ) return;

			switch( e.Key )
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

		void list_MouseRightButtonUpWithNoSelection( object sender, MouseButtonEventArgs e )
		{
			if( MouseRightButtonUpWithNoSelection != null )
				MouseRightButtonUpWithNoSelection( sender, e );
		}

		private void addColumnButton_Click( object sender, RoutedEventArgs e )
		{
			IncreaseList();
		}

		private void deleteColumnButton_Click( object sender, RoutedEventArgs e )
		{
			DecreaseList();
		}
	}
}
