/*
 * A file-browser control that lays out three to ten side-by-side columns. Each column is a Panel
 * holding a path ToolStrip above a FileListView, and the columns are chained so each view knows
 * its left neighbour as ParentList and its right neighbour as ChildList. Three parallel lists keep
 * one entry per column at the same index, and each view's Tag holds that index so handlers can
 * find its strip. Display settings are cached in fields and pushed both to every existing view and
 * to each view created later, while view events are re-raised as this control's own events.
 * OpenByList and the path-string constructor fill columns left to right with a folder chain,
 * selecting in each column the folder shown in the next, and the sentinel root "HOME" marks the
 * leftmost starting view.
 */
namespace UtilityLibrary {
    using Microsoft.VisualBasic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing.Text;

    public class MultiColumn : UserControl {
        private string _audioExt;
        private int _columnCount;
        private IContainer components;
        /// <summary>
        /// _pList[i], _tsList[i] and _flvList[i] belong to column i; every create, remove and
        /// dispose step touches all three together so their indices stay aligned.
        /// </summary>
        private List<Panel> _pList;
        private List<FileListView> _flvList;
        private List<ToolStrip> _tsList;
        /// <summary>
        /// The view that most recently received focus through flv_Enter. It is null until a view is
        /// entered, or after ChangeColumnCount removes it. FileCopy and the tab order work from it,
        /// whereas the ActiveList property checks focus instead.
        /// </summary>
        private FileListView _activeList;
        /// <summary>
        /// The colour, extension and flag fields mirror what was last set through the public
        /// properties, and each new column copies them, so a setting made before a column is added
        /// still reaches it.
        /// </summary>
        private Color _backgroundColor;
        private Color _backgroundColorNetDrive;
        private Color _backgroundColorStripe;
        private Color _itemColorExe;
        private Color _itemColorFolder;
        private Color _itemColorHidden;
        private Color _itemColorNormal;
        private Color _itemColorSpecial1;
        private Color _itemColorSpecial2;
        private Color _itemColorSpecial3;
        private string _itemColorSpecial2Ext;
        private string _itemColorSpecial3Ext;
        private bool _useItemColor;
        private bool _useStripeColor;
        private bool _useNetDriveColor;
        /// <summary>
        /// Backing delegates for the explicit events below. Handlers are combined and removed by
        /// hand, and each raise site checks for null because an event with no subscribers leaves
        /// its field null.
        /// </summary>
        private SelectFileChangedHandler SelectFileChangedEvent;
        private ActiveRootChangedHandler ActiveRootChangedEvent;
        private ItemDoubleClickHandler ItemDoubleClickEvent;
        private ListKeyDownHandler ListKeyDownEvent;
        private MouseEventHandler MouseRightButtonDownEvent;
        private ImageList imageList1;

        public event SelectFileChangedHandler SelectFileChanged {
            add {
                SelectFileChangedEvent = (SelectFileChangedHandler)Delegate.Combine(SelectFileChangedEvent, value);
            }
            remove {
                SelectFileChangedEvent = (SelectFileChangedHandler)Delegate.Remove(SelectFileChangedEvent, value);
            }
        }

        public event ActiveRootChangedHandler ActiveRootChanged {
            add {
                ActiveRootChangedEvent = (ActiveRootChangedHandler)Delegate.Combine(ActiveRootChangedEvent, value);
            }
            remove {
                ActiveRootChangedEvent = (ActiveRootChangedHandler)Delegate.Remove(ActiveRootChangedEvent, value);
            }
        }

        public event ItemDoubleClickHandler ItemDoubleClick {
            add {
                ItemDoubleClickEvent = (ItemDoubleClickHandler)Delegate.Combine(ItemDoubleClickEvent, value);
            }
            remove {
                ItemDoubleClickEvent = (ItemDoubleClickHandler)Delegate.Remove(ItemDoubleClickEvent, value);
            }
        }

        public event ListKeyDownHandler ListKeyDown {
            add {
                ListKeyDownEvent = (ListKeyDownHandler)Delegate.Combine(ListKeyDownEvent, value);
            }
            remove {
                ListKeyDownEvent = (ListKeyDownHandler)Delegate.Remove(ListKeyDownEvent, value);
            }
        }

        public event MouseEventHandler MouseRightButtonDown {
            add {
                MouseRightButtonDownEvent = (MouseEventHandler)Delegate.Combine(MouseRightButtonDownEvent, value);
            }
            remove {
                MouseRightButtonDownEvent = (MouseEventHandler)Delegate.Remove(MouseRightButtonDownEvent, value);
            }
        }

