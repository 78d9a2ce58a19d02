/*
 * Tests for UtilityLibrary's AudioInfo. Each test instance gets its own temporary folder, created
 * in the constructor and deleted with its contents in Dispose. One test reads a generated WAV,
 * tags it, saves it with a second entry as an XML playlist and loads it back field by field. It
 * also checks that a non-playlist XML file is refused and leaves the list unchanged. The other
 * test builds an ID3v2.3-tagged MP3 byte by byte and checks the tags and bitrate read from it.
 */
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
        /// <summary>
        /// The GUID ("N" gives 32 hex digits, no hyphens) makes the folder unique, and xUnit builds
        /// a new instance per test, so no two tests share files.
        /// </summary>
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
                // Silence of 2 bytes per sample per channel; the frame count is truncated before
                // multiplying, e.g. 44100 Hz × 0.25 s = 11025 frames × 1 channel × 2 = 22050
                // bytes.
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
            // Non-ASCII text and the XML-special characters < & > check that the title survives
            // escaping and encoding on the round trip.
            wav.TagTitle = "タイトル <&>";
            wav.TagArtist = "Artist";
            // An MP3 entry keeps its bitrate in Bit, 320 kbps here.
            List<AudioInfo.AudioFileInfo> list = new List<AudioInfo.AudioFileInfo> { wav, new AudioInfo.AudioFileInfo { Bit = 320 } };

            // Save creates the missing folder.
            string file = Path.Combine(_dir, "lists", "p.xml");
            Assert.True(AudioInfo.SaveXMLDatabase(file, list));

            // The list starts with one placeholder, so the count of 2 below shows that loading
            // replaces the contents rather than appending.
            List<AudioInfo.AudioFileInfo> loaded = new List<AudioInfo.AudioFileInfo> { new AudioInfo.AudioFileInfo() };
            Assert.True(AudioInfo.LoadXMLDatabase(file, ref loaded));
            Assert.Equal(2, loaded.Count);
            AudioInfo.AudioFileInfo back = loaded[0];
            Assert.Equal(wav.FileName, back.FileName);
            Assert.Equal(wav.FileSize, back.FileSize);
            // Dates are compared as text, so only the precision of the default ToString format has
            // to survive the XML.
            Assert.Equal(wav.Date.ToString(), back.Date.ToString());
            Assert.Equal(AudioInfo.GetFormatText(wav), AudioInfo.GetFormatText(back));
            // Duration must match to 6 decimal places.
            Assert.Equal(wav.Duration, back.Duration, 6);
            Assert.Equal("タイトル <&>", back.TagTitle);
            Assert.Equal("Artist", back.TagArtist);
            Assert.Equal(-1, back.ImageIndex);
            Assert.Equal(320, loaded[1].Bit);

            // A file that is not a playlist leaves the list as it was.
            File.WriteAllText(Path.Combine(_dir, "bad.xml"), "<?xml version=\"1.0\"?><other/>");
            Assert.False(AudioInfo.LoadXMLDatabase(Path.Combine(_dir, "bad.xml"), ref loaded));
            Assert.Equal(2, loaded.Count);
        }

        // An ID3v2.3 tag: a 1000-byte picture frame (v2.3 sizes are plain big-endian), the title,
        // and a comment with an empty description; then one MPEG-1 Layer III frame header.
        [Fact]
        public void Mp3TagsAreReadPastAPictureAndFromAPlainComment()
        {
            List<byte> frames = new List<byte>();
            // Each frame is a 4-byte ID, a 4-byte size with only the low two bytes used (bodies up
            // to 65535), then two zero flag bytes; e.g. APIC's 1000 gives 0x03, 0xE8.
            Action<string, byte[]> frame = (id, body) =>
            {
                frames.AddRange(System.Text.Encoding.ASCII.GetBytes(id));
                frames.AddRange(new byte[] { 0, 0, (byte)(body.Length >> 8), (byte)body.Length, 0, 0 });
                frames.AddRange(body);
            };
            frame("APIC", new byte[1000]);
            // Body is encoding byte 0 (ISO-8859-1) then the text.
            frame("TIT2", System.Text.Encoding.ASCII.GetBytes("\0Title"));
            // Encoding 0, language "eng", an empty description ended by \0, then the comment text:
            // 12 bytes.
            frame("COMM", System.Text.Encoding.ASCII.GetBytes("\0eng\0Comment"));
            // 16 zero bytes of padding end the frame list.
            frames.AddRange(new byte[16]);
            List<byte> file = new List<byte>(System.Text.Encoding.ASCII.GetBytes("ID3"));
            // Version 3.0, no flags, then a syncsafe size of 7 bits per byte: frames total 1010 +
            // 16 + 22 + 16 = 1064, so 1064 >> 7 = 8 and 1064 & 127 = 40; only two bytes are
            // filled, which covers sizes below 16384.
            file.AddRange(new byte[] { 3, 0, 0, 0, 0, (byte)(frames.Count >> 7), (byte)(frames.Count & 127) });
            file.AddRange(frames);
            // FF FB is the sync word for MPEG-1 Layer III without CRC; 0x90 holds bitrate index 9,
            // which is 128 kbps, as asserted below.
            file.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 });
            file.AddRange(new byte[2000]);
            string path = Path.Combine(_dir, "tagged.mp3");
            File.WriteAllBytes(path, file.ToArray());

            AudioInfo.AudioFileInfo mp3;
            Assert.True(AudioInfo.GetAudioInfo(path, out mp3));
            Assert.Equal("Title", mp3.TagTitle);
            Assert.Equal("Comment", mp3.TagComment);
            Assert.Equal(128, mp3.Bit);
        }
    }
}
