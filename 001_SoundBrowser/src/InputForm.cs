/*
 * A text entry dialog that, while KeyCheck is true, drops typed characters the file-name check
 * rejects and accepts OK only when the whole text passes that check.
 */
using System;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class InputForm : Form
	{
		/// <summary>
		/// When false, both the per-key filter and the check made on OK are skipped.
		/// </summary>
		public bool KeyCheck = true;
		public InputForm()
		{
			InitializeComponent();
		}

		private void InputForm_Shown(object sender, System.EventArgs e)
		{
			this.inputTextBox.SelectAll();
		}

		private void inputTextBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.okBtn.PerformClick();
			}
			else if (e.KeyCode == Keys.Escape)	// Escキーでフォームを閉じる
			{
				this.cancelBtn.PerformClick();
			}
		}


		private void inputTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!MyUtil.UsableFileNameCheck(e.KeyChar) && this.KeyCheck)
			{
				e.Handled = true;
			}
		}


		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// If this fails the dialog stays open, because okBtn sets no DialogResult of its own.
			if (MyUtil.UsableFileNameCheck(this.inputTextBox.Text) || !this.KeyCheck)
            {
                this.DialogResult = DialogResult.OK;
            }
		}

	}
}