        /// <summary>
        /// Default constructor: three columns and no stored paths, with column 0 starting at "HOME"
        /// and no list active until one is entered.
        /// </summary>
        public MultiColumn() {
            this._itemColorHidden = Color.Silver;
            this._itemColorFolder = Color.Green;
            this._itemColorExe = Color.Red;
            this._itemColorSpecial1 = Color.Blue;
            this._itemColorSpecial2 = Color.Purple;
            this._itemColorSpecial3 = Color.Orange;
            this._itemColorNormal = Color.Black;
            this._itemColorSpecial2Ext = "";
            this._itemColorSpecial3Ext = "";
            this._audioExt = "";
            this._backgroundColor = Color.White;
            this._backgroundColorNetDrive = Color.Pink;
            this._backgroundColorStripe = Color.FromArgb(0xff, 0xff, 0xe1);
            // _columnCount must be set before InitializeComponent subscribes MultiColumn_Resize,
            // which divides by it, and before CreateMultiColumn, which builds exactly that many
            // columns.
            this._columnCount = 3;
            this._pList = new List<Panel>();
            this._flvList = new List<FileListView>();
            this._tsList = new List<ToolStrip>();
            this.InitializeComponent();
            this._activeList = null;
            base.Leave += new EventHandler(this.MultiColumn_Leave);
            // The lists are still empty here, so the count check in CreateMultiColumn passes and
            // the columns get built.
            this.CreateMultiColumn(false, false);
        }

        /// <summary>
        /// For each column but the last, re-selects in it the folder that the next column shows as
        /// its Root, restoring the trail of highlighted entries across the chain.
        /// </summary>
        public void RecoverSelection() {
            for (int i = 0; i < this._flvList.Count - 1; i++) {
                this._flvList[i].ForceSelect(this._flvList[i + 1].Root, false);
            }
        }

        /// <summary>
        /// Restores a saved layout: Paths is the ';'-joined form produced by GetPaths, and
        /// ActiveListNum is the index from GetActiveListNum.
        /// </summary>
        public MultiColumn(int ColumnCnt, string Paths, int ActiveListNum, bool showHidden, bool showAudioOnly) {
            this._itemColorHidden = Color.Silver;
            this._itemColorFolder = Color.Green;
            this._itemColorExe = Color.Red;
            this._itemColorSpecial1 = Color.Blue;
            this._itemColorSpecial2 = Color.Purple;
            this._itemColorSpecial3 = Color.Orange;
            this._itemColorNormal = Color.Black;
            this._itemColorSpecial2Ext = "";
            this._itemColorSpecial3Ext = "";
            this._audioExt = "";
            this._backgroundColor = Color.White;
            this._backgroundColorNetDrive = Color.Pink;
            this._backgroundColorStripe = Color.FromArgb(0xff, 0xff, 0xe1);
            this._columnCount = ColumnCnt;
            // Out-of-range counts are clamped here, so 1 becomes 3 and 15 becomes 10, whereas the
            // ColumnCount setter ignores such values instead.
            if (this._columnCount < 3) {
                this._columnCount = 3;
            }
            else if (this._columnCount > 10) {
                this._columnCount = 10;
            }
            this._pList = new List<Panel>();
            this._flvList = new List<FileListView>();
            this._tsList = new List<ToolStrip>();
            this.InitializeComponent();
            this._activeList = null;
            base.Leave += new EventHandler(this.MultiColumn_Leave);
            this.CreateMultiColumn(showHidden, showAudioOnly);
            string s = Paths;
            char[] separator = new char[] { ';' };
            // Example: "C:\;C:\a;C:\a\b" with 3 columns sets those three roots, selecting "C:\a"
            // in column 0 and "C:\a\b" in column 1; entries beyond the last column are dropped by
            // the break.
            string[] paths = s.Split(separator);
            for (int index = 0; index < paths.Length; index++) {
                if (this._flvList.Count - 1 < index) {
                    break;
                }
                this._flvList[index].Root = paths[index];
                if (index < (paths.Length - 1)) {
                    this._flvList[index].ForceSelect(paths[index + 1], false);
                }
            }
            // Clamped to a valid column index, so 5 with 3 columns becomes 2 and -1 becomes 0.
            if (ActiveListNum < 0) {
                ActiveListNum = 0;
            }
            else if (ActiveListNum > (this._columnCount - 1)) {
                ActiveListNum = this._columnCount - 1;
            }
            this._activeList = this._flvList[ActiveListNum];
            if (this.ActiveRootChangedEvent != null) {
                this.ActiveRootChangedEvent(this, ShellAPI.GetDisplayName(this._activeList.Root, ""));
            }
            // The active column's panel gets TabIndex 0 and the rest follow in column order as
            // i+1, the same arrangement SetTabIndex produces.
            for (int i = 0; i < this._pList.Count; i++) {
                this._pList[i].TabIndex = i + 1;
            }
            this._pList[ActiveListNum].TabIndex = 0;
        }

        /// <summary>
        /// Joins the column roots with ';', stopping at the first disabled view, so that view and
        /// all after it are left out; if column 0 is disabled the result is empty. The output is
        /// the Paths format the second constructor splits.
        /// </summary>
        public string GetPaths() {
            string str = "";
            for (int i = 0; i < this._flvList.Count; i++) {
                if (!this._flvList[i].Enabled) {
                    break;
                }
                if (i == 0) {
                    str = this._flvList[i].Root;
                }
                else {
                    str = str + ";" + this._flvList[i].Root;
                }
            }
            return str;
        }

