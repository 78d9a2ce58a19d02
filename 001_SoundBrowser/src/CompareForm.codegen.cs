/*
 * Builds a fixed dialog of five grouped radio buttons, the first preselected, plus OK and Cancel
 * buttons that set DialogResult; the radios are public so the caller reads the choice afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoundBrowser 
{
	partial class CompareForm
	{
		private IContainer components = null;
		private Button okBtn;
		private Button cancelBtn;
		public RadioButton cpRd5;
		public RadioButton cpRd4;
		public RadioButton cpRd3;
		public RadioButton cpRd2;
		public RadioButton cpRd1;
		private GroupBox groupBox1;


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
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cpRd5 = new System.Windows.Forms.RadioButton();
			this.cpRd4 = new System.Windows.Forms.RadioButton();
			this.cpRd3 = new System.Windows.Forms.RadioButton();
			this.cpRd2 = new System.Windows.Forms.RadioButton();
			this.cpRd1 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(321, 149);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 5;
			this.okBtn.Text = "&OK";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(240, 149);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 6;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cpRd5);
			this.groupBox1.Controls.Add(this.cpRd4);
			this.groupBox1.Controls.Add(this.cpRd3);
			this.groupBox1.Controls.Add(this.cpRd2);
			this.groupBox1.Controls.Add(this.cpRd1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 131);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "比較方法";
			// 
			// cpRd5
			// 
			this.cpRd5.AutoSize = true;
			this.cpRd5.Location = new System.Drawing.Point(6, 106);
			this.cpRd5.Name = "cpRd5";
			this.cpRd5.Size = new System.Drawing.Size(317, 16);
			this.cpRd5.TabIndex = 4;
			this.cpRd5.Text = "同一:         比較先フォルダに存在する、同一のファイルを選択";
			this.cpRd5.UseVisualStyleBackColor = true;
			// 
			// cpRd4
			// 
			this.cpRd4.AutoSize = true;
			this.cpRd4.Location = new System.Drawing.Point(6, 84);
			this.cpRd4.Name = "cpRd4";
			this.cpRd4.Size = new System.Drawing.Size(322, 16);
			this.cpRd4.TabIndex = 3;
			this.cpRd4.Text = "復帰:         比較先フォルダに存在する、より古いファイルを選択";
			this.cpRd4.UseVisualStyleBackColor = true;
			// 
			// cpRd3
			// 
			this.cpRd3.AutoSize = true;
			this.cpRd3.Location = new System.Drawing.Point(6, 62);
			this.cpRd3.Name = "cpRd3";
			this.cpRd3.Size = new System.Drawing.Size(249, 16);
			this.cpRd3.TabIndex = 2;
			this.cpRd3.Text = "更新+新規: 上の2つの条件に合うファイルを選択";
			this.cpRd3.UseVisualStyleBackColor = true;
			// 
			// cpRd2
			// 
			this.cpRd2.AutoSize = true;
			this.cpRd2.Location = new System.Drawing.Point(6, 40);
			this.cpRd2.Name = "cpRd2";
			this.cpRd2.Size = new System.Drawing.Size(285, 16);
			this.cpRd2.TabIndex = 1;
			this.cpRd2.Text = "新規:         比較先フォルダに存在しないファイルを選択";
			this.cpRd2.UseVisualStyleBackColor = true;
			// 
			// cpRd1
			// 
			this.cpRd1.AutoSize = true;
			this.cpRd1.Checked = true;
			this.cpRd1.Cursor = System.Windows.Forms.Cursors.Default;
			this.cpRd1.Location = new System.Drawing.Point(6, 18);
			this.cpRd1.Name = "cpRd1";
			this.cpRd1.Size = new System.Drawing.Size(331, 16);
			this.cpRd1.TabIndex = 0;
			this.cpRd1.TabStop = true;
			this.cpRd1.Text = "更新:         比較先フォルダに存在する、より新しいファイルを選択";
			this.cpRd1.UseVisualStyleBackColor = true;
			// 
			// CompareForm
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(409, 177);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompareForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "フォルダ比較";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
