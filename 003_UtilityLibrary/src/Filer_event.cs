/*
 * Handles the toolbar, menu and keyboard events of the two panes, with a mirrored set of handlers
 * for each pane. A root change refreshes that pane's path-button label and its recent-folder
 * dropdown. The drive button rebuilds its list of logical drives each time it opens. Entering a
 * pane records it as _activeList and puts its panel first in tab order. A shared key handler turns
 * single unmodified keys into toolbar actions and passes every key except Tab on to ListKeyDown
 * subscribers.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using UtilityLibrary;


namespace UtilityLibrary
{
	public partial class Filer : UserControl
	{
		

		/// <summary>
		/// The recent-folder history keeps the newest root on top, at most one entry per folder
		/// (compared case-insensitively) and at most 20 entries. For example, visiting C:\a, then
		/// C:\b, then c:\A leaves c:\A above C:\b.
		/// </summary>
		private void fileListView1_RootChanged(object sender)
		{
            // Doubling '&' keeps it literal, because a single '&' marks a mnemonic in ToolStrip
            // text: "C:\A&B" with mask "*.*" is shown as "C:\A&&B\*.*".
            pathBtn1.Text = Path.Combine(filerList1.Root, filerList1.Mask).Replace("&", "&&");

			if (ActiveRootChanged != null)
				ActiveRootChanged(this, ShellAPI.GetDisplayName(filerList1.Root, ""));
			
		    ToolStripMenuItem tsi = new ToolStripMenuItem();
			tsi.Text = filerList1.Root;
			this.pathBtn1.DropDownItems.Insert(0, tsi);
			tsi.Click += new EventHandler(tsi_Click);

			// Starts at 1 to skip the item just inserted. One break is enough because the list
			// never holds more than one earlier copy of a root.
			for (int i=1; i<this.pathBtn1.DropDownItems.Count; i++)
		    {
				if (string.Compare(this.pathBtn1.DropDownItems[i].Text, filerList1.Root, true) == 0)
				{
					this.pathBtn1.DropDownItems.RemoveAt(i);
					break;
				}
			}
			
			// Trims the oldest entries from the bottom.
			while (this.pathBtn1.DropDownItems.Count > 20)
		    {
				this.pathBtn1.DropDownItems.RemoveAt(this.pathBtn1.DropDownItems.Count - 1);
			}
		}

		/// <summary>
		/// Shared by every history item of the left pane; each item's text is the root that was
		/// recorded.
		/// </summary>
		private void tsi_Click(object sender, System.EventArgs e)
		{
			ToolStripItem tsi = (ToolStripItem)sender;
			filerList1.Root = tsi.Text;
		}
		
		/// <summary>
		/// Applies the same history rules as the left pane, to the right pane's button.
		/// </summary>
		private void filerList2_RootChanged(object sender)
		{
            pathBtn2.Text = Path.Combine(filerList2.Root, filerList2.Mask).Replace("&", "&&");

			if (ActiveRootChanged != null)
				ActiveRootChanged(this, ShellAPI.GetDisplayName(filerList2.Root, ""));

		    ToolStripMenuItem tsi = new ToolStripMenuItem();
			tsi.Text = filerList2.Root;
			this.pathBtn2.DropDownItems.Insert(0, tsi);
			tsi.Click += new EventHandler(tsi_Click2);

			for (int i=1; i<this.pathBtn2.DropDownItems.Count; i++)
		    {
				if (string.Compare(this.pathBtn2.DropDownItems[i].Text, filerList2.Root, true) == 0)
				{
					this.pathBtn2.DropDownItems.RemoveAt(i);
					break;
				}
			}
			
			while (this.pathBtn2.DropDownItems.Count > 20)
		    {
				this.pathBtn2.DropDownItems.RemoveAt(this.pathBtn2.DropDownItems.Count - 1);
			}
		}

		private void tsi_Click2(object sender, System.EventArgs e)
		{
			ToolStripItem tsi = (ToolStripItem)sender;
			filerList2.Root = tsi.Text;
		}

		/// <summary>
		/// The main part of the split button goes up one folder, while its arrow opens the history.
		/// </summary>
		private void pathBtn1_ButtonClick(object sender, System.EventArgs e)
		{
			filerList1.GoParentDirectory();
		}

		private void pathBtn2_ButtonClick(object sender, System.EventArgs e)
		{
			filerList2.GoParentDirectory();
		}

		private void FileListView_SelectFileChange(object sender, int SelCount, FileListView.FileDataInfo e)
		{
			if (SelectFileChanged != null)
				SelectFileChanged(sender, SelCount, e);
		}

		/// <summary>
		/// Swapping the panels' TabIndex puts the entered pane's panel first in tab order.
		/// </summary>
		private void filerList1_Enter(object sender, System.EventArgs e)
		{
			if (ActiveRootChanged != null)
				ActiveRootChanged(this, ShellAPI.GetDisplayName(filerList1.Root, ""));
			
			_activeList = filerList1;
			this.filerPanel1.TabIndex = 0;
			this.filerPanel2.TabIndex = 1;
		}

		private void filerList2_Enter(object sender, System.EventArgs e)
		{
			if (ActiveRootChanged != null)
				ActiveRootChanged(this, ShellAPI.GetDisplayName(filerList2.Root, ""));

			_activeList = filerList2;
			this.filerPanel1.TabIndex = 1;
			this.filerPanel2.TabIndex = 0;
		}

		/// <summary>
		/// D opens the sender pane's drive menu and J its folder history; S opens the sort menu, T
		/// syncs the panes and Tab jumps to the other pane. Combinations with modifiers are not
		/// matched, so Shift+D goes straight to subscribers.
		/// </summary>
		private void FileListView_ListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.D && e.Modifiers == Keys.None)
			{
				if (ReferenceEquals(sender, filerList1))
				{
					driveBtn1.ShowDropDown();
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				else if (ReferenceEquals(sender, filerList2))
				{
					driveBtn2.ShowDropDown();
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
			}
			else if (e.KeyCode == Keys.J && e.Modifiers == Keys.None)
			{
				if (ReferenceEquals(sender, filerList1))
				{
					pathBtn1.ShowDropDown();
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				else if (ReferenceEquals(sender, filerList2))
				{
					pathBtn2.ShowDropDown();
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
			}
			else if (e.KeyCode == Keys.S && e.Modifiers == Keys.None)
			{
				if (_activeList != null)
				{
					// All four checks are cleared first so that exactly one ends up set. Any sort
					// key other than size, type or date checks the name item.
					mnSortName.Checked = false;
					mnSortSize.Checked = false;
					mnSortType.Checked = false;
					mnSortDate.Checked = false;
					switch (this.ActiveList.SortType)
					{
						case FileListComparer.SortKey.fileSize:
							mnSortSize.Checked = true;
							break;
						case FileListComparer.SortKey.fileType:
							mnSortType.Checked = true;
							break;
						case FileListComparer.SortKey.fileDate:
							mnSortDate.Checked = true;
							break;
						default:
							mnSortName.Checked = true;
							break;
					}
					this.sortPop.Show(_activeList.PointToScreen(_activeList.Location));
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
			}
			else if (e.KeyCode == Keys.T && e.Modifiers == Keys.None)
			{
				this.SyncList();
			}
			else if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.None)
			{
				// When neither pane has focus, Tab goes to filerList1. Tab is consumed here and
				// never forwarded.
				if (ReferenceEquals(this.ActiveList, filerList1))
					filerList2.Focus();
				else
					filerList1.Focus();
				return;
			}
			
			// D, J, S and T are still forwarded after being handled, with Handled already set
			// wherever the key was acted on.
			if (ListKeyDown != null)
				ListKeyDown(sender, e);
		}

		/// <summary>
		/// Double-clicking a single selected folder enters it. If GoChildDirectory returns false,
		/// or the selection is a file or several items, ItemDoubleClick is raised instead.
		/// </summary>
		private void FileListView_DoubleClick(object sender, System.EventArgs e)
		{
			FileListView fl = (FileListView)sender;

			if (fl.SelectedCount == 1)
			{
				if (System.IO.Directory.Exists(fl.SelectedFiles[0]))
				{
					if (fl.GoChildDirectory())
						return;
				}
			}

			if (ItemDoubleClick != null)
				ItemDoubleClick(sender);
		}

		/// <summary>
		/// Rebuilt each time it opens so that drives added or removed since the last opening
		/// appear. The text "&amp;C : &lt;display name&gt;" makes the drive letter the mnemonic,
		/// and Tag holds the full drive root such as "C:\".
		/// </summary>
		private void driveBtn1_DropDownOpening(object sender, EventArgs e)
		{
			this.driveBtn1.DropDownItems.Clear();
		    string[] DriveArray = Directory.GetLogicalDrives();
		    for (int i=0; i<DriveArray.Length; i++)
		    {
				System.Windows.Forms.ToolStripMenuItem menu = new System.Windows.Forms.ToolStripMenuItem();
				menu.Text = "&" + DriveArray[i].Substring(0, 1) + " : " + ShellAPI.GetDisplayName(DriveArray[i], "");
				menu.Tag = DriveArray[i];
				menu.Click += new System.EventHandler(this.menu1_Click);
				this.driveBtn1.DropDownItems.Add(menu);
			}
		}
		/// <summary>
		/// After the drive switch, the pane gets focus and its first item is selected so keyboard
		/// use can continue in that pane.
		/// </summary>
		private void menu1_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
			filerList1.Root = (string)tsi.Tag;
			filerList1.Focus();
			filerList1.SelectFirst();
		}
		
		private void driveBtn2_DropDownOpening(object sender, EventArgs e)
		{
			this.driveBtn2.DropDownItems.Clear();
		    string[] DriveArray = Directory.GetLogicalDrives();
		    for (int i=0; i<DriveArray.Length; i++)
		    {
				System.Windows.Forms.ToolStripMenuItem menu = new System.Windows.Forms.ToolStripMenuItem();
				menu.Text = "&" + DriveArray[i].Substring(0, 1) + " : " + ShellAPI.GetDisplayName(DriveArray[i], "");
				menu.Tag = DriveArray[i];
				menu.Click += new System.EventHandler(this.menu2_Click);
				this.driveBtn2.DropDownItems.Add(menu);
			}
		}
		private void menu2_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
			filerList2.Root = (string)tsi.Tag;
			filerList2.Focus();
			filerList2.SelectFirst();
		}


		
		/// <summary>
		/// Only toolStrip1's Resize is wired here, so both path buttons are sized from the left
		/// panel; a panel width of 255 gives 255 - 29 - 10 = 216 and 213.
		/// </summary>
		private void toolStrip1_Resize(object sender, System.EventArgs e)
		{
			pathBtn1.Width = filerPanel1.Width - driveBtn1.Width - 10;
			pathBtn2.Width = filerPanel1.Width - driveBtn1.Width - 10 - 3;  //細微に差を付けた方がきれいに整う
		}



		/// <summary>
		/// All four sort items share this handler and sender picks the sort key. Nothing happens
		/// before a pane has been entered.
		/// </summary>
		private void mnSortName_Click(object sender, EventArgs e)
		{
			if (_activeList != null)
			{
				if (ReferenceEquals(sender, mnSortName))
				{
					this._activeList.SetSortType(FileListComparer.SortKey.fileName);
				}
				else if (ReferenceEquals(sender, mnSortSize))
				{
					this._activeList.SetSortType(FileListComparer.SortKey.fileSize);
				}
				else if (ReferenceEquals(sender, mnSortType))
				{
					this._activeList.SetSortType(FileListComparer.SortKey.fileType);
				}
				else if (ReferenceEquals(sender, mnSortDate))
				{
					this._activeList.SetSortType(FileListComparer.SortKey.fileDate);
				}
			}

		}
		
		/// <summary>
		/// Copies into the last-entered pane's folder, or into filerList1's folder when no pane has
		/// been entered.
		/// </summary>
		public void FileCopy(string[] filenames)
		{
			if (ReferenceEquals(_activeList, filerList2))
				filerList2.FileCopy(filenames);
			else
				filerList1.FileCopy(filenames);
		}
		
		public void FileCopy(List<string> filenames)
		{
			//アイテムが0の場合はコピー不能の為、処理を抜ける
			if (filenames.Count == 0)
				return;
			
			// Copies the list into an array so the same array-based FileCopy of the last-entered
			// pane can be used.
			var _filenames = new string[filenames.Count];
			for (var i = 0; i < filenames.Count; i++)
				_filenames[i] = filenames[i];
			
			if (ReferenceEquals(_activeList, filerList2))
				filerList2.FileCopy(_filenames);
			else
				filerList1.FileCopy(_filenames);
		}
	}
}
