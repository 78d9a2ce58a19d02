/*
 * Handles the playback engine's end and stop events, and applies preference data to this form:
 * database file list, fonts, colours, themes, hotkeys and multi-column browser tabs. The
 * preference fields, the playlist view that is currently chaining playback and the play mode are
 * shared with the rest of the form. SetHotKey registers the IDs that WndProc later matches against
 * the WM_HOTKEY WParam, so the hotkeys only fire after SetHotKey has run. WndProc also turns the
 * close command into hide-to-tray when the tray icon is in use. New browser tabs from either
 * AddMultiColumn overload get the same event handlers and colours that SetColor later refreshes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
    public partial class MainForm : Form
    {
        #region 再生エンジン用処理
        /// <summary>
        /// Runs when the engine finishes a file. When a playlist view is driving playback, it
        /// either stops (no-chain mode) or asks that view for the next file. Without a playlist
        /// view, the loop modes play again and the other modes stop with the seek bar at its end.
        /// </summary>
        private void BE_PlayEnd(object sender)
        {
            // The engine raises PlayEnd on its sync thread; the controls are handled on the UI
            // thread, as PlayAudioFile does.
            if (this.InvokeRequired)
            {
                // Invoke waits until the call has finished on the UI thread, and the return keeps
                // the body from running a second time on the engine's thread.
                this.Invoke(new BassEngine.PlayEndHandler(BE_PlayEnd), sender);
                return;
            }
            // A non-null _chainPLV means the finished file was started from a playlist view.
            if (_chainPLV != null)
            {
                // With chaining turned off, only the timer stops and the playing mark is cleared;
                // the seek bar and the time label keep their last values.
                if (mnNoChainPlay.Checked)
                {
                    playTimer.Enabled = false;
                    _chainPLV.ResetImageIndex();
                }
                else if (!_chainPLV.GetNextPlayFile(_playMode))
                {
                    // GetNextPlayFile returned false, so the current mode has no next file; the
                    // bar is pinned to its maximum so the display shows the end.
                    playTimer.Enabled = false;
                    stripSeekBar.Bar.Value = stripSeekBar.Bar.MaxValue;
                    // The bar value is divided by 100 before ConvertTime, so a MaxValue of 12345
                    // is passed as 123.45, and the label reads that time twice, as in "x / x".
                    string endTime = MyUtil.ConvertTime(((double)stripSeekBar.Bar.MaxValue) / 100);
                    timeLabel.Text = endTime + " / " + endTime;
                }
            }
            else
            {
                // Both loop modes repeat here, because there is no playlist view to pick a
                // different file.
                if (_playMode == PlayListView.PlayMode.pmLoop |
                    _playMode == PlayListView.PlayMode.pmLoopRandom)
                {
                    // The return skips the timer stop and the tray text reset below, so the timer
                    // keeps running through the next pass.
                    BE.PlayFile("");
                    return;
                }
                playTimer.Enabled = false;
                stripSeekBar.Bar.Value = stripSeekBar.Bar.MaxValue;
                string endTime = MyUtil.ConvertTime(((double)stripSeekBar.Bar.MaxValue) / 100);
                timeLabel.Text = endTime + " / " + endTime;
            }
            // The tray tooltip returns to the plain title once playback has really ended; the loop
            // path never gets here.
            notifyIcon1.Text = "Sound Browser";
        }

        /// <summary>
        /// Handles an explicit stop: it stops the timer, clears the playlist's playing mark and
        /// resets the tray text, without moving the seek bar or changing the time label.
        /// </summary>
        private void BE_PlayStop(object sender)
        {
            playTimer.Enabled = false;
            if (_chainPLV != null)
            {
                _chainPLV.ResetImageIndex();
            }
            notifyIcon1.Text = "Sound Browser";
        }

        /// <summary>
        /// The bar works in hundredths of gain, so a click at 75 sets a gain of 0.75; setting
        /// EnableValueChange to true lets the bar take the clicked position.
        /// </summary>
        private void volumeBar_BarClick(object sender, int value, ref bool EnableValueChange)
        {
            BE.Gain = ((double)value) / 100;
            EnableValueChange = true;
        }
        #endregion

        #region 追加クラス
        /// <summary>
        /// Keeps _databaseList matching the *.xml files in the "database" folder next to the
        /// executable. Entries are keyed by the full path that GetFiles returns, compared as exact
        /// strings. If the folder is missing, the whole list is cleared.
        /// </summary>
        public void SearchDatabaseFile()
        {
            string dbDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "database");
            if (!Directory.Exists(dbDir))
            {
                _databaseList.Clear();
                return;
            }
            string[] fList = Directory.GetFiles(dbDir, "*.xml");
            // The removal pass walks backwards, so RemoveAt does not shift entries that are still
            // to be checked.
            bool b = false;
            //ファイルがないデータベースを削除
            for (int i = _databaseList.Count - 1; i >= 0; i--)
            {
                b = false;
                foreach (string f in fList)
                {
                    if (_databaseList[i].DatabaseName == f)
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    // The entry's data list is emptied before the entry is dropped from the list.
                    _databaseList[i].Datas.Clear();
                    _databaseList.RemoveAt(i);
                }
            }
            // Only files without an entry are added. Existing entries keep their loaded Datas, and
            // new ones start empty with HasData false.
            foreach (string f in fList)
            {
                b = false;
                for (int i = 0; i < _databaseList.Count; i++)
                {
                    if (_databaseList[i].DatabaseName == f)
                    {
                        b = true;
                        break;
                    }
                }

                if (!b)
                {
                    DatabaseInfo di = new DatabaseInfo();
                    di.DatabaseName = f;
                    di.Datas = new List<AudioInfo.AudioFileInfo>();
                    di.HasData = false;
                    _databaseList.Add(di);
                }
            }
        }
        /// <summary>
        /// Parses a decimal integer as an ARGB value and accepts any value except 0 (fully
        /// transparent black). "-16777216" (opaque black) returns true, while "0", "abc" or a
        /// number too large for int fail the check or throw inside the try, so they return false.
        /// </summary>
        public bool CheckColor(string colorText)
        {
            try
            {
                int c = int.Parse(colorText);
                if (Color.FromArgb(c) != Color.FromArgb(0, 0, 0, 0))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }
        /// <summary>
        /// Clamps the count to the range 3 to 10 (2 becomes 3, 15 becomes 10), stores it in the
        /// preferences and pushes it to every multi-column tab.
        /// </summary>
        public void SetMultiColumnCount(int count)
        {
            if (count < 3)
            {
                count = 3;
            }
            else if (count > 10)
            {
                count = 10;
            }
            prefData.multiColumnCount = count;

            foreach (TabPage tp in browserTabControl.TabPages)
            {
                // Each browser tab is expected to hold its view as its first control; the view
                // type is identified by its full type name.
                if (tp.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    var mc = (MultiColumn)tp.Controls[0];
                    mc.ColumnCount = prefData.multiColumnCount;
                }
            }
        }
        /// <summary>
        /// Applies one font to the form, its tool strips and menus, every browser tab view and the
        /// dialog forms. Each strip and menu is set one by one, because tool strips do not take
        /// their font from the parent form.
        /// </summary>
        public void SetFont(Font f)
        {
            Font = f;
            menuStrip1.Font = f;
            statusStrip1.Font = f;
            linkStrip.Font = f;
            linkPop.Font = f;
            playlistStrip.Font = f;
            flvPop.Font = f;
            filerPop.Font = f;
            filerHeaderPop.Font = f;
            playlistPop.Font = f;
            playlistHeaderPop.Font = f;
            changeListPop.Font = f;
            timeLabel.Font = f;
            // The label is sized to the widest expected time text, "99:99.9 / 99:99.9", measured
            // in the new font, and the strip is then laid out again for the new width.
            timeLabel.Width = MyUtil.GetVisibleWidth(this,"99:99.9 / 99:99.9");
            transportStrip_Resize(this, null);  // the seek bar makes room for it

            foreach (TabPage tp in browserTabControl.TabPages)
            {
                if (tp.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    var mc = (MultiColumn)tp.Controls[0];
                    mc.SetFont(f);
                }
                else if (tp.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    var fs = (Filer)tp.Controls[0];
                    fs.SetFont(f);
                }
            }
            tagLabel.Font = f;

            // The title uses the same family and size in bold.
            Font boldFont = new Font(f, FontStyle.Bold);
            titleLabel.Font = boldFont;

            // The format label is one unit smaller than the base size; a 9-point base gives 8.
            Font shortFont = new Font(f.FontFamily, f.Size - 1);
            formatLabel.Font = shortFont;

            // The dialogs get the same font, and the database form's menu strip is set separately,
            // like this form's own strips.
            _compareForm.Font = f;
            _convertForm.Font = f;
            _databaseForm.Font = f;
            _databaseForm.menuStrip1.Font = f;
            _grepForm.Font = f;
            _inputForm.Font = f;
            _preferenceForm.Font = f;
            _progressForm.Font = f;
            _renameForm.Font = f;
            _searchForm.Font = f;
        }
        /// <summary>
        /// Copies the file-list colour preferences to every Filer and MultiColumn browser tab, and
        /// the playlist colour preferences to every playlist tab. Both browser view types get the
        /// same set of values. Every playlist tab must hold a PlayListView as its first control, or
        /// the cast throws.
        /// </summary>
        public void SetColor()
        {
            foreach (TabPage tp in browserTabControl.TabPages)
            {
                if (tp.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    var fs = (Filer)tp.Controls[0];
                    fs.UseItemColor = prefData.flvUseItemColor;
                    fs.UseStripeColor = prefData.flvUseStripeColor;
                    fs.UseNetDriveColor = prefData.flvUseNetDriveColor;
                    fs.ItemColorHidden = prefData.flvItemColorHidden;
                    fs.ItemColorFolder = prefData.flvItemColorFolder;
                    fs.ItemColorExe = prefData.flvItemColorExe;
                    fs.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
                    fs.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
                    fs.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
                    fs.ItemColorNormal = prefData.flvItemColorNormal;
                    fs.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
                    fs.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
                    fs.BackgroundColor = prefData.flvBackgroundColor;
                    fs.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
                    fs.BackgroundColorStripe = prefData.flvBackgroundColorStripe;
                }
                else if (tp.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    var mc = (MultiColumn)tp.Controls[0];

                    mc.UseItemColor = prefData.flvUseItemColor;
                    mc.UseStripeColor = prefData.flvUseStripeColor;
                    mc.UseNetDriveColor = prefData.flvUseNetDriveColor;
                    mc.ItemColorHidden = prefData.flvItemColorHidden;
                    mc.ItemColorFolder = prefData.flvItemColorFolder;
                    mc.ItemColorExe = prefData.flvItemColorExe;
                    mc.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
                    mc.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
                    mc.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
                    mc.ItemColorNormal = prefData.flvItemColorNormal;
                    mc.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
                    mc.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
                    mc.BackgroundColor = prefData.flvBackgroundColor;
                    mc.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
                    mc.BackgroundColorStripe = prefData.flvBackgroundColorStripe;
                }
            }
            foreach (TabPage tp in playlistTabControl.TabPages)
            {
                PlayListView plv = (PlayListView)tp.Controls[0];

                plv.UseItemColor = prefData.plvUseItemColor;
                plv.UseStripeColor = prefData.plvUseStripeColor;
                plv.ItemColorPlaying = prefData.plvItemColorPlaying;
                plv.ItemColorNofile = prefData.plvItemColorNofile;
                plv.ItemColorNormal = prefData.plvItemColorNormal;
                plv.ItemColorTitle = prefData.plvItemColorTitle;
                plv.ItemColorTag = prefData.plvItemColorTag;
                plv.BackgroundColor = prefData.plvBackgroundColor;
                plv.BackgroundColorStripe = prefData.plvBackgroundColorStripe;
            }
        }
        /// <summary>
        /// Assigns tool strip renderers by theme number and records it in _themeNum. Theme 1 and
        /// the default case use the same renderer classes, but only the default case redraws the
        /// transport panel. Any number other than 1, 2 or 3 falls to the default case, so
        /// SetTheme(7) stores 0.
        /// </summary>
        public void SetTheme(int num)
        {
            switch (num)
            {
                case 1:
                    var c1R = new ToolStripProfessionalRenderer(new CustomRenderer());
                    ToolStripManager.Renderer = c1R;
                    menuStrip1.Renderer = c1R;
                    playlistPop.Renderer = c1R;
                    playlistHeaderPop.Renderer = c1R;
                    flvPop.Renderer = c1R;
                    filerPop.Renderer = c1R;
                    filerHeaderPop.Renderer = c1R;
                    changeListPop.Renderer = c1R;
                    linkPop.Renderer = c1R;

                    var c1R2 = new ToolStripProfessionalRenderer(new CustomRenderer2());
                    // Square corners are used for the transport, link and playlist strips.
                    c1R2.RoundedEdges = false;
                    transportStrip.Renderer = c1R2;
                    linkStrip.Renderer = c1R2;
                    playlistStrip.Renderer = c1R2;
                    _themeNum = 1;
                break;

                default:
                    var c0R = new ToolStripProfessionalRenderer(new CustomRenderer());
                    ToolStripManager.Renderer = c0R;
                    menuStrip1.Renderer = c0R;
                    playlistPop.Renderer = c0R;
                    playlistHeaderPop.Renderer = c0R;
                    flvPop.Renderer = c0R;
                    filerPop.Renderer = c0R;
                    filerHeaderPop.Renderer = c0R;
                    changeListPop.Renderer = c0R;
                    linkPop.Renderer = c0R;

                    var c0R2 = new ToolStripProfessionalRenderer(new CustomRenderer2());
                    c0R2.RoundedEdges = false;
                    transportStrip.Renderer = c0R2;
                    linkStrip.Renderer = c0R2;
                    playlistStrip.Renderer = c0R2;
                    _themeNum = 0;
                    // Themes 1 and 2 neither redraw nor clear the transport panel, so they keep
                    // whatever background it already has.
                    DrawTransportPanel();
                break;

                case 2:
                    var c2R = new ToolStripProfessionalRenderer(new CustomRendererSilver());
                    ToolStripManager.Renderer = c2R;
                    menuStrip1.Renderer = c2R;
                    playlistPop.Renderer = c2R;
                    playlistHeaderPop.Renderer = c2R;
                    flvPop.Renderer = c2R;
                    filerPop.Renderer = c2R;
                    filerHeaderPop.Renderer = c2R;
                    changeListPop.Renderer = c2R;
                    linkPop.Renderer = c2R; 

                    var c2R2 = new ToolStripProfessionalRenderer(new CustomRendererSilver());
                    c2R2.RoundedEdges = false;
                    transportStrip.Renderer = c2R2;
                    linkStrip.Renderer = c2R2;
                    playlistStrip.Renderer = c2R2;
                    _themeNum = 2;
                break;


                case 3:
                    var c3R = new ToolStripProfessionalRenderer(new CustomRendererClassic());
                    ToolStripManager.Renderer = c3R;
                    // Theme 3 sets the global renderer but switches each named strip to System
                    // render mode, so those strips are drawn by the system renderer instead.
                    // Assigning a Renderer in another theme sets the render mode back to Custom.
                    menuStrip1.RenderMode = ToolStripRenderMode.System;
                    playlistPop.RenderMode = ToolStripRenderMode.System;
                    playlistHeaderPop.RenderMode = ToolStripRenderMode.System;
                    flvPop.RenderMode = ToolStripRenderMode.System;
                    filerPop.RenderMode = ToolStripRenderMode.System;
                    filerHeaderPop.RenderMode = ToolStripRenderMode.System;
                    changeListPop.RenderMode = ToolStripRenderMode.System;
                    linkPop.RenderMode = ToolStripRenderMode.System;

                    transportStrip.RenderMode = ToolStripRenderMode.System;
                    linkStrip.RenderMode = ToolStripRenderMode.System;
                    playlistStrip.RenderMode = ToolStripRenderMode.System;
                    _themeNum = 3;

                    // The classic theme drops the transport panel's background image.
                    transportPanel.BackgroundImage = null;
                break;
            }
        }

        /// <summary>
        /// Frees all eight hotkey IDs first, so applying the preferences again does not leave old
        /// registrations behind. When hotkeys are enabled, it then registers each key that is
        /// assigned. Each failed registration shows its own message naming the key, and the
        /// remaining keys are still tried. With hotkeys disabled, every key ends up unregistered.
        /// </summary>
        public void SetHotKey()
        {
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyView.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyPlay.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyStop.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyPause.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyNext.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyPrev.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyVolUp.Id);
            ShellAPI.FreeHotKey(Handle, prefData.hotkeyVolDown.Id);

            if (prefData.useHotKey)
            {
                // A KeyCode of -1 means the key is not assigned; && skips the registration call
                // for it.
                if (prefData.hotkeyView.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyView.Id,
                    prefData.hotkeyView.Mod, prefData.hotkeyView.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyView) + "\"をホットキーに設定できませんでした");
                }

                if (prefData.hotkeyPlay.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyPlay.Id,
                    prefData.hotkeyPlay.Mod, prefData.hotkeyPlay.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyPlay) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyStop.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyStop.Id,
                    prefData.hotkeyStop.Mod, prefData.hotkeyStop.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyStop) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyPause.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyPause.Id,
                    prefData.hotkeyPause.Mod, prefData.hotkeyPause.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyPause) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyNext.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyNext.Id,
                    prefData.hotkeyNext.Mod, prefData.hotkeyNext.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyNext) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyPrev.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyPrev.Id,
                    prefData.hotkeyPrev.Mod, prefData.hotkeyPrev.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyPrev) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyVolUp.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyVolUp.Id,
                    prefData.hotkeyVolUp.Mod, prefData.hotkeyVolUp.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyVolUp) + "\"をホットキーに設定できませんでした");
                }
                if (prefData.hotkeyVolDown.KeyCode != -1 &&
                    !ShellAPI.SetHotKey(Handle, prefData.hotkeyVolDown.Id,
                    prefData.hotkeyVolDown.Mod, prefData.hotkeyVolDown.KeyCode))
                {
                    MessageBox.Show("\"" + GetHotkeyText(prefData.hotkeyVolDown) + "\"をホットキーに設定できませんでした");
                }
            }
        }


        /// <summary>
        /// Builds the display text for a hotkey, reading Mod as bits: 1 Alt, 2 Ctrl, 4 Shift. For
        /// example, Mod 6 with Text "P" gives "Ctrl + Shift + P". An unassigned key, or a Mod
        /// outside 0 to 7, gives an empty string.
        /// </summary>
        public string GetHotkeyText(HotKeyData data)
        {
            if (data.KeyCode == -1)
            {
                return "";
            }
            switch (data.Mod)
            {
                case 0:
                    return data.Text;
                case 1:
                    return "Alt + " + data.Text;
                case 2:
                    return "Ctrl + " + data.Text;
                case 3:
                    return "Ctrl + Alt + " + data.Text;
                case 4:
                    return "Shift + " + data.Text;
                case 5:
                    return "Shift + Alt + " + data.Text;
                case 6:
                    return "Ctrl + Shift + " + data.Text;
                case 7:
                    return "Ctrl + Shift + Alt + " + data.Text;
            }
            return "";
        }
        #endregion

        #region 設定保存

        /// <summary>
        /// Alt + F4を無効にし、最小化をタスクバーから格納にする場合の挙動を決めるメソッド
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // 0x0112 is WM_SYSCOMMAND and 0x0312 is WM_HOTKEY; any other message goes straight to
            // the base handler.
            switch (m.Msg)
            {
                //SC_CLOSEの場合
                case 0x0112:
                    // The low four bits of the WM_SYSCOMMAND WParam are used by the system, so
                    // they are masked before comparing with SC_CLOSE (0xF060).
                    if ((((int)m.WParam) & 0xFFF0) == 0xF060)
                    {
                        // When the tray icon is shown and the mode is not minimise-only, closing
                        // hides the form. The current maximised state is saved for the next
                        // restore, and a minimised window leaves the saved flag unchanged.
                        if (prefData.showTaskIcon && prefData.showTaskbarMode!=ShowTaskbarMode.minimumOnly)
                        {
                            if(WindowState == FormWindowState.Maximized)
                            {
                                prefData.maxWindow = true;
                            }
                            else if(WindowState == FormWindowState.Normal)
                            {
                                prefData.maxWindow = false;
                            }

                            Hide();
                            // Returning skips base.WndProc, so the default close never runs.
                            return;
                        }
                    }
                    break;
                case 0x0312:
                    // With hotkeys turned off, a WM_HOTKEY message is not handled here and falls
                    // through to the base handler.
                    if (!prefData.useHotKey)
                    {
                        break;
                    }
                    // The WM_HOTKEY WParam carries the ID that SetHotKey registered. The view key
                    // toggles the window: a hidden or minimised form is activated with the saved
                    // maximised state, and a shown form saves its state and is minimised or
                    // hidden, depending on the taskbar mode.
                    if ((int)m.WParam == prefData.hotkeyView.Id)
                    {
                        if (!Visible)
                        {
                            MyUtil.FormActivate(Handle, prefData.maxWindow);
                            Visible = true;
                        }
                        else
                        {
                            if (WindowState == FormWindowState.Minimized)
                            {
                                MyUtil.FormActivate(Handle, prefData.maxWindow);
                                Visible = true;
                            }
                            else
                            {
                                if (WindowState == FormWindowState.Maximized)
                                {
                                    prefData.maxWindow = true;
                                }
                                else if (WindowState == FormWindowState.Normal)
                                {
                                    prefData.maxWindow = false;
                                }
                                if (prefData.showTaskbarMode == ShowTaskbarMode.minimumOnly)
                                {
                                    WindowState = FormWindowState.Minimized;
                                }
                                else
                                {
                                    Hide();
                                }
                            }
                        }
                    }
                    else if ((int)m.WParam == prefData.hotkeyPlay.Id)
                    {
                        // The playback hotkeys click the matching menu items, so they run the same
                        // handlers as the menu.
                        mnPlayPLV.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyStop.Id)
                    {
                        mnStop.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyPause.Id)
                    {
                        mnPause.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyNext.Id)
                    {
                        mnNext.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyPrev.Id)
                    {
                        mnBack.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyVolUp.Id)
                    {
                        mnVolUp.PerformClick();
                    }
                    else if ((int)m.WParam == prefData.hotkeyVolDown.Id)
                    {
                        mnVolDown.PerformClick();
                    }
                    break;
            }

            // Every message that is not returned above reaches the base handler, including handled
            // hotkeys.
            base.WndProc(ref m);
        }


        #endregion

        #region FileListView用処理
        /// <summary>
        /// Appends a "Home" tab with image 96 and places a new view on it. The view uses the
        /// current column count, this form's event handlers, the menu's show-hidden and audio-only
        /// states and the file-list colours. The view is returned, and its tab is the last one.
        /// </summary>
        private MultiColumn AddMultiColumn()
        {
            browserTabControl.TabPages.Add("Home");
            browserTabControl.TabPages[browserTabControl.TabCount - 1].ImageIndex = 96;

            var mc = new MultiColumn();
            mc.ColumnCount = prefData.multiColumnCount;
            mc.AudioExt = _audioExt;
            mc.Parent = browserTabControl.TabPages[browserTabControl.TabCount - 1];
            mc.Dock = DockStyle.Fill;
            mc.SelectFileChanged += new MultiColumn.SelectFileChangedHandler(MultiColumn_SelectFileChanged);
            mc.ActiveRootChanged += new MultiColumn.ActiveRootChangedHandler(MultiColumn_ActiveRootChanged);
            mc.ItemDoubleClick += new MultiColumn.ItemDoubleClickHandler(MultiColumn_ItemDoubleClick);
            mc.MouseRightButtonDown += new MouseEventHandler(mc_MouseRightButtonDown);
            mc.ShowHidden = mnShowHidden.Checked;
            mc.ShowAudioOnly = mnShowAudioOnly.Checked;
            mc.UseItemColor = prefData.flvUseItemColor;
            mc.UseStripeColor = prefData.flvUseStripeColor;
            mc.UseNetDriveColor = prefData.flvUseNetDriveColor;
            mc.ItemColorHidden = prefData.flvItemColorHidden;
            mc.ItemColorFolder = prefData.flvItemColorFolder;
            mc.ItemColorExe = prefData.flvItemColorExe;
            mc.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
            mc.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
            mc.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
            mc.ItemColorNormal = prefData.flvItemColorNormal;
            mc.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
            mc.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
            mc.BackgroundColor = prefData.flvBackgroundColor;
            mc.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
            mc.BackgroundColorStripe = prefData.flvBackgroundColorStripe;

            return mc;
        }

        /// <summary>
        /// Restores a tab from saved paths and an active list index under the given tab text. The
        /// tab's Tag is set to -1, and the column count passed to the constructor comes from the
        /// preferences.
        /// </summary>
        private MultiColumn AddMultiColumn(int ColumnCnt, string Paths, int ActiveListNum, string TabText)
        {
            browserTabControl.TabPages.Add(TabText);
            browserTabControl.TabPages[browserTabControl.TabCount - 1].ImageIndex = 96;
            browserTabControl.TabPages[browserTabControl.TabCount - 1].Tag = -1;
            var mc = new MultiColumn(prefData.multiColumnCount, Paths, ActiveListNum, mnShowHidden.Checked, mnShowAudioOnly.Checked);
            mc.AudioExt = _audioExt;
            mc.Parent = browserTabControl.TabPages[browserTabControl.TabCount - 1];
            mc.Dock = DockStyle.Fill;
            mc.SelectFileChanged += new MultiColumn.SelectFileChangedHandler(MultiColumn_SelectFileChanged);
            mc.ActiveRootChanged += new MultiColumn.ActiveRootChangedHandler(MultiColumn_ActiveRootChanged);
            mc.ItemDoubleClick += new MultiColumn.ItemDoubleClickHandler(MultiColumn_ItemDoubleClick);
            mc.MouseRightButtonDown += new MouseEventHandler(mc_MouseRightButtonDown);
            mc.ShowHidden = mnShowHidden.Checked;
            mc.ShowAudioOnly = mnShowAudioOnly.Checked;
            mc.UseItemColor = prefData.flvUseItemColor;
            mc.UseStripeColor = prefData.flvUseStripeColor;
            mc.UseNetDriveColor = prefData.flvUseNetDriveColor;
            mc.ItemColorHidden = prefData.flvItemColorHidden;
            mc.ItemColorFolder = prefData.flvItemColorFolder;
            mc.ItemColorExe = prefData.flvItemColorExe;
            mc.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
            mc.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
            mc.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
            mc.ItemColorNormal = prefData.flvItemColorNormal;
            mc.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
            mc.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
            mc.BackgroundColor = prefData.flvBackgroundColor;
            mc.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
            mc.BackgroundColorStripe = prefData.flvBackgroundColorStripe;

            return mc;
        }

        /// <summary>
        /// The sender must be the FileListView that was clicked, because the mouse position is
        /// converted from its client coordinates to screen coordinates before the popup opens
        /// there.
        /// </summary>
        private void mc_MouseRightButtonDown(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            FileListView flv = (FileListView)sender;
            p = flv.PointToScreen(p);
            flvPop.Show(p);
        }
        #endregion
    }
}
