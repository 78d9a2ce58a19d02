using System.Windows;
using System.Windows.Controls;
using SoundBrowser.CustomControls;
using WpfLibrary.CustomControls;

namespace SoundBrowser {
	public partial class MultiRenameWindow : Window {

		// Publicメソッド -----------------------------------------

		public MultiRenameWindow() {
			InitializeComponent();
		}

		// ダイアログ表示
		public bool? ShowDialog(Window ownerWindow, FileListView target) {
			// Returns false without opening the window when there is nothing to rename.
			if ((target == null) || (target.Items.Count == 0)) {
				return false;
			}

			// The list is filled before ShowDialog, so it already holds the files when the window
			// appears.
			renameListView.SetRenameTarget(target);

			Owner = ownerWindow;
			Icon = ownerWindow.Icon;

			return ShowDialog();
		}

		// Privateメソッド ----------------------------------------------

		private void renameButton_Click(object sender, RoutedEventArgs e) {
			renameListView.SetNewName();
		}

		private void undoButton_Click(object sender, RoutedEventArgs e) {
			// Undo restores the names through the list view.
			renameListView.Reset();
		}

	}

}
