using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class ConvertForm : Form
	{
		public MainForm mainForm;
		private bool _converting = false;  // 変換中

		public ConvertForm()
		{
			InitializeComponent();
		}

		private void ConvertForm_Shown(object sender, EventArgs e)
		{
			this.progressBar1.Value = 0;
			this.messageLabel.Text = "";
		}

		private void refBtn_Click(object sender, EventArgs e)
		{
			this.folderBrowserDialog1.SelectedPath = this.pathTextBox.Text;
			if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				this.pathTextBox.Text = this.folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// Converts every listed file to a 16-bit WAV in the output folder, one after another.
		/// DecodeWav picks a free name, so nothing is overwritten. A file that cannot be decoded
		/// is reported by DecodeWav and skipped; Cancel stops the file in progress and the rest.
		/// </summary>
		private void convertBtn_Click(object sender, EventArgs e)
		{
			BassEngine be = this.mainForm.BE;
			List<AudioInfo.AudioFileInfo> files = new List<AudioInfo.AudioFileInfo>(this.formatList.AudioFiles);
			int done = 0;

			this._converting = true;
			this.convertBtn.Enabled = false;
			this.closeBtn.Text = "中止";
			be.EncodeProcess += new BassEngine.EncodeProcessHandler(be_EncodeProcess);
			be.EncodeEnd += new BassEngine.EncodeEndHandler(be_EncodeEnd);
			try
			{
				for (int i = 0; i < files.Count; i++)
				{
					this.messageLabel.Text = "変換中 (" + (i + 1).ToString() + "/" + files.Count.ToString() + ") " + Path.GetFileName(files[i].FileName);
					this.progressBar1.Value = 0;
					bool ok = be.DecodeWav(files[i].FileName, this.pathTextBox.Text);
					if (be.Canceled)
					{
						break;
					}
					if (ok)
					{
						done++;
					}
				}
			}
			finally
			{
				be.EncodeProcess -= new BassEngine.EncodeProcessHandler(be_EncodeProcess);
				be.EncodeEnd -= new BassEngine.EncodeEndHandler(be_EncodeEnd);
				this._converting = false;
				this.convertBtn.Enabled = true;
				this.closeBtn.Text = "閉じる";
			}
			this.messageLabel.Text = (be.Canceled ? "中止しました " : "変換しました ") + done.ToString() + "/" + files.Count.ToString();
		}

		private void be_EncodeProcess(object sender, double progress)
		{
			this.progressBar1.Value = Math.Max(0, Math.Min(100, (int)(progress * 100)));
		}

		private void be_EncodeEnd(object sender)
		{
			this.progressBar1.Value = 100;
		}

		/// <summary>
		/// While a file is being converted the button cancels it; otherwise it closes the dialog.
		/// </summary>
		private void closeBtn_Click(object sender, EventArgs e)
		{
			if (this._converting)
			{
				this.mainForm.BE.CancelDecode();
			}
			else
			{
				this.Close();
			}
		}

		private void ConvertForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The conversion loop runs inside the click handler, so the dialog stays open until
			// it has stopped.
			if (this._converting)
			{
				this.mainForm.BE.CancelDecode();
				e.Cancel = true;
			}
		}
	}
}
