using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UtilityLibrary;
using Xunit;

namespace UtilityLibrary.Tests
{
    // Makes WinForms controls: run under xvfb-run.
    public class ShellAPITests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ShellAPITests_" + Guid.NewGuid().ToString("N"));
        private readonly Form _form = new Form();

        public ShellAPITests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private string Make(string relative)
        {
            string path = Path.Combine(_dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, relative);
            return path;
        }

        private static string[] Shown(FileListView list)
        {
            return Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text).ToArray();
        }

        [Fact]
        public void FileListViewCopiesMovesRenamesAndDeletesFiles()
        {
            string root = Path.Combine(_dir, "root");
            Make("root/a.txt");
            Make("root/.hidden");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            string b = Make("other/b.txt");
            string c = Make("other/c.txt");
            FileListView list = new FileListView();
            _form.Controls.Add(list);
            _form.Show();

            // Folders come first; hidden files are left out.
            list.Root = root;
            Assert.Equal(new[] { "sub", "a.txt" }, Shown(list));

            list.FileCopy(new[] { b });
            Assert.True(File.Exists(b));
            Assert.Equal(new List<string> { Path.Combine(root, "b.txt") }, list.SelectedFiles);

            list.FileMove(new[] { c });
            Assert.False(File.Exists(c));
            Assert.Equal("other/c.txt", File.ReadAllText(Path.Combine(root, "c.txt")));

            // Copying into the same folder makes a named copy.
            List<string> clones = ShellAPI.CopyFilesClone(list.Handle, new[] { Path.Combine(root, "a.txt") }, root);
            Assert.Equal(new List<string> { Path.Combine(root, "a - コピー.txt") }, clones);
            Assert.Equal("root/a.txt", File.ReadAllText(clones[0]));

            list.RenameFiles(new List<string> { "a.txt", "b.txt" }, new List<string> { "b.txt", "z.txt" });
            Assert.Equal("root/a.txt", File.ReadAllText(Path.Combine(root, "b.txt")));
            Assert.Equal("other/b.txt", File.ReadAllText(Path.Combine(root, "z.txt")));

            Assert.Equal(new[] { "sub", "a - コピー.txt", "b.txt", "c.txt", "z.txt" }, Shown(list));
            for (int i = 1; i < 5; i++) list.Items[i].Selected = true;
            list.DeleteSelectedFiles();
            Assert.Equal(new[] { "sub" }, Shown(list));
            Assert.True(File.Exists(Path.Combine(root, ".hidden")));
        }

        [Fact]
        public void PlayListViewScansFolderTree()
        {
            AudioInfoTests.WriteWav(Path.Combine(_dir, "1.wav"), 8000, 1, 0.1);
            Directory.CreateDirectory(Path.Combine(_dir, "sub", "deeper"));
            AudioInfoTests.WriteWav(Path.Combine(_dir, "sub", "deeper", "2.WAV"), 8000, 1, 0.1);
            AudioInfoTests.WriteWav(Path.Combine(_dir, ".3.wav"), 8000, 1, 0.1);
            Make("notes.txt");
            PlayListView list = new PlayListView();
            list.AudioFileExt = ".wav;";
            bool done = false;
            list.AddFileEnd += delegate { done = true; };
            _form.Controls.Add(list);
            _form.Show();

            list.AddFiles(new List<string> { _dir }, true);
            for (DateTime end = DateTime.Now.AddSeconds(20); !done && DateTime.Now < end; )
            {
                Application.DoEvents();
            }

            Assert.True(done);
            Assert.Equal(new[] { "1.wav", "2.WAV" }, list.AudioFiles.Select(a => Path.GetFileName(a.FileName)).OrderBy(n => n).ToArray());
        }
    }
}
