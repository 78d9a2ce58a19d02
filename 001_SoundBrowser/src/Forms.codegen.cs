/*
 * Lays out the progress dialog with a public status label and a Cancel button, and wires the
 * Cancel click and the form's Shown event to their handlers.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SoundBrowser 
{

	partial class ProgressForm
	{
		private IContainer components = null;
		private Button cancelBtn;
		public System.Windows.Forms.Label messageLabel;
	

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
			this.messageLabel = new Label();
			this.cancelBtn = new Button();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new Point(12, 9);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new Size(268, 13);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.Text = "検索中...";
			this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = DialogResult.Cancel;
			this.cancelBtn.Location = new Point(205, 29);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new Size(292, 64);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.messageLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "検索中...";
			this.Shown += new System.EventHandler(this.ProgressForm_Shown);
			this.ResumeLayout(false);

		}
	}
}
