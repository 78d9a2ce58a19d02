/*
 * Builds file-browser tabs and keeps them in step with the form. Each AddFiler overload adds a tab
 * page and puts a new Filer in it that fills the page. It hooks the Filer's selection,
 * double-click, root, column-width and right-click events to form handlers. It then copies column
 * widths, colours and filter settings from prefData and the View menu items. When a Filer reports
 * a new root, its tab takes the new display name; when one reports a column width change, every
 * other Filer tab is synced and the widths are written back to prefData.
 */
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class MainForm : System.Windows.Forms.Form
    {
        // filer pannel 

        private UtilityLibrary.Filer AddFiler()
        {
            // Adds a new tab titled with the shell display name of the first drive's root; the Filer
            // placed below always becomes this last tab's only control.
            browserTabControl.TabPages.Add(UtilityLibrary.ShellAPI.GetDisplayName(System.IO.Directory.GetLogicalDrives()[0], ""));
            // add multicolumn pannel
            browserTabControl.TabPages[browserTabControl.TabCount - 1].ImageIndex = 93;
            UtilityLibrary.Filer mc = new UtilityLibrary.Filer();
            mc.AudioExt = 　_audioExt;            
            // fl_ActiveRootChanged casts the Filer's Parent back to TabPage, and
            // fl_FilerColumnWidthChanged reads Controls[0] of each page, so the Filer must stay a
            // direct child of its own tab.
            mc.Parent = browserTabControl.TabPages[browserTabControl.TabCount - 1];
            mc.Dock = System.Windows.Forms.DockStyle.Fill;
            mc.SelectFileChanged += new Filer.SelectFileChangedHandler(this.MultiColumn_SelectFileChanged);
            mc.ActiveRootChanged += new Filer.ActiveRootChangedHandler(this.fl_ActiveRootChanged);
            mc.ItemDoubleClick += new Filer.ItemDoubleClickHandler(MultiColumn_ItemDoubleClick);
            mc.FilerColumnWidthChanged += new Filer.FilerColumnWidthChangedHandler(this.fl_FilerColumnWidthChanged);
            // Widths come from prefData, which fl_FilerColumnWidthChanged updates on every width
            // change, so a new Filer opens with the widths last set in any Filer.
            mc.SetColumnWidth(prefData.filerNameWidth, prefData.filerSizeWidth, prefData.filerTypeWidth, prefData.filerDateWidth);
            // Column visibility and byte view follow the current Checked state of the View menu
            // items, not prefData.
            mc.SetColumnView(this.mnViewColSize.Checked, this.mnViewColType.Checked, this.mnViewColDate.Checked);
            mc.SetByteView(this.mnViewByte.Checked);
            mc.MouseRightButtonDown += new System.Windows.Forms.MouseEventHandler(this.mc_MouseRightButtonDown);
            mc.ShowHidden = this.mnShowHidden.Checked;
            mc.ShowAudioOnly = this.mnShowAudioOnly.Checked;
            // Both inner lists send header right-clicks to the same handler, so every list of
            // every Filer opens the same filerHeaderPop menu.
            mc.filerList1.ColumnClickRightButton += new FileListView.ColumnClickRightButtonHandler(filerList1_ColumnClickRightButton);
            mc.filerList2.ColumnClickRightButton += new FileListView.ColumnClickRightButtonHandler(filerList1_ColumnClickRightButton); 

            // Colour and stripe settings come from the flv* entries of prefData, the same set the
            // other overload applies.
            mc.UseItemColor = prefData.flvUseItemColor;
            mc.UseStripeColor = prefData.flvUseStripeColor;
            mc.UseNetDriveColor = prefData.flvUseNetDriveColor;
            mc.ItemColorHidden = prefData.flvItemColorHidden;
            mc.ItemColorFolder = prefData.flvItemColorFolder;
            mc.ItemColorExe = prefData.flvItemColorExe;
            mc.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
            mc.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
            mc.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
            mc.ItemColorNormal = prefData.flvItemColorNormal;
            mc.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
            mc.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
            mc.BackgroundColor = prefData.flvBackgroundColor;
            mc.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
            mc.BackgroundColorStripe = prefData.flvBackgroundColorStripe;
            return mc;
        }

        private void filerList1_ColumnClickRightButton(object sender, int x, int y)
        {
            // The x and y from the event are passed straight to Show; this one menu serves the
            // header of every Filer list.
            this.filerHeaderPop.Show(x, y);
        }

        // add multicolumn pannel when start app
        private Filer AddFiler(string Paths, int ActiveListNum, string TabText)
        {
            // Unlike the parameterless overload, the tab title is the given TabText;
            // fl_ActiveRootChanged replaces it whenever the Filer raises ActiveRootChanged with a
            // different name.
            browserTabControl.TabPages.Add(TabText);
            browserTabControl.TabPages[browserTabControl.TabCount - 1].ImageIndex = 93;
            // Hidden and audio-only flags go to the constructor and are also set again below; the
            // audio-only filter takes hold when AudioExt is set just below, which lists again.
            UtilityLibrary.Filer mc = new UtilityLibrary.Filer(Paths, ActiveListNum, this.mnShowHidden.Checked, this.mnShowAudioOnly.Checked);
            // From here the setup repeats the other overload step for step, so a change to the
            // wiring or settings belongs in both, or Filers made at startup and later will differ.
            mc.AudioExt = 　_audioExt;            
            mc.Parent = browserTabControl.TabPages[browserTabControl.TabCount - 1];
            mc.Dock = System.Windows.Forms.DockStyle.Fill;
            mc.SelectFileChanged += new UtilityLibrary.Filer.SelectFileChangedHandler(this.MultiColumn_SelectFileChanged);
            mc.ActiveRootChanged += new UtilityLibrary.Filer.ActiveRootChangedHandler(this.fl_ActiveRootChanged);
            mc.ItemDoubleClick += new UtilityLibrary.Filer.ItemDoubleClickHandler(MultiColumn_ItemDoubleClick);
            mc.FilerColumnWidthChanged += new Filer.FilerColumnWidthChangedHandler(this.fl_FilerColumnWidthChanged);
            mc.SetColumnWidth(prefData.filerNameWidth, prefData.filerSizeWidth, prefData.filerTypeWidth, prefData.filerDateWidth);
            mc.SetColumnView(this.mnViewColSize.Checked, this.mnViewColType.Checked, this.mnViewColDate.Checked);
            mc.SetByteView(this.mnViewByte.Checked);
            mc.MouseRightButtonDown += new System.Windows.Forms.MouseEventHandler(this.mc_MouseRightButtonDown);
            mc.ShowHidden = this.mnShowHidden.Checked;
            mc.ShowAudioOnly = this.mnShowAudioOnly.Checked;
            mc.filerList1.ColumnClickRightButton += new FileListView.ColumnClickRightButtonHandler(filerList1_ColumnClickRightButton);
            mc.filerList2.ColumnClickRightButton += new FileListView.ColumnClickRightButtonHandler(filerList1_ColumnClickRightButton); 

            mc.UseItemColor = prefData.flvUseItemColor;
            mc.UseStripeColor = prefData.flvUseStripeColor;
            mc.UseNetDriveColor = prefData.flvUseNetDriveColor;
            mc.ItemColorHidden = prefData.flvItemColorHidden;
            mc.ItemColorFolder = prefData.flvItemColorFolder;
            mc.ItemColorExe = prefData.flvItemColorExe;
            mc.ItemColorSpecial1 = prefData.flvItemColorSpecial1;
            mc.ItemColorSpecial2 = prefData.flvItemColorSpecial2;
            mc.ItemColorSpecial3 = prefData.flvItemColorSpecial3;
            mc.ItemColorNormal = prefData.flvItemColorNormal;
            mc.ItemColorSpecial2Ext = prefData.flvItemColorSpecial2Ext;
            mc.ItemColorSpecial3Ext = prefData.flvItemColorSpecial3Ext;
            mc.BackgroundColor = prefData.flvBackgroundColor;
            mc.BackgroundColorNetDrive = prefData.flvBackgroundColorNetDrive;
            mc.BackgroundColorStripe = prefData.flvBackgroundColorStripe;
            return mc;
        }

        // rootが変わった
        private void fl_ActiveRootChanged(object sender, string RootDisplayName)
        {
            // sender is cast without a check, so only Filers may subscribe here; both AddFiler
            // overloads do.
            UtilityLibrary.Filer mc = (UtilityLibrary.Filer)sender;
            TabPage page = (TabPage)mc.Parent;
            // Text is written only when it differs from the reported name.
            if (page.Text != RootDisplayName) { page.Text = RootDisplayName; }
        }

        private void fl_FilerColumnWidthChanged(object sender, FileListView flv)
        {
            // The Filer whose widths changed; it is skipped below so it is not synced to itself.
            Filer CalMultiColumn = (Filer)sender;
            for (int i = 0; i < browserTabControl.TabCount; i++)
            {
                // Matches the exact runtime type name, so only a page whose first control is a
                // Filer itself, not a subclass, is synced.
                if (browserTabControl.TabPages[i].Controls[0].GetType().ToString() == "UtilityLibrary.Filer")
                {
                    UtilityLibrary.Filer mc = (UtilityLibrary.Filer)browserTabControl.TabPages[i].Controls[0];
                    if (mc != null && CalMultiColumn != mc)
                    {
                        // Each other Filer takes its widths from flv, the list that raised the
                        // change.
                        mc.SyncFilerColumnWidth(flv);
                    }
                }
            }
            // Storing the widths in prefData lets both AddFiler overloads give later Filers the
            // same widths.
            prefData.filerNameWidth = flv.ColumnWidthName;
            prefData.filerSizeWidth = flv.ColumnWidthSize;
            prefData.filerTypeWidth = flv.ColumnWidthType;
            prefData.filerDateWidth = flv.ColumnWidthDate;
        }
    }
}
