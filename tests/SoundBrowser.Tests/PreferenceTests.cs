using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

// Every test starts the program, which reads and writes the one settings file beside the executable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the started program as a user would: menus are clicked and the modal dialogs they open
// are handled from a timer that runs inside the dialog's own message loop.
static class UI
{
    public static string Config => Path.ChangeExtension(Application.ExecutablePath, ".config");

    // Writes the settings file (the update check off unless told otherwise; sections follow
    // <form>) and starts MainForm as Program.Main does.
    public static MainForm Start(string formSettings = "", string sections = "")
    {
        if (!formSettings.Contains("<checkNewVersion>")) formSettings += "<checkNewVersion>False</checkNewVersion>";
        File.WriteAllText(Config, "<?xml version=\"1.0\" encoding=\"utf-16\"?><preference><form>" + formSettings +
            "</form>" + sections + "</preference>", Encoding.Unicode);
        return Show(new MainForm());
    }

    // Closes the program (SavePreference) and starts it again (LoadPreference).
    public static MainForm Restart(MainForm f)
    {
        f.Close();
        f.Dispose();
        return Show(new MainForm());
    }

    // Shows the program (Form1_Load reads the settings) and lets it settle.
    public static MainForm Show(MainForm f)
    {
        using (CloseMessageBoxes())
        {
            f.Show();
            Pump(300);
        }
        return f;
    }

    public static T Get<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    public static void Click(Form f, string name) => Get<Button>(f, name).PerformClick();

    // Runs an event handler of o (MainForm or a dialog) as its menu item or button would.
    public static void Call(object o, string handler, object sender = null) =>
        o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
            null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(o, new[] { sender, EventArgs.Empty });

    // Each time a visible form of type T (matching when) appears, act runs on it once. A form that
    // act leaves open is closed after 30 s, so a modal dialog cannot stall the run, and the test fails.
    public static IDisposable WhenShown<T>(Action<T> act, Func<T, bool> when = null) where T : Form
    {
        Timer t = new Timer { Interval = 50 };
        Form last = null;
        DateTime due = DateTime.MaxValue;
        string leftOpen = null;
        t.Tick += (s, e) =>
        {
            if (last != null && last.Visible && DateTime.Now > due)
            {
                leftOpen = last.GetType().Name + " \"" + last.Text + "\" was left open";
                last.Close();
                return;
            }
            foreach (Form f in Application.OpenForms)
            {
                if (f is T d && d.Visible && f != last && (when == null || when(d)))
                {
                    last = f;
                    due = DateTime.MaxValue;
                    act(d);
                    due = DateTime.Now.AddSeconds(30);
                    return;
                }
            }
        };
        t.Start();
        return new Watch(() => { t.Dispose(); Assert.Null(leftOpen); });
    }

    sealed class Watch : IDisposable
    {
        readonly Action _end;
        public Watch(Action end) { _end = end; }
        public void Dispose() => _end();
    }

    // Closes the message boxes the program shows (on this window manager no global hot key can
    // be registered, and SetHotKey says so) and keeps their captions.
    public static IDisposable CloseMessageBoxes(System.Collections.Generic.List<string> seen = null) =>
        WhenShown<Form>(m => { seen?.Add(m.Text); m.Close(); }, m => m.GetType().Name == "MessageBoxForm");

    public static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
    }

    // Opens 設定 (mnPreference_Click), lets edit change the dialog and presses OK or Cancel.
    public static void Preference(MainForm f, Action<PreferenceForm> edit, string button = "okBtn")
    {
        using (WhenShown<PreferenceForm>(pf => { edit(pf); Click(pf, button); }))
        using (CloseMessageBoxes())
        {
            Get<ToolStripMenuItem>(f, "mnPreference").PerformClick();
        }
    }

    public static T View<T>(MainForm f, string tabControl) where T : Control =>
        (T)Get<TabControl>(f, tabControl).TabPages[0].Controls[0];
}

