using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoundBrowser
{
	partial class GrepForm
	{
		private IContainer components = null;
		private Label label1;
		private Label label2;
		private Label label3;
		/// <summary>The folder to search; MainForm sets it before ShowDialog.</summary>
		public TextBox directoryTextBox;
		private TextBox grepTextBox;
		private TextBox patternTextBox;
		private CheckBox subChk;
		private Button grepBtn;
		private Button closeBtn;
		private ListView resultList;
		private ColumnHeader fileColumn;
		private ColumnHeader lineColumn;
		private ColumnHeader textColumn;
		private Label messageLabel;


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
			this.directoryTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.grepTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.patternTextBox = new System.Windows.Forms.TextBox();
			this.subChk = new System.Windows.Forms.CheckBox();
			this.grepBtn = new System.Windows.Forms.Button();
			this.closeBtn = new System.Windows.Forms.Button();
			this.resultList = new System.Windows.Forms.ListView();
			this.fileColumn = new System.Windows.Forms.ColumnHeader();
			this.lineColumn = new System.Windows.Forms.ColumnHeader();
			this.textColumn = new System.Windows.Forms.ColumnHeader();
			this.messageLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "フォルダ";
			// 
			// directoryTextBox
			// 
			this.directoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.directoryTextBox.Location = new System.Drawing.Point(80, 12);
			this.directoryTextBox.Name = "directoryTextBox";
			this.directoryTextBox.Size = new System.Drawing.Size(410, 19);
			this.directoryTextBox.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "検索文字列";
			// 
			// grepTextBox
			// 
			this.grepTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grepTextBox.Location = new System.Drawing.Point(80, 37);
			this.grepTextBox.Name = "grepTextBox";
			this.grepTextBox.Size = new System.Drawing.Size(410, 19);
			this.grepTextBox.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "ファイル";
			// 
			// patternTextBox
			// 
			this.patternTextBox.Location = new System.Drawing.Point(80, 62);
			this.patternTextBox.Name = "patternTextBox";
			this.patternTextBox.Size = new System.Drawing.Size(150, 19);
			this.patternTextBox.TabIndex = 5;
			this.patternTextBox.Text = "*.txt";
			// 
			// subChk
			// 
			this.subChk.AutoSize = true;
			this.subChk.Checked = true;
			this.subChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.subChk.Location = new System.Drawing.Point(245, 64);
			this.subChk.Name = "subChk";
			this.subChk.Size = new System.Drawing.Size(120, 16);
			this.subChk.TabIndex = 6;
			this.subChk.Text = "サブフォルダも検索";
			this.subChk.UseVisualStyleBackColor = true;
			// 
			// grepBtn
			// 
			this.grepBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.grepBtn.Location = new System.Drawing.Point(415, 60);
			this.grepBtn.Name = "grepBtn";
			this.grepBtn.Size = new System.Drawing.Size(75, 23);
			this.grepBtn.TabIndex = 7;
			this.grepBtn.Text = "検索(&S)";
			this.grepBtn.UseVisualStyleBackColor = true;
			this.grepBtn.Click += new System.EventHandler(this.grepBtn_Click);
			// 
			// resultList
			// 
			this.resultList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.resultList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.fileColumn,
			this.lineColumn,
			this.textColumn});
			this.resultList.FullRowSelect = true;
			this.resultList.HideSelection = false;
			this.resultList.Location = new System.Drawing.Point(12, 90);
			this.resultList.Name = "resultList";
			this.resultList.Size = new System.Drawing.Size(478, 240);
			this.resultList.TabIndex = 8;
			this.resultList.UseCompatibleStateImageBehavior = false;
			this.resultList.View = System.Windows.Forms.View.Details;
			// 
			// fileColumn
			// 
			this.fileColumn.Text = "ファイル";
			this.fileColumn.Width = 200;
			// 
			// lineColumn
			// 
			this.lineColumn.Text = "行";
			this.lineColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lineColumn.Width = 50;
			// 
			// textColumn
			// 
			this.textColumn.Text = "内容";
			this.textColumn.Width = 220;
			// 
			// messageLabel
			// 
			this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.messageLabel.Location = new System.Drawing.Point(10, 341);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(318, 18);
			this.messageLabel.TabIndex = 9;
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(415, 336);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(75, 23);
			this.closeBtn.TabIndex = 10;
			this.closeBtn.Text = "閉じる";
			this.closeBtn.UseVisualStyleBackColor = true;
			// 
			// GrepForm
			// 
			this.AcceptButton = this.grepBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(502, 368);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.directoryTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.grepTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.patternTextBox);
			this.Controls.Add(this.subChk);
			this.Controls.Add(this.grepBtn);
			this.Controls.Add(this.resultList);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.closeBtn);
			this.MinimizeBox = false;
			this.Name = "GrepForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "grep";
			this.VisibleChanged += new System.EventHandler(this.GrepForm_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
