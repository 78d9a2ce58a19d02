using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoundBrowser
{
	partial class PreferenceForm
	{
		private IContainer components = null;
		/// <summary>
		/// MainForm fills the public controls in mnPreference_Click and reads the external program
		/// boxes back in SetOpenApp and LoadPreference. Tab 1 is the external programs page.
		/// </summary>
		public TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TabPage tabPage3;
		private TabPage tabPage4;
		private TabPage tabPage5;
		private Label columnCountLabel;
		public NumericUpDown columnCountNum;
		private Label themeLabel;
		public ComboBox themeCombo;
		public CheckBox taskIconCheck;
		private Label taskBarLabel;
		public ComboBox taskBarCombo;
		public CheckBox showBalloonCheck;
		private Label fontLabel;
		private Button fontBtn;
		private Label fontNameLabel;
		private Label appNameLabel;
		private Label appPathLabel;
		private Label appLabel1;
		public TextBox appDisplayTextBox1;
		public TextBox appPathTextBox1;
		private Button appRefBtn1;
		private Label appLabel2;
		public TextBox appDisplayTextBox2;
		public TextBox appPathTextBox2;
		private Button appRefBtn2;
		private Label appLabel3;
		public TextBox appDisplayTextBox3;
		public TextBox appPathTextBox3;
		private Button appRefBtn3;
		private Label appLabel4;
		public TextBox appDisplayTextBox4;
		public TextBox appPathTextBox4;
		private Button appRefBtn4;
		private Label appLabel5;
		public TextBox appDisplayTextBox5;
		public TextBox appPathTextBox5;
		private Button appRefBtn5;
		private Label appLabel6;
		public TextBox appDisplayTextBox6;
		public TextBox appPathTextBox6;
		private Button appRefBtn6;
		private Label appLabel7;
		public TextBox appDisplayTextBox7;
		public TextBox appPathTextBox7;
		private Button appRefBtn7;
		private Label appLabel8;
		public TextBox appDisplayTextBox8;
		public TextBox appPathTextBox8;
		private Button appRefBtn8;
		private Label appLabel9;
		public TextBox appDisplayTextBox9;
		public TextBox appPathTextBox9;
		private Button appRefBtn9;
		private Label appLabel0;
		public TextBox appDisplayTextBox0;
		public TextBox appPathTextBox0;
		private Button appRefBtn0;
		public CheckBox flvUseItemColorChk;
		private Label flvNormalLabel;
		public PictureBox pbFlvNormal;
		private Label flvFolderLabel;
		public PictureBox pbFlvFolder;
		private Label flvHiddenLabel;
		public PictureBox pbFlvHidden;
		private Label flvExeLabel;
		public PictureBox pbFlvExe;
		private Label flvAudioLabel;
		public PictureBox pbFlvAudio;
		private Label flvSp1Label;
		public PictureBox pbFlvSp1;
		private Label flvSp2Label;
		public PictureBox pbFlvSp2;
		public TextBox flvSp1ExtTb;
		public TextBox flvSp2ExtTb;
		private Label flvBGLabel;
		public PictureBox pbFlvBG;
		public CheckBox flvUseStripeColorChk;
		public PictureBox pbFlvBGStripe;
		public CheckBox flvUseNetDriveColorChk;
		public PictureBox pbFlvBGNet;
		public CheckBox plvUseItemColorChk;
		private Label plvNormalLabel;
		public PictureBox pbPlvNormal;
		private Label plvPlayingLabel;
		public PictureBox pbPlvPlaying;
		private Label plvNoneLabel;
		public PictureBox pbPlvNone;
		private Label plvNameLabel;
		public PictureBox pbPlvName;
		private Label plvTagLabel;
		public PictureBox pbPlvTag;
		private Label plvBGLabel;
		public PictureBox pbPlvBG;
		public CheckBox plvUseStripeColorChk;
		public PictureBox pbPlvBGStripe;
		public CheckBox hotkeyCheck;
		private Label hotkeyViewLabel;
		private TextBox hotkeyViewTb;
		private Label hotkeyPlayLabel;
		private TextBox hotkeyPlayTb;
		private Label hotkeyStopLabel;
		private TextBox hotkeyStopTb;
		private Label hotkeyPauseLabel;
		private TextBox hotkeyPauseTb;
		private Label hotkeyNextLabel;
		private TextBox hotkeyNextTb;
		private Label hotkeyPrevLabel;
		private TextBox hotkeyPrevTb;
		private Label hotkeyVolUpLabel;
		private TextBox hotkeyVolUpTb;
		private Label hotkeyVolDownLabel;
		private TextBox hotkeyVolDownTb;
		private Label hotkeyInfoLabel;
		private Button okBtn;
		private Button cancelBtn;
		private ColorDialog colorDialog1;
		private OpenFileDialog openFileDialog1;
		private FontDialog fontDialog1;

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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.columnCountLabel = new System.Windows.Forms.Label();
			this.columnCountNum = new System.Windows.Forms.NumericUpDown();
			this.themeLabel = new System.Windows.Forms.Label();
			this.themeCombo = new System.Windows.Forms.ComboBox();
			this.taskIconCheck = new System.Windows.Forms.CheckBox();
			this.taskBarLabel = new System.Windows.Forms.Label();
			this.taskBarCombo = new System.Windows.Forms.ComboBox();
			this.showBalloonCheck = new System.Windows.Forms.CheckBox();
			this.fontLabel = new System.Windows.Forms.Label();
			this.fontBtn = new System.Windows.Forms.Button();
			this.fontNameLabel = new System.Windows.Forms.Label();
			this.appNameLabel = new System.Windows.Forms.Label();
			this.appPathLabel = new System.Windows.Forms.Label();
			this.appLabel1 = new System.Windows.Forms.Label();
			this.appDisplayTextBox1 = new System.Windows.Forms.TextBox();
			this.appPathTextBox1 = new System.Windows.Forms.TextBox();
			this.appRefBtn1 = new System.Windows.Forms.Button();
			this.appLabel2 = new System.Windows.Forms.Label();
			this.appDisplayTextBox2 = new System.Windows.Forms.TextBox();
			this.appPathTextBox2 = new System.Windows.Forms.TextBox();
			this.appRefBtn2 = new System.Windows.Forms.Button();
			this.appLabel3 = new System.Windows.Forms.Label();
			this.appDisplayTextBox3 = new System.Windows.Forms.TextBox();
			this.appPathTextBox3 = new System.Windows.Forms.TextBox();
			this.appRefBtn3 = new System.Windows.Forms.Button();
			this.appLabel4 = new System.Windows.Forms.Label();
			this.appDisplayTextBox4 = new System.Windows.Forms.TextBox();
			this.appPathTextBox4 = new System.Windows.Forms.TextBox();
			this.appRefBtn4 = new System.Windows.Forms.Button();
			this.appLabel5 = new System.Windows.Forms.Label();
			this.appDisplayTextBox5 = new System.Windows.Forms.TextBox();
			this.appPathTextBox5 = new System.Windows.Forms.TextBox();
			this.appRefBtn5 = new System.Windows.Forms.Button();
			this.appLabel6 = new System.Windows.Forms.Label();
			this.appDisplayTextBox6 = new System.Windows.Forms.TextBox();
			this.appPathTextBox6 = new System.Windows.Forms.TextBox();
			this.appRefBtn6 = new System.Windows.Forms.Button();
			this.appLabel7 = new System.Windows.Forms.Label();
			this.appDisplayTextBox7 = new System.Windows.Forms.TextBox();
			this.appPathTextBox7 = new System.Windows.Forms.TextBox();
			this.appRefBtn7 = new System.Windows.Forms.Button();
			this.appLabel8 = new System.Windows.Forms.Label();
			this.appDisplayTextBox8 = new System.Windows.Forms.TextBox();
			this.appPathTextBox8 = new System.Windows.Forms.TextBox();
			this.appRefBtn8 = new System.Windows.Forms.Button();
			this.appLabel9 = new System.Windows.Forms.Label();
			this.appDisplayTextBox9 = new System.Windows.Forms.TextBox();
			this.appPathTextBox9 = new System.Windows.Forms.TextBox();
			this.appRefBtn9 = new System.Windows.Forms.Button();
			this.appLabel0 = new System.Windows.Forms.Label();
			this.appDisplayTextBox0 = new System.Windows.Forms.TextBox();
			this.appPathTextBox0 = new System.Windows.Forms.TextBox();
			this.appRefBtn0 = new System.Windows.Forms.Button();
			this.flvUseItemColorChk = new System.Windows.Forms.CheckBox();
			this.flvNormalLabel = new System.Windows.Forms.Label();
			this.pbFlvNormal = new System.Windows.Forms.PictureBox();
			this.flvFolderLabel = new System.Windows.Forms.Label();
			this.pbFlvFolder = new System.Windows.Forms.PictureBox();
			this.flvHiddenLabel = new System.Windows.Forms.Label();
			this.pbFlvHidden = new System.Windows.Forms.PictureBox();
			this.flvExeLabel = new System.Windows.Forms.Label();
			this.pbFlvExe = new System.Windows.Forms.PictureBox();
			this.flvAudioLabel = new System.Windows.Forms.Label();
			this.pbFlvAudio = new System.Windows.Forms.PictureBox();
			this.flvSp1Label = new System.Windows.Forms.Label();
			this.pbFlvSp1 = new System.Windows.Forms.PictureBox();
			this.flvSp2Label = new System.Windows.Forms.Label();
			this.pbFlvSp2 = new System.Windows.Forms.PictureBox();
			this.flvSp1ExtTb = new System.Windows.Forms.TextBox();
			this.flvSp2ExtTb = new System.Windows.Forms.TextBox();
			this.flvBGLabel = new System.Windows.Forms.Label();
			this.pbFlvBG = new System.Windows.Forms.PictureBox();
			this.flvUseStripeColorChk = new System.Windows.Forms.CheckBox();
			this.pbFlvBGStripe = new System.Windows.Forms.PictureBox();
			this.flvUseNetDriveColorChk = new System.Windows.Forms.CheckBox();
			this.pbFlvBGNet = new System.Windows.Forms.PictureBox();
			this.plvUseItemColorChk = new System.Windows.Forms.CheckBox();
			this.plvNormalLabel = new System.Windows.Forms.Label();
			this.pbPlvNormal = new System.Windows.Forms.PictureBox();
			this.plvPlayingLabel = new System.Windows.Forms.Label();
			this.pbPlvPlaying = new System.Windows.Forms.PictureBox();
			this.plvNoneLabel = new System.Windows.Forms.Label();
			this.pbPlvNone = new System.Windows.Forms.PictureBox();
			this.plvNameLabel = new System.Windows.Forms.Label();
			this.pbPlvName = new System.Windows.Forms.PictureBox();
			this.plvTagLabel = new System.Windows.Forms.Label();
			this.pbPlvTag = new System.Windows.Forms.PictureBox();
			this.plvBGLabel = new System.Windows.Forms.Label();
			this.pbPlvBG = new System.Windows.Forms.PictureBox();
			this.plvUseStripeColorChk = new System.Windows.Forms.CheckBox();
			this.pbPlvBGStripe = new System.Windows.Forms.PictureBox();
			this.hotkeyCheck = new System.Windows.Forms.CheckBox();
			this.hotkeyViewLabel = new System.Windows.Forms.Label();
			this.hotkeyViewTb = new System.Windows.Forms.TextBox();
			this.hotkeyPlayLabel = new System.Windows.Forms.Label();
			this.hotkeyPlayTb = new System.Windows.Forms.TextBox();
			this.hotkeyStopLabel = new System.Windows.Forms.Label();
			this.hotkeyStopTb = new System.Windows.Forms.TextBox();
			this.hotkeyPauseLabel = new System.Windows.Forms.Label();
			this.hotkeyPauseTb = new System.Windows.Forms.TextBox();
			this.hotkeyNextLabel = new System.Windows.Forms.Label();
			this.hotkeyNextTb = new System.Windows.Forms.TextBox();
			this.hotkeyPrevLabel = new System.Windows.Forms.Label();
			this.hotkeyPrevTb = new System.Windows.Forms.TextBox();
			this.hotkeyVolUpLabel = new System.Windows.Forms.Label();
			this.hotkeyVolUpTb = new System.Windows.Forms.TextBox();
			this.hotkeyVolDownLabel = new System.Windows.Forms.Label();
			this.hotkeyVolDownTb = new System.Windows.Forms.TextBox();
			this.hotkeyInfoLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnCountNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvNormal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvHidden)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvExe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvAudio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvSp1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvSp2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBGStripe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBGNet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvNormal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvPlaying)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvNone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvTag)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvBG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvBGStripe)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(456, 330);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.fontNameLabel);
			this.tabPage1.Controls.Add(this.fontBtn);
			this.tabPage1.Controls.Add(this.fontLabel);
			this.tabPage1.Controls.Add(this.showBalloonCheck);
			this.tabPage1.Controls.Add(this.taskBarCombo);
			this.tabPage1.Controls.Add(this.taskBarLabel);
			this.tabPage1.Controls.Add(this.taskIconCheck);
			this.tabPage1.Controls.Add(this.themeCombo);
			this.tabPage1.Controls.Add(this.themeLabel);
			this.tabPage1.Controls.Add(this.columnCountNum);
			this.tabPage1.Controls.Add(this.columnCountLabel);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(448, 304);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "全般";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.appRefBtn0);
			this.tabPage2.Controls.Add(this.appPathTextBox0);
			this.tabPage2.Controls.Add(this.appDisplayTextBox0);
			this.tabPage2.Controls.Add(this.appLabel0);
			this.tabPage2.Controls.Add(this.appRefBtn9);
			this.tabPage2.Controls.Add(this.appPathTextBox9);
			this.tabPage2.Controls.Add(this.appDisplayTextBox9);
			this.tabPage2.Controls.Add(this.appLabel9);
			this.tabPage2.Controls.Add(this.appRefBtn8);
			this.tabPage2.Controls.Add(this.appPathTextBox8);
			this.tabPage2.Controls.Add(this.appDisplayTextBox8);
			this.tabPage2.Controls.Add(this.appLabel8);
			this.tabPage2.Controls.Add(this.appRefBtn7);
			this.tabPage2.Controls.Add(this.appPathTextBox7);
			this.tabPage2.Controls.Add(this.appDisplayTextBox7);
			this.tabPage2.Controls.Add(this.appLabel7);
			this.tabPage2.Controls.Add(this.appRefBtn6);
			this.tabPage2.Controls.Add(this.appPathTextBox6);
			this.tabPage2.Controls.Add(this.appDisplayTextBox6);
			this.tabPage2.Controls.Add(this.appLabel6);
			this.tabPage2.Controls.Add(this.appRefBtn5);
			this.tabPage2.Controls.Add(this.appPathTextBox5);
			this.tabPage2.Controls.Add(this.appDisplayTextBox5);
			this.tabPage2.Controls.Add(this.appLabel5);
			this.tabPage2.Controls.Add(this.appRefBtn4);
			this.tabPage2.Controls.Add(this.appPathTextBox4);
			this.tabPage2.Controls.Add(this.appDisplayTextBox4);
			this.tabPage2.Controls.Add(this.appLabel4);
			this.tabPage2.Controls.Add(this.appRefBtn3);
			this.tabPage2.Controls.Add(this.appPathTextBox3);
			this.tabPage2.Controls.Add(this.appDisplayTextBox3);
			this.tabPage2.Controls.Add(this.appLabel3);
			this.tabPage2.Controls.Add(this.appRefBtn2);
			this.tabPage2.Controls.Add(this.appPathTextBox2);
			this.tabPage2.Controls.Add(this.appDisplayTextBox2);
			this.tabPage2.Controls.Add(this.appLabel2);
			this.tabPage2.Controls.Add(this.appRefBtn1);
			this.tabPage2.Controls.Add(this.appPathTextBox1);
			this.tabPage2.Controls.Add(this.appDisplayTextBox1);
			this.tabPage2.Controls.Add(this.appLabel1);
			this.tabPage2.Controls.Add(this.appPathLabel);
			this.tabPage2.Controls.Add(this.appNameLabel);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(448, 304);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "外部プログラム";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.pbFlvBGNet);
			this.tabPage3.Controls.Add(this.flvUseNetDriveColorChk);
			this.tabPage3.Controls.Add(this.pbFlvBGStripe);
			this.tabPage3.Controls.Add(this.flvUseStripeColorChk);
			this.tabPage3.Controls.Add(this.pbFlvBG);
			this.tabPage3.Controls.Add(this.flvBGLabel);
			this.tabPage3.Controls.Add(this.flvSp2ExtTb);
			this.tabPage3.Controls.Add(this.flvSp1ExtTb);
			this.tabPage3.Controls.Add(this.pbFlvSp2);
			this.tabPage3.Controls.Add(this.flvSp2Label);
			this.tabPage3.Controls.Add(this.pbFlvSp1);
			this.tabPage3.Controls.Add(this.flvSp1Label);
			this.tabPage3.Controls.Add(this.pbFlvAudio);
			this.tabPage3.Controls.Add(this.flvAudioLabel);
			this.tabPage3.Controls.Add(this.pbFlvExe);
			this.tabPage3.Controls.Add(this.flvExeLabel);
			this.tabPage3.Controls.Add(this.pbFlvHidden);
			this.tabPage3.Controls.Add(this.flvHiddenLabel);
			this.tabPage3.Controls.Add(this.pbFlvFolder);
			this.tabPage3.Controls.Add(this.flvFolderLabel);
			this.tabPage3.Controls.Add(this.pbFlvNormal);
			this.tabPage3.Controls.Add(this.flvNormalLabel);
			this.tabPage3.Controls.Add(this.flvUseItemColorChk);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(448, 304);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "ファイルリスト";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.pbPlvBGStripe);
			this.tabPage4.Controls.Add(this.plvUseStripeColorChk);
			this.tabPage4.Controls.Add(this.pbPlvBG);
			this.tabPage4.Controls.Add(this.plvBGLabel);
			this.tabPage4.Controls.Add(this.pbPlvTag);
			this.tabPage4.Controls.Add(this.plvTagLabel);
			this.tabPage4.Controls.Add(this.pbPlvName);
			this.tabPage4.Controls.Add(this.plvNameLabel);
			this.tabPage4.Controls.Add(this.pbPlvNone);
			this.tabPage4.Controls.Add(this.plvNoneLabel);
			this.tabPage4.Controls.Add(this.pbPlvPlaying);
			this.tabPage4.Controls.Add(this.plvPlayingLabel);
			this.tabPage4.Controls.Add(this.pbPlvNormal);
			this.tabPage4.Controls.Add(this.plvNormalLabel);
			this.tabPage4.Controls.Add(this.plvUseItemColorChk);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(448, 304);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "プレイリスト";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.hotkeyInfoLabel);
			this.tabPage5.Controls.Add(this.hotkeyVolDownTb);
			this.tabPage5.Controls.Add(this.hotkeyVolDownLabel);
			this.tabPage5.Controls.Add(this.hotkeyVolUpTb);
			this.tabPage5.Controls.Add(this.hotkeyVolUpLabel);
			this.tabPage5.Controls.Add(this.hotkeyPrevTb);
			this.tabPage5.Controls.Add(this.hotkeyPrevLabel);
			this.tabPage5.Controls.Add(this.hotkeyNextTb);
			this.tabPage5.Controls.Add(this.hotkeyNextLabel);
			this.tabPage5.Controls.Add(this.hotkeyPauseTb);
			this.tabPage5.Controls.Add(this.hotkeyPauseLabel);
			this.tabPage5.Controls.Add(this.hotkeyStopTb);
			this.tabPage5.Controls.Add(this.hotkeyStopLabel);
			this.tabPage5.Controls.Add(this.hotkeyPlayTb);
			this.tabPage5.Controls.Add(this.hotkeyPlayLabel);
			this.tabPage5.Controls.Add(this.hotkeyViewTb);
			this.tabPage5.Controls.Add(this.hotkeyViewLabel);
			this.tabPage5.Controls.Add(this.hotkeyCheck);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(448, 304);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "ホットキー";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// columnCountLabel
			// 
			this.columnCountLabel.AutoSize = true;
			this.columnCountLabel.Location = new System.Drawing.Point(12, 17);
			this.columnCountLabel.Name = "columnCountLabel";
			this.columnCountLabel.Size = new System.Drawing.Size(180, 12);
			this.columnCountLabel.TabIndex = 0;
			this.columnCountLabel.Text = "MultiColumn の列数";
			// 
			// columnCountNum
			// 
			this.columnCountNum.Location = new System.Drawing.Point(160, 15);
			this.columnCountNum.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
			this.columnCountNum.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
			this.columnCountNum.Name = "columnCountNum";
			this.columnCountNum.Size = new System.Drawing.Size(60, 19);
			this.columnCountNum.TabIndex = 1;
			this.columnCountNum.Value = new decimal(new int[] { 3, 0, 0, 0 });
			// 
			// themeLabel
			// 
			this.themeLabel.AutoSize = true;
			this.themeLabel.Location = new System.Drawing.Point(12, 48);
			this.themeLabel.Name = "themeLabel";
			this.themeLabel.Size = new System.Drawing.Size(24, 12);
			this.themeLabel.TabIndex = 2;
			this.themeLabel.Text = "配色";
			// 
			// themeCombo
			// 
			this.themeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.themeCombo.FormattingEnabled = true;
			this.themeCombo.Location = new System.Drawing.Point(160, 45);
			this.themeCombo.Name = "themeCombo";
			this.themeCombo.Size = new System.Drawing.Size(160, 20);
			this.themeCombo.TabIndex = 3;
			this.themeCombo.Items.AddRange(new object[] {
			"スタンダード",
			"シンプル",
			"シルバー",
			"クラシック"});
			// 
			// taskIconCheck
			// 
			this.taskIconCheck.AutoSize = true;
			this.taskIconCheck.Location = new System.Drawing.Point(14, 82);
			this.taskIconCheck.Name = "taskIconCheck";
			this.taskIconCheck.Size = new System.Drawing.Size(208, 16);
			this.taskIconCheck.TabIndex = 4;
			this.taskIconCheck.Text = "タスクトレイにアイコンを表示する";
			this.taskIconCheck.UseVisualStyleBackColor = true;
			// 
			// taskBarLabel
			// 
			this.taskBarLabel.AutoSize = true;
			this.taskBarLabel.Location = new System.Drawing.Point(12, 111);
			this.taskBarLabel.Name = "taskBarLabel";
			this.taskBarLabel.Size = new System.Drawing.Size(108, 12);
			this.taskBarLabel.TabIndex = 5;
			this.taskBarLabel.Text = "タスクバーへの表示";
			// 
			// taskBarCombo
			// 
			this.taskBarCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.taskBarCombo.FormattingEnabled = true;
			this.taskBarCombo.Location = new System.Drawing.Point(160, 108);
			this.taskBarCombo.Name = "taskBarCombo";
			this.taskBarCombo.Size = new System.Drawing.Size(200, 20);
			this.taskBarCombo.TabIndex = 6;
			this.taskBarCombo.Items.AddRange(new object[] {
			"常に表示する",
			"最小化時はトレイに格納する",
			"常にトレイに格納する"});
			// 
			// showBalloonCheck
			// 
			this.showBalloonCheck.AutoSize = true;
			this.showBalloonCheck.Location = new System.Drawing.Point(14, 142);
			this.showBalloonCheck.Name = "showBalloonCheck";
			this.showBalloonCheck.Size = new System.Drawing.Size(208, 16);
			this.showBalloonCheck.TabIndex = 7;
			this.showBalloonCheck.Text = "再生時にバルーンで曲名を表示する";
			this.showBalloonCheck.UseVisualStyleBackColor = true;
			// 
			// fontLabel
			// 
			this.fontLabel.AutoSize = true;
			this.fontLabel.Location = new System.Drawing.Point(12, 177);
			this.fontLabel.Name = "fontLabel";
			this.fontLabel.Size = new System.Drawing.Size(48, 12);
			this.fontLabel.TabIndex = 8;
			this.fontLabel.Text = "フォント";
			// 
			// fontBtn
			// 
			this.fontBtn.Location = new System.Drawing.Point(160, 172);
			this.fontBtn.Name = "fontBtn";
			this.fontBtn.Size = new System.Drawing.Size(75, 23);
			this.fontBtn.TabIndex = 9;
			this.fontBtn.Text = "変更...";
			this.fontBtn.UseVisualStyleBackColor = true;
			this.fontBtn.Click += new System.EventHandler(this.fontBtn_Click);
			// 
			// fontNameLabel
			// 
			this.fontNameLabel.AutoSize = true;
			this.fontNameLabel.Location = new System.Drawing.Point(245, 177);
			this.fontNameLabel.Name = "fontNameLabel";
			this.fontNameLabel.Size = new System.Drawing.Size(0, 12);
			this.fontNameLabel.TabIndex = 10;
			// 
			// appNameLabel
			// 
			this.appNameLabel.AutoSize = true;
			this.appNameLabel.Location = new System.Drawing.Point(28, 10);
			this.appNameLabel.Name = "appNameLabel";
			this.appNameLabel.Size = new System.Drawing.Size(36, 12);
			this.appNameLabel.TabIndex = 8;
			this.appNameLabel.Text = "表示名";
			// 
			// appPathLabel
			// 
			this.appPathLabel.AutoSize = true;
			this.appPathLabel.Location = new System.Drawing.Point(134, 10);
			this.appPathLabel.Name = "appPathLabel";
			this.appPathLabel.Size = new System.Drawing.Size(96, 12);
			this.appPathLabel.TabIndex = 9;
			this.appPathLabel.Text = "プログラムのパス";
			// 
			// appLabel1
			// 
			this.appLabel1.AutoSize = true;
			this.appLabel1.Location = new System.Drawing.Point(10, 33);
			this.appLabel1.Name = "appLabel1";
			this.appLabel1.Size = new System.Drawing.Size(12, 12);
			this.appLabel1.TabIndex = 10;
			this.appLabel1.Text = "1";
			// 
			// appDisplayTextBox1
			// 
			this.appDisplayTextBox1.Location = new System.Drawing.Point(28, 30);
			this.appDisplayTextBox1.Name = "appDisplayTextBox1";
			this.appDisplayTextBox1.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox1.TabIndex = 11;
			// 
			// appPathTextBox1
			// 
			this.appPathTextBox1.Location = new System.Drawing.Point(134, 30);
			this.appPathTextBox1.Name = "appPathTextBox1";
			this.appPathTextBox1.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox1.TabIndex = 12;
			// 
			// appRefBtn1
			// 
			this.appRefBtn1.Location = new System.Drawing.Point(390, 29);
			this.appRefBtn1.Name = "appRefBtn1";
			this.appRefBtn1.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn1.TabIndex = 13;
			this.appRefBtn1.Text = "...";
			this.appRefBtn1.UseVisualStyleBackColor = true;
			this.appRefBtn1.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel2
			// 
			this.appLabel2.AutoSize = true;
			this.appLabel2.Location = new System.Drawing.Point(10, 59);
			this.appLabel2.Name = "appLabel2";
			this.appLabel2.Size = new System.Drawing.Size(12, 12);
			this.appLabel2.TabIndex = 14;
			this.appLabel2.Text = "2";
			// 
			// appDisplayTextBox2
			// 
			this.appDisplayTextBox2.Location = new System.Drawing.Point(28, 56);
			this.appDisplayTextBox2.Name = "appDisplayTextBox2";
			this.appDisplayTextBox2.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox2.TabIndex = 15;
			// 
			// appPathTextBox2
			// 
			this.appPathTextBox2.Location = new System.Drawing.Point(134, 56);
			this.appPathTextBox2.Name = "appPathTextBox2";
			this.appPathTextBox2.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox2.TabIndex = 16;
			// 
			// appRefBtn2
			// 
			this.appRefBtn2.Location = new System.Drawing.Point(390, 55);
			this.appRefBtn2.Name = "appRefBtn2";
			this.appRefBtn2.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn2.TabIndex = 17;
			this.appRefBtn2.Text = "...";
			this.appRefBtn2.UseVisualStyleBackColor = true;
			this.appRefBtn2.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel3
			// 
			this.appLabel3.AutoSize = true;
			this.appLabel3.Location = new System.Drawing.Point(10, 85);
			this.appLabel3.Name = "appLabel3";
			this.appLabel3.Size = new System.Drawing.Size(12, 12);
			this.appLabel3.TabIndex = 18;
			this.appLabel3.Text = "3";
			// 
			// appDisplayTextBox3
			// 
			this.appDisplayTextBox3.Location = new System.Drawing.Point(28, 82);
			this.appDisplayTextBox3.Name = "appDisplayTextBox3";
			this.appDisplayTextBox3.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox3.TabIndex = 19;
			// 
			// appPathTextBox3
			// 
			this.appPathTextBox3.Location = new System.Drawing.Point(134, 82);
			this.appPathTextBox3.Name = "appPathTextBox3";
			this.appPathTextBox3.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox3.TabIndex = 20;
			// 
			// appRefBtn3
			// 
			this.appRefBtn3.Location = new System.Drawing.Point(390, 81);
			this.appRefBtn3.Name = "appRefBtn3";
			this.appRefBtn3.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn3.TabIndex = 21;
			this.appRefBtn3.Text = "...";
			this.appRefBtn3.UseVisualStyleBackColor = true;
			this.appRefBtn3.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel4
			// 
			this.appLabel4.AutoSize = true;
			this.appLabel4.Location = new System.Drawing.Point(10, 111);
			this.appLabel4.Name = "appLabel4";
			this.appLabel4.Size = new System.Drawing.Size(12, 12);
			this.appLabel4.TabIndex = 22;
			this.appLabel4.Text = "4";
			// 
			// appDisplayTextBox4
			// 
			this.appDisplayTextBox4.Location = new System.Drawing.Point(28, 108);
			this.appDisplayTextBox4.Name = "appDisplayTextBox4";
			this.appDisplayTextBox4.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox4.TabIndex = 23;
			// 
			// appPathTextBox4
			// 
			this.appPathTextBox4.Location = new System.Drawing.Point(134, 108);
			this.appPathTextBox4.Name = "appPathTextBox4";
			this.appPathTextBox4.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox4.TabIndex = 24;
			// 
			// appRefBtn4
			// 
			this.appRefBtn4.Location = new System.Drawing.Point(390, 107);
			this.appRefBtn4.Name = "appRefBtn4";
			this.appRefBtn4.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn4.TabIndex = 25;
			this.appRefBtn4.Text = "...";
			this.appRefBtn4.UseVisualStyleBackColor = true;
			this.appRefBtn4.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel5
			// 
			this.appLabel5.AutoSize = true;
			this.appLabel5.Location = new System.Drawing.Point(10, 137);
			this.appLabel5.Name = "appLabel5";
			this.appLabel5.Size = new System.Drawing.Size(12, 12);
			this.appLabel5.TabIndex = 26;
			this.appLabel5.Text = "5";
			// 
			// appDisplayTextBox5
			// 
			this.appDisplayTextBox5.Location = new System.Drawing.Point(28, 134);
			this.appDisplayTextBox5.Name = "appDisplayTextBox5";
			this.appDisplayTextBox5.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox5.TabIndex = 27;
			// 
			// appPathTextBox5
			// 
			this.appPathTextBox5.Location = new System.Drawing.Point(134, 134);
			this.appPathTextBox5.Name = "appPathTextBox5";
			this.appPathTextBox5.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox5.TabIndex = 28;
			// 
			// appRefBtn5
			// 
			this.appRefBtn5.Location = new System.Drawing.Point(390, 133);
			this.appRefBtn5.Name = "appRefBtn5";
			this.appRefBtn5.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn5.TabIndex = 29;
			this.appRefBtn5.Text = "...";
			this.appRefBtn5.UseVisualStyleBackColor = true;
			this.appRefBtn5.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel6
			// 
			this.appLabel6.AutoSize = true;
			this.appLabel6.Location = new System.Drawing.Point(10, 163);
			this.appLabel6.Name = "appLabel6";
			this.appLabel6.Size = new System.Drawing.Size(12, 12);
			this.appLabel6.TabIndex = 30;
			this.appLabel6.Text = "6";
			// 
			// appDisplayTextBox6
			// 
			this.appDisplayTextBox6.Location = new System.Drawing.Point(28, 160);
			this.appDisplayTextBox6.Name = "appDisplayTextBox6";
			this.appDisplayTextBox6.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox6.TabIndex = 31;
			// 
			// appPathTextBox6
			// 
			this.appPathTextBox6.Location = new System.Drawing.Point(134, 160);
			this.appPathTextBox6.Name = "appPathTextBox6";
			this.appPathTextBox6.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox6.TabIndex = 32;
			// 
			// appRefBtn6
			// 
			this.appRefBtn6.Location = new System.Drawing.Point(390, 159);
			this.appRefBtn6.Name = "appRefBtn6";
			this.appRefBtn6.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn6.TabIndex = 33;
			this.appRefBtn6.Text = "...";
			this.appRefBtn6.UseVisualStyleBackColor = true;
			this.appRefBtn6.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel7
			// 
			this.appLabel7.AutoSize = true;
			this.appLabel7.Location = new System.Drawing.Point(10, 189);
			this.appLabel7.Name = "appLabel7";
			this.appLabel7.Size = new System.Drawing.Size(12, 12);
			this.appLabel7.TabIndex = 34;
			this.appLabel7.Text = "7";
			// 
			// appDisplayTextBox7
			// 
			this.appDisplayTextBox7.Location = new System.Drawing.Point(28, 186);
			this.appDisplayTextBox7.Name = "appDisplayTextBox7";
			this.appDisplayTextBox7.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox7.TabIndex = 35;
			// 
			// appPathTextBox7
			// 
			this.appPathTextBox7.Location = new System.Drawing.Point(134, 186);
			this.appPathTextBox7.Name = "appPathTextBox7";
			this.appPathTextBox7.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox7.TabIndex = 36;
			// 
			// appRefBtn7
			// 
			this.appRefBtn7.Location = new System.Drawing.Point(390, 185);
			this.appRefBtn7.Name = "appRefBtn7";
			this.appRefBtn7.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn7.TabIndex = 37;
			this.appRefBtn7.Text = "...";
			this.appRefBtn7.UseVisualStyleBackColor = true;
			this.appRefBtn7.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel8
			// 
			this.appLabel8.AutoSize = true;
			this.appLabel8.Location = new System.Drawing.Point(10, 215);
			this.appLabel8.Name = "appLabel8";
			this.appLabel8.Size = new System.Drawing.Size(12, 12);
			this.appLabel8.TabIndex = 38;
			this.appLabel8.Text = "8";
			// 
			// appDisplayTextBox8
			// 
			this.appDisplayTextBox8.Location = new System.Drawing.Point(28, 212);
			this.appDisplayTextBox8.Name = "appDisplayTextBox8";
			this.appDisplayTextBox8.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox8.TabIndex = 39;
			// 
			// appPathTextBox8
			// 
			this.appPathTextBox8.Location = new System.Drawing.Point(134, 212);
			this.appPathTextBox8.Name = "appPathTextBox8";
			this.appPathTextBox8.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox8.TabIndex = 40;
			// 
			// appRefBtn8
			// 
			this.appRefBtn8.Location = new System.Drawing.Point(390, 211);
			this.appRefBtn8.Name = "appRefBtn8";
			this.appRefBtn8.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn8.TabIndex = 41;
			this.appRefBtn8.Text = "...";
			this.appRefBtn8.UseVisualStyleBackColor = true;
			this.appRefBtn8.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel9
			// 
			this.appLabel9.AutoSize = true;
			this.appLabel9.Location = new System.Drawing.Point(10, 241);
			this.appLabel9.Name = "appLabel9";
			this.appLabel9.Size = new System.Drawing.Size(12, 12);
			this.appLabel9.TabIndex = 42;
			this.appLabel9.Text = "9";
			// 
			// appDisplayTextBox9
			// 
			this.appDisplayTextBox9.Location = new System.Drawing.Point(28, 238);
			this.appDisplayTextBox9.Name = "appDisplayTextBox9";
			this.appDisplayTextBox9.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox9.TabIndex = 43;
			// 
			// appPathTextBox9
			// 
			this.appPathTextBox9.Location = new System.Drawing.Point(134, 238);
			this.appPathTextBox9.Name = "appPathTextBox9";
			this.appPathTextBox9.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox9.TabIndex = 44;
			// 
			// appRefBtn9
			// 
			this.appRefBtn9.Location = new System.Drawing.Point(390, 237);
			this.appRefBtn9.Name = "appRefBtn9";
			this.appRefBtn9.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn9.TabIndex = 45;
			this.appRefBtn9.Text = "...";
			this.appRefBtn9.UseVisualStyleBackColor = true;
			this.appRefBtn9.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// appLabel0
			// 
			this.appLabel0.AutoSize = true;
			this.appLabel0.Location = new System.Drawing.Point(10, 267);
			this.appLabel0.Name = "appLabel0";
			this.appLabel0.Size = new System.Drawing.Size(12, 12);
			this.appLabel0.TabIndex = 46;
			this.appLabel0.Text = "0";
			// 
			// appDisplayTextBox0
			// 
			this.appDisplayTextBox0.Location = new System.Drawing.Point(28, 264);
			this.appDisplayTextBox0.Name = "appDisplayTextBox0";
			this.appDisplayTextBox0.Size = new System.Drawing.Size(100, 19);
			this.appDisplayTextBox0.TabIndex = 47;
			// 
			// appPathTextBox0
			// 
			this.appPathTextBox0.Location = new System.Drawing.Point(134, 264);
			this.appPathTextBox0.Name = "appPathTextBox0";
			this.appPathTextBox0.Size = new System.Drawing.Size(250, 19);
			this.appPathTextBox0.TabIndex = 48;
			// 
			// appRefBtn0
			// 
			this.appRefBtn0.Location = new System.Drawing.Point(390, 263);
			this.appRefBtn0.Name = "appRefBtn0";
			this.appRefBtn0.Size = new System.Drawing.Size(40, 21);
			this.appRefBtn0.TabIndex = 49;
			this.appRefBtn0.Text = "...";
			this.appRefBtn0.UseVisualStyleBackColor = true;
			this.appRefBtn0.Click += new System.EventHandler(this.appRefBtn_Click);
			// 
			// flvUseItemColorChk
			// 
			this.flvUseItemColorChk.AutoSize = true;
			this.flvUseItemColorChk.Location = new System.Drawing.Point(14, 12);
			this.flvUseItemColorChk.Name = "flvUseItemColorChk";
			this.flvUseItemColorChk.Size = new System.Drawing.Size(208, 16);
			this.flvUseItemColorChk.TabIndex = 50;
			this.flvUseItemColorChk.Text = "ファイルの種類で文字の色を変える";
			this.flvUseItemColorChk.UseVisualStyleBackColor = true;
			// 
			// flvNormalLabel
			// 
			this.flvNormalLabel.AutoSize = true;
			this.flvNormalLabel.Location = new System.Drawing.Point(30, 40);
			this.flvNormalLabel.Name = "flvNormalLabel";
			this.flvNormalLabel.Size = new System.Drawing.Size(84, 12);
			this.flvNormalLabel.TabIndex = 51;
			this.flvNormalLabel.Text = "通常のファイル";
			// 
			// pbFlvNormal
			// 
			this.pbFlvNormal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvNormal.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvNormal.Location = new System.Drawing.Point(160, 38);
			this.pbFlvNormal.Name = "pbFlvNormal";
			this.pbFlvNormal.Size = new System.Drawing.Size(40, 16);
			this.pbFlvNormal.TabIndex = 52;
			this.pbFlvNormal.TabStop = false;
			this.pbFlvNormal.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvFolderLabel
			// 
			this.flvFolderLabel.AutoSize = true;
			this.flvFolderLabel.Location = new System.Drawing.Point(30, 64);
			this.flvFolderLabel.Name = "flvFolderLabel";
			this.flvFolderLabel.Size = new System.Drawing.Size(48, 12);
			this.flvFolderLabel.TabIndex = 53;
			this.flvFolderLabel.Text = "フォルダ";
			// 
			// pbFlvFolder
			// 
			this.pbFlvFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvFolder.Location = new System.Drawing.Point(160, 62);
			this.pbFlvFolder.Name = "pbFlvFolder";
			this.pbFlvFolder.Size = new System.Drawing.Size(40, 16);
			this.pbFlvFolder.TabIndex = 54;
			this.pbFlvFolder.TabStop = false;
			this.pbFlvFolder.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvHiddenLabel
			// 
			this.flvHiddenLabel.AutoSize = true;
			this.flvHiddenLabel.Location = new System.Drawing.Point(30, 88);
			this.flvHiddenLabel.Name = "flvHiddenLabel";
			this.flvHiddenLabel.Size = new System.Drawing.Size(72, 12);
			this.flvHiddenLabel.TabIndex = 55;
			this.flvHiddenLabel.Text = "隠しファイル";
			// 
			// pbFlvHidden
			// 
			this.pbFlvHidden.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvHidden.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvHidden.Location = new System.Drawing.Point(160, 86);
			this.pbFlvHidden.Name = "pbFlvHidden";
			this.pbFlvHidden.Size = new System.Drawing.Size(40, 16);
			this.pbFlvHidden.TabIndex = 56;
			this.pbFlvHidden.TabStop = false;
			this.pbFlvHidden.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvExeLabel
			// 
			this.flvExeLabel.AutoSize = true;
			this.flvExeLabel.Location = new System.Drawing.Point(30, 112);
			this.flvExeLabel.Name = "flvExeLabel";
			this.flvExeLabel.Size = new System.Drawing.Size(72, 12);
			this.flvExeLabel.TabIndex = 57;
			this.flvExeLabel.Text = "実行ファイル";
			// 
			// pbFlvExe
			// 
			this.pbFlvExe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvExe.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvExe.Location = new System.Drawing.Point(160, 110);
			this.pbFlvExe.Name = "pbFlvExe";
			this.pbFlvExe.Size = new System.Drawing.Size(40, 16);
			this.pbFlvExe.TabIndex = 58;
			this.pbFlvExe.TabStop = false;
			this.pbFlvExe.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvAudioLabel
			// 
			this.flvAudioLabel.AutoSize = true;
			this.flvAudioLabel.Location = new System.Drawing.Point(30, 136);
			this.flvAudioLabel.Name = "flvAudioLabel";
			this.flvAudioLabel.Size = new System.Drawing.Size(108, 12);
			this.flvAudioLabel.TabIndex = 59;
			this.flvAudioLabel.Text = "オーディオファイル";
			// 
			// pbFlvAudio
			// 
			this.pbFlvAudio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvAudio.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvAudio.Location = new System.Drawing.Point(160, 134);
			this.pbFlvAudio.Name = "pbFlvAudio";
			this.pbFlvAudio.Size = new System.Drawing.Size(40, 16);
			this.pbFlvAudio.TabIndex = 60;
			this.pbFlvAudio.TabStop = false;
			this.pbFlvAudio.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvSp1Label
			// 
			this.flvSp1Label.AutoSize = true;
			this.flvSp1Label.Location = new System.Drawing.Point(30, 160);
			this.flvSp1Label.Name = "flvSp1Label";
			this.flvSp1Label.Size = new System.Drawing.Size(96, 12);
			this.flvSp1Label.TabIndex = 61;
			this.flvSp1Label.Text = "指定した拡張子1";
			// 
			// pbFlvSp1
			// 
			this.pbFlvSp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvSp1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvSp1.Location = new System.Drawing.Point(160, 158);
			this.pbFlvSp1.Name = "pbFlvSp1";
			this.pbFlvSp1.Size = new System.Drawing.Size(40, 16);
			this.pbFlvSp1.TabIndex = 62;
			this.pbFlvSp1.TabStop = false;
			this.pbFlvSp1.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvSp2Label
			// 
			this.flvSp2Label.AutoSize = true;
			this.flvSp2Label.Location = new System.Drawing.Point(30, 184);
			this.flvSp2Label.Name = "flvSp2Label";
			this.flvSp2Label.Size = new System.Drawing.Size(96, 12);
			this.flvSp2Label.TabIndex = 63;
			this.flvSp2Label.Text = "指定した拡張子2";
			// 
			// pbFlvSp2
			// 
			this.pbFlvSp2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvSp2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvSp2.Location = new System.Drawing.Point(160, 182);
			this.pbFlvSp2.Name = "pbFlvSp2";
			this.pbFlvSp2.Size = new System.Drawing.Size(40, 16);
			this.pbFlvSp2.TabIndex = 64;
			this.pbFlvSp2.TabStop = false;
			this.pbFlvSp2.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvSp1ExtTb
			// 
			this.flvSp1ExtTb.Location = new System.Drawing.Point(210, 156);
			this.flvSp1ExtTb.Name = "flvSp1ExtTb";
			this.flvSp1ExtTb.Size = new System.Drawing.Size(200, 19);
			this.flvSp1ExtTb.TabIndex = 65;
			// 
			// flvSp2ExtTb
			// 
			this.flvSp2ExtTb.Location = new System.Drawing.Point(210, 180);
			this.flvSp2ExtTb.Name = "flvSp2ExtTb";
			this.flvSp2ExtTb.Size = new System.Drawing.Size(200, 19);
			this.flvSp2ExtTb.TabIndex = 66;
			// 
			// flvBGLabel
			// 
			this.flvBGLabel.AutoSize = true;
			this.flvBGLabel.Location = new System.Drawing.Point(30, 212);
			this.flvBGLabel.Name = "flvBGLabel";
			this.flvBGLabel.Size = new System.Drawing.Size(24, 12);
			this.flvBGLabel.TabIndex = 67;
			this.flvBGLabel.Text = "背景";
			// 
			// pbFlvBG
			// 
			this.pbFlvBG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvBG.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvBG.Location = new System.Drawing.Point(160, 210);
			this.pbFlvBG.Name = "pbFlvBG";
			this.pbFlvBG.Size = new System.Drawing.Size(40, 16);
			this.pbFlvBG.TabIndex = 68;
			this.pbFlvBG.TabStop = false;
			this.pbFlvBG.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvUseStripeColorChk
			// 
			this.flvUseStripeColorChk.AutoSize = true;
			this.flvUseStripeColorChk.Location = new System.Drawing.Point(14, 238);
			this.flvUseStripeColorChk.Name = "flvUseStripeColorChk";
			this.flvUseStripeColorChk.Size = new System.Drawing.Size(160, 16);
			this.flvUseStripeColorChk.TabIndex = 69;
			this.flvUseStripeColorChk.Text = "1行おきに背景色を変える";
			this.flvUseStripeColorChk.UseVisualStyleBackColor = true;
			// 
			// pbFlvBGStripe
			// 
			this.pbFlvBGStripe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvBGStripe.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvBGStripe.Location = new System.Drawing.Point(260, 238);
			this.pbFlvBGStripe.Name = "pbFlvBGStripe";
			this.pbFlvBGStripe.Size = new System.Drawing.Size(40, 16);
			this.pbFlvBGStripe.TabIndex = 70;
			this.pbFlvBGStripe.TabStop = false;
			this.pbFlvBGStripe.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// flvUseNetDriveColorChk
			// 
			this.flvUseNetDriveColorChk.AutoSize = true;
			this.flvUseNetDriveColorChk.Location = new System.Drawing.Point(14, 262);
			this.flvUseNetDriveColorChk.Name = "flvUseNetDriveColorChk";
			this.flvUseNetDriveColorChk.Size = new System.Drawing.Size(184, 16);
			this.flvUseNetDriveColorChk.TabIndex = 71;
			this.flvUseNetDriveColorChk.Text = "ネットワークドライブの背景色";
			this.flvUseNetDriveColorChk.UseVisualStyleBackColor = true;
			// 
			// pbFlvBGNet
			// 
			this.pbFlvBGNet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlvBGNet.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbFlvBGNet.Location = new System.Drawing.Point(260, 262);
			this.pbFlvBGNet.Name = "pbFlvBGNet";
			this.pbFlvBGNet.Size = new System.Drawing.Size(40, 16);
			this.pbFlvBGNet.TabIndex = 72;
			this.pbFlvBGNet.TabStop = false;
			this.pbFlvBGNet.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvUseItemColorChk
			// 
			this.plvUseItemColorChk.AutoSize = true;
			this.plvUseItemColorChk.Location = new System.Drawing.Point(14, 12);
			this.plvUseItemColorChk.Name = "plvUseItemColorChk";
			this.plvUseItemColorChk.Size = new System.Drawing.Size(172, 16);
			this.plvUseItemColorChk.TabIndex = 73;
			this.plvUseItemColorChk.Text = "曲の状態で文字の色を変える";
			this.plvUseItemColorChk.UseVisualStyleBackColor = true;
			// 
			// plvNormalLabel
			// 
			this.plvNormalLabel.AutoSize = true;
			this.plvNormalLabel.Location = new System.Drawing.Point(30, 40);
			this.plvNormalLabel.Name = "plvNormalLabel";
			this.plvNormalLabel.Size = new System.Drawing.Size(24, 12);
			this.plvNormalLabel.TabIndex = 74;
			this.plvNormalLabel.Text = "通常";
			// 
			// pbPlvNormal
			// 
			this.pbPlvNormal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvNormal.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvNormal.Location = new System.Drawing.Point(160, 38);
			this.pbPlvNormal.Name = "pbPlvNormal";
			this.pbPlvNormal.Size = new System.Drawing.Size(40, 16);
			this.pbPlvNormal.TabIndex = 75;
			this.pbPlvNormal.TabStop = false;
			this.pbPlvNormal.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvPlayingLabel
			// 
			this.plvPlayingLabel.AutoSize = true;
			this.plvPlayingLabel.Location = new System.Drawing.Point(30, 64);
			this.plvPlayingLabel.Name = "plvPlayingLabel";
			this.plvPlayingLabel.Size = new System.Drawing.Size(36, 12);
			this.plvPlayingLabel.TabIndex = 76;
			this.plvPlayingLabel.Text = "再生中";
			// 
			// pbPlvPlaying
			// 
			this.pbPlvPlaying.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvPlaying.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvPlaying.Location = new System.Drawing.Point(160, 62);
			this.pbPlvPlaying.Name = "pbPlvPlaying";
			this.pbPlvPlaying.Size = new System.Drawing.Size(40, 16);
			this.pbPlvPlaying.TabIndex = 77;
			this.pbPlvPlaying.TabStop = false;
			this.pbPlvPlaying.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvNoneLabel
			// 
			this.plvNoneLabel.AutoSize = true;
			this.plvNoneLabel.Location = new System.Drawing.Point(30, 88);
			this.plvNoneLabel.Name = "plvNoneLabel";
			this.plvNoneLabel.Size = new System.Drawing.Size(72, 12);
			this.plvNoneLabel.TabIndex = 78;
			this.plvNoneLabel.Text = "ファイルなし";
			// 
			// pbPlvNone
			// 
			this.pbPlvNone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvNone.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvNone.Location = new System.Drawing.Point(160, 86);
			this.pbPlvNone.Name = "pbPlvNone";
			this.pbPlvNone.Size = new System.Drawing.Size(40, 16);
			this.pbPlvNone.TabIndex = 79;
			this.pbPlvNone.TabStop = false;
			this.pbPlvNone.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvNameLabel
			// 
			this.plvNameLabel.AutoSize = true;
			this.plvNameLabel.Location = new System.Drawing.Point(30, 112);
			this.plvNameLabel.Name = "plvNameLabel";
			this.plvNameLabel.Size = new System.Drawing.Size(48, 12);
			this.plvNameLabel.TabIndex = 80;
			this.plvNameLabel.Text = "タイトル";
			// 
			// pbPlvName
			// 
			this.pbPlvName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvName.Location = new System.Drawing.Point(160, 110);
			this.pbPlvName.Name = "pbPlvName";
			this.pbPlvName.Size = new System.Drawing.Size(40, 16);
			this.pbPlvName.TabIndex = 81;
			this.pbPlvName.TabStop = false;
			this.pbPlvName.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvTagLabel
			// 
			this.plvTagLabel.AutoSize = true;
			this.plvTagLabel.Location = new System.Drawing.Point(30, 136);
			this.plvTagLabel.Name = "plvTagLabel";
			this.plvTagLabel.Size = new System.Drawing.Size(24, 12);
			this.plvTagLabel.TabIndex = 82;
			this.plvTagLabel.Text = "タグ";
			// 
			// pbPlvTag
			// 
			this.pbPlvTag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvTag.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvTag.Location = new System.Drawing.Point(160, 134);
			this.pbPlvTag.Name = "pbPlvTag";
			this.pbPlvTag.Size = new System.Drawing.Size(40, 16);
			this.pbPlvTag.TabIndex = 83;
			this.pbPlvTag.TabStop = false;
			this.pbPlvTag.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvBGLabel
			// 
			this.plvBGLabel.AutoSize = true;
			this.plvBGLabel.Location = new System.Drawing.Point(30, 164);
			this.plvBGLabel.Name = "plvBGLabel";
			this.plvBGLabel.Size = new System.Drawing.Size(24, 12);
			this.plvBGLabel.TabIndex = 84;
			this.plvBGLabel.Text = "背景";
			// 
			// pbPlvBG
			// 
			this.pbPlvBG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvBG.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvBG.Location = new System.Drawing.Point(160, 162);
			this.pbPlvBG.Name = "pbPlvBG";
			this.pbPlvBG.Size = new System.Drawing.Size(40, 16);
			this.pbPlvBG.TabIndex = 85;
			this.pbPlvBG.TabStop = false;
			this.pbPlvBG.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// plvUseStripeColorChk
			// 
			this.plvUseStripeColorChk.AutoSize = true;
			this.plvUseStripeColorChk.Location = new System.Drawing.Point(14, 190);
			this.plvUseStripeColorChk.Name = "plvUseStripeColorChk";
			this.plvUseStripeColorChk.Size = new System.Drawing.Size(160, 16);
			this.plvUseStripeColorChk.TabIndex = 86;
			this.plvUseStripeColorChk.Text = "1行おきに背景色を変える";
			this.plvUseStripeColorChk.UseVisualStyleBackColor = true;
			// 
			// pbPlvBGStripe
			// 
			this.pbPlvBGStripe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPlvBGStripe.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbPlvBGStripe.Location = new System.Drawing.Point(260, 190);
			this.pbPlvBGStripe.Name = "pbPlvBGStripe";
			this.pbPlvBGStripe.Size = new System.Drawing.Size(40, 16);
			this.pbPlvBGStripe.TabIndex = 87;
			this.pbPlvBGStripe.TabStop = false;
			this.pbPlvBGStripe.Click += new System.EventHandler(this.colorBox_Click);
			// 
			// hotkeyCheck
			// 
			this.hotkeyCheck.AutoSize = true;
			this.hotkeyCheck.Location = new System.Drawing.Point(14, 12);
			this.hotkeyCheck.Name = "hotkeyCheck";
			this.hotkeyCheck.Size = new System.Drawing.Size(112, 16);
			this.hotkeyCheck.TabIndex = 88;
			this.hotkeyCheck.Text = "ホットキーを使う";
			this.hotkeyCheck.UseVisualStyleBackColor = true;
			// 
			// hotkeyViewLabel
			// 
			this.hotkeyViewLabel.AutoSize = true;
			this.hotkeyViewLabel.Location = new System.Drawing.Point(30, 43);
			this.hotkeyViewLabel.Name = "hotkeyViewLabel";
			this.hotkeyViewLabel.Size = new System.Drawing.Size(144, 12);
			this.hotkeyViewLabel.TabIndex = 89;
			this.hotkeyViewLabel.Text = "ウィンドウの表示/非表示";
			// 
			// hotkeyViewTb
			// 
			this.hotkeyViewTb.Location = new System.Drawing.Point(180, 40);
			this.hotkeyViewTb.Name = "hotkeyViewTb";
			this.hotkeyViewTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyViewTb.TabIndex = 90;
			this.hotkeyViewTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyViewTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyViewTb.ReadOnly = true;
			this.hotkeyViewTb.ShortcutsEnabled = false;
			// 
			// hotkeyPlayLabel
			// 
			this.hotkeyPlayLabel.AutoSize = true;
			this.hotkeyPlayLabel.Location = new System.Drawing.Point(30, 69);
			this.hotkeyPlayLabel.Name = "hotkeyPlayLabel";
			this.hotkeyPlayLabel.Size = new System.Drawing.Size(108, 12);
			this.hotkeyPlayLabel.TabIndex = 91;
			this.hotkeyPlayLabel.Text = "プレイリストを再生";
			// 
			// hotkeyPlayTb
			// 
			this.hotkeyPlayTb.Location = new System.Drawing.Point(180, 66);
			this.hotkeyPlayTb.Name = "hotkeyPlayTb";
			this.hotkeyPlayTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyPlayTb.TabIndex = 92;
			this.hotkeyPlayTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyPlayTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyPlayTb.ReadOnly = true;
			this.hotkeyPlayTb.ShortcutsEnabled = false;
			// 
			// hotkeyStopLabel
			// 
			this.hotkeyStopLabel.AutoSize = true;
			this.hotkeyStopLabel.Location = new System.Drawing.Point(30, 95);
			this.hotkeyStopLabel.Name = "hotkeyStopLabel";
			this.hotkeyStopLabel.Size = new System.Drawing.Size(24, 12);
			this.hotkeyStopLabel.TabIndex = 93;
			this.hotkeyStopLabel.Text = "停止";
			// 
			// hotkeyStopTb
			// 
			this.hotkeyStopTb.Location = new System.Drawing.Point(180, 92);
			this.hotkeyStopTb.Name = "hotkeyStopTb";
			this.hotkeyStopTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyStopTb.TabIndex = 94;
			this.hotkeyStopTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyStopTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyStopTb.ReadOnly = true;
			this.hotkeyStopTb.ShortcutsEnabled = false;
			// 
			// hotkeyPauseLabel
			// 
			this.hotkeyPauseLabel.AutoSize = true;
			this.hotkeyPauseLabel.Location = new System.Drawing.Point(30, 121);
			this.hotkeyPauseLabel.Name = "hotkeyPauseLabel";
			this.hotkeyPauseLabel.Size = new System.Drawing.Size(48, 12);
			this.hotkeyPauseLabel.TabIndex = 95;
			this.hotkeyPauseLabel.Text = "一時停止";
			// 
			// hotkeyPauseTb
			// 
			this.hotkeyPauseTb.Location = new System.Drawing.Point(180, 118);
			this.hotkeyPauseTb.Name = "hotkeyPauseTb";
			this.hotkeyPauseTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyPauseTb.TabIndex = 96;
			this.hotkeyPauseTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyPauseTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyPauseTb.ReadOnly = true;
			this.hotkeyPauseTb.ShortcutsEnabled = false;
			// 
			// hotkeyNextLabel
			// 
			this.hotkeyNextLabel.AutoSize = true;
			this.hotkeyNextLabel.Location = new System.Drawing.Point(30, 147);
			this.hotkeyNextLabel.Name = "hotkeyNextLabel";
			this.hotkeyNextLabel.Size = new System.Drawing.Size(36, 12);
			this.hotkeyNextLabel.TabIndex = 97;
			this.hotkeyNextLabel.Text = "次の曲";
			// 
			// hotkeyNextTb
			// 
			this.hotkeyNextTb.Location = new System.Drawing.Point(180, 144);
			this.hotkeyNextTb.Name = "hotkeyNextTb";
			this.hotkeyNextTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyNextTb.TabIndex = 98;
			this.hotkeyNextTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyNextTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyNextTb.ReadOnly = true;
			this.hotkeyNextTb.ShortcutsEnabled = false;
			// 
			// hotkeyPrevLabel
			// 
			this.hotkeyPrevLabel.AutoSize = true;
			this.hotkeyPrevLabel.Location = new System.Drawing.Point(30, 173);
			this.hotkeyPrevLabel.Name = "hotkeyPrevLabel";
			this.hotkeyPrevLabel.Size = new System.Drawing.Size(36, 12);
			this.hotkeyPrevLabel.TabIndex = 99;
			this.hotkeyPrevLabel.Text = "前の曲";
			// 
			// hotkeyPrevTb
			// 
			this.hotkeyPrevTb.Location = new System.Drawing.Point(180, 170);
			this.hotkeyPrevTb.Name = "hotkeyPrevTb";
			this.hotkeyPrevTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyPrevTb.TabIndex = 100;
			this.hotkeyPrevTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyPrevTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyPrevTb.ReadOnly = true;
			this.hotkeyPrevTb.ShortcutsEnabled = false;
			// 
			// hotkeyVolUpLabel
			// 
			this.hotkeyVolUpLabel.AutoSize = true;
			this.hotkeyVolUpLabel.Location = new System.Drawing.Point(30, 199);
			this.hotkeyVolUpLabel.Name = "hotkeyVolUpLabel";
			this.hotkeyVolUpLabel.Size = new System.Drawing.Size(72, 12);
			this.hotkeyVolUpLabel.TabIndex = 101;
			this.hotkeyVolUpLabel.Text = "音量を上げる";
			// 
			// hotkeyVolUpTb
			// 
			this.hotkeyVolUpTb.Location = new System.Drawing.Point(180, 196);
			this.hotkeyVolUpTb.Name = "hotkeyVolUpTb";
			this.hotkeyVolUpTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyVolUpTb.TabIndex = 102;
			this.hotkeyVolUpTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyVolUpTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyVolUpTb.ReadOnly = true;
			this.hotkeyVolUpTb.ShortcutsEnabled = false;
			// 
			// hotkeyVolDownLabel
			// 
			this.hotkeyVolDownLabel.AutoSize = true;
			this.hotkeyVolDownLabel.Location = new System.Drawing.Point(30, 225);
			this.hotkeyVolDownLabel.Name = "hotkeyVolDownLabel";
			this.hotkeyVolDownLabel.Size = new System.Drawing.Size(72, 12);
			this.hotkeyVolDownLabel.TabIndex = 103;
			this.hotkeyVolDownLabel.Text = "音量を下げる";
			// 
			// hotkeyVolDownTb
			// 
			this.hotkeyVolDownTb.Location = new System.Drawing.Point(180, 222);
			this.hotkeyVolDownTb.Name = "hotkeyVolDownTb";
			this.hotkeyVolDownTb.Size = new System.Drawing.Size(200, 19);
			this.hotkeyVolDownTb.TabIndex = 104;
			this.hotkeyVolDownTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyTextBox_KeyDown);
			this.hotkeyVolDownTb.BackColor = System.Drawing.SystemColors.Window;
			this.hotkeyVolDownTb.ReadOnly = true;
			this.hotkeyVolDownTb.ShortcutsEnabled = false;
			// 
			// hotkeyInfoLabel
			// 
			this.hotkeyInfoLabel.AutoSize = true;
			this.hotkeyInfoLabel.Location = new System.Drawing.Point(30, 254);
			this.hotkeyInfoLabel.Name = "hotkeyInfoLabel";
			this.hotkeyInfoLabel.Size = new System.Drawing.Size(468, 12);
			this.hotkeyInfoLabel.TabIndex = 105;
			this.hotkeyInfoLabel.Text = "欄を選んでキーを押します。BackSpace か Delete で解除します。";
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.Location = new System.Drawing.Point(312, 350);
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
			this.cancelBtn.Location = new System.Drawing.Point(393, 350);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// colorDialog1
			// 
			this.colorDialog1.FullOpen = true;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "プログラム (*.exe)|*.exe|すべてのファイル (*.*)|*.*";
			// 
			// PreferenceForm
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(480, 385);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferenceForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "環境設定";
			this.Shown += new System.EventHandler(this.PreferenceForm_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreferenceForm_FormClosed);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnCountNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvNormal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvHidden)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvExe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvAudio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvSp1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvSp2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBGStripe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlvBGNet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvNormal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvPlaying)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvNone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvTag)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvBG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPlvBGStripe)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
