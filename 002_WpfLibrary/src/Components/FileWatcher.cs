/*
 * Keeps one FileSystemWatcher per directory, shared by reference count, and turns each create,
 * delete, change or rename directly inside it into a DirectoryChanged call that carries the
 * watched path. Add and Remove must be paired per caller. Both lock on the watcher table, and that
 * lock also guards the counts. Events arrive on a watcher thread, and changes to existing hidden
 * entries are dropped unless IncludeHidden is set.
 */
namespace WpfLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// ファイル監視モジュールです。一覧表示中のディレクトリを監視し、中身が変わると
    /// DirectoryChangedを通知します（ファイル一覧の自動更新用）。
    /// </summary>
    public static class FileWatcher
    {
        /// <summary>
        /// ディレクトリ内容変更時のハンドラです。監視スレッドから呼ばれます。
        /// </summary>
        public delegate void DirectoryChangedHandler(string directory);

        /// <summary>
        /// 監視中のディレクトリの中身が変わった時に発生します。
        /// </summary>
        public static event DirectoryChangedHandler DirectoryChanged;

        /// <summary>
        /// 隠しファイルの変更も通知するかです。
        /// </summary>
        public static bool IncludeHidden { get; set; }

        /// <summary>
        /// Watchers by lower-cased directory, with how many callers asked for each.
        /// </summary>
        private static Dictionary<string, FileSystemWatcher> _watchers = new Dictionary<string, FileSystemWatcher>();
        /// <summary>
        /// Kept in step with _watchers: a key is in both or neither, and its count is the number of
        /// Add calls not yet matched by Remove.
        /// </summary>
        private static Dictionary<string, int> _counts = new Dictionary<string, int>();

        /// <summary>
        /// ディレクトリの監視を始めます。存在しないディレクトリは監視しません。
        /// </summary>
        public static void Add(string directory)
        {
            // Keys are lower-cased, so differently cased spellings of one path share a watcher and
            // a count.
            string key = directory.ToLower();
            lock (_watchers)
            {
                if (_watchers.ContainsKey(key))
                {
                    _counts[key]++;
                    return;
                }
                // A missing directory is neither watched nor counted, so the matching Remove finds
                // no key and does nothing.
                if (!Directory.Exists(directory))
                {
                    return;
                }
                FileSystemWatcher watcher = new FileSystemWatcher(directory);
                watcher.IncludeSubdirectories = false;
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.Attributes;
                watcher.Created += Watcher_Changed;
                watcher.Deleted += Watcher_Changed;
                watcher.Changed += Watcher_Changed;
                watcher.Renamed += Watcher_Changed;
                watcher.EnableRaisingEvents = true;
                _watchers[key] = watcher;
                _counts[key] = 1;
            }
        }

        /// <summary>
        /// ディレクトリの監視をやめます。
        /// </summary>
        public static void Remove(string directory)
        {
            string key = directory.ToLower();
            lock (_watchers)
            {
                // The decrement only runs for a known key, and the watcher is disposed when the
                // last caller leaves; for example, two Adds and then one Remove leave the count at
                // 1 and the watcher running.
                if (_watchers.ContainsKey(key) && --_counts[key] == 0)
                {
                    _watchers[key].Dispose();
                    _watchers.Remove(key);
                    _counts.Remove(key);
                }
            }
        }

        private static void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // A hidden entry that still exists is not shown unless IncludeHidden, so its change is
            // not reported; a deleted entry can no longer be checked and always counts.
            bool hidden = false;
            try
            {
                // A deleted or renamed-away entry makes GetAttributes throw (a missing file raises
                // an IOException subtype), which leaves hidden false.
                hidden = (File.GetAttributes(e.FullPath) & FileAttributes.Hidden) == FileAttributes.Hidden;
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            if (hidden && !IncludeHidden)
            {
                return;
            }
            // Copied to a local so that a handler removed on another thread between the check and
            // the call cannot leave a null to invoke.
            DirectoryChangedHandler handler = DirectoryChanged;
            if (handler != null)
            {
                // Reports the path as given to Add, not the lower-cased key.
                handler(((FileSystemWatcher)sender).Path);
            }
        }
    }
}
