using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;

namespace UtilityLibrary
{
    /// <summary>
    /// Shell helpers for the file lists, trees and forms. File operations, listings, display and
    /// type names, icons and header heights go through the framework, so they work under Mono as
    /// well. Only global hot keys, the shell Properties window and windows of other processes call
    /// into Windows; elsewhere those calls return false. Outside Windows, files open with the
    /// desktop's xdg-open.
    /// </summary>
    public static class ShellAPI
    {
        public const int SW_NORMAL = 1;
        private const int SW_MAXIMIZE = 3;
        private const int WM_MOUSEWHEEL = 0x20A;
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        [Flags]
        public enum SHGFIFlags : uint
        {
            DisplayName = 0x200,
            TypeName = 0x400,
            SysIconIndex = 0x4000
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFileInfo
        {
            public int IconIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string TypeName;
        }

        public struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
            public string cFileName;
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        #region "ファイル操作"

        /// <summary>
        /// Copies files and folders into destDir. A copy onto itself gets a "- コピー" name, as in
        /// the shell.
        /// </summary>
        public static bool CopyFiles(IntPtr hwnd, string[] files, string destDir)
        {
            return Copy(files, destDir, false) != null;
        }

        /// <summary>
        /// Copies files and folders into destDir; a name already there gets "- コピー",
        /// "- コピー (2)"... Returns the full paths of the copies, or null on error or cancel.
        /// </summary>
        public static List<string> CopyFilesClone(IntPtr hwnd, string[] files, string destDir)
        {
            return Copy(files, destDir, true);
        }

        private static List<string> Copy(string[] files, string destDir, bool clone)
        {
            List<string> copies = new List<string>();
            bool ok = Run(delegate
            {
                foreach (string src in files)
                {
                    bool dir = Directory.Exists(src);
                    string dest = Path.Combine(destDir, Path.GetFileName(src));
                    if (clone || string.Compare(src, dest, true) == 0)
                    {
                        string stem = dir ? Path.GetFileName(dest) : Path.GetFileNameWithoutExtension(dest);
                        string ext = dir ? "" : Path.GetExtension(dest);
                        for (int n = 1; File.Exists(dest) || Directory.Exists(dest); n++)
                        {
                            dest = Path.Combine(destDir, stem + " - コピー" + (n == 1 ? "" : " (" + n + ")") + ext);
                        }
                    }
                    if (dir)
                        FileSystem.CopyDirectory(src, dest, UIOption.AllDialogs, UICancelOption.ThrowException);
                    else
                        FileSystem.CopyFile(src, dest, UIOption.AllDialogs, UICancelOption.ThrowException);
                    copies.Add(dest);
                }
            });
            return ok ? copies : null;
        }

        /// <summary>
        /// Moves files and folders into destDir. An item already in destDir stays where it is.
        /// </summary>
        public static bool MoveFiles(IntPtr hwnd, string[] files, string destDir)
        {
            return Run(delegate
            {
                foreach (string src in files)
                {
                    string dest = Path.Combine(destDir, Path.GetFileName(src));
                    if (string.Compare(src, dest, true) == 0) continue;
                    if (Directory.Exists(src))
                        FileSystem.MoveDirectory(src, dest, UIOption.AllDialogs, UICancelOption.ThrowException);
                    else
                        FileSystem.MoveFile(src, dest, UIOption.AllDialogs, UICancelOption.ThrowException);
                }
            });
        }

