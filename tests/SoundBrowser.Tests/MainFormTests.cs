using System.IO;
using System.Windows.Forms;
using SoundBrowser;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void MainForm_StartsWithBrowserAndPlaylistTab_SavesSettingsOnClose_AndReadsThemBack()
    {
        // Made as Program.Main makes it; Show runs Form1_Load, Close runs Form1_FormClosed. The
        // update check would go to a server of its own: UI.Start turns it off in the settings.
        MainForm form = UI.Start();
        Assert.Equal(1, UI.Get<TabControl>(form, "browserTabControl").TabCount);
        Assert.Equal(1, UI.Get<TabControl>(form, "playlistTabControl").TabCount);
        form.Width = 777;

        form = UI.Restart(form);
        string saved = File.ReadAllText(UI.Config);
        Assert.Contains("<mainFormWidth>777</mainFormWidth>", saved);
        Assert.Contains("<checkNewVersion>False</checkNewVersion>", saved);
        Assert.Equal(777, form.Width);
        Assert.Equal(1, UI.Get<TabControl>(form, "browserTabControl").TabCount);
        form.Close();
    }
}
