namespace WpfLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using UtilityLibrary;

    /// <summary>
    /// ファイル・フォルダのシェル情報（表示名・種類・アイコン）、フォルダ一覧とファイル操作を扱います。
    /// 名前・種類・アイコン・ファイル操作・プロパティウィンドウはUtilityLibrary.ShellAPIのものを使います。
    /// </summary>
    public static class Shell
    {
        #region 構造体および列挙体
        /// <summary>
        /// シェル情報です。
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public string szDisplayName;
            public string szTypeName;
        }

        /// <summary>
        /// 特殊フォルダです（CSIDL値）。
        /// </summary>
        public enum ShellSpecialFolder
        {
            MyComputer = 0x0011,
        }
        #endregion

        #region クラス内フィールド
        /// <summary>
        /// Icons by extension (by full path for files that carry their own icon). The Icon objects
        /// are kept so the handles handed out through SHFILEINFO stay valid.
        /// </summary>
        private static Dictionary<string, System.Drawing.Icon> _icons = new Dictionary<string, System.Drawing.Icon>();

        /// <summary>
        /// Shared blank icon for items the framework has no icon for (folders, drives, special folders).
        /// </summary>
        private static BitmapSource _blankIcon = null;
        #endregion

        #region 公開メソッド
        /// <summary>
        /// シェル情報を取得します。
        /// </summary>
        public static void GetShellInfo(string path, ref SHFILEINFO info)
        {
            info.szDisplayName = GetDisplayName(path);
            info.szTypeName = GetTypeName(path);
            info.hIcon = GetIconHandle(path);
        }

        /// <summary>
        /// パスのアイコンを取得します。
        /// </summary>
        public static BitmapSource GetIcon(string path)
        {
            return GetIcon(GetIconHandle(path));
        }

        /// <summary>
        /// アイコンハンドルからアイコンを作成します。ハンドルが無ければ空白のアイコンです。
        /// </summary>
        public static BitmapSource GetIcon(IntPtr hIcon)
        {
            if (hIcon == IntPtr.Zero)
            {
                if (_blankIcon == null)
                {
                    BitmapSource blank = BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);
                    blank.Freeze();
                    _blankIcon = blank;
                }
                return _blankIcon;
            }
            BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            source.Freeze();
            return source;
        }

        /// <summary>
        /// 特殊フォルダのアイコンを取得します。フレームワークに無いので空白のアイコンです。
        /// </summary>
        public static BitmapSource GetIcon(ShellSpecialFolder folder)
        {
            return GetIcon(IntPtr.Zero);
        }

        /// <summary>
        /// 表示名を取得します。ドライブはボリュームラベル付きの「DATA (D:)」です。
        /// </summary>
        public static string GetDisplayName(string path)
        {
            // A drive with no media has no name of its own: its root stands in.
            string name = Path.GetFileName(path.TrimEnd('\\', '/'));
            return ShellAPI.GetDisplayName(path, name == string.Empty ? path : name);
        }

        /// <summary>
        /// 種類名を取得します。ファイルは拡張子の登録名です。
        /// </summary>
        public static string GetTypeName(string path)
        {
            ShellAPI.SHFileInfo info = new ShellAPI.SHFileInfo();
            ShellAPI.SHGetFileInfo(path, 0, ref info, 0, ShellAPI.SHGFIFlags.TypeName);
            return info.TypeName;
        }

        /// <summary>
        /// 子ディレクトリ一覧を名前順で取得します。
        /// </summary>
        /// <param name="path">親ディレクトリです。</param>
        /// <param name="fullPath">trueならフルパス、falseなら名前のみを返します。</param>
        /// <param name="showHidden">隠しディレクトリも含めるかです。</param>
        public static List<string> GetDirectories(string path, bool fullPath, bool showHidden = false)
        {
            List<string> results = new List<string>();
            foreach (string dir in ListEntries(path, true))
            {
                if (!showHidden && (new DirectoryInfo(dir).Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    continue;
                }
                results.Add(fullPath ? dir : Path.GetFileName(dir));
            }
            return results;
        }

        /// <summary>
        /// 配下の全ディレクトリ（サブディレクトリを含む）をフルパスで取得します。
        /// </summary>
        public static List<string> GetAllDirectories(string path)
        {
            List<string> results = new List<string>();
            foreach (string dir in ListEntries(path, true))
            {
                results.Add(dir);
                results.AddRange(GetAllDirectories(dir));
            }
            return results;
        }

        /// <summary>
        /// 配下の全ファイル（サブディレクトリ内を含む）をフルパスで取得します。
        /// </summary>
        public static List<string> GetFiles(string path)
        {
            List<string> results = GetOnlyFiles(path);
            foreach (string dir in ListEntries(path, true))
            {
                results.AddRange(GetFiles(dir));
            }
            return results;
        }

        /// <summary>
        /// ディレクトリ直下のファイルのみをフルパスで取得します。
        /// </summary>
        public static List<string> GetOnlyFiles(string path)
        {
            return ListEntries(path, false);
        }

        /// <summary>
        /// Explorerのプロパティウィンドウを表示します（Windowsのみ）。
        /// </summary>
        public static void ShowPropertyWindow(List<string> files)
        {
            ShellAPI.ShowPropertyWindow(files);
        }

        /// <summary>
        /// ファイル・フォルダをdestDirにコピーします。
        /// </summary>
        public static bool CopyFiles(List<string> files, string destDir)
        {
            return ShellAPI.CopyFiles(IntPtr.Zero, files.ToArray(), destDir);
        }

        /// <summary>
        /// ファイル・フォルダをdestDirに移動します。
        /// </summary>
        public static bool MoveFiles(List<string> files, string destDir)
        {
            return ShellAPI.MoveFiles(IntPtr.Zero, files.ToArray(), destDir);
        }

        /// <summary>
        /// ファイル・フォルダをごみ箱に削除します。
        /// </summary>
        public static bool DeleteFiles(List<string> files)
        {
            return ShellAPI.DeleteFiles(IntPtr.Zero, files.ToArray());
        }

        /// <summary>
        /// ファイル・フォルダの名前を変えます（フルパスからフルパスへ）。
        /// </summary>
        public static bool RenameFile(string oldName, string newName)
        {
            return ShellAPI.RenameFile(IntPtr.Zero, oldName, newName);
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Sorted entries (directories or files) of a folder; an unreadable folder lists as empty.
        /// </summary>
        private static List<string> ListEntries(string path, bool directories)
        {
            List<string> results = new List<string>();
            try
            {
                results.AddRange(directories ? Directory.GetDirectories(path) : Directory.GetFiles(path));
            }
            catch (UnauthorizedAccessException) { }
            catch (IOException) { }
            results.Sort(StringComparer.OrdinalIgnoreCase);
            return results;
        }

        /// <summary>
        /// The associated icon of a file, shared per extension; folders and missing files get none.
        /// </summary>
        private static IntPtr GetIconHandle(string path)
        {
            if (!File.Exists(path))
            {
                return IntPtr.Zero;
            }
            string ext = Path.GetExtension(path).ToLower();
            string key = (ext == ".exe" || ext == ".ico" || ext == ".lnk") ? path.ToLower() : ext;
            lock (_icons)
            {
                System.Drawing.Icon icon;
                if (!_icons.TryGetValue(key, out icon))
                {
                    icon = ShellAPI.GetSmallFileIcon(path);
                    _icons[key] = icon;
                }
                return icon == null ? IntPtr.Zero : icon.Handle;
            }
        }
        #endregion
    }
}
