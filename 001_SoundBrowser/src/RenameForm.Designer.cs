namespace SoundBrowser
{
    partial class RenameForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dateBtn = new System.Windows.Forms.Button();
            this.undoBtn = new System.Windows.Forms.Button();
            this.hiddenChk = new System.Windows.Forms.CheckBox();
            this.readOnlyChk = new System.Windows.Forms.CheckBox();
            this.attrLb = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateLb = new System.Windows.Forms.Label();
            this.extBtn = new System.Windows.Forms.Button();
            this.extTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLb = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.renameTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.addCnt6 = new System.Windows.Forms.ComboBox();
            this.addCnt5 = new System.Windows.Forms.ComboBox();
            this.addCnt4 = new System.Windows.Forms.TextBox();
            this.addLb5 = new System.Windows.Forms.Label();
            this.addLb4 = new System.Windows.Forms.Label();
            this.addCnt3 = new System.Windows.Forms.NumericUpDown();
            this.addCnt2 = new System.Windows.Forms.NumericUpDown();
            this.addLb3 = new System.Windows.Forms.Label();
            this.addLb2 = new System.Windows.Forms.Label();
            this.addCnt1 = new System.Windows.Forms.ComboBox();
            this.addLb1 = new System.Windows.Forms.Label();
            this.addRd3 = new System.Windows.Forms.RadioButton();
            this.addRd2 = new System.Windows.Forms.RadioButton();
            this.addRd1 = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.delCnt1 = new System.Windows.Forms.TextBox();
            this.delLb1 = new System.Windows.Forms.Label();
            this.delCnt4 = new System.Windows.Forms.NumericUpDown();
            this.delCnt3 = new System.Windows.Forms.NumericUpDown();
            this.delLb4 = new System.Windows.Forms.Label();
            this.delLb3 = new System.Windows.Forms.Label();
            this.delCnt2 = new System.Windows.Forms.ComboBox();
            this.delLb2 = new System.Windows.Forms.Label();
            this.delRd2 = new System.Windows.Forms.RadioButton();
            this.delRd1 = new System.Windows.Forms.RadioButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.chgRd4 = new System.Windows.Forms.RadioButton();
            this.chgRd6 = new System.Windows.Forms.RadioButton();
            this.chgRd5 = new System.Windows.Forms.RadioButton();
            this.chgRd3 = new System.Windows.Forms.RadioButton();
            this.chgCnt2 = new System.Windows.Forms.TextBox();
            this.chgLb2 = new System.Windows.Forms.Label();
            this.chgCnt1 = new System.Windows.Forms.TextBox();
            this.chgLb1 = new System.Windows.Forms.Label();
            this.chgRd2 = new System.Windows.Forms.RadioButton();
            this.chgRd1 = new System.Windows.Forms.RadioButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.inpChk2 = new System.Windows.Forms.CheckBox();
            this.inpCnt3 = new System.Windows.Forms.ComboBox();
            this.inpLb3 = new System.Windows.Forms.Label();
            this.inpCnt2 = new System.Windows.Forms.TextBox();
            this.inpLb2 = new System.Windows.Forms.Label();
            this.inpChk = new System.Windows.Forms.CheckBox();
            this.inpCnt1 = new System.Windows.Forms.TextBox();
            this.inpLb1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.renameBtn = new System.Windows.Forms.Button();
            this.renameList = new UtilityLibrary.CostumListView();
            this.nameCol = new System.Windows.Forms.ColumnHeader();
            this.newnameCol = new System.Windows.Forms.ColumnHeader();
            this.dateCol = new System.Windows.Forms.ColumnHeader();
            this.attrCol = new System.Windows.Forms.ColumnHeader();
            this.changeCol = new System.Windows.Forms.ColumnHeader();
            this.org_nameCol = new System.Windows.Forms.ColumnHeader();
            this.org_dateCol = new System.Windows.Forms.ColumnHeader();
            this.org_attrCol = new System.Windows.Forms.ColumnHeader();
            this.folderCol = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.renameTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addCnt3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addCnt2)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delCnt4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delCnt3)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.renameTabControl);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 332);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.renameList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(209, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(427, 332);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel3.Controls.Add(this.dateBtn);
            this.panel3.Controls.Add(this.undoBtn);
            this.panel3.Controls.Add(this.hiddenChk);
            this.panel3.Controls.Add(this.readOnlyChk);
            this.panel3.Controls.Add(this.attrLb);
            this.panel3.Controls.Add(this.dateTimePicker1);
            this.panel3.Controls.Add(this.dateLb);
            this.panel3.Controls.Add(this.extBtn);
            this.panel3.Controls.Add(this.extTextBox);
            this.panel3.Controls.Add(this.nameTextBox);
            this.panel3.Controls.Add(this.nameLb);
            this.panel3.Location = new System.Drawing.Point(0, 246);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(424, 85);
            this.panel3.TabIndex = 1;
            // 
            // dateBtn
            // 
            this.dateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateBtn.Location = new System.Drawing.Point(323, 31);
            this.dateBtn.Name = "dateBtn";
            this.dateBtn.Size = new System.Drawing.Size(97, 23);
            this.dateBtn.TabIndex = 5;
            this.dateBtn.Text = "現在に変更(&D)";
            this.dateBtn.UseVisualStyleBackColor = true;
            this.dateBtn.Click += new System.EventHandler(this.dateBtn_Click);
            // 
            // undoBtn
            // 
            this.undoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.undoBtn.Location = new System.Drawing.Point(323, 58);
            this.undoBtn.Name = "undoBtn";
            this.undoBtn.Size = new System.Drawing.Size(97, 23);
            this.undoBtn.TabIndex = 8;
            this.undoBtn.Text = "元に戻す(&Z)";
            this.undoBtn.UseVisualStyleBackColor = true;
            this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
            // 
            // hiddenChk
            // 
            this.hiddenChk.AutoSize = true;
            this.hiddenChk.Location = new System.Drawing.Point(155, 60);
            this.hiddenChk.Name = "hiddenChk";
            this.hiddenChk.Size = new System.Drawing.Size(95, 16);
            this.hiddenChk.TabIndex = 7;
            this.hiddenChk.Text = "隠しファイル(&H)";
            this.hiddenChk.UseVisualStyleBackColor = true;
            this.hiddenChk.Click += new System.EventHandler(this.readOnlyChk_Click);
            // 
            // readOnlyChk
            // 
            this.readOnlyChk.AutoSize = true;
            this.readOnlyChk.Location = new System.Drawing.Point(42, 60);
            this.readOnlyChk.Name = "readOnlyChk";
            this.readOnlyChk.Size = new System.Drawing.Size(107, 16);
            this.readOnlyChk.TabIndex = 6;
            this.readOnlyChk.Text = "読み取り専用(&N)";
            this.readOnlyChk.UseVisualStyleBackColor = true;
            this.readOnlyChk.Click += new System.EventHandler(this.readOnlyChk_Click);
            // 
            // attrLb
            // 
            this.attrLb.AutoSize = true;
            this.attrLb.ForeColor = System.Drawing.Color.Maroon;
            this.attrLb.Location = new System.Drawing.Point(7, 62);
            this.attrLb.Name = "attrLb";
            this.attrLb.Size = new System.Drawing.Size(29, 12);
            this.attrLb.TabIndex = 51;
            this.attrLb.Text = "属性";
            this.attrLb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(42, 32);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(182, 19);
            this.dateTimePicker1.TabIndex = 4;
            this.dateTimePicker1.Value = new System.DateTime(2007, 1, 26, 0, 0, 0, 0);
            this.dateTimePicker1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyDown);
            // 
            // dateLb
            // 
            this.dateLb.AutoSize = true;
            this.dateLb.ForeColor = System.Drawing.Color.Maroon;
            this.dateLb.Location = new System.Drawing.Point(7, 36);
            this.dateLb.Name = "dateLb";
            this.dateLb.Size = new System.Drawing.Size(29, 12);
            this.dateLb.TabIndex = 46;
            this.dateLb.Text = "日時";
            this.dateLb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // extBtn
            // 
            this.extBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.extBtn.Location = new System.Drawing.Point(323, 4);
            this.extBtn.Name = "extBtn";
            this.extBtn.Size = new System.Drawing.Size(97, 23);
            this.extBtn.TabIndex = 3;
            this.extBtn.Text = "拡張子変更(&E)";
            this.extBtn.UseVisualStyleBackColor = true;
            this.extBtn.Click += new System.EventHandler(this.extBtn_Click);
            // 
            // extTextBox
            // 
            this.extTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.extTextBox.Location = new System.Drawing.Point(255, 6);
            this.extTextBox.Name = "extTextBox";
            this.extTextBox.Size = new System.Drawing.Size(62, 19);
            this.extTextBox.TabIndex = 2;
            this.extTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.extTextBox_KeyDown);
            this.extTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(42, 6);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(207, 19);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameTextBox_KeyDown);
            this.nameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.nameTextBox.Enter += new System.EventHandler(this.nameTextBox_Enter);
            // 
            // nameLb
            // 
            this.nameLb.AutoSize = true;
            this.nameLb.ForeColor = System.Drawing.Color.Maroon;
            this.nameLb.Location = new System.Drawing.Point(7, 10);
            this.nameLb.Name = "nameLb";
            this.nameLb.Size = new System.Drawing.Size(29, 12);
            this.nameLb.TabIndex = 42;
            this.nameLb.Text = "名前";
            this.nameLb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(206, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 332);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // renameTabControl
            // 
            this.renameTabControl.Controls.Add(this.tabPage1);
            this.renameTabControl.Controls.Add(this.tabPage2);
            this.renameTabControl.Controls.Add(this.tabPage3);
            this.renameTabControl.Controls.Add(this.tabPage4);
            this.renameTabControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.renameTabControl.Location = new System.Drawing.Point(0, 0);
            this.renameTabControl.Name = "renameTabControl";
            this.renameTabControl.SelectedIndex = 0;
            this.renameTabControl.Size = new System.Drawing.Size(206, 332);
            this.renameTabControl.TabIndex = 0;
            this.renameTabControl.SelectedIndexChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.addCnt6);
            this.tabPage1.Controls.Add(this.addCnt5);
            this.tabPage1.Controls.Add(this.addCnt4);
            this.tabPage1.Controls.Add(this.addLb5);
            this.tabPage1.Controls.Add(this.addLb4);
            this.tabPage1.Controls.Add(this.addCnt3);
            this.tabPage1.Controls.Add(this.addCnt2);
            this.tabPage1.Controls.Add(this.addLb3);
            this.tabPage1.Controls.Add(this.addLb2);
            this.tabPage1.Controls.Add(this.addCnt1);
            this.tabPage1.Controls.Add(this.addLb1);
            this.tabPage1.Controls.Add(this.addRd3);
            this.tabPage1.Controls.Add(this.addRd2);
            this.tabPage1.Controls.Add(this.addRd1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(198, 307);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "追加";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // addCnt6
            // 
            this.addCnt6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt6.FormattingEnabled = true;
            this.addCnt6.Items.AddRange(new object[] {
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "o",
            "p",
            "q",
            "r",
            "s",
            "t",
            "u",
            "v",
            "w",
            "x",
            "y",
            "z",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.addCnt6.Location = new System.Drawing.Point(80, 98);
            this.addCnt6.Name = "addCnt6";
            this.addCnt6.Size = new System.Drawing.Size(112, 20);
            this.addCnt6.TabIndex = 15;
            this.addCnt6.Text = "a";
            this.addCnt6.Visible = false;
            this.addCnt6.SelectedIndexChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.addCnt6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBox_KeyPress);
            // 
            // addCnt5
            // 
            this.addCnt5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt5.FormattingEnabled = true;
            this.addCnt5.Items.AddRange(new object[] {
            "前方",
            "後方"});
            this.addCnt5.Location = new System.Drawing.Point(80, 173);
            this.addCnt5.Name = "addCnt5";
            this.addCnt5.Size = new System.Drawing.Size(112, 20);
            this.addCnt5.TabIndex = 14;
            this.addCnt5.Text = "後方";
            this.addCnt5.SelectedValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // addCnt4
            // 
            this.addCnt4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt4.Location = new System.Drawing.Point(80, 148);
            this.addCnt4.Name = "addCnt4";
            this.addCnt4.Size = new System.Drawing.Size(112, 19);
            this.addCnt4.TabIndex = 13;
            this.addCnt4.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.addCnt4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // addLb5
            // 
            this.addLb5.AutoSize = true;
            this.addLb5.ForeColor = System.Drawing.Color.Maroon;
            this.addLb5.Location = new System.Drawing.Point(21, 177);
            this.addLb5.Name = "addLb5";
            this.addLb5.Size = new System.Drawing.Size(53, 12);
            this.addLb5.TabIndex = 12;
            this.addLb5.Text = "追加箇所";
            this.addLb5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addLb4
            // 
            this.addLb4.AutoSize = true;
            this.addLb4.ForeColor = System.Drawing.Color.Maroon;
            this.addLb4.Location = new System.Drawing.Point(32, 152);
            this.addLb4.Name = "addLb4";
            this.addLb4.Size = new System.Drawing.Size(41, 12);
            this.addLb4.TabIndex = 11;
            this.addLb4.Text = "文字列";
            this.addLb4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addCnt3
            // 
            this.addCnt3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt3.Location = new System.Drawing.Point(80, 123);
            this.addCnt3.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.addCnt3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.addCnt3.Name = "addCnt3";
            this.addCnt3.Size = new System.Drawing.Size(112, 19);
            this.addCnt3.TabIndex = 8;
            this.addCnt3.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.addCnt3.ValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // addCnt2
            // 
            this.addCnt2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt2.Location = new System.Drawing.Point(80, 98);
            this.addCnt2.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.addCnt2.Name = "addCnt2";
            this.addCnt2.Size = new System.Drawing.Size(112, 19);
            this.addCnt2.TabIndex = 7;
            this.addCnt2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.addCnt2.ValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // addLb3
            // 
            this.addLb3.AutoSize = true;
            this.addLb3.ForeColor = System.Drawing.Color.Maroon;
            this.addLb3.Location = new System.Drawing.Point(44, 127);
            this.addLb3.Name = "addLb3";
            this.addLb3.Size = new System.Drawing.Size(29, 12);
            this.addLb3.TabIndex = 6;
            this.addLb3.Text = "桁数";
            this.addLb3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addLb2
            // 
            this.addLb2.AutoSize = true;
            this.addLb2.ForeColor = System.Drawing.Color.Maroon;
            this.addLb2.Location = new System.Drawing.Point(21, 102);
            this.addLb2.Name = "addLb2";
            this.addLb2.Size = new System.Drawing.Size(53, 12);
            this.addLb2.TabIndex = 5;
            this.addLb2.Text = "連番開始";
            this.addLb2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addCnt1
            // 
            this.addCnt1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCnt1.FormattingEnabled = true;
            this.addCnt1.Items.AddRange(new object[] {
            "数値",
            "アルファベット"});
            this.addCnt1.Location = new System.Drawing.Point(80, 72);
            this.addCnt1.Name = "addCnt1";
            this.addCnt1.Size = new System.Drawing.Size(112, 20);
            this.addCnt1.TabIndex = 4;
            this.addCnt1.Text = "数値";
            this.addCnt1.SelectedIndexChanged += new System.EventHandler(this.addCnt1_SelectedIndexChanged);
            this.addCnt1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBox_KeyPress);
            // 
            // addLb1
            // 
            this.addLb1.AutoSize = true;
            this.addLb1.ForeColor = System.Drawing.Color.Maroon;
            this.addLb1.Location = new System.Drawing.Point(9, 76);
            this.addLb1.Name = "addLb1";
            this.addLb1.Size = new System.Drawing.Size(65, 12);
            this.addLb1.TabIndex = 3;
            this.addLb1.Text = "連番スタイル";
            this.addLb1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addRd3
            // 
            this.addRd3.AutoSize = true;
            this.addRd3.Location = new System.Drawing.Point(6, 50);
            this.addRd3.Name = "addRd3";
            this.addRd3.Size = new System.Drawing.Size(137, 16);
            this.addRd3.TabIndex = 2;
            this.addRd3.Text = "現在名に文字列を追加";
            this.addRd3.UseVisualStyleBackColor = true;
            this.addRd3.CheckedChanged += new System.EventHandler(this.addRd1_CheckedChanged);
            // 
            // addRd2
            // 
            this.addRd2.AutoSize = true;
            this.addRd2.Location = new System.Drawing.Point(6, 28);
            this.addRd2.Name = "addRd2";
            this.addRd2.Size = new System.Drawing.Size(125, 16);
            this.addRd2.TabIndex = 1;
            this.addRd2.Text = "現在名に連番を追加";
            this.addRd2.UseVisualStyleBackColor = true;
            this.addRd2.CheckedChanged += new System.EventHandler(this.addRd1_CheckedChanged);
            // 
            // addRd1
            // 
            this.addRd1.AutoSize = true;
            this.addRd1.Checked = true;
            this.addRd1.Location = new System.Drawing.Point(6, 6);
            this.addRd1.Name = "addRd1";
            this.addRd1.Size = new System.Drawing.Size(125, 16);
            this.addRd1.TabIndex = 0;
            this.addRd1.TabStop = true;
            this.addRd1.Text = "文字列に連番を追加\r\n";
            this.addRd1.UseVisualStyleBackColor = true;
            this.addRd1.CheckedChanged += new System.EventHandler(this.addRd1_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.delCnt1);
            this.tabPage2.Controls.Add(this.delLb1);
            this.tabPage2.Controls.Add(this.delCnt4);
            this.tabPage2.Controls.Add(this.delCnt3);
            this.tabPage2.Controls.Add(this.delLb4);
            this.tabPage2.Controls.Add(this.delLb3);
            this.tabPage2.Controls.Add(this.delCnt2);
            this.tabPage2.Controls.Add(this.delLb2);
            this.tabPage2.Controls.Add(this.delRd2);
            this.tabPage2.Controls.Add(this.delRd1);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(198, 307);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "削除";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // delCnt1
            // 
            this.delCnt1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.delCnt1.Location = new System.Drawing.Point(81, 28);
            this.delCnt1.Name = "delCnt1";
            this.delCnt1.Size = new System.Drawing.Size(112, 19);
            this.delCnt1.TabIndex = 23;
            this.delCnt1.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.delCnt1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // delLb1
            // 
            this.delLb1.AutoSize = true;
            this.delLb1.ForeColor = System.Drawing.Color.Maroon;
            this.delLb1.Location = new System.Drawing.Point(33, 32);
            this.delLb1.Name = "delLb1";
            this.delLb1.Size = new System.Drawing.Size(41, 12);
            this.delLb1.TabIndex = 22;
            this.delLb1.Text = "文字列";
            this.delLb1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // delCnt4
            // 
            this.delCnt4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.delCnt4.Enabled = false;
            this.delCnt4.Location = new System.Drawing.Point(80, 126);
            this.delCnt4.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.delCnt4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.delCnt4.Name = "delCnt4";
            this.delCnt4.Size = new System.Drawing.Size(112, 19);
            this.delCnt4.TabIndex = 19;
            this.delCnt4.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.delCnt4.ValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // delCnt3
            // 
            this.delCnt3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.delCnt3.Enabled = false;
            this.delCnt3.Location = new System.Drawing.Point(80, 101);
            this.delCnt3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.delCnt3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.delCnt3.Name = "delCnt3";
            this.delCnt3.Size = new System.Drawing.Size(112, 19);
            this.delCnt3.TabIndex = 18;
            this.delCnt3.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.delCnt3.ValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // delLb4
            // 
            this.delLb4.AutoSize = true;
            this.delLb4.Enabled = false;
            this.delLb4.ForeColor = System.Drawing.Color.Maroon;
            this.delLb4.Location = new System.Drawing.Point(33, 130);
            this.delLb4.Name = "delLb4";
            this.delLb4.Size = new System.Drawing.Size(41, 12);
            this.delLb4.TabIndex = 17;
            this.delLb4.Text = "削除数";
            this.delLb4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // delLb3
            // 
            this.delLb3.AutoSize = true;
            this.delLb3.Enabled = false;
            this.delLb3.ForeColor = System.Drawing.Color.Maroon;
            this.delLb3.Location = new System.Drawing.Point(21, 105);
            this.delLb3.Name = "delLb3";
            this.delLb3.Size = new System.Drawing.Size(53, 12);
            this.delLb3.TabIndex = 16;
            this.delLb3.Text = "指定位置";
            this.delLb3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // delCnt2
            // 
            this.delCnt2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.delCnt2.Enabled = false;
            this.delCnt2.FormattingEnabled = true;
            this.delCnt2.Items.AddRange(new object[] {
            "先頭文字から",
            "末尾文字から",
            "指定位置から"});
            this.delCnt2.Location = new System.Drawing.Point(80, 75);
            this.delCnt2.Name = "delCnt2";
            this.delCnt2.Size = new System.Drawing.Size(112, 20);
            this.delCnt2.TabIndex = 15;
            this.delCnt2.Text = "先頭文字から";
            this.delCnt2.SelectedIndexChanged += new System.EventHandler(this.delCnt2_SelectedIndexChanged);
            this.delCnt2.SelectedValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // delLb2
            // 
            this.delLb2.AutoSize = true;
            this.delLb2.Enabled = false;
            this.delLb2.ForeColor = System.Drawing.Color.Maroon;
            this.delLb2.Location = new System.Drawing.Point(45, 79);
            this.delLb2.Name = "delLb2";
            this.delLb2.Size = new System.Drawing.Size(29, 12);
            this.delLb2.TabIndex = 14;
            this.delLb2.Text = "位置";
            this.delLb2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // delRd2
            // 
            this.delRd2.AutoSize = true;
            this.delRd2.Location = new System.Drawing.Point(6, 53);
            this.delRd2.Name = "delRd2";
            this.delRd2.Size = new System.Drawing.Size(122, 16);
            this.delRd2.TabIndex = 13;
            this.delRd2.Text = "位置を指定して削除";
            this.delRd2.UseVisualStyleBackColor = true;
            this.delRd2.CheckedChanged += new System.EventHandler(this.delRd1_CheckedChanged);
            // 
            // delRd1
            // 
            this.delRd1.AutoSize = true;
            this.delRd1.Checked = true;
            this.delRd1.Location = new System.Drawing.Point(6, 6);
            this.delRd1.Name = "delRd1";
            this.delRd1.Size = new System.Drawing.Size(92, 16);
            this.delRd1.TabIndex = 11;
            this.delRd1.TabStop = true;
            this.delRd1.Text = "文字列を削除";
            this.delRd1.UseVisualStyleBackColor = true;
            this.delRd1.CheckedChanged += new System.EventHandler(this.delRd1_CheckedChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.chgRd4);
            this.tabPage3.Controls.Add(this.chgRd6);
            this.tabPage3.Controls.Add(this.chgRd5);
            this.tabPage3.Controls.Add(this.chgRd3);
            this.tabPage3.Controls.Add(this.chgCnt2);
            this.tabPage3.Controls.Add(this.chgLb2);
            this.tabPage3.Controls.Add(this.chgCnt1);
            this.tabPage3.Controls.Add(this.chgLb1);
            this.tabPage3.Controls.Add(this.chgRd2);
            this.tabPage3.Controls.Add(this.chgRd1);
            this.tabPage3.Location = new System.Drawing.Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(198, 307);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "変換";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // chgRd4
            // 
            this.chgRd4.AutoSize = true;
            this.chgRd4.Location = new System.Drawing.Point(9, 117);
            this.chgRd4.Name = "chgRd4";
            this.chgRd4.Size = new System.Drawing.Size(138, 16);
            this.chgRd4.TabIndex = 29;
            this.chgRd4.Text = "単語の先頭を大文字化";
            this.chgRd4.UseVisualStyleBackColor = true;
            this.chgRd4.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // chgRd6
            // 
            this.chgRd6.AutoSize = true;
            this.chgRd6.Location = new System.Drawing.Point(8, 161);
            this.chgRd6.Name = "chgRd6";
            this.chgRd6.Size = new System.Drawing.Size(113, 16);
            this.chgRd6.TabIndex = 31;
            this.chgRd6.Text = "半角を全角に変換";
            this.chgRd6.UseVisualStyleBackColor = true;
            this.chgRd6.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // chgRd5
            // 
            this.chgRd5.AutoSize = true;
            this.chgRd5.Location = new System.Drawing.Point(8, 139);
            this.chgRd5.Name = "chgRd5";
            this.chgRd5.Size = new System.Drawing.Size(113, 16);
            this.chgRd5.TabIndex = 30;
            this.chgRd5.Text = "全角を半角に変換";
            this.chgRd5.UseVisualStyleBackColor = true;
            this.chgRd5.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // chgRd3
            // 
            this.chgRd3.AutoSize = true;
            this.chgRd3.Location = new System.Drawing.Point(8, 95);
            this.chgRd3.Name = "chgRd3";
            this.chgRd3.Size = new System.Drawing.Size(139, 16);
            this.chgRd3.TabIndex = 28;
            this.chgRd3.Text = "アルファベットを小文字化";
            this.chgRd3.UseVisualStyleBackColor = true;
            this.chgRd3.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // chgCnt2
            // 
            this.chgCnt2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chgCnt2.Location = new System.Drawing.Point(80, 50);
            this.chgCnt2.Name = "chgCnt2";
            this.chgCnt2.Size = new System.Drawing.Size(112, 19);
            this.chgCnt2.TabIndex = 26;
            this.chgCnt2.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.chgCnt2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // chgLb2
            // 
            this.chgLb2.AutoSize = true;
            this.chgLb2.ForeColor = System.Drawing.Color.Maroon;
            this.chgLb2.Location = new System.Drawing.Point(33, 54);
            this.chgLb2.Name = "chgLb2";
            this.chgLb2.Size = new System.Drawing.Size(41, 12);
            this.chgLb2.TabIndex = 28;
            this.chgLb2.Text = "変換後";
            this.chgLb2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chgCnt1
            // 
            this.chgCnt1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chgCnt1.Location = new System.Drawing.Point(80, 25);
            this.chgCnt1.Name = "chgCnt1";
            this.chgCnt1.Size = new System.Drawing.Size(112, 19);
            this.chgCnt1.TabIndex = 25;
            this.chgCnt1.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.chgCnt1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // chgLb1
            // 
            this.chgLb1.AutoSize = true;
            this.chgLb1.ForeColor = System.Drawing.Color.Maroon;
            this.chgLb1.Location = new System.Drawing.Point(33, 29);
            this.chgLb1.Name = "chgLb1";
            this.chgLb1.Size = new System.Drawing.Size(41, 12);
            this.chgLb1.TabIndex = 26;
            this.chgLb1.Text = "変換前";
            this.chgLb1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chgRd2
            // 
            this.chgRd2.AutoSize = true;
            this.chgRd2.Location = new System.Drawing.Point(8, 73);
            this.chgRd2.Name = "chgRd2";
            this.chgRd2.Size = new System.Drawing.Size(139, 16);
            this.chgRd2.TabIndex = 27;
            this.chgRd2.Text = "アルファベットを大文字化";
            this.chgRd2.UseVisualStyleBackColor = true;
            this.chgRd2.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // chgRd1
            // 
            this.chgRd1.AutoSize = true;
            this.chgRd1.Checked = true;
            this.chgRd1.Location = new System.Drawing.Point(6, 6);
            this.chgRd1.Name = "chgRd1";
            this.chgRd1.Size = new System.Drawing.Size(92, 16);
            this.chgRd1.TabIndex = 24;
            this.chgRd1.TabStop = true;
            this.chgRd1.Text = "文字列を変換";
            this.chgRd1.UseVisualStyleBackColor = true;
            this.chgRd1.CheckedChanged += new System.EventHandler(this.chgRd1_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.inpChk2);
            this.tabPage4.Controls.Add(this.inpCnt3);
            this.tabPage4.Controls.Add(this.inpLb3);
            this.tabPage4.Controls.Add(this.inpCnt2);
            this.tabPage4.Controls.Add(this.inpLb2);
            this.tabPage4.Controls.Add(this.inpChk);
            this.tabPage4.Controls.Add(this.inpCnt1);
            this.tabPage4.Controls.Add(this.inpLb1);
            this.tabPage4.Location = new System.Drawing.Point(4, 21);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(198, 307);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "連続入力";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // inpChk2
            // 
            this.inpChk2.AutoSize = true;
            this.inpChk2.Location = new System.Drawing.Point(10, 54);
            this.inpChk2.Name = "inpChk2";
            this.inpChk2.Size = new System.Drawing.Size(119, 16);
            this.inpChk2.TabIndex = 35;
            this.inpChk2.Text = "重複して追加しない";
            this.inpChk2.UseVisualStyleBackColor = true;
            // 
            // inpCnt3
            // 
            this.inpCnt3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.inpCnt3.Enabled = false;
            this.inpCnt3.FormattingEnabled = true;
            this.inpCnt3.Items.AddRange(new object[] {
            "前方",
            "後方"});
            this.inpCnt3.Location = new System.Drawing.Point(80, 101);
            this.inpCnt3.Name = "inpCnt3";
            this.inpCnt3.Size = new System.Drawing.Size(112, 20);
            this.inpCnt3.TabIndex = 34;
            this.inpCnt3.Text = "前方";
            this.inpCnt3.SelectedValueChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            // 
            // inpLb3
            // 
            this.inpLb3.AutoSize = true;
            this.inpLb3.Enabled = false;
            this.inpLb3.ForeColor = System.Drawing.Color.Maroon;
            this.inpLb3.Location = new System.Drawing.Point(21, 105);
            this.inpLb3.Name = "inpLb3";
            this.inpLb3.Size = new System.Drawing.Size(53, 12);
            this.inpLb3.TabIndex = 33;
            this.inpLb3.Text = "追加箇所";
            this.inpLb3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // inpCnt2
            // 
            this.inpCnt2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.inpCnt2.Enabled = false;
            this.inpCnt2.Location = new System.Drawing.Point(80, 76);
            this.inpCnt2.Name = "inpCnt2";
            this.inpCnt2.Size = new System.Drawing.Size(112, 19);
            this.inpCnt2.TabIndex = 32;
            this.inpCnt2.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.inpCnt2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            // 
            // inpLb2
            // 
            this.inpLb2.AutoSize = true;
            this.inpLb2.Enabled = false;
            this.inpLb2.ForeColor = System.Drawing.Color.Maroon;
            this.inpLb2.Location = new System.Drawing.Point(9, 80);
            this.inpLb2.Name = "inpLb2";
            this.inpLb2.Size = new System.Drawing.Size(65, 12);
            this.inpLb2.TabIndex = 31;
            this.inpLb2.Text = "追加文字列";
            this.inpLb2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // inpChk
            // 
            this.inpChk.AutoSize = true;
            this.inpChk.Location = new System.Drawing.Point(10, 31);
            this.inpChk.Name = "inpChk";
            this.inpChk.Size = new System.Drawing.Size(136, 16);
            this.inpChk.TabIndex = 30;
            this.inpChk.Text = "文字列を自動追加する";
            this.inpChk.UseVisualStyleBackColor = true;
            this.inpChk.CheckedChanged += new System.EventHandler(this.inpChk_CheckedChanged);
            // 
            // inpCnt1
            // 
            this.inpCnt1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.inpCnt1.Location = new System.Drawing.Point(80, 6);
            this.inpCnt1.Name = "inpCnt1";
            this.inpCnt1.Size = new System.Drawing.Size(112, 19);
            this.inpCnt1.TabIndex = 29;
            this.inpCnt1.TextChanged += new System.EventHandler(this.renameTabControl_SelectedIndexChanged);
            this.inpCnt1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inpCnt1_KeyDown);
            this.inpCnt1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.inpCnt1.Enter += new System.EventHandler(this.inpCnt1_Enter);
            // 
            // inpLb1
            // 
            this.inpLb1.AutoSize = true;
            this.inpLb1.ForeColor = System.Drawing.Color.Maroon;
            this.inpLb1.Location = new System.Drawing.Point(9, 10);
            this.inpLb1.Name = "inpLb1";
            this.inpLb1.Size = new System.Drawing.Size(65, 12);
            this.inpLb1.TabIndex = 28;
            this.inpLb1.Text = "入力文字列";
            this.inpLb1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.Location = new System.Drawing.Point(554, 338);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "&OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(473, 338);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // renameBtn
            // 
            this.renameBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.renameBtn.Image = ((System.Drawing.Image)(resources.GetObject("renameBtn.Image")));
            this.renameBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.renameBtn.Location = new System.Drawing.Point(4, 338);
            this.renameBtn.Name = "renameBtn";
            this.renameBtn.Size = new System.Drawing.Size(200, 23);
            this.renameBtn.TabIndex = 3;
            this.renameBtn.Text = "  リネーム実行(&R)";
            this.renameBtn.UseVisualStyleBackColor = true;
            this.renameBtn.Click += new System.EventHandler(this.renameBtn_Click);
            // 
            // renameList
            // 
            this.renameList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.renameList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameCol,
            this.newnameCol,
            this.dateCol,
            this.attrCol,
            this.changeCol,
            this.org_nameCol,
            this.org_dateCol,
            this.org_attrCol,
            this.folderCol});
            this.renameList.FullRowSelect = true;
            this.renameList.GridLines = true;
            this.renameList.HideSelection = false;
            this.renameList.Location = new System.Drawing.Point(0, 0);
            this.renameList.Name = "renameList";
            this.renameList.Size = new System.Drawing.Size(427, 244);
            this.renameList.TabIndex = 0;
            this.renameList.UseCompatibleStateImageBehavior = false;
            this.renameList.View = System.Windows.Forms.View.Details;
            this.renameList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.renameList_ColumnWidthChanged);
            this.renameList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.renameList_ColumnClick);
            this.renameList.SelectChanged += new UtilityLibrary.CostumListView.SelectChangedHandler(this.renameList_SelectChanged);
            this.renameList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.renameList_KeyDown);
            // 
            // nameCol
            // 
            this.nameCol.Text = "名前";
            this.nameCol.Width = 100;
            // 
            // newnameCol
            // 
            this.newnameCol.Text = "変更後";
            this.newnameCol.Width = 100;
            // 
            // dateCol
            // 
            this.dateCol.Text = "更新日時";
            this.dateCol.Width = 120;
            // 
            // attrCol
            // 
            this.attrCol.Text = "属性";
            this.attrCol.Width = 40;
            // 
            // changeCol
            // 
            this.changeCol.Text = "変更";
            this.changeCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.changeCol.Width = 40;
            // 
            // org_nameCol
            // 
            this.org_nameCol.Text = "name";
            this.org_nameCol.Width = 0;
            // 
            // org_dateCol
            // 
            this.org_dateCol.Text = "date";
            this.org_dateCol.Width = 0;
            // 
            // org_attrCol
            // 
            this.org_attrCol.Text = "attr";
            this.org_attrCol.Width = 0;
            // 
            // folderCol
            // 
            this.folderCol.Width = 0;
            // 
            // RenameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 366);
            this.Controls.Add(this.renameBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 300);
            this.Name = "RenameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "プロパティの編集";
            this.Shown += new System.EventHandler(this.RenameForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenameForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RenameForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.renameTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addCnt3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addCnt2)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delCnt4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delCnt3)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label addLb1;
        private System.Windows.Forms.Label addLb3;
        private System.Windows.Forms.Label addLb2;
        private System.Windows.Forms.Label addLb5;
        private System.Windows.Forms.Label addLb4;
        private System.Windows.Forms.Label delLb1;
        private System.Windows.Forms.Label delLb4;
        private System.Windows.Forms.Label delLb3;
        private System.Windows.Forms.Label delLb2;
        private System.Windows.Forms.Label chgLb2;
        private System.Windows.Forms.Label chgLb1;
        private System.Windows.Forms.Label inpLb3;
        private System.Windows.Forms.Label inpLb2;
        private System.Windows.Forms.Label inpLb1;
        public System.Windows.Forms.TabControl renameTabControl;
        public System.Windows.Forms.RadioButton addRd3;
        public System.Windows.Forms.RadioButton addRd2;
        public System.Windows.Forms.RadioButton addRd1;
        public System.Windows.Forms.ComboBox addCnt1;
        public System.Windows.Forms.ComboBox addCnt5;
        public System.Windows.Forms.TextBox addCnt4;
        public System.Windows.Forms.NumericUpDown addCnt3;
        public System.Windows.Forms.TextBox delCnt1;
        public System.Windows.Forms.NumericUpDown delCnt4;
        public System.Windows.Forms.NumericUpDown delCnt3;
        public System.Windows.Forms.ComboBox delCnt2;
        public System.Windows.Forms.RadioButton delRd2;
        public System.Windows.Forms.RadioButton delRd1;
        public System.Windows.Forms.RadioButton chgRd6;
        public System.Windows.Forms.RadioButton chgRd5;
        public System.Windows.Forms.RadioButton chgRd3;
        public System.Windows.Forms.TextBox chgCnt2;
        public System.Windows.Forms.TextBox chgCnt1;
        public System.Windows.Forms.RadioButton chgRd2;
        public System.Windows.Forms.RadioButton chgRd1;
        public System.Windows.Forms.ComboBox inpCnt3;
        public System.Windows.Forms.TextBox inpCnt2;
        public System.Windows.Forms.CheckBox inpChk;
        public System.Windows.Forms.TextBox inpCnt1;
        public System.Windows.Forms.ComboBox addCnt6;
        public System.Windows.Forms.RadioButton chgRd4;
        public System.Windows.Forms.CheckBox inpChk2;
        public System.Windows.Forms.NumericUpDown addCnt2;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button renameBtn;
        private System.Windows.Forms.ColumnHeader nameCol;
        private System.Windows.Forms.ColumnHeader newnameCol;
        private System.Windows.Forms.ColumnHeader dateCol;
        private System.Windows.Forms.ColumnHeader attrCol;
        private System.Windows.Forms.ColumnHeader changeCol;
        private System.Windows.Forms.ColumnHeader org_nameCol;
        private System.Windows.Forms.ColumnHeader org_dateCol;
        private System.Windows.Forms.ColumnHeader org_attrCol;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button dateBtn;
        private System.Windows.Forms.Button undoBtn;
        private System.Windows.Forms.CheckBox hiddenChk;
        private System.Windows.Forms.CheckBox readOnlyChk;
        private System.Windows.Forms.Label attrLb;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label dateLb;
        private System.Windows.Forms.Button extBtn;
        private System.Windows.Forms.TextBox extTextBox;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLb;
        private System.Windows.Forms.ColumnHeader folderCol;
    }
}
