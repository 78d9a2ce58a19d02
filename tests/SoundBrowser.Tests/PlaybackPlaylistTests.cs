/*
 * Every test builds its own audio files under a per-instance temp folder that has sub and sub/deep
 * levels. Wav and Aiff write 440 Hz 16-bit stereo tones through Tone, and Broken writes a file
 * with no audio format. Keys, link opens, clicks and menu commands are sent by invoking MainForm's
 * private handlers through reflection, so they need no focus or real input. WaitFor polls a
 * condition and then asserts it. Dispose removes the folder and every saved playlist the tests
 * registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// Playback, playlists, favourites and the settings file, driven through MainForm's own handlers
// (keys go to MainForm_KeyDown) on WAV and AIFF files made here; the Bass stand-in plays in real time.
public class PlaybackPlaylistTests : IDisposable
{
    /// <summary>
    /// xUnit constructs the class once per test, so each test gets a fresh folder, which Dispose
    /// deletes.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "sb-play-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Playlists saved next to the executable fall outside _dir, so they are listed here for
    /// Dispose to delete.
    /// </summary>
    readonly List<string> _playlists = new List<string>();

    public PlaybackPlaylistTests()
    {
        // One call creates _dir, sub and sub/deep; the playlist test puts a file at each level.
        Directory.CreateDirectory(Path.Combine(_dir, "sub", "deep"));
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
        foreach (string p in _playlists) File.Delete(p);
    }

    string Wav(string name, double seconds)
    {
        string path = Path.Combine(_dir, name);
        // 44.1 kHz, 16-bit stereo: 4 bytes per frame, the layout Tone writes.
        WaveFormat fmt = new WaveFormat(44100, 16, 2);
        using (WaveFileWriter w = new WaveFileWriter(path, fmt)) Tone(w, fmt, seconds);
        return path;
    }

    string Aiff(string name, double seconds)
    {
        string path = Path.Combine(_dir, name);
        WaveFormat fmt = new WaveFormat(44100, 16, 2);
        using (AiffFileWriter w = new AiffFileWriter(path, fmt)) Tone(w, fmt, seconds);
        return path;
    }

    static void Tone(Stream w, WaveFormat fmt, double seconds)
    {
        // Frame count is SampleRate × seconds, truncated, at 4 bytes each; 0.3 s gives 13230
        // frames, or 52920 bytes.
        byte[] data = new byte[(int)(fmt.SampleRate * seconds) * 4];
        for (int i = 0; i < data.Length / 4; i++)
        {
            // Amplitude 8000 out of 32767; the same sample goes to the left and the right slot of
            // each frame.
            short v = (short)(8000 * Math.Sin(2 * Math.PI * 440 * i / fmt.SampleRate));
            BitConverter.GetBytes(v).CopyTo(data, i * 4);
            BitConverter.GetBytes(v).CopyTo(data, i * 4 + 2);
        }
        w.Write(data, 0, data.Length);
    }

    string Broken(string name)
    {
        string path = Path.Combine(_dir, name);
        // 800 copies of a single byte and no audio header of any format; the tests expect the file
        // to be rejected as undecodable.
        File.WriteAllBytes(path, Enumerable.Repeat((byte)0x47, 800).ToArray());
        return path;
    }

    static void Key(MainForm f, Keys key)
    {
        // f is passed as the sender, together with a KeyEventArgs for the key.
        typeof(MainForm).GetMethod("MainForm_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, new KeyEventArgs(key) });
    }

    static void WaitFor(Func<bool> done, int ms = 3000)
    {
        // Calls UI.Pump(20) up to ms/20 times (150 for the default) and then asserts, so a
        // condition that never comes true fails the test.
        for (int i = 0; i < ms / 20 && !done(); i++) UI.Pump(20);
        Assert.True(done());
    }

    static string Text(MainForm f, string label) => UI.Get<ToolStripItem>(f, label)?.Text;

    // Opens the folder in the current browser tab as a link does, and selects the files in it.
    static MultiColumn Browse(MainForm f, string folder, params string[] select)
    {
        // Null sender; the folder is the link argument.
        typeof(MainForm).GetMethod("linkTree_OpenLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, folder });
        MultiColumn mc = UI.View<MultiColumn>(f, "browserTabControl");
        // Picks the list in _flvList whose Root is the folder; First throws if the open made none.
        FileListView flv = UI.Get<List<FileListView>>(mc, "_flvList").First(l => l.Root == folder);
        flv.SelectedIndices.Clear();
        // Each path must be selectable; with no paths, the selection stays empty.
        foreach (string s in select) Assert.True(flv.ForceSelect(s, false));
        flv.Focus();
        // Focus must make this list MultiColumn's active one, because key commands act on the
        // active list.
        Assert.Same(flv, mc.ActiveList);
        return mc;
    }

    static PlayListView Playlist(MainForm f, params string[] files)
    {
        PlayListView plv = (PlayListView)UI.Get<TabControl>(f, "playlistTabControl").SelectedTab.Controls[0];
        plv.AddFiles(files.ToList(), false);
        // AddFiles can return before the rows are in AudioFiles, so this waits for the full count.
        WaitFor(() => plv.AudioFiles.Count == files.Length);
        f.ActiveControl = plv;
        return plv;
    }

    [Fact]
    public void Playback_BrowserSelection_ShowsLabelsTimeAndSpectrum_PausesSeeksSetsVolumeAndStops()
    {
        string wav = Wav("a_tone.wav", 2.0);
        // Volume 100 in the settings starts the gain at 1.0, which the volume steps below count
        // from.
        MainForm f = UI.Start("<volume>100</volume>");
        Browse(f, _dir, wav);
        Key(f, Keys.Space);
        Assert.Equal(wav, f.BE.Filename);
        Assert.Equal("a_tone.wav", UI.Get<Label>(f, "titleLabel").Text);
        Assert.Equal("WAVE  -  Stereo 16Bit @ 44100Hz", UI.Get<Label>(f, "formatLabel").Text);
        SeekBar seek = UI.Get<StripSeekBar>(f, "stripSeekBar").Bar;
        // 2.0 s gives 200 steps, one per hundredth of a second.
        Assert.Equal(200, seek.MaxValue);
        Assert.True(UI.Get<StripSeekBar>(f, "stripSeekBar").Bounds.Width > 100);
        UI.Pump(400);
        // After UI.Pump(400), the position must lie between 0.1 s and 1.0 s (steps 10 to 100).
        Assert.InRange(seek.Value, 10, 100);
        Assert.Matches(@"^0:00\.\d / 0:02\.0$", Text(f, "timeLabel"));
        Assert.False(UI.Get<FFTPanel>(f, "fftPanel").NoFFTData);

        // A period press pauses; status 3 is BASS_ACTIVE_PAUSED.
        Key(f, Keys.OemPeriod);
        Assert.Equal(3, f.BE.BassStatus);
        float t = f.BE.CurrentTime;
        UI.Pump(200);
        Assert.Equal(t, f.BE.CurrentTime);
        // 3 and 1 move by a twentieth of the length, 9 and 7 by a fiftieth.
        float[] steps = { 0.1f, 0.04f, -0.04f, -0.1f };
        Keys[] keys = { Keys.D3, Keys.D9, Keys.D7, Keys.D1 };
        for (int i = 0; i < 4; i++)
        {
            float before = f.BE.CurrentTime;
            Key(f, keys[i]);
            // While paused, the position changes only by the key: 2.0 / 20 = 0.1 s and 2.0 / 50 =
            // 0.04 s, checked to two places.
            Assert.Equal(before + steps[i], f.BE.CurrentTime, 2);
        }
        Key(f, Keys.OemPeriod);
        // The second press resumes: status 1 is BASS_ACTIVE_PLAYING.
        Assert.Equal(1, f.BE.BassStatus);

        // The third element is the handler's bool out value, which reflection writes back into
        // this array.
        object[] click = { seek, 150, false };
        typeof(MainForm).GetMethod("seekBar1_BarClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, click);
        Assert.True((bool)click[2]);
        // Value 150 of 200 is 1.5 s; the upper bound leaves room for playback between the click
        // and the check.
        Assert.InRange(f.BE.CurrentTime, 1.5f, 1.7f);

        SeekBar volume = UI.Get<StripSeekBar>(f, "volumeBar").Bar;
        Key(f, Keys.OemMinus);
        Key(f, Keys.OemMinus);
        Key(f, Keys.Oemplus);
        // 100, then two steps down and one up, reaches 90, so each step is 10 and the gain is
        // volume / 100.
        Assert.Equal(0.9, f.BE.Gain, 3);
        Assert.Equal(90, volume.Value);
        typeof(MainForm).GetMethod("volumeBar_BarClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { volume, 50, false });
        Assert.Equal(0.5, f.BE.Gain, 3);

        // 0 stops: the file name empties and status 0 is BASS_ACTIVE_STOPPED.
        Key(f, Keys.D0);
        Assert.Equal("", f.BE.Filename);
        Assert.Equal(0, f.BE.BassStatus);
        f.Close();
    }

    // The end of a track comes from the stand-in's sync thread; the playlist moves on from the UI
    // thread, skips a file that cannot be decoded, and stops after the last one in normal mode.
    // The first file is a 24-bit WAVE_FORMAT_EXTENSIBLE one.
    [Fact]
    public void Playback_PlaylistFromTheTop_MovesOnAtEachEnd_SkipsUndecodable_NextAndBackAndStopsAtTheEnd()
    {
        string a = Path.Combine(_dir, "1.wav"), b = Aiff("2.aiff", 0.3), bad = Broken("3.mp3"), c = Wav("4.wav", 1.0);
        // 48 kHz, 24-bit mono takes 3 bytes per frame, so 43200 bytes are 14400 frames, or 0.3 s.
        using (WaveFileWriter w = new WaveFileWriter(a, new WaveFormatExtensible(48000, 24, 1))) w.Write(new byte[43200], 0, 43200);
        MainForm f = UI.Start();
        PlayListView plv = Playlist(f, a, b, bad, c);
        List<int> threads = new List<int>();
        // Records the thread that asks the playlist for its next file; all of them must be the
        // test's own thread.
        plv.FindNextPlayFile += (object s, string n, ref bool ok) => threads.Add(Thread.CurrentThread.ManagedThreadId);

        // Multiply plays the playlist from its first entry.
        Key(f, Keys.Multiply);
        Assert.Equal(a, f.BE.Filename);
        WaitFor(() => f.BE.Filename == b);
        // Waiting straight from b to c shows that 3.mp3 was passed over.
        WaitFor(() => f.BE.Filename == c);
        Assert.Equal("4.wav", UI.Get<Label>(f, "titleLabel").Text);
        // The skipped entry is marked with NofileImageIndex.
        Assert.Equal(plv.NofileImageIndex, plv.AudioFiles[2].ImageIndex);
        Assert.All(threads, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));

        // Within the first half second 4 goes back a track, later it restarts the track.
        Key(f, Keys.D4);
        Assert.Equal(b, f.BE.Filename);
        Key(f, Keys.D6);
        Assert.Equal(c, f.BE.Filename);
        // After UI.Pump(600), c has played past half a second, so 4 restarts it instead of going
        // back.
        UI.Pump(600);
        Key(f, Keys.D4);
        Assert.Equal(c, f.BE.Filename);
        Assert.InRange(f.BE.CurrentTime, 0f, 0.3f);

        // 6 on the last entry in normal mode stops: the time label shows c's full 1.0 s, and the
        // play timer is off.
        Key(f, Keys.D6);
        Assert.Equal("", f.BE.Filename);
        Assert.Equal("0:01.0 / 0:01.0", Text(f, "timeLabel"));
        Assert.False(UI.Get<System.Windows.Forms.Timer>(f, "playTimer").Enabled);
        f.Close();
    }

    [Fact]
    public void PlayModes_SlashCycles_LoopRepeatsASingleFile_NormalStops_NoChainStopsThePlaylist()
    {
        string wav = Wav("short.wav", 0.3), other = Wav("other.wav", 0.3);
        MainForm f = UI.Start();
        var modes = new List<PlayListView.PlayMode>();
        // Four presses of '/' go through the modes and come back to pmNormal.
        for (int i = 0; i < 4; i++) { Key(f, Keys.OemQuestion); modes.Add(UI.Get<PlayListView.PlayMode>(f, "_playMode")); }
        Assert.Equal("pmLoop pmRandom pmLoopRandom pmNormal", string.Join(" ", modes));

        Browse(f, _dir, wav);
        // A fifth press sets loop again, which checks mnAudioLoop2.
        Key(f, Keys.OemQuestion);
        Assert.True(UI.Get<ToolStripMenuItem>(f, "mnAudioLoop2").Checked);
        // 5 plays the browser selection; after UI.Pump(800), well past the 0.3 s file, it must
        // still be playing.
        Key(f, Keys.D5);
        UI.Pump(800);
        Assert.Equal(wav, f.BE.Filename);
        Assert.Equal(1, f.BE.BassStatus);

        UI.Call(f, "mnAudioLoop_Click", UI.Get<ToolStripMenuItem>(f, "mnAudioLoop"));
        // After this handler call, the 0.3 s file plays out and stops: the timer ends, and the
        // label shows the full length.
        WaitFor(() => !UI.Get<System.Windows.Forms.Timer>(f, "playTimer").Enabled);
        Assert.Equal("", f.BE.Filename);
        Assert.Equal("0:00.3 / 0:00.3", Text(f, "timeLabel"));

        PlayListView plv = Playlist(f, wav, other);
        // With no-chain play set, Multiply plays no further than the first file: after
        // UI.Pump(800) nothing plays, and no row keeps an image index.
        UI.Call(f, "mnNoChainPlay_Click");
        Key(f, Keys.Multiply);
        UI.Pump(800);
        Assert.Equal("", f.BE.Filename);
        Assert.All(plv.AudioFiles, x => Assert.Equal(-1, x.ImageIndex));
        f.Close();
    }

    // Next in loop mode wraps to the top; random plays each entry once, then stops; back in
    // random mode goes to a track already played.
    [Fact]
    public void NextAndBack_FollowThePlayMode()
    {
        string[] files = { Wav("1.wav", 3), Wav("2.wav", 3), Wav("3.wav", 3) };
        MainForm f = UI.Start();
        Playlist(f, files);
        UI.Call(f, "mnAudioLoop_Click", UI.Get<ToolStripMenuItem>(f, "mnAudioLoop"));
        // Multiply starts 1.wav, and three presses of 6 go through 2, 3 and back around to 1.
        Key(f, Keys.Multiply);
        Key(f, Keys.D6);
        Key(f, Keys.D6);
        Key(f, Keys.D6);
        Assert.Equal(files[0], f.BE.Filename);

        // These two handler calls must leave random mode without loop, which the steps below rely
        // on.
        UI.Call(f, "mnAudioLoop_Click", UI.Get<ToolStripMenuItem>(f, "mnAudioRandom"));
        UI.Call(f, "mnAudioLoop_Click", UI.Get<ToolStripMenuItem>(f, "mnAudioLoop"));
        var played = new HashSet<string> { f.BE.Filename };
        Key(f, Keys.D6);
        played.Add(f.BE.Filename);
        // Back returns to files[0], the track that played before the last one.
        Key(f, Keys.D4);
        Assert.Equal(files[0], f.BE.Filename);
        Key(f, Keys.D6);
        played.Add(f.BE.Filename);
        Key(f, Keys.D6);
        played.Add(f.BE.Filename);
        Assert.Equal(files.Length, played.Count);
        // Once every entry has played, one more next stops playback.
        Key(f, Keys.D6);
        Assert.Equal("", f.BE.Filename);
        f.Close();
    }

    [Fact]
    public void Playlists_NewAdd_SaveAndSaveAsWithOverwritePrompt_OpenFromTreeAndMenu_DeleteAndClose()
    {
        string a = Wav("a.wav", 1), b = Aiff(Path.Combine("sub", "b.aiff"), 1), c = Wav(Path.Combine("sub", "deep", "c.wav"), 1);
        // Eight hex characters keep the name apart from other saved playlists.
        string name = "pl" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // Saves go to a "playlist" folder beside the executable, not under _dir.
        string saved = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "playlist", name + ".xml");
        _playlists.Add(saved);
        MainForm f = UI.Start();
        TabControl tabs = UI.Get<TabControl>(f, "playlistTabControl");
        UI.Call(f, "mnNewPlaylist_Click");
        // The title ends in 2 because a first new playlist already exists.
        Assert.Equal("新規プレイリスト2", tabs.SelectedTab.Text);
        PlayListView plv = (PlayListView)tabs.SelectedTab.Controls[0];

        Browse(f, _dir, a, Path.Combine(_dir, "sub"));
        // a.wav and the top-level files of sub give 2 entries; adding with subfolders then adds a,
        // b and c, for 5.
        UI.Call(f, "mnAddPlaylist_Click");
        WaitFor(() => plv.AudioFiles.Count == 2);
        UI.Call(f, "mnAddSub_Click");
        WaitFor(() => plv.AudioFiles.Count == 5);
        // Sorting by length and then by text keeps the order of the asynchronous additions out of
        // the comparison.
        Assert.Equal(new[] { a, a, b, b, c }, plv.AudioFiles.Select(x => x.FileName).OrderBy(x => x.Length).ThenBy(x => x));

        // The name typed into the InputForm becomes the file name, the tab title and the last node
        // of playlistTree.
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = name; UI.Click(d, "okBtn"); }))
            UI.Call(f, "mnSavePlaylist_Click");
        Assert.True(File.Exists(saved));
        Assert.Equal(name, tabs.SelectedTab.Text);
        Assert.Equal(name, UI.Get<LinkTreeView>(f, "playlistTree").Nodes.Cast<TreeNode>().Last().Text);

        // Save as under the same name asks first: No keeps the file, Yes overwrites it.
        plv.Items[0].Selected = true;
        f.ActiveControl = plv;
        // Deleting the first row leaves 4 entries, so the file on disk (5) and the list differ.
        UI.Call(f, "mnDelete_Click");
        Assert.Equal(4, plv.AudioFiles.Count);
        foreach (string answer in new[] { "No", "Yes" })
        {
            using (UI.WhenShown<InputForm>(d => UI.Click(d, "okBtn")))
            using (UI.WhenShown<Form>(m => m.Controls.OfType<Button>().First(x => x.Text == answer).PerformClick(), m => m.GetType().Name == "MessageBoxForm"))
                UI.Call(f, "mnSavePlaylistAs_Click");
            // Each entry is one <data> element, so the count tells which list the file holds.
            Assert.Equal(answer == "No" ? 5 : 4, Regex.Matches(File.ReadAllText(saved), "<data>").Count);
        }

        // Opening from the tree and then from the playlist menu brings the tab count to 4.
        typeof(MainForm).GetMethod("playlistTree_OpenLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, saved });
        Assert.Equal(name, tabs.SelectedTab.Text);
        Assert.Equal(4, ((PlayListView)tabs.SelectedTab.Controls[0]).AudioFiles.Count);
        ToolStripMenuItem menu = UI.Get<ToolStripMenuItem>(f, "mnPlaylistMenu");
        menu.DropDownItems.Cast<ToolStripItem>().Single(x => x.Text == name).PerformClick();
        Assert.Equal(4, tabs.TabCount);

        f.ActiveControl = tabs.SelectedTab.Controls[0];
        // With a playlist focused, mnClose closes its tab.
        UI.Call(f, "mnClose_Click");
        Assert.Equal(3, tabs.TabCount);
        // The saved playlist has one node after a restart, not one from the settings and one from the folder.
        f = UI.Restart(f);
        Assert.Single(UI.Get<LinkTreeView>(f, "playlistTree").Nodes.Cast<TreeNode>(), n => n.Text == name);
        f.Close();
    }

    // A playlist opened from its file follows the column menus too, and making a new playlist
    // leaves the other tabs' column widths alone.
    [Fact]
    public void PlaylistColumns_VisibilityAndWidthsFollowEveryTab()
    {
        string saved = Path.Combine(_dir, "cols.xml");
        // Starts with the time column hidden and the year column shown at a width of 52.
        MainForm f = UI.Start("<columnViewTime>False</columnViewTime><columnViewYear>True</columnViewYear><columnWidthYear>52</columnWidthYear>");
        PlayListView first = UI.View<PlayListView>(f, "playlistTabControl");
        // The first tab is saved and opened again as a second tab; a third, new one must not reset
        // the first one's year width.
        Assert.True(first.SavePlaylist(saved));
        typeof(MainForm).GetMethod("playlistTree_OpenLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, saved });
        UI.Call(f, "mnNewPlaylist_Click");
        Assert.Equal(52, first.ColumnWidthYear);

        // The handler is given mnViewPathCol as its sender; the path column turns on in every tab.
        UI.Call(f, "mnViewTimeCol_Click", UI.Get<ToolStripMenuItem>(f, "mnViewPathCol"));
        TabControl tabs = UI.Get<TabControl>(f, "playlistTabControl");
        foreach (TabPage page in tabs.TabPages) Assert.True(((PlayListView)page.Controls[0]).ColumnViewPath);
        // A width change on one tab's first column reaches every tab.
        first.Columns[0].Width = 250;
        foreach (TabPage page in tabs.TabPages) Assert.Equal(250, ((PlayListView)page.Controls[0]).Columns[0].Width);

        // Closing the last tab, from its menu or with Ctrl+W, keeps its emptied list following the menus.
        while (tabs.TabCount > 1) UI.Call(f, "mnClosePlaylist_Click");
        UI.Call(f, "mnClosePlaylist_Click");
        f.ActiveControl = tabs.SelectedTab.Controls[0];
        UI.Call(f, "mnClose_Click");
        UI.Call(f, "mnViewTimeCol_Click", UI.Get<ToolStripMenuItem>(f, "mnViewPathCol"));
        // After the last tab closes, its emptied list still follows the toggle, which turns the
        // path column off again.
        Assert.False(((PlayListView)tabs.SelectedTab.Controls[0]).ColumnViewPath);
        f.Close();
    }

    // Dragging the last two rows onto the last row leaves them at the end.
    [Fact]
    public void PlaylistRows_DraggedOntoTheLastRow_StayAtTheEnd()
    {
        string a = Wav("a.wav", 1), b = Wav("b.wav", 1), c = Wav("c.wav", 1);
        MainForm f = UI.Start();
        PlayListView plv = Playlist(f, a, b, c);
        plv.Items[1].Selected = plv.Items[2].Selected = true;
        // Set so that DragDrop handles the drop as a move of the list's own rows.
        typeof(PlayListView).GetField("_dragNow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(plv, true);
        // 4 pixels inside the last row, in screen coordinates, as DragEventArgs carries them.
        System.Drawing.Point drop = plv.PointToScreen(plv.Items[2].Bounds.Location + new System.Drawing.Size(4, 4));
        typeof(PlayListView).GetMethod("PlayListView_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plv,
            new object[] { plv, new DragEventArgs(new DataObject(), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
        // The order stays a, b, c.
        Assert.Equal(new[] { a, b, c }, plv.AudioFiles.Select(x => x.FileName));
        f.Close();
    }

    [Fact]
    public void Favourites_FolderAndFileLinks_NewFolder_Rename_Delete_Open_AndMenusFollowTheTree()
    {
        string wav = Wav("x.wav", 1);
        MainForm f = UI.Start("<linkVisible>True</linkVisible>");
        LinkTreeView tree = UI.Get<LinkTreeView>(f, "linkTree");
        ToolStripMenuItem menu = UI.Get<ToolStripMenuItem>(f, "mnLinkMenu");
        Browse(f, _dir, wav);
        // A folder link named "songs"; the next link keeps the name the dialog offers.
        using (UI.WhenShown<InputForm>(d => { d.inputTextBox.Text = "songs"; UI.Click(d, "okBtn"); }))
            UI.Call(f, "mnAddFolderLink_Click");
        Browse(f, _dir, wav);
        using (UI.WhenShown<InputForm>(d => UI.Click(d, "okBtn")))
            UI.Call(f, "mnAddFilesLink_Click");
        // A double-click on the selected link opens it and starts no rename.
        MultiColumn view = Browse(f, Path.Combine(_dir, "sub"));
        tree.SelectedNode = tree.Nodes[0];
        System.Drawing.Rectangle r = tree.Nodes[0].Bounds;
        // A press with one click and then one with two, then OnDoubleClick: the sequence a real
        // double-click raises.
        foreach (int clicks in new[] { 1, 2 })
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, r.X + 2, r.Y + 2, 0) });
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { EventArgs.Empty });
        Assert.False(tree.Nodes[0].IsEditing);
        // The double-click opened the link's folder in the browser view.
        Assert.Equal(_dir, view.GetPaths().Split(';').Last(p => p != ""));
        f.ActiveControl = tree;
        // Expected tooltips: the folder link, the file link, and an empty one for the new link
        // folder.
        UI.Call(f, "mnLinkFolder_Click");
        Assert.Equal(new[] { _dir, wav, "" }, tree.Nodes.Cast<TreeNode>().Select(n => n.ToolTipText));

        tree.SelectedNode = tree.Nodes[2];
        UI.Call(f, "mnLinkRename_Click");
        tree.Controls.OfType<TextBox>().Single().Text = "box";
        // EndEdit(false) commits the text typed into the tree's edit box.
        tree.SelectedNode.EndEdit(false);
        UI.Pump(100);
        tree.SelectedNode = tree.Nodes[1];
        f.ActiveControl = tree;
        UI.Call(f, "mnDelete_Click");
        // The file link at index 1 is gone, and the menu lists the remaining nodes in tree order.
        Assert.Equal(new[] { "songs", "box" }, menu.DropDownItems.Cast<ToolStripItem>().Select(x => x.Text));

        MultiColumn mc = Browse(f, Path.Combine(_dir, "sub"));
        // The first menu item opens the "songs" folder in the browser.
        menu.DropDownItems[0].PerformClick();
        Assert.Equal(_dir, mc.GetPaths().Split(';').Last(p => p != ""));
        f.Close();
    }

    // Ctrl+Tab lists the browser tabs, the playlists and both trees, and focuses what is chosen;
    // the tray menu plays a playlist tab.
    [Fact]
    public void QuickSwitchPopup_FocusesTheChosenListOrTree_AndTrayMenuPlaysAPlaylist()
    {
        string wav = Wav("t.wav", 1);
        MainForm f = UI.Start("<linkVisible>True</linkVisible><playlistVisible>True</playlistVisible><showTaskIcon>True</showTaskIcon><showTaskbarMode>1</showTaskbarMode>");
        PlayListView plv = Playlist(f, wav);
        ContextMenuStrip pop = UI.Get<ContextMenuStrip>(f, "changeListPop");
        MethodInfo closing = typeof(MainForm).GetMethod("changeListPop_Closing", BindingFlags.Instance | BindingFlags.NonPublic);
        // Keys are popup item texts; values are the controls that must get focus.
        var expected = new Dictionary<string, Control> { { "リンク", UI.Get<Control>(f, "linkTree") }, { "プレイリスト", UI.Get<Control>(f, "playlistTree") }, { "新規プレイリスト", plv } };
        foreach (var pick in expected)
        {
            UI.Call(f, "mnChangeListPop_Click");
            pop.Items.Cast<ToolStripItem>().Single(x => x.Text == pick.Key).Select();
            // The closing handler is invoked with ItemClicked to act on the item selected just
            // before.
            closing.Invoke(f, new object[] { pop, new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.ItemClicked) });
            pop.Close();
            Assert.Same(pick.Value, f.ActiveControl);
        }

        Assert.True(UI.Get<NotifyIcon>(f, "notifyIcon1").Visible);
        // Invoking the opening handler fills the tray menu; its first playlist item plays the
        // playlist tab.
        typeof(MainForm).GetMethod("notifyPop_Opening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, new System.ComponentModel.CancelEventArgs() });
        UI.Get<ToolStripMenuItem>(f, "mnNotifyPlayPlaylist").DropDownItems[0].PerformClick();
        Assert.Equal(wav, f.BE.Filename);
        Assert.Equal("Sound Browser - t.wav", UI.Get<NotifyIcon>(f, "notifyIcon1").Text);
        f.Close();
    }

    // Every value of the <form> section is changed from what the program wrote, and the links,
    // playlists and browser tab are filled: the next close writes back exactly what was read.
    [Fact]
    public void Settings_EverythingWrittenAtCloseIsReadBackAtStart()
    {
        string wav = Wav("s.wav", 1), aiff = Aiff("s.aiff", 1);
        MainForm f = UI.Start();
        Browse(f, _dir);
        Playlist(f, wav);
        UI.Call(f, "mnNewPlaylist_Click");
        Playlist(f, aiff, wav);
        UI.Get<LinkTreeView>(f, "linkTree").AddLink(_dir, "dir", null, false);
        f.Close();
        f.Dispose();

        // Left alone: the window position (the window manager moves it), hot keys and the update
        // check, texts that must name a choice or an existing program, and the upper-case maxWindow.
        string[] keep = { "mainFormTop", "mainFormLeft", "checkNewVersion", "updateUrl", "useHotkey", "maxWindow", "multiColumnCount" };
        // These settings take values valid for them, as adding 7 could give an out-of-range
        // choice.
        var special = new Dictionary<string, string> { { "theme", "2" }, { "showTaskbarMode", "1" }, { "volume", "40" }, { "renameAddType", "2" },
            { "renameDelType", "1" }, { "renameChgType", "3" }, { "renameTabIndex", "1" } };
        string written = File.ReadAllText(UI.Config);
        // Matches each numeric or boolean element before </form>; \1 makes the closing tag name
        // the same as the opening one.
        string form = Regex.Replace(written.Substring(0, written.IndexOf("</form>")), @"<(\w+)>(-?\d+|True|False)</\1>", m =>
        {
            string k = m.Groups[1].Value, v = m.Groups[2].Value;
            // Booleans are flipped, colours shift by -12345 and other numbers by 7; for example, 5
            // becomes 12.
            if (keep.Contains(k) || k.StartsWith("hotkey")) return m.Value;
            if (special.ContainsKey(k)) v = special[k];
            else if (v == "True" || v == "False") v = v == "True" ? "False" : "True";
            else v = (int.Parse(v) + (k.Contains("Color") ? -12345 : 7)).ToString();
            return "<" + k + ">" + v + "</" + k + ">";
        });
        string changed = form + written.Substring(written.IndexOf("</form>"));
        // Written back as UTF-16 (Encoding.Unicode).
        File.WriteAllText(UI.Config, changed, Encoding.Unicode);

        // The new form reads the changed file at start, and closing it writes the file again.
        f = UI.Show(new MainForm());
        f.Close();
        // Only the numbers after mainFormTop and mainFormLeft are removed before the comparison.
        Func<string, string> noPosition = s => Regex.Replace(s, @"<mainForm(Top|Left)>-?\d+<", "<");
        Assert.Equal(noPosition(changed), noPosition(File.ReadAllText(UI.Config)));
    }

    [Fact]
    public void UndecodableFile_IsNotPlayed_AndLeavesTheDisplay()
    {
        string wav = Wav("ok.wav", 1), bad = Broken("bad.mp3");
        MainForm f = UI.Start();
        Browse(f, _dir, wav);
        Key(f, Keys.D5);
        // ok.wav plays and is stopped, so the title label holds its name.
        Key(f, Keys.D0);
        Browse(f, _dir, bad);
        Key(f, Keys.D5);
        // 5 on the broken file plays nothing, and the title still shows ok.wav.
        Assert.Equal("", f.BE.Filename);
        Assert.Equal("ok.wav", UI.Get<Label>(f, "titleLabel").Text);
        f.Close();
    }
}