        /// <summary>
        /// Position of _activeList among the columns. It returns 0 both when no list has been
        /// entered and when the remembered list is no longer present, so a result of 0 alone does
        /// not tell these cases apart.
        /// </summary>
        public int GetActiveListNum() {
            if (this._activeList != null) {
                for (int i = 0; i < this._flvList.Count; i++) {
                    if (this._activeList == this._flvList[i]) {
                        return i;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// On leaving the control, the tab order is rearranged so tabbing back in lands on the last
        /// active column first.
        /// </summary>
        private void MultiColumn_Leave(object sender, EventArgs e) {
            this.SetTabIndex();
        }

        /// <summary>
        /// Shows a file or folder across the columns. Returns false only when FileName is neither
        /// an existing directory nor an existing file; for a file, its containing folder is shown
        /// and the file itself is selected.
        /// </summary>
        public bool OpenByList(string FileName) {
            string folder;
            if (Directory.Exists(FileName)) {
                folder = FileName;
            }
            else {
                if (!File.Exists(FileName)) {
                    return false;
                }
                folder = Path.GetDirectoryName(FileName);
            }
            // list becomes the ancestor chain from the drive root down to folder, so "C:\a\b"
            // gives ["C:\", "C:\a", "C:\a\b"]. Path.GetDirectoryName returns null at a root, which
            // ends the loop.
            List<string> list = new List<string>();
            list.Add(folder);
            for (string parent = Path.GetDirectoryName(folder); parent != null; parent = Path.GetDirectoryName(parent)) {
                list.Insert(0, parent);
            }
            // column and level stay -1 unless a column already shows a directory on the target's
            // ancestor chain; that decides between reusing the matched column and rebuilding from
            // the left.
            int column = -1;
            int level = -1;
            // Columns are scanned from the right and path levels from the deepest, so the
            // rightmost column showing the deepest usable ancestor wins; roots are compared
            // ignoring case.
            for (int matchColumn = this._flvList.Count - 1; matchColumn >= 0; matchColumn--) {
                for (int matchLevel = list.Count - 1; matchLevel >= 0; matchLevel--) {
                    // A match at column matchColumn for path level matchLevel counts only if the columns
                    // to the right can hold the rest of the chain: (Count-1-matchColumn) must be at least
                    // (Count-1-matchLevel along the path). Example: 3 columns, chain of 4 levels, Root
                    // of column 1 matches level 1: 3-1-1 = 1 right column, 4-1-1 = 2 levels left,
                    // so it is rejected.
                    if ((string.Compare(this._flvList[matchColumn].Root, list[matchLevel], true) == 0) && ((((this._flvList.Count - 1) - matchColumn) - ((list.Count - 1) - matchLevel)) >= 0)) {
                        column = matchColumn;
                        level = matchLevel;
                        // From the matched column rightwards, each column takes the next level of
                        // the chain and selects the level after it, and columns past the chain's
                        // end get an empty root. Example: 4 columns, chain
                        // ["C:\","C:\a","C:\a\b"], column 1 showing "C:\a": column 1 keeps "C:\a"
                        // and selects "C:\a\b", column 2 gets "C:\a\b", and column 3 gets "".
                        while (column < this._flvList.Count) {
                            if (level < list.Count) {
                                this._flvList[column].Root = list[level];
                                if (level < (list.Count - 1)) {
                                    this._flvList[column].ForceSelect(list[level + 1], false);
                                }
                            }
                            else {
                                this._flvList[column].Root = "";
                            }
                            column = column + 1;
                            level = level + 1;
                        }
                        // Focus goes to the rightmost column with a non-empty root, and the target
                        // file is selected there if it is a file; this loop never picks column 0.
                        for (int index = this._flvList.Count - 1; index > 0; index--) {
                            if (this._flvList[index].Root != "") {
                                if (File.Exists(FileName)) {
                                    this._flvList[index].ForceSelect(FileName, true);
                                }
                                this._flvList[index].Focus();
                                break;
                            }
                        }
                        return true;
                    }
                }
            }
            if (column == -1) {
                // With no matching column, the chain is trimmed from the top until it fits in
                // Count-1 columns, keeping the deepest levels. Example: 3 columns and
                // ["C:\","C:\a","C:\a\b","C:\a\b\c"] keep ["C:\a\b","C:\a\b\c"].
                while (list.Count > (this._flvList.Count - 1)) {
                    list.RemoveAt(0);
                }
                // "HOME" is put in front only when at least two columns would otherwise stay
                // unused. For example, 5 columns and ["C:\","C:\a"] become ["HOME","C:\","C:\a"],
                // but with 3 columns and two levels nothing is added.
                if ((this._flvList.Count - list.Count) > 1) {
                    list.Insert(0, "HOME");
                }
                // Only the first list.Count columns are assigned here, each selecting the next
                // entry of the chain.
                for (int index = 0; index < list.Count; index++) {
                    this._flvList[index].Root = list[index];
                    if (index < (list.Count - 1)) {
                        this._flvList[index].ForceSelect(list[index + 1], false);
                    }
                }
                if (File.Exists(FileName)) {
                    // Column list.Count - 1 holds the target folder, so the file is selected and
                    // focus is given there.
                    this._flvList[list.Count - 1].ForceSelect(FileName, true);
                }
                this._flvList[list.Count - 1].Focus();
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the column controls from scratch when the panel count differs from
        /// _columnCount, disposing any old ones first; otherwise it does nothing. The neighbour
        /// wiring reads _flvList[1], which the 3-to-10 clamp guarantees exists.
        /// </summary>
        private void CreateMultiColumn(bool showHidden, bool showAudioOnly) {
            if (this._pList.Count != this._columnCount) {
                int index;
                for (index = 0; index < this._pList.Count; index++) {
                    this._pList[index].Dispose();
                    this._tsList[index].Dispose();
                    this._flvList[index].Dispose();
                }
                this._pList.Clear();
                this._tsList.Clear();
                this._flvList.Clear();
                for (index = 0; index < this._columnCount; index++) {
                    Panel panel = new Panel();
                    ToolStrip strip = new ToolStrip();
                    FileListView view = new FileListView();
                    this._pList.Add(panel);
                    this._tsList.Add(strip);
                    this._flvList.Add(view);
                    panel.Parent = this;
                    strip.AutoSize = false;
                    strip.Parent = panel;
                    // The strip sits 2 pixels from the top of the panel and stretches with its
                    // width.
                    strip.Top = 2;
                    strip.Width = panel.Width - 2;
                    strip.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                    strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                    // The one button shows the column's folder icon and name, set in
                    // FileListView_RootChange, and its width follows the strip through ts_Resize.
                    ToolStripButton button = new ToolStripButton {
                        DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        AutoSize = false,
                        Width = strip.Width - 2
                    };
                    button.Click += new EventHandler(this.PathBtn_Click);
                    strip.Items.Add(button);
                    strip.ImageList = this.imageList1;
                    strip.Resize += new EventHandler(this.ts_Resize);
                    view.Parent = panel;
                    // With Top = strip height + 4 and Height = panel height - strip height - 6,
                    // the view leaves 4 pixels below the strip and 2 pixels at the panel's bottom.
                    view.Top = strip.Height + 4;
                    view.Width = panel.Width - 2;
                    view.Height = (panel.Height - strip.Height) - 6;
                    view.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                    view.Root = "";
                    view.AudioExt = this._audioExt;
                    view.MultiColumnView = true;
                    view.AllowDrop = true;
                    // Two handlers are hooked on Enter. Multicast delegates run in subscription
                    // order, so FileListView_Enter raises ActiveRootChanged before flv_Enter
                    // updates _activeList.
                    view.RootChanged += new FileListView.RootChangedHandler(this.FileListView_RootChange);
                    view.SelectFileChanged += new FileListView.SelectFileChangedHandler(this.FileListView_SelectFileChange);
                    view.Enter += new EventHandler(this.FileListView_Enter);
                    view.DoubleClick += new EventHandler(this.FileListView_DoubleClick);
                    view.ListKeyDown += new FileListView.ListKeyDownHandler(this.flv_ListKeyDown);
                    view.Enter += new EventHandler(this.flv_Enter);
                    view.MouseDown += new MouseEventHandler(this.flv_MouseDown);
                    // Copies the cached display settings so a new view matches the others;
                    // AudioExt is assigned both above and below.
                    view.UseItemColor = this._useItemColor;
                    view.UseStripeColor = this._useStripeColor;
                    view.UseNetDriveColor = this._useNetDriveColor;
                    view.ItemColorHidden = this._itemColorHidden;
                    view.ItemColorFolder = this._itemColorFolder;
                    view.ItemColorExe = this._itemColorExe;
                    view.ItemColorSpecial1 = this._itemColorSpecial1;
                    view.ItemColorSpecial2 = this._itemColorSpecial2;
                    view.ItemColorSpecial3 = this._itemColorSpecial3;
                    view.ItemColorNormal = this._itemColorNormal;
                    view.AudioExt = this._audioExt;
                    view.ItemColorSpecial2Ext = this._itemColorSpecial2Ext;
                    view.ItemColorSpecial3Ext = this._itemColorSpecial3Ext;
                    view.BackgroundColor = this._backgroundColor;
                    view.BackgroundColorNetDrive = this._backgroundColorNetDrive;
                    view.BackgroundColorStripe = this._backgroundColorStripe;
                    view.SetShowInfo(showHidden, showAudioOnly, false, false);
                }
                // Tag stores the column index that FileListView_RootChange uses to find the strip.
                // Column 0 gets only a ChildList, the last column only a ParentList, and middle
                // columns get both.
                for (index = 0; index < this._flvList.Count; index++) {
                    this._pList[index].TabIndex = index;
                    this._flvList[index].Tag = index;
                    if (index == 0) {
                        this._flvList[0].ChildList = this._flvList[1];
                    }
                    else if (index == (this._flvList.Count - 1)) {
                        this._flvList[index].ParentList = this._flvList[index - 1];
                    }
                    else {
                        this._flvList[index].ParentList = this._flvList[index - 1];
                        this._flvList[index].ChildList = this._flvList[index + 1];
                    }
                }
                // An extra strip holding the home button, image 0 of imageList1, is added to
                // column 0 only. Column 0's path strip is shifted to the right of it and narrowed
                // by its width.
                ToolStrip strip2 = new ToolStrip {
                    ImageList = this.imageList1,
                    Parent = this._pList[0]
                };
                ToolStripButton button2 = new ToolStripButton {
                    ImageIndex = 0,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    AutoSize = false
                };
                button2.Click += new EventHandler(this.HomeBtn_Click);
                strip2.Items.Add(button2);
                strip2.Top = 2;
                strip2.LayoutStyle = ToolStripLayoutStyle.Flow;
                strip2.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                this._tsList[0].Left = strip2.Width + 2;
                this._tsList[0].Width = (this._pList[0].Width - 4) - strip2.Width;
                this._tsList[0].Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                button2.Height--;
                // Column 0 starts at the "HOME" sentinel, and the Resize call then lays out the
                // new panels across the control.
                this._flvList[0].Root = "HOME";
                this.MultiColumn_Resize(this, null);
            }
        }

        /// <summary>
        /// Changes the number of columns at runtime. Counts outside 3 to 10, or equal to the
        /// current count, are ignored without error. Shrinking removes columns from the right,
        /// growing appends them, and the remaining columns keep their roots.
        /// </summary>
        private void ChangeColumnCount(int count) {
            if ((count >= 3) && (count <= 10)) {
                if (this._columnCount != count) {
                    int index;
                    if (this._columnCount > count) {
                        while (this._pList.Count > count) {
                            this._pList[this._pList.Count - 1].Dispose();
                            this._tsList[this._tsList.Count - 1].Dispose();
                            this._flvList[this._flvList.Count - 1].Dispose();
                            this._pList.RemoveAt(this._pList.Count - 1);
                            this._tsList.RemoveAt(this._tsList.Count - 1);
                            this._flvList.RemoveAt(this._flvList.Count - 1);
                        }
                        // The new last column still points at the disposed view, so its ChildList
                        // is cleared.
                        this._flvList[this._flvList.Count - 1].ChildList = null;
                        // If the active view was among the removed ones, _activeList becomes null,
                        // so FileCopy and SetTabIndex stop using it.
                        if (!this._flvList.Contains(this._activeList)) {
                            this._activeList = null;
                        }
                    }
                    else {
                        int addCount = count - this._pList.Count;
                        for (index = 0; index < addCount; index++) {
                            Panel panel = new Panel();
                            ToolStrip strip = new ToolStrip();
                            FileListView view = new FileListView();
                            this._pList.Add(panel);
                            this._tsList.Add(strip);
                            this._flvList.Add(view);
                            panel.Parent = this;
                            strip.AutoSize = false;
                            strip.Parent = panel;
                            strip.Top = 2;
                            strip.Width = panel.Width - 2;
                            strip.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                            strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                            ToolStripButton button = new ToolStripButton {
                                DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                                ImageAlign = ContentAlignment.MiddleLeft,
                                AutoSize = false,
                                Width = strip.Width - 2
                            };
                            button.Click += new EventHandler(this.PathBtn_Click);
                            strip.Items.Add(button);
                            strip.ImageList = this.imageList1;
                            strip.Resize += new EventHandler(this.ts_Resize);
                            view.Parent = panel;
                            view.Top = strip.Height + 4;
                            view.Width = panel.Width - 2;
                            view.Height = (panel.Height - strip.Height) - 6;
                            view.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                            view.Root = "";
                            view.AudioExt = this._audioExt;
                            view.MultiColumnView = true;
                            view.AllowDrop = true;
                            view.RootChanged += new FileListView.RootChangedHandler(this.FileListView_RootChange);
                            view.SelectFileChanged += new FileListView.SelectFileChangedHandler(this.FileListView_SelectFileChange);
                            view.Enter += new EventHandler(this.FileListView_Enter);
                            view.DoubleClick += new EventHandler(this.FileListView_DoubleClick);
                            view.ListKeyDown += new FileListView.ListKeyDownHandler(this.flv_ListKeyDown);
                            view.Enter += new EventHandler(this.flv_Enter);
                            view.MouseDown += new MouseEventHandler(this.flv_MouseDown);
                            view.UseItemColor = this._useItemColor;
                            view.UseStripeColor = this._useStripeColor;
                            view.UseNetDriveColor = this._useNetDriveColor;
                            view.ItemColorHidden = this._itemColorHidden;
                            view.ItemColorFolder = this._itemColorFolder;
                            view.ItemColorExe = this._itemColorExe;
                            view.ItemColorSpecial1 = this._itemColorSpecial1;
                            view.ItemColorSpecial2 = this._itemColorSpecial2;
                            view.ItemColorSpecial3 = this._itemColorSpecial3;
                            view.ItemColorNormal = this._itemColorNormal;
                            view.AudioExt = this._audioExt;
                            view.ItemColorSpecial2Ext = this._itemColorSpecial2Ext;
                            view.ItemColorSpecial3Ext = this._itemColorSpecial3Ext;
                            view.BackgroundColor = this._backgroundColor;
                            view.BackgroundColorNetDrive = this._backgroundColorNetDrive;
                            view.BackgroundColorStripe = this._backgroundColorStripe;
                            // New columns read ShowHidden and ShowAudioOnly from column 0, so they
                            // start with the same filters as the existing views.
                            view.SetShowInfo(this.ShowHidden, this.ShowAudioOnly, false, false);
                        }
                        // All links are rewired, which also gives the previous last column a
                        // ChildList pointing at the first added view.
                        for (index = 0; index < this._flvList.Count; index++) {
                            this._pList[index].TabIndex = index;
                            this._flvList[index].Tag = index;
                            if (index == 0) {
                                this._flvList[0].ChildList = this._flvList[1];
                            }
                            else if (index == (this._flvList.Count - 1)) {
                                this._flvList[index].ParentList = this._flvList[index - 1];
                            }
                            else {
                                this._flvList[index].ParentList = this._flvList[index - 1];
                                this._flvList[index].ChildList = this._flvList[index + 1];
                            }
                        }
                    }
                    // _columnCount is updated before the resize so the width division uses the new
                    // count.
                    this._columnCount = count;
                    this.MultiColumn_Resize(this, null);
                }
            }
        }

        /// <summary>
        /// Only right-button presses are forwarded, with the view itself as sender.
        /// </summary>
        private void flv_MouseDown(object sender, MouseEventArgs e) {
            if ((this.MouseRightButtonDownEvent != null) && (e.Button == MouseButtons.Right)) {
                this.MouseRightButtonDownEvent(sender, e);
            }
        }

        /// <summary>
        /// Entering a view makes it the active list and restores plain left-to-right tab order,
        /// with TabIndex equal to the column index, while focus is inside.
        /// </summary>
        private void flv_Enter(object sender, EventArgs e) {
            this._activeList = (FileListView)sender;
            for (int i = 0; i < this._pList.Count; i++) {
                this._pList[i].TabIndex = i;
            }
        }

        /// <summary>
        /// Gives every panel TabIndex i+1, then the active one 0; with no active list, every panel
        /// keeps i+1.
        /// </summary>
        private void SetTabIndex() {
            int index;
            for (index = 0; index < this._pList.Count; index++) {
                this._pList[index].TabIndex = index + 1;
            }
            for (index = 0; index < this._flvList.Count; index++) {
                if (this._flvList[index] == this._activeList) {
                    this._pList[index].TabIndex = 0;
                    return;
                }
            }
        }

        private void flv_ListKeyDown(object sender, KeyEventArgs e) {
            if (this.ListKeyDownEvent != null) {
                this.ListKeyDownEvent(sender, e);
            }
        }

        /// <summary>
        /// This setter and the colour and flag setters below follow one pattern: store the value,
        /// then push it to every current view. Their getters return the stored field rather than
        /// reading a view.
        /// </summary>
        public string AudioExt {
            get {
                return this._audioExt;
            }
            set {
                this._audioExt = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].AudioExt = this._audioExt;
                }
            }
        }

        public Color BackgroundColor {
            get {
                return this._backgroundColor;
            }
            set {
                this._backgroundColor = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].BackgroundColor = value;
                }
            }
        }

        public Color BackgroundColorNetDrive {
            get {
                return this._backgroundColorNetDrive;
            }
            set {
                this._backgroundColorNetDrive = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].BackgroundColorNetDrive = value;
                }
            }
        }

