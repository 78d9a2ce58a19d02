using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Reflection;


namespace SoundBrowser
{
	public partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			InitializeComponent();

			//自動で調べたバージョン番号を表示するようにした
			versionLabel.Content = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			var copyright = ( AssemblyCopyrightAttribute ) Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyCopyrightAttribute ) );
			copyrightLabel.Content = copyright.Copyright;
		}

		private void Window_PreviewKeyDown( object sender, KeyEventArgs e )
		{
			e.Handled = true;
			Close();
		}

		private void Label_PreviewMouseDown( object sender, MouseButtonEventArgs e )
		{
			Process.Start( urlLabel.Content.ToString() );
			// Marking the preview event handled also stops the bubbling MouseDown, so
			// Window_MouseDown does not close the window when the link is clicked.
			e.Handled = true;
		}

		private void Window_MouseDown( object sender, MouseButtonEventArgs e )
		{
			Close();
		}
	}
}
