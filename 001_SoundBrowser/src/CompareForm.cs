/*
 * Constructs the comparison dialog by running the designer-built InitializeComponent layout.
 */
using System.Windows.Forms;

namespace SoundBrowser
{
	public partial class CompareForm : Form
	{
		public CompareForm()
		{
			InitializeComponent();
		}
	}
}
