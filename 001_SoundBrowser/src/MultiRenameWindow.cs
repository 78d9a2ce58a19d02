using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoundBrowser.CustomControls;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;

namespace SoundBrowser {
	public partial class MultiRenameWindow : Window {

		private FileListView _target;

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
			_target = target;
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

		/// <summary>
		/// Passes the chosen mode and its values to the list, which previews the new names of the
		/// selected rows. A number field that does not parse counts as 0.
		/// </summary>
		private void mode_Changed(object sender, RoutedEventArgs e) {
			if (!IsLoaded) {
				return;
			}
			var position = (RenameListView.RenamePositionType)positionComboBox.SelectedIndex;
			int index, start, count;
			int.TryParse(indexTextBox.Text, out index);
			int.TryParse(startTextBox.Text, out start);
			int.TryParse(countTextBox.Text, out count);
			char letter = (startTextBox.Text.Length != 0) ? startTextBox.Text[0] : 'a';

			switch (modeComboBox.SelectedIndex) {
				case 0:
					renameListView.SetModeAddOriginalString(position, index, textTextBox.Text);
					break;
				case 1:
					renameListView.SetModeAddOriginalNumber(position, index, start, count);
					break;
				case 2:
					renameListView.SetModeAddOriginalAlphabet(position, index, letter);
					break;
				case 3:
					// The string modes take their text from the last SetModeAddOriginalString.
					renameListView.SetModeAddOriginalString(position, index, textTextBox.Text);
					renameListView.SetModeAddStringNumber(position, index, start, count);
					break;
				case 4:
					renameListView.SetModeAddOriginalString(position, index, textTextBox.Text);
					renameListView.SetModeAddStringAlphabet(position, index, letter);
					break;
				case 5:
					renameListView.SetModeRemoveString(position, index, count, textTextBox.Text);
					break;
			}
		}

		/// <summary>
		/// Renames the edited files on disk, as RenameForm's OK does. First every name is checked:
		/// no two rows may share a name (ignoring case), no name may hold a character a filename
		/// cannot have or make a path longer than 255 characters, and no new name may be taken by
		/// a file that is not being renamed. The first failure is shown, its rows are selected and
		/// the window stays open. A playing file is stopped before it is renamed.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e) {
			var models = renameListView.Items.Cast<RenameListView.RenameModel>().ToList();
			var edited = models.Where(x => x.IsEdited && x.CurrentName != Path.GetFileName(x.Filename)).ToList();

			for (int i = 0; i < models.Count; i++) {
				for (int j = i + 1; j < models.Count; j++) {
					if (string.Compare(models[i].CurrentName, models[j].CurrentName, true) == 0) {
						ShowRenameError("The same name is used more than once.", models[i], models[j]);
						return;
					}
				}
			}
			foreach (var model in models) {
				string newFilename = Path.Combine(Path.GetDirectoryName(model.Filename), model.CurrentName);
				if (model.CurrentName.IndexOfAny("\\/:*?\"<>|".ToCharArray()) != -1) {
					ShowRenameError("Cannot use invalid character \"\\/:*?\"<>|\".", model);
					return;
				}
				if (newFilename.Length > 255) {
					ShowRenameError("The name is too long.", model);
					return;
				}
				if (edited.Contains(model)
					&& (File.Exists(newFilename) || Directory.Exists(newFilename))
					&& !models.Any(x => string.Compare(x.Filename, newFilename, true) == 0)) {
					ShowRenameError("A file with the same name already exists.", model);
					return;
				}
			}

			if (edited.Any(x => string.Compare(x.Filename, BassEngine.Filename, true) == 0)) {
				BassEngine.Stop();
			}

			// Each file goes to a temporary name first, so names swapped between rows do not
			// collide. Whatever reached a temporary name is then given its new name, even when a
			// later file could not be moved; Shell.RenameFile shows each error.
			var temps = new List<string>();
			foreach (var model in edited) {
				string temp = model.Filename + "." + System.Guid.NewGuid().ToString("N");
				if (!Shell.RenameFile(model.Filename, temp)) {
					break;
				}
				temps.Add(temp);
			}
			for (int i = 0; i < temps.Count; i++) {
				Shell.RenameFile(temps[i], Path.Combine(Path.GetDirectoryName(edited[i].Filename), edited[i].CurrentName));
			}

			_target.Update();
			DialogResult = true;
		}

		private void ShowRenameError(string message, params RenameListView.RenameModel[] models) {
			MessageBox.Show(this, message, "Multi Rename", MessageBoxButton.OK, MessageBoxImage.Warning);
			renameListView.SetSelectItems(models, null);
			renameListView.Focus();
		}

	}

}
