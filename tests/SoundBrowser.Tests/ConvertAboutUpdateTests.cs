/*
 * Three tests of the main window's Convert, About and update-check commands. Each starts a
 * MainForm, runs the dialog's steps in a lambda given to UI.WhenShown, and checks the results
 * after the form closes. Source audio is written to a new temp folder: a 16-bit mono sine WAV and
 * a run of silent MP3 frames. Expected lengths are worked out from the sample counts, and the
 * expected version comes from the program assembly's informational version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NAudio.Wave;
using SoundBrowser;
using UtilityLibrary;
using Xunit;

public class ConvertAboutUpdateTests
{
    static string NewDir()
    {
        // The "N" format gives 32 hex digits with no hyphens, so each call gets a folder name of
        // its own.
        string dir = Path.Combine(Path.GetTempPath(), "sbconv" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    static string WriteWav(string path, double seconds)
    {
        using (WaveFileWriter w = new WaveFileWriter(path, new WaveFormat(44100, 16, 1)))
        {
            // Amplitude 0.5 at 0.05 radians per sample; WriteSamples turns the floats into the
            // writer's 16-bit samples, so 1.0 second is 44100 frames.
            float[] samples = Enumerable.Range(0, (int)(44100 * seconds)).Select(i => (float)Math.Sin(i * 0.05) * 0.5f).ToArray();
            w.WriteSamples(samples, 0, samples.Length);
        }
        return path;
    }

    // MPEG-1 Layer III, 128 kbit/s, 44.1 kHz, mono: 417-byte frames of 1152 samples whose
    // all-zero side information decodes as silence.
    static string WriteMp3(string path, int frames)
    {
        byte[] frame = new byte[417];
        frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0xC0;
        using (FileStream fs = File.Create(path))
            for (int i = 0; i < frames; i++) fs.Write(frame, 0, frame.Length);
        return path;
    }

    // Application.ProductVersion as the program sees it (here the test assembly is the caller).
    static readonly string Version = typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

    static double Seconds(string wav)
    {
        // Fails unless the converted file is 16-bit, then returns its duration as worked out from
        // the data length.
        using (WaveFileReader r = new WaveFileReader(wav))
        {
            Assert.Equal(16, r.WaveFormat.BitsPerSample);
            return r.TotalTime.TotalSeconds;
        }
    }

    [Fact]
    public void Convert_WavAndMp3SelectedInPlaylist_AreWrittenAsWavFilesOfTheSameLength()
    {
        string dir = NewDir(), outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
        string wav = WriteWav(Path.Combine(dir, "tone.wav"), 1.0), mp3 = WriteMp3(Path.Combine(dir, "quiet.mp3"), 40);
        MainForm f = UI.Start();
        PlayListView plv = UI.View<PlayListView>(f, "playlistTabControl");
        plv.AddFiles(new List<string> { wav, mp3 }, false);
        // Rows may appear after AddFiles returns, so this checks for both up to 100 times, with
        // UI.Pump(50) in between.
        for (int i = 0; i < 100 && plv.Items.Count < 2; i++) UI.Pump(50);
        for (int i = 0; i < plv.Items.Count; i++) plv.Items[i].Selected = true;
        f.ActiveControl = plv;

        string folder = null;
        using (UI.WhenShown<ConvertForm>(cf =>
        {
            for (int i = 0; i < 100 && cf.formatList.AudioFiles.Count < 2; i++) UI.Pump(50);
            // The default output folder is kept so that, after the form closes, it can be checked
            // against the folder of the selected files.
            folder = cf.pathTextBox.Text;
            cf.pathTextBox.Text = outDir;
            UI.Click(cf, "convertBtn");
            UI.Click(cf, "closeBtn");
        }))
        {
            UI.Get<ToolStripMenuItem>(f, "mnConvert").PerformClick();
        }
        f.Close();

        Assert.Equal(dir, folder);
        Assert.Equal(1.0, Seconds(Path.Combine(outDir, "tone.wav")), 2);
        // 40 frames of 1152 samples at 44100 Hz is 46080 / 44100 ≈ 1.045 s, compared to one
        // decimal place.
        Assert.Equal(40 * 1152 / 44100.0, Seconds(Path.Combine(outDir, "quiet.wav")), 1);
    }

    [Fact]
    public void About_ShowsNameAndVersion()
    {
        MainForm f = UI.Start();
        string[] texts = null;
        using (UI.WhenShown<AboutForm>(a =>
        {
            // Both label texts, then infoLabel's visibility as text: opened from the menu, About
            // must show no update notice.
            texts = new[] { "nameLabel", "versionLabel" }.Select(n => UI.Get<Label>(a, n).Text)
                .Concat(new[] { UI.Get<Label>(a, "infoLabel").Visible.ToString() }).ToArray();
            a.Close();
        }))
        {
            UI.Get<ToolStripMenuItem>(f, "mnAbout").PerformClick();
        }
        f.Close();
        Assert.Equal(new[] { "SoundBrowser", "Version " + Version, "False" }, texts);
    }

    // updateUrl points the check at a file written here instead of the server named in the code.
    [Fact]
    public void UpdateCheck_AtStart_ShowsNoticeForNewerVersionOnly()
    {
        string txt = Path.Combine(NewDir(), "sbversion.txt");
        // Only the first three numeric parts are used; for 1.4.2, same is 1.4.2 and newer is
        // 1.5.0.
        int[] now = Version.Split('.').Take(3).Select(int.Parse).ToArray();
        string same = string.Join(".", now), newer = now[0] + "." + (now[1] + 1) + ".0";
        foreach (string served in new[] { newer, same })
        {
            File.WriteAllText(txt, served + "\r\n");
            string notice = null;
            using (UI.WhenShown<AboutForm>(a => { notice = UI.Get<Label>(a, "infoLabel").Visible ? UI.Get<Label>(a, "infoLabel").Text : ""; a.Close(); }))
            {
                MainForm f = UI.Start("<checkNewVersion>True</checkNewVersion><updateUrl>" + new Uri(txt).AbsoluteUri + "</updateUrl>");
                // Checks up to 100 times for the private _tempFilename to read empty, then calls
                // UI.Pump(300) before closing.
                for (int i = 0; i < 100 && UI.Get<string>(f, "_tempFilename") != ""; i++) UI.Pump(50);
                UI.Pump(300);
                f.Close();
            }
            // notice stays null unless an AboutForm opened; a newer served version must name
            // itself in infoLabel, and the same version must open nothing.
            if (served == newer) Assert.Contains(newer, notice);
            else Assert.Null(notice);
        }
    }
}
