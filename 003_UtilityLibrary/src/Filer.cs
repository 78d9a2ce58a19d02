/*
 * Combines two FileListView panes, side by side, into one two-pane file browser control. Most
 * appearance and filter settings are stored in a field and also copied to both panes, so the two
 * panes stay configured alike. The pane that was last entered, held in _activeList by the Enter
 * handlers, decides which pane Mask, OpenByList, copy, move and compare act on. When no pane has
 * been entered yet, filerList1 is used. The layout round-trips as a "root1;root2" string plus an
 * active index through GetPaths, GetActiveListNum and the four-argument constructor.
 */
using System.Windows.Forms;
using System.IO;
using System;
using System.Drawing;
using System.Collections.Generic;
using UtilityLibrary;

namespace UtilityLibrary
{
    public partial class Filer : UserControl
    {
		/// <summary>
		/// Relayed from either pane's own SelectFileChanged with its arguments unchanged, so sender
		/// is the pane rather than this control.
		/// </summary>
		public delegate void SelectFileChangedHandler(object sender, int SelCount, FileListView.FileDataInfo e);
		public event SelectFileChangedHandler SelectFileChanged;
		/// <summary>
		/// Raised with the shell display name of a pane's root whenever that pane's root changes or
		/// the pane is entered.
		/// </summary>
		public delegate void ActiveRootChangedHandler(object sender, string RootDisplayName);
		public event ActiveRootChangedHandler ActiveRootChanged;
		
		public delegate void ItemDoubleClickHandler(object sender);
		public event ItemDoubleClickHandler ItemDoubleClick;
		
		public delegate void ListKeyDownHandler(object sender, KeyEventArgs e);
		public event ListKeyDownHandler ListKeyDown;
		
		/// <summary>
		/// Raised for right-button presses in either pane, because both panes' MouseDown events
		/// share one handler.
		/// </summary>
		public event MouseEventHandler MouseRightButtonDown;
		
		/// <summary>
		/// Carries the pane whose column the user resized, which can later be passed to
		/// SyncFilerColumnWidth.
		/// </summary>
		public delegate void FilerColumnWidthChangedHandler(object sender, FileListView flv);
		public event FilerColumnWidthChangedHandler FilerColumnWidthChanged;
		
		/// <summary>
		/// Set only by the Enter handlers and null until a pane has been entered. Unlike
		/// ActiveList, it keeps its value after focus leaves both panes.
		/// </summary>
		FileListView _activeList = null;
		
		string _audioExt = "";
		
		Color _itemColorNormal = Color.Black;
		Color _itemColorFolder = Color.Green;
		Color _itemColorHidden = Color.Silver;
		Color _itemColorExe = Color.Red;
		Color _itemColorSpecial1 = Color.Blue;
		Color _itemColorSpecial2 = Color.Purple;
		Color _itemColorSpecial3 = Color.Orange;

		bool _useItemColor = false;
		
		Color _backgroundColor = Color.White;
		Color _backgroundColorNetDrive = Color.FromArgb(255, 232, 232);
		Color _backgroundColorStripe = Color.FromArgb(255, 255, 225);
		bool _useStripeColor = false;
		bool _useNetDriveColor = false;

