/*
 * Builds a throwaway folder of audio files for each test, then drives MainForm's search, database
 * and grep dialogs through UI.WhenShown, which fills in each modal dialog from a timer inside its
 * message loop while the menu handler that opened it waits. The fixture names decide every
 * expected result: three WAV files have "forest" in the name, one of them in "sub", and the MP3
 * holds "Forest" only in its tag. Search reads the matches back from the results playlist tab. The
 * database test also writes a file in the database folder beside the executable and removes it at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// The search (Ctrl+F), database and grep dialogs, driven through MainForm's own handlers on files made here.
public class SearchDatabaseGrepTests : IDisposable
{
    /// <summary>
    /// Each test gets its own instance, so this GUID-named folder is new for every test; Dispose
    /// deletes it with everything the test added.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "sb-search-" + Guid.NewGuid().ToString("N"));

    public SearchDatabaseGrepTests()
    {
        // "sub" must exist before Wav writes "deep forest.wav" into it.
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
            // 1600 bytes at 16-bit mono 8000 Hz is 800 samples, which is 0.1 s of silence.
            w.Write(new byte[1600], 0, 1600);
        }
    }

    // One MPEG frame header, then an ID3v1 tag holding the title.
    void Mp3(string name, string title)
    {
        // The ID3v1 block is the file's last 128 bytes, at offset 4 + 400 = 404. "TAG" fills the
        // first 3 of them and the title starts right after it, with the rest left as zeros.
        byte[] data = new byte[4 + 400 + 128];
        new byte[] { 0xFF, 0xFB, 0x90, 0x00 }.CopyTo(data, 0);
        Encoding.ASCII.GetBytes("TAG" + title).CopyTo(data, 404);
        File.WriteAllBytes(Path.Combine(_dir, name), data);
    }

    // Ctrl+F with the given choices; with "new playlist" on, the results are the last playlist tab.
    static List<string> Search(MainForm form, string words, Action<SearchForm> choose)
    {
        // Setting DialogResult closes the modal SearchForm, so the handler carries on with OK.
        // Disposing the watcher then fails the test if the dialog was left open.
        using (UI.WhenShown<SearchForm>(sf =>
        {
            sf.searchTextBox.Text = words;
            sf.newPlaylistChk.Checked = true;
            choose(sf);
            sf.DialogResult = DialogResult.OK;
        }))
            UI.Call(form, "mnSearchAudio_Click");
        TabControl tabs = UI.Get<TabControl>(form, "playlistTabControl");
        // Checking the tab title makes sure the last tab is the new results playlist and not one
        // that was already there.
        Assert.Equal("検索結果", tabs.TabPages[tabs.TabCount - 1].Text);
        PlayListView plv = (PlayListView)tabs.TabPages[tabs.TabCount - 1].Controls[0];
        // Sorting the file names makes the comparison independent of the order the search adds
        // files.
        return plv.AudioFiles.Select(a => Path.GetFileName(a.FileName)).OrderBy(n => n).ToList();
    }

    static Action<SearchForm> InFolder(string dir, bool sub, bool tag)
    {
        return sf => { sf.folderCombo.Text = dir; sf.subChk.Checked = sub; sf.tagChk.Checked = tag; };
    }

    [Fact]
    public void Search_InFolder_AddsTheMatchingFilesToANewPlaylist_NeedsEveryWord_AndReadsSubfoldersAndTagsOnlyWhenAsked()
    {
        using (MainForm form = UI.Start())
        {
            Assert.Equal(new[] { "deep forest.wav", "forest birds.wav", "rain forest.wav" },
                Search(form, "forest", InFolder(_dir, true, false)));
            // The query mixes a full-width and an ASCII space and upper case. Only "rain
            // forest.wav" matches, so words split on both spaces, case is ignored, and every word
            // must appear: "city rain" lacks "forest".
            Assert.Equal(new[] { "rain forest.wav" }, Search(form, "FOREST　 rain", InFolder(_dir, true, false)));
            // With subfolders off, "deep forest.wav" drops out.
            Assert.Equal(new[] { "forest birds.wav", "rain forest.wav" }, Search(form, "forest", InFolder(_dir, false, false)));
            // With tags on, track01.mp3 matches through its title "Forest Song", although its name
            // lacks the word.
            Assert.Equal(new[] { "forest birds.wav", "rain forest.wav", "track01.mp3" }, Search(form, "forest", InFolder(_dir, false, true)));
            Assert.Equal(new[] { "track01.mp3" }, Search(form, "song", InFolder(_dir, false, true)));
            form.Close();
        }
    }

    [Fact]
    public void EmptyQuery_StartsNoSearchAndAddsNoPlaylist()
    {
        using (MainForm form = UI.Start())
        {
            TabControl tabs = UI.Get<TabControl>(form, "playlistTabControl");
            int tabCount = tabs.TabCount;
            bool searched = false;
            // The progress form becoming visible is the sign that a search started.
            UI.Get<ProgressForm>(form, "_progressForm").VisibleChanged += (s, e) => searched = true;
            // The query is only an ASCII space and a full-width space.
            using (UI.WhenShown<SearchForm>(sf => { sf.searchTextBox.Text = " 　"; sf.newPlaylistChk.Checked = true; InFolder(_dir, true, true)(sf); sf.DialogResult = DialogResult.OK; }))
                UI.Call(form, "mnSearchAudio_Click");
            Assert.Equal(tabCount, tabs.TabCount);
            Assert.False(searched);
            form.Close();
        }
    }

    [Fact]
    public void Database_MadeInDatabaseForm_IsSavedAndSearchedAfterRestart()
    {
        // A random name keeps the test clear of any database that already exists.
        string name = "sbtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "database", name + ".xml");
        try
        {
            using (MainForm form = UI.Start())
            {
                DatabaseForm df = UI.Get<DatabaseForm>(form, "_databaseForm");
                UI.Call(form, "mnDatabase_Click");
                // Creating a database asks for its name in an InputForm, and the file is written
                // at once.
                using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = name; d.DialogResult = DialogResult.OK; }))
                    UI.Call(df, "mnNewDatabase_Click");
                Assert.True(File.Exists(file));

                // A folder dropped on the list is read with its subfolders in the background.
                bool added = false;
                df.databaseList.AddFileEnd += s => added = true;
                df.databaseList.AddFiles(new List<string> { _dir }, true);
                // Waits at most 500 × 10 ms = 5 s for the background read to finish.
                for (int i = 0; i < 500 && !added; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                // Five entries: the four WAV files, including the one in "sub", plus the MP3.
                Assert.Equal(5, df.databaseList.AudioFiles.Count);

                // Removing "forest birds.wav" before saving leaves 4 entries in the file.
                df.databaseList.Items[df.databaseList.AudioFiles.FindIndex(a => a.FileName.EndsWith("forest birds.wav"))].Selected = true;
                UI.Call(df, "mnDelete_Click");
                UI.Call(df, "mnSave_Click");
                df.Close();
                Assert.False(df.Visible);
                form.Close();
            }

            List<AudioInfo.AudioFileInfo> saved = new List<AudioInfo.AudioFileInfo>();
            // Loads the saved XML directly, without the program, to check what was written.
            Assert.True(AudioInfo.LoadXMLDatabase(file, ref saved));
            Assert.Equal(4, saved.Count);
            Assert.Contains(saved, a => a.FileName.EndsWith("track01.mp3") && a.TagTitle == "Forest Song");

            // A name that is no database cannot be typed in: the box keeps the database chosen.
            string typed = null;
            using (MainForm form = UI.Start())
            {
                // The database search finds "deep forest.wav" and the tag match but not the
                // deleted file. Typing "none" afterwards is read back into typed.
                Assert.Equal(new[] { "deep forest.wav", "rain forest.wav", "track01.mp3" },
                    Search(form, "forest", sf => { sf.databaseRd.Checked = true; sf.databaseCombo.Text = name; sf.databaseCombo.Text = "none"; typed = sf.databaseCombo.Text; }));
                form.Close();
            }
            Assert.Equal(name, typed);
        }
        finally
        {
            // Runs even when an assertion fails, so no test database stays beside the executable.
            File.Delete(file);
        }
    }

    [Fact]
    public void Grep_ListsEachLineThatHoldsTheString()
    {
        // c.log also holds "needle" but is not expected in the results, so the grep skips it.
        // Matching "Needle" shows case is ignored, and the expected ":2:" shows line numbers count
        // from 1.
        File.WriteAllText(Path.Combine(_dir, "a.txt"), "first line\nthe Needle here\nlast\n");
        File.WriteAllText(Path.Combine(_dir, "sub", "b.txt"), "needle again\n");
        File.WriteAllText(Path.Combine(_dir, "c.log"), "needle in a log\n");
        using (MainForm form = UI.Start())
        {
            // The grep runs in the folder of the browser list that has the focus.
            MultiColumn mc = UI.View<MultiColumn>(form, "browserTabControl");
            form.ActiveControl = mc;
            // The dialog's folder box is filled from this root, which the assertion on folder
            // checks.
            mc.ActiveList.Root = _dir;
            List<string> found = new List<string>();
            string folder = null;
            Label count = null;
            using (UI.WhenShown<GrepForm>(gf =>
            {
                folder = gf.directoryTextBox.Text;
                UI.Get<TextBox>(gf, "grepTextBox").Text = "needle";
                UI.Click(gf, "grepBtn");
                count = UI.Get<Label>(gf, "messageLabel");
                foreach (ListViewItem item in UI.Get<ListView>(gf, "resultList").Items)
                {
                    // The three columns are path, line number and line text.
                    found.Add(Path.GetFileName(item.SubItems[0].Text) + ":" + item.SubItems[1].Text + ":" + item.SubItems[2].Text);
                }
                // Closing inside act means the watcher finds no GrepForm left open when it is
                // disposed.
                gf.Close();
            }))
                UI.Call(form, "mnGrep_Click");
            Assert.Equal(_dir, folder);
            Assert.Equal(new[] { "a.txt:2:the Needle here", "b.txt:1:needle again" }, found.OrderBy(f => f).ToArray());
            // The count line is drawn only when the label is as high as its text.
            Assert.Equal("2行見つかりました", count.Text);
            Assert.True(count.Height >= TextRenderer.MeasureText(count.Text, count.Font).Height);
            form.Close();
        }
    }
}
