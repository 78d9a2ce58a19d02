/*
 * Displays library entries obtained from LibraryViewModel in a sortable, multi-column list and
 * carries out the IBrowser commands on them: open, copy, paste, delete and select. _rootModels
 * holds the entries fetched for the current directory, the whole library or a search word.
 * _filteredModels holds those of them that belong to a checked group, and the list is bound to it.
 * SetRoot, Search and ApplyGroup rebuild that pair by unbinding, refilling and rebinding, then
 * restore or reset the selection and raise ItemCountChanged; SetRoot and Search also raise
 * RootChanged. The nested LibraryListViewConfig builds the column templates and keeps their texts,
 * widths and visibility, which it saves to XML and loads back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.IO;
using WpfLibrary.Components;
using WpfLibrary.Models;
using WpfLibrary.Converters;
using WpfLibrary.CustomControls;
using SoundBrowser.Models;
using SoundBrowser.Converters;
using SoundBrowser.ViewModels;
using SizeConverter = WpfLibrary.Converters.SizeConverter;
namespace SoundBrowser.CustomControls {
	/// <summary>
	/// ライブラリデータを表示するリストビュー
	/// </summary>
	public class LibraryListView : CustomListView ,IBrowser{
	
		/// <summary>
		/// Raised from the right-button-up preview handler when it has subscribers, after the list
		/// has taken focus; the mouse arguments are passed through unchanged. The handler marks the
		/// event handled whether or not anyone listens.
		/// </summary>
		public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;
		/// <summary>
		/// Handler type for RootChanged. The string is a directory path, an empty string for the
		/// whole library, or a search word, depending on which method raises it.
		/// </summary>
		public delegate void RootChangedhandler(object sender , string path);
		/// <summary>
		/// Raised at the end of SetRoot with the new root and at the end of Search with the search
		/// word. It is also raised when the list is entered by tab, with the current root, so
		/// listeners can show what this list is displaying.
		/// </summary>
		public event RootChangedhandler RootChanged;
		/// <summary>
		/// Raised with null arguments after SetRoot, Search and ApplyGroup, and after a Delete that
		/// gets past its guards; listeners read DataCount for the new number of rows.
		/// </summary>
		public event EventHandler ItemCountChanged;
		/// <summary>
		/// Raised on a double-click with the filename of SelectedModel, the first entry of the
		/// selection, rather than the row passed to the double-click handler.
		/// </summary>
		public event WpfLibrary.CustomControls.FileListView.FileDoubleClickedHandler FileDoubleClicked;
		/// <summary>
		/// ライブラリデータリストのコレクションを取得する
		/// </summary>
		public LibraryDataModelCollection Models { get { return _filteredModels; } }
		/// <summary>
		/// ライブラリグループリストのコレクションを取得、設定する
		/// </summary>
		public LibraryGroupModelCollection Groups { 
			// Groups checked here decide which entries of _rootModels reach the list; only
			// IsChecked and GroupID are read from them.
			get { return _groups;
			}
			// Assigning a collection does not refilter the list. The new check states take effect
			// at the next SetRoot, Search or ApplyGroup.
			set { _groups = value; }
		}
		/// <summary>
		/// ライブラリリストのソートキーを取得、設定する
		/// </summary>
		public LibraryDataModelCollection.LibrarySortKey SortKey {
			get { return _sortKey; }
			set {
				// Assigning the current key does nothing. A new key resorts the rows in place: the
				// selection is saved, the list is unbound so that it reads the sorted order when
				// rebound, and the selection is put back. Only _filteredModels is sorted here;
				// _rootModels picks up the new key at the next Search or directory SetRoot, both
				// of which sort it by _sortKey.
				if ( _sortKey != value ) {
					BackupSelectedItems();
					_sortKey = value;
					ItemsSource = null;
					_filteredModels.Sort( _sortKey );
					ItemsSource = _filteredModels;
					RestoreSelectedItems();
				}
			}
		}
		/// <summary>
		/// Text typed for incremental search. It is built from Shift+key presses in the key-down
		/// preview handler and emptied by any key that takes the other path there.
		/// </summary>
		private string _incrementalWord = string.Empty;
		/// <summary>
		/// Unfiltered entries for the current root or search. It can be the same instance as
		/// LibraryViewModel.Library, which InitRootModels then leaves uncleared.
		/// </summary>
		LibraryDataModelCollection _rootModels = new LibraryDataModelCollection();
		/// <summary>
		/// The group-filtered subset of _rootModels that the list is bound to. While bound, its
		/// order and indices match the rows, which GetSelectedFiles and the drag handler rely on.
		/// </summary>
		LibraryDataModelCollection _filteredModels = new LibraryDataModelCollection();
		/// <summary>
		/// Group list whose checked entries filter _rootModels; Free clears it and sets it to null.
		/// </summary>
		LibraryGroupModelCollection _groups = new LibraryGroupModelCollection();
		/// <summary>
		/// Current sort key. It is Filename until a column header or the SortKey property changes
		/// it.
		/// </summary>
		LibraryDataModelCollection.LibrarySortKey _sortKey = LibraryDataModelCollection.LibrarySortKey.Filename;
		/// <summary>
		/// Directory being shown; empty when the whole library is listed. Search leaves it
		/// unchanged.
		/// </summary>
		string _root = string.Empty;
		string _searchWord = string.Empty;
		/// <summary>
		/// True only after Search with a non-empty word; SetRoot sets it back to false.
		/// </summary>
		private bool _isSearchResult = false;
		/// <summary>
		/// First entry of SelectedItems, or null with nothing selected. The entry is taken from
		/// SelectedItems as stored, without the row-order sort that GetSelectedFiles applies.
		/// </summary>
		public LibraryDataModel SelectedModel {
			get {
				if ( SelectedItems.Count != 0 ) {
					return SelectedItems[0] as LibraryDataModel;
				}
				return null;
			}
		}
		public string Root { get { return _root; } }
		public bool IsSearchResult { get { return _isSearchResult; } }
		public string SearchWord { get { return _searchWord; } }
		/// <summary>
		/// Number of rows after group filtering, the count listeners read after ItemCountChanged.
		/// </summary>
		public int DataCount { get { return _filteredModels.Count; } }
		/// <summary>
		/// Filename of SelectedModel, or an empty string when nothing is selected.
		/// </summary>
		public string GetSelectedFile() {
			if ( SelectedModel != null ) {
				return SelectedModel.Filename;
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns the selected filenames in row order. Each selected item is turned into its row
		/// index with Items.IndexOf, the indices are sorted, and the names are read from
		/// _filteredModels at those indices. For example, rows picked in the order 5, 2, 9 give
		/// indices [2, 5, 9] and their three filenames in that order. The lookup assumes Items and
		/// _filteredModels hold the same entries in the same order, which is the case while the
		/// list is bound to _filteredModels.
		/// </summary>
		public List<string> GetSelectedFiles() {
			var selectedIndices = new List<int>();
			foreach ( var item in SelectedItems ) {
				selectedIndices.Add( Items.IndexOf( item ) );
			}
			// This sort is what turns the stored selection order into display order.
			selectedIndices.Sort();
			var filenames = new List<string>();
			foreach ( var index in selectedIndices ) {
				filenames.Add( _filteredModels[index].Filename );
			}
			return filenames;
		}
		/// <summary>
		/// The focused row is checked before the selection. A focused row whose content is not a
		/// LibraryDataModel gives an empty string without falling back to the selection. The
		/// selection is used only when no row has focus.
		/// </summary>
		public string GetFocusedFile() {
			if ( FocusedItem != null ) {
				var model = FocusedItem.Content as LibraryDataModel;
				if ( model != null ) {
					return model.Filename;
				}
				return string.Empty;
			} else if ( SelectedModel != null ) {
				return SelectedModel.Filename;
			}
			return string.Empty;
		}
		/// <summary>
		/// IBrowser member that reports the base list's HasFocus.
		/// </summary>
		public bool GetHasFocus() {
			return HasFocus;
		}
		public void SetFocus() {
			Focus();
		}
		/// <summary>
		/// Column definitions come from LibraryListViewConfig. The first access runs its static
		/// constructor, which builds them. Every handler added here is removed again in Free.
		/// </summary>
		public LibraryListView() : base() {
			ColumnDatas = LibraryListViewConfig.ColumnDatas;
			ColumnHeaderClicked += new ColumnDataHandler( LibraryListView_ColumnHeaderClicked );
			ListViewItemDragStarting += new ListViewItemsHandler( LibraryListView_ListViewItemDragStarting );
			PreviewKeyDown += new KeyEventHandler( LibraryListView_PreviewKeyDown );
			PreviewMouseRightButtonUp += new MouseButtonEventHandler( LibraryListView_PreviewMouseRightButtonUp );
			ListViewItemDoubleClicked += new ListViewItemHandler( LibraryListView_ListViewItemDoubleClicked );
			Enter += new EventHandler( LibraryListView_Enter );
			DragEnter += new DragEventHandler( LibraryListView_DragEnter );
			Drop += new DragEventHandler( LibraryListView_Drop );
			// Lets files dragged in from outside reach the Drop handler, which adds them to the
			// library.
			AllowDrop = true;
			// The list starts unbound and empty; SetRoot or Search supplies the first data.
			ItemsSource = null;
			// LibraryUpdated is static, so its delegate keeps this control reachable until Free
			// removes the handler. Delete also detaches it for the length of its own rebuild.
			LibraryViewModel.LibraryUpdated += new SoundBrowser.ViewModels.LibraryViewModel.LibraryUpdatedHandler( LibraryViewModel_LibraryUpdated );
		}
		/// <summary>
		/// True only while a DoDragDrop started by this list is running. DragEnter and Drop read it
		/// to turn away the list's own items when they are dropped back on it.
		/// </summary>
		private bool _dragging = false;
		/// <summary>
		/// Viewを開放する
		/// </summary>
		public void Free() {
			InitRootModels();
			InitFilteredModels();
			_groups.Clear();
			_groups = null;

			ColumnHeaderClicked -= new ColumnDataHandler( LibraryListView_ColumnHeaderClicked );
			ListViewItemDragStarting -= new ListViewItemsHandler( LibraryListView_ListViewItemDragStarting );
			PreviewKeyDown -= new KeyEventHandler( LibraryListView_PreviewKeyDown );
			PreviewMouseRightButtonUp -= new MouseButtonEventHandler( LibraryListView_PreviewMouseRightButtonUp );
			ListViewItemDoubleClicked -= new ListViewItemHandler( LibraryListView_ListViewItemDoubleClicked );
			Enter -= new EventHandler( LibraryListView_Enter );
			DragEnter -= new DragEventHandler( LibraryListView_DragEnter );
			Drop -= new DragEventHandler( LibraryListView_Drop );
			AllowDrop = true;
			ItemsSource = null;
			LibraryViewModel.LibraryUpdated -= new SoundBrowser.ViewModels.LibraryViewModel.LibraryUpdatedHandler( LibraryViewModel_LibraryUpdated );
			FreeCustomListView();
		}
		/// <summary>
		/// Drops the current root collection before a new one is assigned. It is cleared first
		/// unless it is the shared LibraryViewModel.Library, whose contents belong to the view
		/// model. SetRoot and Search assign a new collection straight after; Free leaves the field
		/// null.
		/// </summary>
		private void InitRootModels() {
			if ( _rootModels != LibraryViewModel.Library ) {
				_rootModels.Clear();
			}
			_rootModels = null;
		}
		/// <summary>
		/// Empties the old filtered collection and starts a new, empty one. SetRoot, Search and
		/// ApplyGroup unbind ItemsSource first, so the list is not showing the collection while it
		/// is cleared and refilled.
		/// </summary>
		private void InitFilteredModels() {
			_filteredModels.Clear();
			_filteredModels = null;
			_filteredModels = new LibraryDataModelCollection();
		}
		#region public functions
		/// <summary>
		/// ファイルを開く
		/// </summary>
		public void Open() {
			// Hands each selected entry to Utility.FileOpen, one call per file, in the order
			// SelectedItems holds them. An empty selection makes no call.
			foreach ( LibraryDataModel model in SelectedItems ) {
				var m = model as LibraryDataModel;
				Utility.FileOpen( m.Filename );
			}
		}
		public void Open( string exeName ) {
			// An empty program name falls back to Open(). Otherwise all the selected filenames go
			// to Utility.FileOpen in a single call together with exeName, and an empty selection
			// makes no call.
			if ( exeName == string.Empty ) {
				Open();
				return;
			}
			var selectedPathes = new List<string>();
			foreach ( LibraryDataModel model in SelectedItems ) {
				selectedPathes.Add( model.Filename );
			}
			if ( selectedPathes.Count != 0 ) {
				Utility.FileOpen( selectedPathes , exeName );
			}
		}
		/// <summary>
		/// エクスプローラで表示する
		/// </summary>
		public void ShowInExplorer() {
			// One Utility.ShowInExplorer call per selected entry, so selecting several files
			// triggers that many calls.
			foreach ( LibraryDataModel model in SelectedItems ) {
				Utility.ShowInExplorer( model.Filename );
			}
		}
		public void CreateFile( string newName ) {

		}
		public void CreateDirectory( string newName ) {

		}
		public void Rename( string newName ) {

		}
		/// <summary>
		/// プロパティダイアログを表示する
		/// </summary>
		public void ShowProperty() {
			// Gathers the selected filenames and shows one property window for all of them through
			// Shell.ShowPropertyWindow; with nothing selected no window is shown. The loop reads
			// the selection as FileDataModel items.
			var filesPath = new List<string>();
			foreach ( FileDataModel item in SelectedItems ) {
				filesPath.Add( item.Filename );
			}
			if ( filesPath.Count != 0 ) {
				Shell.ShowPropertyWindow( filesPath );
			}
		}
		/// <summary>
		/// クリップボードにファイルデータコピーを行う
		/// </summary>
		public void CopyToClipboard() {
			// Puts the selected paths on the clipboard in the FileDrop format, in row order from
			// GetSelectedFiles, so they can be pasted as files elsewhere. An empty selection
			// leaves the clipboard untouched.
			var selectedPathes = GetSelectedFiles();
			if ( selectedPathes.Count != 0 ) {
				var data = new DataObject( DataFormats.FileDrop , selectedPathes.ToArray() );
				Clipboard.SetDataObject( data );
			}
		}
		/// <summary>
		/// クリップボードにパスのデータコピーを行う
		/// </summary>
		public void CopyPathToClipboard() {
			// Puts the selected paths on the clipboard as text, one per line, with a line break
			// after each one including the last. Two selected files give the first path, a break,
			// the second path, and a break. An empty selection leaves the clipboard untouched.
			var selectedPathes = GetSelectedFiles();
			if ( selectedPathes.Count != 0 ) {
				var sb = new StringBuilder();
				for ( int i = 0; i < selectedPathes.Count; i++ ) {
					sb.AppendLine( selectedPathes[i] );
				}
				Clipboard.SetText( sb.ToString() );
			}
		}
		/// <summary>
		/// クリップボードよりファイルデータの貼り付けを行う
		/// </summary>
		public void PasteFromClipboard() {
			// Reads FileDrop paths from the clipboard and adds them to the library; without
			// FileDrop data nothing is added. The list itself is not refilled here.
			var data = Clipboard.GetDataObject();
			var filesPath = (string[])data.GetData( DataFormats.FileDrop );
			if ( filesPath != null ) {
				LibraryViewModel.AddLibrary( filesPath );
			}
		}
		/// <summary>
		/// クリップボードよりファイルの移動を行う
		/// </summary>
		public void MoveFromClipboard() {
		}
		/// <summary>
		/// ファイルを削除する
		/// </summary>
		public void Delete() {
			// Nothing happens when nothing is selected. Nothing also happens when every selected
			// entry is locked or still updating, because the check below needs at least one entry
			// with Lock and IsUpdating both false.
			if ( SelectedItems.Count == 0 ) return;
			//削除出来るデータが所属していなければ、なにもしない
			if ( SelectedItems.Cast<LibraryDataModel>().Where(
				x=> x.Lock == false  &&
					x.IsUpdating == false
					).Any() == false ) {
				return;
			}
			// If RemoveLibrary raises LibraryUpdated, the detached handler keeps that notification
			// from calling SetRoot and rebuilding the list while this method is still editing it.
			LibraryViewModel.LibraryUpdated -= new SoundBrowser.ViewModels.LibraryViewModel.LibraryUpdatedHandler( LibraryViewModel_LibraryUpdated );
			// The whole selection, locked and updating entries included, is handed to
			// LibraryViewModel; which entries it actually removes is decided there.
			LibraryViewModel.RemoveLibrary( SelectedItems );
			//選択アイテムのインデックスを取得
			int selectedIndex = SelectedIndex;
			if ( FocusedItem != null ) {
				selectedIndex = _filteredModels.IndexOf( (LibraryDataModel)FocusedItem.Content );
			}
			//選択Viewモデルのインスタンスリスト作成
			List<LibraryDataModel> list = new List<LibraryDataModel>();
			foreach ( var item in SelectedItems ) {
				LibraryDataModel model = item as LibraryDataModel;
				if ( model != null ) {
					list.Add( model );
				}
			}
			ItemsSource = null;
			//選択ViewModelがロックされているかを判断し、削除するかを判定し削除
			foreach ( LibraryDataModel model in list ) {
				if ( model.Lock == false ) {
					_filteredModels.Remove( model );
				}
			}
			list.Clear();
			list = null;
			ItemsSource = _filteredModels;
			// The old selection is cleared and one row is selected by the saved index. If that
			// leaves a selected item it goes through SetSelectItem; if the list is now empty, the
			// list itself takes focus.
			SelectedItems.Clear();
			SelectedIndex = selectedIndex;
			if ( SelectedItem != null ) {
				this.SetSelectItem( SelectedItem );
			} else if ( _filteredModels.Count == 0 ) {
				this.Focus();
			}
			// The handler is reattached only after the view has been rebuilt. The early returns come
			// before it is detached, so they leave the subscription as it was.
			LibraryViewModel.LibraryUpdated += new SoundBrowser.ViewModels.LibraryViewModel.LibraryUpdatedHandler( LibraryViewModel_LibraryUpdated );
			// Listeners are told the row count may have changed only after the handler is back in
			// place.
			if ( ItemCountChanged != null ) ItemCountChanged( this , null );
		}
		/// <summary>
		/// 選択状態の反転を行う
		/// </summary>
		public void InvertSelection() {
			// Selects exactly the rows that are not selected now. With rows A, B, C, D and B
			// selected, A, C and D are passed to SetSelectItems. SelectedItems.Contains runs once
			// per row.
			var items = Items.Cast<LibraryDataModel>().Where( x =>  !SelectedItems.Contains( x ) );
			var l = new List<object>();
			foreach ( var item in items ) {
				l.Add( item );
			}
			SetSelectItems( l , null );
		}
		/// <summary>
		/// すべてのファイルを選択状態にする
		/// </summary>
		/// <param name="extentions">拡張子</param>
		public void SelectExtention(List<string> extentions) {
			SelectAll();
		}
		/// <summary>
		/// 指定したファイルを選択状態にする
		/// </summary>
		/// <param name="filename">ファイル名</param>
		public void SetSelectFile(string filename) {
			// Selects the first entry whose full path equals filename, ignoring case. Later
			// duplicates are skipped, and with no match the selection stays as it was.
			foreach ( var item in _filteredModels.AsEnumerable() ) {
				var model = item as LibraryDataModel;
				if ( string.Compare(model.Filename , filename , true) == 0) {
					SetSelectItem(model);
					break;
				}
			}
		}
		public void Update() {
		}
		/// <summary>
		/// Rootをキーワードで検索する
		/// </summary>
		/// <param name="searchWord">検索キーワード</param>
		public void Search(string searchWord) {
			_isSearchResult = (searchWord != string.Empty);
			_searchWord = searchWord;
			InitRootModels();
			_rootModels = LibraryViewModel.GetDatas(searchWord);
			_rootModels.Sort(_sortKey);
			ItemsSource = null;
			InitFilteredModels();
			// This group filter is the same rule as in SetRoot and ApplyGroup, and the copies must
			// be kept in step. An entry passes if any of its group IDs is checked, and the break
			// adds it once even when it is in several checked groups. With groups 2 and 5 checked,
			// an entry in {5, 7} passes on 5 and an entry in {1} is left out. With no group
			// checked, every entry passes.
			var groups = _groups.Where(x=>x.IsChecked);
			if ( groups.Any() ) {
				var l = new List<int>();
				foreach ( var g in groups ) {
					l.Add( g.GroupID );
				}
				foreach ( var item in _rootModels ) {
					foreach ( var i in l ) {
						if ( item.Groups.Contains(i) ) {
							_filteredModels.Add( item );
							break;
						}
					}
				}
			} else {
				foreach ( var item in _rootModels ) {
					_filteredModels.Add( item );
				}
			}
			ItemsSource = _filteredModels;
			// SelectFirst is skipped for an empty result, which leaves nothing selected.
			if ( _filteredModels.Count != 0 ) {
				SelectFirst();
			}
			// RootChanged carries the search word here, not a directory.
			if ( RootChanged != null ) RootChanged( this , searchWord );
			if ( ItemCountChanged != null ) ItemCountChanged( this , null );
		}
		/// <summary>
		/// Viewのrootを変更する
		/// </summary>
		/// <param name="root"></param>
		public void SetRoot( string root ) {
			_isSearchResult = false;
			// The selection is saved before unbinding, which would otherwise empty it.
			BackupSelectedItems();
			ItemsSource = null;
			InitFilteredModels();
			//設定アイテムからマッチするアイテムを絞って、表示
			if ( Directory.Exists( root ) ) {
				_root = root;
				InitRootModels();
				// The directory's entries come from LibraryViewModel and are sorted by the current
				// key before filtering, so the filtered rows keep that order.
				_rootModels = LibraryViewModel.GetDatasFromDirectory( _root );
				_rootModels.Sort( _sortKey );
				// Same group filter as in Search; see the worked example there.
				var groups = _groups.Where(x=>x.IsChecked);
				if ( groups.Any() ) {
					var l = new List<int>();
					foreach ( var g in groups ) {
						l.Add( g.GroupID );
					}
					foreach ( var item in _rootModels ) {
						foreach ( var i in l ) {
							if ( item.Groups.Contains(i) ) {
								_filteredModels.Add( item );
								break;
							}
						}
					}
				} else {
					foreach ( var item in _rootModels ) {
						_filteredModels.Add( item );
					}
				}
			} else {
				//設定アイテムからマッチするアイテムを絞って、表示
				_root = string.Empty;
				InitRootModels();
				// The whole-library entries from GetDatas() are filtered in the order that call
				// returns them.
				_rootModels = LibraryViewModel.GetDatas();
				var groups = _groups.Where( x => x.IsChecked );
				if ( groups.Any() ) {
					var l = new List<int>();
					foreach ( var g in groups ) {
						l.Add( g.GroupID );
					}
					foreach ( var item in _rootModels ) {
						foreach ( var i in l ) {
							if ( item.Groups.Contains( i ) ) {
								_filteredModels.Add( item );
								break;
							}
						}
					}
				} else {
					foreach ( var item in _rootModels ) {
						_filteredModels.Add( item );
					}
				}
			}
			ItemsSource = _filteredModels;
			//選択アイテムの復元と選択表示
			RestoreSelectedItems();
			if ( SelectedItem == null ) {
				ScrollToTop();
			}
			// RootChanged passes _root, which is empty when the requested path was not an existing
			// directory.
			if ( RootChanged != null ) RootChanged( this , _root );
			if ( ItemCountChanged != null ) ItemCountChanged( this , null );
		}
		/// <summary>
		/// 現在のルートのグループ検索を設定する
		/// </summary>
		public void ApplyGroup() {
			BackupSelectedItems();
			ItemsSource = null;
			InitFilteredModels();
			var groups = _groups.Where(x=>x.IsChecked);
			if ( groups.Any() ) {
				var l = new List<int>();
				foreach ( var g in groups ) {
					l.Add( g.GroupID );
				}
				// Same group filter as in Search.
				foreach ( var item in _rootModels ) {
					foreach ( var i in l ) {
						if ( item.Groups.Contains( i ) ) {
							_filteredModels.Add( item );
							break;
						}
					}
				}
			} else {
				foreach ( var item in _rootModels ) {
					_filteredModels.Add( item );
				}
			}
			ItemsSource = _filteredModels;
			RestoreSelectedItems();
			if ( SelectedItem == null ) {
				SelectFirst();
			}
			if ( ItemCountChanged != null ) ItemCountChanged( this , null );
		}
		#endregion public functions
		#region LibraryViewModel_LibraryUpdated
		/// <summary>
		/// 指定ディレクトリになんらかの変化があった時の処理
		/// 参照しているライブラリが更新されていれば、再表示する
		/// </summary>
		/// <param name="updatedDirectories">変化したディレクトリ</param>
		private void LibraryViewModel_LibraryUpdated( List<string> updatedDirectories ) {
			if ( _root != string.Empty ) {
				foreach ( var item in updatedDirectories ) {
					if ( item.Contains( _root.ToLower() ) ) {
						SetRoot( _root );
						break;
					}
				}
			} else {
				SetRoot( _root );
			}
		}
		#endregion LibraryViewModel_LibraryUpdated
		#region LibraryListView Events
		#region LibraryListView_ListViewItemDoubleClicked
		/// <summary>
		/// 選択されているファイルのダブルクリックを通知する
		/// </summary>
		/// <param name="item"></param>
		private void LibraryListView_ListViewItemDoubleClicked( object sender , ListViewItem item , MouseButtonEventArgs e ) {
			if ( FileDoubleClicked != null ) FileDoubleClicked( this , SelectedModel.Filename );
		}
		#endregion LibraryListView_ListViewItemDoubleClicked
		#region LibraryListView_Enter
		/// <summary>
		/// タブ移動でフォーカスを取得した時発生するイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryListView_Enter( object sender , EventArgs e ) {
			if ( RootChanged != null ) RootChanged( this , _root );
		}
		#endregion LibraryListView_Enter
		#region LibraryListView_DragEnter
		/// <summary>
		/// 別ViewからドロップされてきたFileData
		/// とエクスプローラからドラッグアンドドロップされてきたファイルを追加する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryListView_DragEnter( object sender , DragEventArgs e ) {
			//ドラッグされてきたデータがこのViewの場合は受け付けない
			if ( _dragging == true ) {
				e.Effects = DragDropEffects.None;
				return;
			}
			if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				e.Effects = DragDropEffects.Copy;
			} else {
				e.Effects = DragDropEffects.None;
			}
		}
		#endregion LibraryListView_DragEnter
		#region LibraryListView_Drop
		/// <summary>
		/// ドロップされたファイルをライブラリに追加する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryListView_Drop( object sender , DragEventArgs e ) {
			// Refuses the list's own drag, as DragEnter does, and adds dropped paths to the
			// library. The rows are not refilled here.
			if ( _dragging == true ) return;
			if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = (string[])e.Data.GetData( DataFormats.FileDrop );
				LibraryViewModel.AddLibrary( files );
			}
		}
		#endregion LibraryListView_Drop
		#region LibraryListView_PreviewMouseRightButtonUp
		/// <summary>
		/// マウスの右ボタンが押された時、でマウスダウンした位置にポップアップメニューを表示する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryListView_PreviewMouseRightButtonUp( object sender , MouseButtonEventArgs e ) {
			// Focus is taken before the event is raised. The event is marked handled whether or
			// not anyone subscribed, so right-button-up goes no further through the list.
			if ( MouseRightButtonUpWithNoSelection != null ) {
				Focus();
				MouseRightButtonUpWithNoSelection( this , e );
			}
			e.Handled = true;
		}
		#endregion LibraryListView_PreviewMouseRightButtonUp
		#region LibraryListView_PreviewKeyDown
		/// <summary>
		/// インクリメンタル検索用キーワードを作成して、
		/// 選択アイテムを移動する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryListView_PreviewKeyDown( object sender , KeyEventArgs e ) {
			// Incremental search needs Shift held alone plus a key other than Shift, Page Up, Page
			// Down, Home, End or the up and down arrows. Keyboard.Modifiers must equal Shift
			// exactly, so Ctrl+Shift combinations take the other branch, which resets the search
			// text and checks for X and Backspace.
			if ( Keyboard.Modifiers == ModifierKeys.Shift &&
				 e.Key != Key.LeftShift && e.Key != Key.RightShift &&
				 e.Key != Key.Prior && e.Key != Key.Next &&
				 e.Key != Key.Home && e.Key != Key.End &&
				 e.Key != Key.Up && e.Key != Key.Down
				) {
				//前回入力した文字と異なる文字の場合は追加し、それ以外は入力し直す
				if ( _incrementalWord != string.Empty &&
					 _incrementalWord[_incrementalWord.Length - 1].ToString() != e.Key.ToString() ) {
					_incrementalWord += e.Key.ToString();
				} else {
					_incrementalWord = e.Key.ToString();
				}
				// The search starts at the selected row, itself included, runs to the end and then
				// wraps to the rows before it. With ten rows and row 7 selected, rows 7 to 9 are
				// tried, then 0 to 6. Matching is a case-insensitive substring test on the file
				// name without its directory, and the first match is selected.
				int index = SelectedIndex;
				if ( index < 0 ) index = 0;
				bool found = false;
				for ( int i = index ; i < _filteredModels.Count ; i++ ) {
					if ( _filteredModels[i].FilenameWithoutDirectory.ToLower().Contains( _incrementalWord.ToLower() ) ) {
						SetSelectItem( _filteredModels[i] );
						found = true;
						break;
					}
				}
				// The wrap-around pass runs only when the first pass found nothing.
				for ( int i = 0 ; !found && i < index ; i++ ) {
					if ( _filteredModels[i].FilenameWithoutDirectory.ToLower().Contains( _incrementalWord.ToLower() ) ) {
						SetSelectItem( _filteredModels[i] );
						break;
					}
				}
				// The key is handled even without a match, so it does not go on to the base list.
				e.Handled = true;
			} else {
				_incrementalWord = string.Empty;
				switch ( e.Key ) {
				// X lands here with no modifier, or with any modifier set other than Shift alone,
				// and marks items through the base list's SetMultiSelectItem.
				case Key.X:
					SetMultiSelectItem();
					e.Handled = true;
					break;
				// Backspace moves the root to the parent directory, or to the whole library when
				// there is none. Path.GetDirectoryName of 'D:\Sounds\Kicks' is 'D:\Sounds'. For
				// the drive root 'D:\' it returns null, Directory.Exists(null) is false, and
				// SetRoot gets the empty string. With the whole library already shown nothing
				// changes, but the key is still handled.
				case Key.Back:	//親ディレクトリに移動
					if ( _root != string.Empty ) {
						if ( Directory.Exists( Path.GetDirectoryName( _root ) ) ) {
							SetRoot( Path.GetDirectoryName( _root ) );
						} else {
							SetRoot( string.Empty );
						}
					}
					e.Handled = true;
					break;
				}
			}
		}
		#endregion LibraryListView_PreviewKeyDown
		#region LibraryListView_ColumnHeaderClicked
		/// <summary>
		/// ヘッダーを押された時のイベント
		/// ファイルをソートし直す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="data"></param>
		/// <param name="ascending"></param>
		private void LibraryListView_ColumnHeaderClicked( object sender , ColumnData data , bool ascending ) {
			if ( data.HeaderText == LibraryListViewConfig.TitleHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Title;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.TitleDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.TimeHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Time;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.TimeDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.ArtistHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Artist;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.ArtistDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.AlbumArtistHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.AlbumArtist;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.AlbumArtistDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.YearHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Year;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.YearDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.CommentHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Comment;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.CommentDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.GenreHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Genre;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.GenreDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.ComposerHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Composer;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.ComposerDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.TrackHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Track;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.TrackDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.DiscHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Disc;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.DiscDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.ChannelHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Channel;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.ChannelDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.BitHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Bit;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.BitDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.RateHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Rate;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.RateDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.BitrateHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Bitrate;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.BitrateDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.LoopPointHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.LoopPoint;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.LoopPointDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.NameHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Filename;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.FilenameDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.SizeHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Size;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.SizeDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.TypeHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Type;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.TypeDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.DateHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Date;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.DateDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.DirectoryHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.DirectoryName;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.DirectoryNameDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.DateAddedHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.AddedDate;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.AddedDateDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.MemoHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Memo;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.MemoDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.GroupHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Groups;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.GroupsDescending;
				}
			} else if ( data.HeaderText == LibraryListViewConfig.LockHeaderText ) {
				if ( ascending ) {
					SortKey = LibraryDataModelCollection.LibrarySortKey.Lock;
				} else {
					SortKey = LibraryDataModelCollection.LibrarySortKey.LockDescending;
				}
			}
		}
		#endregion LibraryListView_ColumnHeaderClicked
		#region LibraryListView_ListViewItemDragStarting
		/// <summary>
		/// ドラッグを開始する時のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="items">ドラッグするアイテム</param>
		private void LibraryListView_ListViewItemDragStarting( object sender , System.Collections.IList items ) {
			// Starts a drag of the given items as FileDrop paths in row order, using the same
			// index sort as GetSelectedFiles. DoDragDrop returns only when the drag ends, so
			// _dragging stays true for the whole drag and the list refuses its own items. Copy and
			// Move are both offered to the target.
			var indices = new List<int>();
			foreach(var item in items) {
				indices.Add( Items.IndexOf( item ) );
			}
			indices.Sort();
			var pathes = new List<string>();
			foreach ( var i in indices ) {
				pathes.Add( _filteredModels[i].Filename );
			}
			var data = new DataObject( DataFormats.FileDrop , pathes.ToArray() );
			_dragging = true;
			DragDrop.DoDragDrop( this , data , DragDropEffects.Copy | DragDropEffects.Move );
			_dragging = false;
		}
		#endregion LibraryListView_ListViewItemDragStarting
		#endregion LibraryListView Events
		#region IBrowser メンバ
		/// <summary>
		/// Explicit IBrowser member that forwards to the base list's SelectAll.
		/// </summary>
		void IBrowser.SelectAll() {
			SelectAll();
		}

		#endregion
		#region LibraryListViewConfig
		/// <summary>
		/// Static settings shared by every LibraryListView: the text, width and visibility of each
		/// column, their saving to and loading from XML, and the column definitions built from
		/// them. Width and visibility changes reported by ColumnDatas flow back into these fields
		/// through its two handlers.
		/// </summary>
		public static class LibraryListViewConfig {
			/// <summary>
			/// Name of the XML element that GetConfigElement writes and SetCongifElement accepts.
			/// </summary>
			public const string XELEMENT_NAME = "LibraryListView";
			/// <summary>
			/// Column definitions that the constructor assigns to each list; UpdateColumnDatas
			/// clears and refills this same collection.
			/// </summary>
			public static CustomListView.ColumnDataCollection ColumnDatas = new CustomListView.ColumnDataCollection();
			/// <summary>
			/// Header texts double as keys: the sort mapping and the width and visibility handlers
			/// identify a column by comparing against these values.
			/// </summary>
			public static string TitleHeaderText = "Title";
			public static string TimeHeaderText = "Time";
			public static string ArtistHeaderText = "Artist";
			public static string AlbumArtistHeaderText = "Album Artist";
			public static string AlbumHeaderText = "Album";
			public static string YearHeaderText = "Year";
			public static string CommentHeaderText = "Comment";
			public static string GenreHeaderText = "Genre";
			public static string ComposerHeaderText = "Composer";
			public static string TrackHeaderText = "Track";
			public static string DiscHeaderText = "Disc";
			public static string ChannelHeaderText = "Channel";
			public static string BitHeaderText = "Bit";
			public static string RateHeaderText = "Rate";
			public static string BitrateHeaderText = "Bitrate";
			public static string LoopPointHeaderText = "Loop Point";
			/// <summary>
			/// Default widths. Wave has no width field, because its column width comes from
			/// WaveDrawData.Config.Width.
			/// </summary>
			public static double TitleHeaderWidth = 120;
			public static double TimeHeaderWidth = 80;
			public static double ArtistHeaderWidth = 120;
			public static double AlbumArtistHeaderWidth = 120;
			public static double AlbumHeaderWidth = 120;
			public static double YearHeaderWidth = 120;
			public static double CommentHeaderWidth = 120;
			public static double GenreHeaderWidth = 120;
			public static double ComposerHeaderWidth = 120;
			public static double TrackHeaderWidth = 120;
			public static double DiscHeaderWidth = 120;
			public static double ChannelHeaderWidth = 120;
			public static double BitHeaderWidth = 60;
			public static double RateHeaderWidth = 60;
			public static double BitrateHeaderWidth = 120;
			public static double LoopPointHeaderWidth = 120;
			/// <summary>
			/// Default visibility. NameHeaderVisible is saved and loaded, but GetNameColumnData
			/// builds the Name column visible without reading it.
			/// </summary>
			public static bool TitleHeaderVisible = false;
			public static bool TimeHeaderVisible = true;
			public static bool ArtistHeaderVisible = false;
			public static bool AlbumArtistHeaderVisible = false;
			public static bool AlbumHeaderVisible = false;
			public static bool YearHeaderVisible = false;
			public static bool CommentHeaderVisible = false;
			public static bool GenreHeaderVisible = false;
			public static bool ComposerHeaderVisible = false;
			public static bool TrackHeaderVisible = false;
			public static bool DiscHeaderVisible = false;
			public static bool ChannelHeaderVisible = true;
			public static bool BitHeaderVisible = true;
			public static bool RateHeaderVisible = true;
			public static bool BitrateHeaderVisible = false;
			public static bool LoopPointHeaderVisible = false;
			public static string SizeHeaderText = "Size";
			public static string TypeHeaderText = "Type";
			public static string DateHeaderText = "Date Modified";
			public static double SizeHeaderWidth = 120;
			public static double TypeHeaderWidth = 120;
			public static double DateHeaderWidth = 120;
			public static bool SizeHeaderVisible = false;
			public static bool TypeHeaderVisible = false;
			public static bool DateHeaderVisible = false;
			public static string NameHeaderText = "Name";
			public static string DirectoryHeaderText = "Directory";
			public static string DateAddedHeaderText = "Date Added";
			public static string MemoHeaderText = "Memo";
			public static string GroupHeaderText = "Group";
			public static double NameHeaderWidth = 120;
			public static double DirectoryHeaderWidth = 120;
			public static double DateAddedHeaderWidth = 60;
			public static double MemoHeaderWidth = 60;
			public static double GroupHeaderWidth = 60;
			public static bool NameHeaderVisible = false;
			public static bool DirectoryHeaderVisible = false;
			public static bool DateAddedHeaderVisible = false;
			public static bool MemoHeaderVisible = false;
			public static bool GroupHeaderVisible = false;
			/// <summary>
			/// The Wave column has a text and a visibility setting only.
			/// </summary>
			public static string WaveHeaderText = "Wave";
			public static bool WaveHeaderVisible = true;
			public static string LockHeaderText = "Lock";
			public static double LockHeaderWidth = 40;
			public static bool LockHeaderVisible = false;
			/// <summary>
			/// Handlers are attached before the first build, so width and visibility changes that
			/// ColumnDatas reports later are written back to these fields.
			/// </summary>
			static LibraryListViewConfig() {
				ColumnDatas.HeaderWidthChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler( ColumnDatas_HeaderWidthChanged );
				ColumnDatas.HeadeVisibleChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler( ColumnDatas_HeadeVisibleChanged );
				UpdateColumnDatas();
			}
			/// <summary>
			/// Writes each setting as a child element named after its field, plus UseSpectralColor
			/// from WaveDrawData.Config. These names must match those read in SetCongifElement.
			/// XElement writes the bool and double values in XML form, such as 'true' and '120'.
			/// </summary>
			public static System.Xml.Linq.XElement GetConfigElement() {
				var element = new System.Xml.Linq.XElement( XELEMENT_NAME );
				element.Add( new System.Xml.Linq.XElement( "TitleHeaderText" , TitleHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "TimeHeaderText" , TimeHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "ArtistHeaderText" , ArtistHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumArtistHeaderText" , AlbumArtistHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumHeaderText" , AlbumHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "YearHeaderText" , YearHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "CommentHeaderText" , CommentHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "GenreHeaderText" , GenreHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "ComposerHeaderText" , ComposerHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "TrackHeaderText" , TrackHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "DiscHeaderText" , DiscHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "ChannelHeaderText" , ChannelHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "BitHeaderText" , BitHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "RateHeaderText" , RateHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "BitrateHeaderText" , BitrateHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "LoopPointHeaderText" , LoopPointHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "TitleHeaderWidth" , TitleHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "TimeHeaderWidth" , TimeHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "ArtistHeaderWidth" , ArtistHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumArtistHeaderWidth" , AlbumArtistHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumHeaderWidth" , AlbumHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "YearHeaderWidth" , YearHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "CommentHeaderWidth" , CommentHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "GenreHeaderWidth" , GenreHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "ComposerHeaderWidth" , ComposerHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "TrackHeaderWidth" , TrackHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "DiscHeaderWidth" , DiscHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "ChannelHeaderWidth" , ChannelHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "BitHeaderWidth" , BitHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "RateHeaderWidth" , RateHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "BitrateHeaderWidth" , BitrateHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "LoopPointHeaderWidth" , LoopPointHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "TitleHeaderVisible" , TitleHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "TimeHeaderVisible" , TimeHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "ArtistHeaderVisible" , ArtistHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumArtistHeaderVisible" , AlbumArtistHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "AlbumHeaderVisible" , AlbumHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "YearHeaderVisible" , YearHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "CommentHeaderVisible" , CommentHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "GenreHeaderVisible" , GenreHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "ComposerHeaderVisible" , ComposerHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "TrackHeaderVisible" , TrackHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "DiscHeaderVisible" , DiscHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "ChannelHeaderVisible" , ChannelHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "BitHeaderVisible" , BitHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "RateHeaderVisible" , RateHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "BitrateHeaderVisible" , BitrateHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "LoopPointHeaderVisible" , LoopPointHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "SizeHeaderText" , SizeHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "TypeHeaderText" , TypeHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "DateHeaderText" , DateHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "SizeHeaderWidth" , SizeHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "TypeHeaderWidth" , TypeHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "DateHeaderWidth" , DateHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "SizeHeaderVisible" , SizeHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "TypeHeaderVisible" , TypeHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "DateHeaderVisible" , DateHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "NameHeaderText" , NameHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "DirectoryHeaderText" , DirectoryHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "DateAddedHeaderText" , DateAddedHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "MemoHeaderText" , MemoHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "GroupHeaderText" , GroupHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "NameHeaderWidth" , NameHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "DirectoryHeaderWidth" , DirectoryHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "DateAddedHeaderWidth" , DateAddedHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "MemoHeaderWidth" , MemoHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "GroupHeaderWidth" , GroupHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "NameHeaderVisible" , NameHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "DirectoryHeaderVisible" , DirectoryHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "DateAddedHeaderVisible" , DateAddedHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "MemoHeaderVisible" , MemoHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "GroupHeaderVisible" , GroupHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "WaveHeaderText" , WaveHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "WaveHeaderVisible" , WaveHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "LockHeaderText" , LockHeaderText ) );
				element.Add( new System.Xml.Linq.XElement( "LockHeaderWidth" , LockHeaderWidth ) );
				element.Add( new System.Xml.Linq.XElement( "LockHeaderVisible" , LockHeaderVisible ) );
				element.Add( new System.Xml.Linq.XElement( "UseSpectralColor" , WaveDrawData.Config.UseSpectralColor ) );
				return element;
			}
			public static void SetCongifElement( System.Xml.Linq.XElement element ) {
				// Loads settings only from an element named XELEMENT_NAME and ignores any other
				// element. Each field is read by its name with its current value passed along.
				if ( element.Name == XELEMENT_NAME ) {
					TitleHeaderText = Utility.ParseStringElement( element , "TitleHeaderText" , TitleHeaderText );
					TimeHeaderText = Utility.ParseStringElement( element , "TimeHeaderText" , TimeHeaderText );
					ArtistHeaderText = Utility.ParseStringElement( element , "ArtistHeaderText" , ArtistHeaderText );
					AlbumArtistHeaderText = Utility.ParseStringElement( element , "AlbumArtistHeaderText" , AlbumArtistHeaderText );
					AlbumHeaderText = Utility.ParseStringElement( element , "AlbumHeaderText" , AlbumHeaderText );
					YearHeaderText = Utility.ParseStringElement( element , "YearHeaderText" , YearHeaderText );
					CommentHeaderText = Utility.ParseStringElement( element , "CommentHeaderText" , CommentHeaderText );
					GenreHeaderText = Utility.ParseStringElement( element , "GenreHeaderText" , GenreHeaderText );
					ComposerHeaderText = Utility.ParseStringElement( element , "ComposerHeaderText" , ComposerHeaderText );
					TrackHeaderText = Utility.ParseStringElement( element , "TrackHeaderText" , TrackHeaderText );
					DiscHeaderText = Utility.ParseStringElement( element , "DiscHeaderText" , DiscHeaderText );
					ChannelHeaderText = Utility.ParseStringElement( element , "ChannelHeaderText" , ChannelHeaderText );
					BitHeaderText = Utility.ParseStringElement( element , "BitHeaderText" , BitHeaderText );
					RateHeaderText = Utility.ParseStringElement( element , "RateHeaderText" , RateHeaderText );
					BitrateHeaderText = Utility.ParseStringElement( element , "BitrateHeaderText" , BitrateHeaderText );
					LoopPointHeaderText = Utility.ParseStringElement( element , "LoopPointHeaderText" , LoopPointHeaderText );
					TitleHeaderWidth = Utility.ParseDoubleElement( element , "TitleHeaderWidth" , TitleHeaderWidth );
					TimeHeaderWidth = Utility.ParseDoubleElement( element , "TimeHeaderWidth" , TimeHeaderWidth );
					ArtistHeaderWidth = Utility.ParseDoubleElement( element , "ArtistHeaderWidth" , ArtistHeaderWidth );
					AlbumArtistHeaderWidth = Utility.ParseDoubleElement( element , "AlbumArtistHeaderWidth" , AlbumArtistHeaderWidth );
					AlbumHeaderWidth = Utility.ParseDoubleElement( element , "AlbumHeaderWidth" , AlbumHeaderWidth );
					YearHeaderWidth = Utility.ParseDoubleElement( element , "YearHeaderWidth" , YearHeaderWidth );
					CommentHeaderWidth = Utility.ParseDoubleElement( element , "CommentHeaderWidth" , CommentHeaderWidth );
					GenreHeaderWidth = Utility.ParseDoubleElement( element , "GenreHeaderWidth" , GenreHeaderWidth );
					ComposerHeaderWidth = Utility.ParseDoubleElement( element , "ComposerHeaderWidth" , ComposerHeaderWidth );
					TrackHeaderWidth = Utility.ParseDoubleElement( element , "TrackHeaderWidth" , TrackHeaderWidth );
					DiscHeaderWidth = Utility.ParseDoubleElement( element , "DiscHeaderWidth" , DiscHeaderWidth );
					ChannelHeaderWidth = Utility.ParseDoubleElement( element , "ChannelHeaderWidth" , ChannelHeaderWidth );
					BitHeaderWidth = Utility.ParseDoubleElement( element , "BitHeaderWidth" , BitHeaderWidth );
					RateHeaderWidth = Utility.ParseDoubleElement( element , "RateHeaderWidth" , RateHeaderWidth );
					BitrateHeaderWidth = Utility.ParseDoubleElement( element , "BitrateHeaderWidth" , BitrateHeaderWidth );
					LoopPointHeaderWidth = Utility.ParseDoubleElement( element , "LoopPointHeaderWidth" , LoopPointHeaderWidth );
					TitleHeaderVisible = Utility.ParseBoolElement( element , "TitleHeaderVisible" , TitleHeaderVisible );
					TimeHeaderVisible = Utility.ParseBoolElement( element , "TimeHeaderVisible" , TimeHeaderVisible );
					ArtistHeaderVisible = Utility.ParseBoolElement( element , "ArtistHeaderVisible" , ArtistHeaderVisible );
					AlbumArtistHeaderVisible = Utility.ParseBoolElement( element , "AlbumArtistHeaderVisible" , AlbumArtistHeaderVisible );
					AlbumHeaderVisible = Utility.ParseBoolElement( element , "AlbumHeaderVisible" , AlbumHeaderVisible );
					YearHeaderVisible = Utility.ParseBoolElement( element , "YearHeaderVisible" , YearHeaderVisible );
					CommentHeaderVisible = Utility.ParseBoolElement( element , "CommentHeaderVisible" , CommentHeaderVisible );
					GenreHeaderVisible = Utility.ParseBoolElement( element , "GenreHeaderVisible" , GenreHeaderVisible );
					ComposerHeaderVisible = Utility.ParseBoolElement( element , "ComposerHeaderVisible" , ComposerHeaderVisible );
					TrackHeaderVisible = Utility.ParseBoolElement( element , "TrackHeaderVisible" , TrackHeaderVisible );
					DiscHeaderVisible = Utility.ParseBoolElement( element , "DiscHeaderVisible" , DiscHeaderVisible );
					ChannelHeaderVisible = Utility.ParseBoolElement( element , "ChannelHeaderVisible" , ChannelHeaderVisible );
					BitHeaderVisible = Utility.ParseBoolElement( element , "BitHeaderVisible" , BitHeaderVisible );
					RateHeaderVisible = Utility.ParseBoolElement( element , "RateHeaderVisible" , RateHeaderVisible );
					BitrateHeaderVisible = Utility.ParseBoolElement( element , "BitrateHeaderVisible" , BitrateHeaderVisible );
					LoopPointHeaderVisible = Utility.ParseBoolElement( element , "LoopPointHeaderVisible" , LoopPointHeaderVisible );

					SizeHeaderText = Utility.ParseStringElement( element , "SizeHeaderText" , SizeHeaderText );
					TypeHeaderText = Utility.ParseStringElement( element , "TypeHeaderText" , TypeHeaderText );
					DateHeaderText = Utility.ParseStringElement( element , "DateHeaderText" , DateHeaderText );
					SizeHeaderWidth = Utility.ParseDoubleElement( element , "SizeHeaderWidth" , SizeHeaderWidth );
					TypeHeaderWidth = Utility.ParseDoubleElement( element , "TypeHeaderWidth" , TypeHeaderWidth );
					DateHeaderWidth = Utility.ParseDoubleElement( element , "DateHeaderWidth" , DateHeaderWidth );
					SizeHeaderVisible = Utility.ParseBoolElement( element , "SizeHeaderVisible" , SizeHeaderVisible );
					TypeHeaderVisible = Utility.ParseBoolElement( element , "TypeHeaderVisible" , TypeHeaderVisible );
					DateHeaderVisible = Utility.ParseBoolElement( element , "DateHeaderVisible" , DateHeaderVisible );

					NameHeaderText = Utility.ParseStringElement( element , "NameHeaderText" , NameHeaderText );
					DirectoryHeaderText = Utility.ParseStringElement( element , "DirectoryHeaderText" , DirectoryHeaderText );
					DateAddedHeaderText = Utility.ParseStringElement( element , "DateAddedHeaderText" , DateAddedHeaderText );
					MemoHeaderText = Utility.ParseStringElement( element , "MemoHeaderText" , MemoHeaderText );
					GroupHeaderText = Utility.ParseStringElement( element , "GroupHeaderText" , GroupHeaderText );
					NameHeaderWidth = Utility.ParseDoubleElement( element , "NameHeaderWidth" , NameHeaderWidth );
					DirectoryHeaderWidth = Utility.ParseDoubleElement( element , "DirectoryHeaderWidth" , DirectoryHeaderWidth );
					DateAddedHeaderWidth = Utility.ParseDoubleElement( element , "DateAddedHeaderWidth" , DateAddedHeaderWidth );
					MemoHeaderWidth = Utility.ParseDoubleElement( element , "MemoHeaderWidth" , MemoHeaderWidth );
					GroupHeaderWidth = Utility.ParseDoubleElement( element , "GroupHeaderWidth" , GroupHeaderWidth );
					NameHeaderVisible = Utility.ParseBoolElement( element , "NameHeaderVisible" , NameHeaderVisible );
					DirectoryHeaderVisible = Utility.ParseBoolElement( element , "DirectoryHeaderVisible" , DirectoryHeaderVisible );
					DateAddedHeaderVisible = Utility.ParseBoolElement( element , "DateAddedHeaderVisible" , DateAddedHeaderVisible );
					MemoHeaderVisible = Utility.ParseBoolElement( element , "MemoHeaderVisible" , MemoHeaderVisible );
					GroupHeaderVisible = Utility.ParseBoolElement( element , "GroupHeaderVisible" , GroupHeaderVisible );


					WaveHeaderText = Utility.ParseStringElement( element , "WaveHeaderText" , WaveHeaderText );
					WaveHeaderVisible = Utility.ParseBoolElement( element , "WaveHeaderVisible" , WaveHeaderVisible );
					LockHeaderText = Utility.ParseStringElement( element , "LockHeaderText" , LockHeaderText );
					LockHeaderWidth = Utility.ParseDoubleElement( element , "LockHeaderWidth" , LockHeaderWidth );
					LockHeaderVisible = Utility.ParseBoolElement( element , "LockHeaderVisible" , LockHeaderVisible );
					// UseSpectralColor belongs to WaveDrawData.Config but is kept in this element.
					WaveDrawData.Config.UseSpectralColor = Utility.ParseBoolElement( element , "UseSpectralColor" , WaveDrawData.Config.UseSpectralColor );
					// The columns are rebuilt only after every field is read, so header texts,
					// widths and visibility are current when the definitions are made from them.
					UpdateColumnDatas();
				}
			}
			/// <summary>
			/// Records a column's new visibility. A null column means every column was made
			/// visible, so each flag, Name, Wave and Lock included, is set to true. Otherwise the
			/// column is found by its header text. If two texts are equal the first matching branch
			/// wins, and an unknown text changes nothing.
			/// </summary>
			private static void ColumnDatas_HeadeVisibleChanged( CustomListView sender , CustomListView.ColumnData data ) {
				if ( data == null ) {
					TitleHeaderVisible = true;
					TimeHeaderVisible = true;
					ArtistHeaderVisible = true;
					AlbumArtistHeaderVisible = true;
					AlbumHeaderVisible = true;
					YearHeaderVisible = true;
					CommentHeaderVisible = true;
					GenreHeaderVisible = true;
					ComposerHeaderVisible = true;
					TrackHeaderVisible = true;
					DiscHeaderVisible = true;
					ChannelHeaderVisible = true;
					BitHeaderVisible = true;
					RateHeaderVisible = true;
					BitrateHeaderVisible = true;
					LoopPointHeaderVisible = true;
					SizeHeaderVisible = true;
					TypeHeaderVisible = true;
					DateHeaderVisible = true;
					NameHeaderVisible = true;
					DirectoryHeaderVisible = true;
					DateAddedHeaderVisible = true;
					MemoHeaderVisible = true;
					GroupHeaderVisible = true;
					WaveHeaderVisible = true;
					LockHeaderVisible = true;
				} else {
					if ( data.HeaderText == TitleHeaderText ) {
						TitleHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == TimeHeaderText ) {
						TimeHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == ArtistHeaderText ) {
						ArtistHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == AlbumArtistHeaderText ) {
						AlbumArtistHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == AlbumHeaderText ) {
						AlbumHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == YearHeaderText ) {
						YearHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == CommentHeaderText ) {
						CommentHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == GenreHeaderText ) {
						GenreHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == ComposerHeaderText ) {
						ComposerHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == TrackHeaderText ) {
						TrackHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == DiscHeaderText ) {
						DiscHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == ChannelHeaderText ) {
						ChannelHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == BitHeaderText ) {
						BitHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == RateHeaderText ) {
						RateHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == BitrateHeaderText ) {
						BitrateHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == LoopPointHeaderText ) {
						LoopPointHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == SizeHeaderText ) {
						SizeHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == TypeHeaderText ) {
						TypeHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == DateHeaderText ) {
						DateHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == NameHeaderText ) {
						NameHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == DirectoryHeaderText ) {
						DirectoryHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == DateAddedHeaderText ) {
						DateAddedHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == MemoHeaderText ) {
						MemoHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == GroupHeaderText ) {
						GroupHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == WaveHeaderText ) {
						WaveHeaderVisible = data.IsVisible;
					} else if ( data.HeaderText == LockHeaderText ) {
						LockHeaderVisible = data.IsVisible;
					}
				}
			}
			/// <summary>
			/// Records a column's new width, found by header text as in the visibility handler.
			/// There is no Wave branch, so Wave width changes are not stored and its width is
			/// recomputed from WaveDrawData at each rebuild.
			/// </summary>
			private static void ColumnDatas_HeaderWidthChanged( CustomListView sender , CustomListView.ColumnData data ) {
				if ( data.HeaderText == TitleHeaderText ) {
					TitleHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == TimeHeaderText ) {
					TimeHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == ArtistHeaderText ) {
					ArtistHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == AlbumArtistHeaderText ) {
					AlbumArtistHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == AlbumHeaderText ) {
					AlbumHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == YearHeaderText ) {
					YearHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == CommentHeaderText ) {
					CommentHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == GenreHeaderText ) {
					GenreHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == ComposerHeaderText ) {
					ComposerHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == TrackHeaderText ) {
					TrackHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == DiscHeaderText ) {
					DiscHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == ChannelHeaderText ) {
					ChannelHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == BitHeaderText ) {
					BitHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == RateHeaderText ) {
					RateHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == BitrateHeaderText ) {
					BitrateHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == LoopPointHeaderText ) {
					LoopPointHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == SizeHeaderText ) {
					SizeHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == TypeHeaderText ) {
					TypeHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == DateHeaderText ) {
					DateHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == NameHeaderText ) {
					NameHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == DirectoryHeaderText ) {
					DirectoryHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == DateAddedHeaderText ) {
					DateAddedHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == MemoHeaderText ) {
					MemoHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == GroupHeaderText ) {
					GroupHeaderWidth = data.HeaderWidth;
				} else if ( data.HeaderText == LockHeaderText ) {
					LockHeaderWidth = data.HeaderWidth;
				}
			}
			/// <summary>
			/// Rebuilds the 26 column definitions in a fixed order, from Lock through Date Added,
			/// reading the current texts, widths and visibility. The collection is cleared first,
			/// so calling this twice does not duplicate columns.
			/// </summary>
			public static void UpdateColumnDatas() {
				ColumnDatas.Clear();
				ColumnDatas.Add( GetLockColumnData() );
				ColumnDatas.Add( GetDirectoryColumnData() );
				ColumnDatas.Add( GetNameColumnData() );
				ColumnDatas.Add( GetWaveColumnData() );
				ColumnDatas.Add( GetTitleColumnData() );
				ColumnDatas.Add( GetTimeColumnData() );
				ColumnDatas.Add( GetArtistColumnData() );
				ColumnDatas.Add( GetAlbumArtistColumnData() );
				ColumnDatas.Add( GetAlbumColumnData() );
				ColumnDatas.Add( GetYearColumnData() );
				ColumnDatas.Add( GetCommentColumnData() );
				ColumnDatas.Add( GetGenreColumnData() );
				ColumnDatas.Add( GetComposerColumnData() );
				ColumnDatas.Add( GetTrackColumnData() );
				ColumnDatas.Add( GetDiscColumnData() );
				ColumnDatas.Add( GetChannelColumnData() );
				ColumnDatas.Add( GetBitColumnData() );
				ColumnDatas.Add( GetSampleRateColumnData() );
				ColumnDatas.Add( GetBitrateColumnData() );
				ColumnDatas.Add( GetLoopPointColumnData() );
				ColumnDatas.Add( GetGroupColumnData() );
				ColumnDatas.Add( GetMemoColumnData() );
				ColumnDatas.Add( GetSizeColumnData() );
				ColumnDatas.Add( GetTypeColumnData() );
				ColumnDatas.Add( GetDateModifiedColumnData() );
				ColumnDatas.Add( GetDateAddedColumnData() );
			}
			/// <summary>
			/// Builds the Name column: a TextBlock bound to FilenameWithoutDirectory, drawn with
			/// PlayColor.TitleBrush and trimmed with an ellipsis, in a DataTemplate for
			/// LibraryDataModel. The other text columns follow this pattern with their own
			/// property, brush and alignment.
			/// </summary>
			private static CustomListView.ColumnData GetNameColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "FilenameWithoutDirectory" ) );
				nameFactory.SetValue( TextBlock.ForegroundProperty , PlayColor.TitleBrush  );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.MarginProperty , new Thickness( 2 , 0 , 0 , 0 ) );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = NameHeaderText ,
					HeaderAlignment = HorizontalAlignment.Left ,
					HeaderWidth = NameHeaderWidth ,
					EnableHidden = true ,
					IsVisible = true ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Wave column around a WavePreviewImage bound to WaveColorBuffer. Its width
			/// is the waveform width from WaveDrawData.Config plus 20, so a configured width of 100
			/// gives a column 120 wide.
			/// </summary>
			private static CustomListView.ColumnData GetWaveColumnData() {
				var waveFactory = new FrameworkElementFactory( typeof( WavePreviewImage ) );
				waveFactory.SetValue( WavePreviewImage.WaveColorBufferProperty , new Binding("WaveColorBuffer") );
				waveFactory.SetValue( WavePreviewImage.MarginProperty , new Thickness( 2 , 0 , 0 , 0 ) );
				var waveTemplate = new DataTemplate();
				waveTemplate.VisualTree = waveFactory;
				waveTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = WaveHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = WaveDrawData.Config.Width + 20 ,
					EnableHidden = true ,
					IsVisible = WaveHeaderVisible ,
					Template = waveTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Directory column: a TextBlock bound to DirectoryName inside a horizontal
			/// StackPanel.
			/// </summary>
			private static CustomListView.ColumnData GetDirectoryColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("DirectoryName"));
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));
				var stackFactory = new FrameworkElementFactory(typeof(StackPanel));
				stackFactory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
				stackFactory.AppendChild(nameFactory);
				var stackTemplate = new DataTemplate();
				stackTemplate.VisualTree = stackFactory;
				stackTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = DirectoryHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = DirectoryHeaderWidth ,
					EnableHidden = true ,
					IsVisible = DirectoryHeaderVisible ,
					Template = stackTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Time column. TimeConverter turns Duration into text, which is
			/// right-aligned, as is the header.
			/// </summary>
			private static CustomListView.ColumnData GetTimeColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				var timeBinding = new Binding("Duration");
				timeBinding.Converter = new TimeConverter();
				nameFactory.SetBinding(TextBlock.TextProperty, timeBinding );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = TimeHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = TimeHeaderWidth ,
					EnableHidden = true ,
					IsVisible = TimeHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// The Channel, Bit and Rate columns show ChannelCount, Bit and Rate as plain text,
			/// right-aligned under right-aligned headers.
			/// </summary>
			private static CustomListView.ColumnData GetChannelColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("ChannelCount") );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = ChannelHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = ChannelHeaderWidth ,
					EnableHidden = true ,
					IsVisible = ChannelHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetBitColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("Bit") );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = BitHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = BitHeaderWidth ,
					EnableHidden = true ,
					IsVisible = BitHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// The Rate column uses RateHeaderText and the Rate width and visibility fields.
			/// </summary>
			private static CustomListView.ColumnData GetSampleRateColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("Rate") );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = RateHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = RateHeaderWidth ,
					EnableHidden = true ,
					IsVisible = RateHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Group column from GroupString, left-aligned.
			/// </summary>
			private static CustomListView.ColumnData GetGroupColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("GroupString") );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Left);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = GroupHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = GroupHeaderWidth ,
					EnableHidden = true ,
					IsVisible = GroupHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Memo column from the Memo text.
			/// </summary>
			private static CustomListView.ColumnData GetMemoColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("Memo") );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( LibraryDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = MemoHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = MemoHeaderWidth ,
					EnableHidden = true ,
					IsVisible = MemoHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Size column. FileSize goes through the WpfLibrary SizeConverter, picked
			/// by the alias among the usings, and is stretched and right-aligned. This column and
			/// the Type, Date Modified and Date Added columns are templated for FileDataModel.
			/// </summary>
			private static CustomListView.ColumnData GetSizeColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				var sizeBinding = new Binding("FileSize");
				sizeBinding.Converter = new SizeConverter();
				nameFactory.SetBinding(TextBlock.TextProperty, sizeBinding);
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				nameFactory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( FileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = SizeHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = SizeHeaderWidth ,
					EnableHidden = true ,
					IsVisible = SizeHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Type column: TypeName shown as plain text.
			/// </summary>
			private static CustomListView.ColumnData GetTypeColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				nameFactory.SetBinding(TextBlock.TextProperty, new Binding("TypeName"));
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( FileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = TypeHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = TypeHeaderWidth ,
					EnableHidden = true ,
					IsVisible = TypeHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Date Modified column: FileDate formatted by DateConverter.
			/// </summary>
			private static CustomListView.ColumnData GetDateModifiedColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				var dateBinding = new Binding("FileDate");
				dateBinding.Converter = new DateConverter();
				nameFactory.SetBinding(TextBlock.TextProperty, dateBinding );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( FileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = DateHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = DateHeaderWidth ,
					EnableHidden = true ,
					IsVisible = DateHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Date Added column: AddedDate formatted by the same DateConverter.
			/// </summary>
			private static CustomListView.ColumnData GetDateAddedColumnData() {
				var nameFactory = new FrameworkElementFactory(typeof(TextBlock));
				var dateBinding = new Binding("AddedDate");
				dateBinding.Converter = new DateConverter();
				nameFactory.SetBinding(TextBlock.TextProperty, dateBinding );
				nameFactory.SetValue(TextBlock.ForegroundProperty , PlayColor.NormalBrush );
				nameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( FileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = DateAddedHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = DateAddedHeaderWidth ,
					EnableHidden = true ,
					IsVisible = DateAddedHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Title column. The Title text gets its brush from the entry's Status
			/// through SoundFileColorTitleConverter, and the template is for SoundFileDataModel.
			/// </summary>
			private static CustomListView.ColumnData GetTitleColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Title" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTitleConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.MarginProperty , new Thickness( 2 , 0 , 0 , 0 ) );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = TitleHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = TitleHeaderWidth ,
					EnableHidden = true ,
					IsVisible = TitleHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Artist column. Like the Album Artist, Album, Year, Comment, Genre,
			/// Composer, Track and Disc columns, it colors text from Status with
			/// SoundFileColorTagConverter and is templated for SoundFileDataModel.
			/// </summary>
			private static CustomListView.ColumnData GetArtistColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Artist" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = ArtistHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = ArtistHeaderWidth ,
					EnableHidden = true ,
					IsVisible = ArtistHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetAlbumArtistColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "AlbumArtist" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = AlbumArtistHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = AlbumArtistHeaderWidth,
					EnableHidden = true ,
					IsVisible = AlbumArtistHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetAlbumColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Album" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = AlbumHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = AlbumHeaderWidth ,
					EnableHidden = true ,
					IsVisible = AlbumHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Year text is right-aligned while its header stays left-aligned, as with Track and
			/// Disc.
			/// </summary>
			private static CustomListView.ColumnData GetYearColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Year" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = YearHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = YearHeaderWidth ,
					EnableHidden = true ,
					IsVisible = YearHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetCommentColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Comment" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = CommentHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = CommentHeaderWidth ,
					EnableHidden = true ,
					IsVisible = CommentHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetGenreColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Genre" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = GenreHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = GenreHeaderWidth ,
					EnableHidden = true ,
					IsVisible = GenreHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetComposerColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Composer" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = ComposerHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = ComposerHeaderWidth ,
					EnableHidden = true ,
					IsVisible = ComposerHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetTrackColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Track" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = TrackHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = TrackHeaderWidth ,
					EnableHidden = true ,
					IsVisible = TrackHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetDiscColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Disc" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorTagConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = DiscHeaderText,
					HeaderAlignment = HorizontalAlignment.Left,
					HeaderWidth = DiscHeaderWidth ,
					EnableHidden = true ,
					IsVisible = DiscHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Bitrate and Loop Point color their text through SoundFileColorNormalConverter
			/// instead of the tag converter, and right-align both text and header.
			/// </summary>
			private static CustomListView.ColumnData GetBitrateColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "Bitrate" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorNormalConverter(); 
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = BitrateHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = BitrateHeaderWidth ,
					EnableHidden = true ,
					IsVisible = BitrateHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			private static CustomListView.ColumnData GetLoopPointColumnData() {
				var nameFactory = new FrameworkElementFactory( typeof( TextBlock ) );
				nameFactory.SetBinding( TextBlock.TextProperty , new Binding( "LoopPoint" ) );
				var colorBinding = new Binding("Status");
				colorBinding.Converter = new SoundFileColorNormalConverter();
				nameFactory.SetBinding( TextBlock.ForegroundProperty , colorBinding );
				nameFactory.SetValue( TextBlock.TextTrimmingProperty , TextTrimming.WordEllipsis );
				nameFactory.SetValue( TextBlock.TextAlignmentProperty , TextAlignment.Right );
				var nameTemplate = new DataTemplate();
				nameTemplate.VisualTree = nameFactory;
				nameTemplate.DataType = typeof( SoundFileDataModel );
				var c = new CustomListView.ColumnData() {
					HeaderText = LoopPointHeaderText,
					HeaderAlignment = HorizontalAlignment.Right,
					HeaderWidth = LoopPointHeaderWidth,
					EnableHidden = true ,
					IsVisible = LoopPointHeaderVisible ,
					Template = nameTemplate ,
				};
				return c;
			}
			/// <summary>
			/// Builds the Lock column: a 16 by 16 Image whose source LibraryListViewLockConverter
			/// derives from the Lock value, under a centered header.
			/// </summary>
			private static CustomListView.ColumnData GetLockColumnData() {
				FrameworkElementFactory image = new FrameworkElementFactory( typeof( System.Windows.Controls.Image ) );
				var binding = new Binding( "Lock" );
				binding.Converter = new LibraryListViewLockConverter();
				image.SetBinding( System.Windows.Controls.Image.SourceProperty , binding );
				image.SetValue( System.Windows.Controls.Image.WidthProperty , 16.0 );
				image.SetValue( System.Windows.Controls.Image.HeightProperty , 16.0 );
				var template = new DataTemplate();
				template.VisualTree = image;
				template.DataType = typeof( SoundBrowser.Models.LibraryDataModel );
				return new CustomListView.ColumnData {
					HeaderText = LockHeaderText ,
					HeaderAlignment = HorizontalAlignment.Center ,
					HeaderWidth = LockHeaderWidth ,
					EnableHidden = true ,
					IsVisible = LockHeaderVisible ,
					Template = template ,
				};
			}
		}
		#endregion LibraryListViewConfig
	}
}
