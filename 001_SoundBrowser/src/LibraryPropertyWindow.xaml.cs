/*
 * Modal dialog for viewing and editing the memo, lock flag and group membership of one or more
 * library entries. ShowDialog fills the controls from the given items and then snapshots what it
 * displayed. After the dialog closes, the caller reads the *Edited properties to see which fields
 * differ from that snapshot, and reads Memo, IsLock and Groups for the new values. The nested
 * Config class holds the window size in static fields, so the size carries over to later instances
 * and can be saved to or loaded from XML.
 */
using SoundBrowser.Models;
using SoundBrowser.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using WpfLibrary.Components;

namespace SoundBrowser
{
	/// <summary>LibraryPropertyWindow.xaml の相互作用ロジック</summary>
	public partial class LibraryPropertyWindow : Window
	{
		/// <summary>
		/// Set by TextChanged, which also fires when ShowDialog assigns the memo, so the flag alone
		/// can be true without any user edit.
		/// </summary>
		private bool _memoEdited = false;
		private string _originalMemo = string.Empty;

		public bool MemoEdited
		{
			get
			{
				// Matching the snapshot cancels that programmatic flag. When the snapshot is
				// empty, the flag alone decides, so typing text and then clearing it again still
				// counts as an edit.
				if (_originalMemo == memoTextBox.Text && _originalMemo != string.Empty)
				{
					return false;
				}
				return _memoEdited;
			}
		}

		private bool _originalLock = false;

		public bool LockEdited
		{
			// Compares against the value captured at the end of ShowDialog; Value throws if the
			// box is in its null state.
			get { return _originalLock != lockCheckBox.IsChecked.Value; }
		}

		private List<int> _originalGroups = new List<int>();
		public bool GroupEdited
		{
			get
			{
				List<int> check = new List<int>();

				foreach (var item in _groups)
				{
					if (item.IsChecked)
					{
						check.Add(item.GroupID);
					}
				}
				// Checked IDs are compared as sets, so a difference in order alone does not count
				// as an edit.
				return (!IsSameGroup(_originalGroups, check));
			}
		}

		public string Memo
		{
			get { return memoTextBox.Text; }
		}

		public bool IsLock
		{
			get
			{
				return lockCheckBox.IsChecked.Value;
			}
		}

		/// <summary>
		/// Runs before the constructor, giving each window its own collection from CloneGroups, so
		/// check states start from whatever that call returns.
		/// </summary>
		private LibraryGroupModelCollection _groups = LibraryViewModel.Groups.CloneGroups();
		public LibraryGroupModelCollection Groups { get { return _groups; } }

		#region コンストラクタ

		public LibraryPropertyWindow()
		{
			InitializeComponent();

			this.groupTreeView.ItemsSource = this._groups;

			this.Width = Config.Width;
			this.Height = Config.Height;
		}
		#endregion

		public bool? ShowDialog(Window ownerWindow, System.Collections.IList items)
		{
			// An empty selection returns false without showing the window.
			if (items.Count == 0)
			{
				return false;
			}

			this.Owner = ownerWindow;
			this.Icon = ownerWindow.Icon;

			// The cast throws if the first item is not a LibraryDataModel.
			var firstModel = (LibraryDataModel)items[0];
			//単一アイテムの場合
			if (items.Count == 1)
			{
				if (firstModel != null)
				{
					this.filenameTextBlock.Text = firstModel.FilenameWithoutDirectory;
					this.memoTextBox.Text = firstModel.Memo;
					this.lockCheckBox.IsChecked = firstModel.Lock;
					foreach (var group in _groups)
					{
						if (firstModel.Groups.Contains(group.GroupID))
						{
							group.IsChecked = true;
						}
					}
				}
			}
				//複数アイテムの場合
			else
			{
				this.filenameTextBlock.Text = items.Count.ToString() + " files";

				//他のファイルの情報を格納し、そのすべてが当該データと同一の場合は反映する
				if (!items.Cast<LibraryDataModel>().Where(x => x != firstModel && firstModel.Memo != x.Memo).Any())
				{
					this.memoTextBox.Text = firstModel.Memo;
				}

				//他のファイルの情報を格納し、そのすべてが当該データと同一の場合は反映する
				if (!items.Cast<LibraryDataModel>().Where(x => x != firstModel && !IsSameGroup(firstModel.Groups, x.Groups)).Any())
				{
					foreach (var group in _groups)
					{
						if (firstModel.Groups.Contains(group.GroupID))
						{
							group.IsChecked = true;
						}
					}
				}

				//他のファイルの情報を格納し、そのすべてが当該データと同一の場合は反映する
				if (!items.Cast<LibraryDataModel>().Where(x => x != firstModel && x.Lock != firstModel.Lock).Any())
				{
					this.lockCheckBox.IsChecked = firstModel.Lock;
				}
			}


			// The snapshot is taken after filling the controls, so the *Edited properties measure
			// changes against what the dialog showed rather than against each item.
			_originalMemo = this.memoTextBox.Text;
			_originalLock = lockCheckBox.IsChecked.Value;
			_originalGroups.Clear();
			foreach (var group in _groups)
			{
				if (group.IsChecked)
				{
					_originalGroups.Add(group.GroupID);
				}

			}

			return base.ShowDialog();
		}

		/// <summary>
		/// Count plus containment: [1,2] and [2,1] match, but duplicates can slip through, since
		/// [1,1,2] and [1,2,2] also match.
		/// </summary>
		private bool IsSameGroup(List<int> a, List<int> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}

			foreach (var checkSound in a)
			{
				if (!b.Contains(checkSound))
				{
					return false;
				}
			}
			return true;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		#region xml

		public static class Config
		{
			public const string XELEMENT_NAME = "LibraryPropertyWindow";
			public static double Width = 400;
			public static double Height = 300;

			public static XElement GetConfigElement()
			{
				var element = new XElement(XELEMENT_NAME);
				element.Add(new XElement("Width", Width));
				element.Add(new XElement("Height", Height));
				return element;
			}

			public static void SetCongifElement(XElement element)
			{
				if (element.Name == XELEMENT_NAME)
				{
					Width = Utility.ParseDoubleElement(element, "Width", Width);
					Height = Utility.ParseDoubleElement(element, "Height", Height);
				}
			}
		}
		#endregion

		/// <summary>
		/// Saving the size on close makes the next dialog open at the same size.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			Config.Width = this.Width;
			Config.Height = this.Height;
		}

		private void memoTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			_memoEdited = true;
		}
	}
}
