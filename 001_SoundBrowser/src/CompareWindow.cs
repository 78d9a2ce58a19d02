/*
 * Shows a modal dialog for choosing a folder-comparison mode and keeps the choice in the static
 * Config.CompareMode, so it carries over to later dialogs. ShowDialog(owner) checks and focuses
 * the radio button that matches the stored mode, then shows the window. OK writes the checked
 * button back to Config, while Cancel leaves it unchanged. Enter and Escape run the same OK and
 * Cancel handlers.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WpfLibrary.CustomControls;

namespace SoundBrowser {
	public partial class CompareWindow : Window {

		// Publicクラスインスタンス -------------------------------

		public static class Config {                                    // 設定
			/// <summary>
			/// Any value not matched in ShowDialog selects updateRadioButton, which OK then stores
			/// as Source.
			/// </summary>
			public static FileListView.FileCompareMode CompareMode;
		}

		// Publicメソッド -----------------------------------------

		public CompareWindow() {
			InitializeComponent();
		}

		// ダイアログ表示
		public bool? ShowDialog(Window ownerWindow) {
			Owner = ownerWindow;
			Icon = ownerWindow.Icon;

			// RadioButtonにフォーカスを移動させて GotKeyboardFocusイベント で IsChecked を設定させる
			switch (Config.CompareMode) {

			// フォルダ間比較の設定に合わせる
			case FileListView.FileCompareMode.Newer:
				newRadioButton.IsChecked = true;
				newRadioButton.Focus();
				break;
			case FileListView.FileCompareMode.NewerToAdd:
				updateAndNewRadioButton.IsChecked = true;
				updateAndNewRadioButton.Focus();
				break;
			case FileListView.FileCompareMode.Older:
				oldRadioButton.IsChecked = true;
				oldRadioButton.Focus();
				break;
			case FileListView.FileCompareMode.Same:
				sameRadioButton.IsChecked = true;
				sameRadioButton.Focus();
				break;
			default:
				updateRadioButton.IsChecked = true;
				updateRadioButton.Focus();
				break;
			}

			return ShowDialog();
		}

		// Privateメソッド ----------------------------------------------

		// OKボタン押下時
		private void okButton_Click(object sender, RoutedEventArgs e) {
			// Buttons are tested in this order, and if none is checked the mode falls back to
			// Source.
			if (newRadioButton.IsChecked == true) {
				Config.CompareMode = FileListView.FileCompareMode.Newer;
			} else if (updateAndNewRadioButton.IsChecked == true) {
				Config.CompareMode = FileListView.FileCompareMode.NewerToAdd;
			} else if (oldRadioButton.IsChecked == true) {
				Config.CompareMode = FileListView.FileCompareMode.Older;
			} else if (sameRadioButton.IsChecked == true) {
				Config.CompareMode = FileListView.FileCompareMode.Same;
			} else {
				Config.CompareMode = FileListView.FileCompareMode.Source;
			}
			DialogResult = true;
			Close();
		}

		// Cancelボタン押下時
		private void cancelButton_Click(object sender, RoutedEventArgs e) {
			DialogResult = false;
			Close();
		}

		// Window KeyDown
		private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
			// Enterキーで OK
			if (e.Key == Key.Return) {
				// Marking the tunnelling preview event handled stops the focused control from also
				// acting on the key.
				e.Handled = true;
				// Passing null is harmless because neither handler reads its arguments.
				okButton_Click(this, null);

				// Escapeキーで キャンセル
			} else if (e.Key == Key.Escape) {
				e.Handled = true;
				cancelButton_Click(this, null);
			}
		}

		// GotKeyboardFocusイベント
		// 非表示で IsChecked の値を代入できないので Focus を与えて自動で値を入れさせる(やっつけ)
		private void updateRadioButton_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
			RadioButton radioButton = sender as RadioButton;
			if (radioButton != null) {
				// Uses the sender rather than a fixed field, so any radio button wired to this
				// handler checks itself on focus.
				radioButton.IsChecked = true;
			}
		}

	}

}
