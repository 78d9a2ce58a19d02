/*
 * Holds the main window's menu and popup handlers for switching lists, comparing and syncing
 * directory lists, saving playlists, searching for audio, stepping through playback, setting the
 * play mode and column visibility, launching external tools, and opening the converter and
 * database windows. Two handlers work as a pair: the list-switch popup is built with each item's
 * ImageIndex and Tag, and its Closing handler later reads those same values to decide what to
 * focus. Playback handlers share `_chainPLV` (the playlist driving chained play), `_playMode` and
 * the player `BE`. Paired menu items are kept checked in step, and column choices are copied into
 * `prefData`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading;
using UtilityLibrary;

namespace SoundBrowser {
    public partial class MainForm : Form {

        //-------------------------------------------------------------------------------
        #region メンバー変数
        #endregion

        //-------------------------------------------------------------------------------
        private void mnChangeListPop_Click(object sender, EventArgs e) {
            // Rebuilds the switcher popup on every open, so it always matches the tabs and panels
            // that exist right now.
            changeListPop.Items.Clear();

            // Stays 0 when no list has focus, so the first item is preselected; with no browser
            // tabs that first item is the separator.
            int selectedIndex = 0;
            for (int num = 0; num < browserTabControl.TabCount; num++) {
                changeListPop.Items.Add(browserTabControl.TabPages[num].Text);
                // The browser tab's own image index is copied, and the Closing handler treats any
                // index other than 49, 25 or 102 as a directory tab, so these icons must not use
                // those three numbers.
                changeListPop.Items[changeListPop.Items.Count - 1].ImageIndex = browserTabControl.TabPages[num].ImageIndex;
                changeListPop.Items[changeListPop.Items.Count - 1].ImageTransparentColor = Color.White;
                // The Tag holds the TabPage itself, which the Closing handler casts back to select
                // that tab.
                changeListPop.Items[changeListPop.Items.Count - 1].Tag = browserTabControl.TabPages[num];
                // Assumes each tab page's first child control is the list view; the item for the
                // list that has focus becomes the preselected one.
                if (browserTabControl.TabPages[num].Controls[0].Focused) {
                    selectedIndex = changeListPop.Items.Count - 1;
                }
            }

            // Separators carry no Tag, so the Closing handler stops as soon as it reaches a
            // selected separator.
            ToolStripSeparator tsp = new ToolStripSeparator();
            changeListPop.Items.Add(tsp);

            for (int num = 0; num < playlistTabControl.TabCount; num++) {
                changeListPop.Items.Add(playlistTabControl.TabPages[num].Text);
                // Every playlist tab gets the fixed index 49, which the Closing handler uses to
                // recognise it as a playlist tab.
                changeListPop.Items[changeListPop.Items.Count - 1].ImageIndex = 49;
                changeListPop.Items[changeListPop.Items.Count - 1].ImageTransparentColor = Color.White;
                changeListPop.Items[changeListPop.Items.Count - 1].Tag = playlistTabControl.TabPages[num];
                if (playlistTabControl.TabPages[num].Controls[0].Focused) {
                    selectedIndex = changeListPop.Items.Count - 1;
                }
            }
            // The link and playlist tree entries are offered only while the side panel is shown,
            // and each one only while its own panel is visible.
            if (SubPanel.Visible) {
                ToolStripSeparator tsp2 = new ToolStripSeparator();
                changeListPop.Items.Add(tsp2);

                if (viewLinkPanel.Visible) {
                    changeListPop.Items.Add("リンク");
                    changeListPop.Items[changeListPop.Items.Count - 1].ImageIndex = 25;
                    changeListPop.Items[changeListPop.Items.Count - 1].ImageTransparentColor = Color.White;
                    // The string Tag only needs to be non-null so the Closing handler does not
                    // stop at this item; the tree to focus is picked later from the item text.
                    changeListPop.Items[changeListPop.Items.Count - 1].Tag = "link";
                    if (linkTree.Focused) {
                        selectedIndex = changeListPop.Items.Count - 1;
                    }
                }
                if (viewPlaylistPanel.Visible) {
                    changeListPop.Items.Add("プレイリスト");
                    // Index 102 goes to the tree branch of the Closing handler, like 25 above.
                    changeListPop.Items[changeListPop.Items.Count - 1].ImageIndex = 102;
                    changeListPop.Items[changeListPop.Items.Count - 1].ImageTransparentColor = Color.White;
                    changeListPop.Items[changeListPop.Items.Count - 1].Tag = "playlist";
                    if (playlistTree.Focused) {
                        selectedIndex = changeListPop.Items.Count - 1;
                    }
                }
            }

            // Selects the item for the list that has focus, so the centred popup opens with the
            // current list highlighted.
            changeListPop.Items[selectedIndex].Select();
            // The popup is centred on the form, using the form's outer size and the popup's size.
            changeListPop.Show(this, new Point(this.Width / 2 - changeListPop.Width / 2, this.Height / 2 - changeListPop.Height / 2));
        }
        //-------------------------------------------------------------------------------
        private void changeListPop_Closing(object sender, ToolStripDropDownClosingEventArgs e) {
            // A non-null Tag on the popup cancels the switch for one closing only; it is cleared
            // here so the next closing works normally.
            if (changeListPop.Tag != null) {
                changeListPop.Tag = null;
                return;
            }

            // Only the first selected item counts. If nothing is selected, the loop ends and focus
            // stays where it was.
            for (int num = 0; num < changeListPop.Items.Count; num++) {
                if (changeListPop.Items[num].Selected) {
                    // A selected item with a null Tag, such as a separator, ends the search
                    // without switching.
                    if (changeListPop.Items[num].Tag == null) {
                        break;
                    }
                    // Branching on the image index set when the menu was built: 49 is a playlist
                    // tab, 25 or 102 a tree, anything else a directory tab.
                    if (changeListPop.Items[num].ImageIndex == 49) {
                        //playlist tab
                        TabPage plTab = (TabPage)changeListPop.Items[num].Tag;
                        // The tab is selected before its list gets focus; focusing a control on a
                        // tab that is not showing would not make it visible.
                        playlistTabControl.SelectedTab = plTab;
                        playlistTabControl.SelectedTab.Controls[0].Focus();
                        return;
                    } else if (changeListPop.Items[num].ImageIndex == 25 || changeListPop.Items[num].ImageIndex == 102) {
                        //リンク・プレイリスト
                        if (changeListPop.Items[num].Text == "リンク") {
                            // Link and playlist items share the tree branch, so the item text
                            // chooses between them and must match the text given when the menu was
                            // built.
                            linkTree.Focus();
                        } else {
                            playlistTree.Focus();
                        }
                        return;
                    } else {
                        //directory tab
                        TabPage dirTab = (TabPage)changeListPop.Items[num].Tag;
                        // Directory tab: the Tag is cast back to the TabPage stored when the menu
                        // was built.
                        browserTabControl.SelectedTab = dirTab;
                        browserTabControl.SelectedTab.Controls[0].Focus();
                        return;
                    }
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void mnMultiSelect_Click(object sender, EventArgs e) {
            // An X keystroke is sent to whichever control has focus, but only while a file list or
            // playlist view is current. What X does is left to that view's own key handling.
            FileListView flv = GetFLV();
            if (flv != null) {
                SendKeys.Send("X");
            } else {
                PlayListView plv = GetPLV();
                if (plv != null) {
                    SendKeys.Send("X");
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void mnListSync_Click(object sender, EventArgs e) {
            // Only a tab whose first control is exactly `UtilityLibrary.Filer` is synced. The type
            // name is compared as a string, so a subclass of Filer would not match.
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
                Filer flr = (Filer)browserTabControl.SelectedTab.Controls[0];
                flr.SyncList();
            }
        }
        //-------------------------------------------------------------------------------
        private void mnCompareList_Click(object sender, EventArgs e) {
            // Uses the same exact type-name test as list sync, so the compare dialog opens only
            // for a Filer tab.
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer") {
                _compareForm.ShowDialog();
                if (_compareForm.DialogResult == DialogResult.OK) {
                    // Turns the dialog's radio buttons into a mode number: cpRd2 gives 1, cpRd3
                    // gives 2, cpRd4 gives 3, cpRd5 gives 4, and anything else gives 0. With cpRd4
                    // checked, CompareList(3) is called.
                    int mt;
                    mt = 0;
                    if (_compareForm.cpRd2.Checked) {
                        mt = 1;
                    } else if (_compareForm.cpRd3.Checked) {
                        mt = 2;
                    } else if (_compareForm.cpRd4.Checked) {
                        mt = 3;
                    } else if (_compareForm.cpRd5.Checked) {
                        mt = 4;
                    }
                    Filer flr = (Filer)browserTabControl.SelectedTab.Controls[0];
                    flr.CompareList(mt);
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void MainForm_Shown(object sender, EventArgs e) {
            // A non-null Tag on a browser tab marks a saved selection still waiting to be
            // restored. It is restored once, when the form first shows, and the Tag is cleared so
            // it is not restored again.
            if (browserTabControl.SelectedTab.Tag != null) {
                MultiColumn mcr = (MultiColumn)browserTabControl.SelectedTab.Controls[0];
                mcr.RecoverSelection();
                browserTabControl.SelectedTab.Tag = null;
            }
        }
        //-------------------------------------------------------------------------------
        private void browserTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            // Restores a tab's waiting selection the first time the tab is brought to the front.
            // SelectedTab can be null when the control has no tabs, which is why it is checked
            // first.
            if (browserTabControl.SelectedTab != null && browserTabControl.SelectedTab.Tag != null) {
                MultiColumn mcr = (MultiColumn)browserTabControl.SelectedTab.Controls[0];
                mcr.RecoverSelection();
                browserTabControl.SelectedTab.Tag = null;
            }
        }
        //-------------------------------------------------------------------------------
        private void mnSavePlaylist_Click(object sender, EventArgs e) {
            PlayListView plView = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
            if (plView != null) {
                // A playlist already saved to a file that still exists is saved straight back to
                // that path with no prompt. Only an unsaved playlist, or one whose file is gone,
                // asks for a name.
                string path = plView.PlaylistPath;
                if (File.Exists(path) == false) {
                    _inputForm.Text = "プレイリストの保存";
                    _inputForm.messageLabel.Text = "プレイリストの名前を入力してください";
                    // The current tab title is offered as the default name.
                    _inputForm.inputTextBox.Text = playlistTabControl.SelectedTab.Text;
                    _inputForm.ShowDialog();

                    // Cancel, or a name that is blank after trimming, leaves the playlist unsaved.
                    if (_inputForm.DialogResult == DialogResult.OK && _inputForm.inputTextBox.Text.Trim() != "") {
                        // Builds the file path as `playlist\<name>.xml` beside the program. For
                        // example, the name " Rock " becomes `<exe folder>\playlist\Rock.xml`, and
                        // the tab is renamed to "Rock".
                        path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "playlist") + Path.DirectorySeparatorChar + _inputForm.inputTextBox.Text.Trim() + ".xml";
                        if (File.Exists(path)) {
                            DialogResult dr = MessageBox.Show("同じ名前のプレイリストが存在します。"
                                + Environment.NewLine + "上書きしてもよろしいですか?", "上書きの確認", MessageBoxButtons.YesNo);
                            // Answering No stops the save and leaves the existing file and the tab
                            // title as they were.
                            if (dr == DialogResult.No) {
                                return;
                            } else {
                                //保存
                                if (plView.SavePlaylist(path)) {
                                    // Image index 49 is the playlist icon also used in the
                                    // switcher popup. AddLink receives the tab title before the
                                    // rename on the next line.
                                    playlistTree.AddLink(path, playlistTabControl.SelectedTab.Text, null, 49, true);
                                    playlistTabControl.SelectedTab.Text = _inputForm.inputTextBox.Text.Trim();
                                    ShowCaution("プレイリストを保存しました", Color.DarkGreen, 3000);
                                }
                                // The overwrite path finishes its own save here, so it does not
                                // also run the shared save below.
                                return;
                            }
                        } else {
                            // For a new name, the tab is renamed before the shared save below, so
                            // AddLink gets the new title.
                            playlistTabControl.SelectedTab.Text = _inputForm.inputTextBox.Text.Trim();
                        }
                    } else {
                        return;
                    }
                }

                // Shared save for both an existing file and a newly named one. The tree link and
                // the confirmation message appear only when SavePlaylist returns true.
                if (plView.SavePlaylist(path)) {
                    playlistTree.AddLink(path, playlistTabControl.SelectedTab.Text, null, 49, true);
                    ShowCaution("プレイリストを保存しました", Color.DarkGreen, 3000);
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void mnSavePlaylistAs_Click(object sender, EventArgs e) {
            PlayListView plView = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
            if (plView != null) {
                // Unlike plain save, this always asks for a name, even when the playlist already
                // has a file. If the dialog is confirmed, this starting path is replaced by the
                // path built from the new name.
                string path = plView.PlaylistPath;
                _inputForm.Text = "プレイリストの保存";
                _inputForm.messageLabel.Text = "プレイリストの名前を入力してください";
                _inputForm.inputTextBox.Text = playlistTabControl.SelectedTab.Text;
                _inputForm.ShowDialog();

                // Cancel or a blank name ends the command without saving.
                if (_inputForm.DialogResult == DialogResult.OK && _inputForm.inputTextBox.Text.Trim() != "") {
                    // Same naming rule as plain save: the trimmed name plus `.xml`, in the
                    // `playlist` folder beside the program.
                    path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "playlist") + Path.DirectorySeparatorChar + _inputForm.inputTextBox.Text.Trim() + ".xml";
                    if (File.Exists(path)) {
                        DialogResult dr = MessageBox.Show("同じ名前のプレイリストが存在します。"
                            + Environment.NewLine + "上書きしてもよろしいですか?", "上書きの確認", MessageBoxButtons.YesNo);
                        if (dr == DialogResult.No) {
                            return;
                        } else {
                            //保存
                            if (plView.SavePlaylist(path)) {
                                // Overwrite confirmed: saves, registers the link with the title as
                                // it was before the rename, renames the tab, and then returns.
                                playlistTree.AddLink(path, playlistTabControl.SelectedTab.Text, null, 49, true);
                                playlistTabControl.SelectedTab.Text = _inputForm.inputTextBox.Text.Trim();
                                ShowCaution("プレイリストを保存しました", Color.DarkGreen, 3000);
                            }
                            return;
                        }
                    } else {
                        // The tab is renamed first so the shared save below registers the link
                        // under the new title.
                        playlistTabControl.SelectedTab.Text = _inputForm.inputTextBox.Text.Trim();
                    }
                } else {
                    return;
                }

                // Reached only for a name with no existing file. The link and the message depend
                // on SavePlaylist returning true.
                if (plView.SavePlaylist(path)) {
                    playlistTree.AddLink(path, playlistTabControl.SelectedTab.Text, null, 49, true);
                    ShowCaution("プレイリストを保存しました", Color.DarkGreen, 3000);
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void playlistTree_OpenLink(object sender, string FileName) {
            // Opening a link in the playlist tree loads that file through AddPlaylist, using the
            // file name the tree passes in.
            AddPlaylist(FileName);
        }
        //-------------------------------------------------------------------------------
        private void MainForm_Activated(object sender, EventArgs e) {
            // Turns the input method editor off each time the window is activated, so typed keys
            // reach the lists as plain characters.
            this.ImeMode = ImeMode.Off;
        }
        //-------------------------------------------------------------------------------
        private void playlistTree_DropFiles(object sender, TreeNode TargetNode, string[] FileNames, ref bool AcceptDrop) {
            // Always refuses drops, so no file dragged onto the playlist tree is accepted.
            AcceptDrop = false;
        }
        //-------------------------------------------------------------------------------
        private void mnSearchAudio_Click(object sender, EventArgs e) {
            FileListView flview = GetFLV();
            // The current folder is added to the search history only for a real folder; a root of
            // "HOME" is left out.
            if (flview != null && flview.Root != "HOME") {
                // Removes any earlier copy of the folder, ignoring case, so it is moved to the top
                // instead of appearing twice.
                for (int num = 0; num < _searchForm.folderCombo.Items.Count; num++) {
                    if (String.Compare((string)_searchForm.folderCombo.Items[num], flview.Root, true) == 0) {
                        _searchForm.folderCombo.Items.RemoveAt(num);
                        break;
                    }
                }

                _searchForm.folderCombo.Items.Insert(0, flview.Root);
                // Keeps at most 20 history entries by dropping the oldest from the end. For
                // example, with 20 entries, inserting a 21st removes the last one.
                while (_searchForm.folderCombo.Items.Count > 20) {
                    _searchForm.folderCombo.Items.RemoveAt(_searchForm.folderCombo.Items.Count - 1);
                }
                _searchForm.folderCombo.Text = flview.Root;
            }
            if (_searchForm.ShowDialog() == DialogResult.OK) {
                // A search text that is blank after trimming does nothing, even after OK.
                if (_searchForm.searchTextBox.Text.Trim() != "") {
                    PlayListView plview = null;
                    if (_searchForm.newPlaylistChk.Checked) {
                        // A new playlist is appended as the last tab, so that tab is selected and
                        // titled as the search result.
                        plview = AddPlaylist();
                        playlistTabControl.SelectedIndex = playlistTabControl.TabCount - 1;
                        playlistTabControl.TabPages[playlistTabControl.TabCount - 1].Text = "検索結果";
                    } else {
                        plview = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
                    }
                    // The number of files before the search is recorded so that only newly added
                    // files are reported later.
                    int befCount = plview.AudioFiles.Count;
                    if (_searchForm.databaseRd.Checked) {
                        int selectedIndex = -1;
                        // Finds the database whose file name, without folder and extension, equals
                        // the combo text. If none matches, -1 is passed on.
                        for (int num = 0; num < _databaseList.Count; num++) {
                            if (System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(_databaseList[num].DatabaseName), null) == _searchForm.databaseCombo.Text) {
                                selectedIndex = num;
                                break;
                            }
                        }
                        // The progress dialog is shown only when the search start returns true;
                        // the search adds its results to `plview`.
                        if (_progressForm.SearchAudioFromDatabase(selectedIndex, _searchForm.searchTextBox.Text, plview)) {
                            _progressForm.ShowDialog();
                        }
                    } else {
                        if (_progressForm.SearchAudioFromDirectory(_searchForm.folderCombo.Text.Trim(), _searchForm.searchTextBox.Text,
                                _searchForm.subChk.Checked, _searchForm.tagChk.Checked, plview)) {
                            _progressForm.ShowDialog();
                        }
                    }
                    // The count is taken after the modal progress dialog closes. For example, 12
                    // files before and 30 after reports 18 found.
                    int aftCount = plview.AudioFiles.Count - befCount;
                    ShowCaution(aftCount.ToString() + "個のオーディオファイルが見つかりました", Color.DarkGreen, 3000);
                }
            }
        }

        //-------------------------------------------------------------------------------
        private void mnNext_Click(object sender, EventArgs e) {
            //再生対象のファイルを取得
            if (_chainPLV != null) {
                // With chained play on, the playlist moves to its next file. False means there is
                // nothing left to play, so playback is stopped and the seek bar is left full.
                if (mnNoChainPlay.Checked == false) {
                    if (_chainPLV.GetNextPlayFile(_playMode) == false) {
                        playTimer.Enabled = false;
                        stripSeekBar.Bar.Value = stripSeekBar.Bar.MaxValue;
                        // The bar value is divided by 100.0 before formatting. For example, a
                        // MaxValue of 18000 is formatted as 180.0 and shown as both the elapsed
                        // and the total time.
                        string maxTimeStr = MyUtil.ConvertTime(stripSeekBar.Bar.MaxValue / 100.0);
                        this.timeLabel.Text = maxTimeStr + " / " + maxTimeStr;
                        BE.Stop();
                    }
                } else {
                    //chain playを止めて最後まで再生
                    if (_playMode == PlayListView.PlayMode.pmLoop || _playMode == PlayListView.PlayMode.pmLoopRandom) {
                        BE.CurrentTime = 0;
                    } else {
                        playTimer.Enabled = false;
                        stripSeekBar.Bar.Value = stripSeekBar.Bar.MaxValue;
                        string maxTimeStr = MyUtil.ConvertTime(stripSeekBar.Bar.MaxValue / 100.0);
                        this.timeLabel.Text = maxTimeStr + " / " + maxTimeStr;
                        BE.Stop();
                        _chainPLV.ResetImageIndex();
                    }
                }
            } else {
                //playlist外
                if (_playMode == PlayListView.PlayMode.pmLoop || _playMode == PlayListView.PlayMode.pmLoopRandom) {
                    BE.CurrentTime = 0;
                } else {
                    playTimer.Enabled = false;
                    stripSeekBar.Bar.Value = stripSeekBar.Bar.MaxValue;
                    string maxTimeStr = MyUtil.ConvertTime(stripSeekBar.Bar.MaxValue / 100.0);
                    this.timeLabel.Text = maxTimeStr + " / " + maxTimeStr;
                    BE.Stop();
                }
            }
        }

        //-------------------------------------------------------------------------------
        private void mnBack_Click(object sender, EventArgs e) {
            // Moves to the previous file only within the first 0.5 of playback while chained play
            // is on. Later than that, Back just rewinds the current file.
            if (_chainPLV != null && BE.CurrentTime <= 0.5 && mnNoChainPlay.Checked == false) {
                if (_chainPLV.GetBackPlayFile(_playMode) == false) {
                    // When the playlist has no previous file, the current file is rewound instead.
                    BE.CurrentTime = 0;
                }
            } else {
                BE.CurrentTime = 0;
            }
        }

        //-------------------------------------------------------------------------------
        private void mnPlayPLV_Click(object sender, EventArgs e) {
            PlayListView plView = (PlayListView)playlistTabControl.SelectedTab.Controls[0];
            // An empty playlist does nothing and leaves any current chain as it is.
            if (plView.AudioFiles.Count != 0) {
                if (_chainPLV != null) {
                    // The old chain's image index is reset before `_chainPLV` moves to the new
                    // list.
                    _chainPLV.ResetImageIndex();
                }
                _chainPLV = plView;
                // Plays the first entry. If it cannot be played, the playlist moves on to the next
                // file according to the current play mode.
                if (PlayAudioFile(plView.AudioFiles[0].FileName)) {
                    plView.SetFirstPlayIndex(0);
                } else {
                    plView.GetNextPlayFile(_playMode);
                }
            }
        }

        //-------------------------------------------------------------------------------
        private void mnAudioLoop_Click(object sender, EventArgs e) {
            // A loop item, its second copy or the notify-menu item toggles the state based on
            // mnAudioLoop and writes it to both loop items. The notify item is not set here.
            if (sender == mnAudioLoop || sender == mnAudioLoop2 || sender == mnNotifyLoop) {
                if (mnAudioLoop.Checked) {
                    mnAudioLoop.Checked = false;
                    mnAudioLoop2.Checked = false;
                } else {
                    mnAudioLoop.Checked = true;
                    mnAudioLoop2.Checked = true;
                }
            } else if (sender == mnAudioRandom || sender == mnAudioRandom2 || sender == mnNotifyRandom) {
                // The random items work the same way, with mnAudioRandom deciding the new state.
                if (mnAudioRandom.Checked) {
                    mnAudioRandom.Checked = false;
                    mnAudioRandom2.Checked = false;
                } else {
                    mnAudioRandom.Checked = true;
                    mnAudioRandom2.Checked = true;
                }
            }
            //Modeを設定
            if (mnAudioLoop.Checked && mnAudioRandom.Checked) {
                this._playMode = PlayListView.PlayMode.pmLoopRandom;
            } else if (mnAudioLoop.Checked && mnAudioRandom.Checked == false) {
                this._playMode = PlayListView.PlayMode.pmLoop;
            } else if (mnAudioLoop.Checked == false && mnAudioRandom.Checked) {
                this._playMode = PlayListView.PlayMode.pmRandom;
            } else {
                this._playMode = PlayListView.PlayMode.pmNormal;
            }
        }

        //-------------------------------------------------------------------------------
        private void mnHelp_Click(object sender, EventArgs e) {
            // Looks for `help.chm` beside the program. If the file is missing, nothing happens.
            string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "help.chm");
            if (File.Exists(path)) {
                try {
                    // Opens the file through the shell's file association. A launch failure is
                    // shown as a message box instead of being thrown.
                    Process.Start(path);
                } catch (System.ComponentModel.Win32Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //-------------------------------------------------------------------------------
        private void mnAbout_Click(object sender, EventArgs e) {
            _aboutForm.ShowDialog();
        }

        //-------------------------------------------------------------------------------
        private void mnOpenApp1_Click(object sender, EventArgs e) {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            // The menu item's ToolTipText holds the program to launch. An empty ToolTipText or a
            // path that does not exist does nothing.
            if (tsmi.ToolTipText.Length > 0) {
                string appName = tsmi.ToolTipText;
                if (File.Exists(appName) == false) {
                    return;
                }
                // Selected files come from the current file list if there is one, and otherwise
                // from the current playlist view.
                FileListView flview = GetFLV();
                if (flview != null) {
                    // Each file is quoted and followed by a space, so names with spaces stay
                    // single arguments. For example, a.mp3 and b c.wav become `"a.mp3" "b c.wav" `
                    // with a trailing space.
                    StringBuilder sb = new StringBuilder();
                    foreach (string file in flview.SelectedFiles) {
                        sb.Append("\"");
                        sb.Append(file);
                        sb.Append("\" ");
                    }
                    try {
                        // A launch failure is shown in a message box.
                        Process.Start(appName, sb.ToString());
                    } catch (System.ComponentModel.Win32Exception ex) {
                        MessageBox.Show(ex.Message);
                    }
                } else {
                    PlayListView plView = GetPLV();
                    if (plView != null) {
                        StringBuilder sb = new StringBuilder();
                        foreach (string file in plView.SelectedFiles) {
                            sb.Append("\"");
                            sb.Append(file);
                            sb.Append("\" ");
                        }
                        try {
                            Process.Start(appName, sb.ToString());
                        } catch (System.ComponentModel.Win32Exception ex) {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
        }
        //-------------------------------------------------------------------------------
        private void mnViewTimeCol_Click(object sender, EventArgs e) {
            // "All columns" from either menu copy checks every column item in both copies; it
            // never unchecks any.
            if (sender == mnViewAllCol || sender == mnViewAllCol2) {
                this.mnViewTimeCol.Checked = true;
                this.mnViewArtistCol.Checked = true;
                this.mnViewAlbumCol.Checked = true;
                this.mnViewYearCol.Checked = true;
                this.mnViewCommentCol.Checked = true;
                this.mnViewBitCol.Checked = true;
                this.mnViewRateCol.Checked = true;
                this.mnViewChannelCol.Checked = true;
                this.mnViewSizeCol.Checked = true;
                this.mnViewDateCol.Checked = true;
                this.mnViewPathCol.Checked = true;

                this.mnViewTimeCol2.Checked = true;
                this.mnViewArtistCol2.Checked = true;
                this.mnViewAlbumCol2.Checked = true;
                this.mnViewYearCol2.Checked = true;
                this.mnViewCommentCol2.Checked = true;
                this.mnViewBitCol2.Checked = true;
                this.mnViewRateCol2.Checked = true;
                this.mnViewChannelCol2.Checked = true;
                this.mnViewSizeCol2.Checked = true;
                this.mnViewDateCol2.Checked = true;
                this.mnViewPathCol2.Checked = true;
            } else if (sender == mnViewTimeCol || sender == mnViewTimeCol2) {
                // Each column item is toggled from its first copy's state and then copied to the
                // second copy, so a click on either copy leaves both the same.
                mnViewTimeCol.Checked = !mnViewTimeCol.Checked;
                mnViewTimeCol2.Checked = mnViewTimeCol.Checked;
            } else if (sender == mnViewArtistCol || sender == mnViewArtistCol2) {
                mnViewArtistCol.Checked = !mnViewArtistCol.Checked;
                mnViewArtistCol2.Checked = mnViewArtistCol.Checked;
            } else if (sender == mnViewAlbumCol || sender == mnViewAlbumCol2) {
                mnViewAlbumCol.Checked = !mnViewAlbumCol.Checked;
                mnViewAlbumCol2.Checked = mnViewAlbumCol.Checked;
            } else if (sender == mnViewYearCol || sender == mnViewYearCol2) {
                mnViewYearCol.Checked = !mnViewYearCol.Checked;
                mnViewYearCol2.Checked = mnViewYearCol.Checked;
            } else if (sender == mnViewCommentCol || sender == mnViewCommentCol2) {
                mnViewCommentCol.Checked = !mnViewCommentCol.Checked;
                mnViewCommentCol2.Checked = mnViewCommentCol.Checked;
            } else if (sender == mnViewBitCol || sender == mnViewBitCol2) {
                mnViewBitCol.Checked = !mnViewBitCol.Checked;
                mnViewBitCol2.Checked = mnViewBitCol.Checked;
            } else if (sender == mnViewRateCol || sender == mnViewRateCol2) {
                mnViewRateCol.Checked = !mnViewRateCol.Checked;
                mnViewRateCol2.Checked = mnViewRateCol.Checked;
            } else if (sender == mnViewChannelCol || sender == mnViewChannelCol2) {
                mnViewChannelCol.Checked = !mnViewChannelCol.Checked;
                mnViewChannelCol2.Checked = mnViewChannelCol.Checked;
            } else if (sender == mnViewSizeCol || sender == mnViewSizeCol2) {
                mnViewSizeCol.Checked = !mnViewSizeCol.Checked;
                mnViewSizeCol2.Checked = mnViewSizeCol.Checked;
            } else if (sender == mnViewDateCol || sender == mnViewDateCol2) {
                mnViewDateCol.Checked = !mnViewDateCol.Checked;
                mnViewDateCol2.Checked = mnViewDateCol.Checked;
            } else if (sender == mnViewPathCol || sender == mnViewPathCol2) {
                mnViewPathCol.Checked = !mnViewPathCol.Checked;
                mnViewPathCol2.Checked = mnViewPathCol.Checked;
            }

            // The updated visibility is applied to every playlist view in `_plvList`, not just the
            // current one. The eleven flags are passed in the order SetColumnVisible expects.
            foreach (PlayListView plView in _plvList) {
                plView.SetColumnVisible(this.mnViewTimeCol.Checked, this.mnViewArtistCol.Checked, this.mnViewAlbumCol.Checked,
                    this.mnViewYearCol.Checked, this.mnViewCommentCol.Checked, this.mnViewBitCol.Checked, this.mnViewRateCol.Checked,
                    this.mnViewChannelCol.Checked, this.mnViewSizeCol.Checked, this.mnViewDateCol.Checked, this.mnViewPathCol.Checked);
            }

            // The choices are copied into `prefData` so they can be stored with the other
            // preferences.
            prefData.columnViewAlbum = mnViewAlbumCol.Checked;
            prefData.columnViewArtist = mnViewArtistCol.Checked;
            prefData.columnViewBit = mnViewBitCol.Checked;
            prefData.columnViewChannel = mnViewChannelCol.Checked;
            prefData.columnViewComment = mnViewCommentCol.Checked;
            prefData.columnViewDate = mnViewDateCol.Checked;
            prefData.columnViewRate = mnViewRateCol.Checked;
            prefData.columnViewSize = mnViewSizeCol.Checked;
            prefData.columnViewTime = mnViewTimeCol.Checked;
            prefData.columnViewYear = mnViewYearCol.Checked;
            prefData.columnViewPath = mnViewPathCol.Checked;
        }

        //-------------------------------------------------------------------------------
        private void mnConvert_Click(object sender, EventArgs e) {
            // Files to convert come from the current file list's selection, or else from the
            // current playlist view's selection.
            List<string> fileList = new List<string>();
            FileListView flv = GetFLV();
            if (flv != null) {
                if (flv.SelectedCount != 0) {
                    foreach (string file in flv.SelectedFiles) {
                        fileList.Add(file);
                    }
                }
            } else {
                PlayListView plv = GetPLV();
                if (plv != null && plv.SelectedCount != 0) {
                    foreach (string file in plv.SelectedFiles) {
                        fileList.Add(file);
                    }
                }
            }
            // With no selection, the converter is not opened.
            if (fileList.Count == 0) {
                return;
            }
            // Clears the converter's list before loading, so files from an earlier run are not
            // carried over.
            _convertForm.formatList.ClearAll(false);
            // The output folder defaults to the folder of the first selected file.
            _convertForm.pathTextBox.Text = Path.GetDirectoryName(fileList[0]);
            _convertForm.formatList.AddFiles(fileList, false);
            _convertForm.ShowDialog();
        }

        //-------------------------------------------------------------------------------
        private void mnDatabase_Click(object sender, EventArgs e) {
            // Refreshes the database menu before showing the window. The window is opened
            // modeless, so the main form stays usable.
            _databaseForm.SetDatabaseMenu();
            _databaseForm.Show();
        }

    }
}