        public Color BackgroundColorStripe {
            get {
                return this._backgroundColorStripe;
            }
            set {
                this._backgroundColorStripe = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].BackgroundColorStripe = value;
                }
            }
        }

        /// <summary>
        /// Reads the stored count. Writes go through ChangeColumnCount and are dropped if they fall
        /// outside 3 to 10.
        /// </summary>
        public int ColumnCount {
            get {
                return this._columnCount;
            }
            set {
                this.ChangeColumnCount(value);
            }
        }

        public Color ItemColorExe {
            get {
                return this._itemColorExe;
            }
            set {
                this._itemColorExe = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorExe = value;
                }
            }
        }

        public Color ItemColorFolder {
            get {
                return this._itemColorFolder;
            }
            set {
                this._itemColorFolder = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorFolder = value;
                }
            }
        }

        public Color ItemColorHidden {
            get {
                return this._itemColorHidden;
            }
            set {
                this._itemColorHidden = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorHidden = value;
                }
            }
        }

        public Color ItemColorNormal {
            get {
                return this._itemColorNormal;
            }
            set {
                this._itemColorNormal = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorNormal = value;
                }
            }
        }

        public Color ItemColorSpecial1 {
            get {
                return this._itemColorSpecial1;
            }
            set {
                this._itemColorSpecial1 = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorSpecial1 = value;
                }
            }
        }

        public Color ItemColorSpecial2 {
            get {
                return this._itemColorSpecial2;
            }
            set {
                this._itemColorSpecial2 = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorSpecial2 = value;
                }
            }
        }

        public Color ItemColorSpecial3 {
            get {
                return this._itemColorSpecial3;
            }
            set {
                this._itemColorSpecial3 = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorSpecial3 = value;
                }
            }
        }

        public string ItemColorSpecial2Ext {
            get {
                return this._itemColorSpecial2Ext;
            }
            set {
                this._itemColorSpecial2Ext = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorSpecial2Ext = value;
                }
            }
        }

        public string ItemColorSpecial3Ext {
            get {
                return this._itemColorSpecial3Ext;
            }
            set {
                this._itemColorSpecial3Ext = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ItemColorSpecial3Ext = value;
                }
            }
        }

        /// <summary>
        /// Callers get the internal list itself rather than a copy, so changes made through it
        /// bypass the matching panel and strip lists.
        /// </summary>
        public List<FileListView> Lists {
            get {
                return this._flvList;
            }
        }

        /// <summary>
        /// Splits the control width with integer division, and the last panel also takes the
        /// remainder. Example: width 427 with 3 columns gives 142, 142 and 143.
        /// </summary>
        private void MultiColumn_Resize(object sender, EventArgs e) {
            int columnWidth = base.Width / this._columnCount;
            for (int i = 0; i < this._pList.Count; i++) {
                this._pList[i].Top = 0;
                this._pList[i].Left = i * columnWidth;
                if (i < (this._pList.Count - 1)) {
                    this._pList[i].Width = columnWidth;
                }
                else {
                    this._pList[i].Width = base.Width - this._pList[i].Left;
                }
                this._pList[i].Height = base.Height;
            }
            // Changing each view's width by one and back runs its resize handling while leaving
            // its final size as it was.
            foreach (FileListView view in this._flvList) {
                view.Width++;
                view.Width--;
            }
        }

        /// <summary>
        /// Clears every column except the first, then returns column 0 to "HOME" and focuses it.
        /// </summary>
        private void HomeBtn_Click(object sender, EventArgs e) {
            if (this._flvList.Count != 0) {
                for (int i = this._flvList.Count - 1; i > 0; i--) {
                    this._flvList[i].Root = "";
                }
                this._flvList[0].Root = "HOME";
                this._flvList[0].Focus();
            }
        }

        private void FileListView_SelectFileChange(object sender, int SelCount, FileListView.FileDataInfo e) {
            if (this.SelectFileChangedEvent != null) {
                this.SelectFileChangedEvent(sender, SelCount, e);
            }
        }

        /// <summary>
        /// Refreshes a column's path button whenever its view's root changes, using Tag as the
        /// column index; a disabled view gets a blank button.
        /// </summary>
        private void FileListView_RootChange(object sender) {
            FileListView list = (FileListView)sender;
            if (list.Enabled) {
                if (list.Root == "HOME") {
                    this._tsList[(int)list.Tag].Items[0].ImageIndex = 0;
                    this._tsList[(int)list.Tag].Items[0].Text = "Home";
                }
                else {
                    Icon icon = ShellAPI.GetSmallFileIcon(list.Root);
                    if (icon != null) {
                        this._tsList[(int)list.Tag].Items[0].Image = icon.ToBitmap();
                    }
                    else {
                        this._tsList[(int)list.Tag].Items[0].Image = null;
                    }
                    // The full display name goes in the tooltip, which ts_Resize later reuses as
                    // the source text; the button shows a shortened form.
                    string text = ShellAPI.GetDisplayName(list.Root, "");
                    this._tsList[(int)list.Tag].Items[0].ToolTipText = text;
                    text = MyUtil.GetVisibleString(this._tsList[(int)list.Tag], text, 24);
                    // "&" is doubled because ToolStrip items treat a single "&" as a mnemonic
                    // prefix.
                    this._tsList[(int)list.Tag].Items[0].Text = text.Replace("&", "&&");
                }
                // Only the focused view reports its new root, so root changes in unfocused columns
                // are not passed on.
                if (list.Focused && (this.ActiveRootChangedEvent != null)) {
                    this.ActiveRootChangedEvent(this, ShellAPI.GetDisplayName(list.Root, "Home"));
                }
            }
            else {
                this._tsList[(int)list.Tag].Items[0].Image = null;
                this._tsList[(int)list.Tag].Items[0].Text = "";
            }
        }

        /// <summary>
        /// Whichever column's path button is clicked, GoParentDirectory is called on column 0.
        /// </summary>
        private void PathBtn_Click(object sender, EventArgs e) {
            this._flvList[0].GoParentDirectory();
        }

        /// <summary>
        /// Keeps the button one pixel narrower than its strip and reshortens its text from the
        /// tooltip, which holds the full display name.
        /// </summary>
        private void ts_Resize(object sender, EventArgs e) {
            ToolStrip strip = (ToolStrip)sender;
            strip.Items[0].Width = strip.Width - 1;
            strip.Items[0].Text = MyUtil.GetVisibleString(strip, strip.Items[0].ToolTipText, 24);
        }

        /// <summary>
        /// Reports the entered view's root: "Home" for the sentinel, otherwise its shell display
        /// name.
        /// </summary>
        private void FileListView_Enter(object sender, EventArgs e) {
            if (this.ActiveRootChangedEvent != null) {
                FileListView root = (FileListView)sender;
                if (root.Root == "HOME") {
                    this.ActiveRootChangedEvent(this, "Home");
                }
                else {
                    this.ActiveRootChangedEvent(this, ShellAPI.GetDisplayName(root.Root, ""));
                }
            }
        }

        private void FileListView_DoubleClick(object sender, EventArgs e) {
            if (this.ItemDoubleClickEvent != null) {
                this.ItemDoubleClickEvent(sender);
            }
        }

        /// <summary>
        /// Refreshes only the first column whose root equals NotifyPath exactly, using a
        /// case-sensitive comparison, by setting Root to its current value. Later columns with the
        /// same root are not touched.
        /// </summary>
        public void UpdateList(string NotifyPath) {
            for (int i = 0; i < this._flvList.Count; i++) {
                if (this._flvList[i].Root == NotifyPath) {
                    this._flvList[i].Root = this._flvList[i].Root;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the view that currently has focus, or null if none does. Unlike _activeList, it
        /// does not remember the last entered view.
        /// </summary>
        public FileListView ActiveList {
            get {
                for (int i = 0; i < this._flvList.Count; i++) {
                    if (this._flvList[i].Focused) {
                        return this._flvList[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The getter reads column 0 only and returns false when there are no columns; the setter
        /// applies the value to every view.
        /// </summary>
        public bool ShowHidden {
            get {
                return ((this._flvList.Count != 0) && this._flvList[0].ShowHiddenFile);
            }
            set {
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ShowHiddenFile = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as ShowHidden, applied to each view's ShowSpecial1FileOnly.
        /// </summary>
        public bool ShowAudioOnly {
            get {
                return ((this._flvList.Count != 0) && this._flvList[0].ShowSpecial1FileOnly);
            }
            set {
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].ShowSpecial1FileOnly = value;
                }
            }
        }

        /// <summary>
        /// Only the path strips get the new font; the views and the home strip keep theirs.
        /// </summary>
        public void SetFont(Font f) {
            foreach (ToolStrip strip in this._tsList) {
                strip.Font = f;
            }
        }

        /// <summary>
        /// Values other than 0, 1 and 2 leave the render mode unchanged. The setting is
        /// ToolStripManager-wide, so it affects every ToolStrip in the application. Theme 0 is the
        /// custom colour table; a custom mode can only be set through a renderer.
        /// </summary>
        public void SetTheme(int num) {
            switch (num) {
                case 0:
                    ToolStripManager.Renderer = new ToolStripProfessionalRenderer(new CustomRenderer());
                    break;

                case 1:
                    ToolStripManager.RenderMode = ToolStripManagerRenderMode.Professional;
                    break;

                case 2:
                    ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;
                    break;
            }
        }

        /// <summary>
        /// Passes the names to the last entered view, and does nothing if no view has been entered
        /// or that view was removed.
        /// </summary>
        public void FileCopy(string[] filenames) {
            if (this._activeList != null) {
                this._activeList.FileCopy(filenames);
            }
        }

        /// <summary>
        /// Copies the list into an array for the view's FileCopy; an empty list does nothing.
        /// </summary>
        public void FileCopy(List<string> filenames) {
            if (filenames.Count != 0) {
                string[] fns = new string[filenames.Count];
                for (int i = 0; i < filenames.Count; i++) {
                    fns[i] = filenames[i];
                }
                if (this._activeList != null) {
                    this._activeList.FileCopy(fns);
                }
            }
        }

        public bool UseItemColor {
            get {
                return this._useItemColor;
            }
            set {
                this._useItemColor = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].UseItemColor = value;
                }
            }
        }

        public bool UseStripeColor {
            get {
                return this._useStripeColor;
            }
            set {
                this._useStripeColor = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].UseStripeColor = value;
                }
            }
        }

        public bool UseNetDriveColor {
            get {
                return this._useNetDriveColor;
            }
            set {
                this._useNetDriveColor = value;
                for (int i = 0; i < this._flvList.Count; i++) {
                    this._flvList[i].UseNetDriveColor = value;
                }
            }
        }

        /// <summary>
        /// components holds imageList1. The panels, strips and views are child controls and are
        /// disposed along with the control by the base Control disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// imageList1 supplies the home image at index 0, used by the home strip and for "HOME"
        /// roots in FileListView_RootChange. Resize is subscribed here, which is why both
        /// constructors set _columnCount before this call.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiColumn));
            this.imageList1 = new ImageList(this.components);
            base.SuspendLayout();
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.White;
            this.imageList1.Images.SetKeyName(0, "home.bmp");
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.Name = "MultiColumn";
            base.Size = new Size(427, 248);
            base.Resize += new EventHandler(this.MultiColumn_Resize);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// RootDisplayName is the shell display name of the view's root, or "Home" for the
        /// sentinel.
        /// </summary>
        public delegate void ActiveRootChangedHandler(object sender, string RootDisplayName);

        /// <summary>
        /// sender is the FileListView that was double-clicked.
        /// </summary>
        public delegate void ItemDoubleClickHandler(object sender);

        public delegate void ListKeyDownHandler(object sender, KeyEventArgs e);

        /// <summary>
        /// SelCount and the file info are passed through unchanged from the view's own
        /// SelectFileChanged, with the view as sender.
        /// </summary>
        public delegate void SelectFileChangedHandler(object sender, int SelCount, FileListView.FileDataInfo e);
    }
}
