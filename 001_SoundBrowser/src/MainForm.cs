/*
 * Declares the main window as a partial Form: this part holds the fields for its menus, context
 * menus, tool strips, panels, splitters, image lists, timers, tray icon and custom controls, a few
 * member variables, and the Dispose override. C# leaves every one of these fields null, or 0 for
 * the ints and the enum, until code assigns them, so any member that touches a control must run
 * after that control is built. On disposal the form releases its components container first and
 * then hands off to the base Form, which disposes the child controls in its Controls collection
 * and frees the window handle.
 */
namespace SoundBrowser
{
  using System.ComponentModel;
  using System.Drawing.Drawing2D;
  using System.Threading;
  using System.Windows.Forms;
  using UtilityLibrary;

  public partial class MainForm : Form
  {
    /// <summary>
    /// Whatever has been added to this container is disposed with it in Dispose below; if the
    /// container was never assigned, Dispose skips it rather than throwing.
    /// </summary>
    private IContainer components;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem ファイルFToolStripMenuItem;
    private ToolStripMenuItem 編集EToolStripMenuItem;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel StatusLabel;
    private ToolStripMenuItem 表示VToolStripMenuItem;
    private ToolStripMenuItem オーディオAToolStripMenuItem;
    private ToolStripMenuItem お気に入りBToolStripMenuItem;
    private ToolStripMenuItem ヘルプHToolStripMenuItem;
    private ToolStripMenuItem mnSelectAll;
    private ToolStripMenuItem mnNewMultiColumn;
    /// <summary>
    /// ImageList is a Component, not a Control, so the base Form's disposal of its child controls
    /// does not reach it; it is released only if disposed directly or through a container such as
    /// components.
    /// </summary>
    private ImageList imageList1;
    private Panel topPanel;
    private ToolStripMenuItem mnPlay;
    private ToolStripMenuItem mnStop;
    private Label tagLabel;
    private Label titleLabel;
    /// <summary>
    /// Fully qualified because System.Threading is imported as well and also defines a Timer class;
    /// a bare Timer would be an ambiguous reference and would not compile. Like the image lists, a
    /// Forms Timer is a Component, so the base Form's disposal of child controls does not stop or
    /// dispose it.
    /// </summary>
    private System.Windows.Forms.Timer playTimer;
    private Panel SubPanel;
    private Splitter splitter1;
    private Panel MainPanel;
    private Label formatLabel;
    private ToolStripMenuItem mnAddPlaylist;
    private ToolStripMenuItem mnDelete;
    private Panel viewPlaylistPanel;
    private Panel viewLinkPanel;
    private Splitter splitter3;
    private Panel panel2;
    private Panel panel4;
    private ToolStripMenuItem mnNewFiler;
    private ToolStripMenuItem mnNewPlaylist;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem mnClose;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mnOpen;
    private ToolStripMenuItem mnExplorer;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem mnNewFolder;
    private ToolStripMenuItem mnNewText;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem mnProperty;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem mnQuit;
    private ToolStripMenuItem mnCopy;
    private ToolStripMenuItem mnPaste;
    private ToolStripMenuItem mnMove;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem mnOpenApp;
    private ToolStripMenuItem mnAppReg;
    private ToolStripMenuItem mnSelectAudio;
    private ToolStripMenuItem mnSelectReverse;
    private ToolStripMenuItem mnMultiSelect;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem mnPause;
    private ToolStripMenuItem mnNext;
    private ToolStripMenuItem mnBack;
    private ToolStripMenuItem mnFwd;
    private ToolStripMenuItem mnRwd;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripMenuItem mnVolUp;
    private ToolStripMenuItem mnVolDown;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripMenuItem mnAddFolderLink;
    private ToolStripMenuItem mnSavePlaylist;
    private ToolStripMenuItem mnHelp;
    private ToolStripMenuItem mnAbout;
    private ToolStripMenuItem mnPreference;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripSeparator toolStripSeparator11;
    /// <summary>
    /// Its type is ToolStripSeparator, so it offers only separator members even though its name
    /// ends like a menu item's; code that uses it must treat it as a separator.
    /// </summary>
    private ToolStripSeparator プロパティの編集EToolStripMenuItem;
    private ToolStripMenuItem サイドバーSToolStripMenuItem;
    private ToolStripMenuItem mnViewLink;
    private ToolStripMenuItem mnViewPlaylist;
    private ToolStripMenuItem mnEditProperty;
    private ImageList linkImageList;
    private Panel transportPanel;
    private ToolStrip transportStrip;
    private ToolStripButton playBtn;
    private ToolStripButton stopBtn;
    private ToolStripButton rwdBtn;
    private ToolStripButton fwdBtn;
    private StripSeekBar stripSeekBar;
    private ToolStripLabel timeLabel;
    private LinkTreeView linkTree;
    private ContextMenuStrip linkPop;
    private ToolStripMenuItem mnLinkFolder;
    private ToolStrip linkStrip;
    private ToolStripLabel toolStripLabel1;
    private ToolStripButton toolStripButton1;
    private ToolStrip playlistStrip;
    private ToolStripLabel toolStripLabel2;
    private ToolStripButton toolStripButton2;
    private ToolStripMenuItem mnCopyPath;
    private ToolStripMenuItem mnDeleteLink;
    /// <summary>
    /// Qualified for the same reason as playTimer: both System.Windows.Forms and System.Threading
    /// are imported, and each declares a Timer.
    /// </summary>
    private System.Windows.Forms.Timer fftTimer;
    private StripSeekBar volumeBar;
    private ToolStripLabel toolStripLabel4;
    private ToolStripSeparator toolStripSeparator14;
    private FFTPanel fftPanel;
    private ToolStripMenuItem mnAddFilesLink;
    private ContextMenuStrip filerPop;
    private ToolStripMenuItem mnDelete2;
    private ToolStripSeparator toolStripSeparator15;
    private ToolStripMenuItem mnOpen2;
    private ToolStripMenuItem mnAddPlaylist2;
    private ToolStripSeparator toolStripSeparator16;
    private ToolStripMenuItem mnNewFolder2;
    private ToolStripMenuItem mnNewText2;
    private ImageList playImageList;
    private ToolStripMenuItem mnUpdate;
    private ToolStripSeparator toolStripSeparator17;
    private ToolStripSeparator toolStripSeparator18;
    private ToolStripMenuItem mnEditProperty2;
    private ContextMenuStrip changeListPop;
    private ToolStripMenuItem mnChangeListPop;
    private LinkTreeView playlistTree;
    private ToolStripButton pauseBtn;
    private ToolStripSeparator toolStripSeparator19;
    private ToolStripSeparator toolStripSeparator21;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripMenuItem ファイラコピーCToolStripMenuItem;
    private ToolStripMenuItem ファイラ移動MToolStripMenuItem;
    private ToolStripMenuItem mnListSync;
    private ToolStripMenuItem mnCompareList;
    private ToolStripSeparator toolStripSeparator23;
    private ToolStripMenuItem mnLinkMenu;
    private ToolStripMenuItem mnPlaylistMenu;
    private ToolStripMenuItem mnPlayPLV;
    private ToolStripSeparator toolStripSeparator24;
    private ToolStripMenuItem mnOpenApp1;
    private ToolStripMenuItem mnOpenApp2;
    private ToolStripMenuItem mnOpenApp3;
    private ToolStripMenuItem mnOpenApp4;
    private ToolStripMenuItem mnOpenApp5;
    private ToolStripMenuItem mnOpenApp6;
    private ToolStripMenuItem mnOpenApp7;
    private ToolStripMenuItem mnOpenApp8;
    private ToolStripMenuItem mnOpenApp9;
    private ToolStripMenuItem mnOpenApp0;
    private ToolStripSeparator toolStripSeparator20;
    private ContextMenuStrip playlistHeaderPop;
    private ToolStripMenuItem mnViewTimeCol;
    private ToolStripMenuItem mnViewArtistCol;
    private ToolStripMenuItem mnViewAlbumCol;
    private ToolStripMenuItem mnViewYearCol;
    private ToolStripMenuItem mnViewCommentCol;
    private ToolStripMenuItem mnViewBitCol;
    private ToolStripMenuItem mnViewRateCol;
    private ToolStripMenuItem mnViewChannelCol;
    private ToolStripMenuItem mnViewSizeCol;
    private ToolStripMenuItem mnViewDateCol;
    private ToolStripSeparator toolStripSeparator27;
    private ToolStripMenuItem mnViewAllCol;
    private ToolStripMenuItem mnConvert;
    private ToolStripSeparator toolStripSeparator29;
    private ToolStripMenuItem mnDatabase;
    private ToolStripSeparator toolStripSeparator30;
    private ToolStripMenuItem mnOpen2App2;
    private ToolStripMenuItem mnOpen2App3;
    private ToolStripMenuItem mnOpen2App4;
    private ToolStripMenuItem mnOpen2App5;
    private ToolStripMenuItem mnOpen2App6;
    private ToolStripMenuItem mnOpen2App7;
    private ToolStripMenuItem mnOpen2App8;
    private ToolStripMenuItem mnOpen2App9;
    private ToolStripMenuItem mnOpen2App0;
    private ToolStripSeparator toolStripSeparator22;
    private ToolStripMenuItem mnViewFilerSet;
    private ToolStripMenuItem mnViewColSize;
    private ToolStripMenuItem mnViewColType;
    private ToolStripMenuItem mnViewColDate;
    private ToolStripSeparator toolStripSeparator31;
    private ToolStripMenuItem mnSortName;
    private ToolStripMenuItem mnSortSize;
    private ToolStripMenuItem mnSortType;
    private ToolStripMenuItem mnSortDate;
    private ToolStripSeparator toolStripSeparator32;
    private ToolStripMenuItem mnViewByte;
    private ToolStripMenuItem mnShowHidden;
    private ToolStripSeparator toolStripSeparator33;
    private ToolStripMenuItem mnGrep;
    private ToolStripSeparator toolStripSeparator34;
    private ToolStripMenuItem mnMask;
    private ToolStripMenuItem mnOpenByList;
    private ToolStripSeparator toolStripSeparator35;
    private ToolStripMenuItem mnAddSub;
    private ToolStripMenuItem mnAddSub2;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem mnViewPathCol;
    private ToolStripMenuItem mnNoChainPlay;
    private ContextMenuStrip playlistPop;
    private ToolStripMenuItem toolStripMenuItem3;
    private ToolStripMenuItem toolStripMenuItem4;
    private ToolStripMenuItem toolStripMenuItem5;
    private ToolStripSeparator toolStripSeparator25;
    private ToolStripMenuItem toolStripMenuItem7;
    private ToolStripSeparator toolStripSeparator26;
    private ToolStripMenuItem toolStripMenuItem8;
    private ToolStripMenuItem toolStripMenuItem6;
    private ToolStripSeparator toolStripSeparator41;
    private ToolStripMenuItem toolStripMenuItem9;
    private ToolStripSeparator toolStripSeparator42;
    private ToolStripMenuItem toolStripMenuItem11;
    private ToolStripSeparator toolStripSeparator43;
    private ToolStripMenuItem mnOpen2App1;
    private ToolStripSeparator toolStripSeparator45;
    private ToolStripMenuItem mnFilerCopy;
    private ToolStripMenuItem mnFilerMove;
    private ContextMenuStrip flvPop;
    private ToolStripMenuItem toolStripMenuItem13;
    private ToolStripMenuItem toolStripMenuItem14;
    private ToolStripMenuItem toolStripMenuItem15;
    private ToolStripSeparator toolStripSeparator46;
    private ToolStripSeparator toolStripSeparator47;
    private ToolStripMenuItem toolStripMenuItem34;
    private ToolStripSeparator toolStripSeparator49;
    private ToolStripMenuItem toolStripMenuItem35;
    private ToolStripMenuItem toolStripMenuItem36;
    private ToolStripSeparator toolStripSeparator50;
    private ToolStripMenuItem toolStripMenuItem37;
    private ToolStripSeparator toolStripSeparator52;
    private ToolStripMenuItem toolStripMenuItem39;
    private ToolStripMenuItem toolStripMenuItem40;
    private ToolStripMenuItem mnOpen3App1;
    private ToolStripMenuItem mnOpen3App2;
    private ToolStripMenuItem mnOpen3App3;
    private ToolStripMenuItem mnOpen3App4;
    private ToolStripMenuItem mnOpen3App5;
    private ToolStripMenuItem mnOpen3App6;
    private ToolStripMenuItem mnOpen3App7;
    private ToolStripMenuItem mnOpen3App8;
    private ToolStripMenuItem mnOpen3App9;
    private ToolStripMenuItem mnOpen3App0;
    private ToolStripSeparator toolStripSeparator53;
    private ToolStripMenuItem toolStripMenuItem51;
    private ToolStripMenuItem toolStripMenuItem52;
    private ToolStripMenuItem toolStripMenuItem16;
    private ToolStripMenuItem toolStripMenuItem53;
    private ToolStripMenuItem mnAudioRandom;
    private ToolStripMenuItem mnAudioLoop;
    private ToolStripSeparator toolStripSeparator36;
    private ToolStripMenuItem toolStripMenuItem19;
    private ToolStripMenuItem toolStripMenuItem20;
    private ToolStripMenuItem mnNoChainPlay2;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripMenuItem toolStripMenuItem10;
    private ToolStripSeparator toolStripSeparator37;
    private ToolStripMenuItem mnAudioLoop2;
    private ToolStripMenuItem mnAudioRandom2;
    private ToolStripSeparator toolStripSeparator38;
    private ToolStripMenuItem toolStripMenuItem12;
    private ToolStripMenuItem toolStripMenuItem17;
    private ToolStripSeparator toolStripSeparator28;
    private ToolStripSeparator toolStripSeparator39;
    private ToolStripMenuItem toolStripMenuItem18;
    private ToolStripMenuItem toolStripMenuItem21;
    private ContextMenuStrip filerHeaderPop;
    private ToolStripMenuItem mnViewColSize2;
    private ToolStripMenuItem mnViewColType2;
    private ToolStripMenuItem mnViewColDate2;
    private ToolStripSeparator toolStripSeparator40;
    private ToolStripMenuItem mnSortName2;
    private ToolStripMenuItem mnSortSize2;
    private ToolStripMenuItem mnSortType2;
    private ToolStripMenuItem mnSortDate2;
    private ToolStripSeparator toolStripSeparator44;
    private ToolStripMenuItem mnViewByte2;
    private ToolStripSeparator toolStripSeparator48;
    private ToolStripMenuItem toolStripMenuItem30;
    private ToolStripMenuItem プレイリスト表示設定LToolStripMenuItem;
    private ToolStripMenuItem mnViewTimeCol2;
    private ToolStripMenuItem mnViewArtistCol2;
    private ToolStripMenuItem mnViewAlbumCol2;
    private ToolStripMenuItem mnViewYearCol2;
    private ToolStripMenuItem mnViewCommentCol2;
    private ToolStripMenuItem mnViewBitCol2;
    private ToolStripMenuItem mnViewRateCol2;
    private ToolStripMenuItem mnViewChannelCol2;
    private ToolStripMenuItem mnViewSizeCol2;
    private ToolStripMenuItem mnViewDateCol2;
    private ToolStripMenuItem mnViewPathCol2;
    private ToolStripSeparator toolStripSeparator51;
    private ToolStripMenuItem mnViewAllCol2;
    private ToolStripMenuItem mnSavePlaylistAs;
    private ToolStripMenuItem toolStripMenuItem22;
    private ToolStripStatusLabel messageLabel;
    /// <summary>
    /// Again spelled out as the Forms Timer to avoid the clash with System.Threading.Timer; its
    /// Tick events run on the UI thread, so a handler may update status strip labels directly.
    /// </summary>
    private System.Windows.Forms.Timer messageTimer;
    private ToolStripMenuItem mnLinkRename;
    private ToolStripMenuItem mnSearchAudio;
    private ToolStripSeparator toolStripSeparator54;
    private ToolStripMenuItem toolStripMenuItem23;
    private ToolStripSeparator toolStripSeparator55;
    private ToolStripSeparator toolStripSeparator56;
    private ToolStripMenuItem mnCopyFromPlaylist;
    private ToolStripMenuItem toolStripMenuItem24;
    private Panel browserPanel;
    private CustomTabControl browserTabControl;
    private Splitter splitter2;
    private CustomTabControl playlistTabControl;
    private ContextMenuStrip browserTabPop;
    private ToolStripMenuItem mnCloseBrowser;
    private ToolStripSeparator toolStripSeparator57;
    private ToolStripMenuItem mnNewMulticolumn2;
    private ToolStripMenuItem mnNewFiler2;
    private ContextMenuStrip playlistTabPop;
    private ToolStripMenuItem mnClosePlaylist;
    private ToolStripMenuItem mnNewPlaylist2;
    private ToolStripSeparator toolStripSeparator58;
    private ToolStripMenuItem mnCheckNewVersion;
    private ToolStripSeparator toolStripSeparator59;
    private ToolStripMenuItem mnOpenByPlay;
    private ContextMenuStrip transportPop;
    private ToolStripMenuItem mnOpenByPlay2;
    private ToolStripMenuItem mnShowAudioOnly;
    /// <summary>
    /// A NotifyIcon is a Component rather than a Control, so the form's own disposal of child
    /// controls does not remove it from the notification area; it goes away only when hidden or
    /// disposed, directly or through a container such as components.
    /// </summary>
    private NotifyIcon notifyIcon1;
    private ContextMenuStrip notifyPop;
    private ToolStripMenuItem mnNotifyQuit;
    private ToolStripMenuItem mnNotifyPlayPlaylist;
    private ToolStripMenuItem mnNotifyStop;
    private ToolStripMenuItem mnNotifyNext;
    private ToolStripMenuItem mn;
    private ToolStripSeparator toolStripSeparator60;
    private ToolStripSeparator toolStripSeparator61;
    private ToolStripMenuItem mnNotifyLoop;
    private ToolStripMenuItem mnNotifyRandom;
    private ToolStripMenuItem mnNotifyPause;
    private ToolStripMenuItem mnNotifyVolUp;
    private ToolStripMenuItem mnNotifyVolDown;
    private ToolStripSeparator toolStripSeparator62;

