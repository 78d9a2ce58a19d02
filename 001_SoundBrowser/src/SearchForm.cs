using System;
using System.IO;
using System.Windows.Forms;

namespace SoundBrowser
{
	/// <summary>
	/// The audio search dialog. MainForm reads the public controls after ShowDialog returns OK and
	/// hands the search to ProgressForm.
	/// </summary>
	public partial class SearchForm : Form
	{
		public MainForm mainForm;

		public SearchForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each time the dialog opens, the database list is read again from the database folder,
		/// so a database made since the last search can be chosen.
		/// </summary>
		private void SearchForm_VisibleChanged(object sender, EventArgs e)
		{
			if (!this.Visible)
			{
				return;
			}
			// The name restored from the settings, or the one used last, is kept when it still exists.
			string databaseName = this.databaseCombo.Text;
			// Only a listed database can be chosen. The style is set once the name above is read: a
			// list drops a name it does not hold, and LoadPreference sets it before any is listed.
			this.databaseCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.databaseCombo.Items.Clear();
			if (mainForm != null)
			{
				mainForm.SearchDatabaseFile();
				foreach (MainForm.DatabaseInfo di in mainForm._databaseList)
				{
					this.databaseCombo.Items.Add(Path.ChangeExtension(Path.GetFileName(di.DatabaseName), null));
				}
			}
			if (this.databaseCombo.Items.Contains(databaseName))
			{
				this.databaseCombo.SelectedItem = databaseName;
			}
			else if (this.databaseCombo.Items.Count != 0)
			{
				this.databaseCombo.SelectedIndex = 0;
			}
			this.databaseRd.Enabled = this.databaseCombo.Items.Count != 0;
			if (!this.databaseRd.Enabled)
			{
				this.folderRd.Checked = true;
			}
			SetEnabled();
			this.searchTextBox.Focus();
			this.searchTextBox.SelectAll();
		}

		private void searchRd_CheckedChanged(object sender, EventArgs e)
		{
			SetEnabled();
		}

		/// <summary>
		/// A database search always looks at the stored tags, so the folder options apply only to
		/// a folder search.
		/// </summary>
		private void SetEnabled()
		{
			this.folderCombo.Enabled = this.folderRd.Checked;
			this.subChk.Enabled = this.folderRd.Checked;
			this.tagChk.Enabled = this.folderRd.Checked;
			this.databaseCombo.Enabled = this.databaseRd.Checked;
		}
	}
}
