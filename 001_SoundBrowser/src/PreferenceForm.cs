using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoundBrowser
{
	public partial class PreferenceForm : Form
	{
		public MainForm mainForm;

		/// <summary>
		/// Working copies of the eight hot keys. mnPreference_Click copies prefData's keys in with
		/// CopyData, so each keeps its own id; OK copies them back.
		/// </summary>
		public MainForm.HotKeyData hotkeyView = new MainForm.HotKeyData(0x101, 0, -1, "");
		public MainForm.HotKeyData hotkeyPlay = new MainForm.HotKeyData(0x102, 0, -1, "");
		public MainForm.HotKeyData hotkeyStop = new MainForm.HotKeyData(0x103, 0, -1, "");
		public MainForm.HotKeyData hotkeyPause = new MainForm.HotKeyData(0x104, 0, -1, "");
		public MainForm.HotKeyData hotkeyNext = new MainForm.HotKeyData(0x105, 0, -1, "");
		public MainForm.HotKeyData hotkeyPrev = new MainForm.HotKeyData(0x106, 0, -1, "");
		public MainForm.HotKeyData hotkeyVolUp = new MainForm.HotKeyData(0x107, 0, -1, "");
		public MainForm.HotKeyData hotkeyVolDown = new MainForm.HotKeyData(0x108, 0, -1, "");

		/// <summary>
		/// The font chosen with fontBtn; mnPreference_Click puts MainForm's own Font object here
		/// first, so OK applies it only when another one was chosen.
		/// </summary>
		public Font font = DefaultFont;

		private TextBox[] _appPathBoxes;
		private TextBox[] _appDisplayBoxes;
		private Button[] _appRefBtns;
		private TextBox[] _hotkeyBoxes;
		private MainForm.HotKeyData[] _hotkeys;
		private string[] _appBackup = new string[20];

		// mnPreference_Click fills every page and calls SetHotkeyStr last; mnAppReg_Click shows the
		// dialog without filling them, and then only the external programs are applied.
		private bool _filled = false;

		public PreferenceForm()
		{
			InitializeComponent();

			_appPathBoxes = new TextBox[] { appPathTextBox1, appPathTextBox2, appPathTextBox3, appPathTextBox4, appPathTextBox5,
				appPathTextBox6, appPathTextBox7, appPathTextBox8, appPathTextBox9, appPathTextBox0 };
			_appDisplayBoxes = new TextBox[] { appDisplayTextBox1, appDisplayTextBox2, appDisplayTextBox3, appDisplayTextBox4, appDisplayTextBox5,
				appDisplayTextBox6, appDisplayTextBox7, appDisplayTextBox8, appDisplayTextBox9, appDisplayTextBox0 };
			_appRefBtns = new Button[] { appRefBtn1, appRefBtn2, appRefBtn3, appRefBtn4, appRefBtn5,
				appRefBtn6, appRefBtn7, appRefBtn8, appRefBtn9, appRefBtn0 };
			_hotkeyBoxes = new TextBox[] { hotkeyViewTb, hotkeyPlayTb, hotkeyStopTb, hotkeyPauseTb,
				hotkeyNextTb, hotkeyPrevTb, hotkeyVolUpTb, hotkeyVolDownTb };
			_hotkeys = new MainForm.HotKeyData[] { hotkeyView, hotkeyPlay, hotkeyStop, hotkeyPause,
				hotkeyNext, hotkeyPrev, hotkeyVolUp, hotkeyVolDown };
		}

		/// <summary>
		/// ホットキーの表示を更新する
		/// </summary>
		public void SetHotkeyStr()
		{
			for (int i = 0; i < _hotkeys.Length; i++)
			{
				_hotkeyBoxes[i].Text = mainForm.GetHotkeyText(_hotkeys[i]);
			}
			_filled = true;
		}

		private void PreferenceForm_Shown(object sender, EventArgs e)
		{
			// The external program boxes outlive the dialog (SetOpenApp and LoadPreference use
			// them), so Cancel puts back what they held when it opened.
			for (int i = 0; i < 10; i++)
			{
				_appBackup[i] = _appPathBoxes[i].Text;
				_appBackup[i + 10] = _appDisplayBoxes[i].Text;
			}
			ShowFont();
		}

		private void PreferenceForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK)
			{
				for (int i = 0; i < 10; i++)
				{
					_appPathBoxes[i].Text = _appBackup[i];
					_appDisplayBoxes[i].Text = _appBackup[i + 10];
				}
			}
			_filled = false;
			tabControl1.SelectedIndex = 0;
		}

		private void okBtn_Click(object sender, EventArgs e)
		{
			Apply();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// MainForm does not read the dialog back after ShowDialog, so OK writes the values into
		/// mainForm.prefData and applies them through MainForm's own setters.
		/// </summary>
		private void Apply()
		{
			mainForm.SetOpenApp();
			if (!_filled)
			{
				return;
			}
			MainForm.preferenceData pd = mainForm.prefData;

			mainForm.SetMultiColumnCount((int)columnCountNum.Value);
			if (!ReferenceEquals(font, mainForm.Font))
			{
				mainForm.SetFont(font);
			}

			pd.flvUseItemColor = flvUseItemColorChk.Checked;
			pd.flvUseStripeColor = flvUseStripeColorChk.Checked;
			pd.flvUseNetDriveColor = flvUseNetDriveColorChk.Checked;
			pd.flvItemColorSpecial1 = pbFlvAudio.BackColor;
			pd.flvBackgroundColor = pbFlvBG.BackColor;
			pd.flvBackgroundColorNetDrive = pbFlvBGNet.BackColor;
			pd.flvBackgroundColorStripe = pbFlvBGStripe.BackColor;
			pd.flvItemColorExe = pbFlvExe.BackColor;
			pd.flvItemColorFolder = pbFlvFolder.BackColor;
			pd.flvItemColorHidden = pbFlvHidden.BackColor;
			pd.flvItemColorNormal = pbFlvNormal.BackColor;
			pd.flvItemColorSpecial2 = pbFlvSp1.BackColor;
			pd.flvItemColorSpecial3 = pbFlvSp2.BackColor;
			pd.flvItemColorSpecial2Ext = flvSp1ExtTb.Text;
			pd.flvItemColorSpecial3Ext = flvSp2ExtTb.Text;

			pd.plvUseItemColor = plvUseItemColorChk.Checked;
			pd.plvUseStripeColor = plvUseStripeColorChk.Checked;
			pd.plvBackgroundColor = pbPlvBG.BackColor;
			pd.plvBackgroundColorStripe = pbPlvBGStripe.BackColor;
			pd.plvItemColorTitle = pbPlvName.BackColor;
			pd.plvItemColorNofile = pbPlvNone.BackColor;
			pd.plvItemColorNormal = pbPlvNormal.BackColor;
			pd.plvItemColorPlaying = pbPlvPlaying.BackColor;
			pd.plvItemColorTag = pbPlvTag.BackColor;
			mainForm.SetColor();

			if (themeCombo.SelectedIndex >= 0)
			{
				mainForm.SetTheme(themeCombo.SelectedIndex);
			}

			pd.showTaskIcon = taskIconCheck.Checked;
			pd.showTaskbarMode = taskBarCombo.SelectedIndex;
			pd.showBalloon = showBalloonCheck.Checked;
			mainForm.SetTaskIcon();

			pd.useHotKey = hotkeyCheck.Checked;
			pd.hotkeyView.CopyData(hotkeyView);
			pd.hotkeyPlay.CopyData(hotkeyPlay);
			pd.hotkeyStop.CopyData(hotkeyStop);
			pd.hotkeyPause.CopyData(hotkeyPause);
			pd.hotkeyNext.CopyData(hotkeyNext);
			pd.hotkeyPrev.CopyData(hotkeyPrev);
			pd.hotkeyVolUp.CopyData(hotkeyVolUp);
			pd.hotkeyVolDown.CopyData(hotkeyVolDown);
			mainForm.SetHotKey();
		}

		private void colorBox_Click(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox)sender;
			colorDialog1.Color = pb.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				pb.BackColor = colorDialog1.Color;
			}
		}

		/// <summary>The font is taken only on OK: Mono's FontDialog changes its Font on Cancel too.</summary>
		private void fontBtn_Click(object sender, EventArgs e)
		{
			fontDialog1.Font = font;
			if (fontDialog1.ShowDialog() == DialogResult.OK)
			{
				font = fontDialog1.Font;
				ShowFont();
			}
		}

		private void ShowFont()
		{
			fontNameLabel.Text = font.Name + ", " + font.SizeInPoints + "pt";
		}

		private void appRefBtn_Click(object sender, EventArgs e)
		{
			int i = Array.IndexOf(_appRefBtns, sender);
			openFileDialog1.FileName = _appPathBoxes[i].Text;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				_appPathBoxes[i].Text = openFileDialog1.FileName;
			}
		}

		/// <summary>
		/// The pressed key with its modifiers becomes the hot key (Mod: 1 Alt, 2 Ctrl, 4 Shift, as
		/// GetHotkeyText reads it). BackSpace or Delete alone clears it.
		/// </summary>
		private void hotkeyTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = true;
			if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
			{
				return;
			}
			int i = Array.IndexOf(_hotkeyBoxes, sender);
			MainForm.HotKeyData data = _hotkeys[i];
			if ((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) && e.Modifiers == Keys.None)
			{
				data.Mod = 0;
				data.KeyCode = -1;
				data.Text = "";
			}
			else
			{
				data.Mod = (e.Alt ? 1 : 0) | (e.Control ? 2 : 0) | (e.Shift ? 4 : 0);
				data.KeyCode = (int)e.KeyCode;
				data.Text = e.KeyCode.ToString();
			}
			_hotkeyBoxes[i].Text = mainForm.GetHotkeyText(data);
		}
	}
}
