/*
 * Starts up and shuts down the main window. Load creates the audio engine, shares its extension
 * list with the child forms, reads preferences and applies the theme, and defers tray icon and hot
 * key setup until Load has returned. It then wires the seek and volume bars, gives each child form
 * a back reference, creates a first browser and playlist tab if none exist, and may start a
 * version check. The check downloads to a temporary file whose name is held in _tempFilename until
 * the completion handler reads and clears it. Closing hides the tray icon, frees the hot keys and
 * saves preferences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser {
    /// <summary>
    /// SoundBrowser のメインフォーム
    /// </summary>
    public partial class MainForm : Form {
        private Int32[] _peakData = new Int32[38];
        /// <summary>
        /// Stays empty until Load copies the engine's extension list into it.
        /// </summary>
        private string _audioExt = "";  // 対応したオーディオファイルの拡張子
        public InputForm _inputForm = new InputForm();  // アーティスト名やタイトル編集フォーム

        private RenameForm _renameForm = new RenameForm();  // ファイル名変更フォーム
        private CompareForm _compareForm = new CompareForm();  // ファイル比較フォーム        
        private SearchForm _searchForm = new SearchForm();  // フレーズ検索フォーム        
        private ProgressForm _progressForm = new ProgressForm();  // プログレスバー
        private AboutForm _aboutForm = new AboutForm();  // バージョン情報フォーム
        private ConvertForm _convertForm = new ConvertForm();  // 変換フォーム
        private DatabaseForm _databaseForm = new DatabaseForm();  // データベースフォーム
        private PreferenceForm _preferenceForm = new PreferenceForm();  // 環境設定フォーム

        private GrepForm _grepForm = new GrepForm();  // grep フォーム        

        private List<PlayListView> _plvList = new List<PlayListView>();  // プレイリスト用 PlayListView
        public List<DatabaseInfo> _databaseList = new List<DatabaseInfo>();  // データベースファイルリスト

        public preferenceData prefData = new preferenceData();  // 環境設定用データ

        /// <summary>
        /// Set by CheckNewVersion and used by the completion handler, which resets it to empty
        /// whether or not the download succeeded.
        /// </summary>
        private string _tempFilename = "";
        private string _updateUrl = "http://updates.example/sbversion.txt";  // 最新バージョン情報の取得先 (設定 updateUrl)
        
        public MainForm() {
            InitializeComponent();
        }

        // 新しいバージョンがリリースされていないかチェック
        private void CheckNewVersion() {
            // GetTempFileName creates an empty file, which the download then overwrites.
            _tempFilename = Path.GetTempFileName();

            Uri uri = new Uri(_updateUrl);

            // The client and its handler are created once, so later checks reuse them without
            // attaching the handler a second time.
            if (downloadClient == null) {
                downloadClient = new WebClient();

                downloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(downloadClient_DownloadFileCompleted);
            }
            downloadClient.DownloadFileAsync(uri, _tempFilename);
        }

        private void downloadClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            if (e.Error == null) {
                string s = "";

                using (StreamReader sr = new StreamReader(_tempFilename)) {
                    try {
                        s = sr.ReadLine();

                        if (s != null) {
                            // Only the first three dot-separated parts are compared, and both
                            // strings need at least three; fewer, or a part that is not a number,
                            // throws into the catch below and no dialog appears.
                            string[] newVersion = s.Split('.');
                            string[] nowVersion = Application.ProductVersion.Split('.');
                            bool update = false;

                            // 最新バージョンをチェック
                            for (int i = 0; i < 3; i++) {
                                int newPart = Int32.Parse(newVersion[i]);
                                int nowPart = Int32.Parse(nowVersion[i]);
                                // The first part that differs decides the result. For example,
                                // "1.2.10" against "1.2.9" matches on 1 and 2, then 10 > 9 gives
                                // true. Three equal parts leave update false.
                                if (newPart != nowPart) {
                                    update = newPart > nowPart;
                                    break;
                                }
                            }

                            if (update) {
                                // 更新可能版をお知らせ
                                _aboutForm.newVersion = s;
                                _aboutForm.showInfo = true;
                                // The dialog is modal, so the handler does not go on to delete the
                                // file until the user closes it.
                                _aboutForm.ShowDialog();
                            }
                        }
                    }
                    catch {
                        if (sr != null) {
                            sr.Dispose();
                        }
                    }
                }
                // The delete runs after the using block has closed the reader, so the file is no
                // longer held open.
                File.Delete(_tempFilename);
            }
            _tempFilename = "";
        }

        /// <summary>
        /// フォーム起動時の初期化
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {
            // Mono raises Load again when SetTaskIcon's ShowInTaskbar recreates the handle; .NET does not.
            if (BE != null) return;
            // The engine is given this form's window handle, so it is created only once the handle
            // exists.
            BE = new BassEngine(this.Handle);
            BE.PlayEnd += new BassEngine.PlayEndHandler(BE_PlayEnd);
            BE.PlayStop += new BassEngine.PlayStopHandler(BE_PlayStop);
            // The same extension list goes to the progress form and to the database and convert
            // lists.
            _audioExt = BE.AudioExt;
            _progressForm.AudioFileExt = BE.AudioExt;
            _databaseForm.databaseList.AudioFileExt = BE.AudioExt;
            _convertForm.formatList.AudioFileExt = BE.AudioExt;

            playlistTree.ImageList = imageList1;
            transportStrip.ImageList = imageList1;
            playlistTree.LabelSyncPath = true;  // ラベル変更時にファイル名を常に同期する
            // Sized to the widest time text in the strip's font, which it shows, as SetFont does.
            timeLabel.Width = MyUtil.GetVisibleWidth(transportStrip, "99:99.9 / 99:99.9");
            // Lays out the strip again now that the time label has its final width.
            transportStrip_Resize(this, null);

            LoadPreference();  // 環境設定の読み込み
            // The theme is applied only after LoadPreference, and maxWindow below is also read
            // after it.
            SetTheme(_themeNum);  // 配色の設定
            
            // Both run once Load has returned: hiding the taskbar button re-creates the window,
            // which Mono cannot do while the window is still being created, and the hot keys
            // are then registered on the new handle.
            BeginInvoke(new MethodInvoker(SetTaskIcon));  // タスクトレイアイコンの設定

            if (prefData.maxWindow) {
                this.WindowState = FormWindowState.Maximized;
            }
            BeginInvoke(new MethodInvoker(SetHotKey));  // ホットキーの設定

            SearchDatabaseFile();  // データベースファイルの読み込み

            // StripSeekBar の設定
            changeListPop.ImageList = imageList1;
            stripSeekBar.Bar.BarClick += new SeekBar.BarClickHandler(seekBar1_BarClick);

            // ボリュームの設定
            volumeBar.Bar.BarClick += new SeekBar.BarClickHandler(volumeBar_BarClick);
            volumeBar.Bar.BarColor = Color.Silver;
            // Maps the bar value to a gain between 0 and 1, so a value of 50 gives 0.5.
            BE.Gain = volumeBar.Bar.Value / 100.0;

            _renameForm.mainForm = this;
            _convertForm.mainForm = this;
            _databaseForm.mainForm = this;
            _preferenceForm.mainForm = this;
            _searchForm.mainForm = this;
            _progressForm.mainForm = this;

            // A first tab is added only when the control has none.
            if ((browserTabControl.TabCount == 0)) {
                AddMultiColumn();  // ブラウザの初期化
            }
            if (playlistTabControl.TabCount == 0) {
                AddPlaylist();  // プレイリストの初期化
            }

            if (prefData.checkNewVersion) {
                // The download runs asynchronously, so Load finishes without waiting for it.
                CheckNewVersion();  // 新しいバージョンがリリースされていないかチェック
            }
            // The timer is started last, after the engine and the first tabs exist.
            fftTimer.Enabled = true;
        }

        /// <summary>
        /// フォームクローズ時の後始末
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e) {
            // Hides the tray icon before the process exits so that it does not stay in the
            // notification area.
            notifyIcon1.Visible = false;
            ShellAPI.FreeHotKey(this.Handle);

            SavePreference();  // 環境設定の保存
        }
    }
}
