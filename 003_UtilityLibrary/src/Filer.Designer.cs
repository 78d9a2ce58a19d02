namespace UtilityLibrary
{
	partial class Filer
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Filer));
			this.filerPanel1 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.driveBtn1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.pathBtn1 = new System.Windows.Forms.ToolStripSplitButton();
			this.filerPanel2 = new System.Windows.Forms.Panel();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.driveBtn2 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.pathBtn2 = new System.Windows.Forms.ToolStripSplitButton();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.sortPop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnSortName = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortSize = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSortDate = new System.Windows.Forms.ToolStripMenuItem();
			this.filerList2 = new UtilityLibrary.FileListView();
			this.filerList1 = new UtilityLibrary.FileListView();
			this.filerPanel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.filerPanel2.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.sortPop.SuspendLayout();
			this.SuspendLayout();
			// 
			// filerPanel1
			// 
			this.filerPanel1.Controls.Add(this.filerList1);
			this.filerPanel1.Controls.Add(this.toolStrip1);
			this.filerPanel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.filerPanel1.Location = new System.Drawing.Point(0, 0);
			this.filerPanel1.Name = "filerPanel1";
			this.filerPanel1.Size = new System.Drawing.Size(252, 201);
			this.filerPanel1.TabIndex = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.driveBtn1,
				this.toolStripSeparator1,
				this.pathBtn1});
			this.toolStrip1.Location = new System.Drawing.Point(1, 2);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(251, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.Resize += new System.EventHandler(this.toolStrip1_Resize);
			// 
			// driveBtn1
			// 
			this.driveBtn1.AutoToolTip = false;
			this.driveBtn1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.driveBtn1.Image = ((System.Drawing.Image)(resources.GetObject("driveBtn1.Image")));
			this.driveBtn1.ImageTransparentColor = System.Drawing.Color.White;
			this.driveBtn1.Name = "driveBtn1";
			this.driveBtn1.Size = new System.Drawing.Size(29, 22);
			this.driveBtn1.Text = "toolStripDropDownButton1";
			this.driveBtn1.DropDownOpening += new System.EventHandler(this.driveBtn1_DropDownOpening);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// pathBtn1
			// 
			this.pathBtn1.AutoSize = false;
			this.pathBtn1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.pathBtn1.Image = ((System.Drawing.Image)(resources.GetObject("pathBtn1.Image")));
			this.pathBtn1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pathBtn1.Name = "pathBtn1";
			this.pathBtn1.Size = new System.Drawing.Size(16, 22);
			this.pathBtn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.pathBtn1.ButtonClick += new System.EventHandler(this.pathBtn1_ButtonClick);
			// 
			// filerPanel2
			// 
			this.filerPanel2.Controls.Add(this.filerList2);
			this.filerPanel2.Controls.Add(this.toolStrip2);
			this.filerPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filerPanel2.Location = new System.Drawing.Point(252, 0);
			this.filerPanel2.Name = "filerPanel2";
			this.filerPanel2.Size = new System.Drawing.Size(258, 201);
			this.filerPanel2.TabIndex = 2;
			// 
			// toolStrip2
			// 
			this.toolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolStrip2.AutoSize = false;
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.driveBtn2,
				this.toolStripSeparator2,
				this.pathBtn2});
			this.toolStrip2.Location = new System.Drawing.Point(2, 2);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(254, 25);
			this.toolStrip2.TabIndex = 0;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// driveBtn2
			// 
			this.driveBtn2.AutoToolTip = false;
			this.driveBtn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.driveBtn2.Image = ((System.Drawing.Image)(resources.GetObject("driveBtn2.Image")));
			this.driveBtn2.ImageTransparentColor = System.Drawing.Color.White;
			this.driveBtn2.Name = "driveBtn2";
			this.driveBtn2.Size = new System.Drawing.Size(29, 22);
			this.driveBtn2.Text = "toolStripDropDownButton1";
			this.driveBtn2.DropDownOpening += new System.EventHandler(this.driveBtn2_DropDownOpening);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// pathBtn2
			// 
			this.pathBtn2.AutoSize = false;
			this.pathBtn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.pathBtn2.Image = ((System.Drawing.Image)(resources.GetObject("pathBtn2.Image")));
			this.pathBtn2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pathBtn2.Name = "pathBtn2";
			this.pathBtn2.Size = new System.Drawing.Size(210, 22);
			this.pathBtn2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.pathBtn2.ButtonClick += new System.EventHandler(this.pathBtn2_ButtonClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// sortPop
			// 
			this.sortPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnSortName,
				this.mnSortSize,
				this.mnSortType,
				this.mnSortDate});
			this.sortPop.Name = "sortPop";
			this.sortPop.Size = new System.Drawing.Size(147, 92);
			// 
			// mnSortName
			// 
			this.mnSortName.Name = "mnSortName";
			this.mnSortName.Size = new System.Drawing.Size(146, 22);
			this.mnSortName.Text = "名前順(&N)";
			this.mnSortName.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortSize
			// 
			this.mnSortSize.Name = "mnSortSize";
			this.mnSortSize.Size = new System.Drawing.Size(146, 22);
			this.mnSortSize.Text = "サイズ順(&S)";
			this.mnSortSize.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortType
			// 
			this.mnSortType.Name = "mnSortType";
			this.mnSortType.Size = new System.Drawing.Size(146, 22);
			this.mnSortType.Text = "種類順(&T)";
			this.mnSortType.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// mnSortDate
			// 
			this.mnSortDate.Name = "mnSortDate";
			this.mnSortDate.Size = new System.Drawing.Size(146, 22);
			this.mnSortDate.Text = "更新日時順(&D)";
			this.mnSortDate.Click += new System.EventHandler(this.mnSortName_Click);
			// 
			// filerList2
			// 
			this.filerList2.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.filerList2.AllowDrop = true;
			this.filerList2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.filerList2.AudioExt = "";
			this.filerList2.BackColor = System.Drawing.Color.White;
			this.filerList2.BackgroundColor = System.Drawing.Color.White;
			this.filerList2.BackgroundColorNetDrive = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.filerList2.BackgroundColorStripe = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.filerList2.ByteView = false;
			this.filerList2.CheckDrop = true;
			this.filerList2.ChildList = null;
			this.filerList2.ColumnViewDate = true;
			this.filerList2.ColumnViewSize = true;
			this.filerList2.ColumnViewType = false;
			this.filerList2.ColumnWidthDate = 80;
			this.filerList2.ColumnWidthName = 120;
			this.filerList2.ColumnWidthSize = 80;
			this.filerList2.ColumnWidthType = 80;
			this.filerList2.Cursor = System.Windows.Forms.Cursors.Default;
			this.filerList2.FullRowSelect = true;
			this.filerList2.HideSelection = false;
			this.filerList2.HomePath = null;
			this.filerList2.ItemColorExe = System.Drawing.Color.Red;
			this.filerList2.ItemColorFolder = System.Drawing.Color.Green;
			this.filerList2.ItemColorHidden = System.Drawing.Color.Silver;
			this.filerList2.ItemColorNormal = System.Drawing.Color.Black;
			this.filerList2.ItemColorSpecial1 = System.Drawing.Color.Blue;
			this.filerList2.ItemColorSpecial2 = System.Drawing.Color.Purple;
			this.filerList2.ItemColorSpecial2Ext = "";
			this.filerList2.ItemColorSpecial3 = System.Drawing.Color.Orange;
			this.filerList2.ItemColorSpecial3Ext = "";
			this.filerList2.Location = new System.Drawing.Point(2, 29);
			this.filerList2.Mask = "*.*";
			this.filerList2.MultiColumnView = false;
			this.filerList2.MultiSelectMode = false;
			this.filerList2.Name = "filerList2";
			this.filerList2.ParentList = null;
			this.filerList2.Root = "";
			this.filerList2.ShowHiddenFile = false;
			this.filerList2.ShowItemToolTips = true;
			this.filerList2.Size = new System.Drawing.Size(254, 170);
			this.filerList2.TabIndex = 1;
			this.filerList2.UseCompatibleStateImageBehavior = false;
			this.filerList2.UseItemColor = false;
			this.filerList2.UseNetDriveColor = false;
			this.filerList2.UseStripeColor = false;
			this.filerList2.View = System.Windows.Forms.View.Details;
			this.filerList2.VirtualMode = true;
			this.filerList2.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.filerList2_ColumnWidthChanged);
			this.filerList2.DoubleClick += new System.EventHandler(this.FileListView_DoubleClick);
			this.filerList2.SelectFileChanged += new UtilityLibrary.FileListView.SelectFileChangedHandler(this.FileListView_SelectFileChange);
			this.filerList2.Enter += new System.EventHandler(this.filerList2_Enter);
			this.filerList2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.filerList1_MouseDown);
			this.filerList2.ListKeyDown += new UtilityLibrary.FileListView.ListKeyDownHandler(this.FileListView_ListKeyDown);
			this.filerList2.RootChanged += new UtilityLibrary.FileListView.RootChangedHandler(this.filerList2_RootChanged);
			// 
			// filerList1
			// 
			this.filerList1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.filerList1.AllowDrop = true;
			this.filerList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.filerList1.AudioExt = "";
			this.filerList1.BackColor = System.Drawing.Color.White;
			this.filerList1.BackgroundColor = System.Drawing.Color.White;
			this.filerList1.BackgroundColorNetDrive = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
			this.filerList1.BackgroundColorStripe = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.filerList1.ByteView = false;
			this.filerList1.CheckDrop = true;
			this.filerList1.ChildList = null;
			this.filerList1.ColumnViewDate = true;
			this.filerList1.ColumnViewSize = true;
			this.filerList1.ColumnViewType = false;
			this.filerList1.ColumnWidthDate = 80;
			this.filerList1.ColumnWidthName = 120;
			this.filerList1.ColumnWidthSize = 80;
			this.filerList1.ColumnWidthType = 80;
			this.filerList1.Cursor = System.Windows.Forms.Cursors.Default;
			this.filerList1.FullRowSelect = true;
			this.filerList1.HideSelection = false;
			this.filerList1.HomePath = null;
			this.filerList1.ItemColorExe = System.Drawing.Color.Red;
			this.filerList1.ItemColorFolder = System.Drawing.Color.Green;
			this.filerList1.ItemColorHidden = System.Drawing.Color.Silver;
			this.filerList1.ItemColorNormal = System.Drawing.Color.Black;
			this.filerList1.ItemColorSpecial1 = System.Drawing.Color.Blue;
			this.filerList1.ItemColorSpecial2 = System.Drawing.Color.Purple;
			this.filerList1.ItemColorSpecial2Ext = "";
			this.filerList1.ItemColorSpecial3 = System.Drawing.Color.Orange;
			this.filerList1.ItemColorSpecial3Ext = "";
			this.filerList1.Location = new System.Drawing.Point(0, 29);
			this.filerList1.Mask = "*.*";
			this.filerList1.MultiColumnView = false;
			this.filerList1.MultiSelectMode = false;
			this.filerList1.Name = "filerList1";
			this.filerList1.ParentList = null;
			this.filerList1.Root = "";
			this.filerList1.ShowHiddenFile = false;
			this.filerList1.ShowItemToolTips = true;
			this.filerList1.Size = new System.Drawing.Size(252, 170);
			this.filerList1.TabIndex = 1;
			this.filerList1.UseCompatibleStateImageBehavior = false;
			this.filerList1.UseItemColor = false;
			this.filerList1.UseNetDriveColor = false;
			this.filerList1.UseStripeColor = false;
			this.filerList1.View = System.Windows.Forms.View.Details;
			this.filerList1.VirtualMode = true;
			this.filerList1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.filerList1_ColumnWidthChanged);
			this.filerList1.DoubleClick += new System.EventHandler(this.FileListView_DoubleClick);
			this.filerList1.SelectFileChanged += new UtilityLibrary.FileListView.SelectFileChangedHandler(this.FileListView_SelectFileChange);
			this.filerList1.Enter += new System.EventHandler(this.filerList1_Enter);
			this.filerList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.filerList1_MouseDown);
			this.filerList1.ListKeyDown += new UtilityLibrary.FileListView.ListKeyDownHandler(this.FileListView_ListKeyDown);
			this.filerList1.RootChanged += new UtilityLibrary.FileListView.RootChangedHandler(this.fileListView1_RootChanged);
			// 
			// Filer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.filerPanel2);
			this.Controls.Add(this.filerPanel1);
			this.Name = "Filer";
			this.Size = new System.Drawing.Size(510, 201);
			this.Resize += new System.EventHandler(this.Filer_Resize);
			this.filerPanel1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.filerPanel2.ResumeLayout(false);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.sortPop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel filerPanel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripDropDownButton driveBtn1;
		private System.Windows.Forms.ToolStripSplitButton pathBtn1;
		private System.Windows.Forms.Panel filerPanel2;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripDropDownButton driveBtn2;
		private System.Windows.Forms.ToolStripSplitButton pathBtn2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		public UtilityLibrary.FileListView filerList1;
		public UtilityLibrary.FileListView filerList2;
		private System.Windows.Forms.ContextMenuStrip sortPop;
		private System.Windows.Forms.ToolStripMenuItem mnSortName;
		private System.Windows.Forms.ToolStripMenuItem mnSortSize;
		private System.Windows.Forms.ToolStripMenuItem mnSortType;
		private System.Windows.Forms.ToolStripMenuItem mnSortDate;
	}
}
