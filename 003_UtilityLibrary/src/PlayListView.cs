/*
 * Shows a playlist of audio file records in a virtual-mode ListView. Rows are built on demand from
 * a private list, and VirtualListSize is reset whenever that list changes. Files and folders are
 * scanned by a BackgroundWorker that walks folders with the Win32 find functions and reports each
 * recognized audio file back to the UI thread; requests made during a scan wait in a second queue
 * and start when the scan completes. The same list drives sorting, deletion, drag reordering,
 * clipboard copy and paste, and XML playlist load and save. Playback progress lives only in each
 * record's ImageIndex, which GetNextPlayFile and GetBackPlayFile read and rewrite while the host
 * plays the chosen file through FindNextPlayFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

namespace UtilityLibrary
{
	/// <summary>
	/// No ListViewItems are stored: row i is always rebuilt from _audioFileList[i], so any code
	/// that adds, removes or reorders records must also reset VirtualListSize, or rows and records
	/// drift apart.
	/// </summary>
	public class PlayListView : ListView
	{
		public event ListKeyDownHandler ListKeyDown;
		public delegate void ListKeyDownHandler(object sender, KeyEventArgs e);
		public event SelectFileChangedHandler SelectFileChanged;
		/// <summary>
		/// SelCount is the number of selected rows. The record argument is the selected file only
		/// when exactly one row is selected; otherwise it is a freshly constructed empty record
		/// (see SelectFileChange).
		/// </summary>
		public delegate void SelectFileChangedHandler(object sender, int SelCount, AudioInfo.AudioFileInfo e);
		public event FindNextPlayFileHandler FindNextPlayFile;
		/// <summary>
		/// The handler receives the path chosen by GetNextPlayFile or GetBackPlayFile and sets
		/// playSuccess to true if it played it; if left false, the record is marked no-file and the
		/// search moves on to another row.
		/// </summary>
		public delegate void FindNextPlayFileHandler(object sender, string fileName, ref bool playSuccess);
		public event EditListHandler EditList;
		public delegate void EditListHandler(object sender);
		public event ColumnClickRightButtonHandler ColumnClickRightButton;
		/// <summary>
		/// x and y are screen coordinates of the mouse, taken when WndProc sees message 123 over
		/// the header area.
		/// </summary>
		public delegate void ColumnClickRightButtonHandler(object sender, int x, int y);
		/// <summary>
		/// AddFileStart fires only when a scan starts from an idle worker; AddFileEnd fires only
		/// when a worker run finishes and no further requests are waiting.
		/// </summary>
		public event EditListHandler AddFileStart;
		public event EditListHandler AddFileEnd;

		/// <summary>
		/// Normal and Loop walk the list in order, and Random and LoopRandom pick unplayed rows at
		/// random. When everything has played, the Loop variants reset the marks and continue,
		/// while the plain ones stop and return false.
		/// </summary>
		public enum PlayMode
		{
			pmNormal = 0,
			pmLoop = 1,
			pmRandom = 2,
			pmLoopRandom = 3
		}

        // Constructors
		public PlayListView()
		{
            //scroll用タイマー初期化
            _scrollTimer.Interval = 100;
            // While a drag hovers near the top or bottom edge, this timer ticks every 100 ms and
            // ScrollTimer_Tick scrolls in the direction held in _scrollSpeed.
            this._scrollTimer.Tick += new EventHandler(ScrollTimer_Tick);

			//プロパティの初期化
			this.View = View.Details;
			this.HideSelection = false;
			this.MultiSelect = true;
			this.FullRowSelect = true;
			// In virtual mode the ListView asks RetrieveVirtualItem for each row it needs, so the
			// row count comes only from VirtualListSize.
			this.VirtualMode = true;
			this.Alignment = ListViewAlignment.Left;
			this.ShowItemToolTips = true;
			this.AllowDrop = true;

			//イベントの登録
			this.KeyDown += PlayListView_KeyDown;
			this.KeyUp += PlayListView_KeyUp;
			this.Click += PlayListView_Click;
			this.MouseDown += PlayListView_MouseDown;
			this.MouseMove += PlayListView_MouseMove;
			this.MouseUp += PlayListView_MouseUp;
			this.DragOver += PlayListView_DragOver;
			this.DragEnter += PlayListView_DragEnter;
			this.DragLeave += PlayListView_DragLeave;
			this.DragDrop += PlayListView_DragDrop;
			this.Enter += PlayListView_Enter;
			
			// Virtual-mode type-ahead search is not done by the ListView itself; it raises
			// SearchForVirtualItem and uses the index the handler returns.
			this.RetrieveVirtualItem += PlayListView_RetrieveVirtualItem;
			this.ColumnWidthChanged += PlayListView_ColumnWidthChanged;
			this.ColumnClick += PlayListView_ColumnClick;
			this.SearchForVirtualItem += PlayListView_SearchForVirtualItem;
			this.MouseLeave += PlayListView_MouseLeave;

			//ちらつき防止
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			//オーディオファイル取得スレッド
			_worker.WorkerReportsProgress = true;
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += _worker_DoWork;
			_worker.ProgressChanged += _worker_ProgressChanged;
			_worker.RunWorkerCompleted += _worker_RunWorkerCompleted;

			// The list must exist before RebuildColumn runs, because RebuildColumn ends by reading
			// _audioFileList.Count.
			_audioFileList = new List<AudioInfo.AudioFileInfo>();
			RebuildColumn();
		}
		/// <summary>
		/// Works only while Shift is the only modifier held; otherwise e.Index is left unset and
		/// nothing matches. The typed text is compared case-insensitively with the start of the tag
		/// title, or of the file name when the title is blank. The search runs from StartIndex to
		/// the end, then wraps from 0 up to StartIndex. Example: with 5 rows and StartIndex 3, rows
		/// are tried in the order 3, 4, 0, 1, 2, and the first hit wins.
		/// </summary>
		private void PlayListView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
		{
			//「Shift」キーが押されている場合ジャンプさせる
			if (Control.ModifierKeys != Keys.Shift) {
				return;
			}

			//選択インデックスより後
			for (int i = e.StartIndex; i < _audioFileList.Count; i++) {
				// A title made only of spaces counts as empty here, so such rows are matched by
				// file name instead.
				if (_audioFileList[i].TagTitle.Trim().Length == 0) {
					if (System.IO.Path.GetFileName(_audioFileList[i].FileName).ToLower().StartsWith(e.Text.ToLower())) {
						e.Index = i;
						SelectFileChange();
						return;
					}
				} else if (_audioFileList[i].TagTitle.ToLower().StartsWith(e.Text.ToLower())) {
					e.Index = i;
					SelectFileChange();
					return;
				}
			}
			//ファイルSTARTからの選択インデックスまで
			for (int i = 0; i < e.StartIndex; i++) {
				if (_audioFileList[i].TagTitle.Trim().Length == 0) {
					if (System.IO.Path.GetFileName(_audioFileList[i].FileName).ToLower().StartsWith(e.Text.ToLower())) {
						e.Index = i;
						SelectFileChange();
						return;
					}
				} else if (_audioFileList[i].TagTitle.ToLower().StartsWith(e.Text.ToLower())) {
					e.Index = i;
					SelectFileChange();
					return;
				}
			}
		}
		/// <summary>
		/// When message 123 arrives, the header is shown and the cursor is within the header
		/// height, ColumnClickRightButton is raised and the message returns without reaching
		/// base.WndProc, so the default handling is skipped only over the header. Below the header,
		/// or with no header, the message passes through unchanged.
		/// </summary>
		protected override void WndProc(ref Message m)
		{

			if (m.Msg == 123 && HeaderStyle != ColumnHeaderStyle.None) {
				// The cursor is converted to client coordinates so its Y can be compared with the
				// header height, which is measured from the control's top edge.
				Point PT = this.PointToClient(Control.MousePosition);
				if (PT.Y <= ShellAPI.GetListViewHeaderHeight(this.Handle)) {
					//マウス右ボタンが押されたヘッダーを取得する
					if (ColumnClickRightButton != null) {
						ColumnClickRightButton(this, Control.MousePosition.X, Control.MousePosition.Y);
					}
					return;
				}
			}
			base.WndProc(ref m);
		}
		//ColumnHeaderのクリックで整列
		private void PlayListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Sorting is blocked while the worker is scanning, because scanned files are still
			// being appended to the same list.
			if (!AllowControl | _worker.IsBusy) {
				return;
			}

			//選択状態の保持
			List<string> selFiles = new List<string>();
			// Selection is saved by file path, because after sorting the same row indices hold
			// different records. If a path occurs more than once, only its first occurrence is
			// reselected afterwards (the break below).
			foreach (string s in SelectedFiles) {
				selFiles.Add(s);
			}
			string focusFile = "";
			if (FocusedItem != null) {
				focusFile = _audioFileList[FocusedItem.Index].FileName;
			}

			PlayListComparer pc = new PlayListComparer();

			//同じ列ならXOR-1で反転
			if (Math.Abs(_sortColumnIndex) == e.Column + 1) {
				_sortColumnIndex *= -1;
			} else {
				_sortColumnIndex = e.Column + 1;
			}

			if (_sortColumnIndex > 0) {
				pc.Order = SortOrder.Ascending;
			} else {
				pc.Order = SortOrder.Descending;
			}

			// This default covers a clicked column that matches none of the keys below.
			pc.Key = PlayListComparer.SortKey.TagTitle;

			//文字列で昇順にソートする
			//アイテムの並び換えにつれて、Itemsの各項目が選択などで更新されるため、
			//先に情報を保存しておく必要がある
			if (Columns["NAME"] != null && Columns["NAME"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.TagTitle;
			} else if (Columns["TIME"] != null && Columns["TIME"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Duration;
			} else if (Columns["ARTIST"] != null && Columns["ARTIST"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.TagArtist;
			} else if (Columns["ALBUM"] != null && Columns["ALBUM"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.TagAlbum;
			} else if (Columns["YEAR"] != null && Columns["YEAR"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.TagYear;
			} else if (Columns["COMMENT"] != null && Columns["COMMENT"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.TagComment;
			} else if (Columns["BIT"] != null && Columns["BIT"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Bit;
			} else if (Columns["RATE"] != null && Columns["RATE"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Rate;
			} else if (Columns["CHANNEL"] != null && Columns["CHANNEL"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Channel;
			} else if (Columns["SIZE"] != null && Columns["SIZE"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Size;
			} else if (Columns["DATE"] != null && Columns["DATE"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Date;
			} else if (Columns["PATH"] != null && Columns["PATH"].Index == e.Column) {
				pc.Key = PlayListComparer.SortKey.Path;
			}

			// List.Sort is not a stable sort, so records with equal keys may change their relative
			// order on each click.
			_audioFileList.Sort(pc);

			//選択状態の復帰
			for (int i = 0; i < _audioFileList.Count; i++) {
				// Every row is deselected first, so only the saved paths end up selected. Each
				// saved path is then found by a linear scan, which costs selected × rows
				// comparisons.
				Items[i].Selected = false;
			}
			foreach (string fileName in selFiles) {
				for (int i = 0; i < _audioFileList.Count; i++) {
					if (_audioFileList[i].FileName == fileName) {
						Items[i].Selected = true;
						if (focusFile == fileName) {
							Items[i].Focused = true;
						}
						break;
					}
				}
			}
			if (FocusedItem != null) {
				FocusedItem.EnsureVisible();
			}
			// A repaint makes the control fetch every visible row again, because the records
			// behind the unchanged indices have moved.
			this.Invalidate();
			SelectFileChange();
			if (EditList != null && 0 < _audioFileList.Count) {
				EditList(this);
			}
		}
		//'全選択（vbInvertSelectionに対応）
		public void SelectAll()
		{
			// Selects row 0, then sends a Shift+End keystroke to the focused control so the
			// ListView extends the selection to the last row. This depends on Focus() having given
			// this control the keyboard focus, and it does nothing on an empty list.
			if (0 < _audioFileList.Count) {
				this.Focus();
				Items[0].Selected = true;
				SendKeys.Send("+{END}");
			}
		}

		#region "音楽ファイル取得スレッド"
		//音楽ファイル取得スレッド
		private BackgroundWorker _worker = new BackgroundWorker();

		/// <summary>
		/// Runs on a worker thread. Scanned items are handed to ProgressChanged, which adds them to
		/// _audioFileList on the UI thread.
		/// </summary>
		private void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Scans each queued request in order and stops early once cancellation is requested.
			if (_addFiles.Count != 0) {
				this.UseWaitCursor = true;
				for (int i = 0; i < _addFiles.Count; i++) {
					GetAudioFiles(_addFiles[i].Filename, _addFiles[i].SearchSubDirectories);
					if (_worker.CancellationPending) {
						break;
					}
				}
			}
			// _addFiles is cleared in every case, including cancellation, so requests that were
			// not reached are dropped. This also leaves the queue empty for the refill in
			// RunWorkerCompleted.
			_addFiles.Clear();
		}
		private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// ReportProgress(-1, folder) marks the start of a folder and is ignored here.
			// Non-negative values carry a scanned file, which is added to the list and grows the
			// virtual list on the UI thread.
			if (0 <= e.ProgressPercentage) {
				_audioFileList.Add((AudioInfo.AudioFileInfo)e.UserState);
				// EditList fires once for every scanned file, so handlers run many times while a
				// large folder is being added.
				this.VirtualListSize = _audioFileList.Count;
				if (EditList != null) {
					EditList(this);
				}
			}
		}
		private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread. If requests arrived during the scan, they move into _addFiles
			// and the worker restarts, so the wait cursor and AddFileEnd stay pending until a run
			// ends with nothing waiting. AddFileStart is not raised again for these chained runs,
			// and after Escape the wait list is already empty, so the chain ends.
			if (_waitFiles.Count != 0) {
				foreach (AddData data in _waitFiles) {
					_addFiles.Add(data);
				}
				_waitFiles.Clear();
				_worker.RunWorkerAsync();
			} else {
				this.UseWaitCursor = false;
				if (this.AddFileEnd != null) {
					AddFileEnd(this);
				}
			}
		}
		public void GetAudioFiles(string filename, bool searchSub)
		{
			// Each recursion level checks cancellation on entry, so a cancel unwinds the whole
			// folder tree quickly.
			if (_worker.CancellationPending) {
				return;
			}

			//ファイルが指定された場合
			if (System.IO.File.Exists(filename)) {
				//音声ファイルの拡張子チェック
				if (AudioFileExt.Contains(System.IO.Path.GetExtension(filename).ToLower() + ";")) {
					AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();
					// A file the audio reader rejects is skipped without any report.
					if (AudioInfo.GetAudioInfo(filename, out dat)) {
						_worker.ReportProgress(0, dat);
					}
				}
				return;
			}
			//フォルダが存在しない
			if (!System.IO.Directory.Exists(filename)) {
				return;
			}
			_worker.ReportProgress(-1, filename);
			System.IntPtr IP_INVALIDE_HANDLE_VALUE = new System.IntPtr((-1));
			System.IntPtr H;
			ShellAPI.WIN32_FIND_DATA FD;
			// Builds the Win32 long-path form with a wildcard. A UNC path "\\server\share" becomes
			// "\\?\UNC\server\share\*", and "C:\music" becomes "\\?\C:\music\*".
			H = ShellAPI.FindFirstFile((filename.StartsWith(@"\\") ? @"\\?\UNC\" + filename.Substring(2) : "\\\\?\\" + filename) + @"\*", out FD);
			// FindFirstFile returns the invalid handle value (-1) when the folder can't be listed,
			// and the folder is then skipped quietly.
			if (H != IP_INVALIDE_HANDLE_VALUE) {
				try {
					do {
						//隠し・システムのつくファイルはスルー
						if ((FD.dwFileAttributes & FileAttributes.Hidden) == 0 & (FD.dwFileAttributes & FileAttributes.System) == 0) {
							// "." and ".." are excluded so the walk does not recurse into the same
							// folder or its parent.
							if (FD.cFileName != "." & FD.cFileName != "..") {
								//サブフォルダ（再帰処理）
								if ((FD.dwFileAttributes & FileAttributes.Directory) != 0) {
									if (searchSub) {
										// The child path is passed in plain form, and the
										// recursive call adds the long-path prefix again.
										// Recursion depth equals the folder depth.
										GetAudioFiles(System.IO.Path.Combine(filename, FD.cFileName), searchSub);
									}
								//ファイルの場合リストに追加
								} else {
									//音声ファイルの拡張子チェック
									if (AudioFileExt.Contains(System.IO.Path.GetExtension(FD.cFileName).ToLower() + ";")) {
										AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();
										if (AudioInfo.GetAudioInfo(System.IO.Path.Combine(filename, FD.cFileName), out dat)) {
											_worker.ReportProgress(0, dat);
										}
									}
								}

							}
						}
						// Cancellation is checked after every entry, so Escape stops the scan
						// partway through a folder.
						if (_worker.CancellationPending) {
							return;
						}
					} while (ShellAPI.FindNextFile(H, out FD));
				} finally {
					// The finally block closes the find handle on every exit, including the early
					// return on cancellation.
					ShellAPI.FindClose(H);
				}
			}

		}

		/// <summary>
		/// One pending scan request: a file or folder path, and whether its subfolders are scanned
		/// too.
		/// </summary>
		public struct AddData
		{
			public string Filename;
			public bool SearchSubDirectories;
		}
		/// <summary>
		/// _addFiles is filled on the UI thread only while the worker is idle and is then read by
		/// DoWork on the worker thread. Requests made while the worker is busy go to _waitFiles
		/// instead.
		/// </summary>
		List<AddData> _addFiles = new List<AddData>();
		List<AddData> _waitFiles = new List<AddData>();

		/// <summary>
		/// While a scan runs, the paths are only parked in _waitFiles and AddFileStart is not
		/// raised. Otherwise they are queued and a new run starts; even an empty list starts a run,
		/// which finds nothing and ends with AddFileEnd.
		/// </summary>
		public void AddFiles(List<string> Files, bool SearchSubDirectories)
		{
			if (_worker.IsBusy) {
				foreach (string filename in Files) {
					AddData data = new AddData();
					data.Filename = filename;
					data.SearchSubDirectories = SearchSubDirectories;
					_waitFiles.Add(data);
				}
			} else {
				foreach (string filename in Files) {
					AddData data = new AddData();
					data.Filename = filename;
					data.SearchSubDirectories = SearchSubDirectories;
					_addFiles.Add(data);
				}
				if (AddFileStart != null) {
					AddFileStart(this);
				}
				_worker.RunWorkerAsync();
			}
		}
		#endregion

		/// <summary>
		/// Appends records that have already been read, with no scan, showing the form's wait
		/// cursor during the loop and raising EditList once at the end.
		/// </summary>
		public void AddFiles(List<AudioInfo.AudioFileInfo> audioFiles)
		{
			MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
			foreach (AudioInfo.AudioFileInfo dat in audioFiles) {
				_audioFileList.Add(dat);
			}
			this.VirtualListSize = _audioFileList.Count;
			if (EditList != null) {
				EditList(this);
			}
			MyUtil.ChangeFormCursor(this, Cursors.Default);
		}
		/// <summary>
		/// The record is always appended at the end of the list, whatever the current sort order.
		/// </summary>
		public void AddFiles(AudioInfo.AudioFileInfo afi)
		{
			_audioFileList.Add(afi);
			this.VirtualListSize = _audioFileList.Count;
			if (EditList != null) {
				EditList(this);
			}
		}
		/// <summary>
		/// If every row is selected, the list is simply cleared. Otherwise the top row and the
		/// first selected index are remembered, the selected records are removed, and the view is
		/// restored so that a single row near the deleted ones ends up selected and focused.
		/// </summary>
		public void DeleteSelection()
		{
			if (!AllowControl) {
				return;
			}

			if (SelectedCount != 0) {
				//全選択の場合クリア
				if (SelectedCount == _audioFileList.Count) {
					_audioFileList.Clear();
					this.VirtualListSize = 0;
					SelectFileChange();
				} else {
					//選択解除後、選択インデックス位置をメモリに保持する
					//上位位置
					int TopIndex = TopItem.Index;
					//選択インデックス位置（Remove後のインデックス）
					int selIndex = SelectedIndices[0];
					//最下位項目を削除したらSelIndex/ItemIndex だけ -1
					if ((Items.Count - SelectedCount) <= selIndex) {
						selIndex = Items.Count - SelectedCount - 1;
					}
					//Removeで少しずつ削除するとちらつくので一旦リストを入れ替え
					if (SelectedCount > 10) {
						List<AudioInfo.AudioFileInfo> newInfo = new List<AudioInfo.AudioFileInfo>();
						for (int i = 0; i < _audioFileList.Count; i++) {
							if (!Items[i].Selected) {
								newInfo.Add(_audioFileList[i]);
							}
						}
						_audioFileList = newInfo;
					} else {
						for (int i = SelectedCount - 1; i >= 0; i += -1) {
							_audioFileList.RemoveAt(SelectedIndices[i]);
						}
					}
					// VirtualListSize drops to 0 before the new count is set, so the control
					// discards its rows rather than only trimming the tail.
					this.VirtualListSize = 0;
					this.VirtualListSize = _audioFileList.Count;
					//アイテムフォーカス
					if (selIndex != -1 & 0 < _audioFileList.Count) {
						Items[selIndex].Selected = true;
						Items[selIndex].Focused = true;
					}
					// Scrolling to the last row first means the following EnsureVisible scrolls
					// upward, which brings the old top row back to the top of the view.
					this.Items[_audioFileList.Count - 1].EnsureVisible();
					if (TopIndex < _audioFileList.Count - 1) {
						this.Items[TopIndex].EnsureVisible();
					}
					SelectFileChange();
					if (EditList != null) {
						EditList(this);
					}
				}
			}
		}

		#region プロパティー
		/// <summary>
		/// These colours are used only by RetrieveVirtualItem when UseItemColor is true. Each
		/// setter repaints so the visible rows are fetched again with the new colour.
		/// </summary>
		Color _itemColorPlaying = Color.Red;
		Color _itemColorNofile = Color.DarkGray;
		Color _itemColorNormal = Color.Black;
		Color _itemColorTitle = Color.Blue;
		Color _itemColorTag = Color.Teal;
		Color _backgroundColorStripe = Color.FromArgb(234, 242, 252);
		bool _useItemColor = false;
		bool _useStripeColor = false;

		public Color ItemColorPlaying {
			get { return _itemColorPlaying; }
			set {
				_itemColorPlaying = value;
				this.Invalidate();
			}
		}
		public Color ItemColorNofile {
			get { return _itemColorNofile; }
			set {
				_itemColorNofile = value;
				this.Invalidate();
			}
		}
		public Color ItemColorNormal {
			get { return _itemColorNormal; }
			set {
				_itemColorNormal = value;
				this.Invalidate();
			}
		}
		public Color ItemColorTitle {
			get { return _itemColorTitle; }
			set {
				_itemColorTitle = value;
				this.Invalidate();
			}
		}
		public Color ItemColorTag {
			get { return _itemColorTag; }
			set {
				_itemColorTag = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// A colour with all four ARGB values at 0 is ignored, and the current BackColor stays.
		/// </summary>
		public Color BackgroundColor {
			get { return this.BackColor; }
			set {
				if (value != Color.FromArgb(0, 0, 0, 0)) {
					this.BackColor = value;
					this.Invalidate();
				}
			}
		}
		public Color BackgroundColorStripe {
			get { return _backgroundColorStripe; }
			set {
				_backgroundColorStripe = value;
				this.Invalidate();
			}
		}
		public bool UseItemColor {
			get { return _useItemColor; }
			set {
				_useItemColor = value;
				this.Invalidate();
			}
		}
		public bool UseStripeColor {
			get { return _useStripeColor; }
			set {
				_useStripeColor = value;
				this.Invalidate();
			}
		}
		public int SelectedCount {
			get { return this.SelectedIndices.Count; }
		}
		//選択状態のファイルパスリスト
		public List<string> SelectedFiles {
			get {
				List<string> list = new List<string>();
				foreach (int i in this.SelectedIndices) {
					list.Add(_audioFileList[i].FileName);
				}
				return list;
			}
		}
		//選択状態のファイルの合計時間
		public double TotalTime {
			// Sums Duration over the selected rows and gives 0 when nothing is selected;
			// TotalTimeText formats this sum with MyUtil.ConvertTime.
			get {
				double totalTime = 0;
				foreach (int i in this.SelectedIndices) {
					totalTime += _audioFileList[i].Duration;
				}
				return totalTime;
			}
		}
		public string TotalTimeText {
			get {
				double totalTime = this.TotalTime;
				return MyUtil.ConvertTime(totalTime);
			}
		}

		//AudioInfo.AudioFileInfo のリスト
		public List<AudioInfo.AudioFileInfo> AudioFiles {
			// Returns the field itself, not a copy. Changes made through it don't update
			// VirtualListSize, and the reference goes stale when DeleteSelection or LoadPlaylist
			// replaces the list.
			get { return _audioFileList; }
		}

		string _playlistPath = "";
		//プレイリストファイルのパス
		public string PlaylistPath {
			get { return _playlistPath; } 
			// Setting this loads the file. The stored path changes only when loading succeeds, and
			// a failed load is ignored here.
			set { LoadPlaylist(value); }
		}

		/// <summary>
		/// The three image indices mark each record's play state in ImageIndex, with -1 meaning not
		/// yet played; the play-order methods compare records against these fields.
		/// </summary>
		int _playingImage = 0;
		//音声ファイルリストの再生中イメージインデックス
		public int PlayingImageIndex {
			get { return _playingImage; } 
			set { _playingImage = value; }
		}
		int _playedImage = 1;
		//音声ファイルリストの再生済みイメージインデックス
		public int PlayedImageIndex {
			get { return _playedImage; }
			set { _playedImage = value; }
		}
		int _nofileImage = 2;
		//ファイル無しイメージインデックス
		public int NofileImageIndex {
			get { return _nofileImage; } 
			set { _nofileImage = value; }
		}

		/// <summary>
		/// A width of 0 or less is ignored. If the column is not shown, the width is only stored
		/// and is applied by the next RebuildColumn; the other width properties follow the same
		/// rule.
		/// </summary>
		int _columnWidthName = 200;
		//COLUMN_NAMEの幅
		public int ColumnWidthName {
			get { return _columnWidthName; }
			set {
				if (0 < value) {
					if (Columns["NAME"] != null) {
						Columns["NAME"].Width = value;
					}
					_columnWidthName = value;
				}
			}
		}
		int _columnWidthTime = 60;
		//COLUMN_TIMEの幅
		public int ColumnWidthTime {
			get { return _columnWidthTime; }
			set {
				if (0 < value) {
					if (Columns["TIME"] != null) {
						Columns["TIME"].Width = value;
					}
					_columnWidthTime = value;
				}
			}
		}
		int _columnWidthArtist = 120;
		//COLUMN_ARTISTの幅
		public int ColumnWidthArtist {
			get { return _columnWidthArtist; }
			set {
				if (0 < value) {
					if (Columns["ARTIST"] != null) {
						Columns["ARTIST"].Width = value;
					}
					_columnWidthArtist = value;
				}
			}
		}
		int _columnWidthAlbum = 120;
		//COLUMN_ALBUMの幅
		public int ColumnWidthAlbum {
			get { return _columnWidthAlbum; }
			set {
				if (0 < value) {
					if (Columns["ALBUM"] != null) {
						Columns["ALBUM"].Width = value;
					}
					_columnWidthAlbum = value;
				}
			}
		}
		int _columnWidthYear = 80;
		//COLUMN_YEARSの幅
		public int ColumnWidthYear {
			get { return _columnWidthYear; }
			set {
				if (0 < value) {
					if (Columns["YEAR"] != null) {
						Columns["YEAR"].Width = value;
					}
					_columnWidthYear = value;
				}
			}
		}
		int _columnWidthComment = 150;
		//COLUMN_COMMENTの幅
		public int ColumnWidthComment {
			get { return _columnWidthComment; }
			set {
				if (0 < value) {
					if (Columns["COMMENT"] != null) {
						Columns["COMMENT"].Width = value;
					}
					_columnWidthComment = value;
				}
			}
		}
		int _columnWidthBit = 60;
		//COLUMN_BITの幅
		public int ColumnWidthBit {
			get { return _columnWidthBit; }
			set {
				if (0 < value) {
					if (Columns["BIT"] != null) {
						Columns["BIT"].Width = value;
					}
					_columnWidthBit = value;
				}
			}
		}
		int _columnWidthRate = 60;
		//COLUMN_RATEの幅
		public int ColumnWidthRate {
			get { return _columnWidthRate; }
			set {
				if (0 < value) {
					if (Columns["RATE"] != null) {
						Columns["RATE"].Width = value;
					}
					_columnWidthRate = value;
				}
			}
		}
		int _columnWidthChannel = 40;
		//COLUMN_CHANNELの幅
		public int ColumnWidthChannel {
			get { return _columnWidthChannel; }
			set {
				if (0 < value) {
					if (Columns["CHANNEL"] != null) {
						Columns["CHANNEL"].Width = value;
					}
					_columnWidthChannel = value;
				}
			}
		}
		int _columnWidthSize = 60;
		//COLUMN_SIZEの幅
		public int ColumnWidthSize {
			get { return _columnWidthSize; }
			set {
				if (0 < value) {
					if (Columns["SIZE"] != null) {
						Columns["SIZE"].Width = value;
					}
					_columnWidthSize = value;
				}
			}
		}
		int _columnWidthDate = 120;
		//COLUMN_DATEの幅
		public int ColumnWidthDate {
			get { return _columnWidthDate; }
			set {
				if (0 < value) {
					if (Columns["DATE"] != null) {
						Columns["DATE"].Width = value;
					}
					_columnWidthDate = value;
				}
			}
		}
		int _columnWidthPath = 120;
		//COLUMN_PATHの幅
		public int ColumnWidthPath {
			get { return _columnWidthPath; }
			set {
				if (0 < value) {
					if (Columns["PATH"] != null) {
						Columns["PATH"].Width = value;
					}
					_columnWidthPath = value;
				}
			}
		}

		/// <summary>
		/// Each visibility setter rebuilds every column, even when the value is unchanged;
		/// SetColumnVisible changes all of them with a single rebuild.
		/// </summary>
		bool _columnViewTime = true;
		public bool ColumnViewTime {
			get { return _columnViewTime; } 
			set {
				_columnViewTime = value;
				RebuildColumn();
			}
		}
		bool _columnViewArtist = true;
		public bool ColumnViewArtist {
			get { return _columnViewArtist; } 
			set {
				_columnViewArtist = value;
				RebuildColumn();
			}
		}
		bool _columnViewAlbum = true;
		public bool ColumnViewAlbum {
			get { return _columnViewAlbum; } 
			set {
				_columnViewAlbum = value;
				RebuildColumn();
			}
		}
		bool _columnViewYear = false;
		public bool ColumnViewYear {
			get { return _columnViewYear; } 
			set {
				_columnViewYear = value;
				RebuildColumn();
			}
		}
		bool _columnViewComment = false;
		public bool ColumnViewComment {
			get { return _columnViewComment; } 
			set {
				_columnViewComment = value;
				RebuildColumn();
			}
		}
		bool _columnViewBit = false;
		public bool ColumnViewBit {
			get { return _columnViewBit; } 
			set {
				_columnViewBit = value;
				RebuildColumn();
			}
		}
		bool _columnViewRate = false;
		public bool ColumnViewRate {
			get { return _columnViewRate; } 
			set {
				_columnViewRate = value;
				RebuildColumn();
			}
		}
		bool _columnViewChannel = false;
		public bool ColumnViewChannel {
			get { return _columnViewChannel; } 
			set {
				_columnViewChannel = value;
				RebuildColumn();
			}
		}
		bool _columnViewSize = false;
		public bool ColumnViewSize {
			get { return _columnViewSize; } 
			set {
				_columnViewSize = value;
				RebuildColumn();
			}
		}
		bool _columnViewDate = false;
		public bool ColumnViewDate {
			get { return _columnViewDate; } 
			set {
				_columnViewDate = value;
				RebuildColumn();
			}
		}
		bool _columnViewPath = false;
		//COLUMN_FILEPATHの表示
		public bool ColumnViewPath {
			get { return _columnViewPath; } 
			set {
				_columnViewPath = value;
				RebuildColumn();
			}
		}

		int _sortColumnIndex = 1;

		int _dropTargetIndex = -1;
		bool _multiSelectMode = false;
		/// <summary>
		/// In this mode, Up and Down move only the focus, and X toggles the focused row's selection
		/// (see KeyDown). Turning the mode on changes nothing else. Turning it off collapses the
		/// selection to the focused row, or to row 0 when no row has focus.
		/// </summary>
		public bool MultiSelectMode {
			get { return _multiSelectMode; }
			set {
				if (_multiSelectMode != value) {
					_multiSelectMode = value;
					if (_multiSelectMode) {
						return;
					}
					//フォーカスを残して選択化
					this.BeginUpdate();
					for (int i = 0; i < _audioFileList.Count; i++) {
						if (Items[i].Focused) {
							Items[i].Selected = true;
							Items[i].EnsureVisible();
						} else {
							Items[i].Selected = false;
						}
					}
					//フォーカスが無かった場合は最初の項目に設定
					if (0 < _audioFileList.Count & FocusedItem == null) {
						Items[0].Selected = true;
						Items[0].Focused = true;
						Items[0].EnsureVisible();
					}
					this.EndUpdate();
					SelectFileChange();
				}
			}
		}
		/// <summary>
		/// In multi-select mode this is the focused row's path; otherwise it is the first selected
		/// row's path. It is "" when there is none.
		/// </summary>
		public string ActiveFile {
			get {
				if (_multiSelectMode) {
					if (FocusedItem != null) {
						return _audioFileList[FocusedItem.Index].FileName;
					} else {
						return "";
					}
				} else {
					if (this.SelectedCount != 0) {
						return _audioFileList[SelectedIndices[0]].FileName;
					} else {
						return "";
					}
				}
			}
		}
		/// <summary>
		/// Follows the same rules as ActiveFile, but returns the row index, or -1 when there is
		/// none.
		/// </summary>
		public int ActiveFileIndex {
			get {
				if (_multiSelectMode) {
					if (FocusedItem != null) {
						return FocusedItem.Index;
					} else {
						return -1;
					}
				} else {
					if (SelectedCount != 0) {
						return SelectedIndices[0];
					} else {
						return -1;
					}
				}
			}
		}

		/// <summary>
		/// Lowercase extensions, each ending in ';', matched by substring in GetAudioFiles. Until
		/// it is set, no file passes the check.
		/// </summary>
		public string AudioFileExt = "";
		//フォルダ再読み込み時にサブフォルダを検索するか
		bool _searchSub = false;
		/// <summary>
		/// Used as the subfolder setting for clipboard pastes and external drops; holding Ctrl
		/// alone during a drop forces subfolders on.
		/// </summary>
		public bool SearchSub {
			get { return _searchSub; }
			set { _searchSub = value; }
		}
		/// <summary>
		/// When false, sorting, deleting and accepting drag-enter are refused.
		/// </summary>
		public bool AllowControl = true;

		#endregion

		#region "カラム表示"
		/// <summary>
		/// Copies a user's column resize into the width field of the column found by key. The
		/// fields are written directly rather than through the properties, so the new width is not
		/// applied a second time.
		/// </summary>
		private void PlayListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			if (Columns["NAME"] != null && Columns["NAME"].Index == e.ColumnIndex) {
				_columnWidthName = Columns["NAME"].Width;
			} else if (Columns["TIME"] != null && Columns["TIME"].Index == e.ColumnIndex) {
				_columnWidthTime = Columns["TIME"].Width;
			} else if (Columns["ARTIST"] != null && Columns["ARTIST"].Index == e.ColumnIndex) {
				_columnWidthArtist = Columns["ARTIST"].Width;
			} else if (Columns["ALBUM"] != null && Columns["ALBUM"].Index == e.ColumnIndex) {
				_columnWidthAlbum = Columns["ALBUM"].Width;
			} else if (Columns["YEAR"] != null && Columns["YEAR"].Index == e.ColumnIndex) {
				_columnWidthYear = Columns["YEAR"].Width;
			} else if (Columns["COMMENT"] != null && Columns["COMMENT"].Index == e.ColumnIndex) {
				_columnWidthComment = Columns["COMMENT"].Width;
			} else if (Columns["BIT"] != null && Columns["BIT"].Index == e.ColumnIndex) {
				_columnWidthBit = Columns["BIT"].Width;
			} else if (Columns["RATE"] != null && Columns["RATE"].Index == e.ColumnIndex) {
				_columnWidthRate = Columns["RATE"].Width;
			} else if (Columns["CHANNEL"] != null && Columns["CHANNEL"].Index == e.ColumnIndex) {
				_columnWidthChannel = Columns["CHANNEL"].Width;
			} else if (Columns["SIZE"] != null && Columns["SIZE"].Index == e.ColumnIndex) {
				_columnWidthSize = Columns["SIZE"].Width;
			} else if (Columns["DATE"] != null && Columns["DATE"].Index == e.ColumnIndex) {
				_columnWidthDate = Columns["DATE"].Width;
			} else if (Columns["PATH"] != null && Columns["PATH"].Index == e.ColumnIndex) {
				_columnWidthPath = Columns["PATH"].Width;
			}
		}
		//列幅を他のリストビューと同期
		public void SyncColumnWidth(PlayListView plv)
		{
			// The widths go through the properties, so each one is applied to a visible column,
			// and values of 0 or less are ignored.
			this.ColumnWidthAlbum = plv.ColumnWidthAlbum;
			this.ColumnWidthArtist = plv.ColumnWidthArtist;
			this.ColumnWidthBit = plv.ColumnWidthBit;
			this.ColumnWidthChannel = plv.ColumnWidthChannel;
			this.ColumnWidthComment = plv.ColumnWidthComment;
			this.ColumnWidthDate = plv.ColumnWidthDate;
			this.ColumnWidthName = plv.ColumnWidthName;
			this.ColumnWidthRate = plv.ColumnWidthRate;
			this.ColumnWidthSize = plv.ColumnWidthSize;
			this.ColumnWidthTime = plv.ColumnWidthTime;
			this.ColumnWidthYear = plv.ColumnWidthYear;
			this.ColumnWidthPath = plv.ColumnWidthPath;
		}
		public void SyncColumnVisible(PlayListView plv)
		{
			SetColumnVisible(
				plv.ColumnViewTime,
				plv.ColumnViewArtist,
				plv.ColumnViewAlbum,
				plv.ColumnViewYear,
				plv.ColumnViewComment,
				plv.ColumnViewBit,
				plv.ColumnViewRate,
				plv.ColumnViewChannel,
				plv.ColumnViewSize,
				plv.ColumnViewDate,
				plv.ColumnViewPath
				);
		}
		public void SetColumnVisible(bool columnViewTime, bool columnViewArtist, bool columnViewAlbum, bool columnViewYear, bool columnViewComment, bool columnViewBit, bool columnViewRate, bool columnViewChannel, bool columnViewSize, bool columnViewDate, bool columnViewPath)
		{
			_columnViewTime = columnViewTime;
			_columnViewArtist = columnViewArtist;
			_columnViewAlbum = columnViewAlbum;
			_columnViewYear = columnViewYear;
			_columnViewComment = columnViewComment;
			_columnViewBit = columnViewBit;
			_columnViewRate = columnViewRate;
			_columnViewChannel = columnViewChannel;
			_columnViewSize = columnViewSize;
			_columnViewDate = columnViewDate;
			_columnViewPath = columnViewPath;
			RebuildColumn();
		}
		/// <summary>
		/// Row count is set to 0 while the columns are replaced, so no row is fetched with the old
		/// column layout. NAME always comes first, and the optional columns follow in a fixed order
		/// that must match the order of SubItems.Add in RetrieveVirtualItem. The original row count
		/// is restored at the end.
		/// </summary>
		private void RebuildColumn()
		{
			this.VirtualListSize = 0;
			this.BeginUpdate();
			Columns.Clear();
			Columns.Add("NAME", "名前", _columnWidthName);
			if (_columnViewTime) {
				Columns.Add("TIME", "時間", _columnWidthTime, HorizontalAlignment.Right, -1);
			}
			if (_columnViewArtist) {
				Columns.Add("ARTIST", "アーティスト", _columnWidthArtist);
			}
			if (_columnViewAlbum) {
				Columns.Add("ALBUM", "アルバム", _columnWidthAlbum);
			}
			if (_columnViewYear) {
				Columns.Add("YEAR", "年", _columnWidthYear);
			}
			if (_columnViewComment) {
				Columns.Add("COMMENT", "コメント", _columnWidthComment);
			}
			if (_columnViewBit) {
				Columns.Add("BIT", "ビット", _columnWidthBit, HorizontalAlignment.Right, -1);
			}
			if (_columnViewRate) {
				Columns.Add("RATE", "レート", _columnWidthRate, HorizontalAlignment.Right, -1);
			}
			if (_columnViewChannel) {
				Columns.Add("CHANNEL", "チャンネル", _columnWidthChannel, HorizontalAlignment.Center, -1);
			}
			if (_columnViewSize) {
				Columns.Add("SIZE", "サイズ", _columnWidthSize, HorizontalAlignment.Right, -1);
			}
			if (_columnViewDate) {
				Columns.Add("DATE", "更新日時", _columnWidthDate, HorizontalAlignment.Right, -1);
			}
			if (_columnViewPath) {
				Columns.Add("PATH", "ファイルパス", _columnWidthPath);
			}
			this.EndUpdate();
			this.VirtualListSize = _audioFileList.Count;
		}
		#endregion

		#region "マウスクリックでのファイル選択状態の移動処理"
		//フッカーよりも前の処理なのでAPIでは捕らえられない。
		private void PlayListView_Click(object sender, EventArgs e)
		{
			SelectFileChange();
		}

		/// <summary>
		/// True while DoDragDrop runs from this control. DragDrop uses it to tell a reorder inside
		/// the list from files dropped in from outside.
		/// </summary>
		private bool _dragNow = false;
		/// <summary>
		/// Point.Empty means no left-button press is pending, so a press at exactly (0,0) is
		/// treated the same as no press.
		/// </summary>
		System.Drawing.Point _dragStartPoint = Point.Empty;
		private void PlayListView_MouseDown(object sender, MouseEventArgs e)
		{
			//左ボタンでドラッグ開始点を記録
			if (e.Button == System.Windows.Forms.MouseButtons.Left) {
				_dragStartPoint = new Point(e.X, e.Y);
			}
		}
		private void PlayListView_MouseMove(object sender, MouseEventArgs e)
		{
			//ドラッグ開始点から移動8以下なら何もしない
			if (!_dragNow & _dragStartPoint != Point.Empty) {
				// The drag starts once the cursor moves more than 8 pixels on either axis.
				// Example: from (10,10) to (19,10) is 9 > 8 and starts it; to (18,10) does not.
				if (8 < Math.Abs(_dragStartPoint.X - e.X) | 8 < Math.Abs(_dragStartPoint.Y - e.Y)) {
					//ドラッグ＆ドロップ開始
					string[] FilePath = new string[this.SelectedCount];
					this.SelectedFiles.CopyTo(FilePath);
					System.Windows.Forms.DataObject dataObj = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, FilePath);
					_dragNow = true;
					// DoDragDrop blocks until the drop ends. A drop back onto this control runs
					// DragDrop during this call with _dragNow still true, so the reorder finishes
					// before this line returns.
					this.DoDragDrop(dataObj, DragDropEffects.Copy);
					_dragNow = false;
					_dragStartPoint = Point.Empty;
					SelectFileChange();
				}
			}
		}
		//ドラッグ＆ドロップで削除できないのでここでフック→SHELL操作からフック変更
		private void PlayListView_MouseLeave(object sender, EventArgs e)
		{
			// If a press is still pending when the pointer leaves the control, the drag starts at
			// once, without the 8-pixel test.
			if (!_dragNow & _dragStartPoint != Point.Empty) {
				//ドラッグ＆ドロップ開始
				string[] FilePath = new string[this.SelectedCount];
				this.SelectedFiles.CopyTo(FilePath);
				System.Windows.Forms.DataObject dataObj = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, FilePath);
				_dragNow = true;
				this.DoDragDrop(dataObj, DragDropEffects.Copy);
				_dragNow = false;
				_dragStartPoint = Point.Empty;
				SelectFileChange();
			}
		}

		/// <summary>
		/// Releasing the mouse clears all drag and auto-scroll state.
		/// </summary>
		private void PlayListView_MouseUp(object sender, MouseEventArgs e)
		{
			_dragNow = false;
			_dropTargetIndex = -1;
			_scrollSpeed = 0;
			_scrollTimer.Enabled = false;
			_dragStartPoint = Point.Empty;
			//検知が甘いので選択してなかったら再検知
			if (SelectedCount == 0) {
				SelectFileChange();
			}
		}
		#endregion

		#region "キー入力処理"
		private void PlayListView_KeyDown(object sender, KeyEventArgs e)
		{
			// When a scan is running, Escape cancels it and throws away the waiting requests; when
			// idle, it leaves multi-select mode. ListKeyDown is raised afterwards for every key,
			// including the ones marked handled.
			if (e.KeyCode == Keys.Escape) {
				//スレッド処理キャンセル
				if (_worker.IsBusy) {
					_waitFiles.Clear();
					_worker.CancelAsync();
				//フォーカスを残して選択化
				} else {
					MultiSelectMode = false;
				}
			} else if (e.KeyCode == Keys.Down & _multiSelectMode) {
				if (this.FocusedItem != null) {
					if (this.FocusedItem.Index < _audioFileList.Count - 1) {
						int i = this.FocusedItem.Index;
						this.Items[i + 1].Focused = true;
						this.Items[i + 1].EnsureVisible();
						SelectFileChange();
					}
				} else {
					if (_audioFileList.Count != 0) {
						this.Items[0].Focused = true;
						this.Items[0].EnsureVisible();
						SelectFileChange();
					}
				}
				this.Invalidate();
				e.Handled = true;
				e.SuppressKeyPress = true;
			} else if (e.KeyCode == Keys.Up & _multiSelectMode) {
				if (this.FocusedItem != null) {
					if (this.FocusedItem.Index > 0) {
						int i = this.FocusedItem.Index;
						this.Items[i - 1].Focused = true;
						this.Items[i - 1].EnsureVisible();
						SelectFileChange();
					}
				} else {
					if (_audioFileList.Count != 0) {
						this.Items[0].Focused = true;
						this.Items[0].EnsureVisible();
						SelectFileChange();
					}
				}
				this.Invalidate();
				e.Handled = true;
				e.SuppressKeyPress = true;
			//Xキーで選択の切り替え
			} else if (e.KeyCode == Keys.X) {
				// X toggles a selection only when the mode is already on, so the first press just
				// enters multi-select mode and the second press toggles the focused row.
				if (this.FocusedItem != null & _multiSelectMode) {
					if (this.FocusedItem.Selected) {
						this.FocusedItem.Selected = false;
					} else {
						this.FocusedItem.Selected = true;
					}
					SelectFileChange();
				}
				MultiSelectMode = true;
			}
			if (this.ListKeyDown != null) {
				this.ListKeyDown(this, e);
			}
		}
		//ファイル選択状態が変わったイベント
		private void SelectFileChange()
		{
			// Exactly one selected row sends that row's record. Zero or several selected rows send
			// an empty record, so handlers must use SelCount to tell these cases apart.
			if (SelectedCount == 1) {
				int index = SelectedIndices[0];
				if (SelectFileChanged != null) {
					SelectFileChanged(this, SelectedCount, _audioFileList[index]);
				}
			} else {
				if (SelectFileChanged != null) {
					AudioInfo.AudioFileInfo audioFile = new AudioInfo.AudioFileInfo();
					SelectFileChanged(this, SelectedCount, audioFile);
				}
			}
		}

		private void PlayListView_KeyUp(object sender, KeyEventArgs e)
		{
			// Navigation keys report the selection on key-up, after the ListView has moved it.
			if (e.KeyCode == Keys.Up | e.KeyCode == Keys.Down | e.KeyCode == Keys.PageUp | e.KeyCode == Keys.PageDown | e.KeyCode == Keys.Home | e.KeyCode == Keys.End) {
				SelectFileChange();
			}
		}

		private void PlayListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// An index outside the list leaves e.Item unset. Sub items are appended only for
			// visible columns, in the same order that RebuildColumn adds them, so both methods
			// must be changed together.
			if (0 <= e.ItemIndex && e.ItemIndex < _audioFileList.Count) {
				//タイトル列
				if (_audioFileList[e.ItemIndex].TagTitle != "") {
					e.Item = new ListViewItem(_audioFileList[e.ItemIndex].TagTitle, _audioFileList[e.ItemIndex].ImageIndex);
				} else {
					e.Item = new ListViewItem((System.IO.Path.GetFileName(_audioFileList[e.ItemIndex].FileName)), _audioFileList[e.ItemIndex].ImageIndex);
				}
				if (_useItemColor) {
					// The colour is chosen from the literal image index: 2 gets the no-file colour
					// and 0 the playing colour, with the row's style covering all its sub items.
					// Any other index turns off UseItemStyleForSubItems, so the tag columns can
					// keep _itemColorTag.
					switch (_audioFileList[e.ItemIndex].ImageIndex) {
						case 2:
							e.Item.ForeColor = _itemColorNofile;
							break;
						case 0:
							e.Item.ForeColor = _itemColorPlaying;
							break;
						default:
							e.Item.UseItemStyleForSubItems = false;
							e.Item.ForeColor = _itemColorTitle;
							break;
					}
				}

				//時間列
				if (_columnViewTime) {
					e.Item.SubItems.Add(MyUtil.ConvertTime(_audioFileList[e.ItemIndex].Duration));
				}

				//アーティスト列
				if (_columnViewArtist) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].TagArtist);
					if (_useItemColor) {
						e.Item.SubItems[e.Item.SubItems.Count - 1].ForeColor = _itemColorTag;
					}
				}

				//アルバム列
				if (_columnViewAlbum) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].TagAlbum);
					if (_useItemColor) {
						e.Item.SubItems[e.Item.SubItems.Count - 1].ForeColor = _itemColorTag;
					}
				}
				//年列
				if (_columnViewYear) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].TagYear);
					if (_useItemColor) {
						e.Item.SubItems[e.Item.SubItems.Count - 1].ForeColor = _itemColorTag;
					}
				}
				//COMMENT列
				if (_columnViewComment) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].TagComment);
					if (_useItemColor) {
						e.Item.SubItems[e.Item.SubItems.Count - 1].ForeColor = _itemColorTag;
					}
				}
				//ビット列
				if (_columnViewBit) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].Bit.ToString());
				}
				//Hz列
				if (_columnViewRate) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].Rate.ToString());
				}
				//CH列
				if (_columnViewChannel) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].Channel.ToString());
				}
				//SIZE列
				if (_columnViewSize) {
					e.Item.SubItems.Add(MyUtil.ConvertSize(_audioFileList[e.ItemIndex].FileSize, MyUtil.SiseStyle.ssAuto));
				}
				//更新日時列
				if (_columnViewDate) {
					// In a .NET format string, "/" and ":" are replaced by the culture's date and
					// time separators.
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].Date.ToString("yyyy/MM/dd HH:mm"));
				}
				//ファイルパス列
				if (_columnViewPath) {
					e.Item.SubItems.Add(_audioFileList[e.ItemIndex].FileName);
				}
				//背景色表示
				if (e.ItemIndex % 2 != 0 & _useStripeColor) {
					e.Item.BackColor = _backgroundColorStripe;
					for (int i = 0; i < e.Item.SubItems.Count; i++) {
						e.Item.SubItems[i].BackColor = _backgroundColorStripe;
					}
				}

			}
		}

		//フォーカス取得
		private void PlayListView_Enter(object sender, EventArgs e)
		{
			//どれも選択されていなかったら
			if (0 != Items.Count && SelectedCount == 0 && Control.MouseButtons == MouseButtons.None) {
				Items[0].Selected = true;
				Items[0].Focused = true;
				EnsureVisible(0);
			}

			SelectFileChange();

			this.ImeMode = ImeMode.Disable;
		}

		//Scroll用タイマー
		Timer _scrollTimer = new Timer();
		private void PlayListView_DragOver(object sender, DragEventArgs e)
		{
			Point PT = new Point(e.X, e.Y);
			PT = this.PointToClient(PT);
			// The top 22 client pixels scroll up, and the last 4 pixels above the control's bottom
			// edge scroll down; in either case the method returns before the hit test.
			if (PT.Y < 22) {
				//スクロール
				_scrollSpeed = -1;
				_scrollTimer.Enabled = true;
				return;
			} else if (this.Height - PT.Y < 4) {
				//スクロール
				_scrollSpeed = 1;
				_scrollTimer.Enabled = true;
				return;
			} else {
				//スクロール無し
				_scrollSpeed = 0;
				_scrollTimer.Enabled = false;
			}

			// Over an area with no row, the remembered drop-target row, if any, is deselected.
			ListViewItem Itm = this.GetItemAt(PT.X, PT.Y);
			if (Itm == null) {
				//非対象領域
				if (_dropTargetIndex != -1) {
					Items[_dropTargetIndex].Selected = false;
				}
			}
		}

		//ドラッグ＆ドロップ受付
		private void PlayListView_DragEnter(object sender, DragEventArgs e)
		{
			if (!AllowControl) {
				return;
			}
			//オーディオファイル、プレイリストからも受け入れ
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void PlayListView_DragLeave(object sender, EventArgs e)
		{
			if (_dropTargetIndex != -1) {
				Items[_dropTargetIndex].Selected = false;
				_dropTargetIndex = -1;
			}
		}

		private void PlayListView_DragDrop(object sender, DragEventArgs e)
		{
			// An internal drop moves the selected records. The target index is the row under the
			// cursor minus the selected rows above it, plus one if there were any. Example: rows
			// A–F, B and D selected, dropped on E (4): two selected rows lie above it, so 4 - 2 +
			// 1 = 3. After removal the list is A C E F, and the result is A C E B D F. Dropping on
			// A instead gives B D A C E F.
			if (_dragNow) {
				//ドロップした場所の次から割り込み
				Point PT = this.PointToClient(new Point(e.X, e.Y));
				ListViewItem Itm = this.GetItemAt(PT.X, PT.Y);
				int topIndex = this.TopItem.Index;
				int dropTargetIndex = 0;
				if (Itm != null) {
					dropTargetIndex = Itm.Index;
					//選択されているアイテムを除外
					int selectedMove = 0;
					for (int i = 0; i < Itm.Index; i++) {
						if (this.Items[i].Selected) {
							selectedMove++;
						}
					}
					dropTargetIndex -= selectedMove;
					//移動があったア場合+1
					if (selectedMove != 0) {
						dropTargetIndex++;
					}
				} else {
					// A drop outside any row gives -1, and the moved records are then appended at
					// the end.
					dropTargetIndex = -1;
				}

				this.BeginUpdate();
				//AddRangeだとValueを破棄するみたいなので使わない
				//リストを逆に検索
				//削除したインデックスの後のデータを保管
				List<AudioInfo.AudioFileInfo> audioInfoBefore = new List<AudioInfo.AudioFileInfo>();
				// The list is walked backwards so that RemoveAt doesn't shift rows still to be
				// checked, and Insert(0) keeps the moved records in their original order.
				for (int i = _audioFileList.Count - 1; i >= 0; i += -1) {
					if (this.Items[i].Selected) {
						audioInfoBefore.Insert(0, _audioFileList[i]);
						_audioFileList.RemoveAt(i);
					}
				}
				// The target is clamped to the shortened list, so an insertion point past the end
				// becomes an append.
				if (_audioFileList.Count < dropTargetIndex) {
					dropTargetIndex = _audioFileList.Count;
				}
				//After外使用して新しいインデックスを記録
				int j = 0;
				List<int> slist = new List<int>();
				for (int i = 0; i < audioInfoBefore.Count; i++) {
					//IndexがNothingならビークリック＝追加
					if (0 <= dropTargetIndex) {
						_audioFileList.Insert(dropTargetIndex + j, audioInfoBefore[i]);
						slist.Add(dropTargetIndex + j);
						j++;
					} else {
						_audioFileList.Add(audioInfoBefore[i]);
						slist.Add(_audioFileList.Count - 1);
					}
				}
				//再表示
				this.VirtualListSize = 0;
				this.VirtualListSize = _audioFileList.Count;
				foreach (int index in slist) {
					this.Items[index].Selected = true;
				}
				if (this.SelectedCount != 0) {
					this.Items[this.SelectedIndices[0]].Focused = true;
				}
				//下位からTopが入れ替わる子を防止
				this.Items[_audioFileList.Count - 1].EnsureVisible();
				this.Items[topIndex].EnsureVisible();
				this.EndUpdate();
				_dragNow = false;
				if (EditList != null) {
					EditList(this);
				}
				//ファイル外部ドロップでのリスト編集
			} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// Holding Ctrl alone forces a subfolder scan. The dropped paths are then queued or
				// started exactly as AddFiles(List<string>, bool) does.
				bool subDir = this.SearchSub;
				if (Control.ModifierKeys == Keys.Control) {
					subDir = true;
				}
				if (_worker.IsBusy) {
					foreach (string filename in (string[])e.Data.GetData(DataFormats.FileDrop)) {
						AddData data = new AddData();
						data.Filename = filename;
						data.SearchSubDirectories = subDir;
						_waitFiles.Add(data);
					}
				} else {
					foreach (string filename in (string[])e.Data.GetData(DataFormats.FileDrop)) {
						AddData data = new AddData();
						data.Filename = filename;
						data.SearchSubDirectories = subDir;
						_addFiles.Add(data);
					}
					if (AddFileStart != null) {
						AddFileStart(this);
					}
					_worker.RunWorkerAsync();
				}
			}
		}
		#endregion

		#region "ドラッグ時のスクロール"
		//ドラッグ&ドロップ時にスクロールさせるタイマー
		int _scrollSpeed = 0;
		private void ScrollTimer_Tick(object sender, EventArgs e)
		{
			// Scrolling continues only while the left button is held; otherwise the timer stops.
			// Message 522 is sent with (-120 * _scrollSpeed) << 16 as its word parameter, since *
			// binds tighter than <<. Speed -1 gives 7864320, and speed 1 gives -7864320.
			if (Control.MouseButtons == MouseButtons.Left) {
				ShellAPI.SendMessage(this.Handle, 522, -120 * _scrollSpeed << 16, System.IntPtr.Zero);
			} else {
				_scrollSpeed = 0;
				_scrollTimer.Enabled = false;
			}
		}
		#endregion

		#region "編集操作（コピー/貼付け/選択反転/ファイルリストの読み書き）"

		//クリップボードにファイルをコピー（別プレイリストビューへの移動処理等に使用）
		public void CopyToClipboard()
		{
			// Uses the same file-drop format as the drag source, so the files can be pasted into
			// another PlayListView or dropped into other programs.
			if (SelectedCount != 0) {
				string[] FilePath = new string[this.SelectedCount];
				this.SelectedFiles.CopyTo(FilePath);
				System.Windows.Forms.IDataObject dataObj = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, FilePath);
				Clipboard.SetDataObject(dataObj);
			}
		}
		//クリップボードにファイルパスをコピー
		public void CopyPathToClipboard()
		{
			// Writes one path per line, with a trailing newline. The true argument asks the
			// clipboard to keep the text after the application exits.
			if (SelectedCount != 0) {
				string str = "";
				foreach (string filename in this.SelectedFiles) {
					str = str + filename + System.Environment.NewLine;
				}
				Clipboard.SetDataObject(str, true);
			}
		}
		//クリップボード貼り付け
		public void FileCopyFromClipboard()
		{
			System.Windows.Forms.IDataObject dataObj = System.Windows.Forms.Clipboard.GetDataObject();
			// When the clipboard holds no file list, this cast yields null and nothing is added.
			string[] fileList = (string[])dataObj.GetData(System.Windows.Forms.DataFormats.FileDrop);
			if (fileList != null) {
				List<string> strList = new List<string>();
				foreach (string FileName in fileList) {
					strList.Add(FileName);
				}
				if (fileList != null) {
					// Adding is asynchronous, so the focus and selection code below runs before
					// the pasted files appear in the list.
					AddFiles(strList, SearchSub);
					if (SelectedCount != 0) {
						this.Items[this.SelectedIndices[0]].Focused = true;
						this.Items[this.SelectedIndices[0]].EnsureVisible();
					}
					SelectFileChange();
				}
			}
		}
		//選択を反対にする
		public void SelectReverse()
		{
			// Every row's selection is flipped, and the focus moves to the first selected row, if
			// there is one.
			for (int i = 0; i < _audioFileList.Count; i++) {
				if (Items[i].Selected) {
					Items[i].Selected = false;
				} else {
					Items[i].Selected = true;
				}
			}
			if (SelectedCount != 0) {
				this.Items[this.SelectedIndices[0]].Focused = true;
				this.Items[this.SelectedIndices[0]].EnsureVisible();
			}
			SelectFileChange();
		}
		public bool LoadPlaylist(string fileName)
		{
			// The loader receives the field by ref and can replace the list object. The view is
			// resized and the path stored only when it reports success.
			if (AudioInfo.LoadXMLDatabase(fileName, ref _audioFileList)) {
				this.VirtualListSize = 0;
				this.VirtualListSize = _audioFileList.Count;
				_playlistPath = fileName;
				return true;
			} else {
				return false;
			}
		}
		public bool SavePlaylist(string fileName)
		{
			// The stored path changes only when saving succeeds.
			if (AudioInfo.SaveXMLDatabase(fileName, _audioFileList)) {
				_playlistPath = fileName;
				return true;
			} else {
				return false;
			}
		}
		//全てクリア（クリア時にプレイリストパスの初期化有無を選択）
		public void ClearAll(bool ClearPath)
		{
			// ClearPath decides whether the playlist path is forgotten; the records are cleared in
			// both cases.
			if (ClearPath) {
				_playlistPath = "";
			}
			_audioFileList.Clear();
			this.VirtualListSize = 0;
			SelectFileChange();
		}
		#endregion

		#region "リスト操作" 

		/// <summary>
		/// This is the single store behind every row. DeleteSelection may replace it with a new
		/// list, and LoadPlaylist may replace it through the loader.
		/// </summary>
		private List<AudioInfo.AudioFileInfo> _audioFileList;


		//全てのイメージ完了インデックスをリセット
		public void ResetImageIndex()
		{
			// Playing and played marks go back to -1, and no-file marks stay. Like every
			// ImageIndex change in this class, the record is read, changed and written back.
			for (int i = 0; i < _audioFileList.Count; i++) {
				if (_audioFileList[i].ImageIndex == _playingImage | _audioFileList[i].ImageIndex == _playedImage) {
					AudioInfo.AudioFileInfo dat = _audioFileList[i];
					dat.ImageIndex = -1;
					_audioFileList[i] = dat;
				}
			}
			this.Invalidate();
		}
		//再生中に再生不可になった場合の処理
		public void SetNofileIndex(int nofileIndex)
		{
			// An index outside 0..Count-1 is ignored.
			if (nofileIndex >= 0 && _audioFileList.Count - 1 >= nofileIndex) {
				AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();
				dat = _audioFileList[nofileIndex];
				dat.ImageIndex = _nofileImage;
				//NoFile_Image
				_audioFileList[nofileIndex] = dat;
				this.Invalidate();
			}
		}

		//指定の物以外のイメージインデックスを未再生に戻す
		public void SetFirstPlayIndex(int playIndex)
		{
			AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();
			for (int i = 0; i < _audioFileList.Count; i++) {
				//playIndexの場合で、再生中に設定
				if (i == playIndex) {
					dat = _audioFileList[i];
					dat.ImageIndex = _playingImage;
					_audioFileList[i] = dat;
				} else if (_audioFileList[i].ImageIndex == _playingImage | _audioFileList[i].ImageIndex == _playedImage) {
					dat = _audioFileList[i];
					dat.ImageIndex = -1;
					_audioFileList[i] = dat;
				}
			}
			this.Invalidate();
		}
		//ファイルの再生完了→次ファイルの作業を行う
		public bool GetNextPlayFile(PlayMode playMode)
		{
			if (_audioFileList.Count == 0) {
				return false;
			}
			AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();

			//ループ処理を併せもつ場合
			if (playMode == PlayMode.pmNormal | playMode == PlayMode.pmLoop) {
				//再生中の音声ファイルの次の音声ファイルインデックス
				int playingIndex = -1;
				for (int i = 0; i < _audioFileList.Count; i++) {
					if (_audioFileList[i].ImageIndex == _playingImage) {
						playingIndex = i;
						break;
					}
				}
				//再生中の音声ファイルから
				int nextPlayIndex = -1;
				if (playingIndex != -1) {
					// The scan starts at the playing row itself; since that row is not -1, the
					// first real candidate is the row after it.
					for (int i = playingIndex; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == -1) {
							nextPlayIndex = i;
							break;
						}
					}
				}
				//無かったらプレイリストの先頭から
				//インデックスが0以下
				if (nextPlayIndex == -1) {
					// Even in Normal mode, the search wraps to the top, so unplayed rows above the
					// playing one are played before the list is considered finished.
					for (int i = 0; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == -1) {
							nextPlayIndex = i;
							break;
						}
					}
				}
				//次の音声ファイルがあったら再生
				if (nextPlayIndex != -1) {
					//再生中の音声ファイルの再生中インデックスを再生済みインデックスに変更（ファイルが無いときに再生済みも作らない）
					int i;
					for (i = 0; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == _playingImage) {
							dat = _audioFileList[i];
							dat.ImageIndex = _playedImage;
							_audioFileList[i] = dat;
							break;
						}
					}
					//次の音声ファイルを再生
					string fileName = _audioFileList[nextPlayIndex].FileName;
					bool PlaySuccess = false;
					if (FindNextPlayFile != null) {
						FindNextPlayFile(this, fileName, ref PlaySuccess);
						if (PlaySuccess) {
							dat = _audioFileList[nextPlayIndex];
							dat.ImageIndex = _playingImage;
							_audioFileList[nextPlayIndex] = dat;
							this.Invalidate();
							return true;
						} else {
							dat = _audioFileList[nextPlayIndex];
							dat.ImageIndex = _nofileImage;
							_audioFileList[nextPlayIndex] = dat;
							this.Invalidate();
							bool rtn = GetNextPlayFile(playMode);
							return rtn;
						}
					}
					// Without a FindNextPlayFile handler, the old playing row has already been
					// marked played, and false is returned.
					return false;
					//無かったら
				} else {
					//通常モードの場合は終了へ
					if (playMode == PlayMode.pmNormal) {
						// Normal mode is finished: the play marks are cleared so the next start
						// begins fresh.
						ResetImageIndex();
						return false;
						//ループモードの場合未再生項目をひたすら再生
					} else {
						//音声ファイルリストの中の次の音声ファイルを再生
						nextPlayIndex = -1;
						// Loop mode resets every row that is not no-file, including the one that
						// was playing, and restarts from the first of them. If every row is
						// no-file, it returns false.
						for (int i = 0; i < _audioFileList.Count; i++) {
							if (_audioFileList[i].ImageIndex != _nofileImage) {
								dat = _audioFileList[i];
								dat.ImageIndex = -1;
								_audioFileList[i] = dat;
								if (nextPlayIndex == -1) {
									nextPlayIndex = i;
								}
							}
						}
						if (nextPlayIndex != -1) {
							string fileName = _audioFileList[nextPlayIndex].FileName;
							bool PlaySuccess = false;
							if (FindNextPlayFile != null) {
								FindNextPlayFile(this, fileName, ref PlaySuccess);
								if (PlaySuccess) {
									dat = _audioFileList[nextPlayIndex];
									dat.ImageIndex = _playingImage;
									_audioFileList[nextPlayIndex] = dat;
									this.Invalidate();
									return true;
								} else {
									dat = _audioFileList[nextPlayIndex];
									dat.ImageIndex = _nofileImage;
									_audioFileList[nextPlayIndex] = dat;
									this.Invalidate();
									bool rtn = GetNextPlayFile(playMode);
									return rtn;
								}
							}
							return false;
						} else {
							return false;
						}
					}
				}
				//Randamモードの再生
			} else if (playMode == PlayMode.pmRandom | playMode == PlayMode.pmLoopRandom) {
				//音声ファイルリストの中の再生が完了してない音声ファイルをリストアップ
				List<int> playingList = new List<int>();
				// Candidates are the rows still at -1. r.Next(n) returns an index from 0 to n - 1
				// into this candidate list.
				for (int i = 0; i < _audioFileList.Count; i++) {
					if (_audioFileList[i].ImageIndex == -1) {
						playingList.Add(i);
					}
				}
				//別の再生中の音声ファイルの再生中インデックスを再生済みインデックスに変更
				if (playingList.Count != 0) {
					int i;
					for (i = 0; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == _playingImage) {
							dat = _audioFileList[i];
							dat.ImageIndex = _playedImage;
							_audioFileList[i] = dat;
							break;
						}
					}
					//未再生ファイルからランダムで一つ再生
					Random r = new Random();
					int PlayListIndex = r.Next(playingList.Count);
					string fileName = _audioFileList[playingList[PlayListIndex]].FileName;
					bool PlaySuccess = false;
					if (FindNextPlayFile != null) {
						FindNextPlayFile(this, fileName, ref PlaySuccess);
						if (PlaySuccess) {
							dat = _audioFileList[playingList[PlayListIndex]];
							dat.ImageIndex = _playingImage;
							_audioFileList[playingList[PlayListIndex]] = dat;
							this.Invalidate();
							return true;
						} else {
							dat = _audioFileList[playingList[PlayListIndex]];
							dat.ImageIndex = _nofileImage;
							_audioFileList[playingList[PlayListIndex]] = dat;
							this.Invalidate();
							bool rtn = GetNextPlayFile(playMode);
							return rtn;
						}
					}
					return false;
					//無かったら
				} else {
					// Random mode ends with the marks cleared. LoopRandom resets every row that is
					// not no-file and picks again, so the file that just played can come up again
					// at once.
					if (playMode == PlayMode.pmRandom) {
						//通常モードの場合は終了へ
						ResetImageIndex();
						return false;
					} else {
						//ループモードの場合未再生項目をひたすら再生
						//音声ファイルリストの中の再生が完了してない音声ファイルをリストアップ
						for (int i = 0; i < _audioFileList.Count; i++) {
							if (_audioFileList[i].ImageIndex != _nofileImage) {
								dat = _audioFileList[i];
								dat.ImageIndex = -1;
								_audioFileList[i] = dat;
								playingList.Add(i);
							}
						}
						// A list where every row is no-file ends here, which also stops the
						// recursion on repeated failures.
						if (playingList.Count == 0) {
							return false;
						}
						//ランダムで一つ再生
						Random r = new Random();
						int PlayListIndex = r.Next(playingList.Count);
						string fileName = _audioFileList[playingList[PlayListIndex]].FileName;
						bool PlaySuccess = false;
						if (FindNextPlayFile != null) {
							FindNextPlayFile(this, fileName, ref PlaySuccess);
							if (PlaySuccess) {
								dat = _audioFileList[playingList[PlayListIndex]];
								dat.ImageIndex = _playingImage;
								_audioFileList[playingList[PlayListIndex]] = dat;
								this.Invalidate();
								return true;
							} else {
								dat = _audioFileList[playingList[PlayListIndex]];
								dat.ImageIndex = _nofileImage;
								_audioFileList[playingList[PlayListIndex]] = dat;
								this.Invalidate();
								bool rtn = GetNextPlayFile(playMode);
								return rtn;
							}
						}
						return false;
					}
				}
			} else {
				return false;
			}
		}
		//ファイルの再生完了→戻る作業を行う
		public bool GetBackPlayFile(PlayListView.PlayMode playMode)
		{
			if (_audioFileList.Count == 0) {
				return false;
			}
			AudioInfo.AudioFileInfo dat = new AudioInfo.AudioFileInfo();

			//ループ処理を併せもつ場合
			if (playMode == PlayMode.pmNormal | playMode == PlayMode.pmLoop) {
				//再生中の音声ファイルのインデックス
				int playingIndex = -1;
				int i;
				for (i = 0; i < _audioFileList.Count; i++) {
					if (_audioFileList[i].ImageIndex == _playingImage) {
						playingIndex = i;
						break;
					}
				}
				//再生中の音声ファイルより前で再生済み
				int prePlayIndex = -1;
				if (playingIndex != -1) {
					for (i = playingIndex; i >= 0; i += -1) {
						if (_audioFileList[i].ImageIndex == _playedImage) {
							prePlayIndex = i;
							break;
						}
					}
				}
				//無かったら後ろから
				if (prePlayIndex == -1) {
					for (i = _audioFileList.Count - 1; i >= 0; i += -1) {
						if (_audioFileList[i].ImageIndex == _playedImage) {
							prePlayIndex = i;
							break;
						}
					}
				}
				//次の音声ファイルがあったら再生
				if (prePlayIndex != -1) {
					//再生中の音声ファイルの元々の場所を未再生に戻す
					for (i = 0; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == _playingImage) {
							dat = _audioFileList[i];
							dat.ImageIndex = -1;
							_audioFileList[i] = dat;
							break;
						}
					}
					//直近の音声ファイルを再生
					string fileName = _audioFileList[prePlayIndex].FileName;
					bool PlaySuccess = false;
					if (FindNextPlayFile != null) {
						FindNextPlayFile(this, fileName, ref PlaySuccess);
						if (PlaySuccess) {
							dat = _audioFileList[prePlayIndex];
							dat.ImageIndex = _playingImage;
							_audioFileList[prePlayIndex] = dat;
							this.Invalidate();
							return true;
						} else {
							dat = _audioFileList[prePlayIndex];
							dat.ImageIndex = _nofileImage;
							_audioFileList[prePlayIndex] = dat;
							this.Invalidate();
							bool rtn = GetBackPlayFile(playMode);
							return rtn;
						}
					}
					return false;
					//無かったら
				} else {
					return false;
				}
			} else if (playMode == PlayMode.pmRandom | playMode == PlayMode.pmLoopRandom) {
				//音声ファイルリストの中の再生済みの音声ファイルをリストアップ
				List<int> playedList = new List<int>();
				for (int i = 0; i < _audioFileList.Count; i++) {
					if (_audioFileList[i].ImageIndex == _playedImage) {
						playedList.Add(i);
					}
				}
				//再生済みの音声ファイルがあれば再生
				if (playedList.Count != 0) {
					//再生中の音声ファイルを未再生に戻す
					int i;
					for (i = 0; i < _audioFileList.Count; i++) {
						if (_audioFileList[i].ImageIndex == _playingImage) {
							dat = _audioFileList[i];
							dat.ImageIndex = -1;
							_audioFileList[i] = dat;
							break;
						}
					}
					//再生済の音声ファイルの中からランダムで一つ再生
					Random r = new Random();
					int PlayListIndex = r.Next(playedList.Count);
					string fileName = _audioFileList[playedList[PlayListIndex]].FileName;
					bool PlaySuccess = false;
					if (FindNextPlayFile != null) {
						FindNextPlayFile(this, fileName, ref PlaySuccess);
						if (PlaySuccess) {
							dat = _audioFileList[playedList[PlayListIndex]];
							dat.ImageIndex = _playingImage;
							_audioFileList[playedList[PlayListIndex]] = dat;
							this.Invalidate();
							return true;
						} else {
							dat = _audioFileList[playedList[PlayListIndex]];
							dat.ImageIndex = _nofileImage;
							_audioFileList[playedList[PlayListIndex]] = dat;
							this.Invalidate();
							bool rtn = GetBackPlayFile(playMode);
							return rtn;
						}
					}
					return false;
					//無かったら
				} else {
					//ループモードも終了へ
					return false;
				}
			} else {
				return false;
			}
		}
		#endregion
	}
}
