using System;
using System.Windows.Forms;

namespace SoundBrowser
{
	public partial class AboutForm : Form
	{
		/// <summary>
		/// Set by MainForm's update check when the published version is newer. While showInfo is
		/// true the dialog tells the user that newVersion can be had.
		/// </summary>
		public string newVersion = "";
		public bool showInfo = false;

		public AboutForm()
		{
			InitializeComponent();
		}

		private void AboutForm_Load(object sender, EventArgs e)
		{
			this.nameLabel.Text = Application.ProductName;
			this.versionLabel.Text = "Version " + Application.ProductVersion;
			this.infoLabel.Visible = this.showInfo;
			this.infoLabel.Text = "新しいバージョン " + this.newVersion + " が公開されています";
		}
	}
}
