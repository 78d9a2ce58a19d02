/*
 * Wraps one library entry built from a loaded AudioInfo.InfoData. It splits the path into file
 * name and folder for display, holds per-entry user data (added date, group ids, memo, lock flag)
 * and exposes a waveform thumbnail kept in a private WaveDrawData. At construction it also stores
 * a hash for each ancestor folder, root first, so IsUnderDirectory can test folder membership at a
 * given depth with a single list lookup. Waveform work has two steps: GetWaveData decodes the file
 * into bar values, and UpdateWaveColor only repaints the pixel buffer from the values it already
 * holds. Each buffer change raises a WaveColorBuffer notification so bound views repaint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using WpfLibrary.Components;
using WpfLibrary.Models;
using SoundBrowser.ViewModels;

namespace SoundBrowser.Models
{
    /// <summary>ライブラリのデータモデル</summary>
    public class LibraryDataModel : SoundFileDataModel
    {
        #region プロパティ

        private string _filenameWithoutDirectory = string.Empty;
        /// <summary>フォルダを除くファイル名</summary>
        public string FilenameWithoutDirectory
        {
            get { return _filenameWithoutDirectory; }
            set
            {
                if (_filenameWithoutDirectory != value)
                {
                    _filenameWithoutDirectory = value;
                    OnPropertyChanged("FilenameWithoutDirectory");
                }
            }
        }



        private string _directoryName = string.Empty;
        /// <summary>ディレクトリ</summary>
        public string DirectoryName
        {
            get { return _directoryName; }
            set
            {
                if (_directoryName != value)
                {
                    _directoryName = value;
                    OnPropertyChanged("DirectoryName");
                }
            }
        }

        
        
        protected DateTime _addedDate = DateTime.MinValue;
        /// <summary>登録日</summary>
        public DateTime AddedDate
        {
            get { return _addedDate; }
            set
            {
                if (_addedDate != value)
                {
                    _addedDate = value;
                    OnPropertyChanged("AddedDate");
                }
            }
        }

        /// <summary>
        /// Group ids for the entry. The setter raises a notification even when the same list is
        /// assigned again. Adding to or removing from the list in place raises nothing and leaves
        /// GroupString unchanged until Groups is assigned again.
        /// </summary>
        private List<int> _groups = new List<int>();
        /// <summary>グループ</summary>
        public List<int> Groups
        {
            get { return _groups; }
            set
            {
                _groups = value;
                OnPropertyChanged("Groups");

                // Runs after _groups is replaced, so the view model's GetGroupString reads the new
                // list through this entry.
                GroupString = LibraryViewModel.GetGroupString(this);
            }
        }



        private string _groupString = string.Empty;
        /// <summary>グループ文字列</summary>
        public string GroupString
        {
            get { return _groupString; }
            set
            {
                _groupString = value;
                OnPropertyChanged("GroupString");
            }
        }



        private string _memo = string.Empty;
        /// <summary>メモ</summary>
        public string Memo
        {
            get { return _memo; }
            set
            {
                if (_memo != value)
                {
                    _memo = value;
                    OnPropertyChanged("Memo");
                }
            }
        }



        private bool _lock = false;
        /// <summary>ロック</summary>
        public bool Lock
        {
            get { return _lock; }
            set
            {
                if (_lock != value)
                {
                    _lock = value;
                    OnPropertyChanged("Lock");
                }
            }
        }



        /// <summary>
        /// Palette indexes of the thumbnail, Config.Width by Config.Height and row by row. It is
        /// null until WaveDrawData first builds it.
        /// </summary>
        public byte[] WaveColorBuffer { get { return _waveDrawData.WaveColorBuffer; } }

        /// <summary>
        /// Assigning new bar values makes WaveDrawData rebuild the buffer at once.
        /// </summary>
        public WaveDrawData.WaveValue WaveValue
        {
            get { return _waveDrawData.Value; }
            set { _waveDrawData.Value = value; }
        }

        /// <summary>
        /// While true, the buffer holds only the frame outline with no bars. The notification names
        /// WaveColorBuffer because toggling the flag rebuilds that buffer.
        /// </summary>
        public bool IsUpdating
        {
            get { return _waveDrawData.IsUpdating; }
            set
            {
                if (_waveDrawData.IsUpdating != value)
                {
                    _waveDrawData.IsUpdating = value;
                    OnPropertyChanged("WaveColorBuffer");
                }
            }
        }

        #endregion

        #region メソッド

        private WaveDrawData _waveDrawData = new WaveDrawData();
        /// <summary>
        /// Hash codes of the lowercased ancestor folders, root first, so index n is the folder at
        /// depth n.
        /// </summary>
        private List<int> _dirHashs = new List<int>();


        public LibraryDataModel(AudioInfo.InfoData infoData) : base(infoData)
        {
            Filename = infoData.Filename;
            FilenameWithoutDirectory = Path.GetFileName(infoData.Filename);
            DirectoryName = Path.GetDirectoryName(infoData.Filename);

            // For c:\music\a\song.wav the loop visits c:\music\a, then c:\music, then c:\,
            // inserting each at the front, so the list ends as [c:\, c:\music, c:\music\a].
            // GetDirectoryName returns null past the root, which stops the loop. Callers must
            // therefore hash a lowercased path in the same form, including the trailing separator
            // of a drive root.
            var dir = Path.GetDirectoryName(infoData.Filename.ToLower());
            while (dir != null)
            {
                _dirHashs.Insert(0, dir.GetHashCode());
                dir = Path.GetDirectoryName(dir);
            }
        }

        /// <summary>ディレクトリのハッシュ値とレベル値を渡して、指定ディレクトリ以下かを判定する</summary>
        public bool IsUnderDirectory(int dirHash, int level)
        {
            // Count > level keeps the lookup in range, so a level deeper than this file's folder
            // yields false. With the list above, the hash of c:\music matches at level 1 but not
            // at level 2. The hashes come from string.GetHashCode, so the caller's hash must be
            // computed the same way in the same process.
            return _dirHashs.Count > level && _dirHashs[level] == dirHash;
        }

        /// <summary>
        /// Decodes the whole file named by Info to refill the bar values, then rebuilds the buffer.
        /// </summary>
        public void GetWaveData()
        {
            _waveDrawData.GetWaveData(Info);
            OnPropertyChanged("WaveColorBuffer");
        }

        /// <summary>
        /// Repaints from the bar values already held, without decoding, so changed
        /// WaveDrawData.Config settings take effect.
        /// </summary>
        public void UpdateWaveColor()
        {
            _waveDrawData.CreateWaveColorBuffer();
            OnPropertyChanged("WaveColorBuffer");
        }

        #endregion
    }
}
