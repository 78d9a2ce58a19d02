/*
 * Turns plain key presses on the main form into player and list commands. MainForm_KeyDown ignores
 * any key pressed with a modifier and any key meant for a text box. It maps digits and keypad keys
 * to menu items through PerformClick, so a key runs the same handler as its menu item. Some keys
 * act directly: 7 and 9 move BE.CurrentTime by a fiftieth of BE.Duration, / steps through the four
 * play modes, and F opens a popup menu under the focused list item. Handled keys are marked so
 * they go no further.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class MainForm : System.Windows.Forms.Form
    {

        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        { 
            // 修飾キーは処理しない
            if (e.Modifiers != 0) { return; }
            // Keys typed into a label edit box (a managed child under Mono) belong to that box.
            Control focused = this.ActiveControl;
            // Follows each ContainerControl's ActiveControl down to the innermost focused control;
            // the walk stops at null or at a control that is not a container.
            while (focused is ContainerControl) { focused = ((ContainerControl)focused).ActiveControl; }
            // Returning here leaves e.Handled false, so the text box receives digits, space and
            // the other mapped keys as normal typing.
            if (focused is TextBox) { return; }

            // Cases that break reach the end, which marks the key handled; cases that return leave
            // it unhandled.
            switch (e.KeyCode)
            {
                // Each command takes both the keypad key and the matching top-row key.
                case Keys.NumPad0:
                case Keys.D0:
                    mnStop.PerformClick();
                    break;

                case Keys.NumPad1:
                case Keys.D1:
                    mnRwd.PerformClick();
                    break;

                case Keys.NumPad3:
                case Keys.D3:
                    mnFwd.PerformClick();
                    break;

                case Keys.NumPad4:
                case Keys.D4:
                    mnBack.PerformClick();
                    break;

                case Keys.NumPad5:
                case Keys.D5:
                // Space shares the play command with 5.
                case Keys.Space:
                    mnPlay.PerformClick();
                    break;              

                case Keys.NumPad6:
                case Keys.D6:
                    mnNext.PerformClick();
                    break;

                case Keys.NumPad7:
                case Keys.D7:
                    // Steps back by Duration / 50 in float arithmetic, e.g. Duration 200 and
                    // CurrentTime 30 give 26; no bound check is made here.
                    BE.CurrentTime = BE.CurrentTime - BE.Duration / 50f;
                    break;

                case Keys.NumPad9:
                case Keys.D9:
                    // Same step forward: Duration 200 and CurrentTime 30 give 34.
                    BE.CurrentTime = BE.CurrentTime + BE.Duration / 50f;
                    break;  

                case Keys.Decimal:
                case Keys.OemPeriod:
                    mnPause.PerformClick();
                    break;

                case Keys.Add:
                case Keys.Oemplus:
                    mnVolUp.PerformClick();
                    break;

                case Keys.Subtract:
                case Keys.OemMinus:
                    mnVolDown.PerformClick();
                    break;

                case Keys.Multiply:
                case Keys.OemPipe:
                    mnPlayPLV.PerformClick();
                    break;            

                case Keys.Divide:
                case Keys.OemQuestion:
                    // Each press moves to the next mode in the cycle Loop, Random, Loop+Random,
                    // Normal, then Loop again. The current mode is judged from the Checked state
                    // of mnAudioLoop and mnAudioRandom.
                    if (mnAudioLoop.Checked && mnAudioRandom.Checked)
                    {
                        // Both menu copies (mnAudioLoop/mnAudioRandom and the
                        // mnAudioLoop2/mnAudioRandom2 pair) are set together with _playMode so the
                        // two menus always agree.
                        mnAudioLoop.Checked = false;
                        mnAudioRandom.Checked = false;
                        mnAudioLoop2.Checked = false;
                        mnAudioRandom2.Checked = false;
                        _playMode = PlayListView.PlayMode.pmNormal;
                    }
                    else if (mnAudioLoop.Checked && (mnAudioRandom.Checked == false))
                    {
                        mnAudioLoop.Checked = false;
                        mnAudioRandom.Checked = true;
                        mnAudioLoop2.Checked = false;
                        mnAudioRandom2.Checked = true;
                        _playMode = PlayListView.PlayMode.pmRandom;
                    }
                    else if ((mnAudioLoop.Checked == false) && mnAudioRandom.Checked)
                    {
                        mnAudioLoop.Checked = true;
                        mnAudioRandom.Checked = true;
                        mnAudioLoop2.Checked = true;
                        mnAudioRandom2.Checked = true;
                        _playMode = PlayListView.PlayMode.pmLoopRandom;
                    }
                    else
                    {
                        mnAudioLoop.Checked = true;
                        mnAudioRandom.Checked = false;
                        mnAudioLoop2.Checked = true;
                        mnAudioRandom2.Checked = false;
                        _playMode = PlayListView.PlayMode.pmLoop;
                    }
                    break;

                case Keys.Delete:
                    mnDelete.PerformClick();
                    break;

                case Keys.Return:
                    mnAddPlaylist.PerformClick();
                    break;

                case Keys.A:
                    mnSelectAudio.PerformClick();
                    break;

                case Keys.C:
                    mnCompareList.PerformClick();
                    break;

                case Keys.F:
                    // The type is compared by its full name string, so only these exact classes
                    // match. For any other focused control the case still breaks, and F is marked
                    // handled at the end.
                    if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.PlayListView")
                    {
                        PlayListView plv = GetPLV();
                        if (plv != null)
                        {
                            // The menu opens at the list's left edge just below the focused item,
                            // e.g. Bounds.Top 40 and Height 17 give y = 57; with no focused item
                            // it opens at y = 0.
                            int top = 0;
                            if (plv.FocusedItem != null) { top = plv.FocusedItem.Bounds.Top + plv.FocusedItem.Bounds.Height; }
                            playlistPop.Show(plv, new Point(0, top));
                        }
                        e.Handled = true;
                        e.SuppressKeyPress = true;                        
                    }
                    else  if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.Filer")
                    {
                        FileListView flv = GetFLV();
                        if (flv != null)
                        {
                            int top = 0;
                            if (flv.FocusedItem != null) { top = flv.FocusedItem.Bounds.Top + flv.FocusedItem.Bounds.Height; }
                            filerPop.Show(flv, new Point(0, top));
                        }
                        e.Handled = true;
                        e.SuppressKeyPress = true;   
                    }
                    else if (this.ActiveControl.GetType().ToString() == "UtilityLibrary.MultiColumn")
                    {
                        FileListView flv = GetFLV();
                        if (flv != null)
                        {
                            int top = 0;
                            if (flv.FocusedItem != null) { top = flv.FocusedItem.Bounds.Top + flv.FocusedItem.Bounds.Height; }
                            flvPop.Show(flv, new Point(0, top));
                        }
                        e.Handled = true;
                        e.SuppressKeyPress = true;   
                    }
                    break;
                    
                case Keys.H:
                    mnUpdate.PerformClick();
                    break;

                case Keys.M:
                    mnMask.PerformClick();
                    break;

                case Keys.R:
                    mnSelectReverse.PerformClick();
                    break;

                // These keys behave like default: they return without being marked handled.
                case Keys.Help:
                case Keys.D2:
                case Keys.D8:
                case Keys.NumPad2:
                case Keys.NumPad8:
                case Keys.Separator:
                case Keys.Oemcomma:
                case Keys.B:
                case Keys.G:
                    return;

                default:
                    return;
            }
            // SuppressKeyPress also stops the KeyPress event, so a handled key such as Space or a
            // digit is not also passed on as a typed character.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
 
    }
}
