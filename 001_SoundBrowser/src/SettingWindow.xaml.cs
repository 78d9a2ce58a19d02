/*
 * Settings dialog: OK closes it with DialogResult true, while Cancel and Escape close it without
 * setting a result, and Reset puts both combo boxes back on their first entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfLibrary.CustomControls;


namespace SoundBrowser
{
	public partial class SettingWindow : Window
	{
		public SettingWindow()
		{
			InitializeComponent();
		}

		private void okButton_Click( object sender, RoutedEventArgs e )
		{
			DialogResult = true;
			Close();
		}

		private void cancelButton_Click( object sender, RoutedEventArgs e )
		{
			Close();
		}

		private void Window_PreviewKeyDown( object sender, KeyEventArgs e )
		{
			if( e.Key == Key.Escape )
			{
				// Closing with DialogResult unset makes ShowDialog return false, the same as
				// Cancel.
				Close();
			}
		}

		private void resetButton_Click( object sender, RoutedEventArgs e )
		{
			deviceComboBox.SelectedIndex = 0;
			rateComboBox.SelectedIndex = 0;
		}
	}
}
