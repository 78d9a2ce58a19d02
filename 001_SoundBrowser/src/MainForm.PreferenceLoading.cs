/*
 * Reads the saved settings from an XML file beside the executable and applies them to the main
 * form, its dialogs and the shared prefData record. Defaults are written into prefData first, so
 * any key missing from the file keeps its default. When the file exists, the first top-level node
 * named preference is walked child by child. A form child holds flat key/value settings, link and
 * playlink rebuild two trees, browser recreates browser tabs, and playlist recreates playlist tabs
 * with their tracks. No parse step is guarded, so a malformed document or value throws out of the
 * method and keeps whatever was applied before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;


using UtilityLibrary;
using static UtilityLibrary.AudioInfo;
using static UtilityLibrary.LinkTreeView;

namespace SoundBrowser
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 選択保存データの読み込み
		/// </summary>
		private void LoadPreference()
		{
            // プリファランス
            XmlDocument xml = new XmlDocument();
            // The settings file has the executable's folder and base name with the extension
            // swapped: for C:\Tools\App.exe it is C:\Tools\App.config. No other location is looked
            // at, so running a copy of the executable from another folder starts from defaults.
            String prefFile = Path.ChangeExtension(Application.ExecutablePath, ".config");

            // The prefData defaults come before the file is opened. A missing file, or a file that
            // lacks a given key, still leaves each of these fields with a defined value, because
            // the branches below overwrite a field only when its element is present. The tray,
            // window, balloon and hotkey fields read further down get no default in this method,
            // so without their keys they keep whatever prefData held before the call.
            prefData.multiColumnCount = 3;
            prefData.flvUseItemColor = true;

            // File list view colours (the flv prefix). Item colouring starts on, while stripes and
            // network-drive shading start off. Both extension lists for the second and third
            // special colours start empty, and this method does not interpret them.
            prefData.flvUseStripeColor = false;
            prefData.flvUseNetDriveColor = false;
            prefData.flvItemColorHidden = Color.Silver;
            prefData.flvItemColorFolder = Color.Green;
            prefData.flvItemColorExe = Color.Red;
            prefData.flvItemColorSpecial1 = Color.Blue;
            prefData.flvItemColorSpecial2 = Color.Purple;
            prefData.flvItemColorSpecial3 = Color.Orange;
            prefData.flvItemColorNormal = Color.Black;
            prefData.flvItemColorSpecial2Ext = "";
            prefData.flvItemColorSpecial3Ext = "";
            prefData.flvBackgroundColor = Color.White;
            prefData.flvBackgroundColorNetDrive = Color.Pink;
            // The three-argument Color.FromArgb builds an opaque colour from red, green and blue
            // components, here a pale yellow for alternate rows. Saved colours read later use the
            // single-integer overload instead.
            prefData.flvBackgroundColorStripe = Color.FromArgb(255, 255, 225);

            // Playlist view defaults (the plv prefix). Unlike the file list, alternate-row stripes
            // start enabled, and there are separate colours for the playing item, items with no
            // file, titles and tags.
            prefData.plvUseItemColor = true;
            prefData.plvUseStripeColor = true;
            prefData.plvItemColorPlaying = Color.Red;
            prefData.plvItemColorNofile = Color.DarkGray;
            prefData.plvItemColorNormal = Color.Black;
            prefData.plvItemColorTitle = Color.Blue;
            prefData.plvItemColorTag = Color.Teal;
            prefData.plvBackgroundColor = Color.White;
            prefData.plvBackgroundColorStripe = Color.FromArgb(234, 242, 252);

            // Default pixel widths for the four filer columns. When the file supplies them they
            // are parsed as short, so these defaults are well inside that range.
            prefData.filerNameWidth = 110;
            prefData.filerSizeWidth = 70;
            prefData.filerTypeWidth = 100;
            prefData.filerDateWidth = 105;
            


            // Visibility defaults for the optional audio list columns: only album, artist and time
            // are shown at first. The name column has no flag here, only a width. The menus that
            // mirror these flags are set at the very end of the method from whatever values
            // prefData holds by then.
            prefData.columnViewAlbum = true;
            prefData.columnViewArtist = true;
            prefData.columnViewBit = false;
            prefData.columnViewChannel = false;
            prefData.columnViewComment = false;
            prefData.columnViewDate = false;
            prefData.columnViewRate = false;
            prefData.columnViewSize = false;
            prefData.columnViewTime = true;
            prefData.columnViewYear = false;
            prefData.columnViewPath = false;

            // Default widths in pixels, one for the name column plus one for each visibility flag
            // above. Unlike the filer widths, saved values for these are parsed as int.
            prefData.columnWidthName = 220;
            prefData.columnWidthAlbum = 160;
            prefData.columnWidthArtist = 160;
            prefData.columnWidthBit = 40;
            prefData.columnWidthChannel = 40;
            prefData.columnWidthComment = 150;
            prefData.columnWidthDate = 105;
            prefData.columnWidthRate = 50;
            prefData.columnWidthSize = 70;
            prefData.columnWidthTime = 60;
            prefData.columnWidthYear = 45;
            prefData.columnWidthPath = 150;

            // Half of the sub panel's current client height, e.g. 600 pixels gives 300. This is
            // measured before any saved form size or link width is applied. A saved linkHeight of
            // zero or less is later replaced using a new measurement taken after those sizes were
            // set.
            prefData.linkHeight = SubPanel.ClientSize.Height / 2;
            // Version checking starts enabled; the matching menu item is set from this flag at the
            // end of the method.
            prefData.checkNewVersion = true;

            // The volume bar starts at its maximum so that it has a value even when there is no
            // settings file. A form element without a volume key resets it to the maximum again
            // further down.
            this.volumeBar.Bar.Value = this.volumeBar.Bar.MaxValue;
            // When the file is absent nothing else here runs, and control goes straight to the
            // menu synchronisation at the end. Those menus then show the defaults assigned above.
            if (File.Exists(prefFile))
            {
                // XmlDocument.Load throws XmlException on a file that is not well-formed, and
                // nothing in this method catches it. In that case the defaults above are already
                // in prefData, but the final menu synchronisation is skipped.
                xml.Load(prefFile);
                // Starting at FirstChild.NextSibling passes over the document's first node, which
                // in a file that begins with an XML declaration is that declaration. Each later
                // top-level sibling is tested by local name, so comments or processing
                // instructions before the root element are simply skipped.
                for (XmlNode config = xml.FirstChild.NextSibling; config != null; config = config.NextSibling)
                {
                    // Only the first node named preference is handled. The break at the end of
                    // this block leaves the outer loop, so any later preference node is ignored.
                    if (config.LocalName == "preference")
                    {
                        // One scratch variable serves every lookup in every branch below. Indexing
                        // an XmlNode with a name returns its first child element of that name, or
                        // null when there is none, which is what each null test checks.
                        XmlElement childElement;

                        // Children are handled in document order and dispatched on their local
                        // name. Two form children would both be applied, the second overwriting
                        // the first, and two browser or playlist children would both add tabs.
                        // Children with any other name are ignored.
                        for (XmlNode child = config.FirstChild; child != null; child = child.NextSibling)
                        {
                            // Every key in form follows one pattern: look up the child element,
                            // skip it when absent, otherwise parse and apply it. A value that is
                            // present but cannot be parsed throws FormatException, or
                            // OverflowException when it is out of range for the target type.
                            // Either one ends the whole load at that key.
                            if (child.LocalName == "form")
                            {
                                // A saved position below zero is replaced by 40 pixels, e.g. a
                                // stored -8 puts the form 40 pixels from the screen's top edge.
                                // Zero and all positive values are applied as stored, with no
                                // check against the screen size.
                                childElement = child["mainFormTop"];
                                if (childElement != null)
                                {
                                    int tmp = int.Parse(childElement.InnerText);
                                    if (tmp < 0) tmp = 40;
                                    this.Top = tmp;
                                }

                                childElement = child["mainFormLeft"];
                                if (childElement != null)
                                {
                                    int tmp = int.Parse(childElement.InnerText);
                                    if (tmp < 0) tmp = 40;
                                    this.Left = tmp;
                                }

                                // Width and height are applied as stored. Unlike the position
                                // above, no lower bound is enforced here.
                                childElement = child["mainFormWidth"];
                                if (childElement != null)
                                {
                                    this.Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["mainFormHeight"];
                                if (childElement != null)
                                {
                                    this.Height = int.Parse(childElement.InnerText);
                                }

                                // Sizes of the browser panel and the sub panel are restored in
                                // pixels. SubPanel's width is set before linkHeight is checked
                                // further down, and that check measures SubPanel's height again.
                                childElement = child["browserHeight"];
                                if (childElement != null)
                                {
                                    this.browserPanel.Height = int.Parse(childElement.InnerText);
                                }

                                childElement = child["linkWidth"];
                                if (childElement != null)
                                {
                                    this.SubPanel.Width = int.Parse(childElement.InnerText);
                                }

                                // Rename dialog geometry. The dialog object already exists when
                                // this runs, because its size and its child controls are written
                                // directly.
                                childElement = child["renameFormWidth"];
                                if (childElement != null)
                                {
                                    this._renameForm.Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameFormHeight"];
                                if (childElement != null)
                                {
                                    this._renameForm.Height = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameTabWidth"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameTabControl.Width = int.Parse(childElement.InnerText);
                                }

                                // Restores the selected tab of the rename dialog as a zero-based
                                // index, e.g. 1 selects the second tab.
                                childElement = child["renameTabIndex"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameTabControl.SelectedIndex = int.Parse(childElement.InnerText);
                                }

                                // Column widths for indexes 0 to 4 of the rename list. Each
                                // assignment needs that column to exist in renameList.Columns when
                                // this runs, otherwise indexing the collection throws.
                                childElement = child["renameListColWidth0"];
                                if (childElement != null )
                                {
                                    this._renameForm.renameList.Columns[0].Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameListColWidth1"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameList.Columns[1].Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameListColWidth2"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameList.Columns[2].Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameListColWidth3"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameList.Columns[3].Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameListColWidth4"];
                                if (childElement != null)
                                {
                                    this._renameForm.renameList.Columns[4].Width = int.Parse(childElement.InnerText);
                                }

                                // The stored number picks a radio button: 1 checks addRd2 and 2
                                // checks addRd3. Any other value, including 0, leaves the buttons
                                // as they are, so the one already checked stays selected.
                                childElement = child["renameAddType"];
                                if (childElement != null)
                                {
                                    int tmp = int.Parse(childElement.InnerText);
                                    switch (tmp)
                                    {
                                        case 1:
                                            this._renameForm.addRd2.Checked = true;
                                            break;
                                        case 2:
                                            this._renameForm.addRd3.Checked = true;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // For combo box keys guarded by Items.Contains, the saved text is
                                // restored only when it exactly matches one of the combo's current
                                // items. An unmatched value is dropped and the combo keeps its
                                // current text. The unguarded text keys, such as renameAddCnt4,
                                // delCnt1 and the chg and inpCnt2 keys, accept any string.
                                childElement = child["renameAddCnt1"];
                                if (childElement != null)
                                {
                                    if (this._renameForm.addCnt1.Items.Contains(childElement.InnerText))
                                    {
                                        this._renameForm.addCnt1.Text = childElement.InnerText;
                                    }
                                }

                                // Value is assigned straight from the parsed integer. No range
                                // check is made in this method.
                                childElement = child["renameAddCnt2"];
                                if (childElement != null)
                                {
                                    this._renameForm.addCnt2.Value = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameAddCnt3"];
                                if (childElement != null)
                                {
                                    this._renameForm.addCnt3.Value = int.Parse(childElement.InnerText);
                                }

                                // Free text with no check against the combo's items, unlike
                                // renameAddCnt1, 5 and 6.
                                childElement = child["renameAddCnt4"];
                                if (childElement != null)
                                {
                                    this._renameForm.addCnt4.Text = childElement.InnerText;
                                }

                                childElement = child["renameAddCnt5"];
                                if (childElement != null)
                                {
                                    if (this._renameForm.addCnt5.Items.Contains(childElement.InnerText))
                                    {
                                        this._renameForm.addCnt5.Text = childElement.InnerText;
                                    }
                                }

                                childElement = child["renameAddCnt6"];
                                if (childElement != null)
                                {
                                    if (this._renameForm.addCnt6.Items.Contains(childElement.InnerText))
                                    {
                                        this._renameForm.addCnt6.Text = childElement.InnerText;
                                    }
                                }

                                // Only 1 is recognised for the delete type, and it checks delRd2.
                                // Every other number leaves the current choice in place.
                                childElement = child["renameDelType"];
                                if (childElement != null)
                                {
                                    int tmp = int.Parse(childElement.InnerText);
                                    switch (tmp)
                                    {
                                        case 1:
                                            this._renameForm.delRd2.Checked = true;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                childElement = child["renameDelCnt1"];
                                if (childElement != null)
                                {
                                    this._renameForm.delCnt1.Text = childElement.InnerText;
                                }

                                childElement = child["renameDelCnt2"];
                                if (childElement != null)
                                {
                                    if (this._renameForm.delCnt2.Items.Contains(childElement.InnerText))
                                    {
                                        this._renameForm.delCnt2.Text = childElement.InnerText;
                                    }
                                }

                                // Both numeric delete settings take the parsed integer directly,
                                // as renameAddCnt2 and 3 do.
                                childElement = child["renameDelCnt3"];
                                if (childElement != null)
                                {
                                    this._renameForm.delCnt3.Value = int.Parse(childElement.InnerText);
                                }

                                childElement = child["renameDelCnt4"];
                                if (childElement != null)
                                {
                                    this._renameForm.delCnt4.Value = int.Parse(childElement.InnerText);
                                }

                                // Values 1 to 5 map in order to chgRd2 through chgRd6, e.g. a
                                // stored 3 checks chgRd4. Zero or any number outside 1 to 5 leaves
                                // the current selection.
                                childElement = child["renameChgType"];
                                if (childElement != null)
                                {
                                    int tmp = int.Parse(childElement.InnerText);
                                    switch (tmp)
                                    {
                                        case 1:
                                            this._renameForm.chgRd2.Checked = true;
                                            break;
                                        case 2:
                                            this._renameForm.chgRd3.Checked = true;
                                            break;
                                        case 3:
                                            this._renameForm.chgRd4.Checked = true;
                                            break;
                                        case 4:
                                            this._renameForm.chgRd5.Checked = true;
                                            break;
                                        case 5:
                                            this._renameForm.chgRd6.Checked = true;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                childElement = child["renameChgCnt1"];
                                if (childElement != null)
                                {
                                    this._renameForm.chgCnt1.Text = childElement.InnerText;
                                }

                                childElement = child["renameChgCnt2"];
                                if (childElement != null)
                                {
                                    this._renameForm.chgCnt2.Text = childElement.InnerText;
                                }

                                childElement = child["renameInpCnt2"];
                                if (childElement != null)
                                {
                                    this._renameForm.inpCnt2.Text = childElement.InnerText;
                                }

                                childElement = child["renameInpCnt3"];
                                if (childElement != null)
                                {
                                    if (this._renameForm.inpCnt3.Items.Contains(childElement.InnerText))
                                    {
                                        this._renameForm.inpCnt3.Text = childElement.InnerText;
                                    }
                                }

                                // bool.Parse accepts "True" or "False" in any letter case,
                                // ignoring surrounding white space. Any other text throws
                                // FormatException.
                                childElement = child["renameInpChk"];
                                if (childElement != null)
                                {
                                    this._renameForm.inpChk.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["renameInpChk2"];
                                if (childElement != null)
                                {
                                    this._renameForm.inpChk2.Checked = bool.Parse(childElement.InnerText);
                                }

                                // The database dialog's size, column widths and column visibility
                                // are written to that dialog and its list control, not to
                                // prefData. Only keys that are present change anything, so absent
                                // ones keep the list control's own values.
                                childElement = child["databaseFormWidth"];
                                if (childElement != null)
                                {
                                   this._databaseForm.Width = int.Parse(childElement.InnerText);
                                }

                                childElement = child["databaseFormHeight"];
                                if (childElement != null)
                                {
                                    this._databaseForm.Height = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthName"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthName = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthAlbum"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthAlbum = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthArtist"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthArtist = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthBit"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthBit = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthChannel"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthChannel = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthComment"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthComment = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthDate"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthDate = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthRate"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthRate = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthSize"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthSize = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthTime"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthTime = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthYear"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthYear = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColWidthPath"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnWidthPath = int.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewAlbum"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewAlbum = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewArtist"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewArtist = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewBit"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewBit = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewChannel"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewChannel = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewComment"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewComment = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewDate"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewDate = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewRate"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewRate = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewSize"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewSize = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewTime"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewTime = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewYear"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewYear = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["dbColViewPath"];
                                if (childElement != null)
                                {
                                    this._databaseForm.databaseList.ColumnViewPath = bool.Parse(childElement.InnerText);
                                }


                                // The database dialog has two sets of column menu items, one plain
                                // and one with the suffix 2, and both are set from the list's
                                // visibility flags. This runs for every form element even when no
                                // dbColView key was present, in which case the menus mirror
                                // whatever the list already held.
                                this._databaseForm.mnViewTimeCol.Checked = this._databaseForm.databaseList.ColumnViewTime;
                                this._databaseForm.mnViewArtistCol.Checked = this._databaseForm.databaseList.ColumnViewArtist;
                                this._databaseForm.mnViewAlbumCol.Checked = this._databaseForm.databaseList.ColumnViewAlbum;
                                this._databaseForm.mnViewYearCol.Checked = this._databaseForm.databaseList.ColumnViewYear;
                                this._databaseForm.mnViewCommentCol.Checked = this._databaseForm.databaseList.ColumnViewComment;
                                this._databaseForm.mnViewBitCol.Checked = this._databaseForm.databaseList.ColumnViewBit;
                                this._databaseForm.mnViewRateCol.Checked = this._databaseForm.databaseList.ColumnViewRate;
                                this._databaseForm.mnViewChannelCol.Checked = this._databaseForm.databaseList.ColumnViewChannel;
                                this._databaseForm.mnViewSizeCol.Checked = this._databaseForm.databaseList.ColumnViewSize;
                                this._databaseForm.mnViewDateCol.Checked = this._databaseForm.databaseList.ColumnViewDate;
                                this._databaseForm.mnViewPathCol.Checked = this._databaseForm.databaseList.ColumnViewPath;

                                this._databaseForm.mnViewTimeCol2.Checked = this._databaseForm.databaseList.ColumnViewTime;
                                this._databaseForm.mnViewArtistCol2.Checked = this._databaseForm.databaseList.ColumnViewArtist;
                                this._databaseForm.mnViewAlbumCol2.Checked = this._databaseForm.databaseList.ColumnViewAlbum;
                                this._databaseForm.mnViewYearCol2.Checked = this._databaseForm.databaseList.ColumnViewYear;
                                this._databaseForm.mnViewCommentCol2.Checked = this._databaseForm.databaseList.ColumnViewComment;
                                this._databaseForm.mnViewBitCol2.Checked = this._databaseForm.databaseList.ColumnViewBit;
                                this._databaseForm.mnViewRateCol2.Checked = this._databaseForm.databaseList.ColumnViewRate;
                                this._databaseForm.mnViewChannelCol2.Checked = this._databaseForm.databaseList.ColumnViewChannel;
                                this._databaseForm.mnViewSizeCol2.Checked = this._databaseForm.databaseList.ColumnViewSize;
                                this._databaseForm.mnViewDateCol2.Checked = this._databaseForm.databaseList.ColumnViewDate;
                                this._databaseForm.mnViewPathCol2.Checked = this._databaseForm.databaseList.ColumnViewPath;

                                // Search dialog options are restored as three checkboxes, the
                                // database radio button and the database name. The name goes into
                                // the combo's Text as free text, with no check against its items.
                                childElement = child["searchSubCheck"];
                                if (childElement != null)
                                {
                                    this._searchForm.subChk.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["searchTagCheck"];
                                if (childElement != null)
                                {
                                    this._searchForm.tagChk.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["searchNewCheck"];
                                if (childElement != null)
                                {
                                    this._searchForm.newPlaylistChk.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["searchDatabaseCheck"];
                                if (childElement != null)
                                {
                                    this._searchForm.databaseRd.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["searchDatabaseName"];
                                if (childElement != null)
                                {
                                    this._searchForm.databaseCombo.Text = childElement.InnerText;
                                }


                                // A stored value below 3 is raised to 3, e.g. 2 becomes 3, while
                                // larger values such as 12 are kept as stored. The check runs only
                                // when the key is present; otherwise the default of 3 set earlier
                                // stays.
                                childElement = child["multiColumnCount"];
                                if (childElement != null)
                                {
                                    prefData.multiColumnCount = int.Parse(childElement.InnerText);
                                    if (prefData.multiColumnCount < 3) prefData.multiColumnCount = 3;
                                }

                                // These two options go only into the check state of their menu
                                // items; prefData gets no copy here.
                                childElement = child["showHidden"];
                                if (childElement != null)
                                {
                                    this.mnShowHidden.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["showAudioOnly"];
                                if (childElement != null)
                                {
                                    this.mnShowAudioOnly.Checked = bool.Parse(childElement.InnerText);
                                }

                                // short.Parse limits these widths to -32768 through 32767, so a
                                // larger stored number throws OverflowException. The matching
                                // audio list widths further down use int.Parse instead.
                                childElement = child["filerNameWidth"];
                                if (childElement != null)
                                {
                                    prefData.filerNameWidth = short.Parse(childElement.InnerText);
                                }

                                childElement = child["filerSizeWidth"];
                                if (childElement != null)
                                {
                                    prefData.filerSizeWidth = short.Parse(childElement.InnerText);
                                }

                                childElement = child["filerTypeWidth"];
                                if (childElement != null)
                                {
                                    prefData.filerTypeWidth = short.Parse(childElement.InnerText);
                                }

                                childElement = child["filerDateWidth"];
                                if (childElement != null)
                                {
                                    prefData.filerDateWidth = short.Parse(childElement.InnerText);
                                }

                                // Each filer view flag drives two menu items, the plain one and
                                // the one with the suffix 2. The text is parsed once for each, so
                                // both end up in the same state.
                                childElement = child["filerSizeView"];
                                if (childElement != null)
                                {
                                    this.mnViewColSize.Checked = bool.Parse(childElement.InnerText);
                                    this.mnViewColSize2.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["filerTypeView"];
                                if (childElement != null)
                                {
                                    this.mnViewColType.Checked = bool.Parse(childElement.InnerText);
                                    this.mnViewColType2.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["filerDateView"];
                                if (childElement != null)
                                {
                                    this.mnViewColDate.Checked = bool.Parse(childElement.InnerText);
                                    this.mnViewColDate2.Checked = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["filerByteView"];
                                if (childElement != null)
                                {
                                    this.mnViewByte.Checked = bool.Parse(childElement.InnerText);
                                    this.mnViewByte2.Checked = bool.Parse(childElement.InnerText);
                                }



                                // These overwrite the audio list column defaults in prefData. The
                                // menus that mirror the visibility flags are updated only at the
                                // end of the method, after every child has been processed.
                                childElement = child["columnWidthName"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthName = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthAlbum"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthAlbum = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthArtist"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthArtist = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthBit"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthBit = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthChannel"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthChannel = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthComment"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthComment = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthDate"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthDate = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthRate"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthRate = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthSize"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthSize = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthTime"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthTime = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthYear"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthYear = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnWidthPath"];
                                if (childElement != null)
                                {
                                    prefData.columnWidthPath = int.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewAlbum"];
                                if (childElement != null)
                                {
                                    prefData.columnViewAlbum = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewArtist"];
                                if (childElement != null)
                                {
                                    prefData.columnViewArtist = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewBit"];
                                if (childElement != null)
                                {
                                    prefData.columnViewBit = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewChannel"];
                                if (childElement != null)
                                {
                                    prefData.columnViewChannel = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewComment"];
                                if (childElement != null)
                                {
                                    prefData.columnViewComment = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewDate"];
                                if (childElement != null)
                                {
                                    prefData.columnViewDate = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewRate"];
                                if (childElement != null)
                                {
                                    prefData.columnViewRate = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewSize"];
                                if (childElement != null)
                                {
                                    prefData.columnViewSize = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewTime"];
                                if (childElement != null)
                                {
                                    prefData.columnViewTime = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewYear"];
                                if (childElement != null)
                                {
                                    prefData.columnViewYear = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["columnViewPath"];
                                if (childElement != null)
                                {
                                    prefData.columnViewPath = bool.Parse(childElement.InnerText);
                                }

                                // Ten external application slots, numbered 1 to 9 and then 0, each
                                // with a path and a display text. Both are written into the
                                // preference dialog's text boxes; the path is taken unchanged.
                                childElement = child["app1Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox1.Text = childElement.InnerText;
                                }

                                // Remove(Length - 4) cuts the last four characters without
                                // checking what they are; for a stored "Player.exe" that leaves
                                // "Player". Slots 2 to 9 and 0 below do the same.
                                childElement = child["app1Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp1Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox1.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4);
                                }

                                childElement = child["app2Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox2.Text = childElement.InnerText;
                                }

                                childElement = child["app2Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp2Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox2.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app3Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox3.Text = childElement.InnerText;
                                }

                                childElement = child["app3Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp3Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox3.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app4Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox4.Text = childElement.InnerText;
                                }

                                childElement = child["app4Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp4Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox4.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app5Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox5.Text = childElement.InnerText;
                                }

                                childElement = child["app5Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp5Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox5.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app6Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox6.Text = childElement.InnerText;
                                }

                                childElement = child["app6Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp6Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox6.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app7Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox7.Text = childElement.InnerText;
                                }

                                childElement = child["app7Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp7Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox7.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app8Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox8.Text = childElement.InnerText;
                                }

                                childElement = child["app8Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp8Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox8.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app9Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox9.Text = childElement.InnerText;
                                }

                                childElement = child["app9Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp9Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox9.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                childElement = child["app0Path"];
                                if (childElement != null)
                                {
                                    this._preferenceForm.appPathTextBox0.Text = childElement.InnerText;
                                }

                                childElement = child["app0Text"];
                                if (childElement != null)
                                {
                                    //拡張子.exeを表示していない場合にapp0Text.Txtに.exeの拡張子が保存されていたら除去する
                                    this._preferenceForm.appDisplayTextBox0.Text = childElement.InnerText.Remove(childElement.InnerText.Length - 4); ;
                                }

                                // SetOpenApp is called once all ten slot text boxes have been
                                // assigned. It runs for every form element, whether or not any app
                                // key was present.
                                SetOpenApp();

                                // These three flags turn file list item colouring, stripes and
                                // network-drive shading on or off. They are stored in prefData
                                // only.
                                childElement = child["flvUseItemColor"];
                                if (childElement != null)
                                {
                                    prefData.flvUseItemColor = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["flvUseStripeColor"];
                                if (childElement != null)
                                {
                                    prefData.flvUseStripeColor = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["flvUseNetDriveColor"];
                                if (childElement != null)
                                {
                                    prefData.flvUseNetDriveColor = bool.Parse(childElement.InnerText);
                                }

                                // A colour is stored as one signed integer in ToArgb form,
                                // 0xAARRGGBB; for example -16777216 is 0xFF000000, which is opaque
                                // black. The value is used only when CheckColor accepts the text,
                                // and otherwise the default from the top of the method stays. The
                                // same gate guards every colour key below.
                                childElement = child["flvItemColorHidden"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorHidden = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorFolder"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorFolder = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorExe"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorExe = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorSpecial1"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorSpecial1 = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorSpecial2"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorSpecial2 = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorSpecial3"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorSpecial3 = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvItemColorNormal"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvItemColorNormal = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                // The extension lists for the second and third special colours are
                                // kept as plain text. This method does not split or check them.
                                childElement = child["flvItemColorSpecial2Ext"];
                                if (childElement != null)
                                {
                                    prefData.flvItemColorSpecial2Ext = childElement.InnerText;
                                }

                                childElement = child["flvItemColorSpecial3Ext"];
                                if (childElement != null)
                                {
                                    prefData.flvItemColorSpecial3Ext = childElement.InnerText;
                                }

                                childElement = child["flvBackgroundColor"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvBackgroundColor = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvBackgroundColorNetDrive"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvBackgroundColorNetDrive = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["flvBackgroundColorStripe"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.flvBackgroundColorStripe = Color.FromArgb(int.Parse(childElement.InnerText));
                                }




                                // Playlist view colours are read with the same pattern as the file
                                // list colours: flags through bool.Parse, and colours only when
                                // CheckColor accepts the text.
                                childElement = child["plvUseItemColor"];
                                if (childElement != null)
                                {
                                    prefData.plvUseItemColor = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["plvUseStripeColor"];
                                if (childElement != null)
                                {
                                    prefData.plvUseStripeColor = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["plvItemColorPlaying"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvItemColorPlaying = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvItemColorNofile"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvItemColorNofile = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvItemColorNormal"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvItemColorNormal = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvItemColorTitle"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvItemColorTitle = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvItemColorTag"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvItemColorTag = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvBackgroundColor"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvBackgroundColor = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                                childElement = child["plvBackgroundColorStripe"];
                                if (childElement != null && this.CheckColor(childElement.InnerText) == true)
                                {
                                    prefData.plvBackgroundColorStripe = Color.FromArgb(int.Parse(childElement.InnerText));
                                }

                               
                                // The theme number is only stored in _themeNum here; nothing in
                                // this method applies it.
                                childElement = child["theme"];
                                if (childElement != null)
                                {
                                    this._themeNum = int.Parse(childElement.InnerText);
                                }

                                // The value goes straight into the volume bar with no range check
                                // here. A form element without a volume key sets the bar back to
                                // its maximum, matching the default assigned before the file was
                                // read.
                                childElement = child["volume"];
                                if (childElement != null)
                                {
                                    this.volumeBar.Bar.Value = int.Parse(childElement.InnerText);
                                }
                                else
                                {
                                    this.volumeBar.Bar.Value = volumeBar.Bar.MaxValue;
                                }

                                // PerformClick raises the menu item's Click event as if the user
                                // had chosen it. That happens only when the flag is present and
                                // true, so false or a missing key leaves the current layout alone.
                                childElement = child["linkVisible"];

                                if (childElement != null && bool.Parse(childElement.InnerText) == true)
                                {
                                    // コントロールバーを表示し、
                                    // Linkバー、プレイリストといった閉じているバーを開く
                                    mnViewLink.PerformClick();
                                }

                                // Same handling as linkVisible, for the playlist menu item: it is
                                // clicked only when the flag is present and true.
                                childElement = child["playlistVisible"];

                                if (childElement != null && bool.Parse(childElement.InnerText) == true)
                                {
                                    // プレイリストのバー
                                    mnViewPlaylist.PerformClick();
                                }


                                // linkHeight is read after the two PerformClick calls and after
                                // the saved sizes, so the fallback below measures SubPanel as it
                                // stands by then.
                                childElement = child["linkHeight"];
                                if (childElement != null)
                                {
                                    prefData.linkHeight = int.Parse(childElement.InnerText);
                                }
                                
                                // The zero-or-below check runs whether or not the key existed. A
                                // stored 0 or -5 becomes half of SubPanel's current client height,
                                // e.g. 250 for 500 pixels. viewLinkPanel's height is assigned only
                                // inside this form branch, so a file without a form element never
                                // sets it.
                                if (prefData.linkHeight <= 0) prefData.linkHeight = SubPanel.ClientSize.Height / 2;
                                viewLinkPanel.Height = prefData.linkHeight;

                                childElement = child["checkNewVersion"];
                                if (childElement != null)
                                {
                                    prefData.checkNewVersion = bool.Parse(childElement.InnerText);
                                }

                                // The address is stored as text in _updateUrl. Its format is not
                                // checked here.
                                childElement = child["updateUrl"];
                                if (childElement != null)
                                {
                                    _updateUrl = childElement.InnerText;
                                }

                                // Two menu items share this option; the second copies the first
                                // one's parsed state so that both agree.
                                childElement = child["nochainplay"];
                                if (childElement != null)
                                {
                                    mnNoChainPlay.Checked = bool.Parse(childElement.InnerText);
                                    this.mnNoChainPlay2.Checked = mnNoChainPlay.Checked;
                                }

                                // アイコントレイ
                                childElement = child["showTaskIcon"];
                                // These tray and window options, like the hotkeys below, have no
                                // default set in this method. A missing key therefore leaves the
                                // value prefData held before the call. They are only stored here,
                                // not applied to the form.
                                if (childElement != null)
                                {
                                    prefData.showTaskIcon = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["showTaskbarMode"];
                                if (childElement != null)
                                {
                                    prefData.showTaskbarMode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["maxWindow"];
                                if (childElement != null)
                                {
                                    prefData.maxWindow = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["showBalloon"];
                                if (childElement != null)
                                {
                                    prefData.showBalloon = bool.Parse(childElement.InnerText);
                                }

                                // ホットキー
                                childElement = child["useHotkey"];
                                // The element is spelled useHotkey while the field is useHotKey.
                                // Eight actions follow: view, play, stop, pause, next, previous,
                                // volume up and volume down. Each reads an integer Mod, an integer
                                // KeyCode and a Text string into its own prefData hotkey field.
                                // Each of the 24 keys is optional on its own.
                                if (childElement != null)
                                {
                                    prefData.useHotKey = bool.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyViewMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyView.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyViewKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyView.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyViewText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyView.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyPlayMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPlay.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPlayKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPlay.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPlayText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPlay.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyStopMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyStop.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyStopKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyStop.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyStopText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyStop.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyPauseMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPause.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPauseKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPause.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPauseText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPause.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyNextMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyNext.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyNextKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyNext.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyNextText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyNext.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyPrevMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPrev.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPrevKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPrev.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyPrevText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyPrev.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyVolUpMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolUp.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyVolUpKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolUp.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyVolUpText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolUp.Text = childElement.InnerText;
                                }

                                childElement = child["hotkeyVolDownMod"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolDown.Mod = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyVolDownKeyCode"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolDown.KeyCode = int.Parse(childElement.InnerText);
                                }

                                childElement = child["hotkeyVolDownText"];
                                if (childElement != null)
                                {
                                    prefData.hotkeyVolDown.Text = childElement.InnerText;
                                }

                            }
                            else if (child.LocalName == "link")
                            {
                                // Each item child becomes one NodeData. Its tooltip, text and
                                // parent default to empty strings when their elements are missing.
                                List<NodeData> list = new List<NodeData>();

                                for (XmlNode itemNode = child.FirstChild; itemNode != null; itemNode = itemNode.NextSibling)
                                {
                                    string tip = "";
                                    string text = "";
                                    string fullPath = "";

                                    childElement = itemNode["tooltip"];
                                    if (childElement != null)
                                    {
                                        tip = childElement.InnerText;
                                    }
                                    childElement = itemNode["text"];
                                    if (childElement != null)
                                    {
                                        text = childElement.InnerText;
                                    }
                                    childElement = itemNode["parent"];
                                    if (childElement != null)
                                    {
                                        fullPath = childElement.InnerText;
                                    }
                                    // Items whose text is missing or empty are dropped, so they
                                    // never reach the tree. An item that has only a tooltip or
                                    // only a parent is lost this way.
                                    if (text != "")
                                    {
                                        NodeData data = new NodeData();
                                        data.ToolTipText = tip;
                                        data.Text = text;
                                        data.ParentFullPath = fullPath;

                                        list.Add(data);
                                    }

                                }

                                // The whole list is handed over in one call, and then every node
                                // is expanded.
                                this.linkTree.SetTreeData(list);
                                this.linkTree.ExpandAll();

                            }
                            else if (child.LocalName == "playlink")
                            {
                                // The saved playlist tree entries are built the same way as the
                                // link entries. They are kept whether or not their files still
                                // exist; the folder scan below only adds entries.
                                List<NodeData> list = new List<NodeData>();

                                for (XmlNode itemNode = child.FirstChild; itemNode != null; itemNode = itemNode.NextSibling)
                                {
                                    string tip = "";
                                    string text = "";
                                    string fullPath = "";

                                    childElement = itemNode["tooltip"];
                                    if (childElement != null)
                                    {
                                        tip = childElement.InnerText;
                                    }
                                    childElement = itemNode["text"];
                                    if (childElement != null)
                                    {
                                        text = childElement.InnerText;
                                    }
                                    childElement = itemNode["parent"];
                                    if (childElement != null)
                                    {
                                        fullPath = childElement.InnerText;
                                    }
                                    if (text != "")
                                    {
                                        NodeData data = new NodeData();
                                        data.ToolTipText = tip;
                                        data.Text = text;
                                        data.ParentFullPath = fullPath;

                                        list.Add(data);
                                    }

                                }

                                // Playlist files are looked for in a folder named playlist beside
                                // the executable, e.g. C:\Tools\playlist for C:\Tools\App.exe. If
                                // that folder does not exist, only the saved entries are passed
                                // on.
                                String playListDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"playlist");

                                if ( Directory.Exists ( playListDir ) )
                                {
                                    string[] xmlFiles = Directory.GetFiles( playListDir, "*.xml" );

                                    bool exist = false;

                                    // Each file found is compared, ignoring case, with every saved
                                    // entry's ToolTipText. The tooltip has to hold the full path
                                    // as GetFiles returns it for the file to count as already
                                    // listed. A file with no match is appended as a top-level
                                    // entry with an empty ParentFullPath.
                                    foreach (String xmlFile in xmlFiles)
                                    {
                                        // exist is cleared for each file so that a match for an
                                        // earlier file does not carry over.
                                        exist = false;
                                        for( int i = 0; i < list.Count; i++)
                                        {
                                           
                                            if ( String.Compare ( xmlFile, list[i].ToolTipText,true) == 0)
                                            {
                                                exist = true;
                                                break;
                                            }
                                        }

                                        if (exist == false)
                                        {
                                            NodeData data = new NodeData();
                                            data.ToolTipText = xmlFile;
                                            // Passing null to ChangeExtension strips the
                                            // extension, so C:\Tools\playlist\Rock.xml is shown as
                                            // Rock while its full path goes into the tooltip.
                                            data.Text = Path.ChangeExtension(Path.GetFileName(xmlFile), null );
                                            data.ParentFullPath = "";

                                            list.Add(data);
                                        
                                        }
                                    }


                                }


                                this.playlistTree.SetTreeData(list,49,86);
                                this.playlistTree.ExpandAll();
                            }
                            else if (child.LocalName == "browser")
                            {
                                // The index attribute selects the tab to show after all tabs have
                                // been recreated. It defaults to 0 when absent.
                                int index = 0;

                                if ( child.Attributes["index"] != null )
                                {
                                    index = int.Parse( child.Attributes["index"].InnerText);
                                }

                                // Each child describes one tab. type, columncount, paths and
                                // activelist fall back to empty or 0 when missing, so a child
                                // without them fails the checks below and adds no tab.
                                for (XmlNode ftypeNode = child.FirstChild; ftypeNode != null; ftypeNode = ftypeNode.NextSibling)
                                {
                                    string ftype = "";
                                    int columnCount = 0;
                                    string folderPaths = "";
                                    int activeList = 0;

                                    childElement = ftypeNode["type"];
                                    if (childElement != null)
                                    {
                                        ftype = childElement.InnerText;
                                    }

                                    childElement = ftypeNode["columncount"];
                                    if (childElement != null)
                                    {
                                        columnCount = int.Parse(childElement.InnerText);
                                    }

                                    childElement = ftypeNode["paths"];
                                    if (childElement != null)
                                    {
                                        folderPaths = childElement.InnerText;
                                    }
                                    childElement = ftypeNode["activelist"];
                                    if (childElement != null)
                                    {
                                        activeList = int.Parse(childElement.InnerText);
                                    }


                                    // A MultiColumn tab is recreated only with 3 to 9 columns and
                                    // a non-empty path list. Paths are separated by ';', and
                                    // activelist is a zero-based index into them. For
                                    // "C:\Music;C:\Music\Jazz", activelist 1 takes the display
                                    // name of C:\Music\Jazz. With activelist 2 the index is past
                                    // the end, subDir stays empty and the label becomes "Home".
                                    if (ftype == "MultiColumn" &&
                                        columnCount >= 3 && columnCount < 10 &&
                                        folderPaths != "")
                                    {
                                        //復元時にMultiColumnタブの現在表示しているフォルダをハイライト状態にするため
                                        string[] paths = folderPaths.Split(';');
                                        String subDir = "";
                                        if (activeList < paths.Length) subDir = ShellAPI.GetDisplayName(paths[activeList], "");

                                        if (subDir=="") subDir = "Home";

                                        // The column count, the full path string, the active index
                                        // and the computed label are passed on together, one new
                                        // tab per accepted child.
                                        AddMultiColumn(columnCount, folderPaths, activeList, subDir);
                                     
                                    }
                                    else if (ftype == "Filer" &&
                                        columnCount == 2 &&
                                        folderPaths != "")
                                    {
                                        // Reached only for a Filer entry with exactly 2 columns
                                        // and a non-empty path list; any other type or count adds
                                        // no tab. The active path is chosen as for MultiColumn,
                                        // but an empty display name falls back to the display name
                                        // of C:\ rather than "Home".
                                        string[] paths = folderPaths.Split(';');
                                        String subDir = "";
                                        if (activeList < paths.Length) subDir = ShellAPI.GetDisplayName(paths[activeList], "");

                                        if (subDir == "") subDir = ShellAPI.GetDisplayName("C:\\", "");

                                        AddFiler(folderPaths, activeList, subDir);
                                    }

                                }

                                // An index past the last tab resets to 0, e.g. index 4 with three
                                // tabs selects the first. The check runs after the loop, so
                                // TabCount includes every tab added above as well as any that
                                // existed before.
                                if (index > browserTabControl.TabCount - 1) index = 0;
                                
                                browserTabControl.SelectedIndex = index;
                               
                            }
                            else if (child.LocalName == "playlist")
                            {
                                // As for browser tabs, the index attribute picks the playlist tab
                                // to select afterwards and defaults to 0.
                                int index = 0;

                                if (child.Attributes["index"] != null)
                                {
                                    index = int.Parse(child.Attributes["index"].InnerText);
                                }

                                // Each child is one playlist. Its name defaults to 新規プレイリスト and
                                // its file name to an empty string when the attributes are
                                // missing.
                                for (XmlNode plNode = child.FirstChild; plNode != null; plNode = plNode.NextSibling)
                                {
                                    List<AudioFileInfo> list = new List<AudioFileInfo>();

                                    String plName = "新規プレイリスト";

                                    if (plNode.Attributes["name"] != null)
                                    {
                                        plName = plNode.Attributes["name"].InnerText;
                                    }

                                    String plPath = "";

                                    if (plNode.Attributes["filename"] != null)
                                    {
                                        plPath = plNode.Attributes["filename"].InnerText;
                                    }

                                    // Each child of a playlist node is one track. ImageIndex
                                    // starts at -1, and any element that is missing leaves that
                                    // AudioFileInfo field at its default.
                                    for (XmlNode detailNode = plNode.FirstChild; detailNode != null; detailNode = detailNode.NextSibling)
                                    {

                                        AudioFileInfo info = new AudioFileInfo();
                                        info.ImageIndex = -1;

                                        childElement = detailNode["filename"];
                                        if (childElement != null)
                                        {
                                            info.FileName = childElement.InnerText;
                                        }

                                        childElement = detailNode["filesize"];
                                        if (childElement != null)
                                        {
                                            // The file size is read as a long, so sizes above the
                                            // int range are kept intact.
                                            info.FileSize = long.Parse(childElement.InnerText);
                                        }

                                        // DateTime.Parse uses the current culture, so the text is
                                        // read by the date rules of the culture running the
                                        // program.
                                        childElement = detailNode["date"];
                                        if (childElement != null)
                                        {
                                            info.Date = DateTime.Parse(childElement.InnerText);
                                        }

                                        childElement = detailNode["formatname"];
                                        if (childElement != null)
                                        {
                                            info.FormatName = childElement.InnerText;
                                        }

                                        childElement = detailNode["bit"];
                                        if (childElement != null)
                                        {
                                            info.Bit = int.Parse(childElement.InnerText);
                                        }

                                        childElement = detailNode["rate"];
                                        if (childElement != null)
                                        {
                                            info.Rate = int.Parse(childElement.InnerText);
                                        }

                                        // byte.Parse limits the channel count to 0 to 255; a
                                        // larger value throws OverflowException.
                                        childElement = detailNode["channel"];
                                        if (childElement != null)
                                        {
                                            info.Channel = byte.Parse(childElement.InnerText);
                                        }

                                        // double.Parse also follows the current culture, so the
                                        // decimal separator it expects depends on the system
                                        // settings.
                                        childElement = detailNode["duration"];
                                        if (childElement != null)
                                        {
                                            info.Duration = double.Parse(childElement.InnerText);
                                        }

                                        childElement = detailNode["tagtitle"];
                                        if (childElement != null)
                                        {
                                            info.TagTitle = childElement.InnerText;
                                        }

                                        childElement = detailNode["tagartist"];
                                        if (childElement != null)
                                        {
                                            info.TagArtist = childElement.InnerText;
                                        }

                                        childElement = detailNode["tagalbum"];
                                        if (childElement != null)
                                        {
                                            info.TagAlbum = childElement.InnerText;
                                        }

                                        childElement = detailNode["tagyear"];
                                        if (childElement != null)
                                        {
                                            info.TagYear = childElement.InnerText;
                                        }

                                        childElement = detailNode["tagcomment"];
                                        if (childElement != null)
                                        {
                                            info.TagComment = childElement.InnerText;
                                        }

                                        // Tracks keep their order in the file, since each one is
                                        // appended as it is read.
                                        list.Add(info);

                                    }
                                    // A playlist node with no track children still gets a tab,
                                    // with an empty list. AddFiles receives the whole list at
                                    // once, and the saved file name is set afterwards.
                                    PlayListView playView = AddPlaylist();

                                    playView.AddFiles(list);
                                    playView.PlaylistPath = plPath;
                                    // The name is written to the last tab page. It lands on the
                                    // new playlist only if AddPlaylist places its tab at the end.
                                    playlistTabControl.TabPages[this.playlistTabControl.TabCount - 1].Text = plName;
                                }


                                // Same reset as for browser tabs: an index past the last playlist
                                // tab selects the first one instead.
                                if (index > playlistTabControl.TabCount - 1) index = 0;
                                playlistTabControl.SelectedIndex = index;
                            }
                        }

                        // Stops the outer loop after the first preference node has been handled,
                        // whatever its children were.
                        break;
                    }
                }
            }

            // These run whether or not the file existed, unless an exception escaped earlier. The
            // audio list column menus therefore end up matching prefData, either the defaults or
            // the loaded values. Each flag is copied to two menu sets, the plain one and the one
            // with the suffix 2.
            mnViewTimeCol.Checked = prefData.columnViewTime;
            mnViewArtistCol.Checked = prefData.columnViewArtist;
            mnViewAlbumCol.Checked = prefData.columnViewAlbum;
            mnViewYearCol.Checked = prefData.columnViewYear;
            mnViewCommentCol.Checked = prefData.columnViewComment;
            mnViewBitCol.Checked = prefData.columnViewBit;
            mnViewRateCol.Checked = prefData.columnViewRate;
            mnViewChannelCol.Checked = prefData.columnViewChannel;
            mnViewSizeCol.Checked = prefData.columnViewSize;
            mnViewDateCol.Checked = prefData.columnViewDate;
            mnViewPathCol.Checked = prefData.columnViewPath;

            mnViewTimeCol2.Checked = prefData.columnViewTime;
            mnViewArtistCol2.Checked = prefData.columnViewArtist;
            mnViewAlbumCol2.Checked = prefData.columnViewAlbum;
            mnViewYearCol2.Checked = prefData.columnViewYear;
            mnViewCommentCol2.Checked = prefData.columnViewComment;
            mnViewBitCol2.Checked = prefData.columnViewBit;
            mnViewRateCol2.Checked = prefData.columnViewRate;
            mnViewChannelCol2.Checked = prefData.columnViewChannel;
            mnViewSizeCol2.Checked = prefData.columnViewSize;
            mnViewDateCol2.Checked = prefData.columnViewDate;
            mnViewPathCol2.Checked = prefData.columnViewPath;

            // The version check menu follows prefData as well, so it shows the default of true
            // when no file or key supplied a value.
            this.mnCheckNewVersion.Checked = prefData.checkNewVersion;
		}
	}
}
