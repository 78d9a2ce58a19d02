/*
 * Shows a list of favourite links that all instances share: file or folder links first, then an
 * optional border row, then favourite playlists. Every instance binds the same static
 * ObservableCollection, so adds, deletes and reorders made through one instance appear in all of
 * them. SetConfigElement builds the list from a "Link" XML element and GetConfigElement writes it
 * back in list order. Shell drops, tab drops and drags inside the list add or reorder entries, and
 * clicks or Enter raise FileClicked or PlaylistClicked. The cached folder menu behind
 * LinkMenuItems is rebuilt only after _requireContextMenuUpdate is set by an add, delete, file
 * rename or reorder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using SoundBrowser.ViewModels;
using SoundBrowser.UserControls;
using SoundBrowser.Converters;
using WpfLibrary.CustomControls;
using WpfLibrary.Components;
using WpfLibrary.Models;
namespace SoundBrowser.CustomControls
{
	/// <summary>
	/// リンクリストビュー
	/// </summary>
	public class LinkListView : WpfLibrary.CustomControls.CustomListView
	{

		/// <summary>
		/// Static, so it is shared by every LinkListView and read by the static helpers IsInclude,
		/// GetLinkMenuItems and LinkMenuItems. The order inside it matters: file links come before
		/// the border row, and playlist links come after it.
		/// </summary>
		private static LinkFileDataModelCollection _models = new LinkFileDataModelCollection();         // リンクファイルデータ一覧

		/// <summary>
		/// Raised with a path when a folder link is single-clicked, when a file link is
		/// double-clicked, or when Enter is pressed on a file link.
		/// </summary>
		public event FileClickedHandler FileClicked;
		/// <summary>
		/// Raised with the linked playlist on a double click, on Enter, or from Open().
		/// </summary>
		public event PlaylistClickedHandler PlaylistClicked;
		/// <summary>
		/// Raised from the preview right-button-up handler, and only when exactly one item is
		/// selected.
		/// </summary>
		public event MouseButtonEventHandler MouseRightButtonUpWithSelection;

		/// <summary>
		/// Cache that LinkMenuItems returns. It is cleared and refilled in place, so a caller that
		/// keeps the list reference sees the rebuilt contents.
		/// </summary>
		private static List<MenuItem> _linkMenuItems = new List<MenuItem>();                // リンクコンテキストメニュー一覧
		/// <summary>
		/// Starts true, so the first read of LinkMenuItems builds the cache. AddFile, Delete, a
		/// file Rename and reorder drops set it again.
		/// </summary>
		private static bool _requireContextMenuUpdate = true;                               // リンクコンテキストメニュー更新

		/// <summary>
		/// Text collected from Shift+key presses for incremental search. Any key press that is not
		/// handled as search clears it.
		/// </summary>
		private string _incrementalWord = string.Empty;                                     // インクリメンタルサーチ文字列
		private string _playlistDir = string.Empty;                                         // プレイリストディレクトリ
		/// <summary>
		/// Non-null only while DoDragDrop, started from this list, is running. The drop handlers
		/// use it to tell an internal reorder apart from an external drop.
		/// </summary>
		private LinkFileDataModel _dragItem = null;                                         // ドラッグ中アイテム
		/// <summary>
		/// The single border row placed between file links and playlist links. Contains, IndexOf
		/// and Remove calls depend on this same instance being reused.
		/// </summary>
		private LinkFileDataModel _separatorModel = new LinkFileDataModel();         // リストビュータイトル保存用

        public static LinkFileDataModelCollection Models
        {
            get { return _models; }
        }

        /// <summary>
        /// Returns the first selected item, or null when nothing is selected. The SelectionChanged
        /// handler keeps the selection to at most one item.
        /// </summary>
        public LinkFileDataModel SelectedModel
        {
            get
            {
                if (this.SelectedItems.Count == 0)
                {
                    return null;
                }

                return this.SelectedItems[0] as LinkFileDataModel;
            }
        }


        /// <summary>
        /// 選択ファイル名取得
        /// </summary>
        public string SelectedFile
        {
            // Returns an empty string rather than null when nothing is selected.
            get
            {
                if (SelectedModel != null)
                {
                    return SelectedModel.Filename;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// リンクコンテキストメニュー一覧
        /// </summary>
        public static List<MenuItem> LinkMenuItems
        {
            get
            {
                // Rebuilds only when the flag is set. Otherwise it returns the same list
                // unchanged.
                if (_requireContextMenuUpdate)
                {
                    _linkMenuItems.Clear();

                    int tagCount = 1;
                    // Goes through every model, but a menu item is made only when the model's
                    // Filename is an existing directory.
                    foreach (var model in _models)
                    {
                        if (Directory.Exists(model.Filename))          // リンク先が存在するフォルダなら追加
                        {
                            MenuItem fileItem = new MenuItem();

                            // Only the first nine folders get a numbered access key, and the count
                            // rises only for folders actually added. For example, the third
                            // existing folder named "Music" becomes "Music (_3)", where the
                            // underscore makes 3 its access key. The tenth and later folders show
                            // the bare name.
                            if (tagCount < 10)
                            {
                                fileItem.Header = model.DisplayName + " (_" + tagCount + ")";
                            }
                            else
                            {
                                fileItem.Header = model.DisplayName;
                            }
                            tagCount++;

                            Image fileIcon = new Image();
                            fileIcon.Source = model.Icon;
                            fileItem.Icon = fileIcon;

                            // The Tag holds the folder path, so a click handler can read the
                            // target straight from the menu item.
                            fileItem.Tag = model.Filename;
                            _linkMenuItems.Add(fileItem);
                        }
                    }

                    _requireContextMenuUpdate = false;
                }

                return _linkMenuItems;
            }
        }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LinkListView()
		{
			// Columns come from the static LinkConfig, so every instance uses the same
			// single-column template.
			ColumnDatas = LinkConfig.ColumnDatas;
			this.ItemsSource = _models;

			// Wires the base list's click, drag, drop and load events to the handlers below. Drops
			// from the shell reach FileListView_FileDrop, and tab or playlist drops reach
			// LinkListView_ListViewItemDrop.
			this.ListViewItemClicked += new ListViewItemHandler(LinkListView_ListViewItemClicked);
			this.ListViewItemDoubleClicked += new ListViewItemHandler(LinkListView_ListViewItemDoubleClicked);
			this.ListViewItemDragStarting += FileListView_ListViewItemDragStarting;
			this.ListViewItemDragEnter += new DragEnterHandler(FileListView_ListViewItemDragEnter);
			this.DragEnter += new DragEventHandler(FileListView_DragEnter);
			this.PreviewKeyDown += FileListView_PreviewKeyDown;
			this.PreviewMouseRightButtonUp += FileListView_PreviewMouseRightButtonUp;
			this.FileDrop += FileListView_FileDrop;
			this.SizeChanged += new SizeChangedEventHandler(LinkListView_SizeChanged);
			this.SelectionChanged += new SelectionChangedEventHandler(LinkListView_SelectionChanged);
			this.ListItemLoaded += new ListItemLoadedHandler(LinkListView_ListItemLoaded);
			this.ListViewItemDrop += new DropEventHandler(LinkListView_ListViewItemDrop);

			// Turns off horizontal scrolling. Together with SizeChanged setting the column width
			// to ActualWidth, this makes the one column fill the control's width.
			Style _lvStyle = new Style();
			_lvStyle.TargetType = typeof(WpfLibrary.CustomControls.CustomListView);
			Setter prop = new Setter();
			prop.Property = ScrollViewer.HorizontalScrollBarVisibilityProperty;
			prop.Value = ScrollBarVisibility.Disabled;
			_lvStyle.Setters.Add(prop);
			base.Style = _lvStyle;

			// Hides the column header, so only the rows are shown.
			Style _headerStyle = new Style();
			_headerStyle.TargetType = typeof(GridViewColumnHeader);
			Setter visibility = new Setter();
			visibility.Property = GridViewColumnHeader.VisibilityProperty;
			visibility.Value = Visibility.Collapsed;
			_headerStyle.Setters.Add(visibility);
			((GridView)(this.View)).ColumnHeaderContainerStyle = _headerStyle;

			// Shows Filename as a tooltip only on rows whose AllowDrop is true. ListItemLoaded
			// sets AllowDrop to false on the border row, so the border gets no tooltip.
			MultiTrigger trigger = new MultiTrigger();
			trigger.Conditions.Add(new Condition(ListViewItem.AllowDropProperty, true));
			trigger.Setters.Add(new Setter(ListViewItem.ToolTipProperty, new Binding("Filename")));
			this.ItemContainerStyle.Triggers.Add(trigger);



			// ActualWidth is still 0 here, before layout. The width is set again when the border
			// is added and on every SizeChanged.
			_separatorModel.LinkType = LinkFileDataModel.LinkTypes.Border;
			_separatorModel.HasShellInfo = true;
			_separatorModel.DisplayName = "";
			_separatorModel.Width = this.ActualWidth;

			// Subscribes to a static event, so a playlist renamed anywhere updates the matching
			// link's display name.
			PlaylistManager.PlaylistUpdated += PlaylistManager_PlaylistUpdated;
		}

		/// <summary>
		/// プレイリストアップデート時コールバック（名称更新）
		/// </summary>
		/// <param name="playlist"></param>
		private void PlaylistManager_PlaylistUpdated(PlayListView playlist)
		{
			foreach (var model in _models)
			{
				// Matches by reference to the linked playlist object, not by name.
				if (model.Playlist == playlist)
				{
					model.DisplayName = playlist.PlaylistName;
				}
			}
		}

		#region イベントハンドラ

		/// <summary>
		/// リストビューアイテムロード時コールバック（ボーダーの背景透過処理）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		void LinkListView_ListItemLoaded(object sender, ListViewItem item)
		{
			var model = item.Content as LinkFileDataModel;
			if (model != null)
			{
				// Only the border row is changed. It is tagged disabled and made a non-drop
				// target, so the drag-enter and tooltip logic skips it.
				if (model.LinkType != LinkFileDataModel.LinkTypes.Border)
				{
					return;
				}

				if (model.LinkType == LinkFileDataModel.LinkTypes.Border)
				{
					item.Tag = ListItemStatus.Disable;
					item.AllowDrop = false;
				}
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 環境設定XML読込
		/// </summary>
		/// <param name="element"></param>
		public void SetConfigElement(XElement element)
		{
			// Any element not named "Link" is ignored and leaves the list untouched.
			if (element.Name != "Link")
			{
				return;
			}

			// Descendants matches LinkData at any depth. LinkType is not set here, so it keeps its
			// default: File, the enum's first member.
			var linkDatas = element.Descendants("LinkData");
			foreach (var linkData in linkDatas)
			{
				var model = new LinkFileDataModel(Utility.ParseStringAttribute(linkData, "Filename", string.Empty));
				model.GetShellInfo();
				// The display name comes from the XML attribute, or is empty when the attribute is
				// missing.
				model.DisplayName = Utility.ParseStringAttribute(linkData, "DisplayName", string.Empty);

				_models.Add(model);
			}

			var playlistDatas = element.Descendants("PlaylistData");
			// The border is added before any playlist whenever a PlaylistData element exists, even
			// if none of the names later resolves to a playlist.
			if (playlistDatas.Any() == true)
			{
				_separatorModel.Width = this.ActualWidth;
				_models.Add(_separatorModel);
			}

			foreach (var playlistData in playlistDatas)
			{
				var playlistName = Utility.ParseStringAttribute(playlistData, "PlaylistName", string.Empty);

				var playlist = PlaylistManager.GetPlaylist(playlistName);
				// Names that PlaylistManager cannot find are skipped without notice.
				if (playlist != null)
				{
					var model = new LinkFileDataModel();
					model.LinkType = LinkFileDataModel.LinkTypes.Playlist;
					model.HasShellInfo = true;
					model.Filename = playlist.PlaylistName;
					model.DisplayName = playlist.PlaylistName;
					model.Playlist = playlist;


					// Marked as favourite, so a later AddPlaylist call for the same playlist does
					// nothing.
					playlist.IsFavorite = true;
					_models.Add(model);
				}
			}

		}

		/// <summary>
		/// 環境設定XML取得
		/// </summary>
		/// <returns></returns>
		public XElement GetConfigElement()
		{
			XElement element = new XElement("Link");

			// Writes models in collection order, so a reorder by dragging is kept. The border row
			// is skipped and rebuilt on load.
			foreach (var model in _models)
			{
				if (model.LinkType == LinkFileDataModel.LinkTypes.File)
				{
					var fileElement = new XElement("LinkData");
					fileElement.Add(new XAttribute("Filename", model.Filename));
					fileElement.Add(new XAttribute("DisplayName", model.DisplayName));

					element.Add(new XElement(fileElement));
				}
				else if (model.LinkType == LinkFileDataModel.LinkTypes.Playlist)
				{
					var playlistElement = new XElement("PlaylistData");
					// Writes the playlist's current name from the playlist object, not the model's
					// cached Filename.
					playlistElement.Add(new XAttribute("PlaylistName", model.Playlist.PlaylistName));

					element.Add(new XElement(playlistElement));
				}
			}

			return element;
		}

		/// <summary>
		/// リンクコンテキストメニュー一覧取得
		/// </summary>
		/// <returns></returns>
		public static List<MenuItem> GetLinkMenuItems()
		{
			// A fresh list on every call, built without the cache. It differs from LinkMenuItems
			// by taking only File-type links, but uses the same existing-folder check and
			// access-key numbering.
			List<MenuItem> linkMenuItems = new List<MenuItem>();

			int tagCount = 1;
			foreach (var model in _models)
			{
				if (model.LinkType == LinkFileDataModel.LinkTypes.File)
				{
					if (Directory.Exists(model.Filename))          // リンク先が存在するフォルダなら追加
					{
						MenuItem fileItem = new MenuItem();

						if (tagCount < 10)
						{
							fileItem.Header = model.DisplayName + " (_" + tagCount + ")";
						}
						else
						{
							fileItem.Header = model.DisplayName;
						}
						tagCount++;

						Image fileIcon = new Image();
						fileIcon.Source = model.Icon;
						fileItem.Icon = fileIcon;

						fileItem.Tag = model.Filename;
						linkMenuItems.Add(fileItem);
					}
				}
			}

			return linkMenuItems;
		}

		/// <summary>
		/// リストアイテム追加
		/// </summary>
		/// <param name="filename"></param>
		private void AddFile(string filename)
		{
			// Paths already linked (compared case-insensitively) and paths that exist neither as a
			// file nor as a folder are ignored.
			if (IsInclude(filename) == false)
			{
				if (File.Exists(filename) || Directory.Exists(filename))
				{
					var model = new LinkFileDataModel(filename);
					model.LinkType = LinkFileDataModel.LinkTypes.File;

					bool addSuccess = false;
					// ボーダーがある場合リンクの直後に挿入する
					for (int i = 0; i < _models.Count; i++)
					{
						if (_models[i].LinkType == LinkFileDataModel.LinkTypes.Border)
						{
							_models.Insert(i, model);
							addSuccess = true;
							break;
						}
					}

					// ボーダーがない場合リストの最後に追加
					if (addSuccess == false)
					{
						_models.Add(model);
					}

					// Marks the menu cache stale so the new folder shows up in LinkMenuItems.
					_requireContextMenuUpdate = true;
				}
			}
		}

		/// <summary>
		/// プレイリスト追加
		/// </summary>
		/// <param name="playlist"></param>
		public void AddPlaylist(PlayListView playlist)
		{
			// A playlist already marked favourite is skipped, so the same playlist is never listed
			// twice.
			if (playlist.IsFavorite == false)
			{
				var model = new LinkFileDataModel();
				model.LinkType = LinkFileDataModel.LinkTypes.Playlist;
				model.HasShellInfo = true;
				model.DisplayName = playlist.PlaylistName;
				model.Filename = playlist.PlaylistName;
				model.Playlist = playlist;

				PlaylistManager.AddToFavorite(playlist);

				// The border is added only when it is missing. The playlist is then appended at
				// the very end, which always places it after the border.
				if (_models.Contains(_separatorModel) == false)
				{
					_separatorModel.Width = this.ActualWidth;
					_models.Add(_separatorModel);
				}

				_models.Add(model);
			}
		}

		/// <summary>
		/// 選択ファイルをデフォルトアプリケーションで開く
		/// </summary>
		public void Open()
		{
			LinkFileDataModel model;
			// Acts on every selected item: file links open with their default application, and
			// playlist links are reported through PlaylistClicked.
			foreach (var item in this.SelectedItems)
			{
				model = item as LinkFileDataModel;
				if (model != null)
				{
					if (model.LinkType == LinkFileDataModel.LinkTypes.File)
					{
						Utility.FileOpen(model.Filename);
					}
					else if (model.LinkType == LinkFileDataModel.LinkTypes.Playlist)
					{
						if (PlaylistClicked != null)
						{
							PlaylistClicked(model.Playlist);
						}
					}
				}
			}
		}

		/// <summary>
		/// 選択ファイルを指定アプリケーションで開く
		/// </summary>
		/// <param name="exeName"></param>
		public void Open(string exeName)
		{
			// An empty exeName falls back to the default-application Open().
			if (exeName == string.Empty)
			{
				this.Open();
				return;
			}

			List<string> files = new List<string>();
			// Only file links are collected. Playlists are ignored, and nothing is launched when
			// no file link is selected.
			foreach (var item in this.SelectedItems)
			{
				if (((LinkFileDataModel)item).LinkType == LinkFileDataModel.LinkTypes.File)
				{
					files.Add(((LinkFileDataModel)item).Filename);
				}
			}

			if (files.Any() == true)
			{
				Utility.FileOpen(files, exeName);
			}
		}

		/// <summary>
		/// 選択ファイルをエクスプローラー上で表示
		/// </summary>
		public void ShowInExplorer()
		{
			// Each selected file link is shown separately. Playlist rows are skipped.
			foreach (var item in this.SelectedItems)
			{
				if (((LinkFileDataModel)item).LinkType == LinkFileDataModel.LinkTypes.File)
				{
					Utility.ShowInExplorer(((LinkFileDataModel)item).Filename);
				}
			}
		}

		/// <summary>
		/// プロパティ表示
		/// </summary>
		public void ShowProperty()
		{
			// A single property window is requested for all selected file links. It returns early
			// when none are selected.
			List<string> files = new List<string>();
			foreach (var item in this.SelectedItems)
			{
				if (((LinkFileDataModel)item).LinkType == LinkFileDataModel.LinkTypes.File)
				{
					files.Add(((LinkFileDataModel)item).Filename);
				}
			}

			if (files.Count == 0)
			{
				return;
			}

			Shell.ShowPropertyWindow(files);
		}

		/// <summary>
		/// クリップボードにファイルコピー
		/// </summary>
		public void CopyToClipboard()
		{
			// Puts the paths in the FileDrop format, so a paste into the shell copies the files
			// themselves. Playlist rows are left out.
			if (this.SelectedItems.Count != 0)
			{
				List<string> filenames = new List<string>();
				foreach (var item in this.SelectedItems)
				{
					var model = (LinkFileDataModel)item;
					if (model != null)
					{
						if (model.LinkType == LinkFileDataModel.LinkTypes.File)
						{
							filenames.Add(model.Filename);
						}
					}
				}

				DataObject dataObj = new DataObject(DataFormats.FileDrop, filenames.ToArray());
				Clipboard.SetDataObject(dataObj);
			}
		}

		/// <summary>
		/// クリップボードにパスコピー
		/// </summary>
		public void CopyPathToClipboard()
		{
			// Writes one path per line, each followed by a line break, including the last.
			if (this.SelectedItems.Count != 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach (var item in this.SelectedItems)
				{
					var model = (LinkFileDataModel)item;
					if (model != null)
					{
						if (model.LinkType == LinkFileDataModel.LinkTypes.File)
						{
							sb.AppendLine(model.Filename);
						}
					}
				}

				Clipboard.SetText(sb.ToString());
			}
		}

		/// <summary>
		/// 選択ファイル削除
		/// </summary>
		public void Delete()
		{
			if (this.SelectedItems.Count != 0)
			{
				// Runs backwards because removing a model from the bound collection also removes
				// it from SelectedItems. Going backwards keeps the indices still to be visited
				// valid.
				for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
				{
					var model = (LinkFileDataModel)this.SelectedItems[i];
					if (model != null)
					{
						if (model.LinkType == LinkFileDataModel.LinkTypes.File)
						{
							_models.Remove(model);
							_requireContextMenuUpdate = true;
						}
						else if (model.LinkType == LinkFileDataModel.LinkTypes.Playlist)
						{

							// The favourite flag is cleared in PlaylistManager before the row
							// goes. When no playlist row remains, the border is removed too, so
							// the border only exists while playlists are listed.
							PlaylistManager.RemoveFromFavorite(model.Playlist);
							_models.Remove(model);

							if (_models.Where(x => x.LinkType == LinkFileDataModel.LinkTypes.Playlist).Any() == false)
							{
								_models.Remove(_separatorModel);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 選択アイテムの名称変更
		/// </summary>
		/// <param name="newName"></param>
		public void Rename(string newName)
		{
			// Works on a single selection only. A file link only has its display name changed and
			// its path stays the same. A playlist rename goes through PlaylistManager, and this
			// list's row follows through the PlaylistUpdated handler.
			if (this.SelectedItems.Count == 1)
			{
				if (SelectedModel.LinkType == LinkFileDataModel.LinkTypes.File)
				{
					SelectedModel.DisplayName = newName;
					_requireContextMenuUpdate = true;
				}
				else if (SelectedModel.LinkType == LinkFileDataModel.LinkTypes.Playlist)
				{
					PlaylistManager.Rename(SelectedModel.Playlist, newName);
				}
			}
		}

		/// <summary>
		/// ファイルリスト登録判定
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static bool IsInclude(string filename)
		{
			// Case-insensitive match against file links only, so a playlist whose name equals the
			// path does not count.
			return _models.Where(x => x.LinkType == LinkFileDataModel.LinkTypes.File &&
									string.Compare(x.Filename, filename, true) == 0)
									.Any();
		}

		#endregion

		#region 内部メソッド

		/// <summary>
		/// キーダウン時コールバック（エンターキーで選択アイテムファイルを開く）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FileListView_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Enter opens the single selected row, using the same events as a double click.
			if (e.Key == Key.Return && this.SelectedItems.Count == 1)
			{
				if (SelectedModel.LinkType == LinkFileDataModel.LinkTypes.File)
				{
					if (FileClicked != null)
					{
						FileClicked(this, SelectedModel.Filename);
					}
				}
				else if (SelectedModel.LinkType == LinkFileDataModel.LinkTypes.Playlist)
				{
					if (PlaylistClicked != null)
					{
						PlaylistClicked(SelectedModel.Playlist);
					}
				}
			}
			else if (Keyboard.Modifiers == ModifierKeys.Shift &&
					e.Key != Key.LeftShift && e.Key != Key.RightShift &&
					e.Key != Key.Prior && e.Key != Key.Next &&
					e.Key != Key.Home && e.Key != Key.End &&
					e.Key != Key.Up && e.Key != Key.Down)
			{
				// Shift+key search. Shift must be the only modifier, and the Shift keys and
				// navigation keys are excluded so Shift+arrows still extend the selection. A key
				// name is appended unless it equals the last character, in which case the word
				// restarts with that key. For example, Shift+A then Shift+B gives "AB", while
				// Shift+A twice gives "A".
				if (_incrementalWord != string.Empty &&
					_incrementalWord[_incrementalWord.Length - 1].ToString() != e.Key.ToString())
				{
					_incrementalWord += e.Key.ToString();
				}
				else
				{
					_incrementalWord = e.Key.ToString();
				}

				// Searches from the current selection (inclusive) to the end, then wraps to the
				// start. For example, with row 3 of 6 selected it checks 3 to 5, then 0 to 2.
				int selectIndex = base.SelectedIndex;
				if (selectIndex < 0)
				{
					selectIndex = 0;
				}

				// 現在選択しているアイテム以降 -> なければ現在選択しているアイテムより前を検索する
				int itemIndex;
				for (itemIndex = selectIndex; itemIndex < _models.Count; itemIndex++)
				{
					// Case-insensitive substring match on DisplayName. The border's empty name
					// never contains the non-empty search word.
					if (_models[itemIndex].DisplayName.ToLower().Contains(_incrementalWord.ToLower()) == true)
					{
						base.SetSelectItem(_models[itemIndex]);
						break;
					}
				}

				// itemIndex reaches Count only when the first pass found nothing.
				if (itemIndex >= _models.Count)
				{
					for (int i = 0; i < selectIndex; i++)
					{
						if (_models[i].DisplayName.ToLower().Contains(_incrementalWord.ToLower()) == true)
						{
							base.SetSelectItem(_models[i]);
							break;
						}
					}
				}

				// Marked handled, so the Shift+key press gets no further default handling.
				e.Handled = true;
			}
			else
			{
				// Any other key ends the search, and the next Shift+key starts a new word.
				_incrementalWord = string.Empty;
			}
		}

		/// <summary>
		/// リストビュー上でドラッグ中のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FileListView_DragEnter(object sender, DragEventArgs e)
		{
			// Only file-path data is accepted. Ctrl gives Copy and no modifier gives Move. Other
			// modifier combinations leave Effects as they arrived.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
			{
				e.Effects = DragDropEffects.None;
				return;
			}

			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				e.Effects = DragDropEffects.Copy;
			}
			else if (Keyboard.Modifiers == ModifierKeys.None)
			{
				e.Effects = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// リストアイテムクリック時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		/// <param name="e"></param>
		private void LinkListView_ListViewItemClicked(object sender, ListViewItem item, MouseButtonEventArgs e)
		{
			// A single click reacts only to folder links, which navigate at once. Plain files need
			// a double click. Nothing happens unless FileClicked has a subscriber.
			if (FileClicked != null && item != null)
			{
				if (e.ClickCount == 1)
				{
					LinkFileDataModel model = item.Content as LinkFileDataModel;
					if (model != null)
					{
						if (model.LinkType == LinkFileDataModel.LinkTypes.File)
						{
							if (FileClicked != null)
							{
								if (model.IsDirectory)
								{
									FileClicked(this, model.Filename);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ダブルクリック時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		/// <param name="e"></param>
		private void LinkListView_ListViewItemDoubleClicked(object sender, ListViewItem item, MouseButtonEventArgs e)
		{
			// Both branches, including the playlist one, run only when FileClicked has a
			// subscriber.
			if (FileClicked != null && item != null)
			{
				LinkFileDataModel model = item.Content as LinkFileDataModel;
				if (model != null)
				{
					if (model.LinkType == LinkFileDataModel.LinkTypes.File)
					{
						if (FileClicked != null)
						{
							FileClicked(this, model.Filename);
						}
					}
					else if (model.LinkType == LinkFileDataModel.LinkTypes.Playlist)
					{
						if (PlaylistClicked != null)
						{
							PlaylistClicked(model.Playlist);
						}
					}
				}
			}
		}

		/// <summary>
		/// ボタンクリック時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void item_Click(object sender, RoutedEventArgs e)
		{
			if (FileClicked != null)
			{
				MenuItem item = sender as MenuItem;
				if (item != null)
				{
					if (FileClicked != null)
					{
						// Reads the path from the menu item's Tag, the value LinkMenuItems stores
						// there.
						FileClicked(this, item.Tag.ToString());
					}
				}
			}
		}

		/// <summary>
		/// リストビューアイテム上ドラッグ時コールバック（自身以外のファイルならドロップ許可）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		/// <param name="e"></param>
		/// <param name="allowDrop"></param>
		private void FileListView_ListViewItemDragEnter(object sender, ListViewItem item, DragEventArgs e, ref bool allowDrop)
		{
			// Allows a drop on a file link row only when the dragged paths do not include that
			// row's own path (compared case-insensitively), so a link cannot be dropped onto
			// itself. Playlist and border rows keep the allowDrop value they came in with.
			var model = item.Content as LinkFileDataModel;
			if (model != null && model.LinkType == LinkFileDataModel.LinkTypes.File)
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
					if (dropFiles.Where(x => string.Compare(x, model.Filename, true) == 0).Any() == false)
					{
						allowDrop = true;
					}
				}
			}
		}

		/// <summary>
		/// リストビューアイテムドラッグ開始時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="items"></param>
		void FileListView_ListViewItemDragStarting(object sender, System.Collections.IList items)
		{
			// Takes only the first item, since the selection is single. A file link is sent as
			// FileDrop, so a reorder arrives through FileListView_FileDrop and outside targets
			// receive a copy. A playlist uses the "PlaylistFav" format, which
			// LinkListView_ListViewItemDrop handles.
			_dragItem = (LinkFileDataModel)items[0];

			if (_dragItem.LinkType == LinkFileDataModel.LinkTypes.File)
			{
				DataObject dataObject = new DataObject(DataFormats.FileDrop, (new[] { _dragItem.Filename }).ToArray());
				DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy);
			}
			else if (_dragItem.LinkType == LinkFileDataModel.LinkTypes.Playlist)
			{
				DataObject dataObject = new DataObject("PlaylistFav", _dragItem);
				DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy);
			}

			// DoDragDrop blocks until the drop ends, so the drop handlers have run with _dragItem
			// set before it is cleared here.
			_dragItem = null;
		}

		/// <summary>
		/// ファイルドロップ時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="files"></param>
		/// <param name="item"></param>
		/// <param name="effects"></param>
		private void FileListView_FileDrop(object sender, List<string> files, ListViewItem item, DragDropEffects effects)
		{
			// 自身のドラッグ&ドロップ
			if (_dragItem != null)
			{
				// 挿入先が同じの場合何もしない
				if (item != null && _dragItem == item.Content)
				{
					return;
				}

				// ドロップ先アイテムなし（リストビュー最下部）
				if (item == null)
				{
					// ボーダーがある場合リンクの直後に挿入する
					bool insertComp = false;
					// A drop below the last row moves the link to just before the border, or to
					// the end when there is no border.
					for (int i = 0; i < _models.Count; i++)
					{
						if (_models[i].LinkType == LinkFileDataModel.LinkTypes.Border)
						{
							var borderModel = _models[i];

							_models.Remove(_dragItem);
							// The border index is read again after removal, because removing the
							// dragged item shifts the border up when the item sat above it.
							_models.Insert(_models.IndexOf(borderModel), _dragItem);
							insertComp = true;

							break;
						}
					}

					// ボーダーがない場合リストの最後に追加
					if (insertComp == false)
					{
						_models.Remove(_dragItem);
						_models.Add(_dragItem);
					}

					this.SetSelectItem(_dragItem);
				}
				// ドロップ先決定
				else
				{
					var insertModel = (LinkFileDataModel)item.Content;
					// Moving up inserts at the target's index, and moving down inserts after it.
					// For example, in [A,B,C,D], dragging A onto C gives [B,C,A,D], and dragging D
					// onto B gives [A,D,B,C].
					if (insertModel.LinkType == LinkFileDataModel.LinkTypes.File)
					{
						if (_models.IndexOf(insertModel) < _models.IndexOf(_dragItem))                // 挿入位置がドラッグ先位置より上の場合
						{
							_models.Remove(_dragItem);
							_models.Insert(_models.IndexOf(insertModel), _dragItem);
						}
						else
						{
							_models.Remove(_dragItem);
							_models.Insert(_models.IndexOf(insertModel) + 1, _dragItem);
						}
					}
					else
					{
						// A file link dropped on a playlist or border row stays where it is.
						return;
					}
				}

				// Reorders change the numbering of the folder menu, so the cache is marked stale.
				_requireContextMenuUpdate = true;
			}
			// 別からのドラッグ&ドロップ
			else
			{
				// An external drop adds each path through AddFile, which filters out duplicates
				// and paths that do not exist.
				foreach (var file in files)
				{
					AddFile(file);
				}
			}
		}

		/// <summary>
		/// リストビューアイテムドロップ時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		/// <param name="e"></param>
		void LinkListView_ListViewItemDrop(object sender, ListViewItem item, DragEventArgs e)
		{
			// プレイリストのドラック&ドロップ
			if (_dragItem != null && _dragItem.LinkType == LinkFileDataModel.LinkTypes.Playlist)
			{
				// 挿入先が同じなら何もしない
				if (item != null && _dragItem == item.Content)
				{
					return;
				}

				// ドロップ先なし（リストビュー最下部）
				if (item == null)
				{
					// A playlist dropped below the last row moves to the very end, which stays
					// within the playlist section.
					_models.Remove(_dragItem);
					_models.Add(_dragItem);
					this.SetSelectItem(_dragItem);
					return;
				}

				var model = (LinkFileDataModel)item.Content;
				// Uses the same up/down insertion rule as file links, but only onto other playlist
				// rows. Drops on file or border rows change nothing.
				if (model.LinkType == LinkFileDataModel.LinkTypes.Playlist)
				{
					if (_models.IndexOf(model) < _models.IndexOf(_dragItem))                // 挿入位置がドラッグ先位置より上の場合
					{
						_models.Remove(_dragItem);
						_models.Insert(_models.IndexOf(model), _dragItem);
					}
					else
					{
						_models.Remove(_dragItem);
						_models.Insert(_models.IndexOf(model) + 1, _dragItem);
					}

					this.SetSelectItem(_dragItem);
				}

				// Returns here so a playlist reorder never reaches the tab handling below.
				return;
			}

			// プレイリスト追加用
			TabItem tabItem = (TabItem)e.Data.GetData(typeof(TabItem));
			// GetData gives null when no TabItem is being dragged, and then nothing happens. A
			// playlist tab becomes a favourite playlist. Filer-type tabs add their active list's
			// root folder as a file link. The exact type comparisons do not match subclasses.
			if (tabItem != null)
			{
				// プレイリストのドロップ
				if (tabItem.Content.GetType() == typeof(PlayListView))
				{
					var playlistView = (PlayListView)tabItem.Content;
					if (playlistView != null)
					{
						AddPlaylist(playlistView);
						return;
					}
				}
				// マルチファイラーのドロップ
				else if (tabItem.Content.GetType() == typeof(MultiColumnControl))
				{
					var multiColumnControl = (MultiColumnControl)tabItem.Content;
					if (multiColumnControl != null && multiColumnControl.ActiveList != null)
					{
						AddFile(multiColumnControl.ActiveList.Root);
						return;
					}
				}
				// ファイラーのドロップ
				else if (tabItem.Content.GetType() == typeof(FilerControl))
				{
					var filerControl = (FilerControl)tabItem.Content;
					if (filerControl != null && filerControl.ActiveList != null)
					{
						AddFile(filerControl.ActiveList.Root);
						return;
					}
				}
				// ライブラリのドロップ
				else if (tabItem.Content.GetType() == typeof(LibraryControl))
				{
					var libraryControl = (LibraryControl)tabItem.Content;
					// A library tab is added only when its active root is non-empty.
					if (libraryControl != null && libraryControl.ActiveList != null && libraryControl.ActiveList.Root != string.Empty)
					{
						AddFile(libraryControl.ActiveList.Root);
						return;
					}
				}
			}
		}

		/// <summary>
		/// 選択切り替えコールバック（複数選択を抑制）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void LinkListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Collapses any multi-selection to the newly added item. Clear and Add raise
			// SelectionChanged again, but with one item, so this does not repeat.
			if (this.SelectedItems.Count > 1)
			{
				this.SelectedItems.Clear();
				this.SelectedItems.Add(e.AddedItems[0]);
			}
		}


		/// <summary>
		/// サイズ変更時コールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void LinkListView_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			((GridView)(this.View)).Columns[0].Width = this.ActualWidth;

			// The border row's Width is bound through LinkSeparatorWidthConverter, so updating it
			// here resizes the separator line with the control.
			foreach (var model in _models)
			{
				if (model.LinkType == LinkFileDataModel.LinkTypes.Border)
				{
					model.Width = this.ActualWidth;
				}
			}
		}

        /// <summary>
        /// 右クリック時コールバック（単一選択時のみ通知）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FileListView_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 単一アイテムの右クリック
            if (this.SelectedItems.Count == 1)
            {
                // The event is raised only for a single selection. Handled is set in every case,
                // so ordinary handlers of the bubbling right-button-up no longer run.
                if (MouseRightButtonUpWithSelection != null)
                {
                    MouseRightButtonUpWithSelection(this, e);
                }
            }
            e.Handled = true;
        }

		#endregion

		/// <summary>
		/// リンクデータモデル
		/// </summary>
		public class LinkFileDataModel : FileDataModel
		{
			/// <summary>
			/// Every handler branches on this value. Its default is File, so models built without
			/// setting it are treated as file links.
			/// </summary>
			private LinkTypes _linkType;
			/// <summary>
			/// Used by the border row, whose separator line binds its width to this value.
			/// </summary>
			private double _width;
			/// <summary>
			/// Set only on Playlist rows. It is compared by reference when a playlist is renamed.
			/// </summary>
			public PlayListView Playlist;

            public LinkTypes LinkType
            {
                get
                {
                    return _linkType;
                }
                set
                {
                    _linkType = value;
                    // Raises change notification, because the template binds the icon size to
                    // LinkType.
                    OnPropertyChanged("LinkType");
                }
            }

            public double Width
            {
                get
                {
                    return _width;
                }
                set
                {
                    _width = value;
                    // Raises change notification, so the separator redraws when SizeChanged
                    // updates the width.
                    OnPropertyChanged("Width");
                }
            }

            public LinkFileDataModel(string filename)
                : base(filename)
            {
            }
            public LinkFileDataModel()
            {
            }
			/// <summary>
			/// File covers both files and folders, Playlist is a favourite playlist, and Border is
			/// the separator row.
			/// </summary>
			public enum LinkTypes
			{
				File,
				Playlist,
				Border,
			}
		}

		/// <summary>
		/// リンクデータモデルコレクション
		/// </summary>
		public class LinkFileDataModelCollection : ObservableCollection<LinkFileDataModel>
		{
            public LinkFileDataModelCollection() 
                : base()
            {
            }
		}

		/// <summary>
		/// リンク環境設定クラス
		/// </summary>
		public static class LinkConfig
		{
			/// <summary>
			/// 参照用XMLエレメント名
			/// </summary>
			public const string XELEMENT_NAME = "Link";

			/// <summary>
			/// Static column definitions that the constructor assigns to every instance.
			/// </summary>
			public static CustomListView.ColumnDataCollection ColumnDatas;

			/// <summary>
			/// Builds the column definitions once, before LinkConfig is first used.
			/// </summary>
			static LinkConfig()
			{
				ColumnDatas = new CustomListView.ColumnDataCollection();
				UpdateColumnDatas();
			}

			public static void UpdateColumnDatas()
			{
				// Clears and refills the same collection, so instances that already hold it see
				// the new single column.
				ColumnDatas.Clear();
				CustomListView.ColumnData colData1 = new CustomListView.ColumnData();
				colData1.HeaderAlignment = HorizontalAlignment.Center;
				colData1.HeaderText = XELEMENT_NAME;
				colData1.EnableHidden = false;
				colData1.IsVisible = true;
				colData1.IsStatic = true;

				colData1.Template = GetNameTemplete();
				ColumnDatas.Add(colData1);
			}

			private static DataTemplate GetNameTemplete()
			{
				// Each row is a horizontal StackPanel of icon, name text and a 1-pixel light-gray
				// line, whatever the row's type. The icon's source is converted from "Model" and
				// its size from LinkType, and the line's width is converted from Width.
				FrameworkElementFactory iconFactory = new FrameworkElementFactory(typeof(Image));
				var iconBinding = new Binding("Model");
				iconBinding.Converter = new LinkIconConverter();
				iconFactory.SetBinding(Image.SourceProperty, iconBinding);
				var iconSizeBinding = new Binding("LinkType");
				iconSizeBinding.Converter = new LinkIconSizeConverter();
				iconFactory.SetBinding(Image.WidthProperty, iconSizeBinding);
				iconFactory.SetBinding(Image.HeightProperty, iconSizeBinding);

				FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
				textFactory.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));
				textFactory.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
				textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

				FrameworkElementFactory borderFactory = new FrameworkElementFactory(typeof(DockPanel));
				borderFactory.SetValue(DockPanel.VerticalAlignmentProperty, VerticalAlignment.Center);
				borderFactory.SetValue(DockPanel.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
				borderFactory.SetValue(DockPanel.BackgroundProperty, Brushes.LightGray);
				borderFactory.SetValue(DockPanel.HeightProperty, 1.0);
				var widthBinding = new Binding("Width");
				widthBinding.Converter = new LinkSeparatorWidthConverter();
				borderFactory.SetBinding(DockPanel.WidthProperty, widthBinding);


				FrameworkElementFactory stackPanel = new FrameworkElementFactory(typeof(StackPanel));
				stackPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
				stackPanel.AppendChild(iconFactory);
				stackPanel.AppendChild(textFactory);
				stackPanel.AppendChild(borderFactory);


				// The template targets FileDataModel, the base type, so LinkFileDataModel rows
				// match it.
				return new DataTemplate() { VisualTree = stackPanel, DataType = typeof(FileDataModel) };
			}
		}

		/// <summary>
		/// Receives the sender and the clicked path.
		/// </summary>
		public delegate void FileClickedHandler(object sender, string filename);
		/// <summary>
		/// Receives only the playlist, without a sender.
		/// </summary>
		public delegate void PlaylistClickedHandler(PlayListView playlist);
	}

}
