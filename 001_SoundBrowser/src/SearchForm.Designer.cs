using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoundBrowser
{
	partial class SearchForm
	{
		private IContainer components = null;
		private Button okBtn;
		private Button cancelBtn;
		private Label label1;
		private GroupBox groupBox1;
		private RadioButton folderRd;
		/// <summary>Space-separated words; every word must occur in a file for it to match.</summary>
		public TextBox searchTextBox;
		/// <summary>The folder history: MainForm puts the current folder on top and keeps 20.</summary>
		public ComboBox folderCombo;
		public CheckBox subChk;
		public CheckBox tagChk;
		public RadioButton databaseRd;
		/// <summary>A database file name without its extension, as in database\*.xml.</summary>
		public ComboBox databaseCombo;
		/// <summary>When checked, the results go into a new playlist tab named "検索結果".</summary>
		public CheckBox newPlaylistChk;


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
			this.label1 = new System.Windows.Forms.Label();
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.folderRd = new System.Windows.Forms.RadioButton();
			this.folderCombo = new System.Windows.Forms.ComboBox();
			this.subChk = new System.Windows.Forms.CheckBox();
			this.tagChk = new System.Windows.Forms.CheckBox();
			this.databaseRd = new System.Windows.Forms.RadioButton();
			this.databaseCombo = new System.Windows.Forms.ComboBox();
			this.newPlaylistChk = new System.Windows.Forms.CheckBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(197, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "検索する語句（複数の語句はスペースで区切る）";
			// 
			// searchTextBox
			// 
			this.searchTextBox.Location = new System.Drawing.Point(12, 24);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(384, 19);
			this.searchTextBox.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.folderRd);
			this.groupBox1.Controls.Add(this.folderCombo);
			this.groupBox1.Controls.Add(this.subChk);
			this.groupBox1.Controls.Add(this.tagChk);
			this.groupBox1.Controls.Add(this.databaseRd);
			this.groupBox1.Controls.Add(this.databaseCombo);
			this.groupBox1.Location = new System.Drawing.Point(12, 52);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 132);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索場所";
			// 
			// folderRd
			// 
			this.folderRd.AutoSize = true;
			this.folderRd.Checked = true;
			this.folderRd.Location = new System.Drawing.Point(10, 20);
			this.folderRd.Name = "folderRd";
			this.folderRd.Size = new System.Drawing.Size(56, 16);
			this.folderRd.TabIndex = 0;
			this.folderRd.TabStop = true;
			this.folderRd.Text = "フォルダ";
			this.folderRd.UseVisualStyleBackColor = true;
			this.folderRd.CheckedChanged += new System.EventHandler(this.searchRd_CheckedChanged);
			// 
			// folderCombo
			// 
			this.folderCombo.Location = new System.Drawing.Point(28, 40);
			this.folderCombo.Name = "folderCombo";
			this.folderCombo.Size = new System.Drawing.Size(346, 20);
			this.folderCombo.TabIndex = 1;
			// 
			// subChk
			// 
			this.subChk.AutoSize = true;
			this.subChk.Location = new System.Drawing.Point(28, 66);
			this.subChk.Name = "subChk";
			this.subChk.Size = new System.Drawing.Size(120, 16);
			this.subChk.TabIndex = 2;
			this.subChk.Text = "サブフォルダも検索";
			this.subChk.UseVisualStyleBackColor = true;
			// 
			// tagChk
			// 
			this.tagChk.AutoSize = true;
			this.tagChk.Location = new System.Drawing.Point(170, 66);
			this.tagChk.Name = "tagChk";
			this.tagChk.Size = new System.Drawing.Size(100, 16);
			this.tagChk.TabIndex = 3;
			this.tagChk.Text = "タグ情報も検索";
			this.tagChk.UseVisualStyleBackColor = true;
			// 
			// databaseRd
			// 
			this.databaseRd.AutoSize = true;
			this.databaseRd.Location = new System.Drawing.Point(10, 90);
			this.databaseRd.Name = "databaseRd";
			this.databaseRd.Size = new System.Drawing.Size(80, 16);
			this.databaseRd.TabIndex = 4;
			this.databaseRd.Text = "データベース";
			this.databaseRd.UseVisualStyleBackColor = true;
			this.databaseRd.CheckedChanged += new System.EventHandler(this.searchRd_CheckedChanged);
			// 
			// databaseCombo
			// 
			this.databaseCombo.Location = new System.Drawing.Point(110, 89);
			this.databaseCombo.Name = "databaseCombo";
			this.databaseCombo.Size = new System.Drawing.Size(264, 20);
			this.databaseCombo.TabIndex = 5;
			// 
			// newPlaylistChk
			// 
			this.newPlaylistChk.AutoSize = true;
			this.newPlaylistChk.Location = new System.Drawing.Point(12, 194);
			this.newPlaylistChk.Name = "newPlaylistChk";
			this.newPlaylistChk.Size = new System.Drawing.Size(196, 16);
			this.newPlaylistChk.TabIndex = 3;
			this.newPlaylistChk.Text = "新しいプレイリストに検索結果を追加";
			this.newPlaylistChk.UseVisualStyleBackColor = true;
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(321, 220);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 4;
			this.okBtn.Text = "&OK";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(240, 220);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 5;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// SearchForm
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(408, 252);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.searchTextBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.newPlaylistChk);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オーディオファイルの検索";
			this.VisibleChanged += new System.EventHandler(this.SearchForm_VisibleChanged);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
