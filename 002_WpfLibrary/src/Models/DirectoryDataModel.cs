/*
 * Models one directory as a tree node: the shell supplies its display name and icon, and a
 * placeholder child marks folders that have subdirectories until the real children are loaded.
 * Setting IsOpened to true starts a background scan when the node has never been scanned or is
 * marked stale, and it also turns on a watcher for subdirectory name changes. Watcher events set a
 * stale flag and restart a 500 ms timer. When the timer fires, it starts the scan. IsSelected and
 * IsActive together pick the brush pair that the view binds to.
 */
namespace WpfLibrary.Models
{
    using System;
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.ComponentModel;
    using System.Windows.Threading;

    using WpfLibrary.Components;
    using WpfLibrary.CustomControls;

    /// <summary>
    /// ディレクトリデータ管理クラス
    /// </summary>
    public class DirectoryDataModel : ModelBase
    {
        #region メンバ変数
        /// <summary>
        /// Set by the watcher handlers and cleared by the timer tick. IsOpened also reads it, so a
        /// node that changed while it was closed rescans when it is opened again.
        /// </summary>
        private bool _requireUpdate = false;
        /// <summary>
        /// Starts with events off. Only IsOpened turns them on, and a watcher event that arrives
        /// while the node is closed turns them off again.
        /// </summary>
        private FileSystemWatcher _watcher = new FileSystemWatcher();
        /// <summary>
        /// Restarted on each watcher event, so a burst of changes leads to one scan 500 ms after
        /// the last event.
        /// </summary>
        private DispatcherTimer _watcherTimer = new DispatcherTimer();
        /// <summary>
        /// One worker per node. While it is busy, further scan requests are dropped rather than
        /// queued.
        /// </summary>
        private BackgroundWorker _worker = new BackgroundWorker();
        private string _directoryName = string.Empty;
        private string _displayName = string.Empty;
        /// <summary>
        /// Taken from the shell info in the constructor. The Icon getter converts it the first time
        /// it is read.
        /// </summary>
        private IntPtr _iconHandle = IntPtr.Zero;
        private BitmapSource _icon = null;
        /// <summary>
        /// Before the first scan it holds either nothing or one dummy node, depending on whether
        /// the directory has subdirectories.
        /// </summary>
        private DirectoryDataModelCollection _childDirectories = new DirectoryDataModelCollection();
        /// <summary>
        /// Stays false until a scan finishes building the list, even when the list ends up empty.
        /// IsOpened reads false as "never scanned".
        /// </summary>
        private bool _hasChildDirectories = false;
        private bool _isActive = true;
        private bool _isSelected = false;
        private bool _isOpened = false;
        private bool _isDummy = false;
        private bool _isShowHidden = false;
        private Brush _backgroundBrush = CustomListView.Config.BackgroundBrush;
        private Brush _borderBrush = CustomListView.Config.BorderBrush;
        #endregion

