/*
 * Drives a batch rename dialog. Each list row holds an entry's working name, a preview of the name
 * the active rule would give it, and editable date and attribute text beside hidden copies of the
 * original values. Every tab and option control routes through UpdateRename, which recomputes the
 * preview column for the selected rows from the current tab. renameBtn_Click and the Enter
 * handlers copy previews into the names, and UpdateStatus marks rows that now differ from their
 * originals. Nothing touches the disk until okBtn_Click checks every name, applies attribute and
 * date changes, stops playback of a file about to be renamed and passes the name pairs to
 * TargetList.RenameFiles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using UtilityLibrary;

namespace SoundBrowser
{
    public partial class RenameForm : Form
    {

        /// <summary>
        /// Source list for the rows. okBtn_Click uses its Root to build full paths and calls its
        /// RenameEnable and RenameFiles; while it is null, OK does nothing.
        /// </summary>
        public FileListView TargetList;
        /// <summary>
        /// Main window. It is used to stop playback before a playing file is renamed, and to play
        /// or stop the selected row from the list's number and space keys.
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// Re-entry guard for renameList_ColumnWidthChanged, which sets a column width and so
        /// raises the same event again.
        /// </summary>
        bool _columnZero = false;
        /// <summary>
        /// Direction for the next sort. It flips when the same header is clicked twice in a row.
        /// </summary>
        bool _sortAscending = true;
        /// <summary>
        /// Column last sorted by. It is -1 before any click, so the first click on any column
        /// always sorts ascending.
        /// </summary>
        int _sortColumnIndex = -1;
        /// <summary>
        /// Rows use nine columns: 0 is the working name, 1 the preview from the current rule, 2 the
        /// date text, 3 the attribute letters R and H, and 4 "あり" when the row is changed. Columns
        /// 5 to 7 hold the original name, date and attributes, and 8 holds "-1" for a folder.
        /// Columns 5 and up are kept at zero width.
        /// </summary>
        public CostumListView renameList;

        /// <summary>
        /// Builds the designer controls, then turns on double buffering so the form paints in one
        /// pass instead of flickering while the list is redrawn.
        /// </summary>
        public RenameForm()
        {
            InitializeComponent();

            // ウィンドウ作成後にアイコンを設定
            this.renameList.HandleCreated +=
                new EventHandler(renameList_HandleCreated);

            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Runs once the list's window handle exists, because ShellAPI.SetSystemImageList is given
        /// that handle. Subscribing in the constructor catches the first creation.
        /// </summary>
        private void renameList_HandleCreated(object sender, EventArgs e)
        {
            ShellAPI.SetSystemImageList(this.renameList.Handle);
        }

        #region "追加"

        /// <summary>
        /// Shared CheckedChanged handler for the three add radio buttons. It enables only the
        /// controls the chosen mode reads in UpdateRename, then recomputes the preview. addCnt2
        /// (start number) and addCnt6 (start letter) sit at the same spot, so the numeric or
        /// alphabet style decides which of the two is shown.
        /// </summary>
        private void addRd1_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 1: fixed text plus a serial, so every option on the tab is used.
            if (addRd1.Checked)
            {
                addLb1.Enabled = true;
                addCnt1.Enabled = true;
                addLb2.Enabled = true;
                if (addCnt1.Text == "アルファベット")
                {
                    // Letter serials use no digit count, so the digit box addCnt3 is disabled with
                    // them.
                    addCnt2.Enabled = false;
                    addCnt2.Visible = false;
                    addCnt6.Enabled = true;
                    addCnt6.Visible = true;
                    addLb3.Enabled = false;
                    addCnt3.Enabled = false;
                }
                else
                {
                    addCnt2.Enabled = true;
                    addCnt2.Visible = true;
                    addCnt6.Enabled = false;
                    addCnt6.Visible = false;
                    addLb3.Enabled = true;
                    addCnt3.Enabled = true;
                }
                addLb4.Enabled = true;
                addCnt4.Enabled = true;
                addLb5.Enabled = true;
                addCnt5.Enabled = true;
            }
            else if (addRd2.Checked)
            {
                // Mode 2: the serial is added to the current name, so the fixed text box addCnt4
                // is off while the position still applies.
                addLb1.Enabled = true;
                addCnt1.Enabled = true;
                addLb2.Enabled = true;
                if (addCnt1.Text == "アルファベット")
                {
                    addCnt2.Enabled = false;
                    addCnt2.Visible = false;
                    addCnt6.Enabled = true;
                    addCnt6.Visible = true;
                    addLb3.Enabled = false;
                    addCnt3.Enabled = false;
                }
                else
                {
                    addCnt2.Enabled = true;
                    addCnt2.Visible = true;
                    addCnt6.Enabled = false;
                    addCnt6.Visible = false;
                    addLb3.Enabled = true;
                    addCnt3.Enabled = true;
                }
                addLb4.Enabled = false;
                addCnt4.Enabled = false;
                addLb5.Enabled = true;
                addCnt5.Enabled = true;
            }
            else
            {
                // Mode 3: only the text and its position matter. The serial controls are disabled
                // but keep whatever visibility they had.
                addLb1.Enabled = false;
                addCnt1.Enabled = false;
                addLb2.Enabled = false;
                addCnt2.Enabled = false;
                addCnt6.Enabled = false;
                addLb3.Enabled = false;
                addCnt3.Enabled = false;
                addLb4.Enabled = true;
                addCnt4.Enabled = true;
                addLb5.Enabled = true;
                addCnt5.Enabled = true;
            }
            // Called after every branch so the preview column follows the new mode at once.
            UpdateRename();
        }

        /// <summary>
        /// Swallows every typed character, so these combo boxes change only by picking from their
        /// list. UpdateRename compares their Text against the fixed item strings.
        /// </summary>
        private void ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Shared by the name-bearing text boxes: drops any keystroke that
        /// MyUtil.UsableFileNameCheck rejects. Only typed characters pass through here; whole names
        /// are checked again in nameTextBox_KeyDown, inpCnt1_KeyDown and okBtn_Click.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!MyUtil.UsableFileNameCheck(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// Switches between a numeric serial (start number and digit count) and a letter serial
        /// (start letter), mirroring the branch in addRd1_CheckedChanged, then refreshes the
        /// preview.
        /// </summary>
        private void addCnt1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (addCnt1.Text == "アルファベット")
            {
                addCnt2.Enabled = false;
                addCnt2.Visible = false;
                addCnt3.Enabled = false;
                addLb3.Enabled = false;
                addCnt6.Enabled = true;
                addCnt6.Visible = true;
            }
            else
            {
                addCnt2.Enabled = true;
                addCnt2.Visible = true;
                addCnt3.Enabled = true;
                addLb3.Enabled = true;
                addCnt6.Enabled = false;
                addCnt6.Visible = false;
            }
            UpdateRename();
        }

        #region "削除"

        /// <summary>
        /// Enables the string box for "delete string" mode, or the position controls for "delete by
        /// position". The start-position box is only enabled when 指定位置から is chosen, since the head
        /// and tail options ignore it.
        /// </summary>
        private void delRd1_CheckedChanged(object sender, EventArgs e)
        {
            if (delRd1.Checked)
            {
                delLb1.Enabled = true;
                delCnt1.Enabled = true;
                delLb2.Enabled = false;
                delCnt2.Enabled = false;
                delLb3.Enabled = false;
                delCnt3.Enabled = false;
                delLb4.Enabled = false;
                delCnt4.Enabled = false;
            }
            else
            {
                delLb1.Enabled = false;
                delCnt1.Enabled = false;
                delLb2.Enabled = true;
                delCnt2.Enabled = true;
                if (delCnt2.Text == "指定位置から")
                {
                    delLb3.Enabled = true;
                    delCnt3.Enabled = true;
                }
                else
                {
                    delLb3.Enabled = false;
                    delCnt3.Enabled = false;
                }
                delLb4.Enabled = true;
                delCnt4.Enabled = true;
            }
            UpdateRename();
        }

        /// <summary>
        /// Applies the same rule for the start-position box when only the combo changes, then
        /// refreshes the preview.
        /// </summary>
        private void delCnt2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (delCnt2.Text == "指定位置から")
            {
                delLb3.Enabled = true;
                delCnt3.Enabled = true;
            }
            else
            {
                delLb3.Enabled = false;
                delCnt3.Enabled = false;
            }
            UpdateRename();
        }

        #endregion


        #region "変換"

        /// <summary>
        /// Only the replace-string mode reads the before and after boxes. The case and width
        /// conversions take no input, so those boxes are disabled for them.
        /// </summary>
        private void chgRd1_CheckedChanged(object sender, EventArgs e)
        {
            if (chgRd1.Checked)
            {
                chgLb1.Enabled = true;
                chgCnt1.Enabled = true;
                chgLb2.Enabled = true;
                chgCnt2.Enabled = true;
            }
            else
            {
                chgLb1.Enabled = false;
                chgCnt1.Enabled = false;
                chgLb2.Enabled = false;
                chgCnt2.Enabled = false;
            }
            UpdateRename();
        }
        #endregion
        #region "連続入力"

        /// <summary>
        /// UpdateRename reads the text to add and its side only when automatic adding is on, so
        /// those controls follow this check box.
        /// </summary>
        private void inpChk_CheckedChanged(object sender, EventArgs e)
        {
            if (inpChk.Checked)
            {
                inpLb2.Enabled = true;
                inpCnt2.Enabled = true;
                inpLb3.Enabled = true;
                inpCnt3.Enabled = true;
            }
            else
            {
                inpLb2.Enabled = false;
                inpCnt2.Enabled = false;
                inpLb3.Enabled = false;
                inpCnt3.Enabled = false;
            }
            UpdateRename();
        }
        #endregion

        /// <summary>
        /// Fills the lower edit panel from the selection, like renameList_SelectChanged.
        /// undoBtn_Click and extBtn_Click call it directly with null arguments to refresh the panel
        /// after changing rows. With no selection it changes nothing.
        /// </summary>
        private void renameList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (renameList.SelectedIndices.Count == 1)
            {
                // With one row selected, its name is editable in nameTextBox.
                nameTextBox.Text = renameList.SelectedItems[0].Text;
                nameTextBox.Enabled = true;
                nameLb.Enabled = true;

                dateLb.Enabled = true;
                attrLb.Enabled = true;
                readOnlyChk.Enabled = true;
                hiddenChk.Enabled = true;
                extBtn.Enabled = true;
                dateBtn.Enabled = true;
                undoBtn.Enabled = true;

                // Folders have no extension to edit, so the box stays empty for them.
                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    extTextBox.Text = Path.GetExtension(nameTextBox.Text);
                }
                else
                {
                    extTextBox.Text = "";
                }
                extTextBox.Enabled = true;
                // Column 2 is read back with DateTime.Parse, which matches the DateTime.ToString
                // text the date handlers write into it.
                dateTimePicker1.Value = DateTime.Parse(renameList.SelectedItems[0].SubItems[2].Text);
                dateTimePicker1.Enabled = true;

                // The attribute letters map to the check boxes: "R" to read-only, "H" to hidden.
                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("R"))
                {
                    readOnlyChk.Checked = true;
                }
                else
                {
                    readOnlyChk.Checked = false;
                }
                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("H"))
                {
                    hiddenChk.Checked = true;
                }
                else
                {
                    hiddenChk.Checked = false;
                }
                UpdateRename();
            }
            else if (renameList.SelectedIndices.Count > 0)
            {
                // With several rows, one name can't be edited for all of them. The name box is
                // cleared and disabled, while extension, date and attribute editing stay on.
                nameTextBox.Text = "";
                nameTextBox.Enabled = false;
                nameLb.Enabled = false;

                dateLb.Enabled = true;
                attrLb.Enabled = true;
                readOnlyChk.Enabled = true;
                hiddenChk.Enabled = true;
                extBtn.Enabled = true;
                dateBtn.Enabled = true;
                undoBtn.Enabled = true;

                // The extension box shows the first row's extension only when every selected row
                // shares it; one mismatch empties it. Example: a.wav and b.wav show ".wav", but
                // a.wav and b.aif show nothing.
                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    extTextBox.Text = Path.GetExtension(renameList.SelectedItems[0].Text);
                }
                else
                {
                    extTextBox.Text = "";
                }
                foreach (ListViewItem item in renameList.SelectedItems)
                {
                    if (Path.GetExtension(item.Text) != extTextBox.Text)
                    {
                        extTextBox.Text = "";
                        break;
                    }
                }
                extTextBox.Enabled = true;

                // The date and attribute boxes show the first selected row's values, but applying
                // them writes to every selected row.
                dateTimePicker1.Value = DateTime.Parse(renameList.SelectedItems[0].SubItems[2].Text);
                dateTimePicker1.Enabled = true;

                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("R"))
                {
                    readOnlyChk.Checked = true;
                }
                else
                {
                    readOnlyChk.Checked = false;
                }
                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("H"))
                {
                    hiddenChk.Checked = true;
                }
                else
                {
                    hiddenChk.Checked = false;
                }
                UpdateRename();
            }
        }

        /// <summary>
        /// With an empty selection the edit panel is cleared and disabled, so its buttons can't act
        /// on no rows. The preview is recomputed either way.
        /// </summary>
        private void renameList_MouseUp(object sender, MouseEventArgs e)
        {
            if (renameList.SelectedIndices.Count == 0)
            {
                nameTextBox.Text = "";
                nameTextBox.Enabled = false;
                extTextBox.Enabled = false;
                nameLb.Enabled = false;

                dateLb.Enabled = false;
                attrLb.Enabled = false;
                dateTimePicker1.Enabled = false;
                dateTimePicker1.Text = "";
                readOnlyChk.Checked = false;
                readOnlyChk.Enabled = false;
                hiddenChk.Checked = false;
                hiddenChk.Enabled = false;
                extBtn.Enabled = false;
                dateBtn.Enabled = false;
                undoBtn.Enabled = false;
            }
            UpdateRename();
        }

        /// <summary>
        /// Opens with the first row selected and its name highlighted in nameTextBox, so typing
        /// replaces the name right away. An empty list leaves the panel as the designer set it.
        /// </summary>
        private void RenameForm_Shown(object sender, EventArgs e)
        {
            if (renameList.Items.Count != 0)
            {
                renameList.Items[0].Selected = true;
                renameList.Items[0].Focused = true;
                this.renameList_SelectChanged(sender);
                nameTextBox.Focus();
                nameTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Sets column 4 to "あり" when the row's name, date text or attribute text differs from the
        /// originals in columns 5 to 7; otherwise it clears it. Names compare ignoring case, so
        /// renaming "kick.wav" to "Kick.WAV" alone does not mark the row. An index outside the list
        /// is ignored.
        /// </summary>
        private void UpdateStatus(int ListIndex)
        {
            if (renameList.Items.Count - 1 < ListIndex | ListIndex < 0)
            {
                return;
            }
            if (renameList.Items[ListIndex].Text.ToLower() != renameList.Items[ListIndex].SubItems[5].Text.ToLower() |
                renameList.Items[ListIndex].SubItems[2].Text != renameList.Items[ListIndex].SubItems[6].Text |
                renameList.Items[ListIndex].SubItems[3].Text != renameList.Items[ListIndex].SubItems[7].Text)
            {
                // okBtn_Click and RenameForm_FormClosing both treat any non-empty column 4 as a
                // pending change.
                renameList.Items[ListIndex].SubItems[4].Text = "あり";
            }
            else
            {
                renameList.Items[ListIndex].SubItems[4].Text = "";
            }
        }

        /// <summary>
        /// Returns true when another row already has the name str, ignoring case; the row at
        /// ListIndex is skipped, so a row never matches itself. An out-of-range index also returns
        /// true.
        /// </summary>
        private bool SameNameExists(int ListIndex, string str)
        {
            if (renameList.Items.Count - 1 < ListIndex | ListIndex < 0)
            {
                return true;
            }
            for (int n = 0; n < renameList.Items.Count; n++)
            {
                if (n != ListIndex && string.Compare(renameList.Items[n].Text, str, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        #region "リネームリストの操作"

        /// <summary>
        /// Enter commits the typed name to the single selected row and moves to the next row
        /// (Shift+Enter to the previous), wrapping at either end, so names can be typed one after
        /// another. Up and Down move without committing.
        /// </summary>
        private void nameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && renameList.SelectedItems.Count == 1)
            {
                //enter
                string str;
                // Trimmed so leading or trailing spaces never reach the file name.
                str = nameTextBox.Text.Trim();
                // The whole name is checked here because TextBox_KeyPress only filters typed
                // characters. On failure the box reverts to the row's current name.
                if (!MyUtil.UsableFileNameCheck(str))
                {
                    // 使用不可文字が含まれているとき
                    MessageBox.Show("/ : , * ? \" < > | これらの文字は使用できません",
                        "使用不可文字",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    nameTextBox.Text = renameList.SelectedItems[0].Text;
                    nameTextBox.SelectAll();
                    return;
                }
                // A name typed without an extension gets the one in extTextBox: "snare" with
                // ".wav" there becomes "snare.wav". An empty extension box leaves the name bare.
                // The test reads the untrimmed box text.
                if (Path.GetExtension(nameTextBox.Text) == string.Empty)
                {
                    if (extTextBox.Text.Trim() == "")
                    {
                        str = Path.ChangeExtension(str, null);
                    }
                    else
                    {
                        str = Path.ChangeExtension(str, extTextBox.Text.Trim());
                    }
                }
                // An empty result leaves the row's name untouched.
                if (str != "")
                {
                    renameList.SelectedItems[0].Text = str;
                    // Sets or clears the changed flag for the edited row.
                    UpdateStatus(renameList.SelectedItems[0].Index);
                }

                // Plain Enter moves down and Shift+Enter moves up.
                if (!e.Shift)
                {
                    if (renameList.FocusedItem != null)
                    {
                        // On the last row, wraps to the first.
                        if (renameList.FocusedItem.Index == renameList.Items.Count - 1)
                        {
                            renameList.FocusedItem.Selected = false;
                            renameList.Items[0].Selected = true;
                            renameList.Items[0].Focused = true;
                            renameList.Items[0].EnsureVisible();
                        }
                        else
                        {
                            // Deselecting first keeps a single row selected. FocusedItem still
                            // points at the old row, so Index + 1 names the next one; once that
                            // row gains focus, EnsureVisible scrolls to it.
                            renameList.FocusedItem.Selected = false;
                            renameList.Items[renameList.FocusedItem.Index + 1].Selected = true;
                            renameList.Items[renameList.FocusedItem.Index + 1].Focused = true;
                            renameList.FocusedItem.EnsureVisible();
                        }
                    }
                    else
                    {
                        // With no focused row, starts at the first.
                        renameList.Items[0].Selected = true;
                        renameList.Items[0].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                else
                {
                    if (renameList.FocusedItem != null)
                    {
                        // On the first row, wraps to the last.
                        if (renameList.FocusedItem.Index == 0)
                        {
                            renameList.FocusedItem.Selected = false;
                            renameList.Items[renameList.Items.Count - 1].Selected = true;
                            renameList.Items[renameList.Items.Count - 1].Focused = true;
                            renameList.Items[renameList.Items.Count - 1].EnsureVisible();
                        }
                        else
                        {
                            renameList.FocusedItem.Selected = false;
                            renameList.Items[renameList.FocusedItem.Index - 1].Selected = true;
                            renameList.Items[renameList.FocusedItem.Index - 1].Focused = true;
                            renameList.FocusedItem.EnsureVisible();
                        }
                    }
                    else
                    {
                        renameList.Items[0].Selected = true;
                        renameList.Items[0].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                // Reloads the panel for the newly selected row and highlights its name so the next
                // typing replaces it.
                this.renameList_SelectChanged(sender);
                nameTextBox.SelectAll();
                // Marks the key as handled so the text box does not act on it as well.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down && renameList.Items.Count > 1)
            {
                //down
                if (renameList.FocusedItem != null)
                {
                    // Down wraps from the last row to the first. Moving needs at least two rows,
                    // per the branch condition.
                    if (renameList.FocusedItem.Index == renameList.Items.Count - 1)
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[0].Selected = true;
                        renameList.Items[0].Focused = true;
                        renameList.Items[0].EnsureVisible();
                    }
                    else
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.FocusedItem.Index + 1].Selected = true;
                        renameList.Items[renameList.FocusedItem.Index + 1].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                else
                {
                    renameList.Items[0].Selected = true;
                    renameList.Items[0].Focused = true;
                    renameList.FocusedItem.EnsureVisible();
                }
                // Refreshes name, extension, date and attributes for the new row without
                // committing anything.
                this.renameList_SelectChanged(sender);
                nameTextBox.SelectAll();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && renameList.Items.Count > 1)
            {
                //up
                if (renameList.FocusedItem != null)
                {
                    // Up wraps from the first row to the last.
                    if (renameList.FocusedItem.Index == 0)
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.Items.Count - 1].Selected = true;
                        renameList.Items[renameList.Items.Count - 1].Focused = true;
                        renameList.Items[renameList.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.FocusedItem.Index - 1].Selected = true;
                        renameList.Items[renameList.FocusedItem.Index - 1].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                else
                {
                    renameList.Items[0].Selected = true;
                    renameList.Items[0].Focused = true;
                    renameList.FocusedItem.EnsureVisible();
                }
                this.renameList_SelectChanged(sender);
                nameTextBox.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter writes the picker's value to every selected row's date text and re-checks their
        /// changed flags. The files are not touched until OK.
        /// </summary>
        private void dateTimePicker1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (renameList.SelectedItems.Count != 0)
                {
                    foreach (ListViewItem item in renameList.SelectedItems)
                    {
                        // Stored as DateTime.ToString text, the same form that okBtn_Click later
                        // parses back with DateTime.Parse.
                        item.SubItems[2].Text = dateTimePicker1.Value.ToString();
                        UpdateStatus(item.Index);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the picker to the current time and stamps that time on every selected row. With an
        /// empty selection, nothing happens.
        /// </summary>
        private void dateBtn_Click(object sender, EventArgs e)
        {
            if (renameList.SelectedItems.Count != 0)
            {
                dateTimePicker1.Value = DateTime.Now;
                foreach (ListViewItem item in renameList.SelectedItems)
                {
                    item.SubItems[2].Text = dateTimePicker1.Value.ToString();
                    UpdateStatus(item.Index);
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so these shortcuts are seen before the focused control handles the
        /// key. Ctrl+D, Ctrl+E and Ctrl+Z act only while the list has focus; elsewhere the key is
        /// left to the focused control. Ctrl+O and Ctrl+R act anywhere. Escape closes the form
        /// through RenameForm_FormClosing.
        /// </summary>
        private void RenameForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                if (this.ActiveControl == this.renameList)
                {
                    this.renameList.SelectAll();
                    return;
                }
                else if (this.ActiveControl != null && this.ActiveControl.GetType().ToString() == "System.Windows.Forms.TextBox")
                {
                    // The type name is matched exactly, so only a plain TextBox gets select-all,
                    // not a control derived from it.
                    TextBox tb = (TextBox)this.ActiveControl;
                    tb.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Tab && e.Control)
            {
                // Ctrl+Tab cycles focus from the list to the name box, then to the tabs, then back
                // to the list. SuppressKeyPress keeps the key from also reaching the focused
                // control.
                if (this.ActiveControl == this.renameList)
                {
                    this.nameTextBox.Focus();
                }
                else if (this.ActiveControl == this.nameTextBox)
                {
                    this.renameTabControl.Focus();
                }
                else
                {
                    this.renameList.Focus();
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            else if (e.KeyCode == Keys.D && e.Control)
            {
                if (this.ActiveControl == this.renameList)
                {
                    dateBtn.PerformClick();
                    return;
                }
            }
            else if (e.KeyCode == Keys.E && e.Control)
            {
                if (this.ActiveControl == this.renameList)
                {
                    extBtn.PerformClick();
                    return;
                }
            }
            else if (e.KeyCode == Keys.O && e.Control)
            {
                okBtn.PerformClick();
                return;
            }
            else if (e.KeyCode == Keys.Z && e.Control)
            {
                if (this.ActiveControl == this.renameList)
                {
                    undoBtn.PerformClick();
                    return;
                }
            }
            else if (e.KeyCode == Keys.R && e.Control)
            {
                renameBtn.PerformClick();
                return;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Restores the selected rows' original name, date and attributes from columns 5 to 7 and
        /// clears their changed flags. The panel refresh at the end also recomputes the preview.
        /// </summary>
        private void undoBtn_Click(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate hold the redraw until every row is changed.
            renameList.BeginUpdate();
            foreach (ListViewItem item in renameList.SelectedItems)
            {
                item.Text = item.SubItems[5].Text;
                item.SubItems[2].Text = item.SubItems[6].Text;
                item.SubItems[3].Text = item.SubItems[7].Text;
                item.SubItems[4].Text = "";
            }
            renameList.EndUpdate();
            renameList_ItemSelectionChanged(renameList, null);
        }

        /// <summary>
        /// Click handler shared by both attribute check boxes. It builds the attribute text from
        /// both boxes ("R", "H", "RH" or empty) and writes it to every selected row. The whole
        /// column 3 text is replaced, so any other letters it held are dropped.
        /// </summary>
        private void readOnlyChk_Click(object sender, EventArgs e)
        {
            String attrStr = "";
            if (readOnlyChk.Checked)
            {
                attrStr = "R";
            }
            if (hiddenChk.Checked)
            {
                attrStr += "H";
            }
            renameList.BeginUpdate();
            foreach (ListViewItem item in renameList.SelectedItems)
            {
                item.SubItems[3].Text = attrStr;
                UpdateStatus(item.Index);
            }
            renameList.EndUpdate();
        }

        /// <summary>
        /// Asks before closing when any row is still marked changed. It skips the question when
        /// okBtn_Click has set DialogResult to OK after renaming.
        /// </summary>
        private void RenameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                return;
            }

            DialogResult dl;
            foreach (ListViewItem item in renameList.Items)
            {
                if (item.SubItems[4].Text != "")
                {
                    dl = MessageBox.Show("編集中の項目があります。" +
                        Environment.NewLine + "変更せずにウィンドウを閉じてもよろしいですか?",
                        "編集中の項目",
                        MessageBoxButtons.YesNo);

                    // Any answer but No lets the form close, and No cancels it. The loop stops at
                    // the first changed row, so the question is asked at most once.
                    if (dl != DialogResult.No)
                    {
                        break;
                    }
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Gives every selected file row the extension in extTextBox, or removes the extension when
        /// the box is blank; folder rows are skipped. Example: "kick.wav" with "aif" becomes
        /// "kick.aif", since Path.ChangeExtension adds the dot.
        /// </summary>
        private void extBtn_Click(object sender, EventArgs e)
        {
            if (renameList.SelectedItems.Count != 0)
            {
                renameList.BeginUpdate();
                foreach (ListViewItem item in renameList.SelectedItems)
                {
                    if (item.SubItems[8].Text != "-1")
                    {
                        if (extTextBox.Text.Trim() == "")
                        {
                            item.Text = Path.ChangeExtension(item.Text, null);
                        }
                        else
                        {
                            item.Text = Path.ChangeExtension(item.Text, extTextBox.Text.Trim());
                        }
                        UpdateStatus(item.Index);
                    }
                }
                renameList.EndUpdate();
                // Refreshes the panel so the extension box and the preview follow the new names.
                renameList_ItemSelectionChanged(renameList, null);
            }
        }

        /// <summary>
        /// Enter in the extension box applies it, the same as pressing the button.
        /// </summary>
        private void extTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                extBtn.PerformClick();
            }
        }

        #endregion

        /// <summary>
        /// Recomputes column 1 for the selected rows from the current tab and its options, and
        /// clears it for every other row. Selected names are split into base and extension first,
        /// the rule works on the base, and the extension is added back at the end, so only the case
        /// conversions change extensions.
        /// </summary>
        private void UpdateRename()
        {
            int i;
            renameList.BeginUpdate();

            //連続入力のフォーカスがなければ紐づけ値を空白に
            if (!(this.ActiveControl == inpCnt1) & !(this.ActiveControl == inpCnt2) &
                !(this.ActiveControl == inpCnt3) & !(this.ActiveControl == inpChk) &
                renameTabControl.SelectedIndex == 3)
            {
                for (i = 0; i < renameList.Items.Count; i++)
                {
                    renameList.Items[i].SubItems[1].Text = "";
                }
                renameList.EndUpdate();
                inpCnt1.Text = "";
                return;
            }

            // renA holds base names and extA their extensions, one pair per selected row in row
            // order.
            List<String> renA = new List<string>();
            List<String> extA = new List<string>();
            int j;
            for (i = 0; i < renameList.Items.Count; i++)
            {
                if (renameList.Items[i].Selected)
                {
                    // Folder names keep any dot in the base and get no extension.
                    if (renameList.Items[i].SubItems[8].Text == "-1")
                    {
                        renA.Add(renameList.Items[i].Text);
                        extA.Add("");
                        continue;
                    }
                    else
                    {
                        renA.Add(Path.ChangeExtension(renameList.Items[i].Text, null));
                        extA.Add(Path.GetExtension(renameList.Items[i].Text));
                        continue;
                    }
                }
                // Unselected rows lose any old preview.
                renameList.Items[i].SubItems[1].Text = "";
            }
            // With no selection there is nothing to preview.
            if (renA.Count == 0)
            {
                renameList.EndUpdate();
                return;
            }
            int renCnt1;
            string renCnt2;
            int j_L;
            byte renByte;
            byte[] renCnt1b;
            int j_W;
            int renCnt3;
            string renCnt3A;
            int j_T;
            byte renCnt4;
            byte[] renCnt4b;
            int j_D;
            int x;
            int l;
            int n;
            int j_R;
            int j_I;
            int k;

            // The tab index picks the rule: 0 add, 1 delete, 2 convert, 3 continuous input.
            int renameStyle = renameTabControl.SelectedIndex;
            #region "renameStyle0"
            switch (renameStyle)
            {
                case 0:
                    // 追加
                    if (addRd1.Checked)
                    {
                        //文字列の前後に連番を入れる
                        if (addCnt1.Text == "数値")
                        {
                            // The format string is addCnt3 zeros, so x.ToString pads to that width
                            // and the base name is replaced entirely. Example: start 1, 3 digits,
                            // text "take" and position 後方 give "take001", "take002"; 前方 gives
                            // "001take".
                            renCnt1 = (int)addCnt2.Value;
                            renCnt2 = "";
                            for (j_L = 0; j_L < addCnt3.Value; j_L++)
                            {
                                renCnt2 = renCnt2 + "0";
                            }
                            for (i = 0; i < renA.Count; i++)
                            {
                                x = renCnt1 + i;
                                // insert number
                                if (addCnt5.Text == "前方")
                                {
                                    // 前方 puts the number before the text; any other position puts
                                    // it after.
                                    renA[i] = x.ToString(renCnt2) + addCnt4.Text.Trim();
                                }
                                else
                                {
                                    renA[i] = addCnt4.Text.Trim() + x.ToString(renCnt2);
                                }
                            }
                        }
                        else
                        {
                            // insert alphabet
                            renByte = (byte)(addCnt6.Text[0]); ;
                            // Letter serials start from addCnt6's first character and step one
                            // character code per row. The clamps keep the code inside the letters:
                            // below 'A' becomes 'A', an uppercase start stops at 'Z', and anything
                            // past 'z' stays 'z'. Example: start "Y" gives Y, Z, Z; start "y"
                            // gives y, z, z.
                            renCnt1b = new byte[1];
                            for (i = 0; i < renA.Count; i++)
                            {
                                renCnt1b[0] = renByte;
                                // renByte is a byte, so past 255 it wraps to 0 and this clamp
                                // turns it into 'A'.
                                if (renCnt1b[0] < 65)
                                {
                                    renCnt1b[0] = 65;
                                }
                                else if (renCnt1b[0] > 90 && (byte)(addCnt6.Text[0]) < 91)
                                {
                                    renCnt1b[0] = 90;
                                }
                                else if (renCnt1b[0] > 122)
                                {
                                    renCnt1b[0] = 122;
                                }

                                // The one-byte array goes to MyUtil.ConvertChar, which produces
                                // the text placed before or after the fixed string.
                                if (addCnt5.Text == "前方")
                                {
                                    renA[i] = MyUtil.ConvertChar(renCnt1b) + addCnt4.Text.Trim();
                                }
                                else
                                {
                                    renA[i] = addCnt4.Text.Trim() + MyUtil.ConvertChar(renCnt1b);
                                }
                                renByte++;
                            }
                        }
                    }
                    else if (addRd2.Checked)
                    {
                        //現在名に連番を入れる
                        if (addCnt1.Text == "数値")
                        {
                            // Same numbering as mode 1, but added to each current base name.
                            // Example: rows "kick" and "snare" with start 5, 2 digits and 後方
                            // become "kick05" and "snare06".
                            renCnt3 = (int)addCnt2.Value;
                            renCnt3A = "";
                            for (j_W = 0; j_W < addCnt3.Value; j_W++)
                            {
                                renCnt3A = renCnt3A + "0";
                            }
                            for (i = 0; i < renA.Count; i++)
                            {
                                j = renCnt3 + i;
                                if (addCnt5.Text == "前方")
                                {
                                    // number + string
                                    renA[i] = j.ToString(renCnt3A) + renA[i];
                                }
                                else
                                {
                                    // string + number
                                    renA[i] = renA[i] + j.ToString(renCnt3A);
                                }
                            }
                        }
                        else
                        {
                            // alphabet
                            renCnt4 = (byte)(addCnt6.Text[0]);
                            // Same letter stepping and clamps as mode 1, but added to each current
                            // base name.
                            renCnt4b = new byte[1];
                            for (i = 0; i < renA.Count; i++)
                            {
                                renCnt4b[0] = renCnt4;
                                if (renCnt4b[0] < 65)
                                {
                                    renCnt4b[0] = 65;
                                }
                                else if (renCnt4b[0] > 90 && (byte)(addCnt6.Text[0]) < 91)
                                {
                                    renCnt4b[0] = 90;
                                }
                                else if (renCnt4b[0] > 122)
                                {
                                    renCnt4b[0] = 122;
                                }

                                if (addCnt5.Text == "前方")
                                {
                                    renA[i] = MyUtil.ConvertChar(renCnt4b) + renA[i];
                                }
                                else
                                {
                                    renA[i] = renA[i] + MyUtil.ConvertChar(renCnt4b);
                                }
                                renCnt4 += 1;
                            }
                        }
                    }
                    else
                    {
                        //文字列を入れる
                        for (int i2 = 0; i2 < renA.Count; i2++)
                        {
                            // Fixed text is added before or after each base name; 前方 puts it in
                            // front.
                            if (addCnt5.Text == "前方")
                            {
                                // string + name
                                renA[i2] = addCnt4.Text.Trim() + renA[i2];
                            }
                            else
                            {
                                renA[i2] = renA[i2] + addCnt4.Text.Trim();
                            }
                        }
                    }

                    break;
                #endregion
                #region "renameStyle1"
                case 1:
                    // 削除
                    if (delRd1.Checked)
                    {
                        //文字列を削除
                        if (delCnt1.Text.Trim() != "")
                        {
                            // String.Replace throws on an empty search string, hence the blank
                            // check above. Every occurrence is removed: deleting "_old" from
                            // "kick_old_old" gives "kick".
                            for (j_D = 0; j_D < renA.Count; j_D++)
                            {
                                renA[j_D] = renA[j_D].Replace(delCnt1.Text.Trim(), "");
                            }
                        }
                    }
                    else
                    {
                        //位置を指定して削除
                        for (int i3 = 0; i3 < renA.Count; i3++)
                        {
                            // The count is clamped to the name length so Remove never runs past
                            // the end. Example: deleting 3 from the head of "ab" removes both
                            // characters, leaving an empty base and no preview.
                            l = (int)delCnt4.Value;
                            if (l > renA[i3].Length)
                            {
                                l = renA[i3].Length;
                            }
                            // Head mode removes the first l characters, and tail mode the last l.
                            if (delCnt2.Text == "先頭文字から")
                            {
                                renA[i3] = renA[i3].Remove(0, l);
                            }
                            else if (delCnt2.Text == "末尾文字から")
                            {
                                renA[i3] = renA[i3].Remove(renA[i3].Length - l);
                            }
                            else
                            {
                                // The position is used as a zero-based start for Remove, and both
                                // it and the count are clamped to fit. Example: "abcdef" with
                                // position 2 and count 3 gives "abf"; position 5 and count 3 gives
                                // "abcde".
                                n = (int)delCnt3.Value;
                                if (n > renA[i3].Length)
                                {
                                    n = renA[i3].Length;
                                }
                                if (n + l > renA[i3].Length)
                                {
                                    l = renA[i3].Length - n;
                                }
                                renA[i3] = renA[i3].Remove(n, l);
                            }
                        }
                    }
                    break;
                #endregion
                #region "renameStyle2"
                case 2:
                    // 変換
                    for (j_R = 0; j_R < renA.Count; j_R++)
                    {
                        // The same option applies to every row; it is re-read for each one.
                        if (chgRd1.Checked)
                        {
                            //文字列を変換
                            if (chgCnt1.Text.Trim() != "")
                            {
                                // Blank search text is skipped because String.Replace throws on an
                                // empty string. The replacement may be blank, which deletes the
                                // matched text.
                                renA[j_R] = renA[j_R].Replace(chgCnt1.Text.Trim(), chgCnt2.Text.Trim());
                            }
                        }
                        else if (chgRd2.Checked)
                        {
                            //アルファベットを大文字化
                            renA[j_R] = renA[j_R].ToUpper();
                            // Upper and lower case conversions also change the extension; the
                            // other conversions leave it alone.
                            extA[j_R] = extA[j_R].ToUpper();
                        }
                        else if (chgRd3.Checked)
                        {
                            //アルファベットを小文字化
                            renA[j_R] = renA[j_R].ToLower();
                            extA[j_R] = extA[j_R].ToLower();
                        }
                        else if (chgRd4.Checked)
                        {
                            //単語の先頭を大文字化
                            renA[j_R] = MyUtil.ConvertProperCaseStr(renA[j_R]);
                        }
                        else if (chgRd5.Checked)
                        {
                            //全角を半角に変換
                            renA[j_R] = MyUtil.ConvertNarrowStr(renA[j_R]);
                        }
                        else
                        {
                            //半角を全角に変換
                            renA[j_R] = MyUtil.ConvertWideStr(renA[j_R]);
                        }
                    }
                    break;
                #endregion
                #region "renameStyle3"
                case 3:
                    // 連続入力
                    for (j_I = 0; j_I < renA.Count; j_I++)
                    {
                        // With automatic adding on, inpCnt2 goes before or after the typed text.
                        // When 重複して追加しない is checked, it is not added again if the typed text
                        // already starts or ends with it, ignoring case. Example: typed "kick"
                        // with "_01" after gives "kick_01", and typed "kick_01" with the check on
                        // stays "kick_01".
                        if (inpChk.Checked)
                        {
                            //文字列の前または後に連続して文字列を入れる
                            if (inpCnt3.Text == "前方")
                            {
                                // The test reads the untrimmed input, while the result uses
                                // trimmed text.
                                if (inpChk2.Checked & inpCnt1.Text.StartsWith(
                               inpCnt2.Text.Trim(), true,
                                    System.Globalization.CultureInfo.CurrentCulture))
                                {
                                    renA[j_I] = inpCnt1.Text.Trim();
                                }
                                else
                                {
                                    renA[j_I] = inpCnt2.Text.Trim() + inpCnt1.Text.Trim();
                                }
                            }
                            else
                            {
                                if (inpChk2.Checked & inpCnt1.Text.EndsWith(
                                inpCnt2.Text.Trim(), true,
                                    System.Globalization.CultureInfo.CurrentCulture))
                                {
                                    renA[j_I] = inpCnt1.Text.Trim();
                                }
                                else
                                {
                                    renA[j_I] = inpCnt1.Text.Trim() + inpCnt2.Text.Trim();
                                }
                            }
                        }
                        else
                        {
                            // Without automatic adding, the typed text becomes the base name as it
                            // is.
                            renA[j_I] = inpCnt1.Text.Trim();
                        }
                    }
                    break;
                #endregion
            }
            #region "renameStyle"
            //拡張子を付けて終了
            for (k = 0; k < renA.Count; k++)
            {
                // An empty base stays empty, so no preview appears for it instead of a bare
                // extension.
                if (renA[k] != "")
                {
                    renA[k] = renA[k] + extA[k];
                }
            }
            int counter = 0;
            // Pairs results with SelectedIndices by position, so both must list the selected rows
            // in the same order as the loop that filled renA.
            foreach (int j_N in renameList.SelectedIndices)
            {
                // A preview appears only if it differs from the current name and isn't blank.
                // renameBtn_Click treats an empty preview as nothing to commit.
                if (renameList.Items[j_N].Text != renA[counter] &&
                    renA[counter].Trim() != "")
                {
                    renameList.Items[j_N].SubItems[1].Text = renA[counter];
                }
                else
                {
                    renameList.Items[j_N].SubItems[1].Text = "";
                }
                counter++;
            }
            #endregion
            renameList.EndUpdate();
        }

        #region "リネーム実行"

        /// <summary>
        /// Commits the previews: each selected row with a preview takes it as its name, the preview
        /// is cleared and the changed flag is updated. Files on disk stay unchanged until OK.
        /// </summary>
        private void renameBtn_Click(object sender, EventArgs e)
        {
            if (renameList.SelectedItems.Count == 0)
            {
                return;
            }
            renameList.BeginUpdate();
            foreach (int j in renameList.SelectedIndices)
            {
                if (renameList.Items[j].SubItems[1].Text != "")
                {
                    renameList.Items[j].Text = renameList.Items[j].SubItems[1].Text;
                    renameList.Items[j].SubItems[1].Text = "";
                    UpdateStatus(j);
                }
            }
            renameList.EndUpdate();
        }

        #endregion

        /// <summary>
        /// Shared handler for the change events of the tab control and most option controls, so any
        /// edit redraws the preview.
        /// </summary>
        private void renameTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateRename();
        }

        /// <summary>
        /// Handler for CostumListView.SelectChanged. It loads the edit panel from the selection and
        /// recomputes the preview with the same logic as renameList_ItemSelectionChanged.
        /// </summary>
        private void renameList_SelectChanged(object sender)
        {
            if (renameList.SelectedIndices.Count == 1)
            {
                nameTextBox.Text = renameList.SelectedItems[0].Text;
                nameTextBox.Enabled = true;
                nameLb.Enabled = true;

                dateLb.Enabled = true;
                attrLb.Enabled = true;
                readOnlyChk.Enabled = true;
                hiddenChk.Enabled = true;
                extBtn.Enabled = true;
                dateBtn.Enabled = true;
                undoBtn.Enabled = true;

                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    extTextBox.Text = Path.GetExtension(nameTextBox.Text);
                }
                else
                {
                    extTextBox.Text = "";
                }
                extTextBox.Enabled = true;
                dateTimePicker1.Value = DateTime.Parse(renameList.SelectedItems[0].SubItems[2].Text);
                dateTimePicker1.Enabled = true;

                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("R"))
                {
                    readOnlyChk.Checked = true;
                }
                else
                {
                    readOnlyChk.Checked = false;
                }
                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("H"))
                {
                    hiddenChk.Checked = true;
                }
                else
                {
                    hiddenChk.Checked = false;
                }
                this.UpdateRename();
            }
            else if (renameList.SelectedIndices.Count > 0)
            {
                nameTextBox.Text = "";
                nameTextBox.Enabled = false;
                nameLb.Enabled = false;

                dateLb.Enabled = true;
                attrLb.Enabled = true;
                readOnlyChk.Enabled = true;
                hiddenChk.Enabled = true;
                extBtn.Enabled = true;
                dateBtn.Enabled = true;
                undoBtn.Enabled = true;

                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    extTextBox.Text = Path.GetExtension(renameList.SelectedItems[0].Text);
                }
                else
                {
                    extTextBox.Text = "";
                }
                foreach (ListViewItem item in renameList.SelectedItems)
                {
                    if (Path.GetExtension(item.Text) != extTextBox.Text)
                    {
                        extTextBox.Text = "";
                        break;
                    }
                }
                extTextBox.Enabled = true;

                dateTimePicker1.Value = DateTime.Parse(renameList.SelectedItems[0].SubItems[2].Text);
                dateTimePicker1.Enabled = true;

                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("R"))
                {
                    readOnlyChk.Checked = true;
                }
                else
                {
                    readOnlyChk.Checked = false;
                }
                if (renameList.SelectedItems[0].SubItems[3].Text.Contains("H"))
                {
                    hiddenChk.Checked = true;
                }
                else
                {
                    hiddenChk.Checked = false;
                }
                this.UpdateRename();
            }
        }

        /// <summary>
        /// Entering the input box reduces the selection to one row: the first row if none is
        /// selected, or the first selected row if several are. It then loads that row's base name
        /// into the box and shows its preview.
        /// </summary>
        private void inpCnt1_Enter(object sender, EventArgs e)
        {
            if (renameList.SelectedItems.Count == 0)
            {
                renameList.Items[0].Selected = true;
                renameList.Items[0].Focused = true;
                renameList.Items[0].EnsureVisible();
            }
            else if (renameList.SelectedItems.Count != 1)
            {
                // Deselecting shifts SelectedItems, so the rows after the first are dropped from
                // the end.
                for (int i = renameList.SelectedItems.Count - 1; i > 0; i--)
                {
                    renameList.SelectedItems[i].Selected = false;
                }
                renameList.SelectedItems[0].Focused = true;
                renameList.SelectedItems[0].EnsureVisible();
            }
            else
            {
                renameList.SelectedItems[0].Focused = true;
                renameList.SelectedItems[0].EnsureVisible();
            }
            // File rows show the name without its extension, since UpdateRename adds the extension
            // back; folder rows show the whole name.
            if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
            {
                inpCnt1.Text = Path.ChangeExtension(renameList.SelectedItems[0].Text, null);
            }
            else
            {
                inpCnt1.Text = renameList.SelectedItems[0].Text;
            }
            inpCnt1.SelectAll();
            this.UpdateRename();
        }

        /// <summary>
        /// Enter commits the current preview through renameBtn_Click, then moves to the next row by
        /// calling itself with a Down key. Up and Down move the single selection with wraparound
        /// and load the new row's name.
        /// </summary>
        private void inpCnt1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // Only a non-empty preview is committed, and only after it passes a whole-name
                // check. An invalid name reverts the box and stays on the same row.
                if ((renameList.SelectedItems.Count != 0) &&
                     (renameList.SelectedItems[0].SubItems[1].Text != ""))
                {
                    if (!MyUtil.UsableFileNameCheck(renameList.SelectedItems[0].SubItems[1].Text))
                    {
                        // 使用不可文字が含まれているとき
                        MessageBox.Show("/ : , * ? \" < > | これらの文字は使用できません",
                            "使用不可文字",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                        {
                            inpCnt1.Text = Path.ChangeExtension(renameList.SelectedItems[0].Text, null);
                        }
                        else
                        {
                            inpCnt1.Text = renameList.SelectedItems[0].Text;
                        }
                        inpCnt1.SelectAll();
                        return;
                    }
                    renameBtn.PerformClick();
                }
                // Moves on even when nothing was committed, for example when the typed text equals
                // the current name.
                this.inpCnt1_KeyDown(sender, new KeyEventArgs(Keys.Down));
            }
            else if (e.KeyCode == Keys.Down)
            {
                //down
                if (renameList.FocusedItem != null)
                {
                    // Wraps from the last row to the first.
                    if (renameList.FocusedItem.Index == renameList.Items.Count - 1)
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[0].Selected = true;
                        renameList.Items[0].Focused = true;
                        renameList.Items[0].EnsureVisible();
                    }
                    else
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.FocusedItem.Index + 1].Selected = true;
                        renameList.Items[renameList.FocusedItem.Index + 1].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                else
                {
                    renameList.Items[0].Selected = true;
                    renameList.Items[0].Focused = true;
                    renameList.FocusedItem.EnsureVisible();
                }
                // Loads the new row's base name; its TextChanged handler also recomputes the
                // preview.
                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    inpCnt1.Text = Path.ChangeExtension(renameList.SelectedItems[0].Text, null);
                }
                else
                {
                    inpCnt1.Text = renameList.SelectedItems[0].Text;
                }
                inpCnt1.SelectAll();
                this.UpdateRename();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                //up
                if (renameList.FocusedItem != null)
                {
                    // Wraps from the first row to the last.
                    if (renameList.FocusedItem.Index == 0)
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.Items.Count - 1].Selected = true;
                        renameList.Items[renameList.Items.Count - 1].Focused = true;
                        renameList.Items[renameList.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        renameList.FocusedItem.Selected = false;
                        renameList.Items[renameList.FocusedItem.Index - 1].Selected = true;
                        renameList.Items[renameList.FocusedItem.Index - 1].Focused = true;
                        renameList.FocusedItem.EnsureVisible();
                    }
                }
                else
                {
                    renameList.Items[0].Selected = true;
                    renameList.Items[0].Focused = true;
                    renameList.FocusedItem.EnsureVisible();
                }
                if (renameList.SelectedItems[0].SubItems[8].Text != "-1")
                {
                    inpCnt1.Text = Path.ChangeExtension(renameList.SelectedItems[0].Text, null);
                }
                else
                {
                    inpCnt1.Text = renameList.SelectedItems[0].Text;
                }
                inpCnt1.SelectAll();
                this.UpdateRename();
                this.nameTextBox.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes the edits to disk after several checks. Any failed check selects the offending
        /// row, shows a warning and returns with the dialog still open.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            if (TargetList == null)
            {
                return;
            }

            bool changed = false;
            foreach (ListViewItem item in renameList.Items)
            {
                // Any flagged row counts as a change.
                if (item.SubItems[4].Text != "")
                {
                    changed = true;
                }
            }
            // When nothing is marked changed, the form is asked to close; with no flagged row,
            // FormClosing asks nothing.
            if (!changed)
            {
                Close();
            }

            //リスト重複チェック
            for (int i = 0; i < renameList.Items.Count; i++)
            {
                // Every pair of rows is compared ignoring case, so names that differ only in case
                // count as duplicates.
                for (int j = i + 1; j < renameList.Items.Count; j++)
                {
                    if (string.Compare(renameList.Items[i].Text, renameList.Items[j].Text, true) == 0)
                    {
                        DialogResult dl;
                        dl = MessageBox.Show("重複している名前があります",
                            "ファイル名の重複",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        renameList.BeginUpdate();
                        foreach (ListViewItem item in renameList.Items)
                        {
                            // Only the two clashing rows stay selected, and the first of them is
                            // focused.
                            if (item.Index == i | item.Index == j)
                            {
                                item.Selected = true;
                            }
                            else
                            {
                                item.Selected = false;
                            }
                        }
                        renameList.Items[i].Focused = true;
                        renameList.Items[i].EnsureVisible();
                        renameList.EndUpdate();
                        this.renameList.Focus();
                        UpdateRename();
                        return;
                    }
                }
            }

            //リスト使用不可文字チェック
            foreach (ListViewItem item in renameList.Items)
            {
                // Each final name is checked as a whole before any file is touched.
                if (!MyUtil.UsableFileNameCheck(item.Text))
                {
                    // 使用不可文字が含まれているとき

                    renameList.BeginUpdate();
                    foreach (ListViewItem selItem in renameList.Items)
                    {
                        if (selItem == item)
                        {
                            item.Selected = true;
                            item.Focused = true;
                            item.EnsureVisible();
                        }
                        else
                        {
                            selItem.Selected = false;
                        }
                    }
                    DialogResult dl;
                    dl = MessageBox.Show("/ : , * ? \" < > | これらの文字は使用できません。",
                        "使用不可文字",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    renameList.EndUpdate();
                    this.renameList.Focus();
                    UpdateRename();
                    return;
                }

                // The combined path must stay within 255 characters. Example: a root of 240
                // characters plus the added separator leaves 14 for the name.
                string fullPath = Path.Combine(TargetList.Root, item.Text);
                if (fullPath.Length > 255)
                {
                    renameList.BeginUpdate();
                    foreach (ListViewItem selItem in renameList.Items)
                    {
                        if (selItem == item)
                        {
                            item.Selected = true;
                            item.Focused = true;
                            item.EnsureVisible();
                        }
                        else
                        {
                            selItem.Selected = false;
                        }
                    }
                    DialogResult dl;
                    dl = MessageBox.Show("ファイル名が長すぎます", "ファイル名の長さ",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    renameList.EndUpdate();
                    this.renameList.Focus();
                    UpdateRename();
                    return;
                }
            }

            // Only rows whose name differs from the original, compared with case, are renamed. A
            // case-only change is included here even though UpdateStatus does not flag it.
            List<string> srcFiles = new List<string>();
            List<string> dstFiles = new List<string>();

            //リネームの確定と属性、日時の変更
            foreach (ListViewItem item in renameList.Items)
            {
                if (item.Text != item.SubItems[5].Text)
                {
                    srcFiles.Add(item.SubItems[5].Text);
                    dstFiles.Add(item.Text);
                }
            }
            // TargetList.RenameEnable decides from the source and destination lists whether
            // renaming may go ahead. When it returns false, nothing is written and the dialog
            // stays open.
            if (TargetList.RenameEnable(srcFiles, dstFiles))
            {
                // Attributes and times go to the files under their original names (column 5),
                // since RenameFiles runs only after them.
                FileAttributes fileAtrr;
                foreach (ListViewItem item in renameList.Items)
                {
                    // Attributes are rebuilt from the R and H letters alone, starting from Normal.
                    if (item.SubItems[3].Text != item.SubItems[7].Text)
                    {
                        //属性の変更
                        fileAtrr = FileAttributes.Normal;
                        if (item.SubItems[3].Text.Contains("R"))
                        {
                            //読み取り専用
                            fileAtrr |= FileAttributes.ReadOnly;
                        }
                        if (item.SubItems[3].Text.Contains("H"))
                        {
                            //隠し属性
                            fileAtrr |= FileAttributes.Hidden;
                        }
                        try
                        {
                            // Failures are caught and ignored, so one failing file does not stop
                            // the rest.
                            File.SetAttributes(Path.Combine(TargetList.Root, item.SubItems[5].Text), fileAtrr);
                        }
                        catch (Exception) { }
                    }
                    // Date text that differs from the original is parsed back and set as the last
                    // write time.
                    if (item.SubItems[2].Text != item.SubItems[6].Text)
                    {
                        //更新日時の変更
                        DateTime dtime;
                        dtime = DateTime.Parse(item.SubItems[2].Text);
                        try
                        {
                            // Rows marked "-1" are folders and use Directory.SetLastWriteTime.
                            if (item.SubItems[8].Text == "-1")
                            {
                                Directory.SetLastWriteTime(Path.Combine(TargetList.Root, item.SubItems[5].Text), dtime);
                            }
                            else
                            {
                                File.SetLastWriteTime(Path.Combine(TargetList.Root, item.SubItems[5].Text), dtime);
                            }
                        }
                        catch (Exception) { }
                    }
                }

                //実行ファイルがリネーム対象だったらプレイヤーを停止
                foreach (string sItem in srcFiles)
                {
                    // If the player's current file is one of the sources, playback is stopped. The
                    // loop then pumps messages every 50 ms until BE.Filename is empty, so
                    // RenameFiles does not start while the player still names that file.
                    if (string.Compare(mainForm.BE.Filename,
                        Path.Combine(TargetList.Root, sItem), true) == 0)
                    {
                        mainForm.PlayStop();

                        while (mainForm.BE.Filename != "")
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                        break;
                    }
                }

                // DialogResult is set to OK before Close, so RenameForm_FormClosing skips its
                // prompt.
                TargetList.RenameFiles(srcFiles, dstFiles);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Entering the name box reloads the panel from the current selection.
        /// </summary>
        private void nameTextBox_Enter(object sender, EventArgs e)
        {
            this.renameList_SelectChanged(sender);
        }

        /// <summary>
        /// Space or 5 plays the first selected row's file under its original name (column 5), since
        /// the disk file has not been renamed yet; 0 stops playback. SuppressKeyPress keeps these
        /// keys from also reaching the list.
        /// </summary>
        private void renameList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space ||
                e.KeyCode == Keys.NumPad5 || e.KeyCode == Keys.D5)
            {
                if (renameList.SelectedItems.Count != 0)
                {
                    mainForm.PlayStop();
                    mainForm.PlayAudioFile(
                        Path.Combine(TargetList.Root,
                        renameList.SelectedItems[0].SubItems[5].Text));
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            else if (e.KeyCode == Keys.NumPad0 || e.KeyCode == Keys.D0)
            {
                mainForm.PlayStop();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Clicking the same column again flips the direction, and a new column starts ascending.
        /// Assigning ListViewItemSorter makes the list sort with the comparer right away.
        /// </summary>
        private void renameList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (_sortColumnIndex != e.Column)
            {
                _sortAscending = true;
            }
            else if (_sortAscending)
            {
                _sortAscending = false;
            }
            else
            {
                _sortAscending = true;
            }
            _sortColumnIndex = e.Column;

            // ListViewItemComparer クラスのインスタンスを作成して、パラメータを指定
            ListViewItemComparer sorter = new ListViewItemComparer();
            sorter.ColumnIndex = _sortColumnIndex;
            sorter.SortAscending = _sortAscending;

            // ListViewItemComparer を ListView のソート方法として指定
            renameList.ListViewItemSorter = sorter;
        }

        /// <summary>
        /// Keeps the hidden data columns 5 to 8 at zero width when they are dragged open. Setting
        /// the width raises this event again, and _columnZero stops that nested call from repeating
        /// the work.
        /// </summary>
        private void renameList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (!_columnZero && e.ColumnIndex > 4)
            {
                _columnZero = true;
                renameList.Columns[e.ColumnIndex].Width = 0;
                _columnZero = false;
            }
        }
    }
}