public class PreferenceTests
{
    [Fact]
    public void ExternalProgram_RegisteredInDialog_RebuildsOpenWithMenus_OpensTheFile_AndIsKept()
    {
        string dir = Path.Combine(Path.GetTempPath(), "sbpref" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string tool = Path.Combine(dir, "tool.sh"), output = Path.Combine(dir, "args.txt"), song = Path.Combine(dir, "a b.wav");
        File.WriteAllText(tool, "#!/bin/sh\necho \"$@\" > '" + output + "'\n");
        using (var w = new NAudio.Wave.WaveFileWriter(song, new NAudio.Wave.WaveFormat(44100, 16, 1))) w.Write(new byte[4410], 0, 4410);
        System.Diagnostics.Process.Start("chmod", "+x \"" + tool + "\"").WaitForExit();

        MainForm f = UI.Start();
        UI.Preference(f, pf => { pf.appPathTextBox3.Text = tool; pf.appDisplayTextBox3.Text = "Tool"; });
        Assert.Equal("Tool(&3)", UI.Get<ToolStripMenuItem>(f, "mnOpenApp3").Text);
        Assert.Equal(tool, UI.Get<ToolStripMenuItem>(f, "mnOpen2App3").ToolTipText);

        f = UI.Restart(f);
        Assert.Equal("Tool(&3)", UI.Get<ToolStripMenuItem>(f, "mnOpen3App3").Text);
        // The program opens the selected playlist entry with the registered program.
        PlayListView plv = UI.View<PlayListView>(f, "playlistTabControl");
        plv.AddFiles(new System.Collections.Generic.List<string> { song }, false);
        for (int i = 0; i < 100 && plv.Items.Count == 0; i++) UI.Pump(50);
        plv.Items[0].Selected = true;
        f.ActiveControl = plv;
        UI.Get<ToolStripMenuItem>(f, "mnOpenApp3").PerformClick();
        for (int i = 0; i < 100 && !File.Exists(output); i++) UI.Pump(50);
        UI.Pump(200);
        Assert.Equal(song, File.ReadAllText(output).Trim());
        f.Close();
    }

    // The highest count the dialog offers keeps the browser tab over a restart.
    [Fact]
    public void MultiColumnCount_SetInDialog_ReachesEveryMultiColumnAndIsKept()
    {
        MainForm f = UI.Start();
        int max = 0;
        UI.Preference(f, pf => pf.columnCountNum.Value = max = (int)pf.columnCountNum.Maximum);
        Assert.Equal(max, UI.View<MultiColumn>(f, "browserTabControl").ColumnCount);
        typeof(MainForm).GetMethod("linkTree_OpenLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, Path.GetTempPath() });

        f = UI.Restart(f);
        Assert.Equal(max, f.prefData.multiColumnCount);
        Assert.Equal(max, UI.View<MultiColumn>(f, "browserTabControl").ColumnCount);
        Assert.Contains(Path.GetTempPath().TrimEnd('/'), UI.View<MultiColumn>(f, "browserTabControl").GetPaths());
        f.Close();
    }

    // The font chosen in the dialog reaches the menus; Cancel drops the choice, and an OK with
    // no font chosen leaves the menus as they were. The time label shows its text in full, at
    // the start and in the chosen font.
    [Fact]
    public void Font_ChosenInDialog_IsApplied_CancelDropsIt()
    {
        MainForm f = UI.Start();
        ToolStripItem time = UI.Get<ToolStripItem>(f, "timeLabel");
        Func<bool> fits = () => !time.IsOnOverflow && time.Width >= TextRenderer.MeasureText("99:99.9 / 99:99.9", time.Font).Width;
        Assert.True(fits());
        MenuStrip menu = UI.Get<MenuStrip>(f, "menuStrip1");
        Font menuFont = menu.Font;
        UI.Preference(f, pf => { });
        Assert.Equal(menuFont, menu.Font);
        Font big = new Font(f.Font.FontFamily, 14f, FontStyle.Bold);
        UI.Preference(f, pf => pf.font = big, "cancelBtn");
        Assert.NotEqual(big, f.Font);
        UI.Preference(f, pf => pf.font = big);
        Assert.Equal(big, menu.Font);
        Assert.True(fits());
        f.Close();
    }

    [Fact]
    public void Colours_SetInDialog_ReachFileListAndPlaylistAndAreKept()
    {
        MainForm f = UI.Start();
        UI.Preference(f, pf =>
        {
            pf.pbFlvSp1.BackColor = Color.FromArgb(255, 1, 2, 3);
            pf.flvSp1ExtTb.Text = ".txt;";
            pf.flvUseStripeColorChk.Checked = true;
            pf.pbPlvName.BackColor = Color.FromArgb(255, 4, 5, 6);
        });
        for (int round = 0; round < 2; round++)
        {
            MultiColumn mc = UI.View<MultiColumn>(f, "browserTabControl");
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), mc.ItemColorSpecial2.ToArgb());
            Assert.Equal(".txt;", mc.ItemColorSpecial2Ext);
            Assert.True(mc.UseStripeColor);
            Assert.Equal(Color.FromArgb(255, 4, 5, 6).ToArgb(), UI.View<PlayListView>(f, "playlistTabControl").ItemColorTitle.ToArgb());
            if (round == 0) f = UI.Restart(f);
        }
        f.Close();
    }

