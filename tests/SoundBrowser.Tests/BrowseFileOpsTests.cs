/*
 * Drives SoundBrowser's main form and file lists end to end against a folder tree under the temp
 * path. Each test starts MainForm from a settings XML snippet, calls menu and key handlers
 * (private ones through reflection), then checks the listing, the selection, the status text or
 * the files on disk. xUnit builds a new instance per test, so the constructor makes the tree again
 * each time. Fixed write times and sizes make the sort and compare results predictable. The later
 * tests put bare FileListView and RenameForm instances on forms of their own to check compare
 * modes, rename rules and name checks without the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// The browser and file-operation jobs, run through MainForm's handlers on folders made here
// (A holds files and folders, B starts empty).
public class BrowseFileOpsTests : IDisposable
{
    /// <summary>
    /// A GUID-named folder per instance keeps runs apart; the "N" format gives 32 hex digits with
    /// no dashes.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "sbbrowse" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Forms made by List and Rename, kept so Dispose can close them; the tests close forms from
    /// Start themselves.
    /// </summary>
    readonly List<Form> _hosts = new List<Form>();
    string A => Path.Combine(_dir, "A");
    string B => Path.Combine(_dir, "B");

    public BrowseFileOpsTests()
    {
        // Make creates the parent folders, so this one call also makes A/sub and A/sub/deep, which
        // the column test walks into.
        Make("A/sub/deep/d.txt", "d");
        // Sizes and dates drive the sort checks: a.txt is 4 bytes from 2020, b.txt 1 byte from
        // 2021, tone.wav 2048 bytes from 2019; sub keeps the current time.
        Make("A/a.txt", "aaaa", new DateTime(2020, 1, 1));
        Make("A/b.txt", "b", new DateTime(2021, 1, 1));
        // The leading dot keeps this file out of the listing until mnShowHidden is toggled.
        Make("A/.hidden", "h");
        Make("A/tone.wav", new string('w', 2048), new DateTime(2019, 1, 1));
        Directory.CreateDirectory(B);
    }

    public void Dispose()
    {
        _hosts.ForEach(h => h.Dispose());
        // RenameForm's test leaves song01.txt read-only; resetting every file to Normal keeps that
        // from stopping the recursive delete.
        foreach (string f in Directory.GetFiles(_dir, "*", SearchOption.AllDirectories)) File.SetAttributes(f, FileAttributes.Normal);
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Writes the text, sets the write time when given and returns the full path; the '/' in
    /// relative is accepted by Path.Combine.
    /// </summary>
    string Make(string relative, string text, DateTime? date = null)
    {
        string path = Path.Combine(_dir, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        // Set after writing, since the write itself would change the time.
        if (date != null) File.SetLastWriteTime(path, date.Value);
        return path;
    }

    // Starts the program with one browser tab restored from the settings (paths ';'-joined).
    static MainForm Start(string type, string paths, string form = "") =>
        UI.Start(form, "<browser index=\"0\"><data><type>" + type + "</type><columncount>" + (type == "Filer" ? 2 : 3) +
            "</columncount><paths>" + paths + "</paths><activelist>0</activelist></data></browser>");

    /// <summary>
    /// The sender matters for handlers shared by several menu items: mnSortName_Click sorts by the
    /// key of the item passed, and mnViewColSize_Click toggles that item's column.
    /// </summary>
    static void Call(MainForm f, string handler, string senderMenu = null) =>
        UI.Call(f, handler, senderMenu == null ? null : UI.Get<ToolStripMenuItem>(f, senderMenu));

    /// <summary>
    /// Names in the list's display order, without folders' paths.
    /// </summary>
    static string[] Names(FileListView list) => list.Files.Select(d => Path.GetFileName(d.FileName)).ToArray();

    // Focuses the list and selects the named entries, as clicks would. With no window manager
    // here a closed dialog gives the focus back to nothing, so the tests pick again after one.
    static FileListView Pick(FileListView list, params string[] names)
    {
        // Focus first, so the menu handlers act on this list as the active one; with no names this
        // only focuses and clears.
        list.Focus();
        list.ClearSelection();
        foreach (string n in names) list.ForceSelect(Path.Combine(list.Root, n), true);
        // Pumping lets the selection-change handlers run, which update the status bar and the next
        // column.
        UI.Pump(50);
        return list;
    }

    static string Status(MainForm f) => UI.Get<ToolStripStatusLabel>(f, "StatusLabel").Text;

    [Fact]
    public void MultiColumn_OpensFoldersDownTheColumns_GoesBackUp_FiltersAndRefreshes()
    {
        // Columns 0 and 1 open on _dir and A; column 2 starts empty.
        MainForm f = Start("MultiColumn", _dir + ";" + A);
        List<FileListView> c = UI.View<MultiColumn>(f, "browserTabControl").Lists;
        string sub = Path.Combine(A, "sub");
        // A delegate, so every check reads the current roots.
        Func<string[]> roots = () => c.Select(l => l.Root).ToArray();
        // Folders come first; hidden files are left out.
        Assert.Equal(new[] { "sub", "a.txt", "b.txt", "tone.wav" }, Names(c[1]));

        // A folder picked in a middle column opens in the next one; picked in the last column,
        // the chain shifts left. Going up from the first column shifts it back.
        Pick(c[1], "sub");
        // sub picked in the middle column opens in column 2 while columns 0 and 1 stay put.
        Assert.Equal(new[] { _dir, A, sub }, roots());
        Pick(c[2], "deep");
        // deep picked in the last column: every root moves one column left and deep opens at the
        // right.
        Assert.Equal(new[] { A, sub, Path.Combine(sub, "deep") }, roots());
        // Going up from column 0, which shows A, brings back _dir and pushes A and sub right
        // again.
        c[0].GoParentDirectory();
        Assert.Equal(new[] { _dir, A, sub }, roots());

        // The status bar tells of the selection. A file picked empties the next column.
        Pick(c[1], "a.txt");
        Assert.Empty(c[2].Files);
        // The date is formatted with the current culture, so the expectation builds it the same
        // way; the 4-byte file shows as 1 KB.
        Assert.Equal("a.txt   種類: TXT ファイル   更新日時: " + new DateTime(2020, 1, 1) + "   サイズ: 1 KB ( 4 バイト )", Status(f));
        Pick(c[1], "a.txt", "b.txt");
        // 2/4 counts sub among the four entries shown; the total is 4 + 1 = 5 bytes.
        Assert.Equal("2 個のオブジェクトを選択(2/4)   合計サイズ： 1 KB ( 5 バイト )", Status(f));
        // A timed message clears itself.
        ToolStripStatusLabel message = UI.Get<ToolStripStatusLabel>(f, "messageLabel");
        // ShowCaution is private, so reflection calls it with text, colour and a duration of 100;
        // after 400 ms of pumping the label is empty.
        typeof(MainForm).GetMethod("ShowCaution", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(f, new object[] { "done", System.Drawing.Color.DarkGreen, 100 });
        Assert.Equal(" done", message.Text);
        UI.Pump(400);
        Assert.Equal("", message.Text);

        Call(f, "mnShowHidden_Click");
        Assert.Contains(".hidden", Names(c[1]));
        // Audio only keeps folders and tone.wav.
        Call(f, "mnShowAudioOnly_Click");
        Assert.Equal(new[] { "sub", "tone.wav" }, Names(c[1]));
        // The first listing after a restart honours the kept flag.
        f = UI.Restart(f);
        // The restarted program has a new form, so the column lists are fetched again.
        c = UI.View<MultiColumn>(f, "browserTabControl").Lists;
        Assert.Equal(new[] { "sub", "tone.wav" }, Names(c[1]));
        // Toggled back off so the text file made next shows in the listing.
        Call(f, "mnShowAudioOnly_Click");

        Make("A/new.txt", "n");
        Pick(c[1]);
        // new.txt was written behind the list's back and shows only after the update.
        Call(f, "mnUpdate_Click");
        Assert.Contains("new.txt", Names(c[1]));

        // Theme 0 is the custom colour table.
        UI.View<MultiColumn>(f, "browserTabControl").SetTheme(0);
        Assert.IsType<CustomRenderer>(((ToolStripProfessionalRenderer)ToolStripManager.Renderer).ColorTable);
        f.Close();

        // In a chain of two columns whose left one shows HOME, a folder picked on the right
        // moves the chain left.
        FileListView home = List("HOME"), right = List(A);
        // Bare lists have no MultiColumn around them, so the chain is linked by hand in both
        // directions.
        home.ChildList = right;
        right.ParentList = home;
        Pick(right, "sub");
        Assert.Equal(new[] { A, sub }, new[] { home.Root, right.Root });
    }

    [Fact]
    public void Filer_MaskSortsColumnsAndByteSizes_FromTheMenus()
    {
        // A in the left pane, B in the right.
        MainForm f = Start("Filer", A + ";" + B);
        FileListView l = Pick(UI.View<Filer>(f, "browserTabControl").filerList1);
        // A mask typed without "*." gets it; an empty one shows everything again.
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = "txt"; UI.Click(d, "okBtn"); }))
            Call(f, "mnMask_Click");
        // "txt" became "*.txt"; under the mask the folder sub is hidden too.
        Assert.Equal(new[] { "a.txt", "b.txt" }, Names(l));
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = ""; UI.Click(d, "okBtn"); }))
            Call(f, "mnMask_Click");
        Assert.Equal(new[] { "sub", "a.txt", "b.txt", "tone.wav" }, Names(l));

        // The same key again reverses the order.
        Pick(l);
        Call(f, "mnSortName_Click", "mnSortSize");
        // Sorted by size with the folder first: b.txt 1, a.txt 4, tone.wav 2048 bytes.
        Assert.Equal(new[] { "sub", "b.txt", "a.txt", "tone.wav" }, Names(l));
        Call(f, "mnSortName_Click", "mnSortSize");
        // The second size click reverses the whole list, folder included.
        Assert.Equal(new[] { "tone.wav", "a.txt", "b.txt", "sub" }, Names(l));
        Call(f, "mnSortName_Click", "mnSortType");
        // The folder has no extension, so it sorts first by type.
        Assert.Equal(new[] { "", ".txt", ".txt", ".wav" }, l.Files.Select(d => Path.GetExtension(d.FileName)).ToArray());
        Call(f, "mnSortName_Click", "mnSortDate");
        // Dates ascend after the folder: tone.wav 2019, a.txt 2020, b.txt 2021.
        Assert.Equal(new[] { "sub", "tone.wav", "a.txt", "b.txt" }, Names(l));

        Call(f, "mnViewColSize_Click", "mnViewColType");
        Call(f, "mnViewColSize_Click", "mnViewColSize");
        // Each call toggles the sender's column; after these two the type column sits at sub-item
        // 1, and item 1 is tone.wav from the date sort.
        Assert.Equal(new[] { "名前", "種類", "更新日時" }, l.Columns.Cast<ColumnHeader>().Select(h => h.Text).ToArray());
        Assert.Equal("WAV ファイル", l.Items[1].SubItems[1].Text);
        Call(f, "mnViewColSize_Click", "mnViewColSize");
        // Turning size on again puts it at sub-item 1, before type; 2048 bytes show as 2 KB.
        Assert.Equal("2 KB", l.Items[1].SubItems[1].Text);
        Call(f, "mnViewByte_Click", "mnViewByte");
        // mnViewByte shows the exact byte count with a group separator.
        Assert.Equal("2,048", l.Items[1].SubItems[1].Text);
        Call(f, "mnViewColSize_Click", "mnViewColType");
        Call(f, "mnViewColSize_Click", "mnViewColSize");
        Assert.Equal(new[] { "名前", "更新日時" }, l.Columns.Cast<ColumnHeader>().Select(h => h.Text).ToArray());
        f.Close();
    }

    // A selects the audio files and R inverts the selection, leaving folders out. Keys typed while
    // F2 edits a name are left to the edit box.
    [Fact]
    public void Keys_SelectAudioAndReverse_AndKeysTypedIntoARenameStayThere()
    {
        // A fourth non-audio file, so the inversion has three files to pick.
        Make("A/z.txt", "z");
        MainForm f = Start("Filer", A + ";" + B);
        FileListView l = Pick(UI.View<Filer>(f, "browserTabControl").filerList1, "a.txt");
        MethodInfo key = typeof(MainForm).GetMethod("MainForm_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
        key.Invoke(f, new object[] { f, new KeyEventArgs(Keys.A) });
        // A replaced the earlier pick of a.txt instead of adding to it.
        Assert.Equal(new[] { "tone.wav" }, l.SelectedFiles.Select(Path.GetFileName));
        key.Invoke(f, new object[] { f, new KeyEventArgs(Keys.R) });
        // R deselects tone.wav and picks a.txt, b.txt and z.txt; sub stays out.
        Assert.Equal(new[] { "a.txt", "b.txt", "z.txt" }, l.SelectedFiles.Select(Path.GetFileName));

        Pick(l, "b.txt");
        // F2 starts editing b.txt's name, as the private key handler does for the real key.
        typeof(FileListView).GetMethod("FileListView_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(l, new object[] { l, new KeyEventArgs(Keys.F2) });
        foreach (Keys k in new[] { Keys.A, Keys.Delete, Keys.Return })
        {
            KeyEventArgs e = new KeyEventArgs(k);
            key.Invoke(f, new object[] { f, e });
            // Handled stays false, so the main form does not select, delete or open while the edit
            // box has these keys.
            Assert.False(e.Handled, k.ToString());
        }
        f.Close();
    }

    // Ctrl+F2 opens a Filer tab on a drive that exists, titled with it; a drive picked from a
    // pane's drive menu opens in that pane.
    [Fact]
    public void NewFilerTab_OpensOnADrive_AndTheDriveMenuOpensIt()
    {
        MainForm f = Start("Filer", A + ";" + B);
        // Clicks the same item Ctrl+F2 reaches.
        UI.Get<ToolStripMenuItem>(f, "mnNewFiler").PerformClick();
        // Tab 0 is the restored Filer, so the new one is tab 1.
        TabPage page = UI.Get<TabControl>(f, "browserTabControl").TabPages[1];
        Filer filer = (Filer)page.Controls[0];
        string drive = Directory.GetLogicalDrives()[0];
        // The tab title is the shell display name of the drive that both panes open on.
        Assert.Equal(ShellAPI.GetDisplayName(drive, ""), page.Text);
        Assert.True(filer.filerList1.Enabled && filer.filerList2.Enabled);
        Assert.Equal(new[] { drive, drive }, new[] { filer.filerList1.Root, filer.filerList2.Root });

        // Moves pane 2 away so the drive menu's effect shows.
        filer.filerList2.Root = B;
        // The handler fills the drive menu as it opens; the first item leads back to drive.
        UI.Call(filer, "driveBtn2_DropDownOpening");
        UI.Get<ToolStripDropDownButton>(filer, "driveBtn2").DropDownItems[0].PerformClick();
        Assert.Equal(drive, filer.filerList2.Root);
        f.Close();
    }

    [Fact]
    public void Filer_CopiesAndMovesToTheOtherPane_ComparesAndSyncsThePanes()
    {
        MainForm f = Start("Filer", A + ";" + B);
        Filer filer = UI.View<Filer>(f, "browserTabControl");
        FileListView l1 = filer.filerList1, l2 = filer.filerList2;
        Pick(l1, "a.txt", "b.txt");
        Call(f, "mnFilerCopy_Click");
        Assert.Equal(new[] { "a.txt", "b.txt" }, Names(l2));
        // The copy keeps the source write time, which the compare step below relies on.
        Assert.Equal(new DateTime(2020, 1, 1), File.GetLastWriteTime(Path.Combine(B, "a.txt")));
        Pick(l1, "tone.wav");
        Call(f, "mnFilerMove_Click");
        Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, Names(l1));
        Assert.Equal(new[] { "a.txt", "b.txt", "tone.wav" }, Names(l2));

        // C compares with the other pane: "newer" picks the file changed since the copy.
        File.SetLastWriteTime(Path.Combine(A, "b.txt"), new DateTime(2022, 1, 1));
        Pick(l1);
        using (UI.WhenShown<CompareForm>(d => { d.cpRd1.Checked = true; UI.Click(d, "okBtn"); }))
            Call(f, "mnCompareList_Click");
        // "newer" is cpRd1; sub exists only in A but folders are never picked.
        Assert.Equal(new List<string> { Path.Combine(A, "b.txt") }, l1.SelectedFiles);

        // T: the other pane takes this pane's folder.
        Pick(l2);
        Call(f, "mnListSync_Click");
        Assert.Equal(B, l1.Root);
        f.Close();
    }

    [Fact]
    public void FileOperations_NewCopyPasteCopyPathMoveDeleteAndOpen()
    {
        string log = Path.Combine(_dir, "log.txt"), tool = Make("bin/tool", "#!/bin/sh\nfor a in \"$@\"; do echo \"tool $a\" >> '" + log + "'; done\n");
        Make("bin/xdg-open", "#!/bin/sh\necho \"xdg-open $1\" >> '" + log + "'\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + tool + "\" \"" + Path.Combine(_dir, "bin", "xdg-open") + "\"").WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        // bin goes first in PATH, ':'-separated, so these scripts are found before any real ones;
        // finally restores PATH even when an assertion fails.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(_dir, "bin") + ":" + path);
        try
        {
            // The settings register tool as program 1; "&amp;" is the XML escape for the '&'
            // accelerator mark.
            MainForm f = Start("Filer", A + ";" + B, "<app1Path>" + tool + "</app1Path><app1Text>Tool(&amp;1)</app1Text>");
            Filer filer = UI.View<Filer>(f, "browserTabControl");
            FileListView l1 = Pick(filer.filerList1), l2 = filer.filerList2;
            // InputForm refuses a name that files cannot have.
            DialogResult refused = DialogResult.OK;
            using (UI.WhenShown<InputForm>(d =>
            {
                d.inputTextBox.Text = "a:b";
                UI.Click(d, "okBtn");
                // The name with ':' is refused and the dialog stays open with DialogResult None;
                // the second OK then takes "New".
                refused = d.DialogResult;
                d.inputTextBox.Text = "New";
                UI.Click(d, "okBtn");
            }))
                Call(f, "mnNewFolder_Click");
            Assert.Equal(DialogResult.None, refused);
            Assert.True(Directory.Exists(Path.Combine(A, "New")));
            Pick(l1);
            using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = "memo"; UI.Click(d, "okBtn"); }))
                Call(f, "mnNewText_Click");
            Assert.Equal(new List<string> { Path.Combine(A, "memo.txt") }, l1.SelectedFiles);

            // Pasted into its own folder, a copy gets a new name.
            Pick(l1, "a.txt");
            Call(f, "mnCopy_Click");
            Pick(l2);
            // Pasted with B focused, a.txt keeps its name there.
            Call(f, "mnPaste_Click");
            Pick(l1);
            // Pasted back into A, where the name is taken, " - コピー" goes before the extension.
            Call(f, "mnPaste_Click");
            Assert.Equal("aaaa", File.ReadAllText(Path.Combine(B, "a.txt")));
            Assert.Equal("aaaa", File.ReadAllText(Path.Combine(A, "a - コピー.txt")));

            Pick(l1, "b.txt");
            Call(f, "mnCopyPath_Click");
            // The path comes with a trailing newline.
            Assert.Equal(Path.Combine(A, "b.txt") + Environment.NewLine, Clipboard.GetText());
            Call(f, "mnCopy_Click");
            Pick(l2);
            // mnMove_Click moves the files mnCopy_Click put on the clipboard into the focused
            // list's folder.
            Call(f, "mnMove_Click");
            Assert.Equal("b", File.ReadAllText(Path.Combine(B, "b.txt")));
            Assert.False(File.Exists(Path.Combine(A, "b.txt")));

            Pick(l1, "memo.txt");
            Call(f, "mnDelete_Click");
            Assert.False(File.Exists(Path.Combine(A, "memo.txt")));
            Assert.DoesNotContain("memo.txt", Names(l1));

            // Open, show in the file manager and open with program 1 hand the selection on.
            Pick(l2, "a.txt", "b.txt");
            // Dismisses any message box these calls raise, so they do not block.
            using (UI.CloseMessageBoxes())
            {
                Call(f, "mnOpen_Click");
                Call(f, "mnExplorer_Click");
                Call(f, "mnOpenApp1_Click", "mnOpenApp1");
            }
            // The programs run on their own, so this waits up to 100 × 50 ms for five lines: two
            // from the tool, and from xdg-open folder B and each file.
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < 5); i++) UI.Pump(50);
            string[] bf = { Path.Combine(B, "a.txt"), Path.Combine(B, "b.txt") };
            Assert.Equal(new[] { "tool " + bf[0], "tool " + bf[1], "xdg-open " + B, "xdg-open " + bf[0], "xdg-open " + bf[1] },
                File.ReadAllLines(log).OrderBy(s => s, StringComparer.Ordinal).ToArray());
            f.Close();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void RenameForm_RenamesAndSetsDateAndReadOnly_UndoKeepsARow_OnOk()
    {
        MainForm f = Start("Filer", A + ";" + B);
        FileListView l1 = Pick(UI.View<Filer>(f, "browserTabControl").filerList1, "a.txt", "b.txt");
        DateTime stamp = DateTime.MinValue;
        using (UI.WhenShown<RenameForm>(r =>
        {
            // With every row selected, the add rule with "song" makes a.txt song01.txt in the
            // preview, and renameBtn applies it.
            r.renameList.SelectAll();
            r.addCnt4.Text = "song";
            UI.Click(r, "renameBtn");
            // Reflection raises Click on the check box, the path a mouse click takes.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(UI.Get<CheckBox>(r, "readOnlyChk"), new object[] { EventArgs.Empty });
            UI.Click(r, "dateBtn");
            // Going through ToString drops anything finer than the string shows, for comparison
            // with the file's time.
            stamp = DateTime.Parse(UI.Get<DateTimePicker>(r, "dateTimePicker1").Value.ToString());
            // Undo acts on selected rows only, so row 0 (a.txt) keeps its changes and b.txt gets
            // its old name, date and attributes back.
            r.renameList.Items[0].Selected = false;
            UI.Click(r, "undoBtn");
            UI.Click(r, "okBtn");
        }))
            Call(f, "mnEditProperty_Click");

        string song = Path.Combine(A, "song01.txt");
        Assert.Equal("aaaa", File.ReadAllText(song));
        Assert.Equal(stamp, File.GetLastWriteTime(song));
        Assert.Equal(FileAttributes.ReadOnly, File.GetAttributes(song) & FileAttributes.ReadOnly);
        Assert.Equal(new DateTime(2021, 1, 1), File.GetLastWriteTime(Path.Combine(A, "b.txt")));
        Assert.Equal(0, (int)(File.GetAttributes(Path.Combine(A, "b.txt")) & FileAttributes.ReadOnly));
        // The selection after OK holds the kept b.txt and the renamed file, b.txt first.
        Assert.Equal(new List<string> { Path.Combine(A, "b.txt"), song }, l1.SelectedFiles);
        f.Close();
    }

    // A list on a form of its own, for the rules below.
    FileListView List(string dir)
    {
        Form host = new Form();
        FileListView list = new FileListView();
        host.Controls.Add(list);
        // Shown before Root is set.
        host.Show();
        _hosts.Add(host);
        list.Root = dir;
        return list;
    }

    // RenameForm filled from the list's selection, as mnEditProperty_Click fills it.
    RenameForm Rename(FileListView list)
    {
        // Selects every entry so SelFilesToListView copies the whole folder into the rename list.
        for (int i = 0; i < list.Items.Count; i++) list.Items[i].Selected = true;
        RenameForm r = new RenameForm();
        _hosts.Add(r);
        r.TargetList = list;
        list.SelFilesToListView(r.renameList);
        r.Show();
        r.renameList.SelectAll();
        return r;
    }

    static string[] Column(RenameForm r, int column) => r.renameList.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();

    [Fact]
    public void CompareModes_SelectNewerNewNewerOrNewOlderAndSameFiles_NeverFolders()
    {
        DateTime t = new DateTime(2020, 1, 1);
        foreach (string side in new[] { "C", "D" })
        {
            // newer.txt is a day newer in C, older.txt a day older, same.txt equal; dir is a
            // folder on both sides.
            Make(side + "/newer.txt", "x", side == "C" ? t.AddDays(1) : t);
            Make(side + "/older.txt", "x", side == "C" ? t : t.AddDays(1));
            Make(side + "/same.txt", "x", t);
            Make(side + "/dir/x", "x");
        }
        Make("C/only.txt", "x");
        FileListView c = List(Path.Combine(_dir, "C")), d = List(Path.Combine(_dir, "D"));
        // Modes 0 to 4: newer, only in C, newer or only in C, older, same; dir never appears.
        string[][] expected = { new[] { "newer.txt" }, new[] { "only.txt" }, new[] { "newer.txt", "only.txt" }, new[] { "older.txt" }, new[] { "same.txt" } };
        for (int mode = 0; mode < 5; mode++)
        {
            c.CompareList(d, mode);
            Assert.Equal(expected[mode], c.SelectedFiles.Select(Path.GetFileName).ToArray());
        }
    }

    [Fact]
    public void RenameRules_AddDeleteAndConvertTabs_PreviewOnlyChangedNames()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "R", "dir"));
        Make("R/my song.txt", "x");
        Make("R/ｚＡＢ2.wav", "x");
        RenameForm r = Rename(List(Path.Combine(_dir, "R")));
        // The folder row comes first.
        Assert.Equal(new[] { "dir", "my song.txt", "ｚＡＢ2.wav" }, Column(r, 0));

        r.addCnt2.Value = 5;
        r.addCnt3.Value = 3;
        r.addCnt5.Text = "前方";
        r.addCnt4.Text = "t";
        // Start 5, three digits, counter in front of text "t": each base name is replaced and its
        // extension kept.
        Assert.Equal(new[] { "005t", "006t.txt", "007t.wav" }, Column(r, 1));
        r.addCnt1.SelectedIndex = 1;
        r.addCnt6.Text = "y";
        // Letter counting from "y" gives y, z, z here.
        Assert.Equal(new[] { "yt", "zt.txt", "zt.wav" }, Column(r, 1));
        r.addRd2.Checked = true;
        r.addCnt1.SelectedIndex = 0;
        // addRd2 puts the counter before the original name and drops the text.
        Assert.Equal(new[] { "005dir", "006my song.txt", "007ｚＡＢ2.wav" }, Column(r, 1));
        r.addRd3.Checked = true;
        r.addCnt5.Text = "後方";
        // addRd3 adds the text at the end of the base name, before the extension.
        Assert.Equal(new[] { "dirt", "my songt.txt", "ｚＡＢ2t.wav" }, Column(r, 1));

        r.renameTabControl.SelectedIndex = 1;
        r.delCnt1.Text = "song";
        // Names the rule leaves as they are show an empty preview.
        Assert.Equal(new[] { "", "my .txt", "" }, Column(r, 1));
        r.delCnt4.Value = 2;
        r.delRd2.Checked = true;
        // delRd2 deletes a count of characters, here 2 from the start: "dir" gives "r".
        Assert.Equal(new[] { "r", " song.txt", "Ｂ2.wav" }, Column(r, 1));
        r.delCnt2.Text = "末尾文字から";
        // From the end: "my song" gives "my so".
        Assert.Equal(new[] { "d", "my so.txt", "ｚＡ.wav" }, Column(r, 1));
        r.delCnt3.Value = 1;
        r.delCnt2.Text = "指定位置から";
        // From position 1, counted from 0: "my song" loses "y " and gives "msong".
        Assert.Equal(new[] { "d", "msong.txt", "ｚ2.wav" }, Column(r, 1));

        r.renameTabControl.SelectedIndex = 2;
        r.chgCnt1.Text = "o";
        r.chgCnt2.Text = "0";
        // Only "my song" holds an "o" to replace.
        Assert.Equal(new[] { "", "my s0ng.txt", "" }, Column(r, 1));
        // Upper, lower, title, narrow and wide; only the wide one leaves the extensions narrow,
        // and names the mode leaves as they are show empty.
        var modes = new[]
        {
            (r.chgRd2, new[] { "DIR", "MY SONG.TXT", "ＺＡＢ2.WAV" }),
            (r.chgRd3, new[] { "", "", "ｚａｂ2.wav" }),
            (r.chgRd4, new[] { "Dir", "My Song.txt", "Ｚａｂ2.wav" }),
            (r.chgRd5, new[] { "", "", "zAB2.wav" }),
            (r.chgRd6, new[] { "ｄｉｒ", "ｍｙ　ｓｏｎｇ.txt", "ｚＡＢ２.wav" }),
        };
        foreach (var (radio, previews) in modes)
        {
            radio.Checked = true;
            Assert.Equal(previews, Column(r, 1));
        }
    }

    [Fact]
    public void RenameRules_SequentialInputOneRowAtATime_ExtensionSkipsFolders_ColumnsSort()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "R", "dir"));
        Make("R/my song.txt", "x");
        Make("R/zz.wav", "x");
        RenameForm r = Rename(List(Path.Combine(_dir, "R")));
        MethodInfo inputKey = typeof(RenameForm).GetMethod("inpCnt1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);

        // Entering the box keeps only the first row selected and loads its name.
        r.renameTabControl.SelectedIndex = 3;
        r.inpCnt1.Focus();
        // Focusing the box cut the selection to row 0 and loaded its name.
        Assert.Equal(new[] { 0 }, r.renameList.SelectedIndices.Cast<int>().ToArray());
        Assert.Equal("dir", r.inpCnt1.Text);
        r.inpChk.Checked = true;
        r.inpCnt2.Text = "01_";
        r.inpChk2.Checked = true;
        r.inpCnt1.Text = "x";
        // Prefix "01_" plus "x"; only the current row is previewed.
        Assert.Equal(new[] { "01_x", "", "" }, Column(r, 1));
        // Enter applies the name and goes on to the next row; a typed prefix is not doubled.
        inputKey.Invoke(r, new object[] { r.inpCnt1, new KeyEventArgs(Keys.Enter) });
        // The next row's base name loads without its extension.
        Assert.Equal("my song", r.inpCnt1.Text);
        r.inpCnt1.Text = "01_y";
        // "01_y" already starts with the prefix, so it is not added twice.
        Assert.Equal(new[] { "", "01_y.txt", "" }, Column(r, 1));
        inputKey.Invoke(r, new object[] { r.inpCnt1, new KeyEventArgs(Keys.Enter) });
        Assert.Equal(new[] { "01_x", "01_y.txt", "zz.wav" }, Column(r, 0));

        r.renameList.SelectAll();
        UI.Get<TextBox>(r, "extTextBox").Text = ".mp3";
        UI.Click(r, "extBtn");
        // The new extension goes on both files; the folder 01_x keeps its name.
        Assert.Equal(new[] { "01_x", "01_y.mp3", "zz.mp3" }, Column(r, 0));

        MethodInfo columnClick = typeof(RenameForm).GetMethod("renameList_ColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
        columnClick.Invoke(r, new object[] { r.renameList, new ColumnClickEventArgs(5) });
        // Column 5 holds the original names: the first click sorts them up, the second down.
        Assert.Equal(new[] { "dir", "my song.txt", "zz.wav" }, Column(r, 5));
        columnClick.Invoke(r, new object[] { r.renameList, new ColumnClickEventArgs(5) });
        Assert.Equal(new[] { "zz.wav", "my song.txt", "dir" }, Column(r, 5));
    }

    [Fact]
    public void NameChecks_RefuseBadCharactersTakenNamesAndDuplicateRows()
    {
        // Each of these ten characters is refused.
        foreach (char ch in "\\/:,*?\"<>|") Assert.False(MyUtil.UsableFileNameCheck("a" + ch + "b"), ch.ToString());
        Assert.True(MyUtil.UsableFileNameCheck("my song (1).txt"));

        // A name the folder has in another case is taken; names swapped among the renamed are not.
        Make("A/Keep.txt", "k");
        FileListView l = List(A);
        using (UI.CloseMessageBoxes())
            Assert.False(l.RenameEnable(new List<string> { "a.txt" }, new List<string> { "keep.txt" }));
        // A swap is allowed, since each target name is freed by the same rename.
        Assert.True(l.RenameEnable(new List<string> { "a.txt", "b.txt" }, new List<string> { "b.txt", "a.txt" }));

        // RenameForm's OK refuses two rows that differ only in case and renames nothing.
        RenameForm r = Rename(l);
        MethodInfo nameKey = typeof(RenameForm).GetMethod("nameTextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
        TextBox name = UI.Get<TextBox>(r, "nameTextBox");
        r.renameList.SelectedItems.Clear();
        r.renameList.Items[1].Selected = true;
        r.renameList.Items[1].Focused = true;
        foreach (string n in new[] { "Same.txt", "same.TXT" })
        {
            name.Text = n;
            // Enter applies the box to the focused row, leaving two rows named Same.txt and
            // same.TXT.
            nameKey.Invoke(r, new object[] { name, new KeyEventArgs(Keys.Enter) });
        }
        using (UI.CloseMessageBoxes())
            UI.Click(r, "okBtn");
        // OK is refused: DialogResult is not OK and no file changed.
        Assert.NotEqual(DialogResult.OK, r.DialogResult);
        Assert.True(File.Exists(Path.Combine(A, "a.txt")) && File.Exists(Path.Combine(A, "b.txt")));

        // Names shorter than three characters swap too.
        Make("S/ab", "1");
        Make("S/cd", "2");
        FileListView s = List(Path.Combine(_dir, "S"));
        s.RenameFiles(new List<string> { "ab", "cd" }, new List<string> { "cd", "ab" });
        // ab and cd swap contents, so each now holds the other's text.
        Assert.Equal(new[] { "2", "1" }, new[] { "ab", "cd" }.Select(n => File.ReadAllText(Path.Combine(_dir, "S", n))).ToArray());
    }
}
