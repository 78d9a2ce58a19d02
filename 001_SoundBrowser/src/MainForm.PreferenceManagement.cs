/*
 * Saves the main window's settings, dialog states, trees, tabs and playlists to one XML file,
 * taken from live controls and from the shared prefData object. SavePreference opens the file next
 * to the executable and writes a single preference root. Under it come a flat form element of
 * scalar settings, link and playlink elements for the two link trees, a browser element for the
 * browser tabs, and a playlist element holding every playlist tab with its entries. Before
 * writing, it copies the playlist column widths from the first playlist tab into prefData, so
 * those prefData fields stay updated after the call. Any exception while writing is discarded, and
 * the writer is closed either way.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using UtilityLibrary;


namespace SoundBrowser
{
    public partial class MainForm : Form
    {
        //****************************************************************
        //* 設定保存
        //****************************************************************
        private void SavePreference()
        {
            // The target path replaces the executable's extension, so C:\Tools\SoundBrowser.exe
            // becomes C:\Tools\SoundBrowser.config. The writer is built before the try block, so a
            // failure to create or overwrite this file propagates to the caller and is not
            // swallowed by the catch below. The output is UTF-16 text because Encoding.Unicode is
            // passed.
            XmlTextWriter xtw = new XmlTextWriter(Path.ChangeExtension(Application.ExecutablePath, ".config"), System.Text.Encoding.Unicode);
            // Every write from here on sits inside this try. If one of them throws, nothing after
            // it is written, the empty catch discards the exception, and the finally still closes
            // the writer, which can leave a partly written document on disk.
            try
            {
                xtw.WriteStartDocument();

                // Formatting is set after the XML declaration but before the first element, so all
                // elements written after this point are indented.
                xtw.Formatting = Formatting.Indented;
                xtw.WriteComment("Preference Data");

                // The preference root stays open until the second-to-last WriteEndElement near the
                // end. The form element opened next holds only flat name/value elements and is
                // closed once the hotkeys have been written.
                xtw.WriteStartElement("preference");
                xtw.WriteStartElement("form");
                // The window position and size come straight from the form's Top, Left, Width and
                // Height. Whether the window was maximized is recorded separately in maxWindow
                // further down.
                xtw.WriteElementString("mainFormTop", Top.ToString());
                xtw.WriteElementString("mainFormLeft", Left.ToString());                
                xtw.WriteElementString("mainFormWidth", Width.ToString());
                xtw.WriteElementString("mainFormHeight", Height.ToString());
                xtw.WriteElementString("browserHeight", browserPanel.Height.ToString());
                xtw.WriteElementString("linkWidth", SubPanel.Width.ToString());
                // Unlike the surrounding values, linkHeight is read from prefData rather than from
                // a control, so it holds whatever prefData last stored.
                xtw.WriteElementString("linkHeight", prefData.linkHeight.ToString());
                xtw.WriteElementString("renameFormWidth", _renameForm.Width.ToString());
                xtw.WriteElementString("renameFormHeight", _renameForm.Height.ToString());
                xtw.WriteElementString("renameTabWidth", _renameForm.renameTabControl.Width.ToString());
                xtw.WriteElementString("renameTabIndex", _renameForm.renameTabControl.SelectedIndex.ToString());
                // Columns 0 to 4 are indexed directly. If renameList has fewer than five columns,
                // this throws, the catch swallows it, and every later setting is missing from the
                // file.
                xtw.WriteElementString("renameListColWidth0", _renameForm.renameList.Columns[0].Width.ToString());
                xtw.WriteElementString("renameListColWidth1", _renameForm.renameList.Columns[1].Width.ToString());
                xtw.WriteElementString("renameListColWidth2", _renameForm.renameList.Columns[2].Width.ToString());
                xtw.WriteElementString("renameListColWidth3", _renameForm.renameList.Columns[3].Width.ToString());
                xtw.WriteElementString("renameListColWidth4", _renameForm.renameList.Columns[4].Width.ToString());
                // The add-mode radio group is stored as an index: addRd2 gives 1, addRd3 gives 2,
                // and anything else, including the first option or no selection, gives 0. With
                // addRd3 checked, "2" is written.
                int _tmpRd = 0;
                if (_renameForm.addRd2.Checked) _tmpRd = 1;
                else if (_renameForm.addRd3.Checked) _tmpRd = 2;
                xtw.WriteElementString("renameAddType", _tmpRd.ToString());
                // These text box contents are written exactly as typed, without any check that
                // they parse as numbers.
                xtw.WriteElementString("renameAddCnt1", _renameForm.addCnt1.Text);
                xtw.WriteElementString("renameAddCnt2", _renameForm.addCnt2.Text);
                xtw.WriteElementString("renameAddCnt3", _renameForm.addCnt3.Text);
                xtw.WriteElementString("renameAddCnt4", _renameForm.addCnt4.Text);
                xtw.WriteElementString("renameAddCnt5", _renameForm.addCnt5.Text);
                xtw.WriteElementString("renameAddCnt6", _renameForm.addCnt6.Text);
                // The same variable is reset before reuse. The delete-mode group only tells its
                // two states apart: delRd2 gives 1, and anything else gives 0.
                _tmpRd = 0;
                if (_renameForm.delRd2.Checked) _tmpRd = 1;
                xtw.WriteElementString("renameDelType", _tmpRd.ToString());
                xtw.WriteElementString("renameDelCnt1", _renameForm.delCnt1.Text);
                xtw.WriteElementString("renameDelCnt2", _renameForm.delCnt2.Text);
                xtw.WriteElementString("renameDelCnt3", _renameForm.delCnt3.Text);
                xtw.WriteElementString("renameDelCnt4", _renameForm.delCnt4.Text);
                // The change-mode group maps chgRd2 to chgRd6 onto 1 to 5, checked in that order,
                // with 0 when none of them is checked. With chgRd5 checked, "4" is written.
                _tmpRd = 0;
                if (_renameForm.chgRd2.Checked) _tmpRd = 1;
                else if (_renameForm.chgRd3.Checked) _tmpRd = 2;
                else if (_renameForm.chgRd4.Checked) _tmpRd = 3;
                else if (_renameForm.chgRd5.Checked) _tmpRd = 4;
                else if (_renameForm.chgRd6.Checked) _tmpRd = 5;                
                xtw.WriteElementString("renameChgType", _tmpRd.ToString());
                xtw.WriteElementString("renameChgCnt1", _renameForm.chgCnt1.Text);
                xtw.WriteElementString("renameChgCnt2", _renameForm.chgCnt2.Text);
                xtw.WriteElementString("renameInpCnt2", _renameForm.inpCnt2.Text);
                xtw.WriteElementString("renameInpCnt3", _renameForm.inpCnt3.Text);                
                // Boolean values are written through bool.ToString, so they appear as "True" or
                // "False".
                xtw.WriteElementString("renameInpChk", _renameForm.inpChk.Checked.ToString());
                xtw.WriteElementString("renameInpChk2", _renameForm.inpChk2.Checked.ToString());
                
                // The database window's size comes first, then each column width, then each
                // column's visibility flag from databaseList. The Name column has a width but no
                // visibility element.
                xtw.WriteElementString("databaseFormWidth", _databaseForm.Width.ToString());
                xtw.WriteElementString("databaseFormHeight", _databaseForm.Height.ToString());                
                xtw.WriteElementString("dbColWidthName", _databaseForm.databaseList.ColumnWidthName.ToString());
                xtw.WriteElementString("dbColWidthAlbum", _databaseForm.databaseList.ColumnWidthAlbum.ToString());
                xtw.WriteElementString("dbColWidthArtist", _databaseForm.databaseList.ColumnWidthArtist.ToString());
                xtw.WriteElementString("dbColWidthBit", _databaseForm.databaseList.ColumnWidthBit.ToString());
                xtw.WriteElementString("dbColWidthChannel", _databaseForm.databaseList.ColumnWidthChannel.ToString());
                xtw.WriteElementString("dbColWidthComment", _databaseForm.databaseList.ColumnWidthComment.ToString());
                xtw.WriteElementString("dbColWidthDate", _databaseForm.databaseList.ColumnWidthDate.ToString());
                xtw.WriteElementString("dbColWidthRate", _databaseForm.databaseList.ColumnWidthRate.ToString());
                xtw.WriteElementString("dbColWidthSize", _databaseForm.databaseList.ColumnWidthSize.ToString());
                xtw.WriteElementString("dbColWidthTime", _databaseForm.databaseList.ColumnWidthTime.ToString());
                xtw.WriteElementString("dbColWidthYear", _databaseForm.databaseList.ColumnWidthYear.ToString());
                xtw.WriteElementString("dbColWidthPath", _databaseForm.databaseList.ColumnWidthPath.ToString());
                xtw.WriteElementString("dbColViewAlbum", _databaseForm.databaseList.ColumnViewAlbum.ToString());
                xtw.WriteElementString("dbColViewArtist", _databaseForm.databaseList.ColumnViewArtist.ToString());
                xtw.WriteElementString("dbColViewBit", _databaseForm.databaseList.ColumnViewBit.ToString());
                xtw.WriteElementString("dbColViewChannel", _databaseForm.databaseList.ColumnViewChannel.ToString());
                xtw.WriteElementString("dbColViewComment", _databaseForm.databaseList.ColumnViewComment.ToString());
                xtw.WriteElementString("dbColViewDate", _databaseForm.databaseList.ColumnViewDate.ToString());
                xtw.WriteElementString("dbColViewRate", _databaseForm.databaseList.ColumnViewRate.ToString());
                xtw.WriteElementString("dbColViewSize", _databaseForm.databaseList.ColumnViewSize.ToString());
                xtw.WriteElementString("dbColViewTime", _databaseForm.databaseList.ColumnViewTime.ToString());
                xtw.WriteElementString("dbColViewYear", _databaseForm.databaseList.ColumnViewYear.ToString());
                xtw.WriteElementString("dbColViewPath", _databaseForm.databaseList.ColumnViewPath.ToString());

                // These record the search dialog's checkbox states, whether the database radio
                // button is selected, and the database combo's current text.
                xtw.WriteElementString("searchSubCheck", _searchForm.subChk.Checked.ToString());                
                xtw.WriteElementString("searchTagCheck", _searchForm.tagChk.Checked.ToString());
                xtw.WriteElementString("searchNewCheck", _searchForm.newPlaylistChk.Checked.ToString());
                // Only databaseRd's state is stored. A value of False stands for the other choice
                // in its radio group.
                xtw.WriteElementString("searchDatabaseCheck", _searchForm.databaseRd.Checked.ToString());
                xtw.WriteElementString("searchDatabaseName", _searchForm.databaseCombo.Text);
                
                // multiColumnCount is taken from prefData and not from an open MultiColumn tab.
                // Each tab writes its own column count later, in the browser section.
                xtw.WriteElementString("multiColumnCount", prefData.multiColumnCount.ToString());

                // The hidden-file and audio-only filters are stored as the Checked state of their
                // menu items.
                xtw.WriteElementString("showHidden", mnShowHidden.Checked.ToString());
                xtw.WriteElementString("showAudioOnly", mnShowAudioOnly.Checked.ToString());
                // The filer column widths come from prefData. The filer column visibility flags,
                // in contrast, are read from the view menu items.
                xtw.WriteElementString("filerNameWidth", prefData.filerNameWidth.ToString());
                xtw.WriteElementString("filerSizeWidth", prefData.filerSizeWidth.ToString());
                xtw.WriteElementString("filerTypeWidth", prefData.filerTypeWidth.ToString());
                xtw.WriteElementString("filerDateWidth", prefData.filerDateWidth.ToString());
                xtw.WriteElementString("filerSizeView", mnViewColSize.Checked.ToString());
                xtw.WriteElementString("filerTypeView", mnViewColType.Checked.ToString());
                xtw.WriteElementString("filerDateView", mnViewColDate.Checked.ToString());
                xtw.WriteElementString("filerByteView", mnViewByte.Checked.ToString());

                // The first playlist tab's first control is cast to PlayListView and used as the
                // source of playlist column widths. This needs at least one playlist tab whose
                // first child is a PlayListView; otherwise the exception is caught and the rest of
                // the file is lost.
                PlayListView plv = (PlayListView)playlistTabControl.TabPages[0].Controls[0];
                // The widths are copied into prefData before they are written. As a result,
                // prefData also reflects the live widths once this method returns, and not only
                // the file.
                prefData.columnWidthName = plv.ColumnWidthName;
                prefData.columnWidthAlbum = plv.ColumnWidthAlbum;
                prefData.columnWidthArtist = plv.ColumnWidthArtist;
                prefData.columnWidthBit = plv.ColumnWidthBit;
                prefData.columnWidthChannel = plv.ColumnWidthChannel;
                prefData.columnWidthComment = plv.ColumnWidthComment;
                prefData.columnWidthDate = plv.ColumnWidthDate;
                prefData.columnWidthRate = plv.ColumnWidthRate;
                prefData.columnWidthSize = plv.ColumnWidthSize;
                prefData.columnWidthTime = plv.ColumnWidthTime;
                prefData.columnWidthYear = plv.ColumnWidthYear;
                prefData.columnWidthPath = plv.ColumnWidthPath;
                xtw.WriteElementString("columnWidthName", prefData.columnWidthName.ToString());
                xtw.WriteElementString("columnWidthAlbum", prefData.columnWidthAlbum.ToString());
                xtw.WriteElementString("columnWidthArtist", prefData.columnWidthArtist.ToString());
                xtw.WriteElementString("columnWidthBit", prefData.columnWidthBit.ToString());
                xtw.WriteElementString("columnWidthChannel", prefData.columnWidthChannel.ToString());
                xtw.WriteElementString("columnWidthComment", prefData.columnWidthComment.ToString());
                xtw.WriteElementString("columnWidthDate", prefData.columnWidthDate.ToString());
                xtw.WriteElementString("columnWidthRate", prefData.columnWidthRate.ToString());
                xtw.WriteElementString("columnWidthSize", prefData.columnWidthSize.ToString());
                xtw.WriteElementString("columnWidthTime", prefData.columnWidthTime.ToString());
                xtw.WriteElementString("columnWidthYear", prefData.columnWidthYear.ToString());
                xtw.WriteElementString("columnWidthPath", prefData.columnWidthPath.ToString());
                // The column visibility flags are written from prefData as they are; unlike the
                // widths above, they are not refreshed from plv first.
                xtw.WriteElementString("columnViewAlbum", prefData.columnViewAlbum.ToString());
                xtw.WriteElementString("columnViewArtist", prefData.columnViewArtist.ToString());
                xtw.WriteElementString("columnViewBit", prefData.columnViewBit.ToString());
                xtw.WriteElementString("columnViewChannel", prefData.columnViewChannel.ToString());
                xtw.WriteElementString("columnViewComment", prefData.columnViewComment.ToString());
                xtw.WriteElementString("columnViewDate", prefData.columnViewDate.ToString());
                xtw.WriteElementString("columnViewRate", prefData.columnViewRate.ToString());
                xtw.WriteElementString("columnViewSize", prefData.columnViewSize.ToString());
                xtw.WriteElementString("columnViewTime", prefData.columnViewTime.ToString());
                xtw.WriteElementString("columnViewYear", prefData.columnViewYear.ToString());
                xtw.WriteElementString("columnViewPath", prefData.columnViewPath.ToString());

                // Each external application entry is stored as two values: the path kept in the
                // menu item's ToolTipText and the label shown as its Text. Items 1 to 9 are
                // written first, then item 0.
                xtw.WriteElementString("app1Path", mnOpenApp1.ToolTipText);
                xtw.WriteElementString("app1Text", mnOpenApp1.Text);
                xtw.WriteElementString("app2Path", mnOpenApp2.ToolTipText);
                xtw.WriteElementString("app2Text", mnOpenApp2.Text);
                xtw.WriteElementString("app3Path", mnOpenApp3.ToolTipText);
                xtw.WriteElementString("app3Text", mnOpenApp3.Text);
                xtw.WriteElementString("app4Path", mnOpenApp4.ToolTipText);
                xtw.WriteElementString("app4Text", mnOpenApp4.Text);
                xtw.WriteElementString("app5Path", mnOpenApp5.ToolTipText);
                xtw.WriteElementString("app5Text", mnOpenApp5.Text);
                xtw.WriteElementString("app6Path", mnOpenApp6.ToolTipText);
                xtw.WriteElementString("app6Text", mnOpenApp6.Text);
                xtw.WriteElementString("app7Path", mnOpenApp7.ToolTipText);
                xtw.WriteElementString("app7Text", mnOpenApp7.Text);
                xtw.WriteElementString("app8Path", mnOpenApp8.ToolTipText);
                xtw.WriteElementString("app8Text", mnOpenApp8.Text);
                xtw.WriteElementString("app9Path", mnOpenApp9.ToolTipText);
                xtw.WriteElementString("app9Text", mnOpenApp9.Text);
                xtw.WriteElementString("app0Path", mnOpenApp0.ToolTipText);
                xtw.WriteElementString("app0Text", mnOpenApp0.Text);

                xtw.WriteElementString("flvUseItemColor", prefData.flvUseItemColor.ToString());
                xtw.WriteElementString("flvUseStripeColor", prefData.flvUseStripeColor.ToString());
                xtw.WriteElementString("flvUseNetDriveColor", prefData.flvUseNetDriveColor.ToString());
                // Colors are stored as the signed 32-bit result of ToArgb in decimal. Opaque red
                // (A=255, R=255, G=0, B=0) gives 0xFFFF0000, which is written as "-65536".
                xtw.WriteElementString("flvItemColorHidden", prefData.flvItemColorHidden.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorFolder", prefData.flvItemColorFolder.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorExe", prefData.flvItemColorExe.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorSpecial1", prefData.flvItemColorSpecial1.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorSpecial2", prefData.flvItemColorSpecial2.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorSpecial3", prefData.flvItemColorSpecial3.ToArgb().ToString());
                xtw.WriteElementString("flvItemColorNormal", prefData.flvItemColorNormal.ToArgb().ToString());
                // The extension lists for the special-color groups are plain strings and are
                // written verbatim.
                xtw.WriteElementString("flvItemColorSpecial2Ext", prefData.flvItemColorSpecial2Ext);
                xtw.WriteElementString("flvItemColorSpecial3Ext", prefData.flvItemColorSpecial3Ext);
                xtw.WriteElementString("flvBackgroundColor", prefData.flvBackgroundColor.ToArgb().ToString());
                xtw.WriteElementString("flvBackgroundColorNetDrive", prefData.flvBackgroundColorNetDrive.ToArgb().ToString());
                xtw.WriteElementString("flvBackgroundColorStripe", prefData.flvBackgroundColorStripe.ToArgb().ToString());

                // The playlist view uses its own color set, stored the same way as the filer
                // colors: two flags and ARGB integers.
                xtw.WriteElementString("plvUseItemColor", prefData.plvUseItemColor.ToString());
                xtw.WriteElementString("plvUseStripeColor", prefData.plvUseStripeColor.ToString());
                xtw.WriteElementString("plvItemColorPlaying", prefData.plvItemColorPlaying.ToArgb().ToString());
                xtw.WriteElementString("plvItemColorNofile", prefData.plvItemColorNofile.ToArgb().ToString());
                xtw.WriteElementString("plvItemColorNormal", prefData.plvItemColorNormal.ToArgb().ToString());
                xtw.WriteElementString("plvItemColorTitle", prefData.plvItemColorTitle.ToArgb().ToString());
                xtw.WriteElementString("plvItemColorTag", prefData.plvItemColorTag.ToArgb().ToString());
                xtw.WriteElementString("plvBackgroundColor", prefData.plvBackgroundColor.ToArgb().ToString());
                xtw.WriteElementString("plvBackgroundColorStripe", prefData.plvBackgroundColorStripe.ToArgb().ToString());

                // The theme number, the volume slider position and the visibility of the link and
                // playlist panels are taken from the live controls.
                xtw.WriteElementString("theme", _themeNum.ToString());                
                xtw.WriteElementString("volume", volumeBar.Bar.Value.ToString());
                xtw.WriteElementString("linkVisible", viewLinkPanel.Visible.ToString());
                xtw.WriteElementString("playlistVisible", viewPlaylistPanel.Visible.ToString());
                xtw.WriteElementString("nochainplay", mnNoChainPlay.Checked.ToString());
                // The update check flag and _updateUrl are written from their current values.
                xtw.WriteElementString("checkNewVersion", prefData.checkNewVersion.ToString());
                xtw.WriteElementString("updateUrl", _updateUrl);
                xtw.WriteElementString("showTaskIcon", prefData.showTaskIcon.ToString());
                xtw.WriteElementString("showTaskbarMode", prefData.showTaskbarMode.ToString());
                // maxWindow is written in upper case as "TRUE" or "FALSE". Every other flag in
                // this file goes through bool.ToString and comes out as "True" or "False".
                if (WindowState == FormWindowState.Maximized) xtw.WriteElementString("maxWindow", "TRUE");
                else xtw.WriteElementString("maxWindow", "FALSE");

                xtw.WriteElementString("showBalloon", prefData.showBalloon.ToString());
                // The element is named useHotkey with a lower-case k, while the field it comes
                // from is prefData.useHotKey.
                xtw.WriteElementString("useHotkey", prefData.useHotKey.ToString());
                // Each of the eight hotkeys (view, play, stop, pause, next, previous, volume up,
                // volume down) is written as three elements: the modifier value, the key code and
                // the display text.
                xtw.WriteElementString("hotkeyViewMod", prefData.hotkeyView.Mod.ToString());
                xtw.WriteElementString("hotkeyViewKeyCode", prefData.hotkeyView.KeyCode.ToString());
                xtw.WriteElementString("hotkeyViewText", prefData.hotkeyView.Text);
                xtw.WriteElementString("hotkeyPlayMod", prefData.hotkeyPlay.Mod.ToString());
                xtw.WriteElementString("hotkeyPlayKeyCode", prefData.hotkeyPlay.KeyCode.ToString());
                xtw.WriteElementString("hotkeyPlayText", prefData.hotkeyPlay.Text);                
                xtw.WriteElementString("hotkeyStopMod", prefData.hotkeyStop.Mod.ToString());
                xtw.WriteElementString("hotkeyStopKeyCode", prefData.hotkeyStop.KeyCode.ToString());
                xtw.WriteElementString("hotkeyStopText", prefData.hotkeyStop.Text); 
                xtw.WriteElementString("hotkeyPauseMod", prefData.hotkeyPause.Mod.ToString());
                xtw.WriteElementString("hotkeyPauseKeyCode", prefData.hotkeyPause.KeyCode.ToString());
                xtw.WriteElementString("hotkeyPauseText", prefData.hotkeyPause.Text); 
                xtw.WriteElementString("hotkeyNextMod", prefData.hotkeyNext.Mod.ToString());
                xtw.WriteElementString("hotkeyNextKeyCode", prefData.hotkeyNext.KeyCode.ToString());
                xtw.WriteElementString("hotkeyNextText", prefData.hotkeyNext.Text); 
                xtw.WriteElementString("hotkeyPrevMod", prefData.hotkeyPrev.Mod.ToString());
                xtw.WriteElementString("hotkeyPrevKeyCode", prefData.hotkeyPrev.KeyCode.ToString());
                xtw.WriteElementString("hotkeyPrevText", prefData.hotkeyPrev.Text); 
                xtw.WriteElementString("hotkeyVolUpMod", prefData.hotkeyVolUp.Mod.ToString());
                xtw.WriteElementString("hotkeyVolUpKeyCode", prefData.hotkeyVolUp.KeyCode.ToString());
                xtw.WriteElementString("hotkeyVolUpText", prefData.hotkeyVolUp.Text); 
                xtw.WriteElementString("hotkeyVolDownMod", prefData.hotkeyVolDown.Mod.ToString());
                xtw.WriteElementString("hotkeyVolDownKeyCode", prefData.hotkeyVolDown.KeyCode.ToString());
                xtw.WriteElementString("hotkeyVolDownText", prefData.hotkeyVolDown.Text); 
                // This closes the form element. The sections that follow are siblings of it under
                // the preference root.
                xtw.WriteEndElement();

                // リンク
                xtw.WriteStartElement("link");
                // GetTreeData returns the link tree as a flat list. Each node is written as a data
                // element in list order, and its place in the tree is given by its parent's full
                // path instead of by nesting XML elements.
                List<LinkTreeView.NodeData> _tmpNodeArray = linkTree.GetTreeData();
                foreach(LinkTreeView.NodeData tnData in _tmpNodeArray)
                {
                    xtw.WriteStartElement("data");
                    xtw.WriteElementString("tooltip", tnData.ToolTipText);
                    xtw.WriteElementString("text", tnData.Text);
                    xtw.WriteElementString("parent", tnData.ParentFullPath);
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                // リンク(playlist用)
                xtw.WriteStartElement("playlink");
                // The playlist link tree is stored with the same flat data layout, under playlink
                // instead of link.
                List<LinkTreeView.NodeData> _tmpNodeArray2 = playlistTree.GetTreeData();
                foreach (LinkTreeView.NodeData tnData in _tmpNodeArray2)
                {
                    xtw.WriteStartElement("data");
                    xtw.WriteElementString("tooltip", tnData.ToolTipText);
                    xtw.WriteElementString("text", tnData.Text);
                    xtw.WriteElementString("parent", tnData.ParentFullPath);
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                // ブラウザタブ
                xtw.WriteStartElement("browser");
                // The selected browser tab is stored as an index attribute.
                // TabControl.SelectedIndex is -1 when no tab is selected.
                xtw.WriteStartAttribute("index");
                xtw.WriteString(browserTabControl.SelectedIndex.ToString());
                xtw.WriteEndAttribute();

                // Each browser tab becomes one data element, written in tab order. Its first child
                // control decides which branch is taken.
                for (int i = 0; i < browserTabControl.TabCount; i++)
                {
                    xtw.WriteStartElement("data");
                    // The check compares the exact runtime type name as a string, so only a
                    // control whose type is exactly UtilityLibrary.MultiColumn takes this branch.
                    // A derived type would go to the else branch.
                    if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                    {
                        MultiColumn _tmpMC = (MultiColumn)browserTabControl.TabPages[i].Controls[0];
                        xtw.WriteElementString("type", "MultiColumn");
                        xtw.WriteElementString("columncount", _tmpMC.ColumnCount.ToString());
                        xtw.WriteElementString("paths", _tmpMC.GetPaths());
                        xtw.WriteElementString("activelist", _tmpMC.GetActiveListNum().ToString());
                    }
                    else
                    {
                        // Any other first control is cast to Filer. A Filer always gets the fixed
                        // column count "2".
                        Filer _tmpFiler = (Filer)browserTabControl.TabPages[i].Controls[0];
                        xtw.WriteElementString("type", "Filer");
                        xtw.WriteElementString("columncount", "2");
                        xtw.WriteElementString("paths", _tmpFiler.GetPaths());
                        xtw.WriteElementString("activelist", _tmpFiler.GetActiveListNum().ToString()); 
                    }
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                // プレイリストタブ
                xtw.WriteStartElement("playlist");
                xtw.WriteStartAttribute("index");
                xtw.WriteString(playlistTabControl.SelectedIndex.ToString());
                xtw.WriteEndAttribute();

                // Each playlist tab becomes a playlistdata element. Its name attribute is the tab
                // caption and its filename attribute is the view's PlaylistPath, followed by one
                // data element per audio file.
                for (int playlistTabCount = 0; playlistTabCount < playlistTabControl.TabCount; playlistTabCount++)
                {
                    PlayListView plistView = (PlayListView)playlistTabControl.TabPages[playlistTabCount].Controls[0];

                    xtw.WriteStartElement("playlistdata");
                    xtw.WriteStartAttribute("name");
                    xtw.WriteString(playlistTabControl.TabPages[playlistTabCount].Text);
                    xtw.WriteEndAttribute();
                    xtw.WriteStartAttribute("filename");
                    xtw.WriteString(plistView.PlaylistPath);
                    xtw.WriteEndAttribute();
                    // Every entry in AudioFiles is written in list order, with its file details
                    // and tag fields. An empty playlist produces a playlistdata element with
                    // attributes only.
                    for (int itemCount = 0; itemCount < plistView.AudioFiles.Count; itemCount++)
                    {                        
                        xtw.WriteStartElement("data");                        
                        xtw.WriteElementString("filename", plistView.AudioFiles[itemCount].FileName);
                        xtw.WriteElementString("filesize", plistView.AudioFiles[itemCount].FileSize.ToString());
                        xtw.WriteElementString("date", plistView.AudioFiles[itemCount].Date.ToString());
                        xtw.WriteElementString("formatname", plistView.AudioFiles[itemCount].FormatName);
                        xtw.WriteElementString("bit", plistView.AudioFiles[itemCount].Bit.ToString());
                        xtw.WriteElementString("rate", plistView.AudioFiles[itemCount].Rate.ToString());
                        xtw.WriteElementString("channel", plistView.AudioFiles[itemCount].Channel.ToString());
                        xtw.WriteElementString("duration", plistView.AudioFiles[itemCount].Duration.ToString());
                        xtw.WriteElementString("tagtitle", plistView.AudioFiles[itemCount].TagTitle);
                        xtw.WriteElementString("tagartist", plistView.AudioFiles[itemCount].TagArtist);
                        xtw.WriteElementString("tagalbum", plistView.AudioFiles[itemCount].TagAlbum);
                        xtw.WriteElementString("tagyear", plistView.AudioFiles[itemCount].TagYear);
                        xtw.WriteElementString("tagcomment", plistView.AudioFiles[itemCount].TagComment);
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                }
                // The first end closes the playlist element and the second closes the preference
                // root. WriteEndDocument then finishes the document.
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteEndDocument();
            }
            catch {}
            finally
            {
                // Close runs on success and after a swallowed exception alike. It flushes whatever
                // has been written so far and releases the file.
                xtw.Close();
            }
        }
    }
}
