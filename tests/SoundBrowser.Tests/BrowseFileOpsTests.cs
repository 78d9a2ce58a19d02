using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// The browser and file-operation jobs, run through MainForm's handlers on folders made here
// (A holds files and folders, B starts empty).
[Collection("MainForm")]
public class BrowseFileOpsTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "sbbrowse" + Guid.NewGuid().ToString("N"));
    string A => Path.Combine(_dir, "A");
    string B => Path.Combine(_dir, "B");

    public BrowseFileOpsTests()
    {
        Make("A/sub/deep/d.txt", "d");
        Make("A/a.txt", "aaaa", new DateTime(2020, 1, 1));
        Make("A/b.txt", "b", new DateTime(2021, 1, 1));
        Make("A/.hidden", "h");
        Make("A/tone.wav", new string('w', 2048));
        Directory.CreateDirectory(B);
    }

    public void Dispose()
    {
        foreach (string f in Directory.GetFiles(_dir, "*", SearchOption.AllDirectories)) File.SetAttributes(f, FileAttributes.Normal);
        Directory.Delete(_dir, true);
    }

    string Make(string relative, string text, DateTime? date = null)
    {
        string path = Path.Combine(_dir, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        if (date != null) File.SetLastWriteTime(path, date.Value);
        return path;
    }

    // Starts the program with one browser tab restored from the settings (paths ';'-joined).
    static MainForm Start(string type, string paths, string form = "")
    {
        File.WriteAllText(UI.Config, "<?xml version=\"1.0\" encoding=\"utf-16\"?><preference><form>" + form +
            "<checkNewVersion>False</checkNewVersion></form><browser index=\"0\"><data><type>" + type +
            "</type><columncount>" + (type == "Filer" ? 2 : 3) + "</columncount><paths>" + paths +
            "</paths><activelist>0</activelist></data></browser></preference>", Encoding.Unicode);
        MainForm f = new MainForm();
        using (UI.CloseMessageBoxes())
        {
            f.Show();
            UI.Pump(300);
        }
        var tc = UI.Get<TabControl>(f, "browserTabControl");
        Console.WriteLine("DBG start " + type + " " + tc.TabCount + " " + tc.TabPages[0].Controls[0].GetType() + " cfg=" + File.ReadAllText(UI.Config).Length);
        return f;
    }

    static void Call(MainForm f, string handler, string senderMenu = null) =>
        typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(f, new object[] { senderMenu == null ? null : UI.Get<ToolStripMenuItem>(f, senderMenu), EventArgs.Empty });

    static string[] Names(FileListView list) => list.Files.Select(d => Path.GetFileName(d.FileName)).ToArray();

    // Focuses the list and selects the named entries, as clicks would.
    static FileListView Pick(FileListView list, params string[] names)
    {
        list.Focus();
        list.ClearSelection();
        foreach (string n in names) list.ForceSelect(Path.Combine(list.Root, n), true);
        UI.Pump(50);
        return list;
    }

    [Fact]
    public void Dbg()
    {
        for (int k = 0; k < 2; k++)
        {
            MainForm f = k == 0 ? Start("MultiColumn", _dir + ";" + A) : Start("Filer", A + ";" + B);
            var tc = UI.Get<TabControl>(f, "browserTabControl");
            if (k == 0) { List<FileListView> c = UI.View<MultiColumn>(f, "browserTabControl").Lists; Pick(c[1], "sub"); Pick(c[2], "deep"); Console.WriteLine("DBG roots " + string.Join(";", c.Select(l => l.Root))); }
            Console.WriteLine("DBG " + tc.TabCount + " " + tc.TabPages[0].Controls[0].GetType() + " " + tc.TabPages[0].Text);
            f.Close();
            Console.WriteLine("DBG saved: " + File.ReadAllText(UI.Config).Split(new[]{"<browser"}, StringSplitOptions.None).Last());
        }
    }

    static string Status(MainForm f) => UI.Get<ToolStripStatusLabel>(f, "StatusLabel").Text;

    [Fact]
    public void MultiColumn_OpensFoldersDownTheColumns_GoesBackUp_FiltersAndRefreshes()
    {
        MainForm f = Start("MultiColumn", _dir + ";" + A);
        List<FileListView> c = UI.View<MultiColumn>(f, "browserTabControl").Lists;
        string sub = Path.Combine(A, "sub");
        Func<string[]> roots = () => c.Select(l => l.Root).ToArray();
        // Folders come first; hidden files are left out.
        Assert.Equal(new[] { "sub", "a.txt", "b.txt", "tone.wav" }, Names(c[1]));

        // A folder picked in a middle column opens in the next one; picked in the last column,
        // the chain shifts left. Going up from the first column shifts it back.
        Pick(c[1], "sub");
        Assert.Equal(new[] { _dir, A, sub }, roots());
        Pick(c[2], "deep");
        Assert.Equal(new[] { A, sub, Path.Combine(sub, "deep") }, roots());
        c[0].GoParentDirectory();
        Assert.Equal(new[] { _dir, A, sub }, roots());

        // The status bar tells of the selection.
        Pick(c[1], "a.txt");
        Assert.Equal("a.txt   種類: TXT ファイル   更新日時: " + new DateTime(2020, 1, 1) + "   サイズ: 1 KB ( 4 バイト )", Status(f));
        Pick(c[1], "a.txt", "b.txt");
        Assert.Equal("2 個のオブジェクトを選択(2/4)   合計サイズ： 1 KB ( 5 バイト )", Status(f));

        Call(f, "mnShowHidden_Click");
        Assert.Contains(".hidden", Names(c[1]));
        Call(f, "mnShowAudioOnly_Click");
        Assert.Equal(new[] { "sub", "tone.wav" }, Names(c[1]));
        Call(f, "mnShowAudioOnly_Click");

        Make("A/new.txt", "n");
        Pick(c[1]);
        Call(f, "mnUpdate_Click");
        Assert.Contains("new.txt", Names(c[1]));
        f.Close();
    }

    [Fact]
    public void Filer_MaskSortsColumnsAndByteSizes_FromTheMenus()
    {
        MainForm f = Start("Filer", A + ";" + B);
        FileListView l = Pick(UI.View<Filer>(f, "browserTabControl").filerList1);
        // A mask typed without "*." gets it; an empty one shows everything again.
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = "txt"; UI.Click(d, "okBtn"); }))
            Call(f, "mnMask_Click");
        Assert.Equal(new[] { "a.txt", "b.txt" }, Names(l));
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = ""; UI.Click(d, "okBtn"); }))
            Call(f, "mnMask_Click");
        Assert.Equal(new[] { "sub", "a.txt", "b.txt", "tone.wav" }, Names(l));

        // The same key again reverses the order.
        Pick(l);
        Call(f, "mnSortName_Click", "mnSortSize");
        Assert.Equal(new[] { "sub", "b.txt", "a.txt", "tone.wav" }, Names(l));
        Call(f, "mnSortName_Click", "mnSortSize");
        Assert.Equal(new[] { "tone.wav", "a.txt", "b.txt", "sub" }, Names(l));
        Call(f, "mnSortName_Click", "mnSortType");
        Assert.Equal(new[] { "", ".txt", ".txt", ".wav" }, l.Files.Select(d => Path.GetExtension(d.FileName)).ToArray());
        File.SetLastWriteTime(Path.Combine(A, "tone.wav"), new DateTime(2019, 1, 1));
        Call(f, "mnSortName_Click", "mnSortDate");
        Assert.Equal(new[] { "sub", "tone.wav", "a.txt", "b.txt" }, Names(l));

        Call(f, "mnViewColSize_Click", "mnViewColType");
        Call(f, "mnViewColSize_Click", "mnViewColSize");
        Assert.Equal(new[] { "名前", "種類", "更新日時" }, l.Columns.Cast<ColumnHeader>().Select(h => h.Text).ToArray());
        Assert.Equal("WAV ファイル", l.Items[1].SubItems[1].Text);
        Call(f, "mnViewColSize_Click", "mnViewColSize");
        Assert.Equal("2 KB", l.Items[1].SubItems[1].Text);
        Call(f, "mnViewByte_Click", "mnViewByte");
        Assert.Equal("2,048", l.Items[1].SubItems[1].Text);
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
        Environment.SetEnvironmentVariable("PATH", Path.Combine(_dir, "bin") + ":" + path);
        try
        {
            MainForm f = Start("Filer", A + ";" + B, "<app1Path>" + tool + "</app1Path><app1Text>Tool(&amp;1)</app1Text>");
            Filer filer = UI.View<Filer>(f, "browserTabControl");
            FileListView l1 = Pick(filer.filerList1), l2 = filer.filerList2;
            // InputForm refuses a name that files cannot have.
            DialogResult refused = DialogResult.OK;
            using (UI.WhenShown<InputForm>(d =>
            {
                d.inputTextBox.Text = "a:b";
                UI.Click(d, "okBtn");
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
            Call(f, "mnPaste_Click");
            Pick(l1);
            Call(f, "mnPaste_Click");
            Assert.Equal("aaaa", File.ReadAllText(Path.Combine(B, "a.txt")));
            Assert.Equal("aaaa", File.ReadAllText(Path.Combine(A, "a - コピー.txt")));

            Pick(l1, "b.txt");
            Call(f, "mnCopyPath_Click");
            Assert.Equal(Path.Combine(A, "b.txt") + Environment.NewLine, Clipboard.GetText());
            Call(f, "mnCopy_Click");
            Pick(l2);
            Call(f, "mnMove_Click");
            Assert.Equal("b", File.ReadAllText(Path.Combine(B, "b.txt")));
            Assert.False(File.Exists(Path.Combine(A, "b.txt")));

            Pick(l1, "memo.txt");
            Call(f, "mnDelete_Click");
            Assert.False(File.Exists(Path.Combine(A, "memo.txt")));
            Assert.DoesNotContain("memo.txt", Names(l1));

            // Open, show in the file manager and open with program 1 hand the selection on.
            Pick(l2, "a.txt", "b.txt");
            Call(f, "mnOpen_Click");
            Call(f, "mnExplorer_Click");
            Call(f, "mnOpenApp1_Click", "mnOpenApp1");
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
            r.renameList.SelectAll();
            r.addCnt4.Text = "song";
            UI.Click(r, "renameBtn");
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(UI.Get<CheckBox>(r, "readOnlyChk"), new object[] { EventArgs.Empty });
            UI.Click(r, "dateBtn");
            stamp = DateTime.Parse(UI.Get<DateTimePicker>(r, "dateTimePicker1").Value.ToString());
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
        Assert.Equal(new List<string> { Path.Combine(A, "b.txt"), song }, l1.SelectedFiles);
        f.Close();
    }
}