    // Each combo entry gives its own rendering (3 is the system one, so going back from it is
    // tried too), and the choice is kept.
    [Fact]
    public void Theme_ChosenInDialog_IsAppliedAndKept()
    {
        MainForm f = UI.Start();
        MenuStrip menu = UI.Get<MenuStrip>(f, "menuStrip1");
        Type[] tables = { typeof(CustomRenderer), typeof(CustomRenderer), typeof(CustomRendererSilver) };
        foreach (int theme in new[] { 3, 0, 1, 2, 3 })
        {
            UI.Preference(f, pf => pf.themeCombo.SelectedIndex = theme);
            Assert.Equal(theme, UI.Get<int>(f, "_themeNum"));
            if (theme == 3)
            {
                Assert.Equal(ToolStripRenderMode.System, menu.RenderMode);
                Assert.Null(UI.Get<Panel>(f, "transportPanel").BackgroundImage);
            }
            else
            {
                Assert.IsType(tables[theme], ((ToolStripProfessionalRenderer)menu.Renderer).ColorTable);
            }
        }

        f = UI.Restart(f);
        Assert.Equal(ToolStripRenderMode.System, UI.Get<MenuStrip>(f, "menuStrip1").RenderMode);
        f.Close();
    }

    // The taskbar button is hidden only with the tray icon on, the close box then hides to the
    // tray, and the choices are kept; the program also starts in mode 2, always in the tray.
    [Fact]
    public void TrayIconTaskbarModeAndBalloon_SetInDialog_AreAppliedAndKept()
    {
        MainForm f = UI.Start();
        object[] close = { Message.Create(f.Handle, 0x0112, (IntPtr)0xF060, IntPtr.Zero) };
        MethodInfo wndProc = typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        UI.Preference(f, pf => { pf.taskIconCheck.Checked = false; pf.taskBarCombo.SelectedIndex = 2; });
        Assert.True(f.ShowInTaskbar);
        UI.Preference(f, pf => pf.taskIconCheck.Checked = true);
        Assert.False(f.ShowInTaskbar);
        UI.Preference(f, pf => { pf.taskBarCombo.SelectedIndex = 1; pf.showBalloonCheck.Checked = true; });
        Assert.True(f.ShowInTaskbar);
        wndProc.Invoke(f, close);
        Assert.False(f.Visible);

        f.Show();
        for (int round = 0; round < 2; round++)
        {
            Assert.True(UI.Get<NotifyIcon>(f, "notifyIcon1").Visible);
            Assert.Equal(1, f.prefData.showTaskbarMode);
            Assert.True(f.prefData.showBalloon);
            if (round == 0) f = UI.Restart(f);
        }
        // Started again in mode 2 it shows its tray state, with no exception in its message loop.
        UI.Preference(f, pf => pf.taskBarCombo.SelectedIndex = 2);
        Exception error = null;
        System.Threading.ThreadExceptionEventHandler caught = (s, e) => error = e.Exception;
        Application.ThreadException += caught;
        f = UI.Restart(f);
        Application.ThreadException -= caught;
        Assert.Null(error);
        Assert.True(f.Visible && !f.ShowInTaskbar && UI.Get<NotifyIcon>(f, "notifyIcon1").Visible);
        f.Close();
    }