        /// <summary>
        /// Deletes files and folders to the recycle bin where there is one (on Windows the shell
        /// asks first). False when cancelled or on error.
        /// </summary>
        public static bool DeleteFiles(IntPtr hwnd, string[] files)
        {
            return Run(delegate
            {
                foreach (string file in files)
                {
                    if (Directory.Exists(file))
                        FileSystem.DeleteDirectory(file, UIOption.AllDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
                    else
                        FileSystem.DeleteFile(file, UIOption.AllDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
                }
            });
        }

        /// <summary>
        /// Renames (moves) a file or folder from one full path to another.
        /// </summary>
        public static bool RenameFile(IntPtr hwnd, string oldName, string newName)
        {
            return Run(delegate
            {
                if (Directory.Exists(oldName))
                    Directory.Move(oldName, newName);
                else
                    File.Move(oldName, newName);
            });
        }

        /// <summary>
        /// Runs a file operation; a cancel returns false, an error is shown and returns false.
        /// </summary>
        private static bool Run(Action operation)
        {
            try
            {
                operation();
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is InvalidOperationException)
            {
                MessageBox.Show(e.Message, "ファイル操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion

        #region "フォルダの列挙"

        /// <summary>
        /// Lists dir with mask into fileList, skipping entries that have the exclude attribute.
        /// Folders have FileSize -1; the list is in FileListComparer's default order (folders
        /// first, then by name).
        /// </summary>
        public static void GetDirectoryInfo(string dir, out List<FileListView.FileDataInfo> fileList, string mask, FileAttributes exclude)
        {
            fileList = new List<FileListView.FileDataInfo>();
            foreach (FileSystemInfo fsi in new DirectoryInfo(dir).EnumerateFileSystemInfos(mask))
            {
                if ((fsi.Attributes & exclude) != 0) continue;
                FileListView.FileDataInfo fdi = new FileListView.FileDataInfo();
                fdi.FileName = fsi.FullName;
                fdi.Attributes = fsi.Attributes;
                fdi.Date = fsi.LastWriteTime;
                fdi.FileSize = fsi is FileInfo ? ((FileInfo)fsi).Length : -1;
                fileList.Add(fdi);
            }
            fileList.Sort(new FileListComparer());
        }

        private static readonly Dictionary<IntPtr, IEnumerator<FileSystemInfo>> _finds = new Dictionary<IntPtr, IEnumerator<FileSystemInfo>>();
        private static int _lastFind;

        /// <summary>
        /// Starts a listing of "dir\pattern" (a "\\?\" prefix is allowed). Returns a handle for
        /// FindNextFile/FindClose, or -1 when nothing is found. "." and ".." are not returned.
        /// </summary>
        public static IntPtr FindFirstFile(string fileName, out WIN32_FIND_DATA findData)
        {
            if (fileName.StartsWith(@"\\?\")) fileName = fileName.Substring(4);
            int cut = fileName.LastIndexOfAny(new char[] { '\\', '/' });
            string dir = fileName.Substring(0, cut + 1);
            if (Path.DirectorySeparatorChar != '\\' && dir.Length > 1) dir = dir.TrimEnd('\\');
            IEnumerator<FileSystemInfo> files;
            try
            {
                files = new DirectoryInfo(dir).EnumerateFileSystemInfos(fileName.Substring(cut + 1)).GetEnumerator();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                findData = new WIN32_FIND_DATA();
                return INVALID_HANDLE_VALUE;
            }
            if (!FindNext(files, out findData))
            {
                files.Dispose();
                return INVALID_HANDLE_VALUE;
            }
            lock (_finds)
            {
                IntPtr handle = new IntPtr(++_lastFind);
                _finds[handle] = files;
                return handle;
            }
        }

        public static bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA findData)
        {
            IEnumerator<FileSystemInfo> files;
            lock (_finds)
            {
                _finds.TryGetValue(hFindFile, out files);
            }
            findData = new WIN32_FIND_DATA();
            return files != null && FindNext(files, out findData);
        }

        public static bool FindClose(IntPtr hFindFile)
        {
            IEnumerator<FileSystemInfo> files;
            lock (_finds)
            {
                if (!_finds.TryGetValue(hFindFile, out files)) return false;
                _finds.Remove(hFindFile);
            }
            files.Dispose();
            return true;
        }

        private static bool FindNext(IEnumerator<FileSystemInfo> files, out WIN32_FIND_DATA findData)
        {
            findData = new WIN32_FIND_DATA();
            try
            {
                if (!files.MoveNext()) return false;
                findData.cFileName = files.Current.Name;
                findData.dwFileAttributes = files.Current.Attributes;
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        #endregion

        #region "表示名・種類・アイコン"

        /// <summary>
        /// The name to show for a file, folder or drive; defaultName when the path does not exist.
        /// A drive shows its volume label and root, e.g. "DATA (D:)".
        /// </summary>
        public static string GetDisplayName(string path, string defaultName)
        {
            if (string.IsNullOrEmpty(path) || (!File.Exists(path) && !Directory.Exists(path)))
            {
                return defaultName;
            }
            if (Path.GetPathRoot(path) == path)
            {
                string label = "";
                try { label = new DriveInfo(path).VolumeLabel; }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException) { }
                return (label == "" || label == path) ? path : label + " (" + path.TrimEnd('\\') + ")";
            }
            return Path.GetFileName(path.TrimEnd('\\', '/'));
        }

        /// <summary>
        /// Fills the parts of info that flags ask for.
        /// </summary>
        public static bool SHGetFileInfo(string path, uint fileAttributes, ref SHFileInfo info, uint cbFileInfo, SHGFIFlags flags)
        {
            if ((flags & SHGFIFlags.DisplayName) != 0) info.DisplayName = GetDisplayName(path, Path.GetFileName(path));
            if ((flags & SHGFIFlags.TypeName) != 0) info.TypeName = GetTypeName(path);
            if ((flags & SHGFIFlags.SysIconIndex) != 0) info.IconIndex = GetImageIndex(path);
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// The registered type name of the extension (Windows registry), else "EXT ファイル".
        /// </summary>
        private static string GetTypeName(string path)
        {
            if (Directory.Exists(path))
            {
                return Path.GetPathRoot(path) == path ? "ドライブ" : "ファイル フォルダー";
            }
            string ext = Path.GetExtension(path);
            if (ext == "") return "ファイル";
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(ext))
            {
                string progId = key == null ? null : key.GetValue("") as string;
                if (!string.IsNullOrEmpty(progId))
                {
                    using (RegistryKey type = Registry.ClassesRoot.OpenSubKey(progId))
                    {
                        string name = type == null ? null : type.GetValue("") as string;
                        if (!string.IsNullOrEmpty(name)) return name;
                    }
                }
            }
            return ext.Substring(1).ToUpper() + " ファイル";
        }

        private static ImageList _systemImageList;

        /// <summary>
        /// The one small-icon list that every list and tree shares, filled as icons are asked for:
        /// one icon per extension (per file for .exe, .ico and .lnk), blank for folders.
        /// </summary>
        private static ImageList SystemImageList
        {
            get
            {
                if (_systemImageList == null)
                {
                    _systemImageList = new ImageList();
                    _systemImageList.ColorDepth = ColorDepth.Depth32Bit;
                    _systemImageList.ImageSize = new Size(16, 16);
                }
                return _systemImageList;
            }
        }

        private static int IconIndex(string key, string file)
        {
            int index = SystemImageList.Images.IndexOfKey(key);
            if (index < 0)
            {
                Icon icon = null;
                if (file != null)
                {
                    try { icon = Icon.ExtractAssociatedIcon(file); }
                    catch (Exception e) when (e is ArgumentException || e is IOException || e is ExternalException) { }
                }
                if (icon != null)
                    SystemImageList.Images.Add(key, icon);
                else
                    SystemImageList.Images.Add(key, new Bitmap(16, 16));
                index = SystemImageList.Images.Count - 1;
            }
            return index;
        }

        public static int GetImageIndex(string path)
        {
            if (Directory.Exists(path)) return GetDirectoryImageIndex(path, false);
            if (!File.Exists(path)) return IconIndex("<none>", null);
            string ext = Path.GetExtension(path).ToLower();
            return IconIndex(ext == ".exe" || ext == ".ico" || ext == ".lnk" ? path : "*" + ext, path);
        }

        public static int GetDirectoryImageIndex(string path, bool open)
        {
            return IconIndex(open ? "<open>" : "<folder>", null);
        }

        /// <summary>
        /// The file's associated icon; null for folders and missing files.
        /// </summary>
        public static Icon GetSmallFileIcon(string path)
        {
            if (!File.Exists(path)) return null;
            try { return Icon.ExtractAssociatedIcon(path); }
            catch (Exception e) when (e is ArgumentException || e is IOException || e is ExternalException) { return null; }
        }

        /// <summary>
        /// Gives the list view (by handle) the shared icon list as its small image list.
        /// </summary>
        public static void SetSystemImageList(IntPtr listViewHandle)
        {
            ListView listView = Control.FromHandle(listViewHandle) as ListView;
            if (listView != null) listView.SmallImageList = SystemImageList;
        }

        public static void SetSystemImageListTV(IntPtr treeViewHandle)
        {
            TreeView treeView = Control.FromHandle(treeViewHandle) as TreeView;
            if (treeView != null) treeView.ImageList = SystemImageList;
        }

        /// <summary>
        /// Height of a details-view list's column header: the top of its first visible row.
        /// </summary>
        public static int GetListViewHeaderHeight(IntPtr listViewHandle)
        {
            ListView listView = Control.FromHandle(listViewHandle) as ListView;
            if (listView == null || listView.View != View.Details || listView.HeaderStyle == ColumnHeaderStyle.None) return 0;
            if (listView.Items.Count != 0 && listView.TopItem != null) return listView.TopItem.Bounds.Top;
            return listView.Font.Height + 5;
        }

        #endregion

        #region "ウィンドウ"

        /// <summary>
        /// Only WM_MOUSEWHEEL to a list view is handled (drag auto-scroll): the list scrolls as
        /// one wheel turn of the delta in the high word of wParam would scroll it.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            ListView listView = Control.FromHandle(hWnd) as ListView;
            if (msg == WM_MOUSEWHEEL && listView != null && listView.TopItem != null)
            {
                int delta = (short)(wParam >> 16);
                int top = listView.TopItem.Index - delta / 120 * SystemInformation.MouseWheelScrollLines;
                listView.TopItem = listView.Items[Math.Max(0, Math.Min(top, listView.Items.Count - 1))];
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Restores (SW_NORMAL) or maximises a window. Forms of this program are handled here;
        /// another program's window only on Windows.
        /// </summary>
        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form != null)
            {
                form.Show();
                form.WindowState = nCmdShow == SW_MAXIMIZE ? FormWindowState.Maximized : FormWindowState.Normal;
                return true;
            }
            return IsWindows && NativeMethods.ShowWindow(hWnd, nCmdShow);
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form != null)
            {
                form.Activate();
                return true;
            }
            return IsWindows && NativeMethods.SetForegroundWindow(hWnd);
        }

        private static readonly Dictionary<IntPtr, List<int>> _hotKeys = new Dictionary<IntPtr, List<int>>();

        /// <summary>
        /// Registers a global hot key (mod: 1 Alt, 2 Ctrl, 4 Shift) that sends WM_HOTKEY with id
        /// to hwnd. Windows only; false elsewhere or when the key is taken.
        /// </summary>
        public static bool SetHotKey(IntPtr hwnd, int id, int mod, int keyCode)
        {
            if (!IsWindows || !NativeMethods.RegisterHotKey(hwnd, id, mod, keyCode)) return false;
            if (!_hotKeys.ContainsKey(hwnd)) _hotKeys[hwnd] = new List<int>();
            _hotKeys[hwnd].Add(id);
            return true;
        }

        public static bool FreeHotKey(IntPtr hwnd, int id)
        {
            if (_hotKeys.ContainsKey(hwnd)) _hotKeys[hwnd].Remove(id);
            return IsWindows && NativeMethods.UnregisterHotKey(hwnd, id);
        }

        /// <summary>
        /// Frees every hot key registered for hwnd.
        /// </summary>
        public static void FreeHotKey(IntPtr hwnd)
        {
            if (!_hotKeys.ContainsKey(hwnd)) return;
            foreach (int id in _hotKeys[hwnd].ToArray()) FreeHotKey(hwnd, id);
            _hotKeys.Remove(hwnd);
        }

        /// <summary>
        /// Opens the shell Properties window of each file. Windows only; false elsewhere.
        /// </summary>
        public static bool ShowPropertyWindow(List<string> files)
        {
            if (!IsWindows) return false;
            bool ok = true;
            foreach (string file in files)
            {
                ok &= NativeMethods.SHObjectProperties(IntPtr.Zero, NativeMethods.SHOP_FILEPATH, file, null);
            }
            return ok;
        }

        /// <summary>
        /// Opens a file or folder with its associated program: the shell on Windows, the
        /// desktop's xdg-open elsewhere (Mono's shell execute only runs executables).
        /// </summary>
        public static void OpenFile(string file)
        {
            if (IsWindows)
                Process.Start("\"" + file + "\"");
            else
                Process.Start("xdg-open", "\"" + file + "\"");
        }

        /// <summary>
        /// Shows a file in the file manager: Explorer with the file selected on Windows, the
        /// folder that holds it elsewhere.
        /// </summary>
        public static void ShowInFileManager(string file)
        {
            if (IsWindows)
                Process.Start("EXPLORER.EXE", "/select,\"" + file + "\"");
            else
                OpenFile(Path.GetDirectoryName(file));
        }

        #endregion

        private static class NativeMethods
        {
            public const int SHOP_FILEPATH = 2;

            [DllImport("user32.dll")]
            public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

            [DllImport("user32.dll")]
            public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

            [DllImport("user32.dll")]
            public static extern bool SetForegroundWindow(IntPtr hWnd);

            [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
            public static extern bool SHObjectProperties(IntPtr hwnd, int shopObjectType, string pszObjectName, string pszPropertyPage);
        }
    }
}
