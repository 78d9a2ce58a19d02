using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	partial class ConvertForm
	{
		private IContainer components = null;
		/// <summary>
		/// MainForm fills the list with the selected files and the output folder before showing
		/// the dialog.
		/// </summary>
		public PlayListView formatList;
		public TextBox pathTextBox;
		private Label pathLabel;
		private Button refBtn;
		private Button convertBtn;
		private Button closeBtn;
		private ProgressBar progressBar1;
		private Label messageLabel;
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
			this.formatList = new UtilityLibrary.PlayListView();
			this.pathTextBox = new System.Windows.Forms.TextBox();
			this.pathLabel = new System.Windows.Forms.Label();
			this.refBtn = new System.Windows.Forms.Button();
			this.convertBtn = new System.Windows.Forms.Button();
			this.closeBtn = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.messageLabel = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// formatList
			// 
			this.formatList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.formatList.Location = new System.Drawing.Point(12, 12);
			this.formatList.Name = "formatList";
			this.formatList.Size = new System.Drawing.Size(460, 200);
			this.formatList.TabIndex = 0;
			// 
			// pathLabel
			// 
			this.pathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pathLabel.AutoSize = true;
			this.pathLabel.Location = new System.Drawing.Point(12, 225);
			this.pathLabel.Name = "pathLabel";
			this.pathLabel.Size = new System.Drawing.Size(53, 12);
			this.pathLabel.TabIndex = 1;
			this.pathLabel.Text = "出力先:";
			// 
			// pathTextBox
			// 
			this.pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pathTextBox.Location = new System.Drawing.Point(71, 222);
			this.pathTextBox.Name = "pathTextBox";
			this.pathTextBox.Size = new System.Drawing.Size(320, 19);
			this.pathTextBox.TabIndex = 2;
			// 
			// refBtn
			// 
			this.refBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.refBtn.Location = new System.Drawing.Point(397, 220);
			this.refBtn.Name = "refBtn";
			this.refBtn.Size = new System.Drawing.Size(75, 23);
			this.refBtn.TabIndex = 3;
			this.refBtn.Text = "参照...";
			this.refBtn.UseVisualStyleBackColor = true;
			this.refBtn.Click += new System.EventHandler(this.refBtn_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(12, 251);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(460, 16);
			this.progressBar1.TabIndex = 4;
			// 
			// messageLabel
			// 
			this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.messageLabel.Location = new System.Drawing.Point(12, 276);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(298, 18);
			this.messageLabel.TabIndex = 5;
			// 
			// convertBtn
			// 
			this.convertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.convertBtn.Location = new System.Drawing.Point(316, 273);
			this.convertBtn.Name = "convertBtn";
			this.convertBtn.Size = new System.Drawing.Size(75, 23);
			this.convertBtn.TabIndex = 6;
			this.convertBtn.Text = "WAVに変換";
			this.convertBtn.UseVisualStyleBackColor = true;
			this.convertBtn.Click += new System.EventHandler(this.convertBtn_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.Location = new System.Drawing.Point(397, 273);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(75, 23);
			this.closeBtn.TabIndex = 7;
			this.closeBtn.Text = "閉じる";
			this.closeBtn.UseVisualStyleBackColor = true;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// ConvertForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 305);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.convertBtn);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.refBtn);
			this.Controls.Add(this.pathTextBox);
			this.Controls.Add(this.pathLabel);
			this.Controls.Add(this.formatList);
			this.MinimizeBox = false;
			this.Name = "ConvertForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "フォーマット変換";
			this.Shown += new System.EventHandler(this.ConvertForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConvertForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
