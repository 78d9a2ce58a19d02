using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	/// <summary>
	/// Searches the text files under directoryTextBox, which MainForm sets to the current folder,
	/// for a string and lists every line where it occurs.
	/// </summary>
	public partial class GrepForm : Form
	{
		public GrepForm()
		{
			InitializeComponent();
		}

		private void GrepForm_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.grepTextBox.Focus();
				this.grepTextBox.SelectAll();
			}
		}

		private void grepBtn_Click(object sender, EventArgs e)
		{
			this.resultList.Items.Clear();
			this.messageLabel.Text = "";
			if (this.grepTextBox.Text.Length == 0 || !Directory.Exists(this.directoryTextBox.Text))
			{
				return;
			}
			MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);
			this.resultList.BeginUpdate();
			GrepDirectory(this.directoryTextBox.Text);
			this.resultList.EndUpdate();
			MyUtil.ChangeFormCursor(this, Cursors.Default);
			this.messageLabel.Text = this.resultList.Items.Count.ToString() + "行見つかりました";
		}

		/// <summary>
		/// The file box holds one or more patterns separated by ";". The match ignores case, like
		/// the audio search.
		/// </summary>
		private void GrepDirectory(string directory)
		{
			try
			{
				foreach (string pattern in this.patternTextBox.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					foreach (string file in Directory.GetFiles(directory, pattern.Trim()))
					{
						GrepFile(file);
					}
				}
				if (this.subChk.Checked)
				{
					foreach (string dir in Directory.GetDirectories(directory))
					{
						GrepDirectory(dir);
					}
				}
			}
			catch (UnauthorizedAccessException) { }
			catch (IOException) { }
		}

		private void GrepFile(string file)
		{
			try
			{
				// Text without a byte order mark is read in the system's default code page.
				using (StreamReader sr = new StreamReader(file, Encoding.Default, true))
				{
					string line;
					int lineNumber = 0;
					while ((line = sr.ReadLine()) != null)
					{
						lineNumber++;
						if (line.IndexOf(this.grepTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
						{
							this.resultList.Items.Add(new ListViewItem(new string[] { file, lineNumber.ToString(), line.Trim() }));
						}
					}
				}
			}
			catch (UnauthorizedAccessException) { }
			catch (IOException) { }
		}
	}
}
