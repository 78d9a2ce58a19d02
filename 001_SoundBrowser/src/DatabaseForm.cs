using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	/// <summary>
	/// The browser and editor of the database files (database\*.xml, the playlist format) that
	/// MainForm keeps in _databaseList. It is shown modeless and only hidden when closed, because
	/// MainForm keeps the one instance and saves its size and columns with the settings.
	/// </summary>
	public partial class DatabaseForm : Form
	{
		public MainForm mainForm;

		/// <summary>The database shown in databaseList, or null when none is open.</summary>
		private MainForm.DatabaseInfo _database;

		/// <summary>Set when the list was edited after it was loaded or saved.</summary>
		private bool _changed;

		/// <summary>Set while databaseList adds files on its worker thread.</summary>
		private bool _adding;

		/// <summary>Set while a database is put into the list, so that is not taken for an edit.</summary>
		private bool _loading;

		public DatabaseForm()
		{
			InitializeComponent();
			SetColumnMenu();
		}

		/// <summary>
		/// Reads the database folder again and lists its files in the open menu. When no database
		/// is shown, or the shown one was dropped without saving, the first one is shown.
		/// </summary>
		public void SetDatabaseMenu()
		{
			mainForm.SearchDatabaseFile();
			this.mnOpenDatabase.DropDownItems.Clear();
			foreach (MainForm.DatabaseInfo di in mainForm._databaseList)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(Path.ChangeExtension(Path.GetFileName(di.DatabaseName), null));
				item.Tag = di;
				item.Checked = (di == _database);
				item.Click += new EventHandler(mnDatabaseItem_Click);
				this.mnOpenDatabase.DropDownItems.Add(item);
			}
			this.mnOpenDatabase.Enabled = mainForm._databaseList.Count != 0;

			if (_database == null || !mainForm._databaseList.Contains(_database))
			{
				_database = null;
				_changed = false;
				if (mainForm._databaseList.Count != 0)
				{
					ShowDatabase(mainForm._databaseList[0]);
				}
				else
				{
					this.databaseList.ClearAll(true);
					SetTitle();
				}
			}
			else if (!_database.HasData)
			{
				ShowDatabase(_database);
			}
		}

		private string DatabaseDirectory
		{
			get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "database"); }
		}

		/// <summary>
		/// Loads the database file on first use and shows its entries. The entries stay in the
		/// DatabaseInfo, where the search finds them.
		/// </summary>
		private bool ShowDatabase(MainForm.DatabaseInfo di)
		{
			if (!di.HasData)
			{
				di.Datas.Clear();
				if (!AudioInfo.LoadXMLDatabase(di.DatabaseName, ref di.Datas))
				{
					MessageBox.Show(this, di.DatabaseName + " を読み込めませんでした", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				di.HasData = true;
			}
			_database = di;
			_loading = true;
			this.databaseList.ClearAll(true);
			this.databaseList.AddFiles(new List<AudioInfo.AudioFileInfo>(di.Datas));
			_loading = false;
			_changed = false;
			foreach (ToolStripMenuItem item in this.mnOpenDatabase.DropDownItems)
			{
				item.Checked = (item.Tag == di);
			}
			SetTitle();
			return true;
		}

		private void SetTitle()
		{
			this.Text = "データベース";
			if (_database != null)
			{
				this.Text += " - " + Path.ChangeExtension(Path.GetFileName(_database.DatabaseName), null) + (_changed ? " *" : "");
			}
			this.databaseList.Enabled = (_database != null);
			this.mnSave.Enabled = (_database != null);
			this.mnEdit.Enabled = (_database != null);
		}

		/// <summary>The shown database's entries are kept equal to the list after every edit.</summary>
		private void databaseList_EditList(object sender)
		{
			if (_loading || _adding || _database == null)
			{
				return;
			}
			_database.Datas = new List<AudioInfo.AudioFileInfo>(this.databaseList.AudioFiles);
			_changed = true;
			SetTitle();
		}

		private void databaseList_AddFileStart(object sender)
		{
			_adding = true;
		}

		private void databaseList_AddFileEnd(object sender)
		{
			_adding = false;
			databaseList_EditList(sender);
		}

		private void databaseList_ColumnClickRightButton(object sender, int x, int y)
		{
			this.headerPop.Show(x, y);
		}

		/// <summary>Writes the shown database back to its file.</summary>
		private bool SaveDatabase()
		{
			if (_database == null || _adding)
			{
				return false;
			}
			if (!AudioInfo.SaveXMLDatabase(_database.DatabaseName, _database.Datas))
			{
				MessageBox.Show(this, _database.DatabaseName + " に保存できませんでした", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			_changed = false;
			SetTitle();
			return true;
		}

		/// <summary>
		/// Asks whether to save unsaved edits. Dropped edits are also cleared from the
		/// DatabaseInfo, so the file is read again on next use. False means cancel.
		/// </summary>
		private bool ConfirmSave()
		{
			if (!_changed || _database == null)
			{
				return true;
			}
			switch (MessageBox.Show(this, Path.GetFileName(_database.DatabaseName) + " は変更されています。保存しますか？", this.Text,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					return SaveDatabase();
				case DialogResult.No:
					_database.Datas.Clear();
					_database.HasData = false;
					_changed = false;
					return true;
				default:
					return false;
			}
		}

		private void mnDatabaseItem_Click(object sender, EventArgs e)
		{
			MainForm.DatabaseInfo di = (MainForm.DatabaseInfo)((ToolStripMenuItem)sender).Tag;
			if (di != _database && !_adding && ConfirmSave())
			{
				ShowDatabase(di);
			}
		}

		/// <summary>Makes an empty database file under the given name and shows it.</summary>
		private void mnNewDatabase_Click(object sender, EventArgs e)
		{
			if (_adding || !ConfirmSave())
			{
				return;
			}
			mainForm._inputForm.Text = "新規データベースの作成";
			mainForm._inputForm.messageLabel.Text = "データベースの名前を入力してください";
			mainForm._inputForm.inputTextBox.Text = "新規データベース";
			if (mainForm._inputForm.ShowDialog(this) != DialogResult.OK || mainForm._inputForm.inputTextBox.Text.Trim() == "")
			{
				return;
			}
			string fileName = Path.Combine(DatabaseDirectory, mainForm._inputForm.inputTextBox.Text.Trim() + ".xml");
			if (File.Exists(fileName))
			{
				MessageBox.Show(this, Path.GetFileName(fileName) + " は既に存在します", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (!AudioInfo.SaveXMLDatabase(fileName, new List<AudioInfo.AudioFileInfo>()))
			{
				MessageBox.Show(this, fileName + " を作成できませんでした", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			SetDatabaseMenu();
			foreach (MainForm.DatabaseInfo di in mainForm._databaseList)
			{
				if (String.Compare(di.DatabaseName, fileName, true) == 0)
				{
					ShowDatabase(di);
					break;
				}
			}
		}

		private void mnSave_Click(object sender, EventArgs e)
		{
			SaveDatabase();
		}

		private void mnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>Adds the chosen audio files; the list reads their tags in the background.</summary>
		private void mnAddFile_Click(object sender, EventArgs e)
		{
			string filter = "";
			foreach (string ext in this.databaseList.AudioFileExt.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				filter += (filter.Length == 0 ? "" : ";") + "*" + ext.TrimStart('*');
			}
			this.openFileDialog1.Filter = "オーディオファイル|" + (filter.Length == 0 ? "*.*" : filter) + "|すべてのファイル|*.*";
			if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				this.databaseList.AddFiles(new List<string>(this.openFileDialog1.FileNames), false);
			}
		}

		/// <summary>Adds every audio file in the chosen folder and its subfolders.</summary>
		private void mnAddFolder_Click(object sender, EventArgs e)
		{
			if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
				this.databaseList.AddFiles(new List<string>(new string[] { this.folderBrowserDialog1.SelectedPath }), true);
			}
		}

		private void mnDelete_Click(object sender, EventArgs e)
		{
			this.databaseList.DeleteSelection();
		}

		/// <summary>The form is kept for the next Show, so a user close only hides it.</summary>
		private void DatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				if (!_adding && ConfirmSave())
				{
					this.Hide();
				}
			}
		}

		/// <summary>Sets the column menus from the list's column settings.</summary>
		private void SetColumnMenu()
		{
			this.mnViewTimeCol.Checked = this.mnViewTimeCol2.Checked = this.databaseList.ColumnViewTime;
			this.mnViewArtistCol.Checked = this.mnViewArtistCol2.Checked = this.databaseList.ColumnViewArtist;
			this.mnViewAlbumCol.Checked = this.mnViewAlbumCol2.Checked = this.databaseList.ColumnViewAlbum;
			this.mnViewYearCol.Checked = this.mnViewYearCol2.Checked = this.databaseList.ColumnViewYear;
			this.mnViewCommentCol.Checked = this.mnViewCommentCol2.Checked = this.databaseList.ColumnViewComment;
			this.mnViewBitCol.Checked = this.mnViewBitCol2.Checked = this.databaseList.ColumnViewBit;
			this.mnViewRateCol.Checked = this.mnViewRateCol2.Checked = this.databaseList.ColumnViewRate;
			this.mnViewChannelCol.Checked = this.mnViewChannelCol2.Checked = this.databaseList.ColumnViewChannel;
			this.mnViewSizeCol.Checked = this.mnViewSizeCol2.Checked = this.databaseList.ColumnViewSize;
			this.mnViewDateCol.Checked = this.mnViewDateCol2.Checked = this.databaseList.ColumnViewDate;
			this.mnViewPathCol.Checked = this.mnViewPathCol2.Checked = this.databaseList.ColumnViewPath;
		}

		/// <summary>
		/// Shared by the column items of the view menu and of the header popup: the clicked column
		/// is toggled and both menus are left showing the list's columns.
		/// </summary>
		private void mnViewTimeCol_Click(object sender, EventArgs e)
		{
			if (sender == mnViewTimeCol || sender == mnViewTimeCol2) {
				this.databaseList.ColumnViewTime = !this.databaseList.ColumnViewTime;
			} else if (sender == mnViewArtistCol || sender == mnViewArtistCol2) {
				this.databaseList.ColumnViewArtist = !this.databaseList.ColumnViewArtist;
			} else if (sender == mnViewAlbumCol || sender == mnViewAlbumCol2) {
				this.databaseList.ColumnViewAlbum = !this.databaseList.ColumnViewAlbum;
			} else if (sender == mnViewYearCol || sender == mnViewYearCol2) {
				this.databaseList.ColumnViewYear = !this.databaseList.ColumnViewYear;
			} else if (sender == mnViewCommentCol || sender == mnViewCommentCol2) {
				this.databaseList.ColumnViewComment = !this.databaseList.ColumnViewComment;
			} else if (sender == mnViewBitCol || sender == mnViewBitCol2) {
				this.databaseList.ColumnViewBit = !this.databaseList.ColumnViewBit;
			} else if (sender == mnViewRateCol || sender == mnViewRateCol2) {
				this.databaseList.ColumnViewRate = !this.databaseList.ColumnViewRate;
			} else if (sender == mnViewChannelCol || sender == mnViewChannelCol2) {
				this.databaseList.ColumnViewChannel = !this.databaseList.ColumnViewChannel;
			} else if (sender == mnViewSizeCol || sender == mnViewSizeCol2) {
				this.databaseList.ColumnViewSize = !this.databaseList.ColumnViewSize;
			} else if (sender == mnViewDateCol || sender == mnViewDateCol2) {
				this.databaseList.ColumnViewDate = !this.databaseList.ColumnViewDate;
			} else if (sender == mnViewPathCol || sender == mnViewPathCol2) {
				this.databaseList.ColumnViewPath = !this.databaseList.ColumnViewPath;
			}
			SetColumnMenu();
		}
	}
}
