/*
 * Handles the main form's menu, tab, status-message and tray-icon events, and declares the nested
 * classes that hold database, hotkey and preference settings. Many handlers look at the first
 * child control of the selected browser tab and compare its full type name as a string to choose
 * between a Filer and a MultiColumn. The sort items in the main menu and in the filer header popup
 * share one click handler. Both menus clear and recheck their sort marks from the active list's
 * SortType each time they open. The tab-close handlers choose which neighbouring tab to select,
 * and the tray popup's playlist submenu is rebuilt every time it opens. The shared prefData object
 * is written by the resize, location and menu handlers.
 */
namespace SoundBrowser {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  
  using UtilityLibrary;

  public partial class MainForm : System.Windows.Forms.Form {
    /// <summary>
    /// Does nothing unless BE.Filename exists on disk; otherwise it asks whichever browser is on
    /// the selected tab to show that file in its list.
    /// </summary>
    private void mnOpenByPlay_Click(object sender, System.EventArgs e) {
      //  プレイ中ファイルを開く
      if (File.Exists(BE.Filename) == false) {
        return ;
      }
      
      // The type is matched by its full name string, so a control of any other type, or one
      // renamed in UtilityLibrary, silently falls through and nothing happens.
      if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn") {
        MultiColumn mcol = (MultiColumn)browserTabControl.SelectedTab.Controls[0];
        mcol.OpenByList(BE.Filename);
      } else if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
        Filer fil = (Filer)browserTabControl.SelectedTab.Controls[0];
        fil.OpenByList(BE.Filename);
      }
    }
    
    /// <summary>
    /// Adds the files selected in the list returned by GetFLV to the playlist on the selected
    /// playlist tab; nothing is added when there is no list or the selection is empty.
    /// </summary>
    private void mnAddSub_Click(object sender, System.EventArgs e) {
      FileListView fileView = GetFLV();
      if ((fileView != null) && (fileView.SelectedCount != 0)) {
        PlayListView plView = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
        if (plView != null) {
          plView.AddFiles(fileView.SelectedFiles, true);
        }
      }
    }
    
    /// <summary>
    /// Toggles the continuous-play item and its duplicate together, using mnNoChainPlay as the
    /// source of truth, so both menus always show the same check state.
    /// </summary>
    private void mnNoChainPlay_Click(object sender, System.EventArgs e) {
      //  連続再生 ON / OFF
      if (mnNoChainPlay.Checked == true) {
        mnNoChainPlay.Checked = false;
        mnNoChainPlay2.Checked = false;
      } else {
        mnNoChainPlay.Checked = true;
        mnNoChainPlay2.Checked = true;
      }
    }
    
    /// <summary>
    /// One handler serves all eight sort items; the sender's identity picks the SortKey, so an item
    /// and its "2" twin sort the same way. It only acts when the selected tab is a Filer that has
    /// an ActiveList.
    /// </summary>
    private void mnSortName_Click(object sender, System.EventArgs e) {
      if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
        Filer fil = (Filer)browserTabControl.SelectedTab.Controls[0];
        if (fil.ActiveList != null) {
          if ((sender == mnSortName) || (sender == mnSortName2)) {
            fil.ActiveList.SetSortType(FileListComparer.SortKey.fileName);
          } else if ((sender == mnSortSize) || (sender == mnSortSize2)) {
            fil.ActiveList.SetSortType(FileListComparer.SortKey.fileSize);
          } else if (((sender == mnSortType) || (sender == mnSortType2))) {
            fil.ActiveList.SetSortType(FileListComparer.SortKey.fileType);
          } else if ((sender == mnSortDate) || ((sender == mnSortDate2))) {
            fil.ActiveList.SetSortType(FileListComparer.SortKey.fileDate);
          }
        }
      }
    }
    
    /// <summary>
    /// All four marks are cleared first, so none stays checked when the tab is not a Filer, the
    /// list is null, or SortType matches none of the four keys.
    /// </summary>
    private void mnViewFilerSet_DropDownOpening(object sender, System.EventArgs e) {
      mnSortName.Checked = false;
      mnSortSize.Checked = false;
      mnSortType.Checked = false;
      mnSortDate.Checked = false;
      
      if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
        Filer fil = (Filer)browserTabControl.SelectedTab.Controls[0];
        if (fil.ActiveList != null) {
          if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileName)) {
            mnSortName.Checked = true;
          } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileSize)) {
            mnSortSize.Checked = true;
          } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileType)) {
            mnSortType.Checked = true;
          } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileDate)) {
            mnSortDate.Checked = true;
          }
        }
      }
    }
    
    /// <summary>
    /// Mirrors the main-menu version for the popup items, but casts Controls[0] straight to Filer
    /// without the type-name check, so it assumes the selected browser tab holds a Filer.
    /// </summary>
    private void filerHeaderPop_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
      
      mnSortName2.Checked = false;
      mnSortSize2.Checked = false;
      mnSortType2.Checked = false;
      mnSortDate2.Checked = false;
      
      Filer fil = (Filer)browserTabControl.SelectedTab.Controls[0];
      if (fil.ActiveList != null) {
        if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileName)) {
          mnSortName2.Checked = true;
        } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileSize)) {
          mnSortSize2.Checked = true;
        } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileType)) {
          mnSortType2.Checked = true;
        } else if ((fil.ActiveList.SortType == FileListComparer.SortKey.fileDate)) {
          mnSortDate2.Checked = true;
        }
      }
    }
    
    /// <summary>メッセージ表示</summary>
    /// <param name="mesText">表示するメッセージ</param>
    /// <param name="mesColor">メッセージの色</param>
    /// <param name="viewTime">メッセージの表示時間</param>
    private void ShowCaution(string mesText, Color mesColor, int viewTime) {
      // The timer is stopped first so a tick left over from an earlier message cannot clear the
      // new text early.
      messageTimer.Enabled = false;
      
      messageLabel.ForeColor = mesColor;
      messageLabel.Text = " " + mesText;
      // viewTime is in milliseconds, as Timer.Interval expects; for example 3000 clears the text
      // after 3 seconds. A value of 0 or less leaves the message shown until the next call.
      if ((viewTime > 0)) {
        messageTimer.Interval = viewTime;
        messageTimer.Enabled = true;
      }
    }
    
    /// <summary>
    /// Disabling the timer here makes each message clear only once instead of on every interval.
    /// </summary>
    private void messageTimer_Tick(object sender, System.EventArgs e) {
      messageLabel.Text = "";
      messageTimer.Enabled = false;
    }
    
    /// <summary>
    /// Renames the selected node of whichever tree has focus. LabelEdit is switched on just before
    /// BeginEdit, because the tree must allow label editing before a node can enter edit mode.
    /// </summary>
    private void mnLinkRename_Click(object sender, System.EventArgs e) {
      if (this.ActiveControl == linkTree) {
        if (linkTree.SelectedNode != null) {
          linkTree.LabelEdit = true;
          linkTree.SelectedNode.BeginEdit();
        }
      } else if (this.ActiveControl == playlistTree) {
        if (playlistTree.SelectedNode != null) {
          playlistTree.LabelEdit = true;
          playlistTree.SelectedNode.BeginEdit();
        }
      }
    }

    private void flvPop_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
    }

    /// <summary>
    /// The height is stored only while the panel is not docked Fill, because a filled panel's
    /// height follows its container rather than a size the user chose.
    /// </summary>
    private void viewLinkPanel_Resize(object sender, System.EventArgs e) {
      if (viewLinkPanel.Dock != DockStyle.Fill)
        prefData.linkHeight = viewLinkPanel.Height;
    }
    
    /// <summary>
    /// Copies the selected playlist files into the active browser through its FileCopy; other tab
    /// contents are ignored.
    /// </summary>
    private void mnCopyFromPlaylist_Click(object sender, System.EventArgs e) {
      PlayListView plView = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
      
      if (plView == null) {
        return ;
      }
      
      if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
        Filer fil = (Filer)browserTabControl.SelectedTab.Controls[0];
        fil.FileCopy(plView.SelectedFiles);
      } else if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn") {
        MultiColumn mcol = (MultiColumn)browserTabControl.SelectedTab.Controls[0];
        mcol.FileCopy(plView.SelectedFiles);
      }
    }
    
    /// <summary>
    /// TargetIndex is -1 when no tab is targeted, and the TabCount check means the last browser tab
    /// is never closed.
    /// </summary>
    private void mnCloseBrowser_Click(object sender, System.EventArgs e) {
      int targetIndex = browserTabControl.TargetIndex;
      if ((browserTabControl.TabCount > 1) && (targetIndex != -1)) {
        // When the selected tab closes, the tab to its left is selected: closing index 2 selects
        // 1, while closing index 0 selects the tab that has moved into index 0.
        if (targetIndex == browserTabControl.SelectedIndex) {
          //  選択中タブが閉じられる
          browserTabControl.TabPages.RemoveAt(targetIndex);
          if (targetIndex == 0) {
            browserTabControl.SelectedIndex = 0;
          } else {
            browserTabControl.SelectedIndex = (targetIndex - 1);
          }
        } else {
          browserTabControl.TabPages.RemoveAt(targetIndex);
        }
      }
    }
    
    /// <summary>
    /// A right click on a tab and a right click on the empty browser panel open the same popup at
    /// the cursor.
    /// </summary>
    private void browserTabControl_TabMouseUp(object sender, TabMouseEventArgs e) {
      if (e.Button == MouseButtons.Right) {
        browserTabPop.Show(Cursor.Position);
      }
    }
    
    private void browserPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (e.Button == MouseButtons.Right) {
        browserTabPop.Show(Cursor.Position);
      }
    }
    
    /// <summary>
    /// Double-clicking the empty panel opens a new browser of the current kind: a Filer when
    /// _browserType is 1, otherwise a MultiColumn.
    /// </summary>
    private void browserPanel_DoubleClick(object sender, System.EventArgs e) {
      if (_browserType == 1) {
        mnNewFiler.PerformClick();
      } else {
        mnNewMultiColumn.PerformClick();
      }
    }
    
    /// <summary>
    /// TargetIndex is the playlist tab being acted on, or -1 when there is none, in which case
    /// nothing happens.
    /// </summary>
    private void mnClosePlaylist_Click(object sender, System.EventArgs e) {
      int targetIndex = playlistTabControl.TargetIndex;
      
      if (targetIndex != -1) {
        PlayListView plView = (PlayListView)playlistTabControl.TabPages[targetIndex].Controls[0];
        // Clearing _chainPLV stops it from pointing at a view that is about to be removed.
        if (plView == _chainPLV) {
          //  登録再生用プレイリストが閉じられる
          _chainPLV = null;
        }
        // While this is the only tab, the view stays in _plvList, because that tab is reset and
        // kept rather than removed.
        if (playlistTabControl.TabCount != 1) {
          _plvList.Remove(plView);
        }
        
        // The last playlist tab is never removed; it is renamed to the default title and emptied
        // instead, so at least one playlist always exists.
        if (playlistTabControl.TabCount == 1) {
          //  最後のタブが閉じられる
          playlistTabControl.TabPages[0].Text = "新規プレイリスト";
          if (plView != null) {
            plView.ClearAll(true);
          }
        } else {
          // Uses the same neighbour-selection rule as closing a browser tab: the tab to the left
          // is selected, or index 0 when the first tab closes.
          if ((targetIndex == playlistTabControl.SelectedIndex)) {
            //  選択中タブが閉じられる
            playlistTabControl.TabPages.RemoveAt(targetIndex);
            if (targetIndex == 0) {
              playlistTabControl.SelectedIndex = 0;
            } else {
              playlistTabControl.SelectedIndex = (targetIndex - 1);
            }
          } else {
            playlistTabControl.TabPages.RemoveAt(targetIndex);
          }
        }
      }
    }
    
    /// <summary>
    /// Matches the browser tabs: a right click on a playlist tab or on the empty panel opens the
    /// same popup.
    /// </summary>
    private void playlistTabControl_TabMouseUp(object sender, TabMouseEventArgs e) {
      //  プレイリストタブ上の右ボタンクリック
      if (e.Button == MouseButtons.Right) {
        playlistTabPop.Show(Cursor.Position);
      }
    }
    
    private void MainPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      //  プレイリストパネル上の右ボタンクリック
      if (e.Button == MouseButtons.Right) {
        playlistTabPop.Show(Cursor.Position);
      }
    }
    
    /// <summary>
    /// Double-clicking the empty playlist panel creates a new playlist through the menu item, so
    /// the same code runs as for a menu click.
    /// </summary>
    private void MainPanel_DoubleClick(object sender, System.EventArgs e) {
      mnNewPlaylist.PerformClick();
    }

    /// <summary>
    /// Flips the menu check and copies it into prefData at once, so the preference always matches
    /// the menu.
    /// </summary>
    private void mnCheckNewVersion_Click(object sender, System.EventArgs e) {
      mnCheckNewVersion.Checked = !mnCheckNewVersion.Checked;
      prefData.checkNewVersion = mnCheckNewVersion.Checked;
    }
    
    /// <summary>
    /// Only applies when the tray icon is enabled. Mode 2 keeps the form out of the taskbar and
    /// hides it when it is minimized, leaving only the tray icon. Mode 1 shows it in the taskbar
    /// only while it is not minimized, and any other mode always shows it there.
    /// </summary>
    private void MainForm_Resize(object sender, System.EventArgs e) {
      if (prefData.showTaskIcon) {
        switch (prefData.showTaskbarMode) {
          case 2: //  Always
            this.ShowInTaskbar = false;
            if (this.WindowState == FormWindowState.Minimized) {
              this.Hide();
            }
            break;               
          case 1: //  Minimized
            if (this.WindowState == FormWindowState.Minimized) {
              this.ShowInTaskbar = false;
            } else {
              this.ShowInTaskbar = true;
            }
            break;
          default:
            this.ShowInTaskbar = true;
            break;
        }
      }
    }

    /// <summary>
    /// A left click on the tray icon cycles the window. A hidden window is activated and shown, and
    /// a minimized one is restored. A visible window is minimized in mode 0 or hidden in the other
    /// taskbar modes.
    /// </summary>
    private void notifyIcon1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        //  L click: 非アクティブ→逆
        //  非表示→表示し、非アクティブ表示
        //  表示中＝Min→復帰しアクティブ表示
        //  表示中＝通常→最小化（or非表示）="通常"に戻り最小化
        if (this.Visible == false) {
          // The remembered maximized flag is passed along so the window comes back in the state it
          // was in.
          MyUtil.FormActivate(this.Handle, prefData.maxWindow);
          this.Visible = true;
          return ;
        }
        if (this.WindowState == FormWindowState.Minimized) {
          //  最小化から復帰
          MyUtil.FormActivate(this.Handle, prefData.maxWindow);
          this.Visible = true;
        } else {
          if (prefData.showTaskbarMode == 0) {
            this.WindowState = FormWindowState.Minimized;
          } else {
            
            this.Hide();
          }
        }
      }
    }

    /// <summary>
    /// The submenu is cleared and rebuilt on every opening, so it always lists the current playlist
    /// tabs and playlist-menu entries. Each new item gets its own Click handler.
    /// </summary>
    private void notifyPop_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
      //  プレイリストを作り直し
      mnNotifyPlayPlaylist.DropDownItems.Clear();
      
      for (int i = 0; (i <= (playlistTabControl.TabCount - 1)); i++) {
        ToolStripMenuItem mnPlList = new ToolStripMenuItem(playlistTabControl.TabPages[i].Text);
        mnPlList.Click += tsmi_Click;
        // The Tag holds the tab index that tsmi_Click later selects.
        mnPlList.Tag = i;
        
        mnNotifyPlayPlaylist.DropDownItems.Add(mnPlList);
      }
      
      // The separator and the mirrored entries are added only when mnPlaylistMenu has items; each
      // entry's Tag is its index in that menu, which tsmi2_Click uses.
      if (mnPlaylistMenu.DropDownItems.Count != 0) {
        ToolStripSeparator sep = new ToolStripSeparator();
        mnNotifyPlayPlaylist.DropDownItems.Add(sep);
        
        for (int i = 0; (i <= (mnPlaylistMenu.DropDownItems.Count - 1)); i++) {
          ToolStripMenuItem mnPlList = new ToolStripMenuItem(mnPlaylistMenu.DropDownItems[i].Text);
          mnPlList.Click += tsmi2_Click;
          mnPlList.Tag = i;
          
          mnNotifyPlayPlaylist.DropDownItems.Add(mnPlList);
        }
      }
      //  リピート再生/ランダム再生チェック状態
      mnNotifyLoop.Checked = mnAudioLoop.Checked;
      mnNotifyRandom.Checked = mnAudioRandom.Checked;
    }
    
    /// <summary>
    /// Clicks the matching item in mnPlaylistMenu first, so that item's own handler runs before
    /// mnPlayPLV_Click starts playback.
    /// </summary>
    private void tsmi2_Click(object sender, System.EventArgs e) {
      ToolStripMenuItem clickedMenu = (ToolStripMenuItem)sender;
      
      mnPlaylistMenu.DropDownItems[(int)clickedMenu.Tag].PerformClick();
      mnPlayPLV_Click(sender, e);
    }
    
    /// <summary>
    /// Selects the tab stored in the Tag before calling mnPlayPLV_Click, so playback starts on the
    /// playlist that was chosen.
    /// </summary>
    private void tsmi_Click(object sender, System.EventArgs e) {
      ToolStripMenuItem clickedMenu = (ToolStripMenuItem)sender;
      playlistTabControl.SelectedIndex = (int)clickedMenu.Tag;
      mnPlayPLV_Click(sender, e);
    }
    
    /// <summary>
    /// A minimized state changes nothing, so maxWindow keeps its last value and restoring from
    /// minimize or from the tray can bring back a maximized window.
    /// </summary>
    private void MainForm_LocationChanged(object sender, System.EventArgs e) {
      if (this.WindowState == FormWindowState.Maximized) {
        //  最大化
        prefData.maxWindow = true;
      } else if (this.WindowState == FormWindowState.Normal) {
        prefData.maxWindow = false;
      }
    }

    /// <remarks>DatabaseBrowser管理の個々のデータベースの情報</remarks>
    public class DatabaseInfo {
      
      /// <summary>データベース名</summary>
      public string DatabaseName;
      
      /// <summary>変更中のファイル情報</summary>
      public List<AudioInfo.AudioFileInfo> Datas;
      
      /// <summary>変更済みデータは存在？</summary>
      public bool HasData;
    }
    /// <summary>ホットキー情報格納用クラス</summary>
    public class HotKeyData {
      /// <summary>
      /// preferenceData gives each hotkey a different Id and sets KeyCode to -1, Mod to 0 and Text
      /// to an empty string by default.
      /// </summary>
      public int Id;
      public int Mod;
      public int KeyCode = -1;
      public string Text = "";
      
      public HotKeyData(int id, int mod, int keyCode, string text) {
        Id = id;
        Mod = mod;
        KeyCode = keyCode;
        Text = text;
      }
      
      /// <summary>ホットキー情報を丸ごとコピー</summary>
      /// <param name="data">コピー元HotKeyData</param>
      public void CopyData(HotKeyData data) {
        // Every field is copied, including Id, so the target also takes on the source's identity.
        Id = data.Id;
        Mod = data.Mod;
        KeyCode = data.KeyCode;
        Text = data.Text;
      }
    }
    /// <summary>環境設定用クラス</summary>
    public class preferenceData {
      /// <summary>
      /// Each hotkey has its own Id from 0x101 to 0x108 and starts with Mod 0, KeyCode -1 and empty
      /// text.
      /// </summary>
      public HotKeyData hotkeyView = new HotKeyData(0x101, 0, -1, "");
      public HotKeyData hotkeyPlay = new HotKeyData(0x102, 0, -1, "");
      public HotKeyData hotkeyStop = new HotKeyData(0x103, 0, -1, "");
      public HotKeyData hotkeyPause = new HotKeyData(0x104, 0, -1, "");
      public HotKeyData hotkeyNext = new HotKeyData(0x105, 0, -1, "");
      public HotKeyData hotkeyPrev = new HotKeyData(0x106, 0, -1, "");
      public HotKeyData hotkeyVolUp = new HotKeyData(0x107, 0, -1, "");
      public HotKeyData hotkeyVolDown = new HotKeyData(0x108, 0, -1, "");
      public bool flvUseItemColor;
      public bool flvUseStripeColor;
      public bool flvUseNetDriveColor;
      public bool plvUseItemColor;
      public bool plvUseStripeColor;
      public bool columnViewBit;
      public bool columnViewChannel;
      public bool columnViewComment;
      public bool columnViewDate;
      public bool columnViewRate;
      public bool columnViewSize;
      public bool columnViewPath;
      
      /// <summary>
      /// Default number of columns, 3, until set otherwise.
      /// </summary>
      public int multiColumnCount = 3;
      public Color flvItemColorHidden = Color.Silver;
      public Color flvItemColorFolder = Color.Green;
      public Color flvItemColorExe = Color.Red;
      public Color flvItemColorSpecial1 = Color.Blue;
      public Color flvItemColorSpecial2 = Color.Purple;
      public Color flvItemColorSpecial3 = Color.Orange;
      public Color flvItemColorNormal = Color.Black;
      /// <summary>
      /// The extension lists for the special colours start out empty.
      /// </summary>
      public string flvItemColorSpecial2Ext = "";
      public string flvItemColorSpecial3Ext = "";
      public Color flvBackgroundColor = Color.White;
      public Color flvBackgroundColorNetDrive = Color.FromArgb(255, 232, 232);
      public Color flvBackgroundColorStripe = Color.FromArgb(255, 255, 225);
      
      public Color plvItemColorPlaying = Color.Red;
      public Color plvItemColorNofile = Color.DarkGray;
      public Color plvItemColorNormal = Color.Black;
      public Color plvItemColorTitle = Color.Blue;
      public Color plvItemColorTag = Color.Teal;
      public Color plvBackgroundColor = Color.White;
      public Color plvBackgroundColorStripe = Color.FromArgb(234, 242, 252);
      /// <summary>
      /// Default column widths for the filer and the multi-column view; each one can be overwritten
      /// in the preferences.
      /// </summary>
      public int filerNameWidth = 120;
      public int filerSizeWidth = 80;
      public int filerTypeWidth = 80;
      public int filerDateWidth = 80;
      
      public int columnWidthName = 200;
      public int columnWidthAlbum = 120;
      public int columnWidthArtist = 120;
      public int columnWidthBit = 60;
      public int columnWidthChannel = 40;
      public int columnWidthComment = 150;
      public int columnWidthDate = 120;
      public int columnWidthRate = 60;
      public int columnWidthSize = 60;
      public int columnWidthTime = 60;
      public int columnWidthYear = 80;
      public int columnWidthPath = 120;
      public bool columnViewAlbum = true;
      public bool columnViewArtist = true;
      public bool columnViewTime = true;
      public bool columnViewYear = true;
      
      /// <summary>
      /// Fields without an initializer start at 0 or false. linkHeight is written by
      /// viewLinkPanel_Resize, maxWindow by MainForm_LocationChanged, and showTaskbarMode is read
      /// as 0, 1 or 2 by MainForm_Resize.
      /// </summary>
      public int linkHeight;
      public bool checkNewVersion;
      public bool showTaskIcon;
      public int showTaskbarMode;
      public bool maxWindow;
      public bool showBalloon;
      public bool useHotKey;
    }

    /// <summary>
    /// Delegate type for a method that takes a file name and returns a bool.
    /// </summary>
    private delegate bool PlayAudioFileDelegate(string FileName);
  }
}