        #region 更新イベント
        public delegate void DirectoryDataUpdatehandler(DirectoryDataModel model);
        /// <summary>
        /// Invoked from the DoWork handler, which BackgroundWorker runs on a thread-pool thread, so
        /// subscribers are called off the UI thread.
        /// </summary>
        private DirectoryDataUpdatehandler ChildDirectoriesUpdatingHandler;
        public event DirectoryDataUpdatehandler ChildDirectoriesUpdating
        {
            add
            {
                ChildDirectoriesUpdatingHandler += value;
            }
            remove
            {
                ChildDirectoriesUpdatingHandler -= value;
            }
        }
        /// <summary>
        /// Invoked from RunWorkerCompleted, just before the ChildDirectories change notification.
        /// </summary>
        private DirectoryDataUpdatehandler ChildDirectoriesUpdatedHandler;
        public event DirectoryDataUpdatehandler ChildDirectoriesUpdated
        {
            add
            {
                ChildDirectoriesUpdatedHandler += value;
            }
            remove
            {
                ChildDirectoriesUpdatedHandler -= value;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ディレクトリ名
        /// </summary>
        public string DirectoryName
        {
            get
            {
                return _directoryName;
            }
            set
            {
                if (_directoryName != value)
                {
                    _directoryName = value;
                    OnPropertyChanged("DirectoryName");
                }
            }
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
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
        /// アイコン
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                // Built once and cached. A dummy node has a zero handle, which is passed as is.
                if (_icon == null)
                {
                    _icon = Shell.GetIcon(_iconHandle);
                }
                return _icon;
            }
        }

        /// <summary>
        /// 子ディレクトリリスト
        /// </summary>
        public DirectoryDataModelCollection ChildDirectories
        {
            get
            {
                return _childDirectories;
            }
        }

        /// <summary>
        /// 子ディレクトリを持っているか
        /// </summary>
        public bool HasChildDirectories
        {
            get
            {
                return _hasChildDirectories;
            }
        }

        /// <summary>
        /// TreeViewがアクティブか
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    // An unselected node keeps its default brushes whether or not the tree is
                    // active, so only a selected node is recolored here. For example, deactivating
                    // the tree while a node is selected switches it to the deactive-selected pair.
                    if (_isSelected)
                    {
                        if (_isActive)
                        {
                            _backgroundBrush = CustomListView.Config.SelectedBackgroundBrush;
                            _borderBrush = CustomListView.Config.SelectedBorderBrush;
                        }
                        else
                        {
                            _backgroundBrush = CustomListView.Config.DeactiveSelectedBackgroundBrush;
                            _borderBrush = CustomListView.Config.DeactiveSelectedBorderBrush;
                        }
                        OnPropertyChanged("BackgroundBrush");
                        OnPropertyChanged("BorderBrush");
                    }
                }
            }
        }

        /// <summary>
        /// 選択状態か
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // There are three brush pairs: selected while active, selected while inactive, and
                // unselected. Both brush notifications are raised whenever selection changes.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (_isSelected)
                    {
                        if (_isActive)
                        {
                            _backgroundBrush = CustomListView.Config.SelectedBackgroundBrush;
                            _borderBrush = CustomListView.Config.SelectedBorderBrush;
                        }
                        else
                        {
                            _backgroundBrush = CustomListView.Config.DeactiveSelectedBackgroundBrush;
                            _borderBrush = CustomListView.Config.DeactiveSelectedBorderBrush;
                        }
                    }
                    else
                    {
                        _backgroundBrush = CustomListView.Config.BackgroundBrush;
                        _borderBrush = CustomListView.Config.BorderBrush;
                    }
                    OnPropertyChanged("BackgroundBrush");
                    OnPropertyChanged("BorderBrush");
                }
            }
        }

        /// <summary>
        /// ディレクトリがオープンしているか
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return _isOpened;
            }
            set
            {
                if (_isOpened != value)
                {
                    _isOpened = value;
                    // Closing does nothing here, and the watcher stays on until its next event
                    // finds the node closed.
                    if (_isOpened)
                    {
                        if (!_hasChildDirectories || _requireUpdate)
                        {
                            UpdateChildDirectories();
                        }
                        try
                        {
                            // An exception is swallowed, for example when the constructor could
                            // not set the watcher path, and the node is then left unwatched.
                            _watcher.EnableRaisingEvents = true;
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// ダミーか
        /// </summary>
        public bool IsDummy
        {
            get
            {
                return _isDummy;
            }
        }

        /// <summary>
        /// 隠しファイルを表示するか
        /// </summary>
        public bool IsShowHidden
        {
            get
            {
                return _isShowHidden;
            }
            set
            {
                // This starts a rescan right away, whether or not the node is open.
                if (_isShowHidden != value)
                {
                    _isShowHidden = value;
                    UpdateChildDirectories();
                }
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public Brush BackgroundBrush
        {
            get
            {
                return _backgroundBrush;
            }
        }

        /// <summary>
        /// 枠色
        /// </summary>
        public Brush BorderBrush
        {
            get
            {
                return _borderBrush;
            }
        }

        #endregion

        #region 公開メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="directoryName">ディレクトリ名</param>
        public DirectoryDataModel(string directoryName)
        {
            // The shell info supplies the display name and the icon handle. The name is assigned
            // before DirectoryName, so both property notifications fire during construction.
            Shell.SHFILEINFO info = new Shell.SHFILEINFO();
            Shell.GetShellInfo(directoryName, ref info);
            DisplayName = info.szDisplayName;
            DirectoryName = directoryName;
            _iconHandle = info.hIcon;
            // The dummy child only signals that subdirectories exist, so the tree can show the
            // node as expandable before any scan runs.
            if (Directory.Exists(directoryName) && Shell.GetDirectories(directoryName, true).Count != 0)
            {
                _childDirectories.Add(new DirectoryDataModel());
            }
            _worker.DoWork += _worker_DoWork;
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
            // If setting the path fails, the exception is swallowed and the remaining watcher
            // setup is skipped, including the timer's tick handler.
            try
            {
                _watcher.Path = directoryName;
                _watcherTimer.Interval = TimeSpan.FromMilliseconds(500);
                _watcherTimer.Tick += _watcherTimer_Tick;
                _watcher.Filter = string.Empty;
                _watcher.IncludeSubdirectories = false;
                // Only directory-name changes are reported, so file activity in the folder does
                // not trigger rescans.
                _watcher.NotifyFilter = NotifyFilters.DirectoryName;
                _watcher.Changed += _watcher_Changed;
                _watcher.Created += _watcher_Changed;
                _watcher.Deleted += _watcher_Changed;
                _watcher.Renamed += _watcher_Renamed;
            }
            catch { }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// ダミーのコンストラクタ
        /// </summary>
        private DirectoryDataModel()
        {
            // A placeholder with no path, no worker handlers and no watcher setup. IsDummy lets
            // the view tell it apart from real entries.
            _isDummy = true;
        }

        /// <summary>
        /// Renames always mark the node stale, with no hidden-attribute check. When the node is
        /// closed, the flag stays set and the watcher is stopped, so the next open rescans.
        /// </summary>
        void _watcher_Renamed(object sender, RenamedEventArgs e)
        {
            _requireUpdate = true;
            if (_isOpened)
            {
                _watcherTimer.Stop();
                _watcherTimer.Start();
            }
            else
            {
                _watcherTimer.Stop();
                _watcher.EnableRaisingEvents = false;
            }
        }

        void _watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // The hidden check runs only while the node is not yet stale. A deleted directory no
            // longer exists, so deletions always mark it stale.
            if (!_requireUpdate)
            {
                if (!_isShowHidden)
                {
                    if (Directory.Exists(e.FullPath))
                    {
                        DirectoryInfo di = new DirectoryInfo(e.FullPath);
                        if ((di.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            // For example, a hidden folder created while hidden entries are not
                            // shown returns here. The timer is not restarted, and on a closed node
                            // the watcher stays on.
                            return;
                        }
                    }
                }
                _requireUpdate = true;
            }
            if (_isOpened)
            {
                _watcherTimer.Stop();
                _watcherTimer.Start();
            }
            else
            {
                _watcherTimer.Stop();
                _watcher.EnableRaisingEvents = false;
            }
        }

        /// <summary>
        /// Runs on the timer's dispatcher. Stopping the timer makes it fire once per burst instead
        /// of repeating every 500 ms.
        /// </summary>
        void _watcherTimer_Tick(object sender, EventArgs e)
        {
            if (_requireUpdate)
            {
                UpdateChildDirectories();
                _requireUpdate = false;
            }
            _watcherTimer.Stop();
        }

        /// <summary>
        /// 子ディレクトリのコレクションを更新する
        /// </summary>
        private void UpdateChildDirectories()
        {
            // A call that arrives while a scan is running is ignored.
            if (!_worker.IsBusy)
            {
                _worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// The list is built into a new collection object instead of being cleared in place, so
        /// code holding the old reference keeps the old list until the ChildDirectories change
        /// notification.
        /// </summary>
        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (ChildDirectoriesUpdatingHandler != null)
            {
                ChildDirectoriesUpdatingHandler(this);
            }
            _childDirectories = new DirectoryDataModelCollection();
            var children = Shell.GetDirectories(_directoryName, true, _isShowHidden);
            foreach (var child in children)
            {
                DirectoryDataModel m = new DirectoryDataModel(child);
                // DispatcherTimer's default constructor binds to the current thread's dispatcher,
                // which here is the worker thread. The child therefore gets a timer on the parent
                // timer's dispatcher, so its ticks run where the parent's do.
                m._watcherTimer = new DispatcherTimer(DispatcherPriority.Background, _watcherTimer.Dispatcher);
                m._watcherTimer.Interval = TimeSpan.FromMilliseconds(500);
                m._watcherTimer.Tick += m._watcherTimer_Tick;
                // Set before the child is watched or opened. The field is set directly, so the
                // child scans only when it is first opened.
                m._isShowHidden = _isShowHidden;
                _childDirectories.Add(m);
            }
            // Set even when no subdirectories were found, which stops IsOpened from rescanning
            // unless the node is stale.
            _hasChildDirectories = true;
        }

        /// <summary>
        /// BackgroundWorker raises this after DoWork returns. The handlers are notified first, then
        /// bindings are told to reread ChildDirectories.
        /// </summary>
        void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (ChildDirectoriesUpdatedHandler != null)
            {
                ChildDirectoriesUpdatedHandler(this);
            }
            OnPropertyChanged("ChildDirectories");
        }
        #endregion

    }
}