    // The global registration itself needs the Windows window manager (ShellAPI.SetHotKey fails
    // here); the key set in the dialog is kept, and WndProc answers WM_HOTKEY with its id.
    [Fact]
    public void HotKey_SetInDialog_IsKept_AndWmHotkeyRunsItsCommand()
    {
        MainForm f = UI.Start("<volume>50</volume>");
        MethodInfo keyDown = typeof(PreferenceForm).GetMethod("hotkeyTextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
        UI.Preference(f, pf =>
        {
            pf.hotkeyCheck.Checked = true;
            keyDown.Invoke(pf, new object[] { UI.Get<TextBox>(pf, "hotkeyVolDownTb"), new KeyEventArgs(Keys.Control | Keys.Shift | Keys.D) });
        });
        f = UI.Restart(f);
        Assert.True(f.prefData.useHotKey);
        Assert.Equal("Ctrl + Shift + D", f.GetHotkeyText(f.prefData.hotkeyVolDown));

        SeekBar bar = UI.Get<StripSeekBar>(f, "volumeBar").Bar;
        int before = bar.Value;
        object[] msg = { Message.Create(f.Handle, 0x0312, (IntPtr)f.prefData.hotkeyVolDown.Id, IntPtr.Zero) };
        typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, msg);
        Assert.True(bar.Value < before);
        f.Close();
    }

    // Every swatch, check box and choice goes back to the setting it was filled from: the
    // dialog confirmed unchanged changes nothing, and Cancel drops what was edited.
    [Fact]
    public void Dialog_OkWithoutEdits_KeepsEverySetting_CancelDropsEdits()
    {
        MainForm f = UI.Start("<theme>2</theme><showTaskIcon>True</showTaskIcon><showTaskbarMode>1</showTaskbarMode>");
        MainForm.preferenceData pd = f.prefData;
        FieldInfo[] colours = Array.FindAll(typeof(MainForm.preferenceData).GetFields(), x => x.FieldType == typeof(Color));
        for (int i = 0; i < colours.Length; i++) colours[i].SetValue(pd, Color.FromArgb(255, 10 + i, 20 + i, 30 + i));
        pd.flvItemColorSpecial2Ext = ".a;";
        pd.flvItemColorSpecial3Ext = ".b;";
        pd.flvUseNetDriveColor = true;

        UI.Preference(f, pf => { });
        for (int i = 0; i < colours.Length; i++)
            Assert.Equal(Color.FromArgb(255, 10 + i, 20 + i, 30 + i).ToArgb(), ((Color)colours[i].GetValue(pd)).ToArgb());
        Assert.Equal(".a;.b;", pd.flvItemColorSpecial2Ext + pd.flvItemColorSpecial3Ext);
        Assert.True(pd.flvUseNetDriveColor && pd.showTaskIcon);
        Assert.Equal(1, pd.showTaskbarMode);
        Assert.Equal(2, UI.Get<int>(f, "_themeNum"));

        UI.Preference(f, pf => { pf.pbFlvBG.BackColor = Color.Red; pf.themeCombo.SelectedIndex = 0; pf.appPathTextBox1.Text = UI.Config; }, "cancelBtn");
        Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), ((Color)colours[0].GetValue(pd)).ToArgb());
        Assert.Equal(2, UI.Get<int>(f, "_themeNum"));
        Assert.Equal("", UI.Get<ToolStripMenuItem>(f, "mnOpenApp1").ToolTipText);
        // 外部プログラムの登録 opens the same dialog: it shows the registered programs, not the cancelled edit.
        string shown = null;
        using (UI.WhenShown<PreferenceForm>(pf => { shown = pf.appPathTextBox1.Text; UI.Click(pf, "okBtn"); }))
            UI.Get<ToolStripMenuItem>(f, "mnAppReg").PerformClick();
        Assert.Equal("", shown);
        Assert.Equal(2, UI.Get<int>(f, "_themeNum"));
        f.Close();
    }
}
