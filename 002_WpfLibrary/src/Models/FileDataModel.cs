/*
 * Holds one file-system entry for display and notifies bindings when its values change. The path
 * constructor reads attributes, size and last write time once; display name, type name and icon
 * handle keep their initial values until GetShellInfo overwrites them from the shell and marks
 * HasShellInfo. The icon image is built from the stored handle on the first read of Icon and
 * cached until GetShellInfo replaces the handle. The copy constructor duplicates every field, so a
 * copy shares the icon handle and the BitmapSource object of its source.
 */
namespace WpfLibrary.Models
{
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;
    using WpfLibrary.Components;

    /// <summary>
    /// ファイル・ディレクトリ1件分のデータモデルです。属性・サイズ・日付はファイルシステムから、
    /// 表示名・種類・アイコンはシェル情報（GetShellInfo）から取得します。
    /// </summary>
    public class FileDataModel : ModelBase
    {
        #region クラス内フィールド
        private string _filename = string.Empty;
        private string _displayName = string.Empty;
        private string _typeName = string.Empty;
        private FileAttributes _attributes = 0;
        private long _fileSize = 0;
        private DateTime _fileDate = DateTime.MinValue;
        private bool _hasShellInfo = false;
        private IntPtr _iconHandle = IntPtr.Zero;
        private BitmapSource _icon = null;
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// ファイル名（フルパス）です。
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set
            {
                // Setters here and below raise PropertyChanged only when the value differs; string
                // != compares by value, so assigning an equal string raises nothing.
                if (_filename != value)
                {
                    _filename = value;
                    OnPropertyChanged("Filename");
                }
            }
        }

        /// <summary>
        /// 表示名です。
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// ファイルの種類名です。
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set
            {
                if (_typeName != value)
                {
                    _typeName = value;
                    OnPropertyChanged("TypeName");
                }
            }
        }

        /// <summary>
        /// ファイル属性です。
        /// </summary>
        public FileAttributes Attributes
        {
            get { return _attributes; }
        }

        /// <summary>
        /// ディレクトリかどうかです。
        /// </summary>
        public bool IsDirectory
        {
            // Bit test on the flags, so a directory that is also Hidden or ReadOnly is still true;
            // with no entry on disk the attributes are 0 and this is false.
            get { return (_attributes & FileAttributes.Directory) == FileAttributes.Directory; }
        }

        /// <summary>
        /// ファイルサイズ（バイト）です。ディレクトリと存在しないファイルは0です。
        /// </summary>
        public long FileSize
        {
            get { return _fileSize; }
            set
            {
                if (_fileSize != value)
                {
                    _fileSize = value;
                    OnPropertyChanged("FileSize");
                }
            }
        }

        /// <summary>
        /// 更新日時です。
        /// </summary>
        public DateTime FileDate
        {
            get { return _fileDate; }
            set
            {
                if (_fileDate != value)
                {
                    _fileDate = value;
                    OnPropertyChanged("FileDate");
                }
            }
        }

        /// <summary>
        /// シェル情報（表示名・種類・アイコン）を取得済みかどうかです。
        /// </summary>
        public bool HasShellInfo
        {
            get { return _hasShellInfo; }
            // No notification is raised here; GetShellInfo writes the backing field directly.
            set { _hasShellInfo = value; }
        }

        /// <summary>
        /// アイコンです。GetShellInfoで得たハンドルから、最初に読まれた時に作ります。
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                // The cache is rebuilt whenever it is null, so if GetIcon yields null the
                // conversion runs again on every read.
                if (_icon == null)
                {
                    _icon = Shell.GetIcon(_iconHandle);
                }
                return _icon;
            }
        }

        /// <summary>
        /// モデル自身です。行全体を値として受けるコンバーター用のバインディング元です。
        /// </summary>
        public FileDataModel Model
        {
            get { return this; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public FileDataModel()
        {
        }

        /// <summary>
        /// コンストラクタです。ファイルの属性・サイズ・日付を読み込みます。
        /// </summary>
        /// <param name="filename">ファイル名です。</param>
        public FileDataModel(string filename)
        {
            _filename = filename;
            // The part after the last separator, e.g. "C:\data\a.txt" gives "a.txt"; a path ending
            // in a separator gives an empty string.
            _displayName = Path.GetFileName(filename);
            // Files are checked first; if neither a file nor a directory exists, attributes, size
            // and date keep their initial values. Fields are set directly, so no notifications are
            // raised.
            if (File.Exists(filename))
            {
                FileInfo fi = new FileInfo(filename);
                _attributes = fi.Attributes;
                _fileSize = fi.Length;
                _fileDate = fi.LastWriteTime;
            }
            else if (Directory.Exists(filename))
            {
                DirectoryInfo di = new DirectoryInfo(filename);
                _attributes = di.Attributes;
                // Directories keep a size of 0, since only FileInfo supplies a length.
                _fileDate = di.LastWriteTime;
            }
        }

        /// <summary>
        /// コピーコンストラクタです。
        /// </summary>
        /// <param name="model">ソースのモデルです。</param>
        public FileDataModel(FileDataModel model)
        {
            _filename = model._filename;
            _displayName = model._displayName;
            _typeName = model._typeName;
            _attributes = model._attributes;
            _fileSize = model._fileSize;
            _fileDate = model._fileDate;
            _hasShellInfo = model._hasShellInfo;
            _iconHandle = model._iconHandle;
            // Only the reference is copied, so both models return the same image until one of them
            // calls GetShellInfo.
            _icon = model._icon;
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// シェル情報を取得し、表示名・種類・アイコンを更新します。
        /// </summary>
        public void GetShellInfo()
        {
            Shell.SHFILEINFO info = new Shell.SHFILEINFO();
            Shell.GetShellInfo(_filename, ref info);
            // Using the setters raises DisplayName and TypeName only when the shell values differ
            // from the current ones.
            DisplayName = info.szDisplayName;
            TypeName = info.szTypeName;
            _iconHandle = info.hIcon;
            // Clearing the cache makes the Icon getter build a new image from the new handle, and
            // raising "Icon" makes bindings read it again.
            _icon = null;
            _hasShellInfo = true;
            OnPropertyChanged("Icon");
        }
        #endregion
    }
}
