/*
 * A text-prompt dialog filled in by SetWindow before it is shown, reporting its outcome through
 * DialogResult. Enter and the OK button share one path, and Escape and Cancel share another, so
 * the file-name check covers both ways of confirming.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SoundBrowser
{
	/// <summary>
	/// InputWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class InputWindow : Window
	{
		/// <summary>
		/// Characters refused in file-name mode; the same string is quoted back to the user in the
		/// error message.
		/// </summary>
		private static string _invalidChars = "\\/:*?\"<>|";

		private bool _isFilename;

		public InputWindow()
		{
			InitializeComponent();
		}

		public void SetWindow(Window ownerWindow
							, string title
							, string message
							, string initialText
							, bool isFilename)
		{
			Owner = ownerWindow;
			Title = title;
			Icon = ownerWindow.Icon;
			messageLabel.Content = message;
			inputTextBox.Text = initialText;
			_isFilename = isFilename;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Any one of these characters in the text blocks confirmation and leaves the window
			// open for editing.
			if (_isFilename && _invalidChars.Where(x => inputTextBox.Text.Contains(x)).Any())
			{
				MessageBox.Show("Cannot use invalid character \"" + _invalidChars + "\".", "Invalid Character", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			DialogResult = true;
			Close();
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				cancelButton_Click(this, null);
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (_isFilename)
			{
				// For "track.wav" only the 5 characters of "track" are selected, so typing
				// replaces the name and keeps the extension.
				inputTextBox.Select(0, System.IO.Path.GetFileNameWithoutExtension(inputTextBox.Text).Length);
			}
			else
			{
				inputTextBox.SelectAll();
			}
			inputTextBox.Focus();
		}

		private void inputTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Marking the key handled keeps the Return from reaching the text box after OK has
				// run.
				e.Handled = true;
				okButton_Click(this, null);
			}
		}
	}
}
