using System.IO;
using System.Text;
using System.Windows.Forms;
using SoundBrowser;
using Xunit;

[Collection("MainForm")]
public class MainFormTests
{
    [Fact]
    public void MainForm_StartsWithBrowserAndPlaylistTab_SavesSettingsOnClose_AndReadsThemBack()
    {
        string config = Path.ChangeExtension(Application.ExecutablePath, ".config");
        // The update check would go to a server of its own: it is turned off in the settings.
        File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-16\"?><preference><form>" +
            "<checkNewVersion>False</checkNewVersion></form></preference>", Encoding.Unicode);

        // Made as Program.Main makes it; Show runs Form1_Load, Close runs Form1_FormClosed.
        using (MainForm form = new MainForm())
        {
            form.Show();
            Assert.Equal(1, ((TabControl)form.Controls.Find("browserTabControl", true)[0]).TabCount);
            Assert.Equal(1, ((TabControl)form.Controls.Find("playlistTabControl", true)[0]).TabCount);
            form.Width = 777;
            form.Close();
        }
        string saved = File.ReadAllText(config);
        Assert.Contains("<mainFormWidth>777</mainFormWidth>", saved);
        Assert.Contains("<checkNewVersion>False</checkNewVersion>", saved);

        using (MainForm form = new MainForm())
        {
            form.Show();
            Assert.Equal(777, form.Width);
            Assert.Equal(1, ((TabControl)form.Controls.Find("browserTabControl", true)[0]).TabCount);
            form.Close();
        }
    }
}
