using System;
using System.Collections.Generic;
using System.IO;
using NAudio.Wave;
using UtilityLibrary;
using Xunit;

namespace UtilityLibrary.Tests
{
    public class AudioInfoTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "AudioInfoTests_" + Guid.NewGuid().ToString("N"));

        public AudioInfoTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        internal static string WriteWav(string path, int rate, int channels, double seconds)
        {
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(rate, 16, channels)))
            {
                byte[] data = new byte[(int)(rate * seconds) * channels * 2];
                writer.Write(data, 0, data.Length);
            }
            return path;
        }

        [Fact]
        public void PlaylistSavesAndLoadsThroughXmlDatabase()
        {
            AudioInfo.AudioFileInfo wav;
            Assert.True(AudioInfo.GetAudioInfo(WriteWav(Path.Combine(_dir, "a.wav"), 44100, 1, 0.25), out wav));
            wav.TagTitle = "タイトル <&>";
            wav.TagArtist = "Artist";
            List<AudioInfo.AudioFileInfo> list = new List<AudioInfo.AudioFileInfo> { wav, new AudioInfo.AudioFileInfo() };

            // Save creates the missing folder.
            string file = Path.Combine(_dir, "lists", "p.xml");
            Assert.True(AudioInfo.SaveXMLDatabase(file, list));

            List<AudioInfo.AudioFileInfo> loaded = new List<AudioInfo.AudioFileInfo> { new AudioInfo.AudioFileInfo() };
            Assert.True(AudioInfo.LoadXMLDatabase(file, ref loaded));
            Assert.Equal(2, loaded.Count);
            AudioInfo.AudioFileInfo back = loaded[0];
            Assert.Equal(wav.FileName, back.FileName);
            Assert.Equal(wav.FileSize, back.FileSize);
            Assert.Equal(wav.Date.ToString(), back.Date.ToString());
            Assert.Equal(AudioInfo.GetFormatText(wav), AudioInfo.GetFormatText(back));
            Assert.Equal(wav.Duration, back.Duration, 6);
            Assert.Equal("タイトル <&>", back.TagTitle);
            Assert.Equal("Artist", back.TagArtist);
            Assert.Equal(-1, back.ImageIndex);

            // A file that is not a playlist leaves the list as it was.
            File.WriteAllText(Path.Combine(_dir, "bad.xml"), "<?xml version=\"1.0\"?><other/>");
            Assert.False(AudioInfo.LoadXMLDatabase(Path.Combine(_dir, "bad.xml"), ref loaded));
            Assert.Equal(2, loaded.Count);
        }
    }
}
