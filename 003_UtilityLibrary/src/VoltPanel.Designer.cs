namespace UtilityLibrary
{
    partial class VoltPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.powerLabel = new System.Windows.Forms.Label();
            this.gainLabel = new System.Windows.Forms.Label();
            this.numLabel = new System.Windows.Forms.Label();
            this.wavePanel = new UtilityLibrary.VoltWavePanel();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.ForeColor = System.Drawing.Color.Maroon;
            this.nameLabel.Location = new System.Drawing.Point(66, 7);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 12);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "label2";
            this.nameLabel.Click += new System.EventHandler(this.nameLabel_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoLabel.ForeColor = System.Drawing.Color.Teal;
            this.infoLabel.Location = new System.Drawing.Point(66, 33);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(35, 12);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.Text = "label3";
            this.infoLabel.Click += new System.EventHandler(this.nameLabel_Click);
            // 
            // powerLabel
            // 
            this.powerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.powerLabel.AutoSize = true;
            this.powerLabel.BackColor = System.Drawing.Color.Transparent;
            this.powerLabel.Location = new System.Drawing.Point(550, 7);
            this.powerLabel.Name = "powerLabel";
            this.powerLabel.Size = new System.Drawing.Size(35, 12);
            this.powerLabel.TabIndex = 3;
            this.powerLabel.Text = "label4";
            // 
            // gainLabel
            // 
            this.gainLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gainLabel.AutoSize = true;
            this.gainLabel.BackColor = System.Drawing.Color.Transparent;
            this.gainLabel.Location = new System.Drawing.Point(550, 33);
            this.gainLabel.Name = "gainLabel";
            this.gainLabel.Size = new System.Drawing.Size(35, 12);
            this.gainLabel.TabIndex = 5;
            this.gainLabel.Text = "label5";
            this.gainLabel.Click += new System.EventHandler(this.nameLabel_Click);
            // 
            // numLabel
            // 
            this.numLabel.AutoSize = true;
            this.numLabel.BackColor = System.Drawing.Color.Transparent;
            this.numLabel.Location = new System.Drawing.Point(13, 21);
            this.numLabel.Name = "numLabel";
            this.numLabel.Size = new System.Drawing.Size(35, 12);
            this.numLabel.TabIndex = 0;
            this.numLabel.Text = "label1";
            this.numLabel.Click += new System.EventHandler(this.nameLabel_Click);
            // 
            // wavePanel
            // 
            this.wavePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.wavePanel.Location = new System.Drawing.Point(197, 7);
            this.wavePanel.Name = "wavePanel";
            this.wavePanel.Size = new System.Drawing.Size(347, 38);
            this.wavePanel.TabIndex = 6;
            // 
            // VoltPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wavePanel);
            this.Controls.Add(this.numLabel);
            this.Controls.Add(this.gainLabel);
            this.Controls.Add(this.powerLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.nameLabel);
            this.Name = "VoltPanel";
            this.Size = new System.Drawing.Size(600, 50);
            this.Enter += new System.EventHandler(this.VoltPanel_Enter);
            this.Leave += new System.EventHandler(this.VoltPanel_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label powerLabel;
        private System.Windows.Forms.Label gainLabel;
        private System.Windows.Forms.Label numLabel;
    }
}
