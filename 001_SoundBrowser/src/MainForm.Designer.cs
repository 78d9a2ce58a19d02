using System;
using System.Drawing;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser {
	public partial class MainForm : Form {
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp5 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp6 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp7 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp9 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenApp0 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.mnAppReg = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExplorer = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNewFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewText = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnGrep = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
			this.mnConvert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
			this.mnProperty = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.mnPreference = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.編集EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddPlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddSub = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.mnCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnCopyPath = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnMove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnCopyFromPlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.mnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSelectAudio = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSelectReverse = new System.Windows.Forms.ToolStripMenuItem();
			this.mnMultiSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ファイラコピーCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ファイラ移動MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnListSync = new System.Windows.Forms.ToolStripMenuItem();
			this.mnCompareList = new System.Windows.Forms.ToolStripMenuItem();
			this.プロパティの編集EToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
			this.mnSearchAudio = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator54 = new System.Windows.Forms.ToolStripSeparator();
			this.mnEditProperty = new System.Windows.Forms.ToolStripMenuItem();
			this.表示VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewMultiColumn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewFiler = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewPlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnClose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.サイドバーSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewLink = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewPlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.mnOpenByList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenByPlay = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.mnShowHidden = new System.Windows.Forms.ToolStripMenuItem();
			this.mnShowAudioOnly = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewFilerSet = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewColSize = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewColType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewColDate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
			this.mnSortName = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortSize = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortDate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewByte = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
			this.mnMask = new System.Windows.Forms.ToolStripMenuItem();
			this.プレイリスト表示設定LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewTimeCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewArtistCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewAlbumCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewYearCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewCommentCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewBitCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewRateCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewChannelCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewSizeCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewDateCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewPathCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewAllCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
			this.mnUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnChangeListPop = new System.Windows.Forms.ToolStripMenuItem();
			this.オーディオAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPlay = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPlayPLV = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPause = new System.Windows.Forms.ToolStripMenuItem();
			this.mnStop = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnAudioLoop = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAudioRandom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mnBack = new System.Windows.Forms.ToolStripMenuItem();
			this.mnFwd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRwd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnVolUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnVolDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNoChainPlay = new System.Windows.Forms.ToolStripMenuItem();
			this.お気に入りBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddFolderLink = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddFilesLink = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSavePlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSavePlaylistAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
			this.mnLinkMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mnPlaylistMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator56 = new System.Windows.Forms.ToolStripSeparator();
			this.mnCheckNewVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator59 = new System.Windows.Forms.ToolStripSeparator();
			this.mnAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.messageLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.topPanel = new System.Windows.Forms.Panel();
			this.transportStrip = new System.Windows.Forms.ToolStrip();
			this.playBtn = new System.Windows.Forms.ToolStripButton();
			this.pauseBtn = new System.Windows.Forms.ToolStripButton();
			this.stopBtn = new System.Windows.Forms.ToolStripButton();
			this.rwdBtn = new System.Windows.Forms.ToolStripButton();
			this.fwdBtn = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
			this.volumeBar = new StripSeekBar();
			this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.stripSeekBar = new StripSeekBar();
			this.timeLabel = new System.Windows.Forms.ToolStripLabel();
			this.transportPanel = new System.Windows.Forms.Panel();
			this.transportPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnOpenByPlay2 = new System.Windows.Forms.ToolStripMenuItem();
			this.fftPanel = new FFTPanel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.tagLabel = new System.Windows.Forms.Label();
			this.formatLabel = new System.Windows.Forms.Label();
			this.playTimer = new System.Windows.Forms.Timer(this.components);
			this.SubPanel = new System.Windows.Forms.Panel();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.viewPlaylistPanel = new System.Windows.Forms.Panel();
			this.playlistTree = new LinkTreeView();
			this.linkPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnLinkFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnLinkRename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDeleteLink = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.viewLinkPanel = new System.Windows.Forms.Panel();
			this.linkTree = new LinkTreeView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.linkStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.linkImageList = new System.Windows.Forms.ImageList(this.components);
			this.playlistTabControl = new CustomTabControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.browserPanel = new System.Windows.Forms.Panel();
			this.browserTabControl = new CustomTabControl();
			this.fftTimer = new System.Windows.Forms.Timer(this.components);
			this.filerPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnFilerCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnFilerMove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDelete2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNewFolder2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewText2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.mnOpen2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddPlaylist2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddSub2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
			this.mnEditProperty2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
			this.mnOpen2App1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App5 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App6 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App7 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App9 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen2App0 = new System.Windows.Forms.ToolStripMenuItem();
			this.playImageList = new System.Windows.Forms.ImageList(this.components);
			this.changeListPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.playlistHeaderPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnViewTimeCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewArtistCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewAlbumCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewYearCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewCommentCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewBitCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewRateCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewChannelCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewSizeCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewDateCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewPathCol = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewAllCol = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
			this.mnAudioLoop2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAudioRandom2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNoChainPlay2 = new System.Windows.Forms.ToolStripMenuItem();
			this.flvPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem40 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App5 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App6 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App7 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App9 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen3App0 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator53 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem51 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem52 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator47 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem53 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator49 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator50 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem37 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator52 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator55 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem39 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
			this.filerHeaderPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnViewColSize2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewColType2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewColDate2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
			this.mnSortName2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortSize2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortType2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortDate2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewByte2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator48 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripMenuItem();
			this.messageTimer = new System.Windows.Forms.Timer(this.components);
			this.browserTabPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnCloseBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator57 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNewMulticolumn2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewFiler2 = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistTabPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnClosePlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator58 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNewPlaylist2 = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnNotifyPlayPlaylist = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNotifyStop = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNotifyPause = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNotifyNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mn = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator61 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNotifyLoop = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNotifyRandom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator60 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNotifyVolUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNotifyVolDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator62 = new System.Windows.Forms.ToolStripSeparator();
			this.mnNotifyQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.transportStrip.SuspendLayout();
			this.transportPanel.SuspendLayout();
			this.transportPop.SuspendLayout();
			this.SubPanel.SuspendLayout();
			this.viewPlaylistPanel.SuspendLayout();
			this.linkPop.SuspendLayout();
			this.playlistStrip.SuspendLayout();
			this.viewLinkPanel.SuspendLayout();
			this.panel4.SuspendLayout();
			this.linkStrip.SuspendLayout();
			this.MainPanel.SuspendLayout();
			this.browserPanel.SuspendLayout();
			this.filerPop.SuspendLayout();
			this.playlistHeaderPop.SuspendLayout();
			this.playlistPop.SuspendLayout();
			this.flvPop.SuspendLayout();
			this.filerHeaderPop.SuspendLayout();
			this.browserTabPop.SuspendLayout();
			this.playlistTabPop.SuspendLayout();
			this.notifyPop.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.編集EToolStripMenuItem,
            this.表示VToolStripMenuItem,
            this.オーディオAToolStripMenuItem,
            this.お気に入りBToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(632, 24);
			this.menuStrip1.TabIndex = 3;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ファイルFToolStripMenuItem
			// 
			this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnOpen,
            this.mnOpenApp,
            this.mnExplorer,
            this.toolStripSeparator3,
            this.mnNewFolder,
            this.mnNewText,
            this.toolStripSeparator4,
            this.mnGrep,
            this.mnDatabase,
            this.toolStripSeparator30,
            this.mnConvert,
            this.toolStripSeparator29,
            this.mnProperty,
            this.toolStripSeparator12,
            this.mnPreference,
            this.toolStripSeparator5,
            this.mnQuit});
			this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
			this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
			this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
			// 
			// mnOpen
			// 
			this.mnOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnOpen.Image")));
			this.mnOpen.ImageTransparentColor = System.Drawing.Color.White;
			this.mnOpen.Name = "mnOpen";
			this.mnOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.mnOpen.Size = new System.Drawing.Size(249, 22);
			this.mnOpen.Text = "開く(&O)";
			this.mnOpen.Click += new System.EventHandler(this.mnOpen_Click);
			// 
			// mnOpenApp
			// 
			this.mnOpenApp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnOpenApp1,
            this.mnOpenApp2,
            this.mnOpenApp3,
            this.mnOpenApp4,
            this.mnOpenApp5,
            this.mnOpenApp6,
            this.mnOpenApp7,
            this.mnOpenApp8,
            this.mnOpenApp9,
            this.mnOpenApp0,
            this.toolStripSeparator20,
            this.mnAppReg});
			this.mnOpenApp.Name = "mnOpenApp";
			this.mnOpenApp.Size = new System.Drawing.Size(249, 22);
			this.mnOpenApp.Text = "アプリケーションで開く...(&P)";
			// 
			// mnOpenApp1
			// 
			this.mnOpenApp1.Name = "mnOpenApp1";
			this.mnOpenApp1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1)));
			this.mnOpenApp1.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp1.Text = "未登録(&1)";
			this.mnOpenApp1.Visible = false;
			this.mnOpenApp1.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp2
			// 
			this.mnOpenApp2.Name = "mnOpenApp2";
			this.mnOpenApp2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2)));
			this.mnOpenApp2.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp2.Text = "未登録(&2)";
			this.mnOpenApp2.Visible = false;
			this.mnOpenApp2.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp3
			// 
			this.mnOpenApp3.Name = "mnOpenApp3";
			this.mnOpenApp3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3)));
			this.mnOpenApp3.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp3.Text = "未登録(&3)";
			this.mnOpenApp3.Visible = false;
			this.mnOpenApp3.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp4
			// 
			this.mnOpenApp4.Name = "mnOpenApp4";
			this.mnOpenApp4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D4)));
			this.mnOpenApp4.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp4.Text = "未登録(&4)";
			this.mnOpenApp4.Visible = false;
			this.mnOpenApp4.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp5
			// 
			this.mnOpenApp5.Name = "mnOpenApp5";
			this.mnOpenApp5.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D5)));
			this.mnOpenApp5.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp5.Text = "未登録(&5)";
			this.mnOpenApp5.Visible = false;
			this.mnOpenApp5.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp6
			// 
			this.mnOpenApp6.Name = "mnOpenApp6";
			this.mnOpenApp6.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D6)));
			this.mnOpenApp6.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp6.Text = "未登録(&6)";
			this.mnOpenApp6.Visible = false;
			this.mnOpenApp6.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp7
			// 
			this.mnOpenApp7.Name = "mnOpenApp7";
			this.mnOpenApp7.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D7)));
			this.mnOpenApp7.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp7.Text = "未登録(&7)";
			this.mnOpenApp7.Visible = false;
			this.mnOpenApp7.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp8
			// 
			this.mnOpenApp8.Name = "mnOpenApp8";
			this.mnOpenApp8.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D8)));
			this.mnOpenApp8.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp8.Text = "未登録(&8)";
			this.mnOpenApp8.Visible = false;
			this.mnOpenApp8.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp9
			// 
			this.mnOpenApp9.Name = "mnOpenApp9";
			this.mnOpenApp9.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D9)));
			this.mnOpenApp9.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp9.Text = "未登録(&9)";
			this.mnOpenApp9.Visible = false;
			this.mnOpenApp9.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpenApp0
			// 
			this.mnOpenApp0.Name = "mnOpenApp0";
			this.mnOpenApp0.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D0)));
			this.mnOpenApp0.Size = new System.Drawing.Size(195, 22);
			this.mnOpenApp0.Text = "未登録(&0)";
			this.mnOpenApp0.Visible = false;
			this.mnOpenApp0.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(192, 6);
			// 
			// mnAppReg
			// 
			this.mnAppReg.Name = "mnAppReg";
			this.mnAppReg.Size = new System.Drawing.Size(195, 22);
			this.mnAppReg.Text = "アプリケーションの登録...(&R)";
			this.mnAppReg.Click += new System.EventHandler(this.mnAppReg_Click);
			// 
			// mnExplorer
			// 
			this.mnExplorer.Image = ((System.Drawing.Image)(resources.GetObject("mnExplorer.Image")));
			this.mnExplorer.ImageTransparentColor = System.Drawing.Color.White;
			this.mnExplorer.Name = "mnExplorer";
			this.mnExplorer.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.O)));
			this.mnExplorer.Size = new System.Drawing.Size(249, 22);
			this.mnExplorer.Text = "エクスプローラで表示(&E)";
			this.mnExplorer.Click += new System.EventHandler(this.mnExplorer_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(246, 6);
			// 
			// mnNewFolder
			// 
			this.mnNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnNewFolder.Image")));
			this.mnNewFolder.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewFolder.Name = "mnNewFolder";
			this.mnNewFolder.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.N)));
			this.mnNewFolder.Size = new System.Drawing.Size(249, 22);
			this.mnNewFolder.Text = "新規フォルダ(&F)";
			this.mnNewFolder.Click += new System.EventHandler(this.mnNewFolder_Click);
			// 
			// mnNewText
			// 
			this.mnNewText.Image = ((System.Drawing.Image)(resources.GetObject("mnNewText.Image")));
			this.mnNewText.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewText.Name = "mnNewText";
			this.mnNewText.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.T)));
			this.mnNewText.Size = new System.Drawing.Size(249, 22);
			this.mnNewText.Text = "新規テキスト(&T)";
			this.mnNewText.Click += new System.EventHandler(this.mnNewText_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
			// 
			// mnGrep
			// 
			this.mnGrep.Name = "mnGrep";
			this.mnGrep.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
			this.mnGrep.Size = new System.Drawing.Size(249, 22);
			this.mnGrep.Text = "GREP検索(&G)";
			this.mnGrep.Visible = false;
			this.mnGrep.Click += new System.EventHandler(this.mnGrep_Click);
			// 
			// mnDatabase
			// 
			this.mnDatabase.Image = ((System.Drawing.Image)(resources.GetObject("mnDatabase.Image")));
			this.mnDatabase.ImageTransparentColor = System.Drawing.Color.White;
			this.mnDatabase.Name = "mnDatabase";
			this.mnDatabase.Size = new System.Drawing.Size(249, 22);
			this.mnDatabase.Text = "データベースの編集(&D)";
			this.mnDatabase.Click += new System.EventHandler(this.mnDatabase_Click);
			// 
			// toolStripSeparator30
			// 
			this.toolStripSeparator30.Name = "toolStripSeparator30";
			this.toolStripSeparator30.Size = new System.Drawing.Size(246, 6);
			// 
			// mnConvert
			// 
			this.mnConvert.Image = ((System.Drawing.Image)(resources.GetObject("mnConvert.Image")));
			this.mnConvert.ImageTransparentColor = System.Drawing.Color.White;
			this.mnConvert.Name = "mnConvert";
			this.mnConvert.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.E)));
			this.mnConvert.Size = new System.Drawing.Size(249, 22);
			this.mnConvert.Text = "フォーマット変換(&N)";
			this.mnConvert.Click += new System.EventHandler(this.mnConvert_Click);
			// 
			// toolStripSeparator29
			// 
			this.toolStripSeparator29.Name = "toolStripSeparator29";
			this.toolStripSeparator29.Size = new System.Drawing.Size(246, 6);
			// 
			// mnProperty
			// 
			this.mnProperty.Image = ((System.Drawing.Image)(resources.GetObject("mnProperty.Image")));
			this.mnProperty.ImageTransparentColor = System.Drawing.Color.White;
			this.mnProperty.Name = "mnProperty";
			this.mnProperty.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.mnProperty.Size = new System.Drawing.Size(249, 22);
			this.mnProperty.Text = "プロパティ(&R)";
			this.mnProperty.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(246, 6);
			// 
			// mnPreference
			// 
			this.mnPreference.Image = ((System.Drawing.Image)(resources.GetObject("mnPreference.Image")));
			this.mnPreference.ImageTransparentColor = System.Drawing.Color.White;
			this.mnPreference.Name = "mnPreference";
			this.mnPreference.Size = new System.Drawing.Size(249, 22);
			this.mnPreference.Text = "設定...(&I)";
			this.mnPreference.Click += new System.EventHandler(this.mnPreference_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(246, 6);
			// 
			// mnQuit
			// 
			this.mnQuit.Name = "mnQuit";
			this.mnQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
			this.mnQuit.Size = new System.Drawing.Size(249, 22);
			this.mnQuit.Text = "終了(Q)";
			this.mnQuit.Click += new System.EventHandler(this.mnQuit_Click);
			// 
			// 編集EToolStripMenuItem
			// 
			this.編集EToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAddPlaylist,
            this.mnAddSub,
            this.toolStripSeparator11,
            this.mnCopy,
            this.mnCopyPath,
            this.mnPaste,
            this.mnMove,
            this.mnCopyFromPlaylist,
            this.toolStripSeparator6,
            this.mnDelete,
            this.toolStripSeparator21,
            this.mnSelectAll,
            this.mnSelectAudio,
            this.mnSelectReverse,
            this.mnMultiSelect,
            this.toolStripSeparator7,
            this.toolStripMenuItem2,
            this.プロパティの編集EToolStripMenuItem,
            this.mnSearchAudio,
            this.toolStripSeparator54,
            this.mnEditProperty});
			this.編集EToolStripMenuItem.Name = "編集EToolStripMenuItem";
			this.編集EToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.編集EToolStripMenuItem.Text = "編集(&E)";
			// 
			// mnAddPlaylist
			// 
			this.mnAddPlaylist.Image = ((System.Drawing.Image)(resources.GetObject("mnAddPlaylist.Image")));
			this.mnAddPlaylist.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAddPlaylist.Name = "mnAddPlaylist";
			this.mnAddPlaylist.ShortcutKeyDisplayString = "Enter";
			this.mnAddPlaylist.Size = new System.Drawing.Size(296, 22);
			this.mnAddPlaylist.Text = "プレイリストに追加(&P)";
			this.mnAddPlaylist.Click += new System.EventHandler(this.mnAddPlaylist_Click);
			// 
			// mnAddSub
			// 
			this.mnAddSub.Name = "mnAddSub";
			this.mnAddSub.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Back)
						| System.Windows.Forms.Keys.MButton)
						| System.Windows.Forms.Keys.LButton)));
			this.mnAddSub.Size = new System.Drawing.Size(296, 22);
			this.mnAddSub.Text = "サブディレクトリまで検索して追加(&H)";
			this.mnAddSub.Click += new System.EventHandler(this.mnAddSub_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(293, 6);
			// 
			// mnCopy
			// 
			this.mnCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnCopy.Image")));
			this.mnCopy.ImageTransparentColor = System.Drawing.Color.White;
			this.mnCopy.Name = "mnCopy";
			this.mnCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.mnCopy.Size = new System.Drawing.Size(296, 22);
			this.mnCopy.Text = "コピー(&C)";
			this.mnCopy.Click += new System.EventHandler(this.mnCopy_Click);
			// 
			// mnCopyPath
			// 
			this.mnCopyPath.Name = "mnCopyPath";
			this.mnCopyPath.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.C)));
			this.mnCopyPath.Size = new System.Drawing.Size(296, 22);
			this.mnCopyPath.Text = "ファイルパスのコピー(&O)";
			this.mnCopyPath.Click += new System.EventHandler(this.mnCopyPath_Click);
			// 
			// mnPaste
			// 
			this.mnPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnPaste.Image")));
			this.mnPaste.ImageTransparentColor = System.Drawing.Color.White;
			this.mnPaste.Name = "mnPaste";
			this.mnPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.mnPaste.Size = new System.Drawing.Size(296, 22);
			this.mnPaste.Text = "ペースト(&V)";
			this.mnPaste.Click += new System.EventHandler(this.mnPaste_Click);
			// 
			// mnMove
			// 
			this.mnMove.Name = "mnMove";
			this.mnMove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.mnMove.Size = new System.Drawing.Size(296, 22);
			this.mnMove.Text = "移動(&M)";
			this.mnMove.Click += new System.EventHandler(this.mnMove_Click);
			// 
			// mnCopyFromPlaylist
			// 
			this.mnCopyFromPlaylist.Name = "mnCopyFromPlaylist";
			this.mnCopyFromPlaylist.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.V)));
			this.mnCopyFromPlaylist.Size = new System.Drawing.Size(296, 22);
			this.mnCopyFromPlaylist.Text = "選択ファイルをブラウザへコピー(&B)";
			this.mnCopyFromPlaylist.Click += new System.EventHandler(this.mnCopyFromPlaylist_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(293, 6);
			// 
			// mnDelete
			// 
			this.mnDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnDelete.Image")));
			this.mnDelete.ImageTransparentColor = System.Drawing.Color.White;
			this.mnDelete.Name = "mnDelete";
			this.mnDelete.ShortcutKeyDisplayString = "Delete";
			this.mnDelete.Size = new System.Drawing.Size(296, 22);
			this.mnDelete.Text = "削除(&D)";
			this.mnDelete.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(293, 6);
			// 
			// mnSelectAll
			// 
			this.mnSelectAll.Name = "mnSelectAll";
			this.mnSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnSelectAll.Size = new System.Drawing.Size(296, 22);
			this.mnSelectAll.Text = "全て選択(&A)";
			this.mnSelectAll.Click += new System.EventHandler(this.mnSelectAll_Click);
			// 
			// mnSelectAudio
			// 
			this.mnSelectAudio.Name = "mnSelectAudio";
			this.mnSelectAudio.ShortcutKeyDisplayString = "A";
			this.mnSelectAudio.Size = new System.Drawing.Size(296, 22);
			this.mnSelectAudio.Text = "オーディオファイルの選択(&U)";
			this.mnSelectAudio.Click += new System.EventHandler(this.mnSelectAudio_Click);
			// 
			// mnSelectReverse
			// 
			this.mnSelectReverse.Name = "mnSelectReverse";
			this.mnSelectReverse.ShortcutKeyDisplayString = "R";
			this.mnSelectReverse.Size = new System.Drawing.Size(296, 22);
			this.mnSelectReverse.Text = "選択の反転(&R)";
			this.mnSelectReverse.Click += new System.EventHandler(this.mnSelectReverse_Click);
			// 
			// mnMultiSelect
			// 
			this.mnMultiSelect.Name = "mnMultiSelect";
			this.mnMultiSelect.ShortcutKeyDisplayString = "X";
			this.mnMultiSelect.Size = new System.Drawing.Size(296, 22);
			this.mnMultiSelect.Text = "複数選択(&X)";
			this.mnMultiSelect.Click += new System.EventHandler(this.mnMultiSelect_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(293, 6);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイラコピーCToolStripMenuItem,
            this.ファイラ移動MToolStripMenuItem,
            this.mnListSync,
            this.mnCompareList});
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(296, 22);
			this.toolStripMenuItem2.Text = "ファイラメニュー(&L)";
			// 
			// ファイラコピーCToolStripMenuItem
			// 
			this.ファイラコピーCToolStripMenuItem.Name = "ファイラコピーCToolStripMenuItem";
			this.ファイラコピーCToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
			this.ファイラコピーCToolStripMenuItem.Text = "ファイラコピー(&C)";
			this.ファイラコピーCToolStripMenuItem.Click += new System.EventHandler(this.mnFilerCopy_Click);
			// 
			// ファイラ移動MToolStripMenuItem
			// 
			this.ファイラ移動MToolStripMenuItem.Name = "ファイラ移動MToolStripMenuItem";
			this.ファイラ移動MToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
			this.ファイラ移動MToolStripMenuItem.Text = "ファイラ移動(&M)";
			this.ファイラ移動MToolStripMenuItem.Click += new System.EventHandler(this.mnFilerMove_Click);
			// 
			// mnListSync
			// 
			this.mnListSync.Name = "mnListSync";
			this.mnListSync.ShortcutKeyDisplayString = "T";
			this.mnListSync.Size = new System.Drawing.Size(158, 22);
			this.mnListSync.Text = "リストの同期(&T)";
			this.mnListSync.Click += new System.EventHandler(this.mnListSync_Click);
			// 
			// mnCompareList
			// 
			this.mnCompareList.Name = "mnCompareList";
			this.mnCompareList.ShortcutKeyDisplayString = "C";
			this.mnCompareList.Size = new System.Drawing.Size(158, 22);
			this.mnCompareList.Text = "フォルダ比較(&C)";
			this.mnCompareList.Click += new System.EventHandler(this.mnCompareList_Click);
			// 
			// プロパティの編集EToolStripMenuItem
			// 
			this.プロパティの編集EToolStripMenuItem.Name = "プロパティの編集EToolStripMenuItem";
			this.プロパティの編集EToolStripMenuItem.Size = new System.Drawing.Size(293, 6);
			// 
			// mnSearchAudio
			// 
			this.mnSearchAudio.Image = ((System.Drawing.Image)(resources.GetObject("mnSearchAudio.Image")));
			this.mnSearchAudio.ImageTransparentColor = System.Drawing.Color.White;
			this.mnSearchAudio.Name = "mnSearchAudio";
			this.mnSearchAudio.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.mnSearchAudio.Size = new System.Drawing.Size(296, 22);
			this.mnSearchAudio.Text = "オーディオファイル検索(&S)";
			this.mnSearchAudio.Click += new System.EventHandler(this.mnSearchAudio_Click);
			// 
			// toolStripSeparator54
			// 
			this.toolStripSeparator54.Name = "toolStripSeparator54";
			this.toolStripSeparator54.Size = new System.Drawing.Size(293, 6);
			// 
			// mnEditProperty
			// 
			this.mnEditProperty.Image = ((System.Drawing.Image)(resources.GetObject("mnEditProperty.Image")));
			this.mnEditProperty.ImageTransparentColor = System.Drawing.Color.White;
			this.mnEditProperty.Name = "mnEditProperty";
			this.mnEditProperty.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.mnEditProperty.Size = new System.Drawing.Size(296, 22);
			this.mnEditProperty.Text = "プロパティの編集(&E)";
			this.mnEditProperty.Click += new System.EventHandler(this.mnEditProperty_Click);
			// 
			// 表示VToolStripMenuItem
			// 
			this.表示VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnNewMultiColumn,
            this.mnNewFiler,
            this.mnNewPlaylist,
            this.toolStripSeparator1,
            this.mnClose,
            this.toolStripSeparator2,
            this.サイドバーSToolStripMenuItem,
            this.toolStripSeparator17,
            this.mnOpenByList,
            this.mnOpenByPlay,
            this.toolStripSeparator19,
            this.mnShowHidden,
            this.mnShowAudioOnly,
            this.toolStripSeparator35,
            this.mnViewFilerSet,
            this.プレイリスト表示設定LToolStripMenuItem,
            this.toolStripSeparator33,
            this.mnUpdate,
            this.mnChangeListPop});
			this.表示VToolStripMenuItem.Name = "表示VToolStripMenuItem";
			this.表示VToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
			this.表示VToolStripMenuItem.Text = "表示(&V)";
			// 
			// mnNewMultiColumn
			// 
			this.mnNewMultiColumn.Image = ((System.Drawing.Image)(resources.GetObject("mnNewMultiColumn.Image")));
			this.mnNewMultiColumn.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewMultiColumn.Name = "mnNewMultiColumn";
			this.mnNewMultiColumn.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
			this.mnNewMultiColumn.Size = new System.Drawing.Size(227, 22);
			this.mnNewMultiColumn.Text = "新規マルチカラム(&M)";
			this.mnNewMultiColumn.Click += new System.EventHandler(this.mnNewMultiColumn_Click);
			// 
			// mnNewFiler
			// 
			this.mnNewFiler.Image = ((System.Drawing.Image)(resources.GetObject("mnNewFiler.Image")));
			this.mnNewFiler.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewFiler.Name = "mnNewFiler";
			this.mnNewFiler.ShortcutKeys = System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control;
			this.mnNewFiler.Size = new System.Drawing.Size(227, 22);
			this.mnNewFiler.Text = "新規ファイラ(&F)";
			this.mnNewFiler.Click += new System.EventHandler(this.mnNewFiler_Click);
			// 
			// mnNewPlaylist
			// 
			this.mnNewPlaylist.Image = ((System.Drawing.Image)(resources.GetObject("mnNewPlaylist.Image")));
			this.mnNewPlaylist.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewPlaylist.Name = "mnNewPlaylist";
			this.mnNewPlaylist.ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control;
			this.mnNewPlaylist.Size = new System.Drawing.Size(227, 22);
			this.mnNewPlaylist.Text = "新規プレイリスト(&P)";
			this.mnNewPlaylist.Click += new System.EventHandler(this.mnNewPlaylist_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(224, 6);
			// 
			// mnClose
			// 
			this.mnClose.Image = ((System.Drawing.Image)(resources.GetObject("mnClose.Image")));
			this.mnClose.ImageTransparentColor = System.Drawing.Color.White;
			this.mnClose.Name = "mnClose";
			this.mnClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
			this.mnClose.Size = new System.Drawing.Size(227, 22);
			this.mnClose.Text = "閉じる(&C)";
			this.mnClose.Click += new System.EventHandler(this.mnClose_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(224, 6);
			// 
			// サイドバーSToolStripMenuItem
			// 
			this.サイドバーSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewLink,
            this.mnViewPlaylist});
			this.サイドバーSToolStripMenuItem.Name = "サイドバーSToolStripMenuItem";
			this.サイドバーSToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.サイドバーSToolStripMenuItem.Text = "サイドバー(&D)";
			// 
			// mnViewLink
			// 
			this.mnViewLink.Image = ((System.Drawing.Image)(resources.GetObject("mnViewLink.Image")));
			this.mnViewLink.ImageTransparentColor = System.Drawing.Color.White;
			this.mnViewLink.Name = "mnViewLink";
			this.mnViewLink.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.mnViewLink.Size = new System.Drawing.Size(173, 22);
			this.mnViewLink.Text = "リンク(&L)";
			this.mnViewLink.Click += new System.EventHandler(this.mnViewLink_Click);
			// 
			// mnViewPlaylist
			// 
			this.mnViewPlaylist.Image = ((System.Drawing.Image)(resources.GetObject("mnViewPlaylist.Image")));
			this.mnViewPlaylist.ImageTransparentColor = System.Drawing.Color.White;
			this.mnViewPlaylist.Name = "mnViewPlaylist";
			this.mnViewPlaylist.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.mnViewPlaylist.Size = new System.Drawing.Size(173, 22);
			this.mnViewPlaylist.Text = "プレイリスト(&P)";
			this.mnViewPlaylist.Click += new System.EventHandler(this.mnViewPlaylist_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(224, 6);
			// 
			// mnOpenByList
			// 
			this.mnOpenByList.Name = "mnOpenByList";
			this.mnOpenByList.Size = new System.Drawing.Size(227, 22);
			this.mnOpenByList.Text = "選択ファイルをブラウザで表示(&V)";
			this.mnOpenByList.Click += new System.EventHandler(this.mnOpenByList_Click);
			// 
			// mnOpenByPlay
			// 
			this.mnOpenByPlay.Name = "mnOpenByPlay";
			this.mnOpenByPlay.Size = new System.Drawing.Size(227, 22);
			this.mnOpenByPlay.Text = "再生ファイルをブラウザで表示(&Y)";
			this.mnOpenByPlay.Click += new System.EventHandler(this.mnOpenByPlay_Click);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(224, 6);
			// 
			// mnShowHidden
			// 
			this.mnShowHidden.Name = "mnShowHidden";
			this.mnShowHidden.Size = new System.Drawing.Size(227, 22);
			this.mnShowHidden.Text = "隠しファイルの表示(&H)";
			this.mnShowHidden.Click += new System.EventHandler(this.mnShowHidden_Click);
			// 
			// mnShowAudioOnly
			// 
			this.mnShowAudioOnly.Name = "mnShowAudioOnly";
			this.mnShowAudioOnly.Size = new System.Drawing.Size(227, 22);
			this.mnShowAudioOnly.Text = "オーディオファイルのみ表示(&A)";
			this.mnShowAudioOnly.Click += new System.EventHandler(this.mnShowAudioOnly_Click);
			// 
			// toolStripSeparator35
			// 
			this.toolStripSeparator35.Name = "toolStripSeparator35";
			this.toolStripSeparator35.Size = new System.Drawing.Size(224, 6);
			// 
			// mnViewFilerSet
			// 
			this.mnViewFilerSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewColSize,
            this.mnViewColType,
            this.mnViewColDate,
            this.toolStripSeparator31,
            this.mnSortName,
            this.mnSortSize,
            this.mnSortType,
            this.mnSortDate,
            this.toolStripSeparator32,
            this.mnViewByte,
            this.toolStripSeparator34,
            this.mnMask});
			this.mnViewFilerSet.Name = "mnViewFilerSet";
			this.mnViewFilerSet.Size = new System.Drawing.Size(227, 22);
			this.mnViewFilerSet.Text = "ファイラ表示設定(&I)";
			this.mnViewFilerSet.DropDownOpening += new System.EventHandler(this.mnViewFilerSet_DropDownOpening);
			// 
			// mnViewColSize
			// 
			this.mnViewColSize.Checked = true;
			this.mnViewColSize.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnViewColSize.Name = "mnViewColSize";
			this.mnViewColSize.Size = new System.Drawing.Size(175, 22);
			this.mnViewColSize.Text = "サイズ列表示(&I)";
			this.mnViewColSize.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// mnViewColType
			// 
			this.mnViewColType.Name = "mnViewColType";
			this.mnViewColType.Size = new System.Drawing.Size(175, 22);
			this.mnViewColType.Text = "種類列表示(&Y)";
			this.mnViewColType.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// mnViewColDate
			// 
			this.mnViewColDate.Checked = true;
			this.mnViewColDate.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnViewColDate.Name = "mnViewColDate";
			this.mnViewColDate.Size = new System.Drawing.Size(175, 22);
			this.mnViewColDate.Text = "更新日時列表示(&A)";
			this.mnViewColDate.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// toolStripSeparator31
			// 
			this.toolStripSeparator31.Name = "toolStripSeparator31";
			this.toolStripSeparator31.Size = new System.Drawing.Size(172, 6);
			// 
			// mnSortName
			// 
			this.mnSortName.Name = "mnSortName";
			this.mnSortName.Size = new System.Drawing.Size(175, 22);
			this.mnSortName.Text = "名前順(&N)";
			this.mnSortName.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortSize
			// 
			this.mnSortSize.Name = "mnSortSize";
			this.mnSortSize.Size = new System.Drawing.Size(175, 22);
			this.mnSortSize.Text = "サイズ順(&S)";
			this.mnSortSize.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortType
			// 
			this.mnSortType.Name = "mnSortType";
			this.mnSortType.Size = new System.Drawing.Size(175, 22);
			this.mnSortType.Text = "種類順(&T)";
			this.mnSortType.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortDate
			// 
			this.mnSortDate.Name = "mnSortDate";
			this.mnSortDate.Size = new System.Drawing.Size(175, 22);
			this.mnSortDate.Text = "更新日時順(&D)";
			this.mnSortDate.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// toolStripSeparator32
			// 
			this.toolStripSeparator32.Name = "toolStripSeparator32";
			this.toolStripSeparator32.Size = new System.Drawing.Size(172, 6);
			// 
			// mnViewByte
			// 
			this.mnViewByte.Name = "mnViewByte";
			this.mnViewByte.Size = new System.Drawing.Size(175, 22);
			this.mnViewByte.Text = "サイズをバイト表示(&B)";
			this.mnViewByte.Click += new System.EventHandler(this.mnViewByte_Click);
			// 
			// toolStripSeparator34
			// 
			this.toolStripSeparator34.Name = "toolStripSeparator34";
			this.toolStripSeparator34.Size = new System.Drawing.Size(172, 6);
			// 
			// mnMask
			// 
			this.mnMask.Name = "mnMask";
			this.mnMask.Size = new System.Drawing.Size(175, 22);
			this.mnMask.Text = "マスク表示(&M)";
			this.mnMask.Click += new System.EventHandler(this.mnMask_Click);
			// 
			// プレイリスト表示設定LToolStripMenuItem
			// 
			this.プレイリスト表示設定LToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewTimeCol2,
            this.mnViewArtistCol2,
            this.mnViewAlbumCol2,
            this.mnViewYearCol2,
            this.mnViewCommentCol2,
            this.mnViewBitCol2,
            this.mnViewRateCol2,
            this.mnViewChannelCol2,
            this.mnViewSizeCol2,
            this.mnViewDateCol2,
            this.mnViewPathCol2,
            this.toolStripSeparator51,
            this.mnViewAllCol2});
			this.プレイリスト表示設定LToolStripMenuItem.Name = "プレイリスト表示設定LToolStripMenuItem";
			this.プレイリスト表示設定LToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.プレイリスト表示設定LToolStripMenuItem.Text = "プレイリスト表示設定(&L)";
			// 
			// mnViewTimeCol2
			// 
			this.mnViewTimeCol2.Name = "mnViewTimeCol2";
			this.mnViewTimeCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewTimeCol2.Tag = "1";
			this.mnViewTimeCol2.Text = "時間(&T)";
			this.mnViewTimeCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewArtistCol2
			// 
			this.mnViewArtistCol2.Name = "mnViewArtistCol2";
			this.mnViewArtistCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewArtistCol2.Tag = "1";
			this.mnViewArtistCol2.Text = "アーティスト(&I)";
			this.mnViewArtistCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewAlbumCol2
			// 
			this.mnViewAlbumCol2.Name = "mnViewAlbumCol2";
			this.mnViewAlbumCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewAlbumCol2.Tag = "1";
			this.mnViewAlbumCol2.Text = "アルバム(&L)";
			this.mnViewAlbumCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewYearCol2
			// 
			this.mnViewYearCol2.Name = "mnViewYearCol2";
			this.mnViewYearCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewYearCol2.Tag = "1";
			this.mnViewYearCol2.Text = "年(&Y)";
			this.mnViewYearCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewCommentCol2
			// 
			this.mnViewCommentCol2.Name = "mnViewCommentCol2";
			this.mnViewCommentCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewCommentCol2.Tag = "1";
			this.mnViewCommentCol2.Text = "コメント(&C)";
			this.mnViewCommentCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewBitCol2
			// 
			this.mnViewBitCol2.Name = "mnViewBitCol2";
			this.mnViewBitCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewBitCol2.Tag = "1";
			this.mnViewBitCol2.Text = "ビット(&B)";
			this.mnViewBitCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewRateCol2
			// 
			this.mnViewRateCol2.Name = "mnViewRateCol2";
			this.mnViewRateCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewRateCol2.Tag = "1";
			this.mnViewRateCol2.Text = "レート(&R)";
			this.mnViewRateCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewChannelCol2
			// 
			this.mnViewChannelCol2.Name = "mnViewChannelCol2";
			this.mnViewChannelCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewChannelCol2.Tag = "1";
			this.mnViewChannelCol2.Text = "チャンネル(&H)";
			this.mnViewChannelCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewSizeCol2
			// 
			this.mnViewSizeCol2.Name = "mnViewSizeCol2";
			this.mnViewSizeCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewSizeCol2.Tag = "1";
			this.mnViewSizeCol2.Text = "サイズ(&S)";
			this.mnViewSizeCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewDateCol2
			// 
			this.mnViewDateCol2.Name = "mnViewDateCol2";
			this.mnViewDateCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewDateCol2.Tag = "1";
			this.mnViewDateCol2.Text = "更新日時(&D)";
			this.mnViewDateCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewPathCol2
			// 
			this.mnViewPathCol2.Name = "mnViewPathCol2";
			this.mnViewPathCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewPathCol2.Text = "ファイルパス(&P)";
			this.mnViewPathCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// toolStripSeparator51
			// 
			this.toolStripSeparator51.Name = "toolStripSeparator51";
			this.toolStripSeparator51.Size = new System.Drawing.Size(135, 6);
			this.toolStripSeparator51.Tag = "1";
			this.toolStripSeparator51.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewAllCol2
			// 
			this.mnViewAllCol2.Name = "mnViewAllCol2";
			this.mnViewAllCol2.Size = new System.Drawing.Size(138, 22);
			this.mnViewAllCol2.Tag = "1";
			this.mnViewAllCol2.Text = "全て表示(&A)";
			this.mnViewAllCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// toolStripSeparator33
			// 
			this.toolStripSeparator33.Name = "toolStripSeparator33";
			this.toolStripSeparator33.Size = new System.Drawing.Size(224, 6);
			// 
			// mnUpdate
			// 
			this.mnUpdate.Name = "mnUpdate";
			this.mnUpdate.ShortcutKeyDisplayString = "F5";
			this.mnUpdate.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.mnUpdate.Size = new System.Drawing.Size(227, 22);
			this.mnUpdate.Text = "最新の状態に更新(&U)";
			this.mnUpdate.Click += new System.EventHandler(this.mnUpdate_Click);
			// 
			// mnChangeListPop
			// 
			this.mnChangeListPop.Name = "mnChangeListPop";
			this.mnChangeListPop.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Tab)));
			this.mnChangeListPop.Size = new System.Drawing.Size(227, 22);
			this.mnChangeListPop.Text = "リスト選択ポップの表示";
			this.mnChangeListPop.Visible = false;
			this.mnChangeListPop.Click += new System.EventHandler(this.mnChangeListPop_Click);
			// 
			// オーディオAToolStripMenuItem
			// 
			this.オーディオAToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnPlay,
            this.mnPlayPLV,
            this.mnPause,
            this.mnStop,
            this.toolStripSeparator8,
            this.mnAudioLoop,
            this.mnAudioRandom,
            this.toolStripSeparator36,
            this.mnNext,
            this.mnBack,
            this.mnFwd,
            this.mnRwd,
            this.toolStripSeparator9,
            this.mnVolUp,
            this.mnVolDown,
            this.toolStripSeparator10,
            this.mnNoChainPlay});
			this.オーディオAToolStripMenuItem.Name = "オーディオAToolStripMenuItem";
			this.オーディオAToolStripMenuItem.Size = new System.Drawing.Size(78, 20);
			this.オーディオAToolStripMenuItem.Text = "オーディオ(&A)";
			// 
			// mnPlay
			// 
			this.mnPlay.Image = ((System.Drawing.Image)(resources.GetObject("mnPlay.Image")));
			this.mnPlay.ImageTransparentColor = System.Drawing.Color.White;
			this.mnPlay.Name = "mnPlay";
			this.mnPlay.ShortcutKeyDisplayString = "Space";
			this.mnPlay.Size = new System.Drawing.Size(260, 22);
			this.mnPlay.Text = "再生(&P)";
			this.mnPlay.Click += new System.EventHandler(this.mnPlay_Click);
			// 
			// mnPlayPLV
			// 
			this.mnPlayPLV.Name = "mnPlayPLV";
			this.mnPlayPLV.ShortcutKeyDisplayString = "*";
			this.mnPlayPLV.Size = new System.Drawing.Size(260, 22);
			this.mnPlayPLV.Text = "プレイリストを先頭から再生(&H)";
			this.mnPlayPLV.Click += new System.EventHandler(this.mnPlayPLV_Click);
			// 
			// mnPause
			// 
			this.mnPause.Image = ((System.Drawing.Image)(resources.GetObject("mnPause.Image")));
			this.mnPause.ImageTransparentColor = System.Drawing.Color.White;
			this.mnPause.Name = "mnPause";
			this.mnPause.ShortcutKeyDisplayString = ".";
			this.mnPause.Size = new System.Drawing.Size(260, 22);
			this.mnPause.Text = "一時停止(&A)";
			this.mnPause.Click += new System.EventHandler(this.mnPause_Click);
			// 
			// mnStop
			// 
			this.mnStop.Image = ((System.Drawing.Image)(resources.GetObject("mnStop.Image")));
			this.mnStop.ImageTransparentColor = System.Drawing.Color.White;
			this.mnStop.Name = "mnStop";
			this.mnStop.ShortcutKeyDisplayString = "0";
			this.mnStop.Size = new System.Drawing.Size(260, 22);
			this.mnStop.Text = "停止(&S)";
			this.mnStop.Click += new System.EventHandler(this.mnStop_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(257, 6);
			// 
			// mnAudioLoop
			// 
			this.mnAudioLoop.Image = ((System.Drawing.Image)(resources.GetObject("mnAudioLoop.Image")));
			this.mnAudioLoop.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAudioLoop.Name = "mnAudioLoop";
			this.mnAudioLoop.Size = new System.Drawing.Size(260, 22);
			this.mnAudioLoop.Text = "ループ再生(&L)";
			this.mnAudioLoop.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// mnAudioRandom
			// 
			this.mnAudioRandom.Image = ((System.Drawing.Image)(resources.GetObject("mnAudioRandom.Image")));
			this.mnAudioRandom.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAudioRandom.Name = "mnAudioRandom";
			this.mnAudioRandom.Size = new System.Drawing.Size(260, 22);
			this.mnAudioRandom.Text = "ランダム再生(&O)";
			this.mnAudioRandom.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// toolStripSeparator36
			// 
			this.toolStripSeparator36.Name = "toolStripSeparator36";
			this.toolStripSeparator36.Size = new System.Drawing.Size(257, 6);
			// 
			// mnNext
			// 
			this.mnNext.Image = ((System.Drawing.Image)(resources.GetObject("mnNext.Image")));
			this.mnNext.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNext.Name = "mnNext";
			this.mnNext.ShortcutKeyDisplayString = "6";
			this.mnNext.Size = new System.Drawing.Size(260, 22);
			this.mnNext.Text = "次のトラックへ(&N)";
			this.mnNext.Click += new System.EventHandler(this.mnNext_Click);
			// 
			// mnBack
			// 
			this.mnBack.Image = ((System.Drawing.Image)(resources.GetObject("mnBack.Image")));
			this.mnBack.ImageTransparentColor = System.Drawing.Color.White;
			this.mnBack.Name = "mnBack";
			this.mnBack.ShortcutKeyDisplayString = "4";
			this.mnBack.Size = new System.Drawing.Size(260, 22);
			this.mnBack.Text = "前のトラックへ(&B)";
			this.mnBack.Click += new System.EventHandler(this.mnBack_Click);
			// 
			// mnFwd
			// 
			this.mnFwd.Name = "mnFwd";
			this.mnFwd.ShortcutKeyDisplayString = "3";
			this.mnFwd.Size = new System.Drawing.Size(260, 22);
			this.mnFwd.Text = "早送り(&F)";
			this.mnFwd.Click += new System.EventHandler(this.mnFwd_Click);
			// 
			// mnRwd
			// 
			this.mnRwd.Name = "mnRwd";
			this.mnRwd.ShortcutKeyDisplayString = "1";
			this.mnRwd.Size = new System.Drawing.Size(260, 22);
			this.mnRwd.Text = "巻き戻し(&R)";
			this.mnRwd.Click += new System.EventHandler(this.mnRwd_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(257, 6);
			// 
			// mnVolUp
			// 
			this.mnVolUp.Image = ((System.Drawing.Image)(resources.GetObject("mnVolUp.Image")));
			this.mnVolUp.ImageTransparentColor = System.Drawing.Color.White;
			this.mnVolUp.Name = "mnVolUp";
			this.mnVolUp.ShortcutKeyDisplayString = "+";
			this.mnVolUp.Size = new System.Drawing.Size(260, 22);
			this.mnVolUp.Text = "音量を上げる(&U)";
			this.mnVolUp.Click += new System.EventHandler(this.mnVolUp_Click);
			// 
			// mnVolDown
			// 
			this.mnVolDown.Image = ((System.Drawing.Image)(resources.GetObject("mnVolDown.Image")));
			this.mnVolDown.ImageTransparentColor = System.Drawing.Color.White;
			this.mnVolDown.Name = "mnVolDown";
			this.mnVolDown.ShortcutKeyDisplayString = "-";
			this.mnVolDown.Size = new System.Drawing.Size(260, 22);
			this.mnVolDown.Text = "音量を下げる(&D)";
			this.mnVolDown.Click += new System.EventHandler(this.mnVolDown_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(257, 6);
			// 
			// mnNoChainPlay
			// 
			this.mnNoChainPlay.Name = "mnNoChainPlay";
			this.mnNoChainPlay.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.mnNoChainPlay.Size = new System.Drawing.Size(260, 22);
			this.mnNoChainPlay.Text = "プレイリストで連続再生しない(&C)";
			this.mnNoChainPlay.Click += new System.EventHandler(this.mnNoChainPlay_Click);
			// 
			// お気に入りBToolStripMenuItem
			// 
			this.お気に入りBToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAddFolderLink,
            this.mnAddFilesLink,
            this.mnSavePlaylist,
            this.mnSavePlaylistAs,
            this.toolStripSeparator23,
            this.mnLinkMenu,
            this.mnPlaylistMenu});
			this.お気に入りBToolStripMenuItem.Name = "お気に入りBToolStripMenuItem";
			this.お気に入りBToolStripMenuItem.Size = new System.Drawing.Size(84, 20);
			this.お気に入りBToolStripMenuItem.Text = "お気に入り(&B)";
			// 
			// mnAddFolderLink
			// 
			this.mnAddFolderLink.Image = ((System.Drawing.Image)(resources.GetObject("mnAddFolderLink.Image")));
			this.mnAddFolderLink.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAddFolderLink.Name = "mnAddFolderLink";
			this.mnAddFolderLink.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.mnAddFolderLink.Size = new System.Drawing.Size(271, 22);
			this.mnAddFolderLink.Text = "リンクへ現在のフォルダを追加(&L)";
			this.mnAddFolderLink.Click += new System.EventHandler(this.mnAddFolderLink_Click);
			// 
			// mnAddFilesLink
			// 
			this.mnAddFilesLink.Name = "mnAddFilesLink";
			this.mnAddFilesLink.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.D)));
			this.mnAddFilesLink.Size = new System.Drawing.Size(271, 22);
			this.mnAddFilesLink.Text = "リンクへ選択項目を追加(&S)";
			this.mnAddFilesLink.Click += new System.EventHandler(this.mnAddFilesLink_Click);
			// 
			// mnSavePlaylist
			// 
			this.mnSavePlaylist.Image = ((System.Drawing.Image)(resources.GetObject("mnSavePlaylist.Image")));
			this.mnSavePlaylist.ImageTransparentColor = System.Drawing.Color.White;
			this.mnSavePlaylist.Name = "mnSavePlaylist";
			this.mnSavePlaylist.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mnSavePlaylist.Size = new System.Drawing.Size(271, 22);
			this.mnSavePlaylist.Text = "プレイリストを保存(&P)";
			this.mnSavePlaylist.Click += new System.EventHandler(this.mnSavePlaylist_Click);
			// 
			// mnSavePlaylistAs
			// 
			this.mnSavePlaylistAs.Name = "mnSavePlaylistAs";
			this.mnSavePlaylistAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
							| System.Windows.Forms.Keys.S)));
			this.mnSavePlaylistAs.Size = new System.Drawing.Size(271, 22);
			this.mnSavePlaylistAs.Text = "プレイリストを別名で保存(&V)";
			this.mnSavePlaylistAs.Click += new System.EventHandler(this.mnSavePlaylistAs_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(268, 6);
			// 
			// mnLinkMenu
			// 
			this.mnLinkMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnLinkMenu.Image")));
			this.mnLinkMenu.ImageTransparentColor = System.Drawing.Color.White;
			this.mnLinkMenu.Name = "mnLinkMenu";
			this.mnLinkMenu.Size = new System.Drawing.Size(271, 22);
			this.mnLinkMenu.Text = "リンク(&B)";
			// 
			// mnPlaylistMenu
			// 
			this.mnPlaylistMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnPlaylistMenu.Image")));
			this.mnPlaylistMenu.ImageTransparentColor = System.Drawing.Color.White;
			this.mnPlaylistMenu.Name = "mnPlaylistMenu";
			this.mnPlaylistMenu.Size = new System.Drawing.Size(271, 22);
			this.mnPlaylistMenu.Text = "プレイリスト(&A)";
			// 
			// ヘルプHToolStripMenuItem
			// 
			this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnHelp,
            this.toolStripSeparator56,
            this.mnCheckNewVersion,
            this.toolStripSeparator59,
            this.mnAbout});
			this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
			this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
			// 
			// mnHelp
			// 
			this.mnHelp.Image = ((System.Drawing.Image)(resources.GetObject("mnHelp.Image")));
			this.mnHelp.ImageTransparentColor = System.Drawing.Color.White;
			this.mnHelp.Name = "mnHelp";
			this.mnHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnHelp.Size = new System.Drawing.Size(240, 22);
			this.mnHelp.Text = "ヘルプ(&H)";
			this.mnHelp.Click += new System.EventHandler(this.mnHelp_Click);
			// 
			// toolStripSeparator56
			// 
			this.toolStripSeparator56.Name = "toolStripSeparator56";
			this.toolStripSeparator56.Size = new System.Drawing.Size(237, 6);
			// 
			// mnCheckNewVersion
			// 
			this.mnCheckNewVersion.Name = "mnCheckNewVersion";
			this.mnCheckNewVersion.Size = new System.Drawing.Size(240, 22);
			this.mnCheckNewVersion.Text = "起動時に最新バージョンをチェック(&C)";
			this.mnCheckNewVersion.Click += new System.EventHandler(this.mnCheckNewVersion_Click);
			// 
			// toolStripSeparator59
			// 
			this.toolStripSeparator59.Name = "toolStripSeparator59";
			this.toolStripSeparator59.Size = new System.Drawing.Size(237, 6);
			// 
			// mnAbout
			// 
			this.mnAbout.Name = "mnAbout";
			this.mnAbout.Size = new System.Drawing.Size(240, 22);
			this.mnAbout.Text = "バージョン情報(&V)";
			this.mnAbout.Click += new System.EventHandler(this.mnAbout_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.messageLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 424);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(632, 22);
			this.statusStrip1.TabIndex = 4;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// StatusLabel
			// 
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(617, 17);
			this.StatusLabel.Spring = true;
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// messageLabel
			// 
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "audio_folderplay.bmp");
			this.imageList1.Images.SetKeyName(1, "audio_fwd.bmp");
			this.imageList1.Images.SetKeyName(2, "audio_loop.bmp");
			this.imageList1.Images.SetKeyName(3, "audio_loopOne.bmp");
			this.imageList1.Images.SetKeyName(4, "audio_looprandom2.bmp");
			this.imageList1.Images.SetKeyName(5, "audio_looprandom.bmp");
			this.imageList1.Images.SetKeyName(6, "audio_normal.bmp");
			this.imageList1.Images.SetKeyName(7, "audio_pause2.bmp");
			this.imageList1.Images.SetKeyName(8, "audio_pause.bmp");
			this.imageList1.Images.SetKeyName(9, "audio_play.bmp");
			this.imageList1.Images.SetKeyName(10, "audio_random2.bmp");
			this.imageList1.Images.SetKeyName(11, "audio_random.bmp");
			this.imageList1.Images.SetKeyName(12, "audio_rew.bmp");
			this.imageList1.Images.SetKeyName(13, "audio_stop2.bmp");
			this.imageList1.Images.SetKeyName(14, "audio_volume2.bmp");
			this.imageList1.Images.SetKeyName(15, "audio_volume3.bmp");
			this.imageList1.Images.SetKeyName(16, "audio_volume4.bmp");
			this.imageList1.Images.SetKeyName(17, "audio_volume5.bmp");
			this.imageList1.Images.SetKeyName(18, "check.bmp");
			this.imageList1.Images.SetKeyName(19, "cmn_album2.bmp");
			this.imageList1.Images.SetKeyName(20, "cmn_album.bmp");
			this.imageList1.Images.SetKeyName(21, "cmn_arrow2.bmp");
			this.imageList1.Images.SetKeyName(22, "cmn_arrow3.bmp");
			this.imageList1.Images.SetKeyName(23, "cmn_artist.bmp");
			this.imageList1.Images.SetKeyName(24, "cmn_audiocopy.bmp");
			this.imageList1.Images.SetKeyName(25, "cmn_bookmark.bmp");
			this.imageList1.Images.SetKeyName(26, "cmn_database2.bmp");
			this.imageList1.Images.SetKeyName(27, "cmn_database.bmp");
			this.imageList1.Images.SetKeyName(28, "cmn_databaseedit.bmp");
			this.imageList1.Images.SetKeyName(29, "cmn_dbgoedit.bmp");
			this.imageList1.Images.SetKeyName(30, "cmn_desktop.bmp");
			this.imageList1.Images.SetKeyName(31, "cmn_dj2.bmp");
			this.imageList1.Images.SetKeyName(32, "cmn_dj.bmp");
			this.imageList1.Images.SetKeyName(33, "cmn_edit.bmp");
			this.imageList1.Images.SetKeyName(34, "cmn_editdb.bmp");
			this.imageList1.Images.SetKeyName(35, "cmn_encode.bmp");
			this.imageList1.Images.SetKeyName(36, "cmn_hdd.bmp");
			this.imageList1.Images.SetKeyName(37, "cmn_help.bmp");
			this.imageList1.Images.SetKeyName(38, "cmn_info2.bmp");
			this.imageList1.Images.SetKeyName(39, "cmn_info3.bmp");
			this.imageList1.Images.SetKeyName(40, "cmn_info.bmp");
			this.imageList1.Images.SetKeyName(41, "cmn_mydoc2.bmp");
			this.imageList1.Images.SetKeyName(42, "cmn_mydoc.bmp");
			this.imageList1.Images.SetKeyName(43, "cmn_newfile.bmp");
			this.imageList1.Images.SetKeyName(44, "cmn_nofile2.bmp");
			this.imageList1.Images.SetKeyName(45, "cmn_nofile.bmp");
			this.imageList1.Images.SetKeyName(46, "cmn_none.bmp");
			this.imageList1.Images.SetKeyName(47, "cmn_play.bmp");
			this.imageList1.Images.SetKeyName(48, "cmn_played.bmp");
			this.imageList1.Images.SetKeyName(49, "cmn_playlist.bmp");
			this.imageList1.Images.SetKeyName(50, "cmn_playlistadd.bmp");
			this.imageList1.Images.SetKeyName(51, "cmn_pltree.bmp");
			this.imageList1.Images.SetKeyName(52, "cmn_preference.bmp");
			this.imageList1.Images.SetKeyName(53, "cmn_renamer.bmp");
			this.imageList1.Images.SetKeyName(54, "cmn_return.bmp");
			this.imageList1.Images.SetKeyName(55, "cmn_rip.bmp");
			this.imageList1.Images.SetKeyName(56, "cmn_save.bmp");
			this.imageList1.Images.SetKeyName(57, "cmn_shortcut.bmp");
			this.imageList1.Images.SetKeyName(58, "cmn_song2.bmp");
			this.imageList1.Images.SetKeyName(59, "cmn_song3.bmp");
			this.imageList1.Images.SetKeyName(60, "cmn_song4.bmp");
			this.imageList1.Images.SetKeyName(61, "cmn_song5.bmp");
			this.imageList1.Images.SetKeyName(62, "cmn_song.bmp");
			this.imageList1.Images.SetKeyName(63, "cmn_songname.bmp");
			this.imageList1.Images.SetKeyName(64, "cmn_time.bmp");
			this.imageList1.Images.SetKeyName(65, "cmn_trash.bmp");
			this.imageList1.Images.SetKeyName(66, "cmn_undo.bmp");
			this.imageList1.Images.SetKeyName(67, "column_down.bmp");
			this.imageList1.Images.SetKeyName(68, "column_up.bmp");
			this.imageList1.Images.SetKeyName(69, "db_comment.bmp");
			this.imageList1.Images.SetKeyName(70, "db_database.bmp");
			this.imageList1.Images.SetKeyName(71, "db_priority2.bmp");
			this.imageList1.Images.SetKeyName(72, "db_priority.bmp");
			this.imageList1.Images.SetKeyName(73, "db_priority_empty.bmp");
			this.imageList1.Images.SetKeyName(74, "db_random.bmp");
			this.imageList1.Images.SetKeyName(75, "drive_cd.bmp");
			this.imageList1.Images.SetKeyName(76, "drive_floppy.bmp");
			this.imageList1.Images.SetKeyName(77, "drive_hdd.bmp");
			this.imageList1.Images.SetKeyName(78, "drive_net.bmp");
			this.imageList1.Images.SetKeyName(79, "drive_ram.bmp");
			this.imageList1.Images.SetKeyName(80, "edit_add.bmp");
			this.imageList1.Images.SetKeyName(81, "edit_copy.bmp");
			this.imageList1.Images.SetKeyName(82, "edit_delete.bmp");
			this.imageList1.Images.SetKeyName(83, "edit_paste.bmp");
			this.imageList1.Images.SetKeyName(84, "edit_update.bmp");
			this.imageList1.Images.SetKeyName(85, "file_explorer.bmp");
			this.imageList1.Images.SetKeyName(86, "file_folder.bmp");
			this.imageList1.Images.SetKeyName(87, "file_info.bmp");
			this.imageList1.Images.SetKeyName(88, "file_open.bmp");
			this.imageList1.Images.SetKeyName(89, "file_pref.bmp");
			this.imageList1.Images.SetKeyName(90, "file_search.bmp");
			this.imageList1.Images.SetKeyName(91, "file_searchaudio.bmp");
			this.imageList1.Images.SetKeyName(92, "file_text.bmp");
			this.imageList1.Images.SetKeyName(93, "filer.bmp");
			this.imageList1.Images.SetKeyName(94, "form_close.bmp");
			this.imageList1.Images.SetKeyName(95, "home.bmp");
			this.imageList1.Images.SetKeyName(96, "multicolumn.bmp");
			this.imageList1.Images.SetKeyName(97, "pointer_copy.bmp");
			this.imageList1.Images.SetKeyName(98, "pointer_move.bmp");
			this.imageList1.Images.SetKeyName(99, "sp2_icon1.bmp");
			this.imageList1.Images.SetKeyName(100, "view_theme.bmp");
			this.imageList1.Images.SetKeyName(101, "audio_random3.bmp");
			this.imageList1.Images.SetKeyName(102, "playlists.bmp");
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.transportStrip);
			this.topPanel.Controls.Add(this.transportPanel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 24);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(632, 81);
			this.topPanel.TabIndex = 11;
			this.topPanel.Resize += new System.EventHandler(this.transportPanel_Resize);
			// 
			// transportStrip
			// 
			this.transportStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.transportStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.transportStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playBtn,
            this.pauseBtn,
            this.stopBtn,
            this.rwdBtn,
            this.fwdBtn,
            this.toolStripSeparator24,
            this.volumeBar,
            this.toolStripLabel4,
            this.toolStripSeparator14,
            this.stripSeekBar,
            this.timeLabel});
			this.transportStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.transportStrip.Location = new System.Drawing.Point(0, 56);
			this.transportStrip.Name = "transportStrip";
			this.transportStrip.Size = new System.Drawing.Size(632, 25);
			this.transportStrip.TabIndex = 10;
			this.transportStrip.Text = "transportStrip";
			this.transportStrip.Resize += new System.EventHandler(this.transportStrip_Resize);
			// 
			// playBtn
			// 
			this.playBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.playBtn.Image = ((System.Drawing.Image)(resources.GetObject("playBtn.Image")));
			this.playBtn.ImageTransparentColor = System.Drawing.Color.White;
			this.playBtn.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.playBtn.Name = "playBtn";
			this.playBtn.Size = new System.Drawing.Size(23, 22);
			this.playBtn.Text = "再生";
			this.playBtn.Click += new System.EventHandler(this.mnPlay_Click);
			// 
			// pauseBtn
			// 
			this.pauseBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.pauseBtn.Image = ((System.Drawing.Image)(resources.GetObject("pauseBtn.Image")));
			this.pauseBtn.ImageTransparentColor = System.Drawing.Color.White;
			this.pauseBtn.Name = "pauseBtn";
			this.pauseBtn.Size = new System.Drawing.Size(23, 22);
			this.pauseBtn.Text = "一時停止・解除";
			this.pauseBtn.Click += new System.EventHandler(this.mnPause_Click);
			// 
			// stopBtn
			// 
			this.stopBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.stopBtn.Image = ((System.Drawing.Image)(resources.GetObject("stopBtn.Image")));
			this.stopBtn.ImageTransparentColor = System.Drawing.Color.White;
			this.stopBtn.Name = "stopBtn";
			this.stopBtn.Size = new System.Drawing.Size(23, 22);
			this.stopBtn.Text = "停止";
			this.stopBtn.Click += new System.EventHandler(this.mnStop_Click);
			// 
			// rwdBtn
			// 
			this.rwdBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rwdBtn.Image = ((System.Drawing.Image)(resources.GetObject("rwdBtn.Image")));
			this.rwdBtn.ImageTransparentColor = System.Drawing.Color.White;
			this.rwdBtn.Name = "rwdBtn";
			this.rwdBtn.Size = new System.Drawing.Size(23, 22);
			this.rwdBtn.Text = "前のトラックへ";
			this.rwdBtn.Click += new System.EventHandler(this.mnBack_Click);
			// 
			// fwdBtn
			// 
			this.fwdBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fwdBtn.Image = ((System.Drawing.Image)(resources.GetObject("fwdBtn.Image")));
			this.fwdBtn.ImageTransparentColor = System.Drawing.Color.White;
			this.fwdBtn.Name = "fwdBtn";
			this.fwdBtn.Size = new System.Drawing.Size(23, 22);
			this.fwdBtn.Text = "次のトラックへ";
			this.fwdBtn.Click += new System.EventHandler(this.mnNext_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(6, 25);
			// 
			// volumeBar
			// 
			this.volumeBar.AutoSize = false;
			this.volumeBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("volumeBar.BackgroundImage")));
			this.volumeBar.Name = "volumeBar";
			this.volumeBar.Size = new System.Drawing.Size(50, 6);
			this.volumeBar.Text = "volumeBar";
			// 
			// toolStripLabel4
			// 
			this.toolStripLabel4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripLabel4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel4.Image")));
			this.toolStripLabel4.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripLabel4.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripLabel4.Name = "toolStripLabel4";
			this.toolStripLabel4.Size = new System.Drawing.Size(16, 22);
			this.toolStripLabel4.Text = "toolStripLabel4";
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
			// 
			// stripSeekBar
			// 
			this.stripSeekBar.AutoSize = false;
			this.stripSeekBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stripSeekBar.BackgroundImage")));
			this.stripSeekBar.Name = "stripSeekBar";
			this.stripSeekBar.Size = new System.Drawing.Size(300, 6);
			this.stripSeekBar.Text = "stripSeekBar1";
			// 
			// timeLabel
			// 
			this.timeLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.timeLabel.AutoSize = false;
			this.timeLabel.Name = "timeLabel";
			this.timeLabel.Size = new System.Drawing.Size(90, 22);
			this.timeLabel.Text = "0:00.0 / 0:00.0";
			this.timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.timeLabel.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
			// 
			// transportPanel
			// 
			this.transportPanel.ContextMenuStrip = this.transportPop;
			this.transportPanel.Controls.Add(this.fftPanel);
			this.transportPanel.Controls.Add(this.titleLabel);
			this.transportPanel.Controls.Add(this.tagLabel);
			this.transportPanel.Controls.Add(this.formatLabel);
			this.transportPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.transportPanel.Location = new System.Drawing.Point(0, 0);
			this.transportPanel.Name = "transportPanel";
			this.transportPanel.Size = new System.Drawing.Size(632, 56);
			this.transportPanel.TabIndex = 9;
			this.transportPanel.Resize += new System.EventHandler(this.transportPanel_Resize);
			// 
			// transportPop
			// 
			this.transportPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnOpenByPlay2});
			this.transportPop.Name = "transportPop";
			this.transportPop.Size = new System.Drawing.Size(223, 26);
			// 
			// mnOpenByPlay2
			// 
			this.mnOpenByPlay2.Name = "mnOpenByPlay2";
			this.mnOpenByPlay2.Size = new System.Drawing.Size(222, 22);
			this.mnOpenByPlay2.Text = "再生ファイルをブラウザで表示(&Y)";
			this.mnOpenByPlay2.Click += new System.EventHandler(this.mnOpenByPlay_Click);
			// 
			// fftPanel
			// 
			this.fftPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fftPanel.BackgroundImage")));
			this.fftPanel.ContextMenuStrip = this.transportPop;
			this.fftPanel.Location = new System.Drawing.Point(4, 5);
			this.fftPanel.Name = "fftPanel";
			this.fftPanel.Size = new System.Drawing.Size(117, 46);
			this.fftPanel.TabIndex = 8;
			// 
			// titleLabel
			// 
			this.titleLabel.AutoSize = true;
			this.titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.titleLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.titleLabel.ForeColor = System.Drawing.Color.Maroon;
			this.titleLabel.Location = new System.Drawing.Point(130, 7);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(0, 12);
			this.titleLabel.TabIndex = 3;
			this.titleLabel.UseMnemonic = false;
			// 
			// tagLabel
			// 
			this.tagLabel.AutoSize = true;
			this.tagLabel.BackColor = System.Drawing.Color.Transparent;
			this.tagLabel.Location = new System.Drawing.Point(130, 23);
			this.tagLabel.Name = "tagLabel";
			this.tagLabel.Size = new System.Drawing.Size(0, 12);
			this.tagLabel.TabIndex = 4;
			this.tagLabel.UseMnemonic = false;
			// 
			// formatLabel
			// 
			this.formatLabel.AutoSize = true;
			this.formatLabel.BackColor = System.Drawing.Color.Transparent;
			this.formatLabel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.formatLabel.ForeColor = System.Drawing.Color.MediumBlue;
			this.formatLabel.Location = new System.Drawing.Point(130, 40);
			this.formatLabel.Name = "formatLabel";
			this.formatLabel.Size = new System.Drawing.Size(0, 11);
			this.formatLabel.TabIndex = 7;
			this.formatLabel.UseMnemonic = false;
			// 
			// playTimer
			// 
			this.playTimer.Interval = 50;
			this.playTimer.Tick += new System.EventHandler(this.playTimer_Tick);
			// 
			// SubPanel
			// 
			this.SubPanel.Controls.Add(this.splitter3);
			this.SubPanel.Controls.Add(this.viewPlaylistPanel);
			this.SubPanel.Controls.Add(this.viewLinkPanel);
			this.SubPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.SubPanel.Location = new System.Drawing.Point(0, 105);
			this.SubPanel.Name = "SubPanel";
			this.SubPanel.Size = new System.Drawing.Size(138, 319);
			this.SubPanel.TabIndex = 12;
			this.SubPanel.Visible = false;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter3.Location = new System.Drawing.Point(0, 150);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(138, 3);
			this.splitter3.TabIndex = 3;
			this.splitter3.TabStop = false;
			this.splitter3.Visible = false;
			// 
			// viewPlaylistPanel
			// 
			this.viewPlaylistPanel.Controls.Add(this.playlistTree);
			this.viewPlaylistPanel.Controls.Add(this.playlistStrip);
			this.viewPlaylistPanel.Controls.Add(this.panel2);
			this.viewPlaylistPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewPlaylistPanel.Location = new System.Drawing.Point(0, 150);
			this.viewPlaylistPanel.Name = "viewPlaylistPanel";
			this.viewPlaylistPanel.Size = new System.Drawing.Size(138, 169);
			this.viewPlaylistPanel.TabIndex = 2;
			this.viewPlaylistPanel.Visible = false;
			// 
			// playlistTree
			// 
			this.playlistTree.AllowDrop = true;
			this.playlistTree.ContextMenuStrip = this.linkPop;
			this.playlistTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlistTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.playlistTree.ItemHeight = 16;
			this.playlistTree.Location = new System.Drawing.Point(0, 28);
			this.playlistTree.Name = "playlistTree";
			this.playlistTree.Size = new System.Drawing.Size(138, 141);
			this.playlistTree.TabIndex = 6;
			this.playlistTree.LinkEdited += new LinkTreeView.LinkEditedHandler(this.playlistTree_LinkEdited);
			this.playlistTree.Enter += new System.EventHandler(this.linkTree_Enter);
			this.playlistTree.DropFiles += new LinkTreeView.DropFilesHandler(this.playlistTree_DropFiles);
			this.playlistTree.OpenLink += new LinkTreeView.OpenLinkHandler(this.playlistTree_OpenLink);
			// 
			// linkPop
			// 
			this.linkPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnLinkFolder,
            this.mnLinkRename,
            this.mnDeleteLink});
			this.linkPop.Name = "linkPop";
			this.linkPop.Size = new System.Drawing.Size(155, 70);
			// 
			// mnLinkFolder
			// 
			this.mnLinkFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnLinkFolder.Image")));
			this.mnLinkFolder.ImageTransparentColor = System.Drawing.Color.White;
			this.mnLinkFolder.Name = "mnLinkFolder";
			this.mnLinkFolder.Size = new System.Drawing.Size(154, 22);
			this.mnLinkFolder.Text = "フォルダの作成(&F)";
			this.mnLinkFolder.Click += new System.EventHandler(this.mnLinkFolder_Click);
			// 
			// mnLinkRename
			// 
			this.mnLinkRename.Name = "mnLinkRename";
			this.mnLinkRename.Size = new System.Drawing.Size(154, 22);
			this.mnLinkRename.Text = "名前の変更(&N)";
			this.mnLinkRename.Click += new System.EventHandler(this.mnLinkRename_Click);
			// 
			// mnDeleteLink
			// 
			this.mnDeleteLink.Image = ((System.Drawing.Image)(resources.GetObject("mnDeleteLink.Image")));
			this.mnDeleteLink.ImageTransparentColor = System.Drawing.Color.White;
			this.mnDeleteLink.Name = "mnDeleteLink";
			this.mnDeleteLink.Size = new System.Drawing.Size(154, 22);
			this.mnDeleteLink.Text = "削除(&D)";
			this.mnDeleteLink.Click += new System.EventHandler(this.mnDeleteLink_Click);
			// 
			// playlistStrip
			// 
			this.playlistStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.playlistStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripButton2});
			this.playlistStrip.Location = new System.Drawing.Point(0, 3);
			this.playlistStrip.Name = "playlistStrip";
			this.playlistStrip.Size = new System.Drawing.Size(138, 25);
			this.playlistStrip.TabIndex = 5;
			this.playlistStrip.Text = "toolStrip1";
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel2.Image")));
			this.toolStripLabel2.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(76, 22);
			this.toolStripLabel2.Text = " プレイリスト";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton2.Text = "closeLinkBtn";
			this.toolStripButton2.Click += new System.EventHandler(this.mnViewPlaylist_Click);
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(138, 3);
			this.panel2.TabIndex = 4;
			// 
			// viewLinkPanel
			// 
			this.viewLinkPanel.Controls.Add(this.linkTree);
			this.viewLinkPanel.Controls.Add(this.panel4);
			this.viewLinkPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.viewLinkPanel.Location = new System.Drawing.Point(0, 0);
			this.viewLinkPanel.Name = "viewLinkPanel";
			this.viewLinkPanel.Size = new System.Drawing.Size(138, 150);
			this.viewLinkPanel.TabIndex = 1;
			this.viewLinkPanel.Visible = false;
			this.viewLinkPanel.Resize += new System.EventHandler(this.viewLinkPanel_Resize);
			// 
			// linkTree
			// 
			this.linkTree.AllowDrop = true;
			this.linkTree.ContextMenuStrip = this.linkPop;
			this.linkTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.linkTree.ItemHeight = 16;
			this.linkTree.Location = new System.Drawing.Point(0, 25);
			this.linkTree.Name = "linkTree";
			this.linkTree.ShowNodeToolTips = true;
			this.linkTree.Size = new System.Drawing.Size(138, 125);
			this.linkTree.TabIndex = 3;
			this.linkTree.LinkEdited += new LinkTreeView.LinkEditedHandler(this.linkTree_LinkEdited);
			this.linkTree.Enter += new System.EventHandler(this.linkTree_Enter);
			this.linkTree.OpenLink += new LinkTreeView.OpenLinkHandler(this.linkTree_OpenLink);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.linkStrip);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(138, 25);
			this.panel4.TabIndex = 2;
			// 
			// linkStrip
			// 
			this.linkStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.linkStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButton1});
			this.linkStrip.Location = new System.Drawing.Point(0, 0);
			this.linkStrip.Name = "linkStrip";
			this.linkStrip.Size = new System.Drawing.Size(138, 25);
			this.linkStrip.TabIndex = 0;
			this.linkStrip.Text = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel1.Image")));
			this.toolStripLabel1.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(49, 22);
			this.toolStripLabel1.Text = " リンク";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton1.Text = "closeLinkBtn";
			this.toolStripButton1.Click += new System.EventHandler(this.mnViewLink_Click);
			// 
			// linkImageList
			// 
			this.linkImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.linkImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.linkImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// playlistTabControl
			// 
			this.playlistTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.playlistTabControl.AllowDrop = true;
			this.playlistTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlistTabControl.ImageList = this.imageList1;
			this.playlistTabControl.ItemSize = new System.Drawing.Size(0, 20);
			this.playlistTabControl.Location = new System.Drawing.Point(0, 185);
			this.playlistTabControl.Multiline = true;
			this.playlistTabControl.Name = "playlistTabControl";
			this.playlistTabControl.SelectedIndex = 0;
			this.playlistTabControl.Size = new System.Drawing.Size(492, 134);
			this.playlistTabControl.TabIndex = 2;
			this.playlistTabControl.TabStop = false;
			this.playlistTabControl.TabMouseUp += new UtilityLibrary.TabMouseEventHandler(this.playlistTabControl_TabMouseUp);
			// 
			// splitter1
			// 
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(138, 105);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(2, 319);
			this.splitter1.TabIndex = 13;
			this.splitter1.TabStop = false;
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.playlistTabControl);
			this.MainPanel.Controls.Add(this.splitter2);
			this.MainPanel.Controls.Add(this.browserPanel);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(140, 105);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(492, 319);
			this.MainPanel.TabIndex = 14;
			this.MainPanel.DoubleClick += new System.EventHandler(this.MainPanel_DoubleClick);
			this.MainPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainPanel_MouseUp);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 182);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(492, 3);
			this.splitter2.TabIndex = 16;
			this.splitter2.TabStop = false;
			// 
			// browserPanel
			// 
			this.browserPanel.Controls.Add(this.browserTabControl);
			this.browserPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.browserPanel.Location = new System.Drawing.Point(0, 0);
			this.browserPanel.Name = "browserPanel";
			this.browserPanel.Size = new System.Drawing.Size(492, 182);
			this.browserPanel.TabIndex = 15;
			this.browserPanel.DoubleClick += new System.EventHandler(this.browserPanel_DoubleClick);
			this.browserPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.browserPanel_MouseUp);
			// 
			// browserTabControl
			// 
			this.browserTabControl.AllowDrop = true;
			this.browserTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browserTabControl.ImageList = this.imageList1;
			this.browserTabControl.ItemSize = new System.Drawing.Size(100, 20);
			this.browserTabControl.Location = new System.Drawing.Point(0, 0);
			this.browserTabControl.Name = "browserTabControl";
			this.browserTabControl.SelectedIndex = 0;
			this.browserTabControl.Size = new System.Drawing.Size(492, 182);
			this.browserTabControl.TabIndex = 1;
			this.browserTabControl.TabStop = false;
			this.browserTabControl.SelectedIndexChanged += new System.EventHandler(this.browserTabControl_SelectedIndexChanged);
			this.browserTabControl.TabMouseUp += new UtilityLibrary.TabMouseEventHandler(this.browserTabControl_TabMouseUp);
			// 
			// fftTimer
			// 
			this.fftTimer.Interval = 50;
			this.fftTimer.Tick += new System.EventHandler(this.fftTimer_Tick);
			// 
			// filerPop
			// 
			this.filerPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnFilerCopy,
            this.mnFilerMove,
            this.mnDelete2,
            this.toolStripSeparator15,
            this.mnNewFolder2,
            this.mnNewText2,
            this.toolStripSeparator16,
            this.mnOpen2,
            this.mnAddPlaylist2,
            this.mnAddSub2,
            this.toolStripSeparator18,
            this.toolStripMenuItem1,
            this.toolStripSeparator45,
            this.mnEditProperty2,
            this.toolStripSeparator22,
            this.mnOpen2App1,
            this.mnOpen2App2,
            this.mnOpen2App3,
            this.mnOpen2App4,
            this.mnOpen2App5,
            this.mnOpen2App6,
            this.mnOpen2App7,
            this.mnOpen2App8,
            this.mnOpen2App9,
            this.mnOpen2App0});
			this.filerPop.Name = "filerPop";
			this.filerPop.Size = new System.Drawing.Size(240, 474);
			// 
			// mnFilerCopy
			// 
			this.mnFilerCopy.Name = "mnFilerCopy";
			this.mnFilerCopy.ShortcutKeyDisplayString = "ターゲットへファイラコピー";
			this.mnFilerCopy.Size = new System.Drawing.Size(239, 22);
			this.mnFilerCopy.Text = "ファイラコピー(&C)";
			this.mnFilerCopy.Click += new System.EventHandler(this.mnFilerCopy_Click);
			// 
			// mnFilerMove
			// 
			this.mnFilerMove.Name = "mnFilerMove";
			this.mnFilerMove.Size = new System.Drawing.Size(239, 22);
			this.mnFilerMove.Text = "ファイラ移動(&M)";
			this.mnFilerMove.Click += new System.EventHandler(this.mnFilerMove_Click);
			// 
			// mnDelete2
			// 
			this.mnDelete2.Image = ((System.Drawing.Image)(resources.GetObject("mnDelete2.Image")));
			this.mnDelete2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnDelete2.Name = "mnDelete2";
			this.mnDelete2.Size = new System.Drawing.Size(239, 22);
			this.mnDelete2.Text = "削除(&D)";
			this.mnDelete2.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(236, 6);
			// 
			// mnNewFolder2
			// 
			this.mnNewFolder2.Image = ((System.Drawing.Image)(resources.GetObject("mnNewFolder2.Image")));
			this.mnNewFolder2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewFolder2.Name = "mnNewFolder2";
			this.mnNewFolder2.Size = new System.Drawing.Size(239, 22);
			this.mnNewFolder2.Text = "新規フォルダ(&F)";
			this.mnNewFolder2.Click += new System.EventHandler(this.mnNewFolder_Click);
			// 
			// mnNewText2
			// 
			this.mnNewText2.Image = ((System.Drawing.Image)(resources.GetObject("mnNewText2.Image")));
			this.mnNewText2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewText2.Name = "mnNewText2";
			this.mnNewText2.Size = new System.Drawing.Size(239, 22);
			this.mnNewText2.Text = "新規テキスト(&T)";
			this.mnNewText2.Click += new System.EventHandler(this.mnNewText_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(236, 6);
			// 
			// mnOpen2
			// 
			this.mnOpen2.Image = ((System.Drawing.Image)(resources.GetObject("mnOpen2.Image")));
			this.mnOpen2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnOpen2.Name = "mnOpen2";
			this.mnOpen2.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2.Text = "開く(&O)";
			this.mnOpen2.Click += new System.EventHandler(this.mnOpen_Click);
			// 
			// mnAddPlaylist2
			// 
			this.mnAddPlaylist2.Image = ((System.Drawing.Image)(resources.GetObject("mnAddPlaylist2.Image")));
			this.mnAddPlaylist2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAddPlaylist2.Name = "mnAddPlaylist2";
			this.mnAddPlaylist2.Size = new System.Drawing.Size(239, 22);
			this.mnAddPlaylist2.Text = "プレイリストに追加(&A)";
			this.mnAddPlaylist2.Click += new System.EventHandler(this.mnAddPlaylist_Click);
			// 
			// mnAddSub2
			// 
			this.mnAddSub2.Name = "mnAddSub2";
			this.mnAddSub2.Size = new System.Drawing.Size(239, 22);
			this.mnAddSub2.Text = "サブディレクトリまで検索して追加(&H)";
			this.mnAddSub2.Click += new System.EventHandler(this.mnAddSub_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
			this.toolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem1.Text = "フォーマット変換(&N)";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.mnConvert_Click);
			// 
			// toolStripSeparator45
			// 
			this.toolStripSeparator45.Name = "toolStripSeparator45";
			this.toolStripSeparator45.Size = new System.Drawing.Size(236, 6);
			// 
			// mnEditProperty2
			// 
			this.mnEditProperty2.Image = ((System.Drawing.Image)(resources.GetObject("mnEditProperty2.Image")));
			this.mnEditProperty2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnEditProperty2.Name = "mnEditProperty2";
			this.mnEditProperty2.Size = new System.Drawing.Size(239, 22);
			this.mnEditProperty2.Text = "プロパティの編集(&R)";
			this.mnEditProperty2.Click += new System.EventHandler(this.mnEditProperty_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(236, 6);
			this.toolStripSeparator22.Visible = false;
			// 
			// mnOpen2App1
			// 
			this.mnOpen2App1.Name = "mnOpen2App1";
			this.mnOpen2App1.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App1.Text = "未登録";
			this.mnOpen2App1.Visible = false;
			this.mnOpen2App1.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App2
			// 
			this.mnOpen2App2.Name = "mnOpen2App2";
			this.mnOpen2App2.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App2.Text = "未登録";
			this.mnOpen2App2.Visible = false;
			this.mnOpen2App2.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App3
			// 
			this.mnOpen2App3.Name = "mnOpen2App3";
			this.mnOpen2App3.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App3.Text = "未登録";
			this.mnOpen2App3.Visible = false;
			this.mnOpen2App3.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App4
			// 
			this.mnOpen2App4.Name = "mnOpen2App4";
			this.mnOpen2App4.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App4.Text = "未登録";
			this.mnOpen2App4.Visible = false;
			this.mnOpen2App4.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App5
			// 
			this.mnOpen2App5.Name = "mnOpen2App5";
			this.mnOpen2App5.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App5.Text = "未登録";
			this.mnOpen2App5.Visible = false;
			this.mnOpen2App5.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App6
			// 
			this.mnOpen2App6.Name = "mnOpen2App6";
			this.mnOpen2App6.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App6.Text = "未登録";
			this.mnOpen2App6.Visible = false;
			this.mnOpen2App6.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App7
			// 
			this.mnOpen2App7.Name = "mnOpen2App7";
			this.mnOpen2App7.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App7.Text = "未登録";
			this.mnOpen2App7.Visible = false;
			this.mnOpen2App7.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App8
			// 
			this.mnOpen2App8.Name = "mnOpen2App8";
			this.mnOpen2App8.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App8.Text = "未登録";
			this.mnOpen2App8.Visible = false;
			this.mnOpen2App8.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App9
			// 
			this.mnOpen2App9.Name = "mnOpen2App9";
			this.mnOpen2App9.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App9.Text = "未登録";
			this.mnOpen2App9.Visible = false;
			this.mnOpen2App9.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen2App0
			// 
			this.mnOpen2App0.Name = "mnOpen2App0";
			this.mnOpen2App0.Size = new System.Drawing.Size(239, 22);
			this.mnOpen2App0.Text = "未登録";
			this.mnOpen2App0.Visible = false;
			this.mnOpen2App0.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// playImageList
			// 
			this.playImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("playImageList.ImageStream")));
			this.playImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.playImageList.Images.SetKeyName(0, "cmn_play.bmp");
			this.playImageList.Images.SetKeyName(1, "cmn_played.bmp");
			this.playImageList.Images.SetKeyName(2, "cmn_nofile.bmp");
			// 
			// changeListPop
			// 
			this.changeListPop.Name = "changeListPop";
			this.changeListPop.Size = new System.Drawing.Size(61, 4);
			this.changeListPop.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.changeListPop_Closing);
			this.changeListPop.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.changeListPop_PreviewKeyDown);
			// 
			// playlistHeaderPop
			// 
			this.playlistHeaderPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewTimeCol,
            this.mnViewArtistCol,
            this.mnViewAlbumCol,
            this.mnViewYearCol,
            this.mnViewCommentCol,
            this.mnViewBitCol,
            this.mnViewRateCol,
            this.mnViewChannelCol,
            this.mnViewSizeCol,
            this.mnViewDateCol,
            this.mnViewPathCol,
            this.toolStripSeparator27,
            this.mnViewAllCol});
			this.playlistHeaderPop.Name = "playlistPop";
			this.playlistHeaderPop.Size = new System.Drawing.Size(139, 274);
			// 
			// mnViewTimeCol
			// 
			this.mnViewTimeCol.Name = "mnViewTimeCol";
			this.mnViewTimeCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewTimeCol.Tag = "1";
			this.mnViewTimeCol.Text = "時間(&T)";
			this.mnViewTimeCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewArtistCol
			// 
			this.mnViewArtistCol.Name = "mnViewArtistCol";
			this.mnViewArtistCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewArtistCol.Tag = "1";
			this.mnViewArtistCol.Text = "アーティスト(&I)";
			this.mnViewArtistCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewAlbumCol
			// 
			this.mnViewAlbumCol.Name = "mnViewAlbumCol";
			this.mnViewAlbumCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewAlbumCol.Tag = "1";
			this.mnViewAlbumCol.Text = "アルバム(&L)";
			this.mnViewAlbumCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewYearCol
			// 
			this.mnViewYearCol.Name = "mnViewYearCol";
			this.mnViewYearCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewYearCol.Tag = "1";
			this.mnViewYearCol.Text = "年(&Y)";
			this.mnViewYearCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewCommentCol
			// 
			this.mnViewCommentCol.Name = "mnViewCommentCol";
			this.mnViewCommentCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewCommentCol.Tag = "1";
			this.mnViewCommentCol.Text = "コメント(&C)";
			this.mnViewCommentCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewBitCol
			// 
			this.mnViewBitCol.Name = "mnViewBitCol";
			this.mnViewBitCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewBitCol.Tag = "1";
			this.mnViewBitCol.Text = "ビット(&B)";
			this.mnViewBitCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewRateCol
			// 
			this.mnViewRateCol.Name = "mnViewRateCol";
			this.mnViewRateCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewRateCol.Tag = "1";
			this.mnViewRateCol.Text = "レート(&R)";
			this.mnViewRateCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewChannelCol
			// 
			this.mnViewChannelCol.Name = "mnViewChannelCol";
			this.mnViewChannelCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewChannelCol.Tag = "1";
			this.mnViewChannelCol.Text = "チャンネル(&H)";
			this.mnViewChannelCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewSizeCol
			// 
			this.mnViewSizeCol.Name = "mnViewSizeCol";
			this.mnViewSizeCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewSizeCol.Tag = "1";
			this.mnViewSizeCol.Text = "サイズ(&S)";
			this.mnViewSizeCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewDateCol
			// 
			this.mnViewDateCol.Name = "mnViewDateCol";
			this.mnViewDateCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewDateCol.Tag = "1";
			this.mnViewDateCol.Text = "更新日時(&D)";
			this.mnViewDateCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewPathCol
			// 
			this.mnViewPathCol.Name = "mnViewPathCol";
			this.mnViewPathCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewPathCol.Text = "ファイルパス(&P)";
			this.mnViewPathCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// toolStripSeparator27
			// 
			this.toolStripSeparator27.Name = "toolStripSeparator27";
			this.toolStripSeparator27.Size = new System.Drawing.Size(135, 6);
			this.toolStripSeparator27.Tag = "1";
			// 
			// mnViewAllCol
			// 
			this.mnViewAllCol.Name = "mnViewAllCol";
			this.mnViewAllCol.Size = new System.Drawing.Size(138, 22);
			this.mnViewAllCol.Tag = "1";
			this.mnViewAllCol.Text = "全て表示(&A)";
			this.mnViewAllCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// playlistPop
			// 
			this.playlistPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem21,
            this.toolStripSeparator41,
            this.toolStripMenuItem9,
            this.toolStripMenuItem22,
            this.toolStripSeparator42,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripMenuItem10,
            this.toolStripSeparator37,
            this.mnAudioLoop2,
            this.mnAudioRandom2,
            this.toolStripSeparator38,
            this.toolStripMenuItem11,
            this.toolStripSeparator43,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem24,
            this.toolStripSeparator25,
            this.toolStripMenuItem7,
            this.toolStripSeparator26,
            this.toolStripMenuItem8,
            this.toolStripSeparator13,
            this.mnNoChainPlay2});
			this.playlistPop.Name = "playlistPop";
			this.playlistPop.Size = new System.Drawing.Size(227, 426);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem6.Text = "選択ファイルをブラウザで表示(&V)";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.mnOpenByList_Click);
			// 
			// toolStripMenuItem21
			// 
			this.toolStripMenuItem21.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem21.Image")));
			this.toolStripMenuItem21.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem21.Name = "toolStripMenuItem21";
			this.toolStripMenuItem21.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem21.Text = "エクスプローラで表示(&E)";
			this.toolStripMenuItem21.Click += new System.EventHandler(this.mnExplorer_Click);
			// 
			// toolStripSeparator41
			// 
			this.toolStripSeparator41.Name = "toolStripSeparator41";
			this.toolStripSeparator41.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem9.Image")));
			this.toolStripMenuItem9.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem9.Text = "プレイリストを保存(&X)";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.mnSavePlaylist_Click);
			// 
			// toolStripMenuItem22
			// 
			this.toolStripMenuItem22.Name = "toolStripMenuItem22";
			this.toolStripMenuItem22.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem22.Text = "プレイリストを別名で保存(&Y)";
			this.toolStripMenuItem22.Click += new System.EventHandler(this.mnSavePlaylistAs_Click);
			// 
			// toolStripSeparator42
			// 
			this.toolStripSeparator42.Name = "toolStripSeparator42";
			this.toolStripSeparator42.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem19
			// 
			this.toolStripMenuItem19.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem19.Image")));
			this.toolStripMenuItem19.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem19.Name = "toolStripMenuItem19";
			this.toolStripMenuItem19.ShortcutKeyDisplayString = "";
			this.toolStripMenuItem19.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem19.Text = "再生(&P)";
			this.toolStripMenuItem19.Click += new System.EventHandler(this.mnPlay_Click);
			// 
			// toolStripMenuItem20
			// 
			this.toolStripMenuItem20.Name = "toolStripMenuItem20";
			this.toolStripMenuItem20.ShortcutKeyDisplayString = "";
			this.toolStripMenuItem20.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem20.Text = "プレイリストを先頭から再生(&H)";
			this.toolStripMenuItem20.Click += new System.EventHandler(this.mnPlayPLV_Click);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem10.Image")));
			this.toolStripMenuItem10.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.ShortcutKeyDisplayString = "";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem10.Text = "停止(&S)";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.mnStop_Click);
			// 
			// toolStripSeparator37
			// 
			this.toolStripSeparator37.Name = "toolStripSeparator37";
			this.toolStripSeparator37.Size = new System.Drawing.Size(223, 6);
			// 
			// mnAudioLoop2
			// 
			this.mnAudioLoop2.Image = ((System.Drawing.Image)(resources.GetObject("mnAudioLoop2.Image")));
			this.mnAudioLoop2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAudioLoop2.Name = "mnAudioLoop2";
			this.mnAudioLoop2.Size = new System.Drawing.Size(226, 22);
			this.mnAudioLoop2.Text = "ループ再生(&L)";
			this.mnAudioLoop2.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// mnAudioRandom2
			// 
			this.mnAudioRandom2.Image = ((System.Drawing.Image)(resources.GetObject("mnAudioRandom2.Image")));
			this.mnAudioRandom2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnAudioRandom2.Name = "mnAudioRandom2";
			this.mnAudioRandom2.Size = new System.Drawing.Size(226, 22);
			this.mnAudioRandom2.Text = "ランダム再生(&R)";
			this.mnAudioRandom2.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// toolStripSeparator38
			// 
			this.toolStripSeparator38.Name = "toolStripSeparator38";
			this.toolStripSeparator38.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem11.Image")));
			this.toolStripMenuItem11.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem11.Text = "フォーマット変換(&F)";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.mnConvert_Click);
			// 
			// toolStripSeparator43
			// 
			this.toolStripSeparator43.Name = "toolStripSeparator43";
			this.toolStripSeparator43.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
			this.toolStripMenuItem3.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem3.Text = "コピー(&C)";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.mnCopy_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem4.Text = "ファイルパスのコピー(&O)";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.mnCopyPath_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem5.Image")));
			this.toolStripMenuItem5.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem5.Text = "ペースト(&Z)";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.mnPaste_Click);
			// 
			// toolStripMenuItem24
			// 
			this.toolStripMenuItem24.Name = "toolStripMenuItem24";
			this.toolStripMenuItem24.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem24.Text = "選択ファイルをブラウザへコピー(&B)";
			this.toolStripMenuItem24.Click += new System.EventHandler(this.mnCopyFromPlaylist_Click);
			// 
			// toolStripSeparator25
			// 
			this.toolStripSeparator25.Name = "toolStripSeparator25";
			this.toolStripSeparator25.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem7.Image")));
			this.toolStripMenuItem7.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.ShortcutKeyDisplayString = "";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem7.Text = "削除(&D)";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// toolStripSeparator26
			// 
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(223, 6);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem8.Text = "全て選択(&A)";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.mnSelectAll_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(223, 6);
			// 
			// mnNoChainPlay2
			// 
			this.mnNoChainPlay2.Name = "mnNoChainPlay2";
			this.mnNoChainPlay2.Size = new System.Drawing.Size(226, 22);
			this.mnNoChainPlay2.Text = "プレイリストで連続再生しない(&N)";
			this.mnNoChainPlay2.Click += new System.EventHandler(this.mnNoChainPlay_Click);
			// 
			// flvPop
			// 
			this.flvPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem13,
            this.toolStripMenuItem40,
            this.toolStripMenuItem52,
            this.toolStripSeparator46,
            this.toolStripMenuItem14,
            this.toolStripMenuItem15,
            this.toolStripSeparator47,
            this.toolStripMenuItem16,
            this.toolStripMenuItem12,
            this.toolStripMenuItem53,
            this.toolStripMenuItem34,
            this.toolStripSeparator49,
            this.toolStripMenuItem17,
            this.toolStripSeparator28,
            this.toolStripMenuItem35,
            this.toolStripMenuItem36,
            this.toolStripSeparator50,
            this.toolStripMenuItem37,
            this.toolStripSeparator52,
            this.toolStripMenuItem23,
            this.toolStripSeparator55,
            this.toolStripMenuItem39,
            this.toolStripSeparator39,
            this.toolStripMenuItem18});
			this.flvPop.Name = "flvPop";
			this.flvPop.Size = new System.Drawing.Size(240, 404);
			this.flvPop.Opening += new System.ComponentModel.CancelEventHandler(this.flvPop_Opening);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem13.Image")));
			this.toolStripMenuItem13.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem13.Text = "開く(&O)";
			this.toolStripMenuItem13.Click += new System.EventHandler(this.mnOpen_Click);
			// 
			// toolStripMenuItem40
			// 
			this.toolStripMenuItem40.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnOpen3App1,
            this.mnOpen3App2,
            this.mnOpen3App3,
            this.mnOpen3App4,
            this.mnOpen3App5,
            this.mnOpen3App6,
            this.mnOpen3App7,
            this.mnOpen3App8,
            this.mnOpen3App9,
            this.mnOpen3App0,
            this.toolStripSeparator53,
            this.toolStripMenuItem51});
			this.toolStripMenuItem40.Name = "toolStripMenuItem40";
			this.toolStripMenuItem40.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem40.Text = "アプリケーションで開く...(&P)";
			// 
			// mnOpen3App1
			// 
			this.mnOpen3App1.Name = "mnOpen3App1";
			this.mnOpen3App1.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App1.Text = "未登録(&1)";
			this.mnOpen3App1.Visible = false;
			this.mnOpen3App1.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App2
			// 
			this.mnOpen3App2.Name = "mnOpen3App2";
			this.mnOpen3App2.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App2.Text = "未登録(&2)";
			this.mnOpen3App2.Visible = false;
			this.mnOpen3App2.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App3
			// 
			this.mnOpen3App3.Name = "mnOpen3App3";
			this.mnOpen3App3.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App3.Text = "未登録(&3)";
			this.mnOpen3App3.Visible = false;
			this.mnOpen3App3.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App4
			// 
			this.mnOpen3App4.Name = "mnOpen3App4";
			this.mnOpen3App4.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App4.Text = "未登録(&4)";
			this.mnOpen3App4.Visible = false;
			this.mnOpen3App4.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App5
			// 
			this.mnOpen3App5.Name = "mnOpen3App5";
			this.mnOpen3App5.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App5.Text = "未登録(&5)";
			this.mnOpen3App5.Visible = false;
			this.mnOpen3App5.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App6
			// 
			this.mnOpen3App6.Name = "mnOpen3App6";
			this.mnOpen3App6.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App6.Text = "未登録(&6)";
			this.mnOpen3App6.Visible = false;
			this.mnOpen3App6.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App7
			// 
			this.mnOpen3App7.Name = "mnOpen3App7";
			this.mnOpen3App7.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App7.Text = "未登録(&7)";
			this.mnOpen3App7.Visible = false;
			this.mnOpen3App7.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App8
			// 
			this.mnOpen3App8.Name = "mnOpen3App8";
			this.mnOpen3App8.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App8.Text = "未登録(&8)";
			this.mnOpen3App8.Visible = false;
			this.mnOpen3App8.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App9
			// 
			this.mnOpen3App9.Name = "mnOpen3App9";
			this.mnOpen3App9.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App9.Text = "未登録(&9)";
			this.mnOpen3App9.Visible = false;
			this.mnOpen3App9.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// mnOpen3App0
			// 
			this.mnOpen3App0.Name = "mnOpen3App0";
			this.mnOpen3App0.Size = new System.Drawing.Size(195, 22);
			this.mnOpen3App0.Text = "未登録(&0)";
			this.mnOpen3App0.Visible = false;
			this.mnOpen3App0.Click += new System.EventHandler(this.mnOpenApp1_Click);
			// 
			// toolStripSeparator53
			// 
			this.toolStripSeparator53.Name = "toolStripSeparator53";
			this.toolStripSeparator53.Size = new System.Drawing.Size(192, 6);
			// 
			// toolStripMenuItem51
			// 
			this.toolStripMenuItem51.Name = "toolStripMenuItem51";
			this.toolStripMenuItem51.Size = new System.Drawing.Size(195, 22);
			this.toolStripMenuItem51.Text = "アプリケーションの登録...(&R)";
			this.toolStripMenuItem51.Click += new System.EventHandler(this.mnAppReg_Click);
			// 
			// toolStripMenuItem52
			// 
			this.toolStripMenuItem52.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem52.Image")));
			this.toolStripMenuItem52.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem52.Name = "toolStripMenuItem52";
			this.toolStripMenuItem52.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem52.Text = "エクスプローラで表示(&E)";
			this.toolStripMenuItem52.Click += new System.EventHandler(this.mnExplorer_Click);
			// 
			// toolStripSeparator46
			// 
			this.toolStripSeparator46.Name = "toolStripSeparator46";
			this.toolStripSeparator46.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem14.Image")));
			this.toolStripMenuItem14.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem14.Text = "プレイリストに追加(&A)";
			this.toolStripMenuItem14.Click += new System.EventHandler(this.mnAddPlaylist_Click);
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem15.Text = "サブディレクトリまで検索して追加(&H)";
			this.toolStripMenuItem15.Click += new System.EventHandler(this.mnAddSub_Click);
			// 
			// toolStripSeparator47
			// 
			this.toolStripSeparator47.Name = "toolStripSeparator47";
			this.toolStripSeparator47.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem16.Image")));
			this.toolStripMenuItem16.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem16.Text = "コピー(&C)";
			this.toolStripMenuItem16.Click += new System.EventHandler(this.mnCopy_Click);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem12.Text = "ファイルパスのコピー(&O)";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.mnCopyPath_Click);
			// 
			// toolStripMenuItem53
			// 
			this.toolStripMenuItem53.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem53.Image")));
			this.toolStripMenuItem53.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem53.Name = "toolStripMenuItem53";
			this.toolStripMenuItem53.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem53.Text = "ペースト(&V)";
			this.toolStripMenuItem53.Click += new System.EventHandler(this.mnPaste_Click);
			// 
			// toolStripMenuItem34
			// 
			this.toolStripMenuItem34.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem34.Image")));
			this.toolStripMenuItem34.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem34.Name = "toolStripMenuItem34";
			this.toolStripMenuItem34.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem34.Text = "削除(&D)";
			this.toolStripMenuItem34.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// toolStripSeparator49
			// 
			this.toolStripSeparator49.Name = "toolStripSeparator49";
			this.toolStripSeparator49.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem17
			// 
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem17.Text = "全て選択(&L)";
			this.toolStripMenuItem17.Click += new System.EventHandler(this.mnSelectAll_Click);
			// 
			// toolStripSeparator28
			// 
			this.toolStripSeparator28.Name = "toolStripSeparator28";
			this.toolStripSeparator28.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem35
			// 
			this.toolStripMenuItem35.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem35.Image")));
			this.toolStripMenuItem35.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem35.Name = "toolStripMenuItem35";
			this.toolStripMenuItem35.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem35.Text = "新規フォルダ(&F)";
			this.toolStripMenuItem35.Click += new System.EventHandler(this.mnNewFolder_Click);
			// 
			// toolStripMenuItem36
			// 
			this.toolStripMenuItem36.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem36.Image")));
			this.toolStripMenuItem36.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem36.Name = "toolStripMenuItem36";
			this.toolStripMenuItem36.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem36.Text = "新規テキスト(&T)";
			this.toolStripMenuItem36.Click += new System.EventHandler(this.mnNewText_Click);
			// 
			// toolStripSeparator50
			// 
			this.toolStripSeparator50.Name = "toolStripSeparator50";
			this.toolStripSeparator50.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem37
			// 
			this.toolStripMenuItem37.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem37.Image")));
			this.toolStripMenuItem37.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem37.Name = "toolStripMenuItem37";
			this.toolStripMenuItem37.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem37.Text = "フォーマット変換(&N)";
			this.toolStripMenuItem37.Click += new System.EventHandler(this.mnConvert_Click);
			// 
			// toolStripSeparator52
			// 
			this.toolStripSeparator52.Name = "toolStripSeparator52";
			this.toolStripSeparator52.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem23
			// 
			this.toolStripMenuItem23.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem23.Image")));
			this.toolStripMenuItem23.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem23.Name = "toolStripMenuItem23";
			this.toolStripMenuItem23.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem23.Text = "オーディオファイル検索(&S)";
			this.toolStripMenuItem23.Click += new System.EventHandler(this.mnSearchAudio_Click);
			// 
			// toolStripSeparator55
			// 
			this.toolStripSeparator55.Name = "toolStripSeparator55";
			this.toolStripSeparator55.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem39
			// 
			this.toolStripMenuItem39.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem39.Image")));
			this.toolStripMenuItem39.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem39.Name = "toolStripMenuItem39";
			this.toolStripMenuItem39.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem39.Text = "プロパティの編集(&R)";
			this.toolStripMenuItem39.Click += new System.EventHandler(this.mnEditProperty_Click);
			// 
			// toolStripSeparator39
			// 
			this.toolStripSeparator39.Name = "toolStripSeparator39";
			this.toolStripSeparator39.Size = new System.Drawing.Size(236, 6);
			// 
			// toolStripMenuItem18
			// 
			this.toolStripMenuItem18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem18.Image")));
			this.toolStripMenuItem18.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripMenuItem18.Name = "toolStripMenuItem18";
			this.toolStripMenuItem18.Size = new System.Drawing.Size(239, 22);
			this.toolStripMenuItem18.Text = "プロパティ(&P)";
			this.toolStripMenuItem18.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// filerHeaderPop
			// 
			this.filerHeaderPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewColSize2,
            this.mnViewColType2,
            this.mnViewColDate2,
            this.toolStripSeparator40,
            this.mnSortName2,
            this.mnSortSize2,
            this.mnSortType2,
            this.mnSortDate2,
            this.toolStripSeparator44,
            this.mnViewByte2,
            this.toolStripSeparator48,
            this.toolStripMenuItem30});
			this.filerHeaderPop.Name = "filerHeaderPop";
			this.filerHeaderPop.Size = new System.Drawing.Size(176, 220);
			this.filerHeaderPop.Opening += new System.ComponentModel.CancelEventHandler(this.filerHeaderPop_Opening);
			// 
			// mnViewColSize2
			// 
			this.mnViewColSize2.Checked = true;
			this.mnViewColSize2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnViewColSize2.Name = "mnViewColSize2";
			this.mnViewColSize2.Size = new System.Drawing.Size(175, 22);
			this.mnViewColSize2.Text = "サイズ列表示(&I)";
			this.mnViewColSize2.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// mnViewColType2
			// 
			this.mnViewColType2.Name = "mnViewColType2";
			this.mnViewColType2.Size = new System.Drawing.Size(175, 22);
			this.mnViewColType2.Text = "種類列表示(&Y)";
			this.mnViewColType2.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// mnViewColDate2
			// 
			this.mnViewColDate2.Checked = true;
			this.mnViewColDate2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnViewColDate2.Name = "mnViewColDate2";
			this.mnViewColDate2.Size = new System.Drawing.Size(175, 22);
			this.mnViewColDate2.Text = "更新日時列表示(&A)";
			this.mnViewColDate2.Click += new System.EventHandler(this.mnViewColSize_Click);
			// 
			// toolStripSeparator40
			// 
			this.toolStripSeparator40.Name = "toolStripSeparator40";
			this.toolStripSeparator40.Size = new System.Drawing.Size(172, 6);
			// 
			// mnSortName2
			// 
			this.mnSortName2.Name = "mnSortName2";
			this.mnSortName2.Size = new System.Drawing.Size(175, 22);
			this.mnSortName2.Text = "名前順(&N)";
			this.mnSortName2.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortSize2
			// 
			this.mnSortSize2.Name = "mnSortSize2";
			this.mnSortSize2.Size = new System.Drawing.Size(175, 22);
			this.mnSortSize2.Text = "サイズ順(&S)";
			this.mnSortSize2.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortType2
			// 
			this.mnSortType2.Name = "mnSortType2";
			this.mnSortType2.Size = new System.Drawing.Size(175, 22);
			this.mnSortType2.Text = "種類順(&T)";
			this.mnSortType2.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortDate2
			// 
			this.mnSortDate2.Name = "mnSortDate2";
			this.mnSortDate2.Size = new System.Drawing.Size(175, 22);
			this.mnSortDate2.Text = "更新日時順(&D)";
			this.mnSortDate2.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// toolStripSeparator44
			// 
			this.toolStripSeparator44.Name = "toolStripSeparator44";
			this.toolStripSeparator44.Size = new System.Drawing.Size(172, 6);
			// 
			// mnViewByte2
			// 
			this.mnViewByte2.Name = "mnViewByte2";
			this.mnViewByte2.Size = new System.Drawing.Size(175, 22);
			this.mnViewByte2.Text = "サイズをバイト表示(&B)";
			this.mnViewByte2.Click += new System.EventHandler(this.mnViewByte_Click);
			// 
			// toolStripSeparator48
			// 
			this.toolStripSeparator48.Name = "toolStripSeparator48";
			this.toolStripSeparator48.Size = new System.Drawing.Size(172, 6);
			// 
			// toolStripMenuItem30
			// 
			this.toolStripMenuItem30.Name = "toolStripMenuItem30";
			this.toolStripMenuItem30.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItem30.Text = "マスク処理(&M)";
			this.toolStripMenuItem30.Click += new System.EventHandler(this.mnMask_Click);
			// 
			// messageTimer
			// 
			this.messageTimer.Tick += new System.EventHandler(this.messageTimer_Tick);
			// 
			// browserTabPop
			// 
			this.browserTabPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnCloseBrowser,
            this.toolStripSeparator57,
            this.mnNewMulticolumn2,
            this.mnNewFiler2});
			this.browserTabPop.Name = "browserPop";
			this.browserTabPop.Size = new System.Drawing.Size(167, 76);
			// 
			// mnCloseBrowser
			// 
			this.mnCloseBrowser.Image = ((System.Drawing.Image)(resources.GetObject("mnCloseBrowser.Image")));
			this.mnCloseBrowser.ImageTransparentColor = System.Drawing.Color.White;
			this.mnCloseBrowser.Name = "mnCloseBrowser";
			this.mnCloseBrowser.Size = new System.Drawing.Size(166, 22);
			this.mnCloseBrowser.Text = "閉じる(&C)";
			this.mnCloseBrowser.Click += new System.EventHandler(this.mnCloseBrowser_Click);
			// 
			// toolStripSeparator57
			// 
			this.toolStripSeparator57.Name = "toolStripSeparator57";
			this.toolStripSeparator57.Size = new System.Drawing.Size(163, 6);
			// 
			// mnNewMulticolumn2
			// 
			this.mnNewMulticolumn2.Image = ((System.Drawing.Image)(resources.GetObject("mnNewMulticolumn2.Image")));
			this.mnNewMulticolumn2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewMulticolumn2.Name = "mnNewMulticolumn2";
			this.mnNewMulticolumn2.Size = new System.Drawing.Size(166, 22);
			this.mnNewMulticolumn2.Text = "新規マルチカラム(&M)";
			this.mnNewMulticolumn2.Click += new System.EventHandler(this.mnNewMultiColumn_Click);
			// 
			// mnNewFiler2
			// 
			this.mnNewFiler2.Image = ((System.Drawing.Image)(resources.GetObject("mnNewFiler2.Image")));
			this.mnNewFiler2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewFiler2.Name = "mnNewFiler2";
			this.mnNewFiler2.Size = new System.Drawing.Size(166, 22);
			this.mnNewFiler2.Text = "新規ファイラ(&F)";
			this.mnNewFiler2.Click += new System.EventHandler(this.mnNewFiler_Click);
			// 
			// playlistTabPop
			// 
			this.playlistTabPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnClosePlaylist,
            this.toolStripSeparator58,
            this.mnNewPlaylist2});
			this.playlistTabPop.Name = "playlistTabPop";
			this.playlistTabPop.Size = new System.Drawing.Size(161, 54);
			// 
			// mnClosePlaylist
			// 
			this.mnClosePlaylist.Image = ((System.Drawing.Image)(resources.GetObject("mnClosePlaylist.Image")));
			this.mnClosePlaylist.ImageTransparentColor = System.Drawing.Color.White;
			this.mnClosePlaylist.Name = "mnClosePlaylist";
			this.mnClosePlaylist.Size = new System.Drawing.Size(160, 22);
			this.mnClosePlaylist.Text = "閉じる(&C)";
			this.mnClosePlaylist.Click += new System.EventHandler(this.mnClosePlaylist_Click);
			// 
			// toolStripSeparator58
			// 
			this.toolStripSeparator58.Name = "toolStripSeparator58";
			this.toolStripSeparator58.Size = new System.Drawing.Size(157, 6);
			// 
			// mnNewPlaylist2
			// 
			this.mnNewPlaylist2.Image = ((System.Drawing.Image)(resources.GetObject("mnNewPlaylist2.Image")));
			this.mnNewPlaylist2.ImageTransparentColor = System.Drawing.Color.White;
			this.mnNewPlaylist2.Name = "mnNewPlaylist2";
			this.mnNewPlaylist2.Size = new System.Drawing.Size(160, 22);
			this.mnNewPlaylist2.Text = "新規プレイリスト(&P)";
			this.mnNewPlaylist2.Click += new System.EventHandler(this.mnNewPlaylist_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.notifyPop;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "Sound Browser";
			this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			// 
			// notifyPop
			// 
			this.notifyPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnNotifyPlayPlaylist,
            this.mnNotifyStop,
            this.mnNotifyPause,
            this.mnNotifyNext,
            this.mn,
            this.toolStripSeparator61,
            this.mnNotifyLoop,
            this.mnNotifyRandom,
            this.toolStripSeparator60,
            this.mnNotifyVolUp,
            this.mnNotifyVolDown,
            this.toolStripSeparator62,
            this.mnNotifyQuit});
			this.notifyPop.Name = "notifyPop";
			this.notifyPop.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.notifyPop.Size = new System.Drawing.Size(155, 242);
			this.notifyPop.Opening += new System.ComponentModel.CancelEventHandler(this.notifyPop_Opening);
			// 
			// mnNotifyPlayPlaylist
			// 
			this.mnNotifyPlayPlaylist.Name = "mnNotifyPlayPlaylist";
			this.mnNotifyPlayPlaylist.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyPlayPlaylist.Text = "プレイリストを再生";
			// 
			// mnNotifyStop
			// 
			this.mnNotifyStop.Name = "mnNotifyStop";
			this.mnNotifyStop.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyStop.Text = "停止";
			this.mnNotifyStop.Click += new System.EventHandler(this.mnStop_Click);
			// 
			// mnNotifyPause
			// 
			this.mnNotifyPause.Name = "mnNotifyPause";
			this.mnNotifyPause.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyPause.Text = "一時停止";
			this.mnNotifyPause.Click += new System.EventHandler(this.mnPause_Click);
			// 
			// mnNotifyNext
			// 
			this.mnNotifyNext.Name = "mnNotifyNext";
			this.mnNotifyNext.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyNext.Text = "次のトラックへ";
			this.mnNotifyNext.Click += new System.EventHandler(this.mnNext_Click);
			// 
			// mn
			// 
			this.mn.Name = "mn";
			this.mn.Size = new System.Drawing.Size(154, 22);
			this.mn.Text = "前のトラックへ";
			this.mn.Click += new System.EventHandler(this.mnBack_Click);
			// 
			// toolStripSeparator61
			// 
			this.toolStripSeparator61.Name = "toolStripSeparator61";
			this.toolStripSeparator61.Size = new System.Drawing.Size(151, 6);
			// 
			// mnNotifyLoop
			// 
			this.mnNotifyLoop.Name = "mnNotifyLoop";
			this.mnNotifyLoop.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyLoop.Text = "ループ再生";
			this.mnNotifyLoop.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// mnNotifyRandom
			// 
			this.mnNotifyRandom.Name = "mnNotifyRandom";
			this.mnNotifyRandom.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyRandom.Text = "ランダム再生";
			this.mnNotifyRandom.Click += new System.EventHandler(this.mnAudioLoop_Click);
			// 
			// toolStripSeparator60
			// 
			this.toolStripSeparator60.Name = "toolStripSeparator60";
			this.toolStripSeparator60.Size = new System.Drawing.Size(151, 6);
			// 
			// mnNotifyVolUp
			// 
			this.mnNotifyVolUp.Name = "mnNotifyVolUp";
			this.mnNotifyVolUp.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyVolUp.Text = "音量を上げる";
			this.mnNotifyVolUp.Click += new System.EventHandler(this.mnVolUp_Click);
			// 
			// mnNotifyVolDown
			// 
			this.mnNotifyVolDown.Name = "mnNotifyVolDown";
			this.mnNotifyVolDown.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyVolDown.Text = "音量を下げる";
			this.mnNotifyVolDown.Click += new System.EventHandler(this.mnVolDown_Click);
			// 
			// toolStripSeparator62
			// 
			this.toolStripSeparator62.Name = "toolStripSeparator62";
			this.toolStripSeparator62.Size = new System.Drawing.Size(151, 6);
			// 
			// mnNotifyQuit
			// 
			this.mnNotifyQuit.Name = "mnNotifyQuit";
			this.mnNotifyQuit.Size = new System.Drawing.Size(154, 22);
			this.mnNotifyQuit.Text = "終了";
			this.mnNotifyQuit.Click += new System.EventHandler(this.mnQuit_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.SubPanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(40, 40);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "MainForm";
			this.Text = "Sound Browser";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.transportStrip.ResumeLayout(false);
			this.transportStrip.PerformLayout();
			this.transportPanel.ResumeLayout(false);
			this.transportPanel.PerformLayout();
			this.transportPop.ResumeLayout(false);
			this.SubPanel.ResumeLayout(false);
			this.viewPlaylistPanel.ResumeLayout(false);
			this.viewPlaylistPanel.PerformLayout();
			this.linkPop.ResumeLayout(false);
			this.playlistStrip.ResumeLayout(false);
			this.playlistStrip.PerformLayout();
			this.viewLinkPanel.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.linkStrip.ResumeLayout(false);
			this.linkStrip.PerformLayout();
			this.MainPanel.ResumeLayout(false);
			this.browserPanel.ResumeLayout(false);
			this.filerPop.ResumeLayout(false);
			this.playlistHeaderPop.ResumeLayout(false);
			this.playlistPop.ResumeLayout(false);
			this.flvPop.ResumeLayout(false);
			this.filerHeaderPop.ResumeLayout(false);
			this.browserTabPop.ResumeLayout(false);
			this.playlistTabPop.ResumeLayout(false);
			this.notifyPop.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
