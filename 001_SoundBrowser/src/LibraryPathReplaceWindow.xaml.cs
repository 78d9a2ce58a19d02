/*
 * A modal dialog that asks for a path text to replace, its replacement, and whether to apply the
 * change to every library. When the window closes, the last values entered are kept in static
 * fields and put back the next time ShowDialog(Window) runs. They therefore carry over between
 * dialog instances for the rest of the session.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoundBrowser
{
    /// <summary>
    /// LibraryPathReplaceWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class LibraryPathReplaceWindow : Window
    {
        /// <summary>
        /// Static, so the entries outlive each dialog. They start empty and are written in
        /// Window_Closed no matter which button closed the window.
        /// </summary>
        private static string _oldPath = string.Empty;
        private static string _newPath = string.Empty;
        private static bool _applyAll = false;

        /// <summary>
        /// 置き換え元の文字を取得します
        /// </summary>
        public string OldPath
        {
            // Trimmed, so leading and trailing spaces are never part of the search or replacement
            // text.
            get { return oldPathTextBox.Text.Trim(); }
        }

        /// <summary>
        /// 置き換え先の文字を取得します
        /// </summary>
        public string NewPath
        {
            get { return newPathTextBox.Text.Trim(); }
        }

        /// <summary>
        /// ライブラリグループの全ライブラリにテキストを置き換えるか
        /// </summary>
        public bool ApplyAllLibrary
        {
            get
            {
                bool? ret = allApplyCheckBox.IsChecked;
                return ret.GetValueOrDefault() && ret.HasValue;
            }
        }

        public LibraryPathReplaceWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ダイアログを表示します
        /// </summary>
        /// <param name="ownerWindow"></param>
        /// <returns></returns>
        public bool? ShowDialog(Window ownerWindow)
        {
            // The owner and icon come from the given window, and the saved values are loaded
            // before base.ShowDialog blocks until the dialog closes.
            this.Owner = ownerWindow;
            this.Icon = ownerWindow.Icon;

            oldPathTextBox.Text = _oldPath;
            newPathTextBox.Text = _newPath;
            allApplyCheckBox.IsChecked = _applyAll;

            // Returns true after OK and false after Cancel or Esc, as set by the button handlers.
            return base.ShowDialog();
        }

        /// <summary>
        /// OKボタンを押下した際に呼ばれます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンを押下した際に呼ばれます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        // Escキーでﾀﾞｲｱﾛｸﾞをｷｬﾝｾﾙする
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Esc goes through the Cancel button's path, so the result is false, and the
                // entries are still saved when the window closes.
                cancelButton_Click(this, null);
            }
        }

        /// <summary>
        /// ウィンドウが閉じる際に設定値を保存します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // The trimmed values are stored, so a reopened dialog shows them without the spaces.
            _oldPath = OldPath;
            _newPath = NewPath;
            _applyAll = allApplyCheckBox.IsChecked.Value;
        }

        /// <summary>
        /// ロードされた際の設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting the remembered old path lets the user type over it at once.
            oldPathTextBox.SelectAll();
            oldPathTextBox.Focus();
        }
    }
}
