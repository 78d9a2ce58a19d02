using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	partial class DatabaseForm
	{
		private IContainer components = null;
		public MenuStrip menuStrip1;
		private ToolStripMenuItem mnFile;
		private ToolStripMenuItem mnNewDatabase;
		/// <summary>Lists the database files; it is rebuilt by SetDatabaseMenu.</summary>
		private ToolStripMenuItem mnOpenDatabase;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem mnSave;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem mnClose;
		private ToolStripMenuItem mnEdit;
		private ToolStripMenuItem mnAddFile;
		private ToolStripMenuItem mnAddFolder;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem mnDelete;
		private ToolStripMenuItem mnView;
		/// <summary>The column menus: mnView*Col in the view menu, mnView*Col2 in the header popup.</summary>
		public ToolStripMenuItem mnViewTimeCol;
		public ToolStripMenuItem mnViewArtistCol;
		public ToolStripMenuItem mnViewAlbumCol;
		public ToolStripMenuItem mnViewYearCol;
		public ToolStripMenuItem mnViewCommentCol;
		public ToolStripMenuItem mnViewBitCol;
		public ToolStripMenuItem mnViewRateCol;
		public ToolStripMenuItem mnViewChannelCol;
		public ToolStripMenuItem mnViewSizeCol;
		public ToolStripMenuItem mnViewDateCol;
		public ToolStripMenuItem mnViewPathCol;
		public ToolStripMenuItem mnViewTimeCol2;
		public ToolStripMenuItem mnViewArtistCol2;
		public ToolStripMenuItem mnViewAlbumCol2;
		public ToolStripMenuItem mnViewYearCol2;
		public ToolStripMenuItem mnViewCommentCol2;
		public ToolStripMenuItem mnViewBitCol2;
		public ToolStripMenuItem mnViewRateCol2;
		public ToolStripMenuItem mnViewChannelCol2;
		public ToolStripMenuItem mnViewSizeCol2;
		public ToolStripMenuItem mnViewDateCol2;
		public ToolStripMenuItem mnViewPathCol2;
		private ContextMenuStrip headerPop;
		/// <summary>The entries of the shown database; its column settings are saved with the settings.</summary>
		public PlayListView databaseList;
		private OpenFileDialog openFileDialog1;
		private FolderBrowserDialog folderBrowserDialog1;


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNewDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpenDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnClose = new System.Windows.Forms.ToolStripMenuItem();
			this.mnEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAddFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnViewTimeCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewArtistCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewAlbumCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewYearCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewCommentCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewBitCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewRateCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewChannelCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewSizeCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewDateCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewPathCol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewTimeCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewArtistCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewAlbumCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewYearCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewCommentCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewBitCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewRateCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewChannelCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewSizeCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewDateCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnViewPathCol2 = new System.Windows.Forms.ToolStripMenuItem();
			this.headerPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.databaseList = new UtilityLibrary.PlayListView();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.menuStrip1.SuspendLayout();
			this.headerPop.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnFile,
			this.mnEdit,
			this.mnView});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(584, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// mnFile
			// 
			this.mnFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnNewDatabase,
			this.mnOpenDatabase,
			this.toolStripSeparator1,
			this.mnSave,
			this.toolStripSeparator2,
			this.mnClose});
			this.mnFile.Name = "mnFile";
			this.mnFile.Size = new System.Drawing.Size(66, 20);
			this.mnFile.Text = "ファイル(&F)";
			// 
			// mnEdit
			// 
			this.mnEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnAddFile,
			this.mnAddFolder,
			this.toolStripSeparator3,
			this.mnDelete});
			this.mnEdit.Name = "mnEdit";
			this.mnEdit.Size = new System.Drawing.Size(57, 20);
			this.mnEdit.Text = "編集(&E)";
			// 
			// mnView
			// 
			this.mnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnViewTimeCol,
			this.mnViewArtistCol,
			this.mnViewAlbumCol,
			this.mnViewYearCol,
			this.mnViewCommentCol,
			this.mnViewBitCol,
			this.mnViewRateCol,
			this.mnViewChannelCol,
			this.mnViewSizeCol,
			this.mnViewDateCol,
			this.mnViewPathCol});
			this.mnView.Name = "mnView";
			this.mnView.Size = new System.Drawing.Size(58, 20);
			this.mnView.Text = "表示(&V)";
			// 
			// mnNewDatabase
			// 
			this.mnNewDatabase.Name = "mnNewDatabase";
			this.mnNewDatabase.Size = new System.Drawing.Size(200, 22);
			this.mnNewDatabase.Text = "新規データベース(&N)...";
			this.mnNewDatabase.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.mnNewDatabase.Click += new System.EventHandler(this.mnNewDatabase_Click);
			// 
			// mnOpenDatabase
			// 
			this.mnOpenDatabase.Name = "mnOpenDatabase";
			this.mnOpenDatabase.Size = new System.Drawing.Size(200, 22);
			this.mnOpenDatabase.Text = "データベースを開く(&O)";
			// 
			// mnSave
			// 
			this.mnSave.Name = "mnSave";
			this.mnSave.Size = new System.Drawing.Size(200, 22);
			this.mnSave.Text = "保存(&S)";
			this.mnSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mnSave.Click += new System.EventHandler(this.mnSave_Click);
			// 
			// mnClose
			// 
			this.mnClose.Name = "mnClose";
			this.mnClose.Size = new System.Drawing.Size(200, 22);
			this.mnClose.Text = "閉じる(&C)";
			this.mnClose.Click += new System.EventHandler(this.mnClose_Click);
			// 
			// mnAddFile
			// 
			this.mnAddFile.Name = "mnAddFile";
			this.mnAddFile.Size = new System.Drawing.Size(200, 22);
			this.mnAddFile.Text = "ファイルを追加(&F)...";
			this.mnAddFile.Click += new System.EventHandler(this.mnAddFile_Click);
			// 
			// mnAddFolder
			// 
			this.mnAddFolder.Name = "mnAddFolder";
			this.mnAddFolder.Size = new System.Drawing.Size(200, 22);
			this.mnAddFolder.Text = "フォルダを追加(&D)...";
			this.mnAddFolder.Click += new System.EventHandler(this.mnAddFolder_Click);
			// 
			// mnDelete
			// 
			this.mnDelete.Name = "mnDelete";
			this.mnDelete.Size = new System.Drawing.Size(200, 22);
			this.mnDelete.Text = "削除(&R)";
			this.mnDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnDelete.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// mnViewTimeCol
			// 
			this.mnViewTimeCol.Name = "mnViewTimeCol";
			this.mnViewTimeCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewTimeCol.Text = "時間";
			this.mnViewTimeCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewArtistCol
			// 
			this.mnViewArtistCol.Name = "mnViewArtistCol";
			this.mnViewArtistCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewArtistCol.Text = "アーティスト";
			this.mnViewArtistCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewAlbumCol
			// 
			this.mnViewAlbumCol.Name = "mnViewAlbumCol";
			this.mnViewAlbumCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewAlbumCol.Text = "アルバム";
			this.mnViewAlbumCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewYearCol
			// 
			this.mnViewYearCol.Name = "mnViewYearCol";
			this.mnViewYearCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewYearCol.Text = "年";
			this.mnViewYearCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewCommentCol
			// 
			this.mnViewCommentCol.Name = "mnViewCommentCol";
			this.mnViewCommentCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewCommentCol.Text = "コメント";
			this.mnViewCommentCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewBitCol
			// 
			this.mnViewBitCol.Name = "mnViewBitCol";
			this.mnViewBitCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewBitCol.Text = "ビット";
			this.mnViewBitCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewRateCol
			// 
			this.mnViewRateCol.Name = "mnViewRateCol";
			this.mnViewRateCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewRateCol.Text = "レート";
			this.mnViewRateCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewChannelCol
			// 
			this.mnViewChannelCol.Name = "mnViewChannelCol";
			this.mnViewChannelCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewChannelCol.Text = "チャンネル";
			this.mnViewChannelCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewSizeCol
			// 
			this.mnViewSizeCol.Name = "mnViewSizeCol";
			this.mnViewSizeCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewSizeCol.Text = "サイズ";
			this.mnViewSizeCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewDateCol
			// 
			this.mnViewDateCol.Name = "mnViewDateCol";
			this.mnViewDateCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewDateCol.Text = "更新日時";
			this.mnViewDateCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewPathCol
			// 
			this.mnViewPathCol.Name = "mnViewPathCol";
			this.mnViewPathCol.Size = new System.Drawing.Size(152, 22);
			this.mnViewPathCol.Text = "ファイルパス";
			this.mnViewPathCol.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewTimeCol2
			// 
			this.mnViewTimeCol2.Name = "mnViewTimeCol2";
			this.mnViewTimeCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewTimeCol2.Text = "時間";
			this.mnViewTimeCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewArtistCol2
			// 
			this.mnViewArtistCol2.Name = "mnViewArtistCol2";
			this.mnViewArtistCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewArtistCol2.Text = "アーティスト";
			this.mnViewArtistCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewAlbumCol2
			// 
			this.mnViewAlbumCol2.Name = "mnViewAlbumCol2";
			this.mnViewAlbumCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewAlbumCol2.Text = "アルバム";
			this.mnViewAlbumCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewYearCol2
			// 
			this.mnViewYearCol2.Name = "mnViewYearCol2";
			this.mnViewYearCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewYearCol2.Text = "年";
			this.mnViewYearCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewCommentCol2
			// 
			this.mnViewCommentCol2.Name = "mnViewCommentCol2";
			this.mnViewCommentCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewCommentCol2.Text = "コメント";
			this.mnViewCommentCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewBitCol2
			// 
			this.mnViewBitCol2.Name = "mnViewBitCol2";
			this.mnViewBitCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewBitCol2.Text = "ビット";
			this.mnViewBitCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewRateCol2
			// 
			this.mnViewRateCol2.Name = "mnViewRateCol2";
			this.mnViewRateCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewRateCol2.Text = "レート";
			this.mnViewRateCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewChannelCol2
			// 
			this.mnViewChannelCol2.Name = "mnViewChannelCol2";
			this.mnViewChannelCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewChannelCol2.Text = "チャンネル";
			this.mnViewChannelCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewSizeCol2
			// 
			this.mnViewSizeCol2.Name = "mnViewSizeCol2";
			this.mnViewSizeCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewSizeCol2.Text = "サイズ";
			this.mnViewSizeCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewDateCol2
			// 
			this.mnViewDateCol2.Name = "mnViewDateCol2";
			this.mnViewDateCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewDateCol2.Text = "更新日時";
			this.mnViewDateCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// mnViewPathCol2
			// 
			this.mnViewPathCol2.Name = "mnViewPathCol2";
			this.mnViewPathCol2.Size = new System.Drawing.Size(152, 22);
			this.mnViewPathCol2.Text = "ファイルパス";
			this.mnViewPathCol2.Click += new System.EventHandler(this.mnViewTimeCol_Click);
			// 
			// headerPop
			// 
			this.headerPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnViewTimeCol2,
			this.mnViewArtistCol2,
			this.mnViewAlbumCol2,
			this.mnViewYearCol2,
			this.mnViewCommentCol2,
			this.mnViewBitCol2,
			this.mnViewRateCol2,
			this.mnViewChannelCol2,
			this.mnViewSizeCol2,
			this.mnViewDateCol2,
			this.mnViewPathCol2});
			this.headerPop.Name = "headerPop";
			this.headerPop.Size = new System.Drawing.Size(153, 246);
			// 
			// databaseList
			// 
			this.databaseList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.databaseList.Location = new System.Drawing.Point(0, 24);
			this.databaseList.Name = "databaseList";
			this.databaseList.Size = new System.Drawing.Size(584, 338);
			this.databaseList.TabIndex = 1;
			this.databaseList.EditList += new UtilityLibrary.PlayListView.EditListHandler(this.databaseList_EditList);
			this.databaseList.AddFileStart += new UtilityLibrary.PlayListView.EditListHandler(this.databaseList_AddFileStart);
			this.databaseList.AddFileEnd += new UtilityLibrary.PlayListView.EditListHandler(this.databaseList_AddFileEnd);
			this.databaseList.ColumnClickRightButton += new UtilityLibrary.PlayListView.ColumnClickRightButtonHandler(this.databaseList_ColumnClickRightButton);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Multiselect = true;
			this.openFileDialog1.Title = "データベースに追加するファイル";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "データベースに追加するフォルダ（サブフォルダも追加されます）";
			// 
			// DatabaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 362);
			this.Controls.Add(this.databaseList);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "DatabaseForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "データベース";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatabaseForm_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.headerPop.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