		/// <summary>
		/// Each color, extension and flag setter from here on stores the value and copies it to
		/// both panes. The getters return the stored field, not the panes' own values.
		/// </summary>
		public Color ItemColorNormal
		{
			get { return _itemColorNormal; }
			set
			{
				_itemColorNormal = value;
				this.filerList1.ItemColorNormal = value;
				this.filerList2.ItemColorNormal = value;
			}
		}
		public Color ItemColorFolder
		{
			get { return _itemColorFolder; }
			set
			{
				_itemColorFolder = value;
				this.filerList1.ItemColorFolder = value;
				this.filerList2.ItemColorFolder = value;
			}
		}
		public Color ItemColorHidden
		{
			get { return _itemColorHidden; }
			set
			{
				_itemColorHidden = value;
				this.filerList1.ItemColorHidden = value;
				this.filerList2.ItemColorHidden = value;
			}
		}
		public Color ItemColorExe
		{
			get { return _itemColorExe; }
			set
			{
				_itemColorExe = value;
				this.filerList1.ItemColorExe = value;
				this.filerList2.ItemColorExe = value;
			}
		}
		public Color ItemColorSpecial1
		{
			get { return _itemColorSpecial1; }
			set
			{
				_itemColorSpecial1 = value;
				this.filerList1.ItemColorSpecial1 = value;
				this.filerList2.ItemColorSpecial1 = value;
			}
		}
		public Color ItemColorSpecial2
		{
			get { return _itemColorSpecial2; }
			set
			{
				_itemColorSpecial2 = value;
				this.filerList1.ItemColorSpecial2 = value;
				this.filerList2.ItemColorSpecial2 = value;
			}
		}
		public Color ItemColorSpecial3
		{
			get { return _itemColorSpecial3; }
			set
			{
				_itemColorSpecial3 = value;
				this.filerList1.ItemColorSpecial3 = value;
				this.filerList2.ItemColorSpecial3 = value;
			}
		}
		public Color BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				_backgroundColor = value;
				this.filerList1.BackgroundColor = value;
				this.filerList2.BackgroundColor = value;
			}
		}
		public Color BackgroundColorNetDrive
		{
			get { return _backgroundColorNetDrive; }
			set
			{
				_backgroundColorNetDrive = value;
				this.filerList1.BackgroundColorNetDrive = value;
				this.filerList2.BackgroundColorNetDrive = value;
			}
		}
		public Color BackgroundColorStripe
		{
			get { return _backgroundColorStripe; }
			set
			{
				_backgroundColorStripe = value;
				this.filerList1.BackgroundColorStripe = value;
				this.filerList2.BackgroundColorStripe = value;
			}
		}
		
		string _itemColorSpecial2Ext = "";
		string _itemColorSpecial3Ext = "";
		public string ItemColorSpecial2Ext
		{
			get { return _itemColorSpecial2Ext; }
			set
			{
				_itemColorSpecial2Ext = value;
				this.filerList1.ItemColorSpecial2Ext = value;
				this.filerList2.ItemColorSpecial2Ext = value;
			}
		}
		public string ItemColorSpecial3Ext
		{
			get { return _itemColorSpecial3Ext; }
			set
			{
				_itemColorSpecial3Ext = value;
				this.filerList1.ItemColorSpecial3Ext = value;
				this.filerList2.ItemColorSpecial3Ext = value;
			}
		}
		
		public bool UseItemColor
		{
			get { return _useItemColor; }
			set
			{
				_useItemColor = value;
				this.filerList1.UseItemColor = value;
				this.filerList2.UseItemColor = value;
			}
		}
		
		public bool UseStripeColor
		{
			get { return _useStripeColor; }
			set
			{
				_useStripeColor = value;
				this.filerList1.UseStripeColor = value;
				this.filerList2.UseStripeColor = value;
			}
		}
		public bool UseNetDriveColor
		{
			get { return _useNetDriveColor; }
			set
			{
				_useNetDriveColor = value;
				this.filerList1.UseNetDriveColor = value;
				this.filerList2.UseNetDriveColor = value;
			}
		}
		
		public string AudioExt
		{
			get { return _audioExt; }
			set
			{
				_audioExt = value;
				filerList1.AudioExt = _audioExt;
				filerList2.AudioExt = _audioExt;
			}
		}
		
		/// <summary>
		/// The getter reads only filerList1 and relies on the setter keeping both panes equal.
		/// </summary>
		public bool ShowHidden
		{
			set
			{
				filerList1.ShowHiddenFile = value;
				filerList2.ShowHiddenFile = value;
			}
			get
			{
				return filerList1.ShowHiddenFile;
			}
		}
		
		/// <summary>
		/// Maps onto the panes' ShowSpecial1FileOnly. As with ShowHidden, the getter reads only
		/// filerList1.
		/// </summary>
		public bool ShowAudioOnly
		{
			set
			{
				filerList1.ShowSpecial1FileOnly = value;
				filerList2.ShowSpecial1FileOnly = value;
			}
			get
			{
				return filerList1.ShowSpecial1FileOnly;
			}
		}
		/// <summary>
		/// Applies only to the last-entered pane (filerList1 when none has been entered), so each
		/// pane can keep its own mask.
		/// </summary>
		public string Mask
		{
			set
			{
				// A blank or whitespace-only value such as "  " is stored as "*.*". Any other
				// value is stored as given, without trimming. A null value throws at Trim.
				if (value.Trim() == "" || value.Trim() == "*.*")
				{
					if (ReferenceEquals(_activeList, filerList2))
						filerList2.Mask = "*.*";
					else
						filerList1.Mask = "*.*";
				}
				else
				{
					if (ReferenceEquals(_activeList, filerList2))
						filerList2.Mask = value;
					else
						filerList1.Mask = value;
				}
			}
			get
			{
				if (ReferenceEquals(_activeList, filerList2))
					return filerList2.Mask;
				else
					return filerList1.Mask;
			}
		}
		
		/// <summary>
		/// Starts both panes at the first entry of Directory.GetLogicalDrives, for example "C:\".
		/// </summary>
		public Filer()
		{
			InitializeComponent();

			filerList1.Root = Directory.GetLogicalDrives()[0];
			filerList2.Root = Directory.GetLogicalDrives()[0];
			filerList1.AudioExt = _audioExt;
			filerList2.AudioExt = _audioExt;
		}
		/// <summary>
		/// Paths must hold at least two ';'-separated roots, as GetPaths produces; with fewer,
		/// PathArray[1] throws. ActiveListNum 1 focuses filerList2 and any other value focuses
		/// filerList1, matching GetActiveListNum.
		/// </summary>
		public Filer(string Paths, int ActiveListNum, bool showHidden, bool showAudioOnly)
		{
			InitializeComponent();

			var PathArray = Paths.Split(';');

			this.filerList1.ShowHiddenFile = showHidden;
			this.filerList2.ShowHiddenFile = showHidden;
			this.filerList1.ShowSpecial1FileOnly = showAudioOnly;
			this.filerList2.ShowSpecial1FileOnly = showAudioOnly;
			this.filerList1.Root = PathArray[0];
			this.filerList2.Root = PathArray[1];
			this.filerList1.AudioExt = _audioExt;
			this.filerList2.AudioExt = _audioExt;
			// A pane that ends up disabled after the Root assignment is sent back to the first drive
			// so it always opens on a folder.
			if (!this.filerList1.Enabled)
				this.filerList1.Root = Directory.GetLogicalDrives()[0];
			if (!this.filerList2.Enabled)
				this.filerList2.Root = Directory.GetLogicalDrives()[0];
			
			if (ActiveListNum == 1)
				this.filerList2.Focus();
			else
				this.filerList1.Focus();
		}
		
		/// <summary>
		/// A folder path is opened as it is. A file path opens its parent folder and then selects
		/// the file, e.g. "C:\a\b.txt" opens "C:\a" with b.txt selected. A path that is neither
		/// returns false and leaves both panes untouched. The pane used is the last-entered one, or
		/// filerList1 by default.
		/// </summary>
		public bool OpenByList(string FileName)
		{
			string dirPath;
			
			if (System.IO.Directory.Exists(FileName))
			    dirPath = FileName;
			else if (System.IO.File.Exists(FileName))
			    dirPath = System.IO.Path.GetDirectoryName(FileName);
			else
				return false;
			
			if (ReferenceEquals(_activeList, filerList2))
			{
				this.filerList2.Root = dirPath;
				if (System.IO.File.Exists(FileName))
					this.filerList2.ForceSelect(FileName, true);
				this.filerList2.Focus();
			}
			else
			{
				this.filerList1.Root = dirPath;
				if (System.IO.File.Exists(FileName))
					this.filerList1.ForceSelect(FileName, true);
				this.filerList1.Focus();
			}
			
			return true;
		}
		/// <summary>
		/// Produces "root1;root2", e.g. "C:\;D:\work", which is the format the four-argument
		/// constructor splits.
		/// </summary>
		public string GetPaths()
		{
			return filerList1.Root + ";" + filerList2.Root;
		}
		/// <summary>
		/// Returns 1 for filerList2 and 0 otherwise, including before any pane has been entered.
		/// </summary>
		public int GetActiveListNum()
		{
			if (ReferenceEquals(_activeList, filerList2))
				return 1;
			else
				return 0;
		}
		/// <summary>
		/// The left panel gets half the width and filerPanel2, docked to fill, takes the rest, e.g.
		/// a width of 510 gives 255 each.
		/// </summary>
		private void Filer_Resize(object sender, EventArgs e)
		{
			this.filerPanel1.Width = this.Width / 2;
		}


        /// <summary>
        /// Decided by current keyboard focus rather than _activeList, so it returns null whenever
        /// another control has focus.
        /// </summary>
        public FileListView ActiveList
        {
            get
            {
                if (filerList1.Focused)
                    return filerList1;

                if (filerList2.Focused)
                    return filerList2;

                return null;
            }
        }
		/// <summary>
		/// Reloads the focused pane and then copies its listing into the other pane, so both show
		/// the same folder. Does nothing when neither pane has focus.
		/// </summary>
		public void SyncList()
		{
			if (ReferenceEquals(ActiveList, filerList1))
			{
				filerList1.UpdateList(true);
				filerList2.CopyFromList(ref filerList1);
			}
			else if (ReferenceEquals(ActiveList, filerList2))
			{
				filerList2.UpdateList(true);
				filerList1.CopyFromList(ref filerList2);
			}
		}
		/// <summary>
		/// Copies the last-entered pane's selection into the other pane's folder. The two roots are
		/// compared with case-sensitive string equality. Nothing happens when no pane has been
		/// entered or the selection is empty.
		/// </summary>
		public void FilerCopy()
		{
			if (filerList1.Root == filerList2.Root)
			{
				MessageBox.Show("同じディレクトリ間でコピーはできません", "同じフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			FileListView targetFl, subFl;

			if (ReferenceEquals(_activeList, filerList1))
			{
				targetFl = filerList1;
				subFl = filerList2;
			}
			else if (ReferenceEquals(_activeList, filerList2))
			{
				targetFl = filerList2;
				subFl = filerList1;
			}
			else
				return;

			if (targetFl.SelectedCount == 0)
				return;

			// The selection is copied into a new array before the other pane acts on it.
			string[] sf = new string[targetFl.SelectedFiles.Count];
			targetFl.SelectedFiles.CopyTo(sf);
			subFl.FileCopy(sf);
		}
		/// <summary>
		/// Uses the same source and destination rules as FilerCopy, but moves the items instead of
		/// copying them.
		/// </summary>
		public void FilerMove()
		{
			if (filerList1.Root == filerList2.Root)
			{
				MessageBox.Show("同じフォルダ間で移動はできません", "同じフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			FileListView targetFl, subFl;

			if (ReferenceEquals(_activeList, filerList1))
			{
				targetFl = filerList1;
				subFl = filerList2;
			}
			else if (ReferenceEquals(_activeList, filerList2))
			{
				targetFl = filerList2;
				subFl = filerList1;
			}
			else
				return;

			if (targetFl.SelectedCount == 0)
				return;

			string[] sf = new string[targetFl.SelectedFiles.Count];
			targetFl.SelectedFiles.CopyTo(sf);
			subFl.FileMove(sf);

			// Assigning the source pane's Root to itself runs its setter again; this is the only
			// step here that acts on the pane the items were moved out of.
			targetFl.Root = targetFl.Root;
		}
		/// <summary>
		/// The last-entered pane compares itself against the other pane. When no pane has been
		/// entered, filerList2 does the comparing.
		/// </summary>
		public void CompareList(int CompareMode)
		{
			if (ReferenceEquals(_activeList, filerList1))
				filerList1.CompareList(filerList2, CompareMode);
			else
				filerList2.CompareList(filerList1, CompareMode);
		}
		
		/// <summary>
		/// Serves both panes, since the designer wires filerList2 here as well, so sender tells
		/// which pane was clicked.
		/// </summary>
		private void filerList1_MouseDown(object sender, MouseEventArgs e)
		{
			if (MouseRightButtonDown != null && e.Button == MouseButtons.Right)
				MouseRightButtonDown(sender, e);
		}
		
		//列サイズの同期
		private void filerList1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Only the focused pane propagates widths. Setting filerList2's width raises
			// filerList2's own ColumnWidthChanged, and the sibling handler ignores it because
			// filerList2 is not the active control, so the two handlers don't trigger each other.
			if (ReferenceEquals(this.ActiveControl, filerList1))
			{
				// Skips columns the other pane lacks, e.g. index 3 when that pane has only columns
				// 0 to 2.
				if (filerList2.Columns.Count - 1 < e.ColumnIndex)
					return;
				
				filerList2.Columns[e.ColumnIndex].Width = filerList1.Columns[e.ColumnIndex].Width;

				if (FilerColumnWidthChanged != null)
					FilerColumnWidthChanged(this, filerList1);
			}
		}
		private void filerList2_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			if (ReferenceEquals(this.ActiveControl, filerList2))
			{
				if (filerList1.Columns.Count - 1 < e.ColumnIndex)
					return;
				
				filerList1.Columns[e.ColumnIndex].Width = filerList2.Columns[e.ColumnIndex].Width;

				if (FilerColumnWidthChanged != null)
					FilerColumnWidthChanged(this, filerList2);
			}
		}
		/// <summary>
		/// Goes index by index over filerList1's columns and copies each width from flv onto both
		/// panes. It stops at the first index flv doesn't have, and does nothing when flv is null.
		/// </summary>
		public void SyncFilerColumnWidth(FileListView flv)
		{
			if (flv != null)
			{
				for (int i=0; i<filerList1.Columns.Count; i++)
				{
					if (flv.Columns.Count - 1 < i)
						return;
					
					filerList1.Columns[i].Width = flv.Columns[i].Width;
					filerList2.Columns[i].Width = flv.Columns[i].Width;
				}
			}
		}
		/// <summary>
		/// Gives both panes the same name, size, type and date column widths.
		/// </summary>
		public void SetColumnWidth(int nameCol, int sizeCol, int typeCol, int dateCol)
		{
			filerList1.ColumnWidthName = nameCol;
			filerList1.ColumnWidthSize = sizeCol;
			filerList1.ColumnWidthType = typeCol;
	        filerList1.ColumnWidthDate = dateCol;

			filerList2.ColumnWidthName = nameCol;
			filerList2.ColumnWidthSize = sizeCol;
			filerList2.ColumnWidthType = typeCol;
	        filerList2.ColumnWidthDate = dateCol;
		}
		public void SetColumnView(bool sizeCol, bool typeCol, bool dateCol)
		{
			filerList1.SetViewColumn(sizeCol, typeCol, dateCol);
			filerList2.SetViewColumn(sizeCol, typeCol, dateCol);
		}
		public void SetByteView(bool byteView)
		{
			filerList1.ByteView = byteView;
			filerList2.ByteView = byteView;
		}
		
		/// <summary>
		/// Changes only the toolbar buttons' font; the list panes keep their own font.
		/// </summary>
		public void SetFont(Font f)
		{
			pathBtn1.Font = f;
			pathBtn2.Font = f;
			driveBtn1.Font = f;
			driveBtn2.Font = f;
		}
		

    }
}
