using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace SoundBrowser
{
    public partial class MainForm : Form
    {
        #region Menu

        /// <summary>
        /// Fills the shared preference dialog from the current settings and menu state, then shows
        /// it modally. The call does not return until the dialog closes. Nothing here reads values
        /// back from the dialog.
        /// </summary>
        private void mnPreference_Click(object sender, EventArgs e)
        {

            _preferenceForm.columnCountNum.Value = prefData.multiColumnCount;
            _preferenceForm.font = Font;

            // SetOpenApp builds each app menu text as the display name plus a four-character
            // accelerator suffix such as "(&1)". Removing the last four characters recovers the
            // bare name, so "Editor(&1)" becomes "Editor". This depends on SetOpenApp having set
            // the menu text first.
            _preferenceForm.appDisplayTextBox1.Text = mnOpenApp1.Text.Remove( mnOpenApp1.Text.Length - 4 );
            _preferenceForm.appDisplayTextBox2.Text = mnOpenApp2.Text.Remove(mnOpenApp2.Text.Length - 4);
            _preferenceForm.appDisplayTextBox3.Text = mnOpenApp3.Text.Remove(mnOpenApp3.Text.Length - 4);
            _preferenceForm.appDisplayTextBox4.Text = mnOpenApp4.Text.Remove(mnOpenApp4.Text.Length - 4);
            _preferenceForm.appDisplayTextBox5.Text = mnOpenApp5.Text.Remove(mnOpenApp5.Text.Length - 4);
            _preferenceForm.appDisplayTextBox6.Text = mnOpenApp6.Text.Remove(mnOpenApp6.Text.Length - 4);
            _preferenceForm.appDisplayTextBox7.Text = mnOpenApp7.Text.Remove(mnOpenApp7.Text.Length - 4);
            _preferenceForm.appDisplayTextBox8.Text = mnOpenApp8.Text.Remove(mnOpenApp8.Text.Length - 4);
            _preferenceForm.appDisplayTextBox9.Text = mnOpenApp9.Text.Remove(mnOpenApp9.Text.Length - 4);
            _preferenceForm.appDisplayTextBox0.Text = mnOpenApp0.Text.Remove(mnOpenApp0.Text.Length - 4);

            // Each app menu item keeps its executable path in ToolTipText, so the path boxes are
            // filled from the tooltips rather than from prefData.
            _preferenceForm.appPathTextBox1.Text = mnOpenApp1.ToolTipText;
            _preferenceForm.appPathTextBox2.Text = mnOpenApp2.ToolTipText;
            _preferenceForm.appPathTextBox3.Text = mnOpenApp3.ToolTipText;
            _preferenceForm.appPathTextBox4.Text = mnOpenApp4.ToolTipText;
            _preferenceForm.appPathTextBox5.Text = mnOpenApp5.ToolTipText;
            _preferenceForm.appPathTextBox6.Text = mnOpenApp6.ToolTipText;
            _preferenceForm.appPathTextBox7.Text = mnOpenApp7.ToolTipText;
            _preferenceForm.appPathTextBox8.Text = mnOpenApp8.ToolTipText;
            _preferenceForm.appPathTextBox9.Text = mnOpenApp9.ToolTipText;
            _preferenceForm.appPathTextBox0.Text = mnOpenApp0.ToolTipText;

            _preferenceForm.flvUseItemColorChk.Checked = prefData.flvUseItemColor;
            _preferenceForm.flvUseStripeColorChk.Checked = prefData.flvUseStripeColor;
            _preferenceForm.flvUseNetDriveColorChk.Checked = prefData.flvUseNetDriveColor;
            _preferenceForm.pbFlvAudio.BackColor = prefData.flvItemColorSpecial1;
            _preferenceForm.pbFlvBG.BackColor = prefData.flvBackgroundColor;
            _preferenceForm.pbFlvBGNet.BackColor = prefData.flvBackgroundColorNetDrive;
            _preferenceForm.pbFlvBGStripe.BackColor = prefData.flvBackgroundColorStripe;
            _preferenceForm.pbFlvExe.BackColor = prefData.flvItemColorExe;
            _preferenceForm.pbFlvFolder.BackColor = prefData.flvItemColorFolder;
            _preferenceForm.pbFlvHidden.BackColor = prefData.flvItemColorHidden;
            _preferenceForm.pbFlvNormal.BackColor = prefData.flvItemColorNormal;
            _preferenceForm.pbFlvSp1.BackColor = prefData.flvItemColorSpecial2;
            _preferenceForm.pbFlvSp2.BackColor = prefData.flvItemColorSpecial3;
            _preferenceForm.flvSp1ExtTb.Text = prefData.flvItemColorSpecial2Ext;
            _preferenceForm.flvSp2ExtTb.Text = prefData.flvItemColorSpecial3Ext;

            _preferenceForm.plvUseItemColorChk.Checked=prefData.plvUseItemColor;
            _preferenceForm.plvUseStripeColorChk.Checked=prefData.plvUseStripeColor;
            _preferenceForm.pbPlvBG.BackColor = prefData.plvBackgroundColor;
            _preferenceForm.pbPlvBGStripe.BackColor = prefData.plvBackgroundColorStripe;
            _preferenceForm.pbPlvName.BackColor = prefData.plvItemColorTitle;
            _preferenceForm.pbPlvNone.BackColor = prefData.plvItemColorNofile;
            _preferenceForm.pbPlvNormal.BackColor = prefData.plvItemColorNormal;
            _preferenceForm.pbPlvPlaying.BackColor = prefData.plvItemColorPlaying;
            _preferenceForm.pbPlvTag.BackColor = prefData.plvItemColorTag;

            // The theme is selected only when _themeNum is a valid index into the combo items. An
            // index that is out of range or negative leaves the combo showing whatever text it had
            // before.
            if ( (_themeNum <= _preferenceForm.themeCombo.Items.Count - 1) && (_themeNum >= 0) )
            {
                _preferenceForm.themeCombo.Text = _preferenceForm.themeCombo.Items[_themeNum].ToString();
            }

            _preferenceForm.taskIconCheck.Checked = prefData.showTaskIcon;
            _preferenceForm.taskBarCombo.SelectedIndex = prefData.showTaskbarMode;
            _preferenceForm.showBalloonCheck.Checked = prefData.showBalloon;

            _preferenceForm.hotkeyCheck.Checked = prefData.useHotKey;
            // Each hotkey editor receives the stored hotkey data through CopyData rather than
            // direct assignment.
            _preferenceForm.hotkeyView.CopyData( prefData.hotkeyView );
            _preferenceForm.hotkeyPlay.CopyData( prefData.hotkeyPlay );
            _preferenceForm.hotkeyStop.CopyData( prefData.hotkeyStop );
            _preferenceForm.hotkeyPause.CopyData( prefData.hotkeyPause );
            _preferenceForm.hotkeyNext.CopyData( prefData.hotkeyNext );
            _preferenceForm.hotkeyPrev.CopyData( prefData.hotkeyPrev );
            _preferenceForm.hotkeyVolUp.CopyData( prefData.hotkeyVolUp );
            _preferenceForm.hotkeyVolDown.CopyData( prefData.hotkeyVolDown );

            // Called after all eight CopyData calls, so it runs against the hotkey data just
            // copied in.
            _preferenceForm.SetHotkeyStr();

            _preferenceForm.ShowDialog();
        }

        /// <summary>
        /// Applies the tray icon and taskbar settings from prefData, then activates and shows the
        /// form. prefData.maxWindow is passed to the activation helper.
        /// </summary>
        public void SetTaskIcon()
        {
            notifyIcon1.Visible = prefData.showTaskIcon;

            // The window leaves the taskbar only in mode 2 and only while the tray icon is
            // visible. With the icon off, mode 2 still keeps the taskbar button. Example:
            // showTaskbarMode 2 with showTaskIcon false gives ShowInTaskbar = true.
            if ( prefData.showTaskbarMode == 2 && prefData.showTaskIcon )
            {
                ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }

            UtilityLibrary.MyUtil.FormActivate(this.Handle, prefData.maxWindow);
            this.Visible = true;
        }


        /// <summary>
        /// Rebuilds all ten external-app menu slots from the preference dialog's path and
        /// display-name boxes, so the dialog must already hold the wanted values. Slots are handled
        /// in the order 1 to 9, then 0, each with the same valid/invalid branch. Afterwards the
        /// second and third menu sets are copied from the first.
        /// </summary>
        public void SetOpenApp()
        {
            // The separator starts hidden and is turned back on by any slot whose file exists. If
            // all ten paths are missing it stays hidden along with every app item.
            toolStripSeparator22.Visible = false;

            // File.Exists returns false for an empty or malformed path instead of throwing, so a
            // blank slot takes the else branch.
            if (File.Exists(_preferenceForm.appPathTextBox1.Text))
            {
                // A blank or whitespace-only display name is replaced by the file name of the
                // path. Example: path C:\Tools\edit.exe with an empty name gives "edit.exe", and
                // the menu text becomes "edit.exe(&1)".
                if( _preferenceForm.appDisplayTextBox1.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox1.Text = Path.GetFileName( _preferenceForm.appPathTextBox1.Text );
                }

                // The "(&1)" suffix makes the digit the item's keyboard access key.
                // mnPreference_Click strips exactly these four characters off again.
                mnOpenApp1.Text = _preferenceForm.appDisplayTextBox1.Text+"(&1)";
                mnOpenApp1.ToolTipText= _preferenceForm.appPathTextBox1.Text;
                mnOpenApp1.Visible = true;
                mnOpen2App1.Visible = true;
                mnOpen3App1.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                // For a missing file, the dialog's name box is reset to the fixed placeholder text
                // and the path is cleared. The stale entry therefore does not reappear the next
                // time preferences are opened.
                _preferenceForm.appDisplayTextBox1.Text = "未登録";
                _preferenceForm.appPathTextBox1.Text = "";
                mnOpenApp1.Text = _preferenceForm.appDisplayTextBox1.Text+"(&1)";
                mnOpenApp1.ToolTipText = _preferenceForm.appPathTextBox1.Text;
                // The same slot is hidden in all three menu sets together, so the three sets stay
                // consistent.
                mnOpenApp1.Visible = false;
                mnOpen2App1.Visible = false;
                mnOpen3App1.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox2.Text))
            {
                if( _preferenceForm.appDisplayTextBox2.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox2.Text = Path.GetFileName( _preferenceForm.appPathTextBox2.Text );
                }
                
                mnOpenApp2.Text = _preferenceForm.appDisplayTextBox2.Text+"(&2)";
                mnOpenApp2.ToolTipText = _preferenceForm.appPathTextBox2.Text;
                mnOpenApp2.Visible = true;
                mnOpen2App2.Visible = true;
                mnOpen3App2.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox2.Text = "未登録";
                _preferenceForm.appPathTextBox2.Text = "";
                mnOpenApp2.Text = _preferenceForm.appDisplayTextBox2.Text+"(&2)";
                mnOpenApp2.ToolTipText = _preferenceForm.appPathTextBox2.Text;
                mnOpenApp2.Visible = false;
                mnOpen2App2.Visible = false;
                mnOpen3App2.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox3.Text))
            {
                if( _preferenceForm.appDisplayTextBox3.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox3.Text = Path.GetFileName( _preferenceForm.appPathTextBox3.Text );
                }

                mnOpenApp3.Text = _preferenceForm.appDisplayTextBox3.Text+"(&3)";
                mnOpenApp3.ToolTipText = _preferenceForm.appPathTextBox3.Text;
                mnOpenApp3.Visible = true;
                mnOpen2App3.Visible = true;
                mnOpen3App3.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox3.Text = "未登録";
                _preferenceForm.appPathTextBox3.Text = "";
                mnOpenApp3.Text = _preferenceForm.appDisplayTextBox3.Text+"(&3)";
                mnOpenApp3.ToolTipText = _preferenceForm.appPathTextBox3.Text;
                mnOpenApp3.Visible = false;
                mnOpen2App3.Visible = false;
                mnOpen3App3.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox4.Text))
            {
                if( _preferenceForm.appDisplayTextBox4.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox4.Text = Path.GetFileName( _preferenceForm.appPathTextBox4.Text );
                }
                
                mnOpenApp4.Text = _preferenceForm.appDisplayTextBox4.Text+"(&4)";
                mnOpenApp4.ToolTipText = _preferenceForm.appPathTextBox4.Text;
                mnOpenApp4.Visible = true;
                mnOpen2App4.Visible = true;
                mnOpen3App4.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox4.Text = "未登録";
                _preferenceForm.appPathTextBox4.Text = "";
                mnOpenApp4.Text = _preferenceForm.appDisplayTextBox4.Text+"(&4)";
                mnOpenApp4.ToolTipText = _preferenceForm.appPathTextBox4.Text;
                mnOpenApp4.Visible = false;
                mnOpen2App4.Visible = false;
                mnOpen3App4.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox5.Text))
            {
                if( _preferenceForm.appDisplayTextBox5.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox5.Text = Path.GetFileName( _preferenceForm.appPathTextBox5.Text );
                }
                
                mnOpenApp5.Text = _preferenceForm.appDisplayTextBox5.Text+"(&5)";
                mnOpenApp5.ToolTipText = _preferenceForm.appPathTextBox5.Text;
                mnOpenApp5.Visible = true;
                mnOpen2App5.Visible = true;
                mnOpen3App5.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox5.Text = "未登録";
                _preferenceForm.appPathTextBox5.Text = "";
                mnOpenApp5.Text = _preferenceForm.appDisplayTextBox5.Text+"(&5)";
                mnOpenApp5.ToolTipText = _preferenceForm.appPathTextBox5.Text;
                mnOpenApp5.Visible = false;
                mnOpen2App5.Visible = false;
                mnOpen3App5.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox6.Text))
            {
                if( _preferenceForm.appDisplayTextBox6.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox6.Text = Path.GetFileName( _preferenceForm.appPathTextBox6.Text );
                }
                
                mnOpenApp6.Text = _preferenceForm.appDisplayTextBox6.Text+"(&6)";
                mnOpenApp6.ToolTipText = _preferenceForm.appPathTextBox6.Text;
                mnOpenApp6.Visible = true;
                mnOpen2App6.Visible = true;
                mnOpen3App6.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox6.Text = "未登録";
                _preferenceForm.appPathTextBox6.Text = "";
                mnOpenApp6.Text = _preferenceForm.appDisplayTextBox6.Text+"(&6)";
                mnOpenApp6.ToolTipText = _preferenceForm.appPathTextBox6.Text;
                mnOpenApp6.Visible = false;
                mnOpen2App6.Visible = false;
                mnOpen3App6.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox7.Text))
            {
                if( _preferenceForm.appDisplayTextBox7.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox7.Text = Path.GetFileName( _preferenceForm.appPathTextBox7.Text );
                }
                
                mnOpenApp7.Text = _preferenceForm.appDisplayTextBox7.Text+"(&7)";
                mnOpenApp7.ToolTipText = _preferenceForm.appPathTextBox7.Text;
                mnOpenApp7.Visible = true;
                mnOpen2App7.Visible = true;
                mnOpen3App7.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox7.Text = "未登録";
                _preferenceForm.appPathTextBox7.Text = "";
                mnOpenApp7.Text = _preferenceForm.appDisplayTextBox7.Text+"(&7)";
                mnOpenApp7.ToolTipText = _preferenceForm.appPathTextBox7.Text;
                mnOpenApp7.Visible = false;
                mnOpen2App7.Visible = false;
                mnOpen3App7.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox8.Text))
            {
                if( _preferenceForm.appDisplayTextBox8.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox8.Text = Path.GetFileName( _preferenceForm.appPathTextBox8.Text );
                }
                
                mnOpenApp8.Text = _preferenceForm.appDisplayTextBox8.Text+"(&8)";
                mnOpenApp8.ToolTipText = _preferenceForm.appPathTextBox8.Text;
                mnOpenApp8.Visible = true;
                mnOpen2App8.Visible = true;
                mnOpen3App8.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox8.Text = "未登録";
                _preferenceForm.appPathTextBox8.Text = "";
                mnOpenApp8.Text = _preferenceForm.appDisplayTextBox8.Text+"(&8)";
                mnOpenApp8.ToolTipText = _preferenceForm.appPathTextBox8.Text;
                mnOpenApp8.Visible = false;
                mnOpen2App8.Visible = false;
                mnOpen3App8.Visible = false;
            }

            if (File.Exists(_preferenceForm.appPathTextBox9.Text))
            {
                if( _preferenceForm.appDisplayTextBox9.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox9.Text = Path.GetFileName( _preferenceForm.appPathTextBox9.Text );
                }
                
                mnOpenApp9.Text = _preferenceForm.appDisplayTextBox9.Text+"(&9)";
                mnOpenApp9.ToolTipText = _preferenceForm.appPathTextBox9.Text;
                mnOpenApp9.Visible = true;
                mnOpen2App9.Visible = true;
                mnOpen3App9.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox9.Text = "未登録";
                _preferenceForm.appPathTextBox9.Text = "";
                mnOpenApp9.Text = _preferenceForm.appDisplayTextBox9.Text+"(&9)";
                mnOpenApp9.ToolTipText = _preferenceForm.appPathTextBox9.Text;
                mnOpenApp9.Visible = false;
                mnOpen2App9.Visible = false;
                mnOpen3App9.Visible = false;
            }

            // Slot 0 follows slot 9, matching the digit order on a keyboard row. Its access key is
            // "&0".
            if (File.Exists(_preferenceForm.appPathTextBox0.Text))
            {
                if( _preferenceForm.appDisplayTextBox0.Text.Trim() == "" )
                {
                    _preferenceForm.appDisplayTextBox0.Text = Path.GetFileName( _preferenceForm.appPathTextBox0.Text );
                }
                
                mnOpenApp0.Text = _preferenceForm.appDisplayTextBox0.Text+"(&0)";
                mnOpenApp0.ToolTipText = _preferenceForm.appPathTextBox0.Text;
                mnOpenApp0.Visible = true;
                mnOpen2App0.Visible = true;
                mnOpen3App0.Visible = true;
                toolStripSeparator22.Visible = true;
            }
            else
            {
                _preferenceForm.appDisplayTextBox0.Text = "未登録";
                _preferenceForm.appPathTextBox0.Text = "";
                mnOpenApp0.Text = _preferenceForm.appDisplayTextBox0.Text+"(&0)";
                mnOpenApp0.ToolTipText = _preferenceForm.appPathTextBox0.Text;
                mnOpenApp0.Visible = false;
                mnOpen2App0.Visible = false;
                mnOpen3App0.Visible = false;
            }

            // The second and third menu sets get no text of their own. They are copied from
            // mnOpenApp*, so these copies must run after all ten slots above are set.
            mnOpen2App1.Text = mnOpenApp1.Text;
            mnOpen2App1.ToolTipText = mnOpenApp1.ToolTipText;
            mnOpen2App2.Text = mnOpenApp2.Text;
            mnOpen2App2.ToolTipText = mnOpenApp2.ToolTipText;
            mnOpen2App3.Text = mnOpenApp3.Text;
            mnOpen2App3.ToolTipText = mnOpenApp3.ToolTipText;
            mnOpen2App4.Text = mnOpenApp4.Text;
            mnOpen2App4.ToolTipText = mnOpenApp4.ToolTipText;
            mnOpen2App5.Text = mnOpenApp5.Text;
            mnOpen2App5.ToolTipText = mnOpenApp5.ToolTipText;
            mnOpen2App6.Text = mnOpenApp6.Text;
            mnOpen2App6.ToolTipText = mnOpenApp6.ToolTipText;
            mnOpen2App7.Text = mnOpenApp7.Text;
            mnOpen2App7.ToolTipText = mnOpenApp7.ToolTipText;
            mnOpen2App8.Text = mnOpenApp8.Text;
            mnOpen2App8.ToolTipText = mnOpenApp8.ToolTipText;
            mnOpen2App9.Text = mnOpenApp9.Text;
            mnOpen2App9.ToolTipText = mnOpenApp9.ToolTipText;
            mnOpen2App0.Text = mnOpenApp0.Text;
            mnOpen2App0.ToolTipText = mnOpenApp0.ToolTipText;

            mnOpen3App1.Text = mnOpenApp1.Text;
            mnOpen3App1.ToolTipText = mnOpenApp1.ToolTipText;
            mnOpen3App2.Text = mnOpenApp2.Text;
            mnOpen3App2.ToolTipText = mnOpenApp2.ToolTipText;
            mnOpen3App3.Text = mnOpenApp3.Text;
            mnOpen3App3.ToolTipText = mnOpenApp3.ToolTipText;
            mnOpen3App4.Text = mnOpenApp4.Text;
            mnOpen3App4.ToolTipText = mnOpenApp4.ToolTipText;
            mnOpen3App5.Text = mnOpenApp5.Text;
            mnOpen3App5.ToolTipText = mnOpenApp5.ToolTipText;
            mnOpen3App6.Text = mnOpenApp6.Text;
            mnOpen3App6.ToolTipText = mnOpenApp6.ToolTipText;
            mnOpen3App7.Text = mnOpenApp7.Text;
            mnOpen3App7.ToolTipText = mnOpenApp7.ToolTipText;
            mnOpen3App8.Text = mnOpenApp8.Text;
            mnOpen3App8.ToolTipText = mnOpenApp8.ToolTipText;
            mnOpen3App9.Text = mnOpenApp9.Text;
            mnOpen3App9.ToolTipText = mnOpenApp9.ToolTipText;
            mnOpen3App0.Text = mnOpenApp0.Text;
            mnOpen3App0.ToolTipText = mnOpenApp0.ToolTipText;
        }


        /// <summary>
        /// Opens the preference dialog directly on its second tab (index 1), without refilling it
        /// the way mnPreference_Click does.
        /// </summary>
        private void mnAppReg_Click(object sender, EventArgs e)
        {
            _preferenceForm.tabControl1.SelectedIndex = 1;
            _preferenceForm.ShowDialog();
        }

        /// <summary>
        /// Shared click handler for three pairs of column menu items: size, type and date. Each
        /// pair is treated as one setting. Clicking either item of a pair flips both, using the
        /// primary item's state as the current value.
        /// </summary>
        private void mnViewColSize_Click(object sender, EventArgs e)
        {
            if ((sender == mnViewColSize) || (sender == mnViewColSize2))
            {
                if (mnViewColSize.Checked == false)
                {
                    mnViewColSize.Checked = true;
                    mnViewColSize2.Checked = true;
                }
                else
                {
                    mnViewColSize.Checked = false;
                    mnViewColSize2.Checked = false;
                }
            }
            else if ((sender == mnViewColType) || (sender == mnViewColType2))
            {
                if (mnViewColType.Checked == false)
                {
                    mnViewColType.Checked = true;
                    mnViewColType2.Checked = true;
                }
                else
                {
                    mnViewColType.Checked = false;
                    mnViewColType2.Checked = false;
                }
            }
            else if ((sender == mnViewColDate) || (sender == mnViewColDate2))
            {
                if (mnViewColDate.Checked == false)
                {
                    mnViewColDate.Checked = true;
                    mnViewColDate2.Checked = true;
                }
                else
                {
                    mnViewColDate.Checked = false;
                    mnViewColDate2.Checked = false;
                }
            }

            // After any toggle, all three current column states are pushed to every Filer tab.
            // Tabs holding other views are skipped. The type test compares the exact full type
            // name, so a subclass of Filer would not match.
            for (int i = 0; i < browserTabControl.TabCount; i++)
            {
                if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.TabPages[i].Controls[0];
                    filer.SetColumnView(mnViewColSize.Checked, mnViewColType.Checked, mnViewColDate.Checked);
                }
            }
        }

        /// <summary>
        /// Toggles the byte-display setting for both paired menu items, based on the clicked item's
        /// current state.
        /// </summary>
        private void mnViewByte_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mn = (ToolStripMenuItem)sender;
            
            if (mn.Checked == false)
            {
                mnViewByte.Checked = true;
                mnViewByte2.Checked = true;
            }
            else
            {
                mnViewByte.Checked = false;
                mnViewByte2.Checked = false;
            }

            for (int i = 0; i < browserTabControl.TabCount; i++)
            {
                if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.TabPages[i].Controls[0];
                    // mn is the clicked item, and it was just set along with its twin. Its Checked
                    // value is therefore the new state applied to every Filer tab.
                    filer.SetByteView(mn.Checked);
                }
            }
        }

        /// <summary>
        /// Flips the hidden-files setting and applies it to both kinds of browser view. Tabs whose
        /// first control is neither type are left alone.
        /// </summary>
        private void mnShowHidden_Click(object sender, EventArgs e)
        {
            mnShowHidden.Checked = !mnShowHidden.Checked;

            for (int i = 0; i < browserTabControl.TabCount; i++)
            {
                if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    UtilityLibrary.MultiColumn multi = (UtilityLibrary.MultiColumn)browserTabControl.TabPages[i].Controls[0];
                    multi.ShowHidden = mnShowHidden.Checked;
                }
                else if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.TabPages[i].Controls[0];
                    filer.ShowHidden = mnShowHidden.Checked;
                }
            }
        }

        /// <summary>
        /// Same pattern as the hidden-files toggle, but for the audio-only filter on MultiColumn
        /// and Filer tabs.
        /// </summary>
        private void mnShowAudioOnly_Click(object sender, EventArgs e)
        {
            mnShowAudioOnly.Checked = !mnShowAudioOnly.Checked;

            for (int i = 0; i < browserTabControl.TabCount; i++)
            {
                if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    UtilityLibrary.MultiColumn multi = (UtilityLibrary.MultiColumn)browserTabControl.TabPages[i].Controls[0];
                    multi.ShowAudioOnly = mnShowAudioOnly.Checked;
                }
                else if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.TabPages[i].Controls[0];
                    filer.ShowAudioOnly = mnShowAudioOnly.Checked;
                }
            }
        }

        /// <summary>
        /// Opens the grep dialog preset to the current file list's root directory. Nothing happens
        /// when there is no file list view or when its root is the special value "HOME".
        /// </summary>
        private void mnGrep_Click(object sender, EventArgs e)
        {
            UtilityLibrary.FileListView flv = GetFLV();
            if (flv != null)
            {
                if (flv.Root != "HOME")
                {
                    _grepForm.directoryTextBox.Text = flv.Root;
                    _grepForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Discards all existing submenu items and rebuilds them from the tree, one top-level menu
        /// item per root node. The nested structure of the tree is preserved.
        /// </summary>
        public void SetMenuFromTree( ToolStripMenuItem targetMenu, TreeView targetTreeView , bool playlist )
        {
            targetMenu.DropDownItems.Clear();

            if (targetTreeView.Nodes.Count != 0)
            {
                foreach (TreeNode tn in targetTreeView.Nodes)
                {
                    SetMenuFromNode(targetMenu, tn, playlist);
                }
            }
        }

        /// <summary>
        /// Adds one menu item for targetNode under targetMenu, then recurses so that the node's
        /// children become the new item's submenu.
        /// </summary>
        private void SetMenuFromNode(ToolStripMenuItem targetMenu, TreeNode targetNode , bool playlist )
        {
            ToolStripMenuItem newMenu = new ToolStripMenuItem();

            // Ampersands are doubled so that they show literally instead of marking an access key.
            // Example: "Rock & Pop" is stored as "Rock && Pop" and displays as "Rock & Pop".
            newMenu.Text = targetNode.Text.Replace("&", "&&");

            newMenu.ToolTipText = targetNode.ToolTipText;
            // A node with an empty tooltip is a grouping node. It gets the folder image and no
            // click handler, while its children are still added beneath it.
            if (newMenu.ToolTipText.Length == 0)
            {
                newMenu.Image = mnNewFolder.Image;
            }
            else if ( playlist )
            {
                newMenu.Image = mnNewPlaylist.Image;
                newMenu.Click += new EventHandler(newMenu_Click2);
            }
            else
            {
                newMenu.Click += new EventHandler(newMenu_Click);
            }

            targetMenu.DropDownItems.Add(newMenu);

            if (targetNode.Nodes.Count != 0)
            {
                foreach (TreeNode tn in targetNode.Nodes)
                {
                    SetMenuFromNode(newMenu, tn, playlist);
                }
            }
        }

        /// <summary>
        /// Handles a link menu click. If the tooltip path is an existing directory, it opens that
        /// directory in the selected tab's browser view. Any other path is handed to the shell to
        /// launch.
        /// </summary>
        private void newMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mn = (ToolStripMenuItem)sender;

            if (Directory.Exists(mn.ToolTipText))
            {
                // A directory link in a tab whose first control is neither MultiColumn nor Filer
                // falls through and does nothing.
                if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
                {
                    UtilityLibrary.MultiColumn multi = (UtilityLibrary.MultiColumn)browserTabControl.SelectedTab.Controls[0];
                    multi.OpenByList(mn.ToolTipText);
                    return;
                }
                else if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.SelectedTab.Controls[0];
                    filer.OpenByList(mn.ToolTipText);
                    return;
                }
            }
            else
            {
                // A link whose target can no longer be opened is ignored without any message.
                try
                {
                    System.Diagnostics.Process.Start(mn.ToolTipText);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
            }
        }

        /// <summary>
        /// Handles a playlist menu click. The stored path is added as a playlist only if the file
        /// still exists. A missing file is ignored silently.
        /// </summary>
        private void newMenu_Click2(object sender, EventArgs e)
        {
            ToolStripMenuItem mn = (ToolStripMenuItem)sender;

            if (File.Exists(mn.ToolTipText))
            {
                AddPlaylist(mn.ToolTipText);
            }

        }

        /// <summary>
        /// Rebuilds the link menu whenever the link tree is edited, so the menu always mirrors the
        /// tree.
        /// </summary>
        private void linkTree_LinkEdited(object sender)
        {
            SetMenuFromTree(mnLinkMenu, linkTree, false);
        }

        /// <summary>
        /// Same as the link-tree handler, but rebuilds the playlist menu in playlist mode.
        /// </summary>
        private void playlistTree_LinkEdited(object sender)
        {
            SetMenuFromTree(mnPlaylistMenu, playlistTree, true);
        }

        /// <summary>
        /// Lets the user edit the file mask of the Filer in the selected tab, using the shared
        /// input dialog. Tabs holding other views are ignored.
        /// </summary>
        private void mnMask_Click(object sender, EventArgs e)
        {
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
            {
                UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.SelectedTab.Controls[0];
                
                // The input dialog is shared, so its title, prompt and starting text are set on
                // every use. The starting text is the Filer's current mask.
                _inputForm.Text = "ファイルマスク";
                _inputForm.messageLabel.Text = "ファイルマスクを設定してください";
                _inputForm.inputTextBox.Text = filer.Mask;

                // KeyCheck is set to false only while this dialog is open. It is set back to true
                // afterward, whether the dialog returned OK or was cancelled.
                _inputForm.KeyCheck = false;

                if (_inputForm.ShowDialog() == DialogResult.OK)
                {
                    // Blank input means "all files", so the mask becomes "*.*".
                    if (_inputForm.inputTextBox.Text.Trim() == "")
                    {
                        filer.Mask = "*.*";
                    }
                    else if ((Path.GetExtension(_inputForm.inputTextBox.Text) == null) || (Path.GetExtension(_inputForm.inputTextBox.Text) == ""))
                    {
                        filer.Mask = "*." + _inputForm.inputTextBox.Text;
                    }
                    else
                    {
                        filer.Mask = _inputForm.inputTextBox.Text;
                    }
                }

                _inputForm.KeyCheck = true;
            }
        }

        /// <summary>
        /// Opens the first selected playlist entry's path in the current tab's browser view. It
        /// stops early if there is no playlist view or nothing is selected.
        /// </summary>
        private void mnOpenByList_Click(object sender, EventArgs e)
        {
            UtilityLibrary.PlayListView plv = GetPLV();

            if (plv == null)
            {
                return;
            }
            else if (plv.SelectedFiles.Count == 0)
            {
                return;
            }

            // Only SelectedFiles[0] is used, even when several entries are selected. A tab holding
            // neither view type does nothing.
            if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.MultiColumn")
            {
                UtilityLibrary.MultiColumn multi = (UtilityLibrary.MultiColumn)browserTabControl.SelectedTab.Controls[0];
                multi.OpenByList(plv.SelectedFiles[0]);
                return;
            }
            else if (browserTabControl.SelectedTab.Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
            {
                UtilityLibrary.Filer filer = (UtilityLibrary.Filer)browserTabControl.SelectedTab.Controls[0];
                filer.OpenByList(plv.SelectedFiles[0]);
                return;
            }
        }
        #endregion
    }
}