    ////////// メンバー変数 //////////
    private PlayListView _chainPLV;
    /// <summary>
    /// The mode type is nested inside PlayListView, so it is named through that class; as an enum
    /// field it starts at the value 0 until assigned, whether or not 0 is one of its named members.
    /// </summary>
    private PlayListView.PlayMode _playMode;
    /// <summary>
    /// Starts at 0 until code assigns it; any code that reads it must treat 0 as a value it can
    /// see.
    /// </summary>
    private int      _browserType;
    /// <summary>
    /// Also starts at 0 until assigned, so a reader that runs before any assignment gets 0.
    /// </summary>
    private int      _themeNum;
    public  BassEngine BE;
    /// <summary>
    /// Fully qualified because System.Net is not among this file's imports.
    /// </summary>
    private System.Net.WebClient downloadClient;

    ////////// フォーム関連メソッド //////////
    // フォームのDispose
    protected override void Dispose(bool disposing)
    {
      // disposing is true when disposal is requested through Dispose() and false when the call
      // comes from the finalizer; in the false case other managed objects may already have been
      // finalized, so the container is touched only in the true case. The null check covers a form
      // whose container was never created.
      if(disposing && (components != null)) components.Dispose();
      // Runs after the container is released, and in both the true and false cases, so the base
      // Form always completes its own cleanup, including disposing its child controls and freeing
      // the window handle.
      base.Dispose(disposing);
    }
  }
}
