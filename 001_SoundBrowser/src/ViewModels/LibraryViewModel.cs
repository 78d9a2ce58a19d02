/*
 * Keeps the sound library and its groups in static shared state and reads and writes them as a
 * tagged binary file. Loading, adding and refreshing each run on their own BackgroundWorker. Their
 * completion handlers merge the results, raise the update events and then run any file additions
 * that were queued while a worker was busy. The editing methods change models in place and set a
 * dirty flag that SaveLibrary checks. Most public methods do nothing, or show a message, until a
 * load has finished and set the loaded flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.IO;

using WpfLibrary.Components;

namespace SoundBrowser.ViewModels
{
	/// <summary>
	/// All state is static, so every window shares one library, one group list and one set of
	/// workers. LoadLibrary must finish before the other entry points accept work.
	/// </summary>
	public static class LibraryViewModel
	{
		#region Enum

		/// <summary>
		/// Derived from the three workers' IsBusy flags; it is never stored.
		/// </summary>
		public enum LibraryStatuses
		{
			Idle,
			Loading,
			Adding,
			Updating,
		}

		#endregion

		#region Constant

		/// <summary>ライブラリのデータバージョン</summary>
		private const int LIBRARY_DATA_VERSION = 1;

		#endregion

		#region Delegate

		/// <summary>ライブラリが更新された時に呼ばれる</summary>
		/// <param name="updatedDirectories">更新されたフォルダ</param>
		public delegate void LibraryUpdatedHandler(List<string> updatedDirectories);

		/// <summary>ライブラリの更新が進んだ時に呼ばれる</summary>
		/// <param name="percent">ライブラリ更新率</param>
		/// <param name="path">読み込み中のファイル</param>
		public delegate void LibraryUpdateProgressHandler(int percent, string path);

		#endregion

		#region Event

		/// <summary>ライブラリが更新された時に発生する</summary>
		public static event LibraryUpdatedHandler LibraryUpdated = null;

		/// <summary>ライブラリの更新が進んだ時に発生する</summary>
		public static event LibraryUpdateProgressHandler LibraryUpdateProgress = null;

		/// <summary>ライブラリの状態が変わる時に発生する</summary>
		public static event EventHandler LibraryUpdateStart = null;

		/// <summary>ライブラリの状態が変わり終わった時に発生する</summary>
		public static event EventHandler LibraryUpdateEnd = null;

		/// <summary>グループが更新された時に発生する</summary>
		public static event EventHandler GroupsUpdated = null;

		#endregion

		#region Property

		/// <summary>ライブラリの状態を表す</summary>
		public static LibraryStatuses LibraryStatus
		{
			get
			{
				// Checked in order load, add, update, so the first busy worker found decides the
				// status.
				if (_loadWorker.IsBusy) return LibraryStatuses.Loading;
				if (_addWorker.IsBusy) return LibraryStatuses.Adding;
				if (_updateWorker.IsBusy) return LibraryStatuses.Updating;

				return LibraryStatuses.Idle;
			}
		}

		/// <summary>読み込まれたライブラリを表す。</summary>
		private static Models.LibraryDataModelCollection _library;

		/// <summary>読み込まれたライブラリを表す。</summary>
		public static Models.LibraryDataModelCollection Library
		{
			// Returns the live collection that the workers and edit methods change, not a
			// snapshot.
			get { return _library; }
		}

		/// <summary>読み込まれたグループを表す。</summary>
		private static Models.LibraryGroupModelCollection _groups;

		/// <summary>読み込まれたグループを表す。</summary>
		public static Models.LibraryGroupModelCollection Groups
		{
			get { return _groups; }
		}

		/// <summary>更新率</summary>
		public static int UpdatePercentage
		{
			get { return _updatePercentage; }
		}

		/// <summary>現在読み込んでいるパス</summary>
		public static string UpdatePath
		{
			get { return _updatePath; }
		}

		/// <summary>読み込まれているかどうか</summary>
		public static bool IsLibraryLoaded
		{
			get { return _isLibraryLoaded; }
		}

		/// <summary>変更データ</summary>
		private static Models.LibraryDataModelCollection _tempLibrary;

		/// <summary>更新データ</summary>
		private static Models.LibraryDataModelCollection _updateModels;

		/// <summary>読み込みWorker</summary>
		private static BackgroundWorker _loadWorker;

		/// <summary>追加Worker</summary>
		private static BackgroundWorker _addWorker;

		/// <summary>更新Worker</summary>
		private static BackgroundWorker _updateWorker;

		/// <summary>更新するファイルリスト</summary>
		private static List<string> _processFiles;

		/// <summary>更新したフォルダリスト</summary>
		private static List<string> _updatedDirs;

		/// <summary>更新したファイルリスト</summary>
		private static List<string> _updatedFiles;

		/// <summary>読み込んだカウント</summary>
		private static int _progressCount;

		/// <summary>更新が終わった後のファイル追加リスト</summary>
		private static List<string> _tempFiles;

		/// <summary>更新率</summary>
		private static int _updatePercentage;

		/// <summary>現在読み込んでいるパス</summary>
		private static string _updatePath;

		/// <summary>初期化されているかどうか</summary>
		private static bool _isInitialized;

		/// <summary>読み込まれているかどうか</summary>
		private static bool _isLibraryLoaded;

		/// <summary>Checkメソッド用の一時キー</summary>
		private static List<string> _checkKeys;

		/// <summary>Checkメソッド用の一時パス</summary>
		private static string _checkDirectory;

		/// <summary>編集されたかどうか</summary>
		private static bool _isEdited;

		#endregion

		#region Initialize

		static LibraryViewModel()
		{
			// The workers, lists and collections are all created here, so the later code can clear
			// and reuse them without null checks.
			_tempLibrary = new Models.LibraryDataModelCollection();
			_updateModels = new Models.LibraryDataModelCollection();
			_loadWorker = new BackgroundWorker();
			_addWorker = new BackgroundWorker();
			_updateWorker = new BackgroundWorker();
			_processFiles = new List<string>();
			_updatedDirs = new List<string>();
			_updatedFiles = new List<string>();
			_progressCount = 0;
			_tempFiles = new List<string>();
			_isInitialized = false;
			_checkKeys = new List<string>();
			_checkDirectory = string.Empty;
			_isEdited = false;

			_library = new Models.LibraryDataModelCollection();
			_groups = new Models.LibraryGroupModelCollection();
			_updatePercentage = 0;
			_updatePath = string.Empty;
			_isLibraryLoaded = false;

			// The flag is set false just above, so this block runs every time the static
			// constructor runs, which is once.
			if (!_isInitialized)
			{
				// Progress reporting and cancellation are enabled on all three workers; Cancel and
				// the ReportProgress calls depend on this.
				_loadWorker.WorkerReportsProgress = true;
				_loadWorker.WorkerSupportsCancellation = true;
				_loadWorker.DoWork += new DoWorkEventHandler(_loadWorker_DoWork);
				_loadWorker.ProgressChanged += new ProgressChangedEventHandler(_loadWorker_ProgressChanged);
				_loadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_loadWorker_RunWorkerCompleted);

				_addWorker.WorkerReportsProgress = true;
				_addWorker.WorkerSupportsCancellation = true;
				_addWorker.DoWork += new DoWorkEventHandler(_addWorker_DoWork);
				_addWorker.ProgressChanged += new ProgressChangedEventHandler(_addWorker_ProgressChanged);
				_addWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_addWorker_RunWorkerCompleted);

				_updateWorker.WorkerReportsProgress = true;
				_updateWorker.WorkerSupportsCancellation = true;
				_updateWorker.DoWork += new DoWorkEventHandler(_updateWorker_DoWork);
				_updateWorker.ProgressChanged += new ProgressChangedEventHandler(_updateWorker_ProgressChanged);
				_updateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_updateWorker_RunWorkerCompleted);
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// ライブラリ一覧を読み込む
		/// </summary>
		/// <param name="filename">ライブラリファイル名</param>
		public static void LoadLibrary(string filename)
		{
			// Listeners hear of the start before the worker is queued. LibraryUpdateEnd follows
			// from the load completion handler.
			if (LibraryUpdateStart != null) LibraryUpdateStart.Invoke(null, null);

			// Calling this while the load worker is still busy makes BackgroundWorker throw
			// InvalidOperationException.
			_loadWorker.RunWorkerAsync(filename);
		}

		/// <summary>
		/// ライブラリを保存する
		/// </summary>
		/// <param name="filename">ファイル名</param>
		public static void SaveLibrary(string filename)
		{
			// Nothing is written unless an edit has set the dirty flag and a load has completed,
			// so an unchanged library keeps its old file.
			if (!_isEdited || !_isLibraryLoaded) return;

			// FileMode.Create truncates any existing file, so the whole library is rewritten each
			// time.
			using (var writer = new BinaryWriter(new FileStream(filename, FileMode.Create)))
			{
				// Holds the stream offset of the current DATA block's length placeholder, so it
				// can be patched once the block's size is known.
				long pos = 0;

				// Index
				writer.Write('S');
				// BinaryWriter writes chars in UTF-8 by default, so each ASCII tag letter takes
				// one byte and every tag is four bytes long. The load code reads tags back four
				// bytes at a time.
				writer.Write('B');
				writer.Write('L');
				writer.Write('B');
				writer.Write((int)LIBRARY_DATA_VERSION);

				// GROUP
				writer.Write('G');
				writer.Write('P');
				writer.Write('C');
				writer.Write('T');
				// The count is written before the blocks, and the reader loops exactly this many
				// times over the group blocks.
				writer.Write((int)_groups.Count());
				{
					foreach (var group in _groups)
					{
						writer.Write('D');
						writer.Write('A');
						writer.Write('T');
						writer.Write('A');
						// The position is taken before the zero placeholder is written, so the
						// patched length includes the four bytes of the length field itself.
						pos = writer.BaseStream.Position;
						writer.Write((int)0);

						writer.Write('G');
						writer.Write('P');
						writer.Write('I');
						writer.Write('D');
						// Each fixed-size field is written as tag, byte length, then value; the
						// length 4 here matches one Int32.
						writer.Write((int)4);
						writer.Write((int)group.GroupID);

						writer.Write('G');
						writer.Write('P');
						writer.Write('N');
						writer.Write('A');
						// The reader decodes this payload with ConvertCharUTF16, using the byte
						// count written just before it.
						var groupName = Utility.ConvertByte(group.GroupName);
						writer.Write((int)groupName.Length);
						writer.Write(groupName);

						// Worked example: a name of 6 bytes gives GPID 12 bytes plus GPNA 14 bytes
						// plus the 4-byte length field, so 30 is written back.
						long length = writer.BaseStream.Position - pos;
						// Jumps back to the placeholder, overwrites it with the real length, then
						// returns to the end so the next block is appended.
						writer.Seek((int)pos, SeekOrigin.Begin);
						writer.Write((int)length);
						writer.Seek(0, SeekOrigin.End);
					}
				}

				// LibraryData
				writer.Write('L');
				writer.Write('B');
				writer.Write('C');
				writer.Write('T');
				// The library section repeats the group layout: a count, then one DATA block per
				// model, each a run of tagged fields.
				writer.Write((int)_library.Count());
				{
					foreach (var model in _library)
					{
						writer.Write('D');
						writer.Write('A');
						writer.Write('T');
						writer.Write('A');
						pos = writer.BaseStream.Position;
						writer.Write((int)0);

						writer.Write('A');
						writer.Write('L');
						writer.Write('B');
						writer.Write('M');
						var albumByte = Utility.ConvertByte(model.Album);
						writer.Write((int)albumByte.Length);
						writer.Write(albumByte);

						writer.Write('A');
						writer.Write('L');
						writer.Write('B');
						writer.Write('A');
						var albumArtistByte = Utility.ConvertByte(model.AlbumArtist);
						writer.Write((int)albumArtistByte.Length);
						writer.Write(albumArtistByte);

						writer.Write('A');
						writer.Write('R');
						writer.Write('T');
						writer.Write('I');
						var artistByte = Utility.ConvertByte(model.Artist);
						writer.Write((int)artistByte.Length);
						writer.Write(artistByte);

						writer.Write('B');
						writer.Write('I');
						writer.Write('T');
						writer.Write(' ');
						// Stored as 4 bytes; the reader reads BIT, BITR, CHAN and RATE back with
						// ConvertInt.
						writer.Write((int)4);
						writer.Write((int)model.Bit);

						writer.Write('B');
						writer.Write('I');
						writer.Write('T');
						writer.Write('R');
						writer.Write((int)4);
						writer.Write((int)model.Bitrate);

						writer.Write('C');
						writer.Write('H');
						writer.Write('A');
						writer.Write('N');
						writer.Write((int)4);
						// CHAN is written before WAVE on purpose. The reader uses the channel
						// count it has already parsed to decide whether right-channel arrays
						// follow inside WAVE.
						writer.Write((int)model.ChannelCount);

						writer.Write('C');
						writer.Write('O');
						writer.Write('M');
						writer.Write('M');
						var commentByte = Utility.ConvertByte(model.Comment);
						writer.Write((int)commentByte.Length);
						writer.Write(commentByte);

						writer.Write('C');
						writer.Write('O');
						writer.Write('M');
						writer.Write('P');
						var composerByte = Utility.ConvertByte(model.Composer);
						writer.Write((int)composerByte.Length);
						writer.Write(composerByte);

						writer.Write('D');
						writer.Write('I');
						writer.Write('S');
						writer.Write('C');
						var discByte = Utility.ConvertByte(model.Disc);
						writer.Write((int)discByte.Length);
						writer.Write(discByte);

						writer.Write('D');
						writer.Write('U');
						writer.Write('R');
						writer.Write('A');
						writer.Write((int)8);
						// Eight bytes, read back with ConvertDouble into the info's Length.
						writer.Write(model.Duration);

						writer.Write('F');
						writer.Write('I');
						writer.Write('L');
						writer.Write('E');
						var filenameByte = Utility.ConvertByte(model.Filename);
						writer.Write((int)filenameByte.Length);
						writer.Write(filenameByte);

						writer.Write('D');
						writer.Write('A');
						writer.Write('T');
						writer.Write('E');
						writer.Write((int)8);
						// Dates are stored as Windows file times, 64-bit values, and rebuilt with
						// DateTime.FromFileTime on load.
						writer.Write(model.FileDate.ToFileTime());

						writer.Write('S');
						writer.Write('I');
						writer.Write('Z');
						writer.Write('E');
						writer.Write((int)8);
						writer.Write(model.FileSize);

						writer.Write('G');
						writer.Write('E');
						writer.Write('N');
						writer.Write('R');
						var genreByte = Utility.ConvertByte(model.Genre);
						writer.Write((int)genreByte.Length);
						writer.Write(genreByte);

						writer.Write('L');
						writer.Write('P');
						writer.Write('S');
						writer.Write('T');
						writer.Write((int)8);
						writer.Write(model.LoopStartSample);

						writer.Write('L');
						writer.Write('P');
						writer.Write('E');
						writer.Write('D');
						writer.Write((int)8);
						writer.Write(model.LoopEndSample);

						writer.Write('R');
						writer.Write('A');
						writer.Write('T');
						writer.Write('E');
						writer.Write((int)4);
						writer.Write((int)model.Rate);

						writer.Write('T');
						writer.Write('I');
						writer.Write('T');
						writer.Write('L');
						var titleByte = Utility.ConvertByte(model.Title);
						writer.Write((int)titleByte.Length);
						writer.Write(titleByte);

						writer.Write('T');
						writer.Write('R');
						writer.Write('A');
						writer.Write('C');
						var trackByte = Utility.ConvertByte(model.Track);
						writer.Write((int)trackByte.Length);
						writer.Write(trackByte);

						writer.Write('Y');
						writer.Write('E');
						writer.Write('A');
						writer.Write('R');
						var yearByte = Utility.ConvertByte(model.Year);
						writer.Write((int)yearByte.Length);
						writer.Write(yearByte);

						writer.Write('A');
						writer.Write('D');
						writer.Write('D');
						writer.Write('D');
						writer.Write((int)8);
						writer.Write(model.AddedDate.ToFileTime());

						writer.Write('M');
						writer.Write('E');
						writer.Write('M');
						writer.Write('O');
						var memoByte = Utility.ConvertByte(model.Memo);
						writer.Write((int)memoByte.Length);
						writer.Write(memoByte);

						writer.Write('L');
						writer.Write('O');
						writer.Write('C');
						writer.Write('K');
						writer.Write((int)4);
						// The lock flag is stored as an Int32 set to 1 or 0, and the reader treats
						// only 1 as locked.
						writer.Write((int)(model.Lock ? 1 : 0));

						writer.Write('G');
						writer.Write('R');
						writer.Write('O');
						writer.Write('U');
						// GROU has no byte length; the int after the tag is the number of group
						// IDs. For example, groups [2, 5] are stored as GROU, 2, 2, 5.
						writer.Write(model.Groups.Count);
						foreach (var groupIndex in model.Groups)
						{
							writer.Write(groupIndex);
						}

						writer.Write('W');
						writer.Write('A');
						writer.Write('V');
						writer.Write('E');
						// WAVE also breaks the byte-length rule: the int is the value count, and
						// the reader reads that many bytes for each array that follows.
						writer.Write(model.WaveValue.ValueCount);
						writer.Write(model.WaveValue.LeftMaxValues.ToArray());
						writer.Write(model.WaveValue.LeftMinValues.ToArray());
						// Right-channel arrays are written only for two-channel models, matching
						// the reader's CHAN check.
						if (model.ChannelCount == 2)
						{
							writer.Write(model.WaveValue.RightMaxValues.ToArray());
							writer.Write(model.WaveValue.RightMinValues.ToArray());
						}
						writer.Write(model.WaveValue.ColorValues.ToArray());

						// Patches this model's DATA length the same way as the group blocks. The
						// reader walks tags instead of using this length.
						long length = writer.BaseStream.Position - pos;
						writer.Seek((int)pos, SeekOrigin.Begin);
						writer.Write((int)(length));
						writer.Seek(0, SeekOrigin.End);
					}
				}
			}
		}

		/// <summary>
		/// ライブラリを追加する
		/// </summary>
		/// <param name="filename">ファイル名</param>
		public static void AddLibrary(string filename)
		{
			// Wraps a single path in an array so that all three overloads share the same queueing
			// logic.
			AddLibrary(new List<string>() { filename }.ToArray());
		}

		/// <summary>
		/// ライブラリを追加する
		/// </summary>
		/// <param name="files">ファイル名リスト</param>
		public static void AddLibrary(List<string> files)
		{
			AddLibrary(files.ToArray());
		}

		/// <summary>
		/// ライブラリを追加する
		/// </summary>
		/// <param name="files">ファイル名リスト</param>
		public static void AddLibrary(string[] files)
		{

			// Adds are refused until the load completion handler sets the loaded flag, so queued
			// files cannot get ahead of the stored library.
			if (!_isLibraryLoaded)
			{
				MessageBox.Show("Now loading library. Please wait until finished loading.", "Sound Browser", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			// Only an idle library starts the add worker. While any worker runs, the paths go to
			// the pending queue instead.
			if (LibraryStatus == LibraryStatuses.Idle)
			{
				if (LibraryUpdateStart != null) LibraryUpdateStart.Invoke(null, null);

				// The progress counter is reset here rather than in the worker, so the add
				// progress handler always counts from zero for this run.
				_progressCount = 0;
				_addWorker.RunWorkerAsync(files);
			}
			else
			{
				// 更新中にファイル追加が実行された場合は終了後に追加を実行
				foreach (var file in files)
				{
					// Files queued here are added by the add or update completion handler through
					// a recursive AddLibrary call. Cancel clears this queue.
					_tempFiles.Add(file);
				}
			}
		}

		/// <summary>
		/// ライブラリを削除する
		/// </summary>
		/// <param name="models">削除するデータモデル（選択されたやつ）</param>
		public static void RemoveLibrary(System.Collections.IList models)
		{
			// Locked models and models waiting in an update run are kept, so a refresh cannot lose
			// its target.
			if (!_isLibraryLoaded) return;

			var removed = false;
			var removedDirs = new List<string>();
			foreach (var model in models)
			{
				var item = model as Models.LibraryDataModel;
				if (item != null && !item.Lock && !item.IsUpdating)
				{
					_library.Remove(item);
					removed = true;

					// Directory keys are lowercased and listed once each, the same form the add
					// and update workers use for their changed-folder lists.
					if (!removedDirs.Contains(item.DirectoryName.ToLower()))
					{
						removedDirs.Add(item.DirectoryName.ToLower());
					}
				}
			}
			if (removed)
			{
				_isEdited = true;

				if (LibraryUpdated != null)
				{
					// The event is raised only if at least one model was actually removed.
					LibraryUpdated.Invoke(removedDirs);
				}
			}
		}

		/// <summary>
		/// ライブラリを更新する
		/// </summary>
		/// <param name="models">更新するデータモデル（選択されたやつ）</param>
		public static void UpdateLibrary(System.Collections.IList models)
		{
			if (!_isLibraryLoaded) return;

			if (LibraryStatus == LibraryStatuses.Idle)
			{
				// The selection is copied into the shared list that the update worker walks, so
				// later changes to the caller's selection do not affect the running refresh.
				_updateModels.Clear();

				foreach (var model in models)
				{
					// A direct cast, unlike the other methods' as-casts. Null entries are skipped,
					// but an element of another type throws here.
					var item = (Models.LibraryDataModel)model;
					if (item != null)
					{
						// IsUpdating also makes RemoveLibrary and ReplaceLibraryPath skip these
						// models until the refresh clears the flag.
						item.IsUpdating = true; // テキストの色付けを更新
						_updateModels.Add(item);
					}
				}
				// A selection that yields no models starts no worker and raises no start event. A
				// call made while the library is busy is ignored.
				if (_updateModels.Count != 0)
				{
					if (LibraryUpdateStart != null) LibraryUpdateStart.Invoke(null, null);

					_updateWorker.RunWorkerAsync();
				}
			}
		}

		/// <summary>
		/// ライブラリのパスを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		/// <param name="oldPath">置換前パス</param>
		/// <param name="newPath">置換後パス</param>
		public static void ReplaceLibraryPath(System.Collections.IList models, string oldPath, string newPath)
		{
			if (!_isLibraryLoaded)
			{
				MessageBox.Show("Now loading library. Please wait until finished loading.", "Sound Browser", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			// 処理対象外文字が含まれているかどうかチェック
			var replaceChars = "/*?\"<>|";
			// If either path has any of the listed characters the call does nothing. Backslash and
			// colon are allowed, so drive and folder paths pass.
			if (replaceChars.Where(x => oldPath.Contains(x)).Any() || replaceChars.Where(x => newPath.Contains(x)).Any())
			{
				return;
			}

			// 置換
			if (models == null)
			{
				// A null selection applies the rename to the whole library.
				foreach (var item in _library)
				{
					if (!item.Lock && !item.IsUpdating)
					{
						// string.Replace is case-sensitive and replaces every occurrence. For
						// example, oldPath D:\Snd and newPath E:\Snd turn D:\Snd\kick.wav into
						// E:\Snd\kick.wav.
						item.Filename = item.Filename.Replace(oldPath, newPath);
						// The directory and bare file name are rebuilt from the new path so that
						// folder filtering and display follow the rename.
						item.DirectoryName = Path.GetDirectoryName(item.Filename);
						item.FilenameWithoutDirectory = Path.GetFileName(item.Filename);
					}
				}
			}
			else
			{
				foreach (var model in models)
				{
					var item = model as Models.LibraryDataModel;
					if (item != null && !item.Lock && !item.IsUpdating)
					{
						item.Filename = item.Filename.Replace(oldPath, newPath);
						item.DirectoryName = Path.GetDirectoryName(item.Filename);
						item.FilenameWithoutDirectory = Path.GetFileName(item.Filename);
					}
				}
			}

			// The dirty flag is set even when nothing matched. No LibraryUpdated event is raised
			// for a rename.
			_isEdited = true;
		}

		/// <summary>
		/// Backgroundジョブを中断する
		/// </summary>
		public static void Cancel()
		{
			if (_loadWorker.IsBusy)
			{
				// CancelAsync only requests a stop. Each DoWork loop checks CancellationPending
				// once per item.
				_loadWorker.CancelAsync();
			}
			if (_addWorker.IsBusy)
			{
				// Clearing the queue means that after a cancel the completion handler finds no
				// pending files and raises LibraryUpdateEnd.
				_tempFiles.Clear();
				_addWorker.CancelAsync();
			}
			if (_updateWorker.IsBusy)
			{
				_tempFiles.Clear();
				_updateWorker.CancelAsync();
			}
		}

		/// <summary>
		/// ロックを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		/// <param name="isLock">ロックするかどうか</param>
		public static void EditLock(System.Collections.IList models, bool isLock)
		{
			if (!_isLibraryLoaded) return;

			foreach (var model in models)
			{
				var item = model as Models.LibraryDataModel;
				// The dirty flag is set only when at least one model's lock state actually
				// changes.
				if (item != null && item.Lock != isLock)
				{
					item.Lock = isLock;
					_isEdited = true;
				}
			}
		}

		/// <summary>
		/// メモを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		/// <param name="memo">メモ</param>
		/// <param name="ignoreLock">ロックを無視する</param>
		public static void EditMemo(System.Collections.IList models, string memo, bool ignoreLock)
		{
			if (!_isLibraryLoaded) return;

			foreach (var model in models)
			{
				var item = model as Models.LibraryDataModel;
				if (item != null)
				{
					// ignoreLock lets a memo be written onto locked models, which the other
					// editors skip.
					if (ignoreLock || !item.Lock)
					{
						if (item.Memo != memo)
						{
							item.Memo = memo;
							_isEdited = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// メモのCSVファイルを読み込む
		/// </summary>
		/// <param name="filename">CSVファイル名</param>
		public static void LoadMemoCsv(string filename)
		{
			if (!_isLibraryLoaded) return;

			// A missing CSV file is ignored without a message, unlike the parse errors caught
			// below.
			if (!File.Exists(filename)) return;

			try
			{
				// CSV読み込み
				using (var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(filename, Utility.GetCode(filename)))
				{
					// Each row must have exactly two comma-separated fields, a file path and its
					// memo. Rows with any other field count are skipped.
					parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
					parser.SetDelimiters(",");
					while (!parser.EndOfData)
					{
						var records = parser.ReadFields();
						if (records.Length == 2)
						{
							string file = records[0].Trim();
							string memo = records[1].Trim();

							// The file path is matched case-insensitively, and only the first
							// matching model gets the memo. The lock flag is not checked here.
							var findResults = _library.Where(x => string.Compare(x.Filename, file, true) == 0);
							if (findResults.Any())
							{
								findResults.First().Memo = memo;
								_isEdited = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any read or parse error is shown in a message box; memos already applied before
				// the error are kept.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// グループを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		/// <param name="groups">グループリスト</param>
		/// <param name="ignoreLock">ロックを無視する</param>
		public static void EditGroup(System.Collections.IList models, Models.LibraryGroupModelCollection groups, bool ignoreLock)
		{
			if (!_isLibraryLoaded) return;

			foreach (var model in models)
			{
				var item = model as Models.LibraryDataModel;
				if (item != null)
				{
					if (ignoreLock || !item.Lock)
					{
						// Every selected model gets the same sorted list of checked group IDs,
						// built fresh for each model so no two models share one list.
						var itemGroups = new List<int>();
						foreach (var group in groups)
						{
							if (group.IsChecked)
							{
								itemGroups.Add(group.GroupID);
							}
						}
						itemGroups.Sort();
						item.Groups = itemGroups;
					}
				}
			}
			// Set unconditionally, even when every selected model was locked or already had the
			// same groups.
			_isEdited = true;
		}

		/// <summary>
		/// グループを追加する
		/// </summary>
		/// <param name="groupName">グループ名</param>
		public static void AddGroup(string groupName)
		{
			if (!_isLibraryLoaded)
			{
				MessageBox.Show("Now loading library. Please wait until finished loading.", "Sound Browser", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			// When AddGroup returns false, no event is raised and the dirty flag is left
			// unchanged.
			if (_groups.AddGroup(groupName))
			{
				if (GroupsUpdated != null) GroupsUpdated.Invoke(null, null);

				_isEdited = true;
			}
		}

		/// <summary>
		/// 新規グループと共にグループを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		public static void SetNewGroup(System.Collections.IList models)
		{
			if (!_isLibraryLoaded) return;

			var inputWindow = new InputWindow();
			inputWindow.SetWindow(App.Current.MainWindow, "Set New Group", "Input New Group", "new group", false);
			// Only an OK result with a non-blank trimmed name goes on. Cancelling the dialog
			// changes nothing.
			if (inputWindow.ShowDialog() == true)
			{
				var groupName = inputWindow.inputTextBox.Text.Trim();
				if (groupName != string.Empty)
				{
					if (_groups.AddGroup(groupName))
					{
						if (GroupsUpdated != null) GroupsUpdated.Invoke(null, null);

						// The models are assigned only if the group was actually created, and
						// SetGroup then looks it up by name.
						SetGroup(models, groupName);
					}
				}
			}
		}

		/// <summary>
		/// 一つのグループを編集する
		/// </summary>
		/// <param name="models">編集するライブラリリスト</param>
		/// <param name="groupName">編集するグループ名</param>
		public static void SetGroup(System.Collections.IList models, string groupName)
		{
			if (!_isLibraryLoaded) return;

			// An empty name clears all groups from each unlocked model.
			if (groupName == string.Empty)
			{
				foreach (var model in models)
				{
					var item = model as Models.LibraryDataModel;
					if (item != null)
					{
						if (!item.Lock)
						{
							// The dirty flag is raised only for models that actually had groups
							// before clearing.
							if (item.Groups.Count != 0) _isEdited = true;
							item.Groups.Clear();
							// Assigning the same list back runs the Groups setter again after the
							// in-place change.
							item.Groups = item.Groups;
						}
					}
				}
			}
			else
			{
				int groupID = _groups.GetGroupID(groupName);
				// The name is looked up first, and a negative ID means it was not found, so
				// nothing is changed.
				if (groupID >= 0)
				{
					// The first selected model decides the direction. For example, if the first
					// model lacks group 3, group 3 is added to every unlocked model; otherwise it
					// is removed from all of them. A first element of another type throws on this
					// cast.
					var check = !((Models.LibraryDataModel)models[0]).Groups.Contains(groupID);

					foreach (var model in models)
					{
						var item = model as Models.LibraryDataModel;
						if (item != null)
						{
							if (!item.Lock)
							{
								if (check)
								{
									if (!item.Groups.Contains(groupID))
									{
										item.Groups.Add(groupID);
										// Sorting after each add keeps the lists in the same
										// ascending order that EditGroup produces.
										item.Groups.Sort();
										item.Groups = item.Groups;
										_isEdited = true;
									}
								}
								else
								{
									if (item.Groups.Contains(groupID))
									{
										item.Groups.Remove(groupID);
										item.Groups = item.Groups;
										_isEdited = true;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// グループ名を変更する
		/// </summary>
		/// <param name="oldName">変更前グループ名</param>
		/// <param name="newName">変更後グループ名</param>
		public static void ChangeGroupName(string oldName, string newName)
		{
			if (!_isLibraryLoaded) return;

			if (_groups.ChangeGroupName(oldName, newName))
			{
				foreach (var model in _library)
				{
					// Group names are stored only in the group list, so each model's display
					// string is rebuilt after a rename.
					model.GroupString = GetGroupString(model);
				}
				if (GroupsUpdated != null) GroupsUpdated.Invoke(null, null);

				_isEdited = true;
			}
		}

		/// <summary>
		/// グループを削除する
		/// </summary>
		/// <param name="groupName">削除するグループ名</param>
		public static void RemoveGroup(string groupName)
		{
			if (!_isLibraryLoaded) return;

			// The ID is taken before removal, because the name can no longer be looked up once the
			// group is gone.
			var groupID = _groups.GetGroupID(groupName);
			if (groupID != -1)
			{
				if (_groups.RemoveGroup(groupName))
				{
					foreach (var model in _library)
					{
						// Only models that held the removed ID have their list and display string
						// changed.
						if (model.Groups.Contains(groupID))
						{
							model.Groups.Remove(groupID);
							model.GroupString = GetGroupString(model);
						}
					}
					if (GroupsUpdated != null) GroupsUpdated.Invoke(null, null);

					_isEdited = true;
				}
			}
		}

		public static string GetGroupString(Models.LibraryDataModel model)
		{
			return _groups.GetGroupString(model);
		}

		/// <summary>
		/// 全てのデータの波形の色の設定を更新
		/// </summary>
		public static void UpdateWaveColor()
		{
			if (!_isLibraryLoaded) return;

			foreach (var item in _library)
			{
				// Recomputes each model's waveform colours, for example after the colour settings
				// change.
				item.UpdateWaveColor();
			}
		}

		/// <summary>
		/// 現在読み込んでいるライブラリのデータ一覧を返す
		/// </summary>
		/// <returns>データ一覧</returns>
		public static Models.LibraryDataModelCollection GetDatas()
		{
			// Returns the live collection, the same one the Library property exposes.
			return _library;
		}

		/// <summary>
		/// 現在読み込んでいるライブラリのデータ一覧を返す
		/// </summary>
		/// <param name="searchText">検索キーワード</param>
		/// <returns>データ一覧</returns>
		public static Models.LibraryDataModelCollection GetDatas(string searchText)
		{
			// A blank search returns the live library itself, while a real search returns a new
			// collection.
			if (searchText.Trim() == string.Empty)
			{
				return _library;
			}
			else
			{
				// The keys are kept in a static list because IsMatchData reads them. The filter
				// below is run right away, while they still hold this search.
				_checkKeys.Clear();
				searchText = searchText.Trim();
				// Splits on both ASCII and ideographic spaces. Runs of spaces give empty keys, and
				// every field contains an empty string, so those keys match every model.
				var keys = searchText.Split(new char[] { ' ', '　' });
				foreach (var key in keys)
				{
					_checkKeys.Add(key.ToLower());
				}

				var results = new Models.LibraryDataModelCollection();
				// A model is kept only when every key is found in at least one field. For example,
				// "piano loop" needs piano somewhere and loop somewhere, possibly in different
				// fields.
				var items = _library.Where(x => IsMatchData(x));
				foreach (var item in items)
				{
					results.Add(item);
				}

				return results;
			}
		}

		/// <summary>
		/// 現在読み込んでいるライブラリの特定のフォルダ配下のデータ一覧を返す
		/// </summary>
		/// <param name="directory">フォルダ</param>
		/// <returns>データ一覧</returns>
		public static Models.LibraryDataModelCollection GetDatasFromDirectory(string directory)
		{
			if (directory.Trim() == string.Empty)
			{
				return _library;
			}
			else
			{
				var results = new Models.LibraryDataModelCollection();
				// The filter compares the hash of the lowercased folder path, together with a
				// depth level, against each model's IsUnderDirectory result.
				var hash = directory.ToLower().GetHashCode();

				int level = -1;
				// The level is the count of non-empty path segments minus one. For example,
				// C:\Sounds\Drums splits into c:, sounds and drums, giving level 2. A trailing
				// separator adds an empty segment, which is not counted.
				var folders = directory.ToLower().Split(Path.DirectorySeparatorChar);
				foreach (var folder in folders)
				{
					if (folder != string.Empty)
					{
						level++;
					}
				}

				// A path with only separators leaves level at -1 and returns an empty collection.
				if (level != -1)
				{
					var items = _library.Where(x => x.IsUnderDirectory(hash, level));
					foreach (var item in items)
					{
						results.Add(item);
					}
				}

				return results;
			}
		}

		/// <summary>
		/// データの検索条件に合致しているかどうかを調べる
		/// </summary>
		/// <param name="model">LibraryDataModel</param>
		/// <returns>合致しているかどうか</returns>
		private static bool IsMatchData(Models.LibraryDataModel model)
		{
			// Matching is case-insensitive because both the keys and the fields are lowercased. A
			// key can match any of the nine listed text fields.
			return _checkKeys.All(key => model.Filename.ToLower().Contains(key) ||
				model.Title.ToLower().Contains(key) ||
				model.Album.ToLower().Contains(key) ||
				model.Artist.ToLower().Contains(key) ||
				model.AlbumArtist.ToLower().Contains(key) ||
				model.Composer.ToLower().Contains(key) ||
				model.Genre.ToLower().Contains(key) ||
				model.Comment.ToLower().Contains(key) ||
				model.Memo.ToLower().Contains(key));
		}

		/// <summary>
		/// 指定したファイルまたはフォルダからライブラリデータを読みこむ
		/// </summary>
		/// <param name="filename">ファイルまたはフォルダ</param>
		/// <returns>ライブラリデータ</returns>
		private static Models.LibraryDataModelCollection GetLibraryData(string filename)
		{
			var results = new Models.LibraryDataModelCollection();

			// ファイル
			if (File.Exists(filename))
			{
				// A file that AudioInfo cannot read gives null here and falls through to return an
				// empty collection, so non-audio files are skipped quietly.
				var info = AudioInfo.GetAudioInfo(filename);
				if (info != null)
				{
					var fileInfo = new FileInfo(filename);
					var model = new Models.LibraryDataModel(info);
					// New entries take the current time as their added date, and the file's last
					// write time and size as stored metadata.
					model.AddedDate = DateTime.Now;
					model.FileDate = fileInfo.LastWriteTime;
					model.FileSize = fileInfo.Length;
					// Waveform data is built here on the calling thread, which for the add worker
					// is the background thread.
					model.GetWaveData();
					results.Add(model);
					return results;
				}
			}

			// ディレクトリ
			else if (Directory.Exists(filename))
			{
				// Each entry is sorted and then passed back through this method, so files are
				// checked and read the same way whether passed directly or found in a folder.
				var files = Shell.GetOnlyFiles(filename);
				files.Sort();
				foreach (var file in files)
				{
					// ファイルのみの時以外、処理を抜けない（安心設計）
					var datas = GetLibraryData(file);
					if (datas.Any())
					{
						foreach (var data in datas)
						{
							results.Add(data);
						}
					}
				}
			}

			// A path that is neither a file nor a folder gives an empty collection.
			return results;
		}

		#endregion

		#region Event

		/// <summary>
		/// ライブラリ読み込み
		/// </summary>
		private static void _loadWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string filename = (string)e.Argument;
			// A missing file returns without cancelling. The completion handler then still marks
			// the library as loaded, leaving it empty.
			if (!File.Exists(filename)) return;
			_updatePercentage = 0;
			// The file is parsed in the same order SaveLibrary writes it: header, group section,
			// then library section. Any tag mismatch ends the load with what has been read so far.
			using (var reader = new BinaryReader(new FileStream(filename, FileMode.Open)))
			{
				var value = new byte[4];
				var bytes = new List<byte>();
				var key = string.Empty;
				var length = 0;
				var tempAddedDate = new DateTime();
				var tempFileDate = new DateTime();
				var tempFileSize = 0L;
				var tempMemo = string.Empty;
				var tempLock = false;

				// Index
				value = reader.ReadBytes(value.Length);
				if (Utility.ConvertChar(value) != "SBLB") return; // ファイルタイプ
				value = reader.ReadBytes(4);
				// Only files whose version equals LIBRARY_DATA_VERSION are read; any other version
				// stops the load right after the header.
				if (Utility.ConvertInt(value) != LIBRARY_DATA_VERSION) return; // 番号

				// GROUP
				value = reader.ReadBytes(value.Length);
				if (Utility.ConvertChar(value) != "GPCT") return;
				value = reader.ReadBytes(value.Length);
				int groupCount = Utility.ConvertInt(value);
				for (int i = 0; i < groupCount; i++)
				{
					#region GROUPのサブ部分
					var group = new Models.LibraryGroupModel();

					// DATA
					key = Utility.ConvertChar(reader.ReadBytes(4));
					// The block length is read only to move past it. Parsing relies on the tag
					// order instead.
					length = Utility.ConvertInt(reader.ReadBytes(4));
					if (key != "DATA") return;
					key = Utility.ConvertChar(reader.ReadBytes(4));
					length = Utility.ConvertInt(reader.ReadBytes(4));
					if (key != "GPID") return;
					group.GroupID = Utility.ConvertInt(reader.ReadBytes(4)); //ID

					key = Utility.ConvertChar(reader.ReadBytes(4));
					length = Utility.ConvertInt(reader.ReadBytes(4));
					if (key != "GPNA") return;
					// The length read with the GPNA tag gives the exact byte count of the name.
					group.GroupName = Utility.ConvertCharUTF16(reader.ReadBytes(length)); //グループ名

					// Groups are appended to the existing collection without clearing it first.
					_groups.Add(group);
					#endregion
				}

				// LibraryData
				value = reader.ReadBytes(value.Length);
				if (Utility.ConvertChar(value) != "LBCT") return;
				value = reader.ReadBytes(value.Length);
				int count = Utility.ConvertInt(value);

				// DATA
				key = Utility.ConvertChar(reader.ReadBytes(4));
				// Only the first record's DATA tag is read here. Each later record's DATA tag is
				// used up by the inner loop, which stops on it.
				length = Utility.ConvertInt(reader.ReadBytes(4));
				if (key != "DATA") return;
				for (int i = 0; i < count; i++)
				{
					var info = new AudioInfo.InfoData();
					var groups = new List<int>();
					var waveValue = new Models.WaveDrawData.WaveValue();

					#region 再生情報の取得
					// The memo and lock are reset for every record, so a record without these tags
					// does not take the previous record's values.
					tempMemo = string.Empty;
					tempLock = false;
					// Reads tag and length pairs until the next record's DATA tag or an empty tag.
					// The last record has no DATA after it, so the empty tag read at the end of
					// the file closes it.
					while (true)
					{
						// 要素取得
						key = Utility.ConvertChar(reader.ReadBytes(4));
						length = Utility.ConvertInt(reader.ReadBytes(4));
						// Zero-length fields carry no payload, so skipping them keeps the reader
						// aligned. This covers empty strings, models with no groups and an empty
						// waveform.
						if (key == string.Empty) break;

						// 空の要素は読み飛ばす
						if (length == 0) continue;
						// サブ終了
						if (key == "DATA") break;

						// String fields read exactly the byte count stored with the tag, while
						// numeric fields read their fixed 4 or 8 bytes.
						if (key == "ALBM") { info.TagAlbum = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "ALBA") { info.TagAlbumArtist = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "ARTI") { info.TagArtist = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "BIT ") { info.Bit = Utility.ConvertInt(reader.ReadBytes(4)); }
						else if (key == "BITR") { info.Bitrate = Utility.ConvertInt(reader.ReadBytes(4)); }
						else if (key == "CHAN") { info.ChannelCount = Utility.ConvertInt(reader.ReadBytes(4)); }
						else if (key == "COMM" && length != 0) { info.TagComment = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "COMP" && length != 0) { info.TagComposer = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "DISC" && length != 0) { info.TagDisc = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "DURA") { info.Length = Utility.ConvertDouble(reader.ReadBytes(8)); }
						else if (key == "FILE" && length != 0) { info.Filename = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "DATE") { tempFileDate = DateTime.FromFileTime(Utility.ConvertLong(reader.ReadBytes(8))); }
						else if (key == "SIZE") { tempFileSize = Utility.ConvertLong(reader.ReadBytes(8)); }
						else if (key == "GENR") { info.TagGenre = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "LPST") { info.LoopStartSample = Utility.ConvertLong(reader.ReadBytes(8)); }
						else if (key == "LPED") { info.LoopEndSample = Utility.ConvertLong(reader.ReadBytes(8)); }
						else if (key == "RATE") { info.Rate = Utility.ConvertInt(reader.ReadBytes(4)); }
						else if (key == "TITL") { info.TagTitle = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "TRAC") { info.TagTrack = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "YEAR") { info.TagYear = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "ADDD") { tempAddedDate = DateTime.FromFileTime(Utility.ConvertLong(reader.ReadBytes(8))); }
						else if (key == "MEMO") { tempMemo = Utility.ConvertCharUTF16(reader.ReadBytes(length)); }
						else if (key == "LOCK") { tempLock = Utility.ConvertInt(reader.ReadBytes(length)) == 1; }
						else if (key == "GROU")
						{
							// For GROU, length is the number of group IDs, each read as a 4-byte
							// int.
							for (int j = 0; j < length; j++)
							{
								groups.Add(Utility.ConvertInt(reader.ReadBytes(4)));
							}
						}
						else if (key == "WAVE")
						{
							// For WAVE, length is the value count, and each array is read as that
							// many bytes.
							waveValue.LeftMaxValues.AddRange(reader.ReadBytes(length));
							waveValue.LeftMinValues.AddRange(reader.ReadBytes(length));
							// The channel count parsed earlier from CHAN decides whether the two
							// right-channel arrays are present.
							if (info.ChannelCount == 2)
							{
								waveValue.RightMaxValues.AddRange(reader.ReadBytes(length));
								waveValue.RightMinValues.AddRange(reader.ReadBytes(length));
							}
							waveValue.ColorValues.AddRange(reader.ReadBytes(length));
						}
					}
					#endregion

					// The model is built from the parsed info first, then the fields stored
					// outside it are copied in, and the waveform colours are recomputed.
					var model = new Models.LibraryDataModel(info);
					model.FileSize = tempFileSize;
					model.FileDate = tempFileDate;
					model.AddedDate = tempAddedDate;
					model.Groups = groups;
					model.WaveValue = waveValue;
					model.Lock = tempLock;
					model.Memo = tempMemo;
					model.UpdateWaveColor();
					_library.Add(model);

					// LibraryのUpdate
					if (_loadWorker.CancellationPending) { e.Cancel = true; return; }
					// The percent is based on the index before this record. For example, with 200
					// records the last report is 199*100/200, which is 99, never 100.
					_updatePercentage = (int)(((double)i * 100) / count);
					_updatePath = info.Filename;
					// The percent and path are also stored in the static properties, so they can
					// be read without waiting for the event.
					_loadWorker.ReportProgress(_updatePercentage, info.Filename);
				}
			}
		}

		/// <summary>
		/// 読み込み 進行状況
		/// </summary>
		private static void _loadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Runs on the thread that started the worker. It passes on the percent and file path
			// from ReportProgress.
			if (LibraryUpdateProgress != null) LibraryUpdateProgress.Invoke(e.ProgressPercentage, e.UserState.ToString());
		}

		/// <summary>
		/// 読み込み完了
		/// </summary>
		private static void _loadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A cancelled load leaves the library marked as not loaded, which keeps the add and
			// edit methods blocked.
			if (!e.Cancelled)
				_isLibraryLoaded = true;

			if (LibraryUpdateEnd != null) LibraryUpdateEnd.Invoke(null, null);
		}

		/// <summary>
		/// ライブラリ追加
		/// </summary>
		private static void _addWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Each add run clears the shared lists, so LibraryUpdated and the progress counts
			// reflect only this run.
			var dirs = new List<string>();
			_processFiles.Clear();
			_updatedDirs.Clear();
			_updatedFiles.Clear();
			_updatePercentage = 0;

			// A null argument returns at once, leaving the lists cleared and _tempLibrary
			// unchanged.
			var files = (string[])e.Argument;
			if (files != null)
			{
				// 選択したもの内にあるファイルを取得
				foreach (var file in files)
				{
					// ディレクトリ
					if (Directory.Exists(file))
					{
						// Every folder, the top one and each one that Shell.GetAllDirectories
						// returns, is listed so that its existing entries can be removed before
						// new data is read.
						dirs.Add(file);

						var addDirs = Shell.GetAllDirectories(file);
						foreach (var dir in addDirs)
						{
							var addFiles = Directory.GetFiles(dir);
							if (addFiles.Any())
							{
								foreach (var addFile in addFiles)
								{
									_processFiles.Add(addFile);
								}
							}
							dirs.Add(dir);
						}

						// Files directly inside the top folder are gathered separately from those
						// in the folders it returns.
						var existFiles = Directory.GetFiles(file);
						foreach (var existFile in existFiles)
						{
							_processFiles.Add(existFile);
						}
					}
					// ファイル
					else if (File.Exists(file))
					{
						// A single file replaces any existing entry with the same path, compared
						// without regard to case.
						_processFiles.Add(file);

						// ライブラリから削除しておく
						Application.Current.Dispatcher.Invoke(new Action(() =>
						{
							// The collection is changed inside Dispatcher.Invoke, which runs on
							// the UI thread and waits for it. The loop goes backwards so RemoveAt
							// does not skip the next item.
							for (int i = _library.Count() - 1; i >= 0; i--)
							{
								if (string.Compare(_library[i].Filename, file, true) == 0)
								{
									_library.RemoveAt(i);
									_isEdited = true;
								}
							}
						}));
					}
				}
				// Sorting before RemoveSameString keeps the processing order alphabetical and
				// makes duplicate paths sit next to each other.
				dirs.Sort();
				_processFiles.Sort();

				// 重複パスを削除
				Utility.RemoveSameString(dirs, true);
				Utility.RemoveSameString(_processFiles, true);
			}
			else return;

			// ディレクトリ内にあるライブラリを削除しておく
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				foreach (var dir in dirs)
				{
					// Trimming and then adding one separator gives every folder the same trailing
					// form. For example, both C:\a and C:\a\ become c:\a\.
					var prefix = dir.ToLower().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					for (int i = _library.Count() - 1; i >= 0; i--)
					{
						// This is a prefix test on the lowercased path ending with a separator,
						// so a folder "C:\a" does not match files under "C:\ab".
						if (_library[i].Filename.ToLower().StartsWith(prefix))
						{
							_library.RemoveAt(i);
							_isEdited = true;
						}
					}
				}
			}));

			// 更新するファイルを読み込み
			_tempLibrary.Clear();
			// Files are read on the worker thread into _tempLibrary, and only the completion
			// handler moves them into the library.
			foreach (var file in _processFiles)
			{
				// 新規データ取得
				var readData = GetLibraryData(file);
				foreach (var data in readData)
				{
					_tempLibrary.Add(data);
				}

				// 更新ディレクトリ
				if (readData.Any())
				{
					// A file adds at most one folder key, taken from its first result and
					// lowercased to match RemoveLibrary and the update worker.
					var key = Path.GetDirectoryName(readData.First().Filename).ToLower();
					if (!_updatedDirs.Contains(key))
					{
						_updatedDirs.Add(key);
					}
				}

				// 進捗状況
				_progressCount++;
				// The percent given here is ignored; the progress handler works it out from
				// _progressCount and the file list size.
				_addWorker.ReportProgress(0, file);
				_updatedFiles.Add(file);

				// Cancellation is checked after each file, so entries already read are still
				// merged by the completion handler.
				if (_addWorker.CancellationPending) { e.Cancel = true; return; }
			}
		}

		/// <summary>
		/// ライブラリ追加 進行状況
		/// </summary>
		private static void _addWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (LibraryUpdateProgress != null)
			{
				// For example, the 3rd of 12 files gives 3*100/12, which is 25.
				_updatePercentage = (int)((float)_progressCount * 100 / _processFiles.Count);
				_updatePath = e.UserState.ToString();
				LibraryUpdateProgress.Invoke(_updatePercentage, _updatePath);
			}
		}

		/// <summary>
		/// ライブラリ追加
		/// </summary>
		private static void _addWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// ライブラリリストを上書きする
			foreach (var model in _tempLibrary)
			{
				// Runs on the thread that started the worker, so the merge happens there. On
				// cancel, the partly filled _tempLibrary is merged as well.
				_library.Add(model);
				_isEdited = true;
			}

			if (LibraryUpdated != null)
			{
				// The list passed here is the shared field, and the next add or update run clears
				// it.
				LibraryUpdated.Invoke(_updatedDirs);
			}

			// 更新中に実行されたファイル追加を実行
			if (_tempFiles.Count != 0)
			{
				// The worker has already finished by the time this handler runs, so the status is
				// Idle and the queued paths start a new add run. LibraryUpdateEnd is raised only
				// by the last run in the chain.
				AddLibrary(_tempFiles.ToArray());
				// AddLibrary received an array copy, so clearing the queue here does not affect
				// the run it started.
				_tempFiles.Clear();
			}
			else
			{
				if (LibraryUpdateEnd != null) LibraryUpdateEnd.Invoke(null, null);
			}
		}

		/// <summary>
		/// ライブラリ更新
		/// </summary>
		private static void _updateWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// _progressCount is reset here because UpdateLibrary, unlike AddLibrary, does not
			// reset it.
			_updatedDirs.Clear();
			_updatePercentage = 0;
			_progressCount = 0;

			foreach (var model in _updateModels)
			{
				// Locked models are skipped but still counted, so the percent still reaches 100.
				if (!model.Lock)
				{
					// If the file can no longer be read, the model keeps its old data, and its
					// IsUpdating flag is cleared only by the completion handler.
					var info = AudioInfo.GetAudioInfo(model.Filename);
					if (info != null)
					{
						model.Info = info;
						var fileInfo = new FileInfo(model.Filename);
						// A refresh resets the added date to the current time as well as
						// re-reading the file date, size and waveform.
						model.AddedDate = DateTime.Now;
						model.FileDate = fileInfo.LastWriteTime;
						model.FileSize = fileInfo.Length;
						model.GetWaveData();
						model.UpdateWaveColor();
						var key = model.DirectoryName.ToLower();
						if (!_updatedDirs.Contains(key))
						{
							_updatedDirs.Add(key);
						}
						// Clears the highlight as soon as this model is done, instead of waiting
						// for the whole run to end.
						model.IsUpdating = false; // テキストの色付けを更新
						_isEdited = true;
					}
				}

				// 進捗状況
				_progressCount++;
				// The percent is worked out here rather than in the handler. For example, 4 of 5
				// models gives 80.
				_updatePercentage = (int)((float)_progressCount * 100 / _updateModels.Count);
				_updateWorker.ReportProgress(0, model.Filename);

				// A cancelled refresh leaves the remaining models unchanged; the completion
				// handler clears their IsUpdating flags.
				if (_updateWorker.CancellationPending) { e.Cancel = true; return; }
			}
		}

		/// <summary>
		/// ライブラリ更新 進行状況
		/// </summary>
		private static void _updateWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (LibraryUpdateProgress != null)
			{
				_updatePath = e.UserState.ToString();
				LibraryUpdateProgress.Invoke(_updatePercentage, _updatePath);
			}
		}

		/// <summary>
		/// ライブラリ更新
		/// </summary>
		private static void _updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			foreach (var item in _updateModels)
			{
				// Every model in the run, whether refreshed, skipped or cancelled, is released for
				// removal and renaming again.
				item.IsUpdating = false;
			}
			_updateModels.Clear();

			// Additions queued during the refresh start now, and LibraryUpdateEnd waits until the
			// queue is empty. This handler raises no LibraryUpdated event.
			if (_tempFiles.Count != 0)
			{
				// 更新中に実行されたファイル追加を実行
				AddLibrary(_tempFiles.ToArray());
				_tempFiles.Clear();
			}
			else
			{
				if (LibraryUpdateEnd != null) LibraryUpdateEnd.Invoke(null, null);
			}
		}

		#endregion
	}
}
