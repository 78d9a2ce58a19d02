using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// Every test starts the program, which reads and writes the one settings file beside the executable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The search (Ctrl+F), database and grep dialogs, driven through MainForm's own handlers on files made here.
public class SearchDatabaseGrepTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "sb-search-" + Guid.NewGuid().ToString("N"));

    public SearchDatabaseGrepTests()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "sub"));
        Wav("rain forest.wav");
        Wav("forest birds.wav");
        Wav("city rain.wav");
        Wav(Path.Combine("sub", "deep forest.wav"));
        Mp3("track01.mp3", "Forest Song");
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
    }

    void Wav(string name)
    {
        using (WaveFileWriter w = new WaveFileWriter(Path.Combine(_dir, name), new WaveFormat(8000, 16, 1)))
        {
            w.Write(new byte[1600], 0, 1600);
        }
    }

    // One MPEG frame header, then an ID3v1 tag holding the title.
    void Mp3(string name, string title)
    {
        byte[] data = new byte[4 + 400 + 128];
        new byte[] { 0xFF, 0xFB, 0x90, 0x00 }.CopyTo(data, 0);
        Encoding.ASCII.GetBytes("TAG" + title).CopyTo(data, 404);
        File.WriteAllBytes(Path.Combine(_dir, name), data);
    }

    static MainForm Start()
    {
        // The update check would call a server of its own: it is turned off in the settings.
        File.WriteAllText(Path.ChangeExtension(Application.ExecutablePath, ".config"),
            "<?xml version=\"1.0\" encoding=\"utf-16\"?><preference><form><checkNewVersion>False</checkNewVersion></form></preference>",
            Encoding.Unicode);
        MainForm form = new MainForm();
        form.Show();
        return form;
    }

    static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string handler)
    {
        o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    // Runs act once the modal dialog is up, as the user would.
    static void WhenShown(Form dialog, Action act)
    {
        EventHandler h = null;
        h = (s, e) =>
        {
            if (dialog.Visible)
            {
                dialog.VisibleChanged -= h;
                dialog.BeginInvoke((MethodInvoker)(() => act()));
            }
        };
        dialog.VisibleChanged += h;
    }

    // Ctrl+F with the given choices; with "new playlist" on, the results are the last playlist tab.
    static List<string> Search(MainForm form, string words, Action<SearchForm> choose)
    {
        SearchForm sf = Get<SearchForm>(form, "_searchForm");
        WhenShown(sf, () =>
        {
            sf.searchTextBox.Text = words;
            sf.newPlaylistChk.Checked = true;
            choose(sf);
            sf.DialogResult = DialogResult.OK;
        });
        Call(form, "mnSearchAudio_Click");
        TabControl tabs = Find<TabControl>(form, "playlistTabControl");
        Assert.Equal("検索結果", tabs.TabPages[tabs.TabCount - 1].Text);
        PlayListView plv = (PlayListView)tabs.TabPages[tabs.TabCount - 1].Controls[0];
        return plv.AudioFiles.Select(a => Path.GetFileName(a.FileName)).OrderBy(n => n).ToList();
    }

    static Action<SearchForm> InFolder(string dir, bool sub, bool tag)
    {
        return sf => { sf.folderCombo.Text = dir; sf.subChk.Checked = sub; sf.tagChk.Checked = tag; };
    }

    [Fact]
    public void Search_InFolder_AddsTheMatchingFilesToANewPlaylist()
    {
        using (MainForm form = Start())
        {
            Assert.Equal(new[] { "deep forest.wav", "forest birds.wav", "rain forest.wav" },
                Search(form, "forest", InFolder(_dir, true, false)));
            form.Close();
        }
    }

    [Fact]
    public void FolderSearch_NeedsEveryWord_AndReadsSubfoldersAndTagsOnlyWhenAsked()
    {
        using (MainForm form = Start())
        {
            Assert.Equal(new[] { "rain forest.wav" }, Search(form, "FOREST　 rain", InFolder(_dir, true, false)));
            Assert.Equal(new[] { "forest birds.wav", "rain forest.wav" }, Search(form, "forest", InFolder(_dir, false, false)));
            Assert.Equal(new[] { "forest birds.wav", "rain forest.wav", "track01.mp3" }, Search(form, "forest", InFolder(_dir, false, true)));
            Assert.Equal(new[] { "track01.mp3" }, Search(form, "song", InFolder(_dir, false, true)));
            form.Close();
        }
    }

    [Fact]
    public void EmptyQuery_StartsNoSearchAndAddsNoPlaylist()
    {
        using (MainForm form = Start())
        {
            TabControl tabs = Find<TabControl>(form, "playlistTabControl");
            int tabCount = tabs.TabCount;
            bool searched = false;
            Get<ProgressForm>(form, "_progressForm").VisibleChanged += (s, e) => searched = true;
            SearchForm sf = Get<SearchForm>(form, "_searchForm");
            WhenShown(sf, () => { sf.searchTextBox.Text = " 　"; sf.newPlaylistChk.Checked = true; InFolder(_dir, true, true)(sf); sf.DialogResult = DialogResult.OK; });
            Call(form, "mnSearchAudio_Click");
            Assert.Equal(tabCount, tabs.TabCount);
            Assert.False(searched);
            form.Close();
        }
    }

    [Fact]
    public void Database_MadeInDatabaseForm_IsSavedAndSearchedAfterRestart()
    {
        string name = "sbtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "database", name + ".xml");
        try
        {
            using (MainForm form = Start())
            {
                DatabaseForm df = Get<DatabaseForm>(form, "_databaseForm");
                Call(form, "mnDatabase_Click");
                WhenShown(form._inputForm, () => { form._inputForm.inputTextBox.Text = name; form._inputForm.DialogResult = DialogResult.OK; });
                Call(df, "mnNewDatabase_Click");
                Assert.True(File.Exists(file));

                // A folder dropped on the list is read with its subfolders in the background.
                bool added = false;
                df.databaseList.AddFileEnd += s => added = true;
                df.databaseList.AddFiles(new List<string> { _dir }, true);
                for (int i = 0; i < 500 && !added; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                Assert.Equal(5, df.databaseList.AudioFiles.Count);

                df.databaseList.Items[df.databaseList.AudioFiles.FindIndex(a => a.FileName.EndsWith("forest birds.wav"))].Selected = true;
                Call(df, "mnDelete_Click");
                Call(df, "mnSave_Click");
                df.Close();
                Assert.False(df.Visible);
                form.Close();
            }

            List<AudioInfo.AudioFileInfo> saved = new List<AudioInfo.AudioFileInfo>();
            Assert.True(AudioInfo.LoadXMLDatabase(file, ref saved));
            Assert.Equal(4, saved.Count);
            Assert.Contains(saved, a => a.FileName.EndsWith("track01.mp3") && a.TagTitle == "Forest Song");

            using (MainForm form = Start())
            {
                Assert.Equal(new[] { "deep forest.wav", "rain forest.wav", "track01.mp3" },
                    Search(form, "forest", sf => { sf.databaseRd.Checked = true; sf.databaseCombo.Text = name; }));
                form.Close();
            }
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void Grep_ListsEachLineThatHoldsTheString()
    {
        File.WriteAllText(Path.Combine(_dir, "a.txt"), "first line\nthe Needle here\nlast\n");
        File.WriteAllText(Path.Combine(_dir, "sub", "b.txt"), "needle again\n");
        File.WriteAllText(Path.Combine(_dir, "c.log"), "needle in a log\n");
        using (MainForm form = Start())
        {
            // The grep runs in the folder of the browser list that has the focus.
            MultiColumn mc = (MultiColumn)Find<TabControl>(form, "browserTabControl").TabPages[0].Controls[0];
            form.ActiveControl = mc;
            mc.ActiveList.Root = _dir;
            GrepForm gf = Get<GrepForm>(form, "_grepForm");
            List<string> found = new List<string>();
            WhenShown(gf, () =>
            {
                Find<TextBox>(gf, "grepTextBox").Text = "needle";
                Find<Button>(gf, "grepBtn").PerformClick();
                foreach (ListViewItem item in Find<ListView>(gf, "resultList").Items)
                {
                    found.Add(Path.GetFileName(item.SubItems[0].Text) + ":" + item.SubItems[1].Text + ":" + item.SubItems[2].Text);
                }
                gf.Close();
            });
            Call(form, "mnGrep_Click");
            Assert.Equal(_dir, gf.directoryTextBox.Text);
            Assert.Equal(new[] { "a.txt:2:the Needle here", "b.txt:1:needle again" }, found.OrderBy(f => f).ToArray());
            form.Close();
        }
    }
}
