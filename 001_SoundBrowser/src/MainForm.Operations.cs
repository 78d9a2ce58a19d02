/*
 * Wires the main window's menus, buttons, timers and list events to the file browsers, playlists,
 * link tree and the playback engine BE. Most command handlers first ask GetFLV for a focused
 * browser or filer list and, if there is none, ask GetPLV for a focused playlist, so one menu item
 * acts on whichever kind of list has focus. Playback goes through PlayAudioFile, which reads the
 * tags, starts BE, fills the title, tag and format labels, sizes the seek bar and starts
 * playTimer; PlayStop stops the engine and the timer. The field _chainPLV holds the playlist that
 * drives continuous playback: playing from a playlist sets it, while playing from a browser,
 * stopping, or closing that playlist's tab clears it. Panel layout, tab, clipboard, link and
 * folder commands pass through to the controls' own methods, and several of them reuse the same
 * _inputForm dialog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;

using UtilityLibrary;

namespace SoundBrowser
{
    /// <summary>
    /// メインのフォームクラスです.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region "ブラウザ・プレイリスト操作"

        /// <summary>
        /// ブラウザか選択ファイルが変わった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SelCount"></param>
        /// <param name="e"></param>
        private void MultiColumn_SelectFileChanged(object sender, int SelCount, FileListView.FileDataInfo e)
        {
            // No selection clears the status text. One item shows its details, and several items
            // show a count and total.
            if (SelCount == 0)
            {
                //アイテムを選択していない
                StatusLabel.Text = "";
            }
            else if (SelCount == 1)
            {
                // A FileSize of -1 marks an entry with no size, so the size part is left out for
                // it.
                if (e.FileSize != -1L)
                {
                    // Each ampersand is doubled so the label shows it literally and does not treat
                    // it as a mnemonic prefix. The custom format groups digits and keeps at least
                    // one zero: 1234567 gives "1,234,567" and 0 gives "0". ConvertSize adds a
                    // short human-readable size next to the exact byte count.
                    StatusLabel.Text = e.DisplayName.Replace("&", "&&") + "   種類: " + e.TypeName +
                        "   更新日時: " + e.Date.ToLocalTime() + "   サイズ: " +
                        MyUtil.ConvertSize(e.FileSize, MyUtil.SiseStyle.ssAuto) + " ( " +
                        e.FileSize.ToString("###,###,###,###,###,##0") + " バイト )";
                }
                else
                {
                    // Same text as above without the size fields.
                    StatusLabel.Text = e.DisplayName.Replace("&", "&&") + "   種類: " + e.TypeName +
                        "   更新日時: " + e.Date.ToLocalTime();
                }
            }
            else
            {
                // The sender is cast to FileListView, so only a FileListView may raise this event.
                // The "n/m" part compares the selected count with all items in that list.
                FileListView mlist = (FileListView)sender;
                // GetTotalSize adds up the sizes of the selected items. A total of 0 drops the
                // size part instead of showing "0 バイト".
                long TotalSize = mlist.GetTotalSize();
                if (TotalSize != 0L)
                {
                    // For example, 3 of 120 items selected with a total of 1536000 bytes reads "3
                    // 個のオブジェクトを選択(3/120)" followed by the converted size and "( 1,536,000 バイト )".
                    StatusLabel.Text = SelCount.ToString() + " 個のオブジェクトを選択(" + SelCount.ToString() + "/" +
                        mlist.Items.Count + ")   合計サイズ： " +
                        MyUtil.ConvertSize(TotalSize, MyUtil.SiseStyle.ssAuto) + " ( " +
                        TotalSize.ToString("###,###,###,###,###,##0") + " バイト )";
                }
                else
                {
                    // Count-only text, used when the total size is zero.
                    StatusLabel.Text = SelCount.ToString() + " 個のオブジェクトを選択(" + SelCount.ToString() + "/" + mlist.Items.Count + ")";
                }
            }
        }

        /// <summary>
        /// プレイリストビューの選択ファイルが変わった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SelCount"></param>
        /// <param name="e"></param>
        private void plv_SelectFileChanged(object sender, int SelCount, AudioInfo.AudioFileInfo e)
        {
            // Same three-way split as the browser handler, but it uses the playlist's
            // AudioFileInfo fields.
            if (SelCount == 0)
            {
                //アイテムを選択していない
                StatusLabel.Text = "";
            }
            else if (SelCount == 1)
            {
                // Only the file name part of the stored path is shown, with ampersands doubled.
                // The size is shown only in converted form, without the exact byte count.
                StatusLabel.Text = Path.GetFileName(e.FileName).Replace("&", "&&") + "   種類: " +
                    e.FormatName + "   更新日時: " + e.Date.ToLocalTime() + "   サイズ: " +
                    MyUtil.ConvertSize(e.FileSize, MyUtil.SiseStyle.ssAuto);
            }
            else
            {
                // The sender must be a PlayListView. TotalTimeText is read from it as a ready-made
                // string for the total time shown.
                PlayListView plist = (PlayListView)sender;
                StatusLabel.Text = SelCount.ToString() + " 個のオブジェクトを選択(" + SelCount.ToString() + "/" +
                    plist.Items.Count + ")  合計時間: " + plist.TotalTimeText;
            }
        }

        /// <summary>
        /// ブラウザのタブ名がかわった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="RootDisplayName"></param>
        private void MultiColumn_ActiveRootChanged(object sender, string RootDisplayName)
        {
            // The sender must be a MultiColumn hosted directly on a TabPage, because its Parent is
            // cast to TabPage on the next line.
            UtilityLibrary.MultiColumn ml = (MultiColumn)sender;
            TabPage thisTab = ((TabPage)ml.Parent);

            // The tab caption is written only when it differs from the new root name.
            if (thisTab.Text != RootDisplayName)
            {
                thisTab.Text = RootDisplayName;
            }
        }

        /// <summary>
        /// タブの削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnClose_Click(object sender, EventArgs e)
        {
            // Which tab strip is affected depends on the focused control. Its type is compared by
            // full type-name string, so only those exact classes match, not subclasses. Focus on
            // the tab control itself counts as well.
            if (this.ActiveControl != null)
            {
                if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.MultiColumn" |
                    this.ActiveControl.GetType().ToString() == "UtilityLibrary.Filer" | this.ActiveControl == browserTabControl)
                {
                    //マルチカラム・ファイラ
                    int ind = browserTabControl.SelectedIndex;
                    // The last remaining browser tab is never removed, so with one tab this
                    // command does nothing for browsers.
                    if (browserTabControl.TabCount > 1)
                    {
                        //タブが複数であれば削除
                        browserTabControl.TabPages.RemoveAt(ind);
                        // After removal the tab to the left is selected. Closing index 0 selects
                        // the tab that has moved into slot 0. For example, closing index 2 of
                        // three tabs selects index 1.
                        if (ind == 0)
                        {
                            // The return makes sure the playlist branch below is not reached after
                            // a browser tab is closed.
                            browserTabControl.SelectedIndex = 0;
                            return;
                        }
                        else
                        {
                            // Selects the neighbour on the left of the removed tab.
                            browserTabControl.SelectedIndex = ind - 1;
                            return;
                        }
                    }
                }
                else if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.PlayListView" | this.ActiveControl == playlistTabControl)
                {
                    //プレイリスト
                    PlayListView plv = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
                    // The continuous-play link is dropped before the tab-count check. This means
                    // even the single-tab clear below stops chaining to this playlist.
                    if (plv == _chainPLV) { _chainPLV = null; }
                    // The index is read before any removal, so it still refers to the closed tab.
                    int ind = playlistTabControl.SelectedIndex;
                    // When there are several playlist tabs, the tab is removed. When there is only
                    // one, it is kept but renamed and emptied.
                    if (playlistTabControl.TabCount > 1)
                    {
                        // _plvList is kept in step with the tab pages, so the removed view is no
                        // longer counted as an open playlist.
                        _plvList.Remove(plv); //配列からも削除
                        //タブが複数であれば削除
                        playlistTabControl.TabPages.RemoveAt(ind);
                        // The same selection rule as for browser tabs is used: left neighbour, or
                        // index 0.
                        if (ind == 0)
                        {
                            // Selects whichever tab has moved into the first slot.
                            playlistTabControl.SelectedIndex = 0;
                            return;
                        }
                        else
                        {
                            // Selects the playlist tab to the left of the removed one.
                            playlistTabControl.SelectedIndex = ind - 1;
                            return;
                        }
                    }
                    else
                    {
                        //タブが1つならプレイリストを新規に変更

                        playlistTabControl.TabPages[0].Text = "新規プレイリスト";
                        // ClearAll(true) empties the remaining playlist, whose tab has just been
                        // renamed to a new, untitled playlist.
                        if (plv != null) { plv.ClearAll(true); }
                    }
                }
            }
        }

        /// <summary>
        /// アクティブなファイルリスト（ブラウザのみ）を返す
        /// </summary>
        /// <returns>アクティブなMultiColumnをReturn</returns>
        private FileListView GetFLV()
        {
            // Returns the list inside the focused browser control, or null. Most handlers below
            // use a null result to fall back to GetPLV.
            if (this.ActiveControl != null)
            {
                // The type is matched by exact full name, so a control of any other class,
                // including a subclass, yields null.
                if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    UtilityLibrary.MultiColumn ml = (MultiColumn)this.ActiveControl;
                    // ActiveList is the list the MultiColumn currently reports as active.
                    return ml.ActiveList;
                }
                else if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.Filer")
                {
                    //マルチカラム・ファイラ
                    UtilityLibrary.Filer ml = (Filer)this.ActiveControl;
                    // A Filer exposes its active side's list the same way, so callers treat both
                    // browser kinds alike.
                    return ml.ActiveList;
                }
                else
                {
                    // Any other focused control, such as a playlist or a tree, gives null.
                    return null;
                }
            }
            else
            {
                // Nothing is focused, so there is no browser list to return.
                return null;
            }
        }

        /// <summary>
        /// アクティブなPlayListViewを返す
        /// </summary>
        /// <returns>アクティブなPlayListViewを返す</returns>
        private UtilityLibrary.PlayListView GetPLV()
        {
            // Returns the focused control only when it is exactly a PlayListView. Otherwise it
            // returns null.
            if (this.ActiveControl != null)
            {
                // Matched by exact full type name, like GetFLV.
                if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.PlayListView")
                {
                    // Cast is valid because the type name was just checked.
                    UtilityLibrary.PlayListView plv = (PlayListView)this.ActiveControl;
                    // The returned view is the focused one, which is not necessarily the selected
                    // playlist tab.
                    return plv;
                }
                else { return null; }
            }
            else { return null; }
        }

        /// <summary>
        /// アクティブな項目を全選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnSelectAll_Click(object sender, EventArgs e)
        {
            // A browser list takes priority. A playlist is used only when no browser list has
            // focus.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // Selects every item in the active browser list.
                FLV.SelectAll();
                // Returns early so the playlist fallback below is skipped.
                return;
            }
            else
            {
                // Fallback when the focused control is not a browser list.
                PlayListView plv = GetPLV();
                // Does nothing when neither kind of list has focus.
                if (plv != null) { plv.SelectAll(); }
            }
        }

        /// <summary>
        /// ブラウザの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnNewMultiColumn_Click(object sender, EventArgs e)
        {
            // AddMultiColumn appends a new tab, so the last index is the new one.
            AddMultiColumn();
            // Switches to the tab that was just added.
            browserTabControl.SelectedIndex = browserTabControl.TabCount - 1;
            // Records which kind of browser was added last: 0 for a multi-column browser and 1 for
            // a filer.
            _browserType = 0;
        }

        /// <summary>
        /// ファイラの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnNewFiler_Click(object sender, EventArgs e)
        {
            // The filer is added as the last tab as well.
            AddFiler();
            // Brings the new filer tab to the front.
            browserTabControl.SelectedIndex = browserTabControl.TabCount - 1;
            // Marks the filer kind for _browserType.
            _browserType = 1;
        }

        /// <summary>
        /// プレイリストの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnNewPlaylist_Click(object sender, EventArgs e)
        {
            // AddPlaylist appends a tab, and the next line brings it to the front.
            AddPlaylist();
            // The new tab is the last one, so TabCount - 1 selects it.
            playlistTabControl.SelectedIndex = playlistTabControl.TabCount - 1;
        }
        #endregion

        #region "再生・再生コントロール操作"

        /// <summary>
        /// ファイルを再生して各部を変更させる
        /// </summary>
        /// <param name="FileName">再生するファイル名</param>
        /// <returns></returns>
        public bool PlayAudioFile(string FileName)
        {
            // Calls from other threads are re-run on the UI thread through Invoke. Such a caller
            // always gets true, whatever the marshalled call returns.
            if (this.InvokeRequired)
            {
                // The delegate points back at this same method, which then runs on the UI thread
                // and takes the normal path.
                PlayAudioFileDelegate delFL = new PlayAudioFileDelegate(this.PlayAudioFile);
                // Invoke blocks until the UI thread has run the call.
                this.Invoke(delFL, FileName);
                // The result of the marshalled call is not passed back to the caller.
                return true;
            }

            //ファイルの情報を取得
            UtilityLibrary.AudioInfo.AudioFileInfo afi = new AudioInfo.AudioFileInfo();
            // GetAudioInfo fills afi. If it fails, nothing is played, the labels stay unchanged,
            // and the method returns false.
            if (AudioInfo.GetAudioInfo(FileName, out afi))
            {
                // The labels, seek bar and timer are updated only after BE has accepted the file.
                if (BE.PlayFile(FileName) == false)
                {
                    //再生失敗
                    return false;
                }
                else
                {
                    // A blank title tag falls back to the file name.
                    if (afi.TagTitle.Trim() != "")
                    {
                        this.titleLabel.Text = afi.TagTitle;
                    }
                    else
                    {
                        // Uses the bare file name, without its folder.
                        this.titleLabel.Text = Path.GetFileName(FileName);
                    }
                    // Normalize puts the tag text into Unicode normalization form C before
                    // display.
                    string ArtistAlbun = afi.TagArtist.Normalize();
                    if (afi.TagAlbum != "")
                    {
                        // The album is added in brackets only when the tag is not empty, for
                        // example "Artist [ Album ] 1999".
                        ArtistAlbun = ArtistAlbun + " [ " + afi.TagAlbum.Normalize() + " ]";
                    }

                    // The year is always appended after a space, even when it is empty.
                    ArtistAlbun = ArtistAlbun + " " + afi.TagYear.Normalize();
                    // The label shows the assembled artist, album and year text.
                    this.tagLabel.Text = ArtistAlbun;

                    // GetFormatText turns the file information into the format label text.
                    this.formatLabel.Text = AudioInfo.GetFormatText(afi);
                    // The seek bar counts hundredths of BE's time unit. A duration of 183.5 gives
                    // MaxValue 18350, and seekBar1_BarClick and playTimer_Tick use the same factor
                    // of 100.
                    this.stripSeekBar.Bar.MaxValue = (int)(BE.Duration * 100);

                    // Starts the regular position updates in playTimer_Tick. PlayStop turns them
                    // off again.
                    playTimer.Enabled = true;

                    //タスクトレイアイコンのテキスト
                    if (prefData.showTaskIcon == true)
                    {
                        // The tray text is built only when the tray icon is enabled in prefData.
                        string tempTip = "Sound Browser - " + this.titleLabel.Text;
                        // The text is cut to 60 characters so it stays within the length
                        // NotifyIcon.Text accepts.
                        if (tempTip.Length > 60) { tempTip = tempTip.Remove(60); }
                        // Sets the tray icon's hover text.
                        this.notifyIcon1.Text = tempTip;
                        // The balloon additionally needs showBalloon to be enabled.
                        if (prefData.showBalloon == true && prefData.showTaskIcon == true)
                        {
                            // The balloon title reuses the label text just set, which is the tag
                            // title or the file name.
                            string BalloonTitle = this.titleLabel.Text;
                            // Cut to 60 characters, like the tooltip.
                            if (BalloonTitle.Length > 60) { BalloonTitle = BalloonTitle.Remove(60); }
                            // Sets the balloon title.
                            this.notifyIcon1.BalloonTipTitle = BalloonTitle;
                            // The balloon body is the artist, album and year line built above.
                            string BalloonTip = ArtistAlbun;
                            // The body is cut to 60 characters as well.
                            if (BalloonTip.Length > 60) { BalloonTip = BalloonTip.Remove(60); }
                            // Sets the balloon body text.
                            this.notifyIcon1.BalloonTipText = BalloonTip;
                            // 3000 is the balloon timeout in milliseconds.
                            this.notifyIcon1.ShowBalloonTip(3000);
                        }
                    }

                    // True means BE accepted the file and the display has been updated.
                    return true;
                }
            }
            else
            {
                // The audio information could not be read, so the file is not passed to BE.
                return false;
            }
        }

        /// <summary>
        /// 再生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnPlay_Click(object sender, EventArgs e)
        {
            // Plays from the focused browser list, or failing that from the focused playlist. The
            // sender and event arguments are not used, which lets the double-click handlers call
            // this with null.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // ActiveFile is the browser's current file. Failure leaves any continuous playback
                // setting unchanged.
                if (PlayAudioFile(FLV.ActiveFile) == true)
                {
                    //連続再生の解除
                    if (_chainPLV != null)
                    {
                        // Playing a single file from a browser ends playlist chaining and clears
                        // the old playlist's play marker.
                        _chainPLV.ResetImageIndex();
                        // No playlist drives playback any more.
                        _chainPLV = null;
                    }
                }
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                if (plv != null)
                {
                    // Clears the marker in the previously chained playlist, which may be a
                    // different view.
                    if (_chainPLV != null)
                    {
                        // ResetImageIndex clears that view's play marker.
                        _chainPLV.ResetImageIndex();
                    }

                    // This playlist becomes the chain source even if the checks below find nothing
                    // to play.
                    _chainPLV = plv;
                    // Needs a non-empty list and a valid active index. -1 means no active item.
                    if (plv.AudioFiles.Count != 0 && plv.ActiveFileIndex != -1)
                    {
                        // Plays the playlist's active file through the same path as browser
                        // playback.
                        if (PlayAudioFile(plv.ActiveFile) == true)
                        {
                            // A successful start marks the active index as the first played entry.
                            plv.SetFirstPlayIndex(plv.ActiveFileIndex);
                        }
                        else
                        {
                            // A failed start marks that entry as a missing or unplayable file.
                            plv.SetNofileIndex(plv.ActiveFileIndex);

                            //再生失敗した場合
                            if (mnNoChainPlay.Checked == false)
                            {
                                // Unless the no-chain option is checked, the playlist is asked for
                                // its next file in the current _playMode. The return value is not
                                // used here.
                                plv.GetNextPlayFile(_playMode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 再生ファイルを停止する
        /// </summary>
        public void PlayStop()
        {
            // Stops the engine first, then the display timer, so the seek bar and time label stop
            // changing.
            BE.Stop();
            // No more position updates after a stop.
            playTimer.Enabled = false;
            // Stopping also ends continuous playback and clears the playlist's marker.
            if (_chainPLV != null)
            {
                // Clears the chained playlist's play marker.
                _chainPLV.ResetImageIndex();
                // No playlist drives playback after a stop.
                _chainPLV = null;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnStop_Click(object sender, EventArgs e)
        {
            // The menu command and any other caller share the same stop sequence.
            PlayStop();
        }

        /// <summary>
        /// ブラウザのダブルクリックで再生させる
        /// </summary>
        /// <param name="sender"></param>
        private void MultiColumn_ItemDoubleClick(object sender)
        {
            // Passes this and null. mnPlay_Click acts on the focused list, not on the control that
            // raised the double-click.
            mnPlay_Click(this, null);
        }

        /// <summary>
        /// プレイリストのダブルクリックで再生させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayListView_DoubleClick(object sender, EventArgs e)
        {
            // Uses the same routing as the browser double-click.
            mnPlay_Click(this, null);
        }

        /// <summary>
        /// 再生位置の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        /// <param name="EnableValueChange"></param>
        private void seekBar1_BarClick(object sender, int value, ref bool EnableValueChange)
        {
            // Seeking is ignored while the BASS channel is stopped, and EnableValueChange is then
            // left as it was passed in.
            if (BE.BassStatus != (int)Un4seen.Bass.BASSActive.BASS_ACTIVE_STOPPED)
            {
                // Lets the seek bar take the clicked value.
                EnableValueChange = true;
                // Converts bar units back to time. A bar value of 9175 becomes 91.75.
                BE.CurrentTime = (value / 100f);
            }
        }

        /// <summary>
        /// 時間表示系の更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playTimer_Tick(object sender, EventArgs e)
        {
            // Moves the bar to the current time in hundredths, matching the MaxValue set in
            // PlayAudioFile.
            stripSeekBar.Bar.Value = (int)(BE.CurrentTime * 100);
            // Shows the current time and duration text supplied by BE.
            timeLabel.Text = BE.CurrentTimeText + " / " + BE.DurationText;
        }
        #endregion

        #region "外観の操作"

        /// <summary>
        /// トランスポートの背景図を描く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void transportPanel_Resize(object sender, EventArgs e)
        {
            // The background is redrawn on every resize, so it always matches the panel's size.
            DrawTransportPanel();
        }

        /// <summary>
        /// Builds a bitmap of the panel's size with a left-to-right gradient, a top border line and
        /// a bottom border line, and sets it as the background image.
        /// </summary>
        private void DrawTransportPanel()
        {
            // Nothing is drawn when either size is zero or less, since Bitmap needs positive
            // sizes. Theme number 3 also skips drawing and keeps the current background.
            if (transportPanel.Width <= 0 | transportPanel.Height <= 0 | _themeNum == 3) { return; }


            // The bitmap is created at the panel's exact size, so the lines below land on its
            // edges.
            transportPanel.BackgroundImage = new Bitmap(transportPanel.Width, transportPanel.Height);
            // This Graphics draws onto the new background bitmap.
            Graphics MyG = Graphics.FromImage(transportPanel.BackgroundImage);
            // Horizontal mode runs from the light grey-blue colour at the left edge to the system
            // Control colour at the right.
            System.Drawing.Drawing2D.LinearGradientBrush MyLGBrush = 
                new System.Drawing.Drawing2D.LinearGradientBrush(MyG.VisibleClipBounds,
                                                                    Color.FromArgb(242, 242, 245),
                                                                    Color.FromName("Control"),
                                                                    System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

            // The gradient fills the whole bitmap.
            MyG.FillRectangle(MyLGBrush, MyG.VisibleClipBounds);
            // A one-pixel LightGray line along the top row.
            MyG.DrawLine(Pens.LightGray, 0f, 0f, MyG.VisibleClipBounds.Width, 0f);
            // Height - 1 puts the Gainsboro line on the last pixel row, which is still inside the
            // bitmap.
            MyG.DrawLine(Pens.Gainsboro, 0, MyG.VisibleClipBounds.Height - 1, MyG.VisibleClipBounds.Width, MyG.VisibleClipBounds.Height - 1);
            // Releases the brush after drawing.
            MyLGBrush.Dispose();
        }

        /// <summary>
        /// FFT解析タイマー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fftTimer_Tick(object sender, EventArgs e)
        {
            // Asks BE for 44 spectrum values in _peakData and draws them when data is available.
            if (BE.GetSpectrumData(ref _peakData, 44))
            {
                // false means the data is real and is drawn as it is.
                fftPanel.DrawFFT(_peakData, false);
            }
            else
            {
                // Without data, a no-data frame is drawn only when the panel does not already
                // report NoFFTData, so idle ticks do not redraw.
                if (fftPanel.NoFFTData == false)
                {
                    // true asks the panel to draw its no-data state.
                    fftPanel.DrawFFT(_peakData, true);
                }
            }
        }

        #endregion

        #region "コンテキストメニュー"

        /// <summary>
        /// プレイリストへ追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnAddPlaylist_Click(object sender, EventArgs e)
        {
            // Works only from a focused browser list. The playlist that receives the files is the
            // selected playlist tab, whatever has focus.
            FileListView FLV = GetFLV();
            // Nothing to add without a focused browser list.
            if (FLV == null) { return; }

            // An empty selection adds nothing.
            if (FLV.SelectedCount != 0)
            {
                // The selected playlist tab's first control is taken as its PlayListView.
                PlayListView plv = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
                // Guards against an empty first control.
                if (plv != null)
                {
                    // Appends the selected paths to that playlist.
                    plv.AddFiles(FLV.SelectedFiles, false);
                }
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnDelete_Click(object sender, EventArgs e)
        {
            // Deletion is routed by focus in this order: browser files, playlist entries, link
            // tree node, playlist tree node.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // Deletes the selected files from the active browser list.
                FLV.DeleteSelectedFiles();
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plist = GetPLV();
                // Removes the selected entries from the focused playlist.
                if (plist != null) { plist.DeleteSelection(); }
                else if (this.ActiveControl == linkTree) { linkTree.DeleteSelectNode(false); }
                else if (this.ActiveControl == playlistTree) { playlistTree.DeleteSelectNode(true); }
            }
        }

        /// <summary>
        /// （externel open）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnOpen_Click(object sender, EventArgs e)
        {
            // Opens every selected file, from the browser list or else from the focused playlist.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // Each selected file is opened in turn.
                foreach (string FileName in FLV.SelectedFiles)
                {
                    // Each file has its own try, so one failure does not stop the rest.
                    try
                    {
                        // ShellAPI opens it with its associated program. A failure shows a message
                        // and the loop goes on to the next file.
                        ShellAPI.OpenFile(FileName);
                    }
                    catch (Win32Exception EW)
                    {
                        // Shows the Win32 error for that file.
                        MessageBox.Show(EW.Message);
                    }
                }
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                if (plv != null)
                {
                    // The same per-file open loop, over the playlist's selection.
                    foreach (string FileName in plv.SelectedFiles)
                    {
                        // Each file has its own try, so one failure does not stop the rest.
                        try
                        {
                            // Opens the playlist file with its associated program.
                            ShellAPI.OpenFile(FileName);
                        }
                        catch (Win32Exception EW)
                        {
                            // Shows the Win32 error for that file and moves on.
                            MessageBox.Show(EW.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// エクスプローラで開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnExplorer_Click(object sender, EventArgs e)
        {
            // Shows the first selected item of the browser list, or else of the focused playlist,
            // in the file manager.
            FileListView FLV = GetFLV();
            // A focused browser list is used before any playlist.
            if (FLV != null)
            {
                // No selection means nothing is opened.
                if (FLV.SelectedCount != 0)
                {
                    // Only the first selected item is shown (on Windows, highlighted in Explorer).
                    ShellAPI.ShowInFileManager(FLV.SelectedFiles[0]);
                }
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                // Does nothing when no playlist has focus either.
                if (plv != null)
                {
                    // No selection means nothing is opened.
                    if (plv.SelectedCount != 0)
                    {
                        // Only the first selected playlist entry is shown.
                        ShellAPI.ShowInFileManager(plv.SelectedFiles[0]);
                    }
                }
            }
        }
        #endregion

        #region "メニューバー"

        /// <summary>
        /// リンク欄の表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnViewLink_Click(object sender, EventArgs e)
        {
            //表示切替
            if (viewLinkPanel.Visible)
            {
                // Hides the link panel and its splitter, which sits between it and the playlist
                // panel.
                viewLinkPanel.Visible = false;
                // Hides splitter3 together with the link panel.
                splitter3.Visible = false;
                // Unticks the menu item.
                this.mnViewLink.Checked = false;

                //パネルの解除
                if (viewPlaylistPanel.Visible == false)
                {
                    // SubPanel holds both the link panel and the playlist panel. It is hidden, and
                    // splitter1 disabled, only when both are hidden.
                    SubPanel.Visible = false;
                    // Disables splitter1 while SubPanel is hidden.
                    splitter1.Enabled = false;
                }
            }
            else
            {
                //オープン
                splitter1.Enabled = true;
                // SubPanel must be visible before either child panel can be seen.
                SubPanel.Visible = true;
                // Shows the link panel.
                viewLinkPanel.Visible = true;
                // Ticks the menu item.
                mnViewLink.Checked = true;

                // With both panels shown, links dock at the top at the saved linkHeight and
                // splitter3 separates them from the playlist. With only links shown, they fill
                // SubPanel.
                if (viewPlaylistPanel.Visible)
                {
                    //プレイリストも表示されていたら
                    viewLinkPanel.Dock = DockStyle.Top;
                    // Restores the saved height of the link panel.
                    viewLinkPanel.Height = prefData.linkHeight;
                    // Shows the splitter between the two panels.
                    splitter3.Visible = true;
                }
                else
                {
                    // Links alone take all of SubPanel.
                    viewLinkPanel.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// プレイリスト表示のON/OFF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnViewPlaylist_Click(object sender, EventArgs e)
        {
            //表示切替
            if (viewPlaylistPanel.Visible)
            {
                // Hides the playlist panel.
                viewPlaylistPanel.Visible = false;
                // Unticks the menu item.
                this.mnViewPlaylist.Checked = false;

                // If links stay visible they take the whole SubPanel and the splitter between the
                // two panels is hidden. Otherwise SubPanel itself is hidden.
                if (viewLinkPanel.Visible)
                {
                    // Links now fill SubPanel.
                    viewLinkPanel.Dock = DockStyle.Fill;
                    // Height is set from the saved preference, as in the show path of
                    // mnViewLink_Click.
                    viewLinkPanel.Height = prefData.linkHeight;
                    // Hides the splitter between the two panels.
                    splitter3.Visible = false;
                }
                else
                {
                    //プレイリストビューが非表示・リンクビューが非表示であれば
                    SubPanel.Visible = false;
                    // With both panels hidden, splitter1 is disabled along with SubPanel.
                    splitter1.Enabled = false;
                }
            }
            else
            {
                //プレイリスト登場
                SubPanel.Visible = true;
                // SubPanel must be visible and splitter1 enabled before the playlist panel can
                // show.
                splitter1.Enabled = true;
                // If links are already visible, they are moved to the top so both panels can be
                // shown with splitter3 between them.
                if (viewLinkPanel.Visible)
                {
                    //リンクビューも表示されていたら
                    viewLinkPanel.Dock = DockStyle.Top;
                    // Shows splitter3 between the link panel and the playlist panel.
                    splitter3.Visible = true;
                }
                // The playlist panel is shown after the link panel has been docked.
                viewPlaylistPanel.Visible = true;
                // Ticks the menu item.
                mnViewPlaylist.Checked = true;
            }
        }
        #endregion

        #region "ボタン操作など"

        /// <summary>
        /// 一時停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnPause_Click(object sender, EventArgs e)
        {
            // Pause behaviour, including resuming, is handled by BE.Pause.
            BE.Pause();
        }

        /// <summary>
        /// FF再生ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnFwd_Click(object sender, EventArgs e)
        {
            // Jumps forward by one twentieth of the duration. For a duration of 200, the jump is
            // 10. The new time is not clamped here.
            BE.CurrentTime = BE.CurrentTime + (BE.Duration / 20);
        }


        /// <summary>
        /// 戻し再生ぼたん
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnRwd_Click(object sender, EventArgs e)
        {
            // Jumps back by one twentieth of the duration. The result is not clamped here, so any
            // limit depends on BE.CurrentTime.
            BE.CurrentTime = BE.CurrentTime - (BE.Duration / 20);
        }

        /// <summary>
        /// 音量大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnVolUp_Click(object sender, EventArgs e)
        {
            // Raises the gain in steps of 0.1 and mirrors it on the volume bar in hundredths. A
            // gain of 0.6 becomes bar value 60, and the int cast drops any fraction.
            BE.Gain = BE.Gain + 0.1;
            // Shows the new gain on the volume bar.
            volumeBar.Bar.Value = (int)(BE.Gain * 100);
        }

        /// <summary>
        /// 音量小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnVolDown_Click(object sender, EventArgs e)
        {
            // Lowers the gain by the same 0.1 step and updates the bar with the same factor of
            // 100.
            BE.Gain = BE.Gain - 0.1;
            // Shows the new gain on the volume bar.
            volumeBar.Bar.Value = (int)(BE.Gain * 100);
        }

        #endregion

        #region "リンク操作など"
        /// <summary>
        /// Adds a node to linkTree whose Tag and tooltip hold the full path, under ParentNode or at
        /// the root when it is null. An empty DisplayName falls back to the file name.
        /// </summary>
        private void AddLink(string FileName, string DisplayName, TreeNode ParentNode)
        {
            //アイコン
            int imgind = ShellAPI.GetImageIndex(FileName);
            // Only an exactly empty display name is replaced.
            if (DisplayName == "")
            {
                // Uses the last part of the path as the node text.
                DisplayName = Path.GetFileName(FileName);
            }
            
            //ノード作成
            TreeNode nd = new TreeNode(DisplayName, imgind, imgind);
            // The full path is kept in Tag, apart from the display text.
            nd.Tag = FileName;
            // The tooltip shows the full path.
            nd.ToolTipText = FileName;

            // A null parent puts the node at the tree's top level.
            if (ParentNode != null)
            {
                //親ノード
                ParentNode.Nodes.Add(nd);
            }
            else
            {
                //ルート直下
                linkTree.Nodes.Add(nd);
            }
        }

        /// <summary>
        /// ファイルドロップカーソル
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkTree_DragEnter(object sender, DragEventArgs e)
        {
            // Any file-list drag is accepted, and all other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Allows every drop effect for dragged files.
                e.Effect = DragDropEffects.All;
            }
            else
            {
                // Any other drag data is refused.
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// ファイルドロップリンク追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkTree_DragDrop(object sender, DragEventArgs e)
        {
            // A file-drop payload is an array of full paths.
            string[] Sfile = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Each dropped path becomes its own link.
            foreach (string pFileName in Sfile)
            {
                //表示名の取得
                string pDispName = UtilityLibrary.ShellAPI.GetDisplayName(pFileName, "");
                // Every dropped item is added at the top level, using its shell display name as
                // the label.
                AddLink(pFileName, pDispName, null);
            }
        }
        #endregion

        #region " ビュー操作 "
        /// <summary>
        /// The seek bar gets the strip width left after the five buttons, the volume bar and the
        /// time label, minus 34 and 24 pixels of fixed space.
        /// </summary>
        private void transportStrip_Resize(object sender, EventArgs e)
        {
            // For example, a strip 800 wide with five buttons 23 wide, a volume bar 100 wide and a
            // time label 120 wide gives 800 - 115 - 100 - 34 - 120 - 24 = 407.
            int tempSeekWidth = transportStrip.Width - playBtn.Width - pauseBtn.Width - stopBtn.Width  - rwdBtn.Width -
                fwdBtn.Width - volumeBar.Width - 34 - timeLabel.Width - 24;

            // Setting a different width first makes the next assignment always a real change, so
            // the bar gets a resize even when the width is unchanged.
            stripSeekBar.Width = tempSeekWidth + 1;
            // Sets the computed width as the final value.
            stripSeekBar.Width = tempSeekWidth;
        }

        /// <summary>
        /// フォルダの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnLinkFolder_Click(object sender, EventArgs e)
        {
            // Adds a folder node to whichever tree has focus. The argument 86 is passed only to
            // playlistTree.
            if (this.ActiveControl == linkTree) { linkTree.AddFolderAt(); }
            else if (this.ActiveControl == playlistTree) { playlistTree.AddFolderAt(86); }
        }

        /// <summary>
        /// リンクオープン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkTree_OpenLink(object sender, string FileName)
        {
            // A folder opens in the current browser tab. Any other path is opened by the shell.
            if (System.IO.Directory.Exists(FileName))
            {
                //フォルダが指定の場合
                if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    //マルチコラムのカレントタブしたのフォルダを開く
                    MultiColumn ml = (MultiColumn)browserTabControl.SelectedTab.Controls[0];
                    // OpenByList opens the folder in this browser tab.
                    ml.OpenByList(FileName);
                }
                else if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    //ファイラのカレントタブしたのフォルダを開く
                    Filer ml = (Filer)browserTabControl.SelectedTab.Controls[0];
                    // A Filer opens the folder the same way.
                    ml.OpenByList(FileName);
                }
            }
            else
            {
                //ファイルの場合
                try
                {
                    // Process.Start with a bare path lets the shell open the file with its
                    // associated program.
                    System.Diagnostics.Process.Start(FileName);
                }
                catch (Exception Ex)
                {
                    // Any failure is shown as a message instead of being thrown.
                    MessageBox.Show(Ex.Message);
                }
            }
        }
        #endregion

        #region " ファイル操作 "

        /// <summary>
        /// クリップボードにコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnCopy_Click(object sender, EventArgs e)
        {
            // Copies from the focused browser list, or else from the focused playlist.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // CopyToClipboard copies the browser list's selection.
                FLV.CopyToClipboard();
            }
            else
            {
                PlayListView plv = GetPLV();
                // Playlist fallback for the copy.
                if (plv != null) { plv.CopyToClipboard(); }
            }
        }

        /// <summary>
        /// パスのコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnCopyPath_Click(object sender, EventArgs e)
        {
            // Same routing as mnCopy_Click, but copies paths.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // CopyPathToClipboard copies the selected paths.
                FLV.CopyPathToClipboard();
            }
            else
            {
                PlayListView plv = GetPLV();
                // Playlist fallback for the path copy.
                if (plv != null) { plv.CopyPathToClipboard(); }
            }
        }

        /// <summary>
        /// 終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnQuit_Click(object sender, EventArgs e)
        {
            // Closes the form.
            this.Close();
        }

        /// <summary>
        /// クリップボードからコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnPaste_Click(object sender, EventArgs e)
        {
            // Pastes copied files into the focused browser list, or else into the focused
            // playlist.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // FileCopyFromClipboard copies the files into the browser list.
                FLV.FileCopyFromClipboard();
            }
            else
            {
                PlayListView plv = GetPLV();
                // Playlist fallback for the paste.
                if (plv != null) { plv.FileCopyFromClipboard(); }
            }
        }

        /// <summary>
        /// クリップボードから移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnMove_Click(object sender, EventArgs e)
        {
            // Moving from the clipboard is supported only for a browser list. Playlists are not
            // handled here.
            FileListView FLV = GetFLV();
            // Does nothing when no browser list has focus.
            if (FLV != null) { FLV.FileMoveFromClipboard(); }
        }
        #endregion

        #region " リンク操作 "
        private void linkTree_Enter(object sender, EventArgs e)
        {
            // Clears the status text left over from a list selection when the link tree gains
            // focus.
            StatusLabel.Text = "";
        }

        /// <summary>
        /// リンク削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnDeleteLink_Click(object sender, EventArgs e)
        {
            // Same tree routing as the tree part of mnDelete_Click.
            if (this.ActiveControl == linkTree) { linkTree.DeleteSelectNode(false); }
            else if (this.ActiveControl == playlistTree) { playlistTree.DeleteSelectNode(true); }
        }

        /// <summary>
        /// リンクへフォルダを追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnAddFolderLink_Click(object sender, EventArgs e)
        {
            // Adds the browser's current folder, its Root, as a link after asking for a name.
            FileListView FLV = GetFLV();
            // Nothing to add without a focused browser list.
            if (FLV == null) { return; }
            // An empty root or the "HOME" root is not added as a link.
            if (FLV.Root == "" | FLV.Root == "HOME") { return; }

            // _inputForm is one shared dialog, so its caption, prompt and text are set again
            // before each use.
            _inputForm.Text = "リンクの追加";
            // Sets the prompt for the link name.
            _inputForm.messageLabel.Text = "リンクの名前を入力してください";
            // The suggested name is the folder's shell display name.
            _inputForm.inputTextBox.Text = UtilityLibrary.ShellAPI.GetDisplayName(FLV.Root, "");
            // Modal, so the result below is read after the user closes it.
            _inputForm.ShowDialog();

            // Only an OK close adds the link.
            if (_inputForm.DialogResult == DialogResult.OK)
            {
                // An all-blank name adds nothing. Otherwise the trimmed name is used.
                if (_inputForm.inputTextBox.Text.Trim() != "")
                {
                    //リンク追加
                    linkTree.AddLink(FLV.Root, _inputForm.inputTextBox.Text.Trim(), null, false);
                    // ShowCaution shows a confirmation message in dark green, with 3000 as its
                    // timing argument.
                    ShowCaution("リンクへ現在のフォルダを追加しました", Color.DarkGreen, 3000);
                }
            }
        }

        /// <summary>
        /// リンクへ選択項目を追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnAddFilesLink_Click(object sender, EventArgs e)
        {
            // Asks for a name for each selected item and adds it as a top-level link.
            FileListView FLV = GetFLV();
            // Works only from a focused browser list.
            if (FLV != null)
            {
                // An empty selection adds nothing.
                if (FLV.SelectedCount != 0)
                {
                    // Each selected file gets its own dialog, so cancelling one skips only that
                    // file.
                    foreach (string Str in FLV.SelectedFiles)
                    {
                        // The shared dialog is reset for each file.
                        _inputForm.Text = "リンクの追加";
                        // Sets the prompt for the link name.
                        _inputForm.messageLabel.Text = "リンクの名前を入力してください";
                        // Suggests the item's shell display name.
                        _inputForm.inputTextBox.Text = UtilityLibrary.ShellAPI.GetDisplayName(Str, "");
                        // Modal, so the result below is read after the user closes it.
                        _inputForm.ShowDialog();

                        // Only an OK close adds this file's link.
                        if (_inputForm.DialogResult == DialogResult.OK)
                        {
                            // A blank name skips this file.
                            if (_inputForm.inputTextBox.Text.Trim() != "")
                            {
                                //リンク追加
                                linkTree.AddLink(Str, _inputForm.inputTextBox.Text.Trim(), null, false);
                                // A confirmation is shown for each added link.
                                ShowCaution("リンクへ選択項目を追加しました", Color.DarkGreen, 3000);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region " 選択操作 "

        /// <summary>
        /// 音声ファイルを選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnSelectAudio_Click(object sender, EventArgs e)
        {
            // In a browser list only audio files are selected. For a focused playlist, every entry
            // is selected.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // SelectAudioFiles selects only the audio files in the list.
                FLV.SelectAudioFiles();
                // Returns early so the playlist fallback below is skipped.
                return;
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                // Uses SelectAll for the playlist.
                if (plv != null) { plv.SelectAll(); }
            }
        }

        /// <summary>
        /// 選択の反転
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnSelectReverse_Click(object sender, EventArgs e)
        {
            // Inverts the selection in the focused browser list, or else in the focused playlist.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // SelectReverse inverts which items are selected.
                FLV.SelectReverse();
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                // Inverts the playlist selection.
                if (plv != null) { plv.SelectReverse(); }
            }
        }
        #endregion

        #region " ファイラ操作 "

        /// <summary>
        /// ファイラのコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnFilerCopy_Click(object sender, EventArgs e)
        {
            // Acts only when the selected browser tab hosts a Filer, and does not depend on focus.
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
            {
                // The cast is valid because the type name was just checked.
                Filer ml = (Filer)browserTabControl.SelectedTab.Controls[0];
                // FilerCopy is left to the Filer to carry out.
                ml.FilerCopy();
            }
        }

        /// <summary>
        /// ファイラの移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnFilerMove_Click(object sender, EventArgs e)
        {
            // Acts only when the selected browser tab hosts a Filer.
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
            {
                // The cast is valid because the type name was just checked.
                Filer ml = (Filer)browserTabControl.SelectedTab.Controls[0];
                // FilerMove is left to the Filer to carry out.
                ml.FilerMove();
            }
        }
        #endregion

        #region " フォルダの操作 "

        /// <summary>
        /// フォルダの新規作成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnNewFolder_Click(object sender, EventArgs e)
        {
            // Creates a folder in the focused browser list under a name given in the shared
            // dialog.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // The shared dialog is set up for folder creation.
                _inputForm.Text = "新規フォルダの作成";
                // Sets the prompt for the folder name.
                _inputForm.messageLabel.Text = "フォルダの名前を入力してください";
                // The name is prefilled with "新規フォルダ".
                _inputForm.inputTextBox.Text = "新規フォルダ";
                // Modal, so the result below is read after the user closes it.
                _inputForm.ShowDialog();

                // Only an OK close continues.
                if (_inputForm.DialogResult == DialogResult.OK)
                {
                    // A blank name creates nothing. Otherwise the trimmed name is passed on.
                    if (_inputForm.inputTextBox.Text.Trim() != "")
                    {
                        // CreateFolder creates the folder with the trimmed name.
                        FLV.CreateFolder(_inputForm.inputTextBox.Text.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// テキストの新規作成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnNewText_Click(object sender, EventArgs e)
        {
            // Same flow as mnNewFolder_Click, but it creates a text file through CreateText.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // The shared dialog is set up for text creation.
                _inputForm.Text = "新規テキストの作成";
                // Sets the prompt for the text file name.
                _inputForm.messageLabel.Text = "テキストの名前を入力してください";
                // The name is prefilled with "新規テキスト".
                _inputForm.inputTextBox.Text = "新規テキスト";
                // Modal, so the result below is read after the user closes it.
                _inputForm.ShowDialog();

                // Only an OK close continues.
                if (_inputForm.DialogResult == DialogResult.OK)
                {
                    // A blank name creates nothing. Otherwise the trimmed name is passed on.
                    if (_inputForm.inputTextBox.Text.Trim() != "")
                    {
                        // CreateText creates the text file with the trimmed name.
                        FLV.CreateText(_inputForm.inputTextBox.Text.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// プロパティ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnProperty_Click(object sender, EventArgs e)
        {
            // Opens the shell property window for the selection in the browser list, or else in
            // the focused playlist.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // The whole selection goes into one call. An empty selection does nothing.
                if (FLV.SelectedCount != 0) { UtilityLibrary.ShellAPI.ShowPropertyWindow(FLV.SelectedFiles); }
            }
            else
            {
                // Fallback when no browser list has focus.
                PlayListView plv = GetPLV();
                if (plv != null)
                {
                    // Passes the playlist selection in one call.
                    if (plv.SelectedCount != 0) { UtilityLibrary.ShellAPI.ShowPropertyWindow(plv.SelectedFiles); }
                }
            }
        }

        /// <summary>
        /// 表示を更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnUpdate_Click(object sender, EventArgs e)
        {
            // Refreshes only a focused browser list.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                // UpdateList(true) reloads the list.
                FLV.UpdateList(true);
            }
        }

        /// <summary>
        /// プロパティ編集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnEditProperty_Click(object sender, EventArgs e)
        {
            // Passes the browser's selected files to the shared _renameForm for editing.
            FileListView FLV = GetFLV();
            if (FLV != null)
            {
                //アクティブリストのファイルを新規リストにセット
                FLV.SelFilesToListView(_renameForm.renameList);
                // TargetList tells the form which list the edits apply to.
                _renameForm.TargetList = FLV;
                // The form is modal, so this handler waits until editing is finished.
                _renameForm.ShowDialog();
            }
        }
        #endregion

        #region "changeListPop"

        /// <summary>
        /// Keyboard handling for the list-switch popup: Ctrl+Tab moves down, Ctrl+Shift+Tab moves
        /// up, and Escape closes it.
        /// </summary>
        private void changeListPop_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Handles only Tab pressed together with Ctrl. Escape is checked in the next branch.
            if (e.KeyCode == Keys.Tab && e.Control == true)
            {
                // Shift reverses the direction.
                if (e.Shift == true)
                {
                    // SendKeys sends an Up arrow key press to the focused control.
                    SendKeys.Send("{UP}");
                }
                else
                {
                    // SendKeys sends a Down arrow key press to the focused control.
                    SendKeys.Send("{DOWN}");
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Tag is set to 1 before closing, recording that the popup was closed with Escape.
                changeListPop.Tag = 1;
                // Closes the popup.
                changeListPop.Close();
            }
        }
        #endregion
    }
}
