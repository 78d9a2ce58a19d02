/*
 * Ties the sound browser's parts together. On load it starts the BASS audio engine and restores
 * playlists, the library and config.xml settings from files beside the executable; the docking
 * layout is restored when the dock manager loads. It builds all menu commands with their
 * shortcuts, and on close it writes everything back. Each command acts on whichever panel reports
 * focus: browser tabs, playlist tabs, the favorites list or the drive tree. Engine events start
 * and stop two timers, one driving the seek bar and time label and one drawing the spectrum.
 * Playlist playback moves on by skipping entries that fail to play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;
using AvalonDock;

using WpfLibrary.Converters;
using WpfLibrary.Models;
using SoundBrowser.Converters;
using SoundBrowser.ViewModels;
using SoundBrowser.Models;
using SoundBrowser.UserControls;
using SoundBrowser.CustomControls;

namespace SoundBrowser
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Static settings for the session: LoadConfig fills them from config.xml, SaveConfig
		/// writes them back, and SetPlaybackDevice updates the two playback fields.
		/// </summary>
		public static class Config
		{
			public static string PlaybackDeviceName = string.Empty;
			public static int PlaybackFrequency = 44100;
			public static double favoriteLinkHeight = 0;
		}

		/// <summary>
		/// Drives the seek bar and time text while a file plays. Its interval is chosen per file in
		/// BassEngine_PlayStart, and it is stopped on pause, stop and end. Its IsEnabled state is
		/// also how the spectrum timer tells playing from stopped.
		/// </summary>
		private DispatcherTimer _soundTimer = new DispatcherTimer();
		/// <summary>
		/// Redraws the spectrum. It keeps running after playback stops until the display reports
		/// silence, then stops itself.
		/// </summary>
		private DispatcherTimer _fftTimer = new DispatcherTimer();

		/// <summary>
		/// Context menu for the drive tree; it is filled in SetCommand and opened by the tree's
		/// right-click handler.
		/// </summary>
		private ContextMenu _driveMenu = new ContextMenu();

		/// <summary>
		/// Has the same shape as BassEngine_PlayEnd, so that handler can call itself again through
		/// the dispatcher.
		/// </summary>
		private delegate void PlayEndDelegate( object sender, EventArgs e );

		public MainWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The order matters here. The engine is set up before its events are hooked and before
		/// SetPlaybackDevice restarts it. The library and playlists load before the tab controls
		/// are checked for being empty. LoadConfig runs before the device is chosen, because it
		/// supplies the device name and frequency.
		/// </summary>
		private void Window_Loaded( object sender, RoutedEventArgs e )
		{
			this.playButton.Template        = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
			this.pauseButton.Template       = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
			this.stopButton.Template        = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
			this.nextButton.Template        = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
			this.previousButton.Template    = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;
			this.driveRefreshButton.Template = WpfLibrary.Components.ViewTemplate.FlatButtonTemplate;

			//タイマー初期化
			this._soundTimer.Interval = TimeSpan.FromMilliseconds( 30 );
			this._soundTimer.Tick += new EventHandler( this._soundTimer_Tick );

			this._fftTimer.Interval = TimeSpan.FromMilliseconds( 30 );
			this._fftTimer.Tick += new EventHandler( this._fftTimer_Tick );

			//BASS初期化
			WpfLibrary.Components.BassEngine.Resist();
			// The first start uses -1 and 44100, the same index SetPlaybackDevice falls back to
			// when no saved name matches. SetPlaybackDevice below frees the engine and starts it
			// again with the configured values.
			WpfLibrary.Components.BassEngine.Initialize( -1, 44100 );

			WpfLibrary.Components.BassEngine.PlayStart += new System.EventHandler( this.BassEngine_PlayStart );
			WpfLibrary.Components.BassEngine.PlayPause += new System.EventHandler( this.BassEngine_PlayPause );
			WpfLibrary.Components.BassEngine.PlayResume += new System.EventHandler( this.BassEngine_PlayResume );
			WpfLibrary.Components.BassEngine.PlayStop += new System.EventHandler( this.BassEngine_PlayStop );
			WpfLibrary.Components.BassEngine.PlayEnd += new System.EventHandler( this.BassEngine_PlayEnd );

			//拡張子設定
			WpfLibrary.Converters.FileColorConverter.FileColor.Exe1List.Add( ".exe" );
			// The converter's second list is the engine's own audio extension list, so file colors
			// follow the extensions the engine reports.
			WpfLibrary.Converters.FileColorConverter.FileColor.Exe2List = WpfLibrary.Components.BassEngine.AudioExtention;

			//プレイリスト復元
			string playlistFilename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "playlist\\playlist.db" );
			// Every data path is built from the folder of the first command-line argument, the
			// program itself, so playlists, the library, the config and the layout all live beside
			// the executable.
			SoundBrowser.ViewModels.PlaylistManager.Load( playlistFilename );

			//ライブラリ復元
			string libraryFilename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "library\\library.db" );
			SoundBrowser.ViewModels.LibraryViewModel.LoadLibrary( libraryFilename );

			this.LoadConfig();
			// An empty saved state leaves no browser tab and no playlist, so one of each is
			// created at startup.
			if( this.browserTabControl.BrowserCount == 0 ) {
				//起動直後
				this.browserTabControl.CreateMultiColumn();
			}
			if( this.playlistTabControl.PlaylistCount == 0 ) {
				//起動直後
				this.playlistTabControl.CreatePlaylist();
			}

			// Restarts the engine with the device and rate that LoadConfig read, replacing the
			// default start above.
			this.SetPlaybackDevice( Config.PlaybackDeviceName, Config.PlaybackFrequency );

			// Set after LoadConfig, which may have changed MasterGain from the saved Volume
			// element.
			this.volumeBar.Value = WpfLibrary.Components.BassEngine.MasterGain;

			this.SetCommand();

			//画像の読み込み
			SoundBrowser.Converters.PlayIconConverter.PlayingImage.BeginInit();
			// The shared converter images exist as empty static BitmapImages, so each gets its
			// source between BeginInit and EndInit, which BitmapImage requires when properties are
			// set after construction.
			SoundBrowser.Converters.PlayIconConverter.PlayingImage.UriSource = new Uri( "/Resources/playing.png", UriKind.Relative );
			SoundBrowser.Converters.PlayIconConverter.PlayingImage.EndInit();

			SoundBrowser.Converters.PlayIconConverter.PlayedImage.BeginInit();
			SoundBrowser.Converters.PlayIconConverter.PlayedImage.UriSource = new Uri( "/Resources/played.png", UriKind.Relative );
			SoundBrowser.Converters.PlayIconConverter.PlayedImage.EndInit();

			SoundBrowser.Converters.PlayIconConverter.InvalidImage.BeginInit();
			SoundBrowser.Converters.PlayIconConverter.InvalidImage.UriSource = new System.Uri( "/Resources/nofile.png", UriKind.Relative );
			SoundBrowser.Converters.PlayIconConverter.InvalidImage.EndInit();

			SoundBrowser.ViewModels.PlaylistManager.PlaylistImage.BeginInit();
			SoundBrowser.ViewModels.PlaylistManager.PlaylistImage.UriSource = new Uri( "/Resources/playlist.png", UriKind.Relative );
			SoundBrowser.ViewModels.PlaylistManager.PlaylistImage.EndInit();

			SoundBrowser.ViewModels.PlaylistManager.PlaylistFavImage.BeginInit();
			SoundBrowser.ViewModels.PlaylistManager.PlaylistFavImage.UriSource = new Uri( "/Resources/playlist_fav.png", UriKind.Relative );
			SoundBrowser.ViewModels.PlaylistManager.PlaylistFavImage.EndInit();

			//canlockボタンのイメージ
			SoundBrowser.Converters.LibraryListViewLockConverter.LockImage.BeginInit();
			SoundBrowser.Converters.LibraryListViewLockConverter.LockImage.UriSource = new System.Uri( "/Resources/lock.png", UriKind.Relative );
			SoundBrowser.Converters.LibraryListViewLockConverter.LockImage.EndInit();

			//ファイル一覧にフォーカスを当てる
			this.browserTabControl.FocusActiveList();
		}

		/// <summary>
		/// Only the docking layout is saved while the window is closing; everything else is saved
		/// in Window_Closed.
		/// </summary>
		private void Window_Closing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			this.SaveLayout();
		}

		private void Window_Closed( object sender, EventArgs e )
		{
			// The engine is released first. Config, playlists and the library are saved after it.
			WpfLibrary.Components.BassEngine.Free();

			//設定保存
			this.SaveConfig();

			//プレイリストを保存
			SoundBrowser.ViewModels.PlaylistManager.Save();

			// A library operation that is not idle is cancelled before the library is written.
			if( SoundBrowser.ViewModels.LibraryViewModel.LibraryStatus != SoundBrowser.ViewModels.LibraryViewModel.LibraryStatuses.Idle ) {
				SoundBrowser.ViewModels.LibraryViewModel.Cancel();
			}

			// ライブラリを保存
			string versionFolder = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "library" );
			// If the library folder cannot be created, the error is shown and the library is not
			// saved. Config and playlists have already been written by then.
			if( System.IO.Directory.Exists( versionFolder ) == false ) {
				try {
					System.IO.Directory.CreateDirectory( versionFolder );
				} catch( Exception ex ) {
					MessageBox.Show( ex.Message );
					return;
				}
			}
			string libraryFilename = System.IO.Path.Combine( versionFolder, "library.db" );
			SoundBrowser.ViewModels.LibraryViewModel.SaveLibrary( libraryFilename );
		}

		private void dockManager_Loaded( object sender, RoutedEventArgs e )
		{
			this.LoadLayout();
		}

		/// <summary>
		/// Builds every menu command in code. Each RoutedUICommand gets its text, optional key
		/// gestures, the menu items that use it, and a CommandBinding on this window that runs the
		/// matching Command_ handler. Because the bindings sit on the window, a command fires from
		/// any focused element inside it, and each handler then picks its target by which panel has
		/// focus.
		/// </summary>
		private void SetCommand()
		{
			// ファイル メニュー 
			RoutedUICommand cmdFileOpen = new RoutedUICommand("_Open", "cmdFileOpen", typeof(MainWindow));
			RoutedUICommand cmdFileOpenBy = new RoutedUICommand("Open _By", "cmdFileOpenBy", typeof(MainWindow));
			RoutedUICommand cmdFileShowInExplorer = new RoutedUICommand("Show In Windows _Explorer", "cmdFileShowInExplorer", typeof(MainWindow));
			RoutedUICommand cmdFileCreateText = new RoutedUICommand("New _Text...", "cmdFileCreateText", typeof(MainWindow));
			RoutedUICommand cmdFileCreateFolder = new RoutedUICommand("New _Folder...", "cmdFileCreateFolder", typeof(MainWindow));
			RoutedUICommand cmdFileRename = new RoutedUICommand("_Rename...", "cmdFileRename", typeof(MainWindow));
			RoutedUICommand cmdFileMultiRename = new RoutedUICommand("_Multi Rename...", "cmdFileMultiRename", typeof(MainWindow));
			RoutedUICommand cmdFileEncode = new RoutedUICommand("_Convert Sound Files...", "cmdFileEncode", typeof(MainWindow));
			RoutedUICommand cmdFileProperty = new RoutedUICommand("_Property...", "cmdFileProperty", typeof(MainWindow));
			RoutedUICommand cmdFileSetting = new RoutedUICommand("_Setting...", "cmdFileSetting", typeof(MainWindow));
			RoutedUICommand cmdFileQuit = new RoutedUICommand("_Quit", "cmdFileQuit", typeof(MainWindow));

			// 編集 メニュー 
			RoutedUICommand cmdEditAddToPlaylist = new RoutedUICommand("Add To Play_list", "cmdEditAddToPlaylist", typeof(MainWindow));
			RoutedUICommand cmdEditAddToLibrary = new RoutedUICommand("Add To / Update Li_brary", "cmdEditAddToLibrary", typeof(MainWindow));
			RoutedUICommand cmdEditCopy = new RoutedUICommand("_Copy", "cmdEditCopy", typeof(MainWindow));
			RoutedUICommand cmdEditCopyPath = new RoutedUICommand("Copy Pa_th", "cmdEditCopyPath", typeof(MainWindow));
			RoutedUICommand cmdEditPaste = new RoutedUICommand("_Paste", "cmdEditPaste", typeof(MainWindow));
			RoutedUICommand cmdEditMove = new RoutedUICommand("_Move", "cmdEditMove", typeof(MainWindow));
			RoutedUICommand cmdEditFilerCopy = new RoutedUICommand("Filer _Copy", "cmdEditFilerCopy", typeof(MainWindow));
			RoutedUICommand cmdEditFilerMove = new RoutedUICommand("Filer _Move", "cmdEditFilerMove", typeof(MainWindow));
			RoutedUICommand cmdEditFilerSync = new RoutedUICommand("Filer _Sync", "cmdEditFilerSync", typeof(MainWindow));
			RoutedUICommand cmdEditFilerCompare = new RoutedUICommand("Filer C_ompare", "cmdEditFilerCompare", typeof(MainWindow));
			RoutedUICommand cmdEditLibraryGroupEdit = new RoutedUICommand("_Edit Group...", "cmdEditLibraryGroupEdit", typeof(MainWindow));
			RoutedUICommand cmdEditLibraryPropertyEdit = new RoutedUICommand("_Edit Library Property...", "cmdEditLibraryPropertyEdit", typeof(MainWindow));
			RoutedUICommand cmdEditLibrarySearch = new RoutedUICommand("_Search Library", "cmdEditLibrarySearch", typeof(MainWindow));
			RoutedUICommand cmdEditLibraryUpdate = new RoutedUICommand("_Update Library", "cmdEditLibraryUpdate", typeof(MainWindow));
			RoutedUICommand cmdEditLibraryReplacePath = new RoutedUICommand("_Replace Library Path...", "cmdEditLibraryReplacePath", typeof(MainWindow));
			RoutedUICommand cmdEditLibraryLoadMemoFile = new RoutedUICommand("_Load Memo File...", "cmdEditLibraryLoadMemoFile", typeof(MainWindow));
			RoutedUICommand cmdEditDelete = new RoutedUICommand("_Delete", "cmdEditDelete", typeof(MainWindow));
			RoutedUICommand cmdEditSelectAll = new RoutedUICommand("Select _All", "cmdEditSelectAll", typeof(MainWindow));
			RoutedUICommand cmdEditSelectSoundFiles = new RoutedUICommand("Select _Sound Files", "cmdEditSelectSoundFiles", typeof(MainWindow));
			RoutedUICommand cmdEditInvertSelection = new RoutedUICommand("_Invert Selection", "cmdEditInvertSelection", typeof(MainWindow));

			// 表示 メニュー 
			RoutedUICommand cmdViewNewMultiColumn = new RoutedUICommand("New _MultiColumn", "cmdViewNewMultiColumn", typeof(MainWindow));
			RoutedUICommand cmdViewNewFiler = new RoutedUICommand("New _Filer", "cmdViewNewFiler", typeof(MainWindow));
			RoutedUICommand cmdViewNewLibrary = new RoutedUICommand("New _Library", "cmdViewNewLibrary", typeof(MainWindow));
			RoutedUICommand cmdViewNewPlaylist = new RoutedUICommand("New _Playlist", "cmdViewNewPlaylist", typeof(MainWindow));
			RoutedUICommand cmdViewClose = new RoutedUICommand("_Close", "cmdViewClose", typeof(MainWindow));

			RoutedUICommand cmdViewTransport = new RoutedUICommand("_Transport", "cmdViewTransport", typeof(MainWindow));
			RoutedUICommand cmdViewBrowser = new RoutedUICommand("_Browser", "cmdViewBrowser", typeof(MainWindow));
			RoutedUICommand cmdViewPlaylist = new RoutedUICommand("_Playlist", "cmdViewPlaylist", typeof(MainWindow));
			RoutedUICommand cmdViewFavorite = new RoutedUICommand("_Favorites", "cmdViewFavorite", typeof(MainWindow));
			RoutedUICommand cmdViewDrives = new RoutedUICommand("_Drives", "cmdViewDrives", typeof(MainWindow));
			RoutedUICommand cmdViewStatusBar = new RoutedUICommand("_Status Bar", "cmdViewStatusBar", typeof(MainWindow));
			RoutedUICommand cmdViewBrowsePlayingFile = new RoutedUICommand("_Browse Playing File", "cmdViewBrowsePlayingFile", typeof(MainWindow));
			RoutedUICommand cmdViewBrowseSelectedFile = new RoutedUICommand("Bro_wse Selected File", "cmdViewBrowseSelectedFile", typeof(MainWindow));
			RoutedUICommand cmdViewShowHidden = new RoutedUICommand("Show _Hidden", "cmdViewShowHidden", typeof(MainWindow));
			RoutedUICommand cmdViewShowOnlySoundFiles = new RoutedUICommand("Show Only _Sound Files", "cmdViewShowOnlySoundFiles", typeof(MainWindow));
			RoutedUICommand cmdViewMask = new RoutedUICommand("Mas_k", "cmdViewMask", typeof(MainWindow));
			RoutedUICommand cmdViewRefresh = new RoutedUICommand("_Refresh", "cmdViewRefresh", typeof(MainWindow));

			// サウンド メニュー 
			RoutedUICommand cmdSoundPlay = new RoutedUICommand("_Play", "cmdSoundPlay", typeof(MainWindow));
			RoutedUICommand cmdSoundPlayPlaylist = new RoutedUICommand("Play Pla_ylist", "cmdSoundPlayPlaylist", typeof(MainWindow));
			RoutedUICommand cmdSoundPause = new RoutedUICommand("Pa_use", "cmdSoundPause", typeof(MainWindow));
			RoutedUICommand cmdSoundStop = new RoutedUICommand("_Stop", "cmdSoundStop", typeof(MainWindow));
			RoutedUICommand cmdSoundNext = new RoutedUICommand("_Next", "cmdSoundNext", typeof(MainWindow));
			RoutedUICommand cmdSoundPrevious = new RoutedUICommand("Pre_vious", "cmdSoundPrevious", typeof(MainWindow));
			RoutedUICommand cmdSoundForward = new RoutedUICommand("_Forward", "cmdSoundForward", typeof(MainWindow));
			RoutedUICommand cmdSoundRewind = new RoutedUICommand("Re_wind", "cmdSoundRewind", typeof(MainWindow));
			RoutedUICommand cmdSoundVolumeUp = new RoutedUICommand("Volume _Up", "cmdSoundVolumeUp", typeof(MainWindow));
			RoutedUICommand cmdSoundVolumeDown = new RoutedUICommand("Volume _Down", "cmdSoundVolumeDown", typeof(MainWindow));
			RoutedUICommand cmdSoundAutoPlay = new RoutedUICommand("_Auto Play", "cmdSoundAutoPlay", typeof(MainWindow));

			// ヘルプ メニュー 
			RoutedUICommand cmdHelpHelp = new RoutedUICommand("_Help", "cmdHelpHelp", typeof(MainWindow));
			RoutedUICommand cmdHelpAbout = new RoutedUICommand("_About Sound Browser...", "cmdHelpAbout", typeof(MainWindow));

			#region ショートカット

			// Only the commands given a KeyGesture here are started by key through the command
			// system. The single-key hints set on other items are handled in
			// Window_PreviewKeyDown.
			cmdFileOpen.InputGestures.Add( new KeyGesture( Key.O, ModifierKeys.Control ) );
			cmdFileShowInExplorer.InputGestures.Add( new KeyGesture( Key.O, ModifierKeys.Control | ModifierKeys.Shift ) );
			cmdFileCreateText.InputGestures.Add( new KeyGesture( Key.T, ModifierKeys.Control | ModifierKeys.Shift ) );
			cmdFileCreateFolder.InputGestures.Add( new KeyGesture( Key.N, ModifierKeys.Control | ModifierKeys.Shift ) );
			cmdFileRename.InputGestures.Add( new KeyGesture( Key.F2, ModifierKeys.None ) );
			cmdFileMultiRename.InputGestures.Add( new KeyGesture( Key.R, ModifierKeys.Control ) );
			cmdFileEncode.InputGestures.Add( new KeyGesture( Key.E, ModifierKeys.Control ) );
			cmdFileProperty.InputGestures.Add( new KeyGesture( Key.I, ModifierKeys.Control ) );
			cmdFileQuit.InputGestures.Add( new KeyGesture( Key.Q, ModifierKeys.Control ) );

			// InputGestureText only labels the menu item and binds no key; Window_PreviewKeyDown
			// does the real work for these keys.
			this.mnEditSelectSoundFiles.InputGestureText = "A";
			this.mnEditInvertSelection.InputGestureText = "R";
			this.mnEditFilerSync.InputGestureText = "T";
			this.mnEditFilerCompare.InputGestureText = "C";
			this.mnViewMask.InputGestureText = "M";
			this.mnSoundPlay.InputGestureText = "Space";
			this.mnSoundPlayPlaylist.InputGestureText = "*";
			this.mnSoundPause.InputGestureText = ".";
			this.mnSoundStop.InputGestureText = "0";
			this.mnSoundNext.InputGestureText = "6";
			this.mnSoundPrevious.InputGestureText = "4";
			this.mnSoundForward.InputGestureText = "3";
			this.mnSoundRewind.InputGestureText = "1";
			this.mnSoundVolumeUp.InputGestureText = "+";
			this.mnSoundVolumeDown.InputGestureText = "-";

			// Enter adds the selection to the playlist through the command system, unlike the
			// plain single-key shortcuts.
			cmdEditAddToPlaylist.InputGestures.Add( new KeyGesture( Key.Return, ModifierKeys.None ) );
			cmdEditCopy.InputGestures.Add( new KeyGesture( Key.C, ModifierKeys.Control ) );
			cmdEditCopyPath.InputGestures.Add( new KeyGesture( Key.C, ModifierKeys.Control | ModifierKeys.Shift ) );
			cmdEditPaste.InputGestures.Add( new KeyGesture( Key.V, ModifierKeys.Control ) );
			cmdEditMove.InputGestures.Add( new KeyGesture( Key.M, ModifierKeys.Control ) );
			cmdEditDelete.InputGestures.Add( new KeyGesture( Key.Delete, ModifierKeys.None ) );
			cmdEditSelectAll.InputGestures.Add( new KeyGesture( Key.A, ModifierKeys.Control ) );
			cmdEditLibrarySearch.InputGestures.Add( new KeyGesture( Key.F, ModifierKeys.Control ) );

			cmdViewNewMultiColumn.InputGestures.Add( new KeyGesture( Key.U, ModifierKeys.Control ) );
			cmdViewNewFiler.InputGestures.Add( new KeyGesture( Key.N, ModifierKeys.Control ) );
			cmdViewNewLibrary.InputGestures.Add( new KeyGesture( Key.L, ModifierKeys.Control ) );
			cmdViewNewPlaylist.InputGestures.Add( new KeyGesture( Key.P, ModifierKeys.Control ) );
			cmdViewClose.InputGestures.Add( new KeyGesture( Key.W, ModifierKeys.Control ) );
			cmdViewBrowsePlayingFile.InputGestures.Add( new KeyGesture( Key.B, ModifierKeys.Control | ModifierKeys.Shift ) );
			cmdViewBrowseSelectedFile.InputGestures.Add( new KeyGesture( Key.B, ModifierKeys.Control ) );
			cmdViewRefresh.InputGestures.Add( new KeyGesture( Key.F5, ModifierKeys.None ) );

			cmdHelpHelp.InputGestures.Add( new KeyGesture( Key.F1, ModifierKeys.None ) );

			#endregion

			this.mnFileOpen.Command = cmdFileOpen;
			this.mnFileShowInExplorer.Command = cmdFileShowInExplorer;
			this.mnFileCreateText.Command = cmdFileCreateText;
			this.mnFileCreateFolder.Command = cmdFileCreateFolder;
			this.mnFileRename.Command = cmdFileRename;
			this.mnFileEncode.Command = cmdFileEncode;
			this.mnFileProperty.Command = cmdFileProperty;
			this.mnFileSetting.Command = cmdFileSetting;
			this.mnFileQuit.Command = cmdFileQuit;

			this.mnEditAddToPlaylist.Command = cmdEditAddToPlaylist;
			this.mnEditAddToLibrary.Command = cmdEditAddToLibrary;
			this.mnEditCopy.Command = cmdEditCopy;
			this.mnEditCopyPath.Command = cmdEditCopyPath;
			this.mnEditPaste.Command = cmdEditPaste;
			this.mnEditMove.Command = cmdEditMove;
			this.mnEditDelete.Command = cmdEditDelete;
			this.mnEditFilerCopy.Command = cmdEditFilerCopy;
			this.mnEditFilerMove.Command = cmdEditFilerMove;
			this.mnEditFilerSync.Command = cmdEditFilerSync;
			this.mnEditFilerCompare.Command = cmdEditFilerCompare;
			this.mnEditSelectAll.Command = cmdEditSelectAll;
			this.mnEditLibraryGroupEdit.Command = cmdEditLibraryGroupEdit;
			this.mnEditLibraryPropertyEdit.Command = cmdEditLibraryPropertyEdit;
			this.mnEditLibrarySearch.Command = cmdEditLibrarySearch;
			this.mnEditLibraryUpdate.Command = cmdEditLibraryUpdate;
			this.mnEditLibraryReplacePath.Command = cmdEditLibraryReplacePath;
			this.mnEditLibraryLoadMemoFile.Command = cmdEditLibraryLoadMemoFile;
			this.mnEditSelectSoundFiles.Command = cmdEditSelectSoundFiles;
			this.mnEditInvertSelection.Command = cmdEditInvertSelection;

			this.mnViewNewMultiColumn.Command = cmdViewNewMultiColumn;
			this.mnViewNewFiler.Command = cmdViewNewFiler;
			this.mnViewNewLibrary.Command = cmdViewNewLibrary;
			this.mnViewNewPlaylist.Command = cmdViewNewPlaylist;
			this.mnViewClose.Command = cmdViewClose;

			this.mnViewTransport.Command = cmdViewTransport;
			this.mnViewBrowser.Command = cmdViewBrowser;
			this.mnViewPlaylist.Command = cmdViewPlaylist;
			this.mnViewFavorite.Command = cmdViewFavorite;
			this.mnViewDrives.Command = cmdViewDrives;
			this.mnViewStatusBar.Command = cmdViewStatusBar;
			this.mnViewBrowsePlayingFile.Command = cmdViewBrowsePlayingFile;
			// The transport area's browse item shares the browse-playing-file command with the
			// View menu.
			this.mnTransportBrowse.Command = cmdViewBrowsePlayingFile;
			this.mnViewBrowseSelectedFile.Command = cmdViewBrowseSelectedFile;
			this.mnViewShowHidden.Command = cmdViewShowHidden;
			this.mnViewShowOnlySoundFiles.Command = cmdViewShowOnlySoundFiles;
			this.mnViewMask.Command = cmdViewMask;
			this.mnViewRefresh.Command = cmdViewRefresh;

			this.mnSoundPlay.Command = cmdSoundPlay;
			this.mnSoundPlayPlaylist.Command = cmdSoundPlayPlaylist;
			this.mnSoundPause.Command = cmdSoundPause;
			this.mnSoundStop.Command = cmdSoundStop;
			this.mnSoundNext.Command = cmdSoundNext;
			this.mnSoundPrevious.Command = cmdSoundPrevious;
			this.mnSoundForward.Command = cmdSoundForward;
			this.mnSoundRewind.Command = cmdSoundRewind;
			this.mnSoundVolumeUp.Command = cmdSoundVolumeUp;
			this.mnSoundVolumeDown.Command = cmdSoundVolumeDown;
			this.mnSoundAutoPlay.Command = cmdSoundAutoPlay;

			this.mnHelpHelp.Command = cmdHelpHelp;
			this.mnHelpAbout.Command = cmdHelpAbout;

			// The same command objects are reused in the browser's context menus, so an item there
			// runs the same handler and shows the same text and gesture as in the main menu.
			MenuItem mnCreateText = new MenuItem();
			mnCreateText.Command = cmdFileCreateText;
			MenuItem mnCreateFolder = new MenuItem();
			mnCreateFolder.Command = cmdFileCreateFolder;
			this.browserTabControl.MultiColumnMenu.Items.Add( mnCreateText );
			this.browserTabControl.MultiColumnMenu.Items.Add( mnCreateFolder );

			MenuItem mnFilerCopy = new MenuItem();
			mnFilerCopy.Command = cmdEditFilerCopy;
			MenuItem mnFilerMove = new MenuItem();
			mnFilerMove.Command = cmdEditFilerMove;
			MenuItem mnFilerSync = new MenuItem();
			mnFilerSync.Command = cmdEditFilerSync;
			MenuItem mnFilerCompare = new MenuItem();
			mnFilerCompare.Command = cmdEditFilerCompare;
			MenuItem mnFilerCreateText = new MenuItem();
			mnFilerCreateText.Command = cmdFileCreateText;
			MenuItem mnFilerCreateFolder = new MenuItem();
			mnFilerCreateFolder.Command = cmdFileCreateFolder;
			this.browserTabControl.FilerMenu.Items.Add( mnFilerCopy );
			this.browserTabControl.FilerMenu.Items.Add( mnFilerMove );
			this.browserTabControl.FilerMenu.Items.Add( mnFilerSync );
			this.browserTabControl.FilerMenu.Items.Add( mnFilerCompare );
			this.browserTabControl.FilerMenu.Items.Add( new Separator() );
			this.browserTabControl.FilerMenu.Items.Add( mnFilerCreateText );
			this.browserTabControl.FilerMenu.Items.Add( mnFilerCreateFolder );

			//ライブラリ
			MenuItem mnLibPropertyEdit = new MenuItem();
			mnLibPropertyEdit.Command = cmdEditLibraryPropertyEdit;

			MenuItem mnLibUpdate = new MenuItem();
			mnLibUpdate.Command = cmdEditLibraryUpdate;

			MenuItem mnLibReplacePath = new MenuItem();
			mnLibReplacePath.Command = cmdEditLibraryReplacePath;

			MenuItem mnLibLoadMemoFile = new MenuItem();
			mnLibLoadMemoFile.Command = cmdEditLibraryLoadMemoFile;

			// This item must stay first in LibraryMenu, because LibraryMenu_Opened takes Items[0]
			// and fills it with the current group names each time the menu opens.
			MenuItem mnLibGroup = new MenuItem();
			mnLibGroup.Header = "_Set Group";

			MenuItem mnLibAdvanced = new MenuItem();
			mnLibAdvanced.Header = "_Advanced";
			mnLibAdvanced.Items.Add( mnLibUpdate );
			mnLibAdvanced.Items.Add( mnLibReplacePath );
			mnLibAdvanced.Items.Add( mnLibLoadMemoFile );

			this.browserTabControl.LibraryMenu.Items.Add( mnLibGroup );
			this.browserTabControl.LibraryMenu.Items.Add( new Separator() );
			this.browserTabControl.LibraryMenu.Items.Add( mnLibPropertyEdit );
			this.browserTabControl.LibraryMenu.Items.Add( new Separator() );
			this.browserTabControl.LibraryMenu.Items.Add( mnLibAdvanced );
			this.browserTabControl.LibraryMenu.Opened += new RoutedEventHandler(LibraryMenu_Opened);

			//ドライブメニュー
			MenuItem mnDriveAddPlaylist = new MenuItem();
			// The drive menu offers only adding to the playlist and to the library; both handlers
			// check that the drive tree has focus.
			mnDriveAddPlaylist.Command = cmdEditAddToPlaylist;
			MenuItem mnDriveAddLibrary = new MenuItem();
			mnDriveAddLibrary.Command = cmdEditAddToLibrary;
			this._driveMenu.Items.Add( mnDriveAddPlaylist );
			this._driveMenu.Items.Add( mnDriveAddLibrary );

			//空白部メニュー
			MenuItem mnNoCreateText = new MenuItem();
			mnNoCreateText.Command = cmdFileCreateText;
			MenuItem mnNoCreateFolder = new MenuItem();
			mnNoCreateFolder.Command = cmdFileCreateFolder;
			MenuItem mnNoSelectAll = new MenuItem();
			mnNoSelectAll.Command = cmdEditSelectAll;
			MenuItem mnNoSelectSoundFiles = new MenuItem();
			mnNoSelectSoundFiles.Command = cmdEditSelectSoundFiles;
			MenuItem mnNoRefresh = new MenuItem();
			mnNoRefresh.Command = cmdViewRefresh;
			MenuItem mnNoProperty = new MenuItem();
			mnNoProperty.Command = cmdFileProperty;
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoCreateText );
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoCreateFolder );
			this.browserTabControl.NoSelectionMenu.Items.Add( new Separator() );
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoSelectAll );
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoSelectSoundFiles );
			this.browserTabControl.NoSelectionMenu.Items.Add( new Separator() );
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoRefresh );
			this.browserTabControl.NoSelectionMenu.Items.Add( new Separator() );
			this.browserTabControl.NoSelectionMenu.Items.Add( mnNoProperty );

			//プレイリストメニュー
			MenuItem mnPlaylistPlay = new MenuItem();
			mnPlaylistPlay.Command = cmdSoundPlay;
			MenuItem mnPlaylistPlayPlaylist = new MenuItem();
			mnPlaylistPlayPlaylist.Command = cmdSoundPlayPlaylist;
			MenuItem mnPlaylistStop = new MenuItem();
			mnPlaylistStop.Command = cmdSoundStop;
			MenuItem mnPlaylistSelectAll = new MenuItem();
			mnPlaylistSelectAll.Command = cmdEditSelectAll;
			MenuItem mnPlaylistDelete = new MenuItem();
			mnPlaylistDelete.Command = cmdEditDelete;
			MenuItem mnPlaylistEncode = new MenuItem();
			mnPlaylistEncode.Command = cmdFileEncode;
			MenuItem mnPlaylistBrowse = new MenuItem();
			mnPlaylistBrowse.Command = cmdViewBrowseSelectedFile;
			MenuItem mnPlaylistProperty = new MenuItem();
			mnPlaylistProperty.Command = cmdFileProperty;

			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistPlay );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistPlayPlaylist );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistStop );
			this.playlistTabControl.PlaylistMenu.Items.Add( new Separator() );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistBrowse );
			this.playlistTabControl.PlaylistMenu.Items.Add( new Separator() );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistSelectAll );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistDelete );
			this.playlistTabControl.PlaylistMenu.Items.Add( new Separator() );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistEncode );
			this.playlistTabControl.PlaylistMenu.Items.Add( new Separator() );
			this.playlistTabControl.PlaylistMenu.Items.Add( mnPlaylistProperty );

			// These hints match the single keys that Window_PreviewKeyDown handles.
			mnPlaylistPlay.InputGestureText = "Space";
			mnPlaylistPlayPlaylist.InputGestureText = "*";
			mnPlaylistStop.InputGestureText = "0";

			// linkMenu sits in linkListView's resources, which WPF creates on first lookup; the
			// lookup fills linkMenu and its mn* fields.
			this.linkListView.FindResource( "linkMenu" );
			this.mnLinkOpen.Command = cmdFileOpen;
			this.mnLinkBrowse.Command = cmdViewBrowseSelectedFile;
			this.mnLinkRename.Command = cmdFileRename;
			this.mnLinkDelete.Command = cmdEditDelete;

			// The bindings come last. A RoutedCommand with no binding on the focus path reports
			// that it cannot execute, and its menu items are then disabled.
			this.CommandBindings.Add( new CommandBinding( cmdFileOpen, Command_FileOpen ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileShowInExplorer, Command_FileShowInExplorer ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileCreateText, Command_FileCreateText ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileCreateFolder, Command_FileCreateFolder ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileRename, Command_FileRename ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileMultiRename, Command_FileMultiRename ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileEncode, Command_FileEncode ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileProperty, Command_FileProperty ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileSetting, Command_FileSetting ) );
			this.CommandBindings.Add( new CommandBinding( cmdFileQuit, Command_FileQuit ) );

			this.CommandBindings.Add( new CommandBinding( cmdEditAddToPlaylist, Command_EditAddToPlaylist ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditAddToLibrary, Command_EditAddToLibrary ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditCopy, Command_EditCopy ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditCopyPath, Command_EditCopyPath ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditPaste, Command_EditPaste ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditMove, Command_EditMove ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditFilerCopy, Command_EditFilerCopy ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditFilerMove, Command_EditFilerMove ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditFilerSync, Command_EditFilerSync ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditFilerCompare, Command_EditFilerCompare ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibraryGroupEdit, Command_EditLibraryGroupEdit ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibraryPropertyEdit, Command_EditLibraryPropertyEdit ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibrarySearch, Command_EditLibrarySearch ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibraryUpdate, Command_EditLibraryUpdate ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibraryReplacePath, Command_EditLibraryReplacePath ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditLibraryLoadMemoFile,  Command_EditLibraryLoadMemoFile ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditDelete, Command_EditDelete ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditSelectAll, Command_EditSelectAll ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditSelectSoundFiles, Command_EditSelectSoundFiles ) );
			this.CommandBindings.Add( new CommandBinding( cmdEditInvertSelection, Command_EditInvertSelection ) );
			
			this.CommandBindings.Add( new CommandBinding( cmdViewNewMultiColumn, Command_ViewNewMultiColumn ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewNewFiler, Command_ViewNewFiler ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewNewLibrary, Command_ViewNewLibrary ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewNewPlaylist, Command_ViewNewPlaylist ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewClose, Command_ViewClose ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewTransport, Command_ViewTransport ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewBrowser, Command_ViewBrowser ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewPlaylist, Command_ViewPlaylist ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewFavorite, Command_ViewFavorite ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewDrives, Command_ViewDrives ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewStatusBar, Command_ViewStatusBar ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewBrowsePlayingFile, Command_ViewBrowsePlayingFile ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewBrowseSelectedFile, Command_ViewBrowseSelectedFile ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewShowHidden, Command_ViewShowHidden ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewShowOnlySoundFiles, Command_ViewShowOnlySoundFiles ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewMask, Command_ViewMask ) );
			this.CommandBindings.Add( new CommandBinding( cmdViewRefresh, Command_ViewRefresh ) );

			this.CommandBindings.Add( new CommandBinding( cmdSoundPlay, Command_SoundPlay ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundPlayPlaylist, Command_SoundPlayPlaylist ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundPause, Command_SoundPause ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundStop, Command_SoundStop ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundNext, Command_SoundNext ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundPrevious, Command_SoundPrevious ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundForward, Command_SoundForward ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundRewind, Command_SoundRewind ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundVolumeUp, Command_SoundVolumeUp ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundVolumeDown, Command_SoundVolumeDown ) );
			this.CommandBindings.Add( new CommandBinding( cmdSoundAutoPlay, Command_SoundAutoPlay ) );

			this.CommandBindings.Add( new CommandBinding( cmdHelpHelp, Command_HelpHelp ) );
			this.CommandBindings.Add( new CommandBinding( cmdHelpAbout, Command_HelpAbout ) );
		}

		/// <summary>
		/// Reads config.xml from beside the executable and applies each known top-level element;
		/// unknown names are skipped. The Utility parsers are given the current value as their
		/// default, so a missing child keeps it. A missing file keeps all defaults. Any exception,
		/// such as malformed XML, shows a message and stops the loop, and the elements handled
		/// before that point stay applied.
		/// </summary>
		private void LoadConfig()
		{
			string filename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "config.xml" );
			if( System.IO.File.Exists( filename ) == false ) {
				return;
			}

			try {
				XDocument doc = XDocument.Load( filename );
				foreach( XElement element in doc.Root.Elements() ) {
					if( element.Name == "Window" ) {
						this.Top = Utility.ParseDoubleElement( element, "Top", this.Top );
						this.Left = Utility.ParseDoubleElement( element, "Left", this.Left );
						this.Width = Utility.ParseDoubleElement( element, "Width", this.Width );
						this.Height = Utility.ParseDoubleElement( element, "Height", this.Height );
						if( Utility.ParseBoolElement( element, "IsMaximized", false ) ) {
							this.WindowState = System.Windows.WindowState.Maximized;
						}
					} else if( element.Name == "View" ) {
						// The view commands toggle, so they are called only when the saved state
						// differs from the startup state: transport and status bar shown, and
						// hidden files and the sound-only filter off.
						if( Utility.ParseBoolElement( element, "Transport", true ) == false ) {
							this.Command_ViewTransport( null, null );
						}
						if( Utility.ParseBoolElement( element, "StatusBar", true ) == false ) {
							this.Command_ViewStatusBar( null, null );
						}
						this.browserTabControl.IsTabPositionTop = Utility.ParseBoolElement( element, "BrowserTabIsTop", true );
						this.playlistTabControl.IsTabPositionTop = Utility.ParseBoolElement( element, "PlaylistTabIsTop", false );
						if( Utility.ParseBoolElement( element, "IsShowHidden", false ) ) {
							this.Command_ViewShowHidden( null, null );
						}
						if( Utility.ParseBoolElement( element, "IsShowOnlySoundFiles", false ) ) {
							this.Command_ViewShowOnlySoundFiles( null, null );
						}
						FileListView.FilerConfig.NameHeaderWidth = Utility.ParseDoubleElement( element, "NameHeaderWidth", FileListView.FilerConfig.NameHeaderWidth );
						FileListView.FilerConfig.SizeHeaderWidth = Utility.ParseDoubleElement( element, "SizeHeaderWidth", FileListView.FilerConfig.SizeHeaderWidth );
						FileListView.FilerConfig.TypeHeaderWidth = Utility.ParseDoubleElement( element, "TypeHeaderWidth", FileListView.FilerConfig.TypeHeaderWidth );
						FileListView.FilerConfig.DateHeaderWidth = Utility.ParseDoubleElement( element, "DateHeaderWidth", FileListView.FilerConfig.DateHeaderWidth );
						FileListView.FilerConfig.SizeHeaderVisible = Utility.ParseBoolElement( element, "SizeHeaderVisible", FileListView.FilerConfig.SizeHeaderVisible );
						FileListView.FilerConfig.TypeHeaderVisible = Utility.ParseBoolElement( element, "TypeHeaderVisible", FileListView.FilerConfig.TypeHeaderVisible );
						FileListView.FilerConfig.DateHeaderVisible = Utility.ParseBoolElement( element, "DateHeaderVisible", FileListView.FilerConfig.DateHeaderVisible );
						// Runs after the seven header values above are set, so the column data is
						// rebuilt from the loaded widths and visibility.
						FileListView.FilerConfig.UpdateColumnDatas();
						MultiColumnControl.Config.ColumnCount = Utility.ParseIntElement( element, "ColumnCount", MultiColumnControl.Config.ColumnCount );
					} else if( element.Name == "PlayListView" ) {
						PlayListView.PlayListViewConfig.SetCongifElement( element );
					} else if( element.Name == "Playlist" ) {
						this.playlistTabControl.SetConfigElement( element );
					} else if( element.Name == "LibraryListView" ) {
						LibraryListView.LibraryListViewConfig.SetCongifElement( element );
					} else if( element.Name == "LibraryControl" ) {
						LibraryControl.Config.SetCongifElement( element );
					} else if( element.Name == "LibraryPropertyWindow" ) {
						LibraryPropertyWindow.Config.SetCongifElement( element );
					} else if( element.Name == "CompareWindow" ) {
						// CompareMode is read from an attribute, not a child element, matching how
						// SaveConfig writes it.
						CompareWindow.Config.CompareMode = ( FileListView.FileCompareMode )Utility.ParseEnumAttribute( element, typeof( FileListView.FileCompareMode ), "CompareMode", CompareWindow.Config.CompareMode );
					} else if( element.Name == "Sound" ) {
						MainWindow.Config.PlaybackDeviceName = Utility.ParseStringElement( element, "PlaybackDeviceName", MainWindow.Config.PlaybackDeviceName );
						MainWindow.Config.PlaybackFrequency = Utility.ParseIntElement( element, "PlaybackFrequency", MainWindow.Config.PlaybackFrequency );
						// Sets the engine volume directly. Window_Loaded copies it into the volume
						// bar afterwards.
						BassEngine.MasterGain = Utility.ParseFloatElement( element, "Volume", BassEngine.MasterGain );
						this.mnSoundAutoPlay.IsChecked = Utility.ParseBoolElement( element, "AutoPlay" , this.mnSoundAutoPlay.IsChecked);
						EncodeWindow.Config.OutputDirectory = Utility.ParseStringElement( element, "OutputDirectory", EncodeWindow.Config.OutputDirectory );
						EncodeWindow.Config.OutputToSourceDirectory = Utility.ParseBoolElement( element, "OutputToSourceDirectory", EncodeWindow.Config.OutputToSourceDirectory );
						EncodeWindow.Config.Overwrite = Utility.ParseBoolElement( element, "Overwrite", EncodeWindow.Config.Overwrite );
						EncodeWindow.Config.EncodeFormat = ( BassEngine.EncodeFormat )Utility.ParseEnumElement( element, typeof( BassEngine.EncodeFormat ), "EncodeFormat", EncodeWindow.Config.EncodeFormat );
						EncodeWindow.Config.EncodeBitrate = Utility.ParseIntElement( element, "EncodeBitrate", EncodeWindow.Config.EncodeBitrate );
					} else if( element.Name == "Browse" ) {
						this.browserTabControl.SetConfigElement( element );
					} else if( element.Name == "Link" ) {
						this.linkListView.SetConfigElement( element );
					}
				}
			} catch( Exception ex ) {
				MessageBox.Show( ex.Message );
				return;
			}
		}

		/// <summary>
		/// Writes a new config.xml from scratch on every close, using the element names that
		/// LoadConfig reads. The window size comes from ActualWidth and ActualHeight. A failed save
		/// only shows a message.
		/// </summary>
		private void SaveConfig()
		{
			string filename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "config.xml" );
			XDocument doc = new XDocument( new XDeclaration( "1.0", "utf-8", "yes" ) );
			doc.Add( new XElement( "Config" ) );

			XElement windowElement = new XElement( "Window" );
			windowElement.Add( new XElement( "Top", this.Top ) );
			windowElement.Add( new XElement( "Left", this.Left ) );
			windowElement.Add( new XElement( "Width", this.ActualWidth ) );
			windowElement.Add( new XElement( "Height", this.ActualHeight ) );
			windowElement.Add( new XElement( "IsMaximized", this.WindowState == System.Windows.WindowState.Maximized ) );
			doc.Root.Add( windowElement );

			XElement viewElement = new XElement( "View" );
			viewElement.Add( new XElement( "Transport", this.mnViewTransport.IsChecked ) );
			viewElement.Add( new XElement( "StatusBar", this.mnViewStatusBar.IsChecked ) );
			viewElement.Add( new XElement( "BrowserTabIsTop", this.browserTabControl.IsTabPositionTop ) );
			viewElement.Add( new XElement( "PlaylistTabIsTop", this.playlistTabControl.IsTabPositionTop ) );
			viewElement.Add( new XElement( "IsShowHidden", BrowserControl.Config.IsShowHidden ) );
			viewElement.Add( new XElement( "IsShowOnlySoundFiles", BrowserControl.Config.IsShowOnlySoundFiles ) );

			viewElement.Add( new XElement( "NameHeaderWidth", FileListView.FilerConfig.NameHeaderWidth ) );
			viewElement.Add( new XElement( "SizeHeaderWidth", FileListView.FilerConfig.SizeHeaderWidth ) );
			viewElement.Add( new XElement( "TypeHeaderWidth", FileListView.FilerConfig.TypeHeaderWidth ) );
			viewElement.Add( new XElement( "DateHeaderWidth", FileListView.FilerConfig.DateHeaderWidth ) );
			viewElement.Add( new XElement( "SizeHeaderVisible", FileListView.FilerConfig.SizeHeaderVisible ) );
			viewElement.Add( new XElement( "TypeHeaderVisible", FileListView.FilerConfig.TypeHeaderVisible ) );
			viewElement.Add( new XElement( "DateHeaderVisible", FileListView.FilerConfig.DateHeaderVisible ) );
			viewElement.Add( new XElement( "ColumnCount", MultiColumnControl.Config.ColumnCount ) );
			doc.Root.Add( viewElement );

			doc.Root.Add( PlayListView.PlayListViewConfig.GetConfigElement() );
			doc.Root.Add( this.playlistTabControl.GetConfigElement() );
			doc.Root.Add( LibraryListView.LibraryListViewConfig.GetConfigElement() );
			doc.Root.Add( LibraryControl.Config.GetConfigElement() );
			doc.Root.Add( LibraryPropertyWindow.Config.GetConfigElement() );

			XElement compareElement = new XElement("CompareWindow");
			// Stored as an attribute, which is why LoadConfig reads this element with
			// ParseEnumAttribute.
			compareElement.Add( new XAttribute( "CompareMode", CompareWindow.Config.CompareMode.ToString() ) );
			doc.Root.Add( compareElement );

			XElement soundElement = new XElement( "Sound" );
			soundElement.Add( new XElement( "PlaybackDeviceName", MainWindow.Config.PlaybackDeviceName ) );
			soundElement.Add( new XElement( "PlaybackFrequency", MainWindow.Config.PlaybackFrequency ) );
			soundElement.Add( new XElement( "Volume", BassEngine.MasterGain ) );
			soundElement.Add( new XElement( "AutoPlay" , this.mnSoundAutoPlay.IsChecked) );
			soundElement.Add( new XElement( "OutputDirectory", EncodeWindow.Config.OutputDirectory ) );
			soundElement.Add( new XElement( "OutputToSourceDirectory", EncodeWindow.Config.OutputToSourceDirectory ) );
			soundElement.Add( new XElement( "Overwrite", EncodeWindow.Config.Overwrite ) );
			soundElement.Add( new XElement( "EncodeFormat", EncodeWindow.Config.EncodeFormat ) );
			soundElement.Add( new XElement( "EncodeBitrate", EncodeWindow.Config.EncodeBitrate ) );
			doc.Root.Add( soundElement );

			doc.Root.Add( this.browserTabControl.GetConfigElement() );

			doc.Root.Add( this.linkListView.GetConfigElement() );

			try {
				doc.Save( filename );
			} catch( Exception ex ) {
				MessageBox.Show( ex.Message );
			}
		}

		/// <summary>
		/// Looks the name up in the engine's device list and restarts the engine on the result. A
		/// found name is stored, and its list index is lowered by one before use, because the list
		/// places the default device at index 0; a name at list index 2 becomes engine index 1. A
		/// name not in the list leaves the index at -1. The frequency is stored and used in every
		/// case.
		/// </summary>
		private void SetPlaybackDevice( string deviceName, int frequency )
		{
			// 再生デバイスのリストを取得
			List<string> deviceList = BassEngine.GetDeviceList();
			// リストの中のインデックスを得る
			int deviceIndex = deviceList.IndexOf( deviceName );
			if( deviceIndex != -1 ) {
				Config.PlaybackDeviceName = deviceName;
				// インデックスが取得出来れば、不正な文字列は入らないから、
				// -1してそのインデックスを利用する。
				deviceIndex -= 1;
			} else {
				// 名前が記録されていない場合は -1 をつっこむ
				deviceName = string.Empty;
			}

			Config.PlaybackFrequency = frequency;

			// 再初期化
			BassEngine.Free();
			// The engine is freed before Initialize so it can be started again on the chosen
			// device.
			BassEngine.Initialize( deviceIndex, frequency );
		}

		/// <summary>
		/// The target is chosen by focus in a fixed order: browser tabs, then playlist tabs, the
		/// favorites list and the drive tree. With none of them focused the command does nothing.
		/// </summary>
		private void Command_FileOpen( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.Open();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.Open();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.Open();
			} else if( this.explorerTreeView.HasFocus ) {
				this.explorerTreeView.Open();
			}
		}

		private void Command_FileShowInExplorer( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.ShowInExplorer();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.ShowInExplorer();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.ShowInExplorer();
			} else if( this.explorerTreeView.HasFocus ) {
				this.explorerTreeView.ShowInExplorer();
			}
		}

		/// <summary>
		/// Creating files and folders is supported only in the browser tabs.
		/// </summary>
		private void Command_FileCreateText( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.CreateFile();
			}
		}

		private void Command_FileCreateFolder( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.CreateDirectory();
			}
		}

		private void Command_FileRename( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.Rename();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.Rename( null );
			} else if( this.linkListView.HasFocus ) {
				// Favorites entries are renamed through an input dialog filled with the entry's
				// file name, and whether the entry is a file is passed as the last argument.
				if( this.linkListView.SelectedItem != null ) {
					InputWindow inputWindow = new InputWindow();
					inputWindow.SetWindow( Application.Current.MainWindow, "Rename", "Input New Name.", System.IO.Path.GetFileName( ( ( FileDataModel )this.linkListView.SelectedItem ).DisplayName ), !( ( FileDataModel )this.linkListView.SelectedItem ).IsDirectory );
					// Only an OK result renames; cancelling leaves the entry as it was.
					if( inputWindow.ShowDialog() == true ) {
						string name = inputWindow.inputTextBox.Text;
						this.linkListView.Rename( name );
					}
				}
			}
		}

		private void Command_FileMultiRename( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.MultiRename();
			}
		}

		private void Command_FileEncode( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				List<string> files = this.browserTabControl.SelectedFiles;
				// The loop walks backward so that RemoveAt does not shift items still to be
				// checked. With [a.wav, b.txt, c.mp3] it checks c, then b (removed if the engine
				// rejects it), then a. Playlist selections below are passed on without this
				// filter.
				for( int i = files.Count - 1; i >= 0; i-- ) {
					if( !BassEngine.IsValidFile( files[i] ) ) {
						files.RemoveAt( i );
					}
				}
				// The encoder opens only when at least one file remains, and focus goes back to
				// the list afterwards.
				if( 0 < files.Count ) {
					EncodeWindow encodeWindow = new EncodeWindow();
					encodeWindow.ShowDialog( this, files );
					this.browserTabControl.FocusActiveList();
				}
			} else if( this.playlistTabControl.HasFocus ) {
				List<string> files = this.playlistTabControl.SelectedFiles;
				if( 0 < files.Count ) {
					EncodeWindow encodeWindow = new EncodeWindow();
					encodeWindow.ShowDialog( this, files );
					this.playlistTabControl.ActiveList.Focus();
				}
			}
		}

		private void Command_FileProperty( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.ShowProperty();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.ShowProperty();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.ShowProperty();
			} else if( this.explorerTreeView.HasFocus ) {
				this.explorerTreeView.ShowProperty();
			}
		}

		/// <summary>
		/// Fills the settings dialog from the current values. After OK it restarts the engine only
		/// when the device or rate text changed, and redraws the library waveforms only when the
		/// color choice changed.
		/// </summary>
		private void Command_FileSetting( object sender, ExecutedRoutedEventArgs e )
		{
			// 設定ウィンドウ
			SettingWindow settingWindow = new SettingWindow();
			settingWindow.Owner = this;

			settingWindow.deviceComboBox.Items.Clear();
			List<string> deviceList = BassEngine.GetDeviceList();
			foreach( string device in deviceList ) {
				settingWindow.deviceComboBox.Items.Add( device );
			}
			// Index 0 は Default Device
			// Index 1 以降がリストで出力されたもの
			int deviceIndex = deviceList.IndexOf( MainWindow.Config.PlaybackDeviceName );
			// A saved name not found in the list gives -1, which becomes 0 and selects the default
			// device entry.
			if( deviceIndex == -1 ) {
				deviceIndex++;
			}
			settingWindow.deviceComboBox.SelectedIndex = deviceIndex;
			// Any stored frequency other than 44100 selects the second rate entry.
			if( MainWindow.Config.PlaybackFrequency == 44100 ) {
				settingWindow.rateComboBox.SelectedIndex = 0;
			} else {
				settingWindow.rateComboBox.SelectedIndex = 1;
			}
			if( WaveDrawData.Config.UseSpectralColor ) {

				settingWindow.libraryWaveColorComboBox.SelectedIndex = 1;
			} else {
				settingWindow.libraryWaveColorComboBox.SelectedIndex = 0;
			}

			if( settingWindow.ShowDialog() == true ) {
				// The rate text is compared with the stored frequency as a string and then read
				// with int.Parse, so the rate box text must be a plain integer.
				if( settingWindow.deviceComboBox.Text != MainWindow.Config.PlaybackDeviceName ||
					settingWindow.rateComboBox.Text != MainWindow.Config.PlaybackFrequency.ToString() ) {
					// 設定内容が異なっている場合のみ再初期化を行う
					this.SetPlaybackDevice( settingWindow.deviceComboBox.Text, int.Parse( settingWindow.rateComboBox.Text ) );
				}
				// Index 1 of the wave color box maps to UseSpectralColor = true, and the library
				// waveforms are rebuilt only when that value actually changes.
				bool useMetallicWaveColor = ( settingWindow.libraryWaveColorComboBox.SelectedIndex == 1 );
				if( WaveDrawData.Config.UseSpectralColor != useMetallicWaveColor ) {
					// 設定内容が異なっている場合のみ更新
					WaveDrawData.Config.UseSpectralColor = useMetallicWaveColor;
					LibraryViewModel.UpdateWaveColor();
				}
			}
		}

		private void Command_FileQuit( object sender, ExecutedRoutedEventArgs e )
		{
			//終了
			this.Close();
		}

		private void Command_EditAddToPlaylist( object sender, ExecutedRoutedEventArgs e )
		{
			// From the browser, files are added only when the playlist panel is visible and the
			// selection is not null. From the drive tree, only an existing folder path is added,
			// as a one-item list.
			if( this.browserTabControl.HasFocus && this.browserTabControl.SelectedFiles != null && this.playlistTabControl.IsVisible ) {
				this.playlistTabControl.AddFiles( this.browserTabControl.SelectedFiles );
			} else if( this.explorerTreeView.HasFocus && System.IO.Directory.Exists( this.explorerTreeView.SelectedPath ) ) {
				List<string> files = new List<string>();
				files.Add( this.explorerTreeView.SelectedPath );
				this.playlistTabControl.AddFiles( files );
			}
		}

		/// <summary>
		/// The drive tree adds a whole folder through the string overload; the browser and playlist
		/// add their selected file lists and skip a null selection.
		/// </summary>
		private void Command_EditAddToLibrary( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				List<string> addList = this.browserTabControl.SelectedFiles;
				if( addList != null ) {
					LibraryViewModel.AddLibrary( addList );
				}
			} else if( this.playlistTabControl.HasFocus ) {
				List<string> addList = this.playlistTabControl.SelectedFiles;
				if( addList != null ) {
					LibraryViewModel.AddLibrary( addList );
				}
			} else if( this.explorerTreeView.HasFocus && System.IO.Directory.Exists( this.explorerTreeView.SelectedPath ) ) {
				LibraryViewModel.AddLibrary( this.explorerTreeView.SelectedPath );
			}
		}

		private void Command_EditCopy( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.CopyToClipboard();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.CopyToClipboard();
			} else if( this.explorerTreeView.HasFocus ) {
				this.explorerTreeView.CopyToClipboard();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.CopyToClipboard();
			}
		}

		private void Command_EditCopyPath( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.CopyPathToClipboard();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.CopyPathToClipboard();
			} else if( this.explorerTreeView.HasFocus ) {
				this.explorerTreeView.CopyPathToClipboard();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.CopyPathToClipboard();
			}
		}

		private void Command_EditPaste( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.PasteFromClipboard();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.PasteFromClipboard();
			}
		}

		private void Command_EditMove( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.MoveFromClipboard();
			}
		}

		private void Command_EditFilerCopy( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.FilerCopy();
			}
		}

		private void Command_EditFilerMove( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.FilerMove();
			}
		}

		private void Command_EditFilerSync( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.FilerSync();
			}
		}

		private void Command_EditFilerCompare( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.FilerCompare();
			}
		}

		private void Command_EditLibraryGroupEdit( object sender, ExecutedRoutedEventArgs e )
		{
			GroupEditWindow groupEditWindow = new GroupEditWindow();
			// Always available, whatever has focus; the editor is modal and owned by the main
			// window.
			groupEditWindow.ShowDialog( Application.Current.MainWindow );
		}

		private void Command_EditLibraryPropertyEdit( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.EditLibraryProperty();
			}
		}

		private void Command_EditLibrarySearch( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.SearchBoxFocus();
			}
		}

		private void Command_EditLibraryUpdate( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.UpdateLibrary();
			}
		}

		private void Command_EditLibraryReplacePath( object sender, ExecutedRoutedEventArgs e )
		{
			// Runs whatever panel has focus, unlike the other library commands in this window.
			this.browserTabControl.ReplaceLibraryPath();
		}

		private void Command_EditLibraryLoadMemoFile( object sender, ExecutedRoutedEventArgs e )
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			// Only one CSV file can be chosen, and cancelling the dialog loads nothing.
			openFileDialog.Filter = "*.csv|*.csv";
			openFileDialog.Multiselect = false;
			openFileDialog.Title = "Load Memo File";
			if( openFileDialog.ShowDialog( this ) == true ) {
				LibraryViewModel.LoadMemoCsv( openFileDialog.FileName );
			}
		}

		private void Command_EditDelete( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.Delete();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.Delete();
			} else if( this.linkListView.HasFocus ) {
				this.linkListView.Delete();
			}
		}

		private void Command_EditSelectAll( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.SelectAll();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.SelectAll();
			}
		}

		private void Command_EditSelectSoundFiles( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.SelectSoundFiles();
			} else if( this.playlistTabControl.HasFocus ) {
				// In a playlist, selecting sound files acts the same as select-all.
				this.playlistTabControl.SelectAll();
			}
		}

		private void Command_EditInvertSelection( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.InvertSelection();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.InvertSelection();
			}
		}

		private void Command_ViewNewMultiColumn( object sender, ExecutedRoutedEventArgs e )
		{
			this.browserTabControl.CreateMultiColumn();
		}

		private void Command_ViewNewFiler( object sender, ExecutedRoutedEventArgs e )
		{
			this.browserTabControl.CreateFiler();
		}

		private void Command_ViewNewLibrary( object sender, ExecutedRoutedEventArgs e )
		{
			this.browserTabControl.CreateLibrary();
		}

		private void Command_ViewNewPlaylist( object sender, ExecutedRoutedEventArgs e )
		{
			// Shows the playlist panel first if its menu item is unchecked, then adds the new
			// playlist.
			if( !this.mnViewPlaylist.IsChecked ) {
				Command_ViewPlaylist( sender, e );
			}
			this.playlistTabControl.CreatePlaylist();
		}

		private void Command_ViewClose( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				// Closes the active browser tab or playlist; the favorites and drive panels are
				// not closed by this command.
				this.browserTabControl.CloseBrowser();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.ClosePlaylist();
			}
		}

		private void Command_ViewTransport( object sender, ExecutedRoutedEventArgs e )
		{
			// Toggles rather than sets: the menu check flips and the transport grid follows it.
			// LoadConfig relies on this, calling it once to hide the transport.
			this.mnViewTransport.IsChecked = !this.mnViewTransport.IsChecked;
			if( this.mnViewTransport.IsChecked ) {
				//表示
				this.transportGrid.Visibility = System.Windows.Visibility.Visible;
			} else {
				//非表示
				this.transportGrid.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		private void Command_ViewBrowser( object sender, ExecutedRoutedEventArgs e )
		{
			// Each dock panel toggles on its docking state rather than on the menu check.
			// MenuItem_SubmenuOpened refreshes the checks from that same state.
			if( this.browserContent.State == DockableContentState.Hidden ) {
				this.browserContent.Show();
			} else {
				this.browserContent.Hide();
			}
		}

		private void Command_ViewPlaylist( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.playlistContent.State == DockableContentState.Hidden ) {
				this.playlistContent.Show();
			} else {
				this.playlistContent.Hide();
			}
		}

		private void Command_ViewFavorite( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.favoriteContent.State == DockableContentState.Hidden ) {
				this.favoriteContent.Show();
			} else {
				this.favoriteContent.Hide();
			}
		}

		private void Command_ViewDrives( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.drivesContent.State == DockableContentState.Hidden ) {
				this.drivesContent.Show();
			} else {
				this.drivesContent.Hide();
			}
		}

		private void Command_ViewStatusBar( object sender, ExecutedRoutedEventArgs e )
		{
			this.mnViewStatusBar.IsChecked = !this.mnViewStatusBar.IsChecked;
			if( this.mnViewStatusBar.IsChecked ) {
				//表示
				this.statusBar.Visibility = System.Windows.Visibility.Visible;
			} else {
				//非表示
				this.statusBar.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		private void Command_ViewBrowsePlayingFile( object sender, ExecutedRoutedEventArgs e )
		{
			// Browses to the engine's current file name in the browser tabs.
			this.browserTabControl.Browse( BassEngine.Filename );
		}

		private void Command_ViewBrowseSelectedFile( object sender, ExecutedRoutedEventArgs e )
		{
			// Only the playlist and favorites panels can supply a selected file to browse.
			if( this.playlistTabControl.HasFocus ) {
				this.browserTabControl.Browse( this.playlistTabControl.FocusedFile );
			} else if( this.linkListView.HasFocus ) {
				this.browserTabControl.Browse( this.linkListView.SelectedFile );
			}
		}

		private void Command_ViewShowHidden( object sender, ExecutedRoutedEventArgs e )
		{
			this.mnViewShowHidden.IsChecked = !this.mnViewShowHidden.IsChecked;
			// Hidden files are switched in the browser tabs and in the file watcher together, so
			// both use the same setting.
			this.browserTabControl.SetShowHidden( this.mnViewShowHidden.IsChecked );

			// ファイル監視モジュールも更新
			FileWatcher.IncludeHidden = this.mnViewShowHidden.IsChecked;
		}

		private void Command_ViewShowOnlySoundFiles( object sender, ExecutedRoutedEventArgs e )
		{
			this.mnViewShowOnlySoundFiles.IsChecked = !this.mnViewShowOnlySoundFiles.IsChecked;
			this.browserTabControl.SetShowOnlySoundFiles( this.mnViewShowOnlySoundFiles.IsChecked );
		}

		private void Command_ViewMask( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.SetMask();
			}
		}

		private void Command_ViewRefresh( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				this.browserTabControl.Refresh();
			}
		}

		/// <summary>
		/// From the browser it plays the focused file and calls SetStop on the playlist, whose
		/// IsPlaying state decides how Command_SoundNext and BassEngine_PlayEnd behave. From a
		/// playlist, a return of 0 from Play counts as failure: the entry is marked invalid and
		/// Command_SoundNext moves on.
		/// </summary>
		private void Command_SoundPlay( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.browserTabControl.HasFocus ) {
				BassEngine.Play( this.browserTabControl.FocusedFile );
				this.playlistTabControl.SetStop();
			} else if( this.playlistTabControl.HasFocus ) {
				this.playlistTabControl.SetPlay();
				if( BassEngine.Play( this.playlistTabControl.FocusedFile ) != 0 ) {
					this.playlistTabControl.SetPlayStatus();
				} else {
					this.playlistTabControl.SetInvalidStatus();
					Command_SoundNext( sender, e );
				}
			}
		}

		private void Command_SoundPlayPlaylist( object sender, ExecutedRoutedEventArgs e )
		{
			// Does nothing while the playlist menu item is unchecked. Otherwise it starts from the
			// playlist's first play model and handles failure the same way as Command_SoundPlay.
			if( this.mnViewPlaylist.IsChecked == false ) {
				//プレイリストが非表示
				return;
			}
			SoundFileDataModel model = this.playlistTabControl.GetFirstPlayModel();
			if( model != null ) {
				this.playlistTabControl.SetPlay();
				if( BassEngine.Play( model.Filename ) != 0 ) {
					this.playlistTabControl.SetPlayStatus( model );
				} else {
					this.playlistTabControl.SetInvalidStatus( model );
					Command_SoundNext( sender, e );
				}
			}
		}

		private void Command_SoundPause( object sender, ExecutedRoutedEventArgs e )
		{
			// Pause goes straight to the engine; the timers react through the PlayPause event.
			BassEngine.Pause();
		}

		private void Command_SoundStop( object sender, ExecutedRoutedEventArgs e )
		{
			BassEngine.Stop();
			// Stops the engine and resets the playlist's playing state; BassEngine_PlayStop then
			// locks the seek bar.
			this.playlistTabControl.SetStop();
		}

		/// <summary>
		/// During playlist playback it asks for the next model until one plays or none are left,
		/// marking each failure invalid. For example, with a bad entry A followed by a good entry
		/// B, A is marked and B plays. Running out shows the end state and stops the playlist.
		/// Outside a playlist it only moves the current file to its end.
		/// </summary>
		private void Command_SoundNext( object sender, ExecutedRoutedEventArgs e )
		{
			if( this.playlistTabControl.IsPlaying ) {
				SoundFileDataModel model = this.playlistTabControl.GetNextPlayModel();
				while( model != null ) {
					if( BassEngine.Play( model.Filename ) != 0 ) {
						this.playlistTabControl.SetPlayStatus( model );
						break;
					}
					this.playlistTabControl.SetInvalidStatus( model );
					model = this.playlistTabControl.GetNextPlayModel();
				}
				if( model == null ) {
					this.SetPlayEnd();
					this.playlistTabControl.SetStop();
				}
			} else {
				// IsSeekable is the test for a loaded file, here and in SetPlayEnd.
				if( BassEngine.IsSeekable == true ) {
					this.SetPlayEnd();
				}
			}
		}

		/// <summary>
		/// Shows the end state by hand. The update timer is stopped first, so no later tick moves
		/// the bar back from the end. Then the bar is filled, the label shows the duration over
		/// itself, and the engine is stopped.
		/// </summary>
		private void SetPlayEnd()
		{
			// 再生中の場合は再生終了にセット
			if( BassEngine.IsSeekable == true ) {
				this._soundTimer.Stop();
				this.seekBar.Value = this.seekBar.MaxValue;
				this.timeLabel.Text = Utility.GetTimeString( BassEngine.Duration, false ) + " / " + Utility.GetTimeString( BassEngine.Duration, false );
				BassEngine.Stop();
			}
		}

		/// <summary>
		/// During playlist playback, a CurrentTime below 1 goes to the earlier entry, skipping
		/// entries that fail. Otherwise the current file restarts at 0.
		/// </summary>
		private void Command_SoundPrevious( object sender, ExecutedRoutedEventArgs e )
		{
			// 規定時間未満の場合は前の曲へ
			if( this.playlistTabControl.IsPlaying && BassEngine.CurrentTime < 1 ) {
				SoundFileDataModel model = this.playlistTabControl.GetPreviousPlayModel();
				while( model != null ) {
					if( BassEngine.Play( model.Filename ) != 0 ) {
						this.playlistTabControl.SetNotPlayedStatus();
						this.playlistTabControl.SetPlayStatus( model );
						break;
					}
					this.playlistTabControl.SetInvalidStatus( model );
					model = this.playlistTabControl.GetPreviousPlayModel();
				}
				if( model == null ) {
					this.playlistTabControl.SetStop();
				}
			} else {
				if( BassEngine.IsSeekable == true ) {
					BassEngine.CurrentTime = 0;
				}
			}
		}

		private void Command_SoundForward( object sender, ExecutedRoutedEventArgs e )
		{
			// 規定時間だけ進める
			if( BassEngine.IsSeekable == true ) {
				// Forward jumps by a twentieth of the duration, and if that would reach or pass
				// the end it goes to Next instead. With a duration of 100 at 96, 96 + 5 = 101 ≥
				// 100, so Next runs; at 90 it seeks to 95.
				if( BassEngine.Duration <= BassEngine.CurrentTime + ( BassEngine.Duration / 20 ) ) {
					this.Command_SoundNext( sender, e );
				} else {
					BassEngine.CurrentTime += BassEngine.Duration / 20;
				}
			}
		}

		private void Command_SoundRewind( object sender, ExecutedRoutedEventArgs e )
		{
			// 規定時間だけ戻す
			if( BassEngine.IsSeekable == true ) {
				// Rewind moves back by the same twentieth of the duration that Forward uses.
				BassEngine.CurrentTime -= BassEngine.Duration / 20;
			}
		}

		/// <summary>
		/// Forward2 and Rewind2 are the finer steps on keys 9 and 7: a fiftieth of the duration, 4
		/// for a duration of 200, with the same hand-off to Next at the end.
		/// </summary>
		private void Command_SoundForward2( object sender, ExecutedRoutedEventArgs e )
		{
			// 規定時間だけ進める
			if( BassEngine.IsSeekable == true ) {
				if( BassEngine.Duration <= BassEngine.CurrentTime + ( BassEngine.Duration / 50 ) ) {
					this.Command_SoundNext( sender, e );
				} else {
					BassEngine.CurrentTime += BassEngine.Duration / 50;
				}
			}
		}

		private void Command_SoundRewind2( object sender, ExecutedRoutedEventArgs e )
		{
			// 規定時間だけ戻す
			if( BassEngine.IsSeekable == true ) {
				BassEngine.CurrentTime -= BassEngine.Duration / 50;
			}
		}

		private void Command_SoundVolumeUp( object sender, ExecutedRoutedEventArgs e )
		{
			// Each step changes MasterGain by 0.1, and the bar is then set from MasterGain, so it
			// shows whatever value the engine kept.
			BassEngine.MasterGain += 0.1f;
			this.volumeBar.Value = BassEngine.MasterGain;
		}

		private void Command_SoundVolumeDown( object sender, ExecutedRoutedEventArgs e )
		{
			BassEngine.MasterGain -= 0.1f;
			this.volumeBar.Value = BassEngine.MasterGain;
		}

		private void Command_SoundAutoPlay( object sender, ExecutedRoutedEventArgs e )
		{
			// Auto play is only this menu check; CustomListView_SelectStatusChanged reads it when
			// a single file is selected.
			this.mnSoundAutoPlay.IsChecked = !this.mnSoundAutoPlay.IsChecked;
		}

		private void Command_HelpHelp( object sender, ExecutedRoutedEventArgs e )
		{
			// Opens the help page through the shell, which uses the default browser.
			System.Diagnostics.Process.Start( "http://seltador.example/software/soundbrowser/howtouse.html" );
		}

		private void Command_HelpAbout( object sender, ExecutedRoutedEventArgs e )
		{
			//バージョン情報を表示             
			AboutWindow aboutWindow = new AboutWindow();
			aboutWindow.Owner = this;
			// The About window is modal and owned by this window.
			aboutWindow.ShowDialog();
		}

		private void BassEngine_PlayStart( object sender, EventArgs e )
		{
			// 再生中ファイルの情報を得る
			AudioInfo.InfoData info = AudioInfo.GetAudioInfo( BassEngine.Filename );

			// If no audio info can be read, the seek bar is locked, the update timer stops and the
			// rest of the display is left unchanged.
			if( info == null ) {
				this.seekBar.Editable = false;
				this._soundTimer.Stop();
				return;
			}

			bool isTitleVisible = true;
			string format = string.Empty;
			// Lowercased so that extensions such as .WAV and .Mp3 match the comparisons below.
			string fileExtension = System.IO.Path.GetExtension( BassEngine.Filename ).ToLower();
			string channelCountString = "Mono";
			if( info.ChannelCount == 2 ) {
				channelCountString = "Stereo";
			}

			// WAV, AIFF and CD audio show the file name instead of a tag title and hide the album.
			// Other extensions use the tag title and fall back to the file name when it is blank;
			// an unlisted extension gets an empty format line.
			if( fileExtension == ".wav" ) {
				format = "WAVE  " + channelCountString + "  " + info.Bit + "Bit  " + info.Rate + "Hz  ";
				isTitleVisible = false;
			} else if( fileExtension == ".aif" || fileExtension == ".aiff" ) {
				format = "AIFF  " + channelCountString + "  " + info.Bit + "Bit  " + info.Rate + "Hz  ";
				isTitleVisible = false;
			} else if( fileExtension == ".mp3" ) {
				// MP3, Ogg and WMA report bitrate; WAV, AIFF, M4A and CD audio report bit depth.
				format = "MP3  " + channelCountString + "  " + info.Bitrate + "bps  " + info.Rate + "Hz  ";
			} else if( fileExtension == ".ogg" ) {
				format = "Ogg Vorbis  " + channelCountString + "  " + info.Bitrate + "bps " + info.Rate + "Hz  ";
			} else if( fileExtension == ".wma" ) {
				format = "Windows Media Audio  " + channelCountString + "  " + info.Bitrate + "bps  " + info.Rate + "Hz  ";
			} else if( fileExtension == ".m4a" ) {
				format = "MPEG4 Audio  " + channelCountString + "  " + info.Bit + "Bit  " + info.Rate + "Hz  ";
			} else if( fileExtension == ".cda" ) {
				format = "CD Audio  " + channelCountString + "  " + info.Bit + "Bit  " + info.Rate + "Hz  ";
				isTitleVisible = false;
			}
			if( isTitleVisible == true ) {
				this.titleText.Text = info.TagTitle;
			}
			if( isTitleVisible == false || this.titleText.Text.Trim() == string.Empty ) {
				this.titleText.Text = System.IO.Path.GetFileName( BassEngine.Filename );
			}
			this.artistText.Text = info.TagArtist;
			// TagAlbum is trimmed without a null check, so the audio info is expected to hold an
			// empty string rather than null.
			if( info.TagAlbum.Trim() != string.Empty && isTitleVisible != false ) {
				this.albumText.Visibility = System.Windows.Visibility.Visible;
				this.albumText.Text = " / " + info.TagAlbum;
			} else {
				this.albumText.Visibility = System.Windows.Visibility.Hidden;
			}
			this.formatText.Text = format;
			this.seekBar.Reset();
			// The seek bar's range is the file's duration, which the timer ticks and the seek
			// handler work in.
			this.seekBar.MaxValue = BassEngine.Duration;
			this.seekBar.BarColor = Colors.BlueViolet;
			this.seekBar.Editable = true;
			this.timeLabel.Text = Utility.GetTimeString( 0, false ) + " / " + Utility.GetTimeString( BassEngine.Duration, false );

			// 再生タイマーの間隔を調整
			if( this.seekBar.MaxValue < 5 ) {
				// The tick interval shrinks for short files: under 5 gives 10 ms, under 30 gives
				// 25 ms, under 60 gives 50 ms, and anything longer 100 ms. A duration of 45
				// therefore ticks every 50 ms.
				this._soundTimer.Interval = TimeSpan.FromMilliseconds( 10 );
			} else if( this.seekBar.MaxValue < 30 ) {
				this._soundTimer.Interval = TimeSpan.FromMilliseconds( 25 );
			} else if( this.seekBar.MaxValue < 60 ) {
				this._soundTimer.Interval = TimeSpan.FromMilliseconds( 50 );
			} else {
				this._soundTimer.Interval = TimeSpan.FromMilliseconds( 100 );
			}

			this._soundTimer.Start();
			// The spectrum timer starts here, but it stops itself only after playback ends and the
			// display is silent.
			this._fftTimer.Start();
		}

		private void BassEngine_PlayPause( object sender, EventArgs e )
		{
			// Pause stops only the update timer. The spectrum timer then sees it disabled, draws
			// zeros and stops once the display is silent.
			this._soundTimer.Stop();
		}

		private void BassEngine_PlayResume( object sender, EventArgs e )
		{
			this._soundTimer.Start();
			// Resume restarts both timers, since the spectrum timer may have stopped itself during
			// the pause.
			this._fftTimer.Start();
		}

		private void BassEngine_PlayStop( object sender, EventArgs e )
		{
			// Stop locks the bar and greys it out but leaves its position unchanged.
			this.seekBar.Editable = false;
			this._soundTimer.Stop();
			this.seekBar.BarColor = Colors.WhiteSmoke;
		}

		private void BassEngine_PlayEnd( object sender, EventArgs e )
		{
			// When called off the UI thread, the handler runs itself again through the application
			// dispatcher and returns, so the controls are touched only on the UI thread.
			Dispatcher dispatcher = Application.Current.Dispatcher;
			if( dispatcher.CheckAccess() == false ) {
				dispatcher.Invoke( new PlayEndDelegate( this.BassEngine_PlayEnd ), sender, e );
				return;
			}

			// During playlist playback the end of a file moves on to the next entry; otherwise the
			// bar is shown full and locked.
			if( this.playlistTabControl.IsPlaying ) {
				this.Command_SoundNext( this, null );
			} else {
				this.seekBar.BarColor = Colors.WhiteSmoke;
				this.seekBar.Value = this.seekBar.MaxValue;
				this.timeLabel.Text = Utility.GetTimeString( this.seekBar.MaxValue, false ) + " / " + Utility.GetTimeString( this.seekBar.MaxValue, false );
				this.seekBar.Editable = false;
				this._soundTimer.Stop();
			}
		}

		private void _soundTimer_Tick( object sender, EventArgs e )
		{
			// A CurrentTime of -1 is skipped, leaving the bar and label at their last values.
			double currentTime = BassEngine.CurrentTime;
			if( currentTime != -1 ) {
				this.seekBar.Value = currentTime;
				this.timeLabel.Text = Utility.GetTimeString( this.seekBar.Value, false ) + " / " + Utility.GetTimeString( BassEngine.Duration, false ); ;
			}
		}

		private void _fftTimer_Tick( object sender, EventArgs e )
		{
			// While the update timer runs, real spectrum data of the display's length is read;
			// otherwise an all-zero array of that length is drawn.
			if( this._soundTimer.IsEnabled ) {	// 再生中
				this.fft.FFTData = BassEngine.GetSpectrumData( this.fft.FFTData.Length );
			} else {
				this.fft.FFTData = Enumerable.Repeat<float>( 0, this.fft.FFTData.Length ).ToArray<float>();
			}
			this.fft.DrawFFT();

			// The timer stops only when playback is not updating and the display reports silence,
			// so the spectrum keeps drawing until it has settled.
			if( this._soundTimer.IsEnabled == false && this.fft.IsSilent ) {
				//再生停止中で、画面に何も表示しないとき
				this._fftTimer.Stop();
			}
		}

		private void volumeBar_ValueChanged( object sender, double value, ref bool allowChanged )
		{
			// Sets the engine gain from the bar, echoes the value back and accepts the change.
			BassEngine.MasterGain = (float)value;
			this.volumeBar.Value = value;
			allowChanged = true;
		}

		private void seekBar_ValueChanged( object sender, double value, ref bool allowChanged )
		{
			// Seeks only when the engine reports a seekable file; otherwise allowChanged keeps the
			// value the caller passed in.
			if( BassEngine.IsSeekable ) {
				BassEngine.CurrentTime = value;
				allowChanged = true;
			}
		}

		private void tabControl_FileDoubleClicked( object sender, string filename )
		{
			// A double-click plays through Command_SoundPlay, which again picks the source panel
			// by focus.
			this.Command_SoundPlay( sender, null );
		}

		private void playlistTabControl_FileDoubleClicked( object sender, System.Windows.Controls.ListViewItem item, MouseButtonEventArgs e )
		{
			this.Command_SoundPlay( sender, null );
		}

		/// <summary>
		/// Updates the status bar from a list's selection. Favorites entries whose LinkType is not
		/// File are shown as no selection. One file shows its size, type and date; one folder
		/// leaves out the size. A multiple selection shows the count out of all items, plus the
		/// total size when it holds no folder.
		/// </summary>
		private void CustomListView_SelectStatusChanged( object sender, System.Collections.IList items )
		{
			if( items == null || items.Count == 0 || ( sender == this.linkListView && this.linkListView.SelectedModel.LinkType != LinkListView.LinkFileDataModel.LinkTypes.File ) ) {
				this.statusNameText.Text = " ";
				this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
				this.statusTypeText.Visibility = System.Windows.Visibility.Collapsed;
				this.statusDateText.Visibility = System.Windows.Visibility.Collapsed;
				this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
				this.statusTypeLabel.Visibility = System.Windows.Visibility.Collapsed;
				this.statusDateLabel.Visibility = System.Windows.Visibility.Collapsed;
			} else if( items.Count == 1 ) {
				FileDataModel model = items[0] as FileDataModel;
				if( model != null ) {
					if( model.IsDirectory ) {
						this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
						this.statusTypeText.Visibility = System.Windows.Visibility.Visible;
						this.statusDateText.Visibility = System.Windows.Visibility.Visible;
						this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
						this.statusTypeLabel.Visibility = System.Windows.Visibility.Visible;
						this.statusDateLabel.Visibility = System.Windows.Visibility.Visible;
						this.statusNameText.Text = model.DisplayName;
						this.statusTypeText.Text = model.TypeName;
						this.statusDateText.Text = model.FileDate.ToString( "yyyy/MM/dd HH:mm" );
					} else {
						this.statusSizeText.Visibility = System.Windows.Visibility.Visible;
						this.statusTypeText.Visibility = System.Windows.Visibility.Visible;
						this.statusDateText.Visibility = System.Windows.Visibility.Visible;
						this.statusSizeLabel.Visibility = System.Windows.Visibility.Visible;
						this.statusTypeLabel.Visibility = System.Windows.Visibility.Visible;
						this.statusDateLabel.Visibility = System.Windows.Visibility.Visible;
						this.statusNameText.Text = model.DisplayName;
						this.statusSizeText.Text = Utility.GetSizeString( model.FileSize, false );
						this.statusTypeText.Text = model.TypeName;
						this.statusDateText.Text = model.FileDate.ToString( "yyyy/MM/dd HH:mm" );
						this.statusSizeLabel.Text = "Size:";

						// With auto play on, selecting a single file starts playback unless it is
						// already the engine's file. The name comparison ignores case.
						if( this.mnSoundAutoPlay.IsChecked ) {
							if( string.Compare( BassEngine.Filename, model.Filename, true ) != 0 ) {
								this.Command_SoundPlay(null, null);
							}
						}
					}
				} else {
					this.statusNameText.Text = " ";
					this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateLabel.Visibility = System.Windows.Visibility.Collapsed;
				}
			} else {
				bool hasDirectory = false;
				long size = 0;
				// The loop stops at the first folder, since any folder hides the total. Files of
				// 10 and 20 bytes plus a folder show only the count; without the folder they show
				// a total of 30 bytes. Items that are not FileDataModel are skipped.
				for( int i = 0; i < items.Count; i++ ) {
					FileDataModel model = items[i] as FileDataModel;
					if( model != null ) {
						if( model.IsDirectory ) {
							hasDirectory = true;
							break;
						} else {
							size += model.FileSize;
						}
					}
				}

				if( hasDirectory ) {
					this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateLabel.Visibility = System.Windows.Visibility.Collapsed;
					// The denominator is the sender's item count, so the sender must be a ListView
					// here, or the as cast gives null.
					this.statusNameText.Text = items.Count.ToString() + " / " + ( sender as ListView ).Items.Count.ToString() + " Items selected.";
				} else {
					this.statusSizeText.Visibility = System.Windows.Visibility.Visible;
					this.statusTypeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusSizeLabel.Visibility = System.Windows.Visibility.Visible;
					this.statusTypeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusDateLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusNameText.Text = items.Count.ToString() + " / " + ( sender as ListView ).Items.Count.ToString() + " Items selected.";
					this.statusSizeText.Text = Utility.GetSizeString( size, false );
					this.statusSizeLabel.Text = "Total Size:";
				}
			}
		}

		private void ExplorerTreeView_PathSelected( object sender, string path )
		{
			// Choosing a folder in the drive tree makes it the browser's root.
			this.browserTabControl.SetRoot( path );
		}

		private void Window_PreviewKeyDown( object sender, KeyEventArgs e )
		{
			// The single-key shortcuts act only with no modifier held and while the library search
			// box lacks focus, so typing there is not taken over. Each handled key sets Handled,
			// so the focused control does not receive it as well.
			if( Keyboard.Modifiers != ModifierKeys.None || this.browserTabControl.SearchBoxIsFocused ) {
				// 修飾キー使用時はリターン
				// 検索ボックスにフォーカスがあるときもリターン
				return;
			}

			switch( e.Key ) {
				case Key.A:
					this.Command_EditSelectSoundFiles( null, null );
					e.Handled = true;
					break;
				case Key.C:
					this.Command_EditFilerCompare( null, null );
					e.Handled = true;
					break;
				// F opens the focused panel's context menu, and the key is consumed even when
				// neither panel has focus.
				case Key.F:
					if( this.browserTabControl.HasFocus ) {
						this.browserTabControl.ShowContextMenu();
					} else if( this.playlistTabControl.HasFocus ) {
						this.playlistTabControl.ShowContextMenu();
					}
					e.Handled = true;
					break;
				case Key.M:
					this.Command_ViewMask( null, null );
					e.Handled = true;
					break;
				case Key.R:
					this.Command_EditInvertSelection( null, null );
					e.Handled = true;
					break;
				case Key.T:
					this.Command_EditFilerSync( null, null );
					e.Handled = true;
					break;
				// Space and 5 on either the number row or the numpad all play, following the
				// numpad layout used by the other transport keys.
				case Key.Space:
				case Key.D5:
				case Key.NumPad5:
					this.Command_SoundPlay( null, null );
					e.Handled = true;
					break;
				case Key.Decimal:
				case Key.OemPeriod:
					this.Command_SoundPause( null, null );
					e.Handled = true;
					break;
				case Key.D0:
				case Key.NumPad0:
					this.Command_SoundStop( null, null );
					e.Handled = true;
					break;
				case Key.D1:
				case Key.NumPad1:
					this.Command_SoundRewind( null, null );
					e.Handled = true;
					break;
				case Key.D3:
				case Key.NumPad3:
					this.Command_SoundForward( null, null );
					e.Handled = true;
					break;
				case Key.D4:
				case Key.NumPad4:
					this.Command_SoundPrevious( null, null );
					e.Handled = true;
					break;
				case Key.D6:
				case Key.NumPad6:
					this.Command_SoundNext( null, null );
					e.Handled = true;
					break;
				case Key.D7:
				case Key.NumPad7:
					this.Command_SoundRewind2( null, null );
					e.Handled = true;
					break;
				case Key.D9:
				case Key.NumPad9:
					this.Command_SoundForward2( null, null );
					e.Handled = true;
					break;
				case Key.Add:
				case Key.OemPlus:
					this.Command_SoundVolumeUp( null, null );
					e.Handled = true;
					break;
				case Key.Subtract:
				case Key.OemMinus:
					this.Command_SoundVolumeDown( null, null );
					e.Handled = true;
					break;
				// 8 and * both play the playlist from its first play model.
				case Key.D8:
				case Key.NumPad8:
				case Key.Multiply:
					this.Command_SoundPlayPlaylist( null, null );
					e.Handled = true;
					break;
			}
		}

		private void transportButton_Click( object sender, RoutedEventArgs e )
		{
			// The transport buttons share this handler and are told apart by sender.
			if( sender == this.playButton ) {
				this.Command_SoundPlay( null, null );
			} else if( sender == this.pauseButton ) {
				this.Command_SoundPause( null, null );
			} else if( sender == this.stopButton ) {
				this.Command_SoundStop( null, null );
			} else if( sender == this.nextButton ) {
				this.Command_SoundNext( null, null );
			} else if( sender == this.previousButton ) {
				this.Command_SoundPrevious( null, null );
			}
		}

		#region "レイアウトの保存と読み込み"

		/// <summary>
		/// Restores the docking layout only if the file exists; otherwise the layout from XAML
		/// stays. It is called when the dock manager has loaded.
		/// </summary>
		private void LoadLayout()
		{
			string layoutFilename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "config.layout.xml" );
			if( System.IO.File.Exists( layoutFilename ) ) {
				this.dockManager.RestoreLayout( layoutFilename );
			}
		}

		private void SaveLayout()
		{
			string layoutFilename = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[0] ), "config.layout.xml" );
			// Overwrites the previous layout file on every close.
			this.dockManager.SaveLayout( layoutFilename );
		}
		#endregion

		private void linkShowButton_Click( object sender, RoutedEventArgs e )
		{
		}

		private void driveRefreshButton_Click( object sender, RoutedEventArgs e )
		{
			// Reloads the drive list in the drive tree.
			this.explorerTreeView.GetDrives();
		}

		private void linkListView_FileClicked( object sender, string filename )
		{
			// Folders open in the browser, and anything else goes to Utility.FileOpen.
			if( System.IO.Directory.Exists( filename ) ) {
				this.browserTabControl.Browse( filename );
			} else {
				Utility.FileOpen( filename );
			}
		}

		private void linkListView_MouseRightButtonUpWithSelection( object sender, System.Windows.Input.MouseButtonEventArgs e )
		{
			// The menu is opened by hand, so PlacementTarget ties its position to the favorites
			// list.
			this.linkMenu.PlacementTarget = this.linkListView;
			this.linkMenu.IsOpen = true;
		}

		private void MenuItem_SubmenuOpened( object sender, RoutedEventArgs e )
		{
			// Sets the panel check marks from the real docking state each time the menu opens,
			// since panels can also be hidden through their own popup menus.
			this.mnViewBrowser.IsChecked = ( this.browserContent.State != DockableContentState.Hidden );
			this.mnViewPlaylist.IsChecked = ( this.playlistContent.State != DockableContentState.Hidden );
			this.mnViewFavorite.IsChecked = ( this.favoriteContent.State != DockableContentState.Hidden );
			this.mnViewDrives.IsChecked = ( this.drivesContent.State != DockableContentState.Hidden );
		}

		private void popDrivesFloat_Click( object sender, RoutedEventArgs e )
		{
			this.drivesContent.ShowAsFloatingWindow( false );
			// After ShowAsFloatingWindow the panel's parent should be a FloatingDockablePane; when
			// it is, its window top is moved to the mouse's vertical position in the main window.
			FloatingDockablePane parent = this.drivesContent.Parent as FloatingDockablePane;
			if( parent != null ) {
				parent.FloatingWindow.Top = Mouse.GetPosition( Application.Current.MainWindow ).Y;
			}
		}

		private void popDrivesHide_Click( object sender, RoutedEventArgs e )
		{
			// Hiding only changes the docking state; the View menu check follows the next time the
			// menu opens.
			this.drivesContent.Hide();
		}

		private void popFavoriteFloat_Click( object sender, RoutedEventArgs e )
		{
			this.favoriteContent.ShowAsFloatingWindow( false );
			FloatingDockablePane parent = this.favoriteContent.Parent as FloatingDockablePane;
			if( parent != null ) {
				parent.FloatingWindow.Top = Mouse.GetPosition( Application.Current.MainWindow ).Y;
			}
		}

		private void popFavoriteHide_Click( object sender, RoutedEventArgs e )
		{
			this.favoriteContent.Hide();
		}

		private void mnEditLibrary_SubmenuOpened( object sender, RoutedEventArgs e )
		{
			// Rebuilds the group submenu each time it opens, so it lists the current groups: one
			// item per group, then Set New Group and Clear All Group.
			this.mnEditLibraryGroups.Items.Clear();
			foreach( LibraryGroupModel model in LibraryViewModel.Groups ) {
				MenuItem menu = new MenuItem();
				menu.Header = model.GroupName;
				menu.Click += new RoutedEventHandler(setGroupMenuItem_Click);
				this.mnEditLibraryGroups.Items.Add( menu );
			}
			this.mnEditLibraryGroups.Items.Add( new Separator() );
			{
				MenuItem menu = new MenuItem();
				menu.Header = "Set New Group...";
				menu.Click += new RoutedEventHandler( setNewGroupMenuItem_Click );
				this.mnEditLibraryGroups.Items.Add( menu );
			}
			this.mnEditLibraryGroups.Items.Add( new Separator() );
			{
				MenuItem menu = new MenuItem();
				menu.Header = "Clear All Group";
				menu.Click += new RoutedEventHandler( clearGroupMenuItem_Click );
				this.mnEditLibraryGroups.Items.Add( menu );
			}
		}

		private void LibraryMenu_Opened( object sender, RoutedEventArgs e )
		{
			// Relies on the group item added first in SetCommand. The as cast skips the refill if
			// the first item is not a MenuItem.
			MenuItem groupMenu = this.browserTabControl.LibraryMenu.Items[0] as MenuItem;
			if( groupMenu != null ) {
				groupMenu.Items.Clear();
				foreach( LibraryGroupModel model in LibraryViewModel.Groups ) {
					MenuItem menu = new MenuItem();
					menu.Header = model.GroupName;
					menu.Click += new RoutedEventHandler( setGroupMenuItem_Click );
					groupMenu.Items.Add( menu );
				}
				groupMenu.Items.Add( new Separator() );
				{
					MenuItem menu = new MenuItem();
					menu.Header = "Set New Group...";
					menu.Click += new RoutedEventHandler( setNewGroupMenuItem_Click );
					groupMenu.Items.Add( menu );
				}
				groupMenu.Items.Add( new Separator() );
				{
					MenuItem menu = new MenuItem();
					menu.Header = "Clear All Group";
					menu.Click += new RoutedEventHandler( clearGroupMenuItem_Click );
					groupMenu.Items.Add( menu );
				}
			}
		}

		private void setGroupMenuItem_Click( object sender, RoutedEventArgs e )
		{
			// The header string is used as the group name, so groups with equal names reach the
			// browser as the same string.
			this.browserTabControl.SetLibraryGroup( ( ( MenuItem )sender ).Header.ToString() );
		}

		private void setNewGroupMenuItem_Click( object sender, RoutedEventArgs e )
		{
			this.browserTabControl.SetLibraryNewGroup();
		}

		private void clearGroupMenuItem_Click( object sender, RoutedEventArgs e )
		{
			// An empty name is what Clear All Group passes in place of a group.
			this.browserTabControl.SetLibraryGroup( string.Empty );
		}

		private void explorerTreeView_ItemMouseRightButtonUp( WpfLibrary.Models.DirectoryDataModel model )
		{
			this._driveMenu.PlacementTarget = this.explorerTreeView;
			// The drive menu opens for any item that is right-clicked; the model passed in is not
			// used.
			this._driveMenu.IsOpen = true;
		}

		private void linkListView_PlaylistClicked( PlayListView playlist )
		{
			// A playlist chosen from the favorites list opens in the playlist tabs.
			this.playlistTabControl.OpenPlaylist( playlist );
		}

		private void explorerTreeView_SelectedItemChanged( object sender, RoutedPropertyChangedEventArgs<object> e )
		{
			// A selected drive-tree folder shows its type and last-write time; any other selection
			// blanks the status bar.
			if( this.explorerTreeView.SelectedItem != null ) {
				DirectoryDataModel model = this.explorerTreeView.SelectedItem as DirectoryDataModel;
				if( model != null ) {
					this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeText.Visibility = System.Windows.Visibility.Visible;
					this.statusDateText.Visibility = System.Windows.Visibility.Visible;
					this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
					this.statusTypeLabel.Visibility = System.Windows.Visibility.Visible;
					this.statusDateLabel.Visibility = System.Windows.Visibility.Visible;
					this.statusNameText.Text = model.DisplayName;
					this.statusTypeText.Text = WpfLibrary.Components.Shell.GetTypeName( model.DirectoryName );
					DirectoryInfo directory = new DirectoryInfo( model.DirectoryName );
					this.statusDateText.Text = directory.LastWriteTime.ToString( "yyyy/MM/dd HH:mm" );
					return;
				}
			}
			this.statusNameText.Text = " ";
			this.statusSizeText.Visibility = System.Windows.Visibility.Collapsed;
			this.statusTypeText.Visibility = System.Windows.Visibility.Collapsed;
			this.statusDateText.Visibility = System.Windows.Visibility.Collapsed;
			this.statusSizeLabel.Visibility = System.Windows.Visibility.Collapsed;
			this.statusTypeLabel.Visibility = System.Windows.Visibility.Collapsed;
			this.statusDateLabel.Visibility = System.Windows.Visibility.Collapsed;
		}

		private void playlistTabControl_AddFavorite( PlayListView playlist )
		{
			// Adding a playlist to favorites puts it into the favorites list.
			this.linkListView.AddPlaylist( playlist );
		}

		private void DockPanel_ContextMenuOpening( object sender, ContextMenuEventArgs e )
		{
			DependencyObject floatingWindow = Utility.GetParentDependencyObject( sender as DockPanel, typeof( FloatingWindow ) );
			// Inside a floating window the dock panel's context menu is closed and the event
			// handled, so that menu appears only while the panel is docked.
			if( floatingWindow != null ) {
				( sender as DockPanel ).ContextMenu.IsOpen = false;
				e.Handled = true;
			}
		}

	}
}
