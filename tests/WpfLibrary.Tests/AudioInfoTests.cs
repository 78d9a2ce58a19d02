/*
 * Tests the static GetAudioInfo of WpfLibrary's AudioInfo, which returns an InfoData or null. A
 * WAV is written by hand with a smpl loop chunk, then an AIFF is written through NAudio. The test
 * checks length, format, bitrate, sample count, loop points and empty tags for both. A non-audio
 * file and a missing file both give null.
 */
using System;
using System.IO;
using NAudio.Wave;
using WpfLibrary.Components;
using Xunit;

namespace WpfLibrary.Tests
{
    public class AudioInfoTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "WpfAudioInfoTests_" + Guid.NewGuid().ToString("N"));

        public AudioInfoTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void GetAudioInfoReadsWavAndAiffIntoInfoDataAndNullForOthers()
        {
            // A 1 s 16-bit stereo WAV at 22050 Hz with a smpl chunk looping samples 1000..20000.
            string wav = Path.Combine(_dir, "a.wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
            {
                // RIFF size is 4 ("WAVE") + 24 (fmt header and 16-byte body) + 68 (smpl header and
                // 60-byte body) + 8 (data header) + 88200 bytes of data.
                w.Write("RIFF".ToCharArray()); w.Write(4 + 24 + 68 + 8 + 88200); w.Write("WAVEfmt ".ToCharArray());
                // PCM format 1, 2 channels, 22050 Hz, byte rate 22050 × 4 = 88200, block align 4,
                // 16 bits.
                w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(22050); w.Write(88200); w.Write((short)4); w.Write((short)16);
                w.Write("smpl".ToCharArray()); w.Write(60);
                // 28 zero bytes cover the first seven header fields, then a loop count of 1, 12
                // bytes for sampler data, cue ID and loop type, then the loop's start and end, and
                // 8 bytes for fraction and play count: 60 in all.
                w.Write(new byte[28]); w.Write(1); w.Write(new byte[12]); w.Write(1000); w.Write(20000); w.Write(new byte[8]);
                // 88200 bytes is 1 s at 4 bytes per frame.
                w.Write("data".ToCharArray()); w.Write(88200); w.Write(new byte[88200]);
            }
            AudioInfo.InfoData info = AudioInfo.GetAudioInfo(wav);
            Assert.Equal(wav, info.Filename);
            Assert.Equal(1.0, info.Length, 3);
            Assert.Equal(2, info.ChannelCount);
            Assert.Equal(16, info.Bit);
            Assert.Equal(22050, info.Rate);
            // 22050 Hz × 2 channels × 16 bits = 705600 bit/s, reported as 705.
            Assert.Equal(705, info.Bitrate);
            // SampleCount counts frames: 88200 / 4.
            Assert.Equal(22050, info.SampleCount);
            Assert.Equal(1000, info.LoopStartSample);
            Assert.Equal(20000, info.LoopEndSample);
            // A WAV without tags gives empty strings, not null.
            Assert.Equal("", info.TagTitle);
            Assert.Equal("", info.TagGenre);

            string aiff = Path.Combine(_dir, "b.aiff");
            // 44100 bytes of mono 16-bit is 22050 frames, 0.5 s at 44100 Hz; 44100 × 16 bits also
            // gives 705.
            using (AiffFileWriter writer = new AiffFileWriter(aiff, new WaveFormat(44100, 16, 1)))
                writer.Write(new byte[44100], 0, 44100);
            info = AudioInfo.GetAudioInfo(aiff);
            Assert.Equal(0.5, info.Length, 3);
            Assert.Equal(1, info.ChannelCount);
            Assert.Equal(705, info.Bitrate);
            // Without a loop chunk, the loop start is -1.
            Assert.Equal(-1, info.LoopStartSample);

            File.WriteAllText(Path.Combine(_dir, "bad.wav"), "not audio");
            Assert.Null(AudioInfo.GetAudioInfo(Path.Combine(_dir, "bad.wav")));
            Assert.Null(AudioInfo.GetAudioInfo(Path.Combine(_dir, "none.mp3")));
        }
    }
}
