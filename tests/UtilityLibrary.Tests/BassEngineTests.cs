/*
 * Tests for the instance BassEngine in UtilityLibrary, each with its own temporary folder. The
 * assembly attribute makes all test classes in this assembly run one at a time. One test plays a 1
 * kHz stereo sine and reads spectrum bars before playback, during it, and after Gain is set to 0.
 * The other checks the duration, channel count, rate and bit depth GetFileInfo reports for a
 * half-second mono file.
 */
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;
using Un4seen.Bass;
using Xunit;

// The test classes run one after another: Mono's test host crashed now and then while two
// classes loaded the decoders at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UtilityLibrary.Tests
{
    public class BassEngineTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "BassEngineTests_" + Guid.NewGuid().ToString("N"));

        public BassEngineTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>A 16-bit WAV of a half-scale sine.</summary>
        private string WriteSine(string name, int rate, int channels, double seconds, double hz)
        {
            string path = Path.Combine(_dir, name);
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(rate, 16, channels)))
            {
                // Every channel gets the same sample value for each frame; WriteSample converts
                // the float to the writer's 16-bit format.
                for (int i = 0; i < (int)(rate * seconds); i++)
                    for (int c = 0; c < channels; c++)
                        writer.WriteSample((float)(0.5 * Math.Sin(2 * Math.PI * hz * i / rate)));
            }
            return path;
        }

        [Fact]
        public void SpectrumShowsThePlayingDataAfterTheGainDsp()
        {
            string wav = WriteSine("a.wav", 44100, 2, 2.0, 1000);
            BassEngine engine = new BassEngine(IntPtr.Zero);
            int[] bars = new int[38];
            // With nothing playing, no spectrum is returned.
            Assert.False(engine.GetSpectrumData(ref bars, 44));

            Assert.True(engine.PlayFile(wav));
            // The pause lets playback produce data before the spectrum is read.
            Thread.Sleep(200);
            Assert.True(engine.GetSpectrumData(ref bars, 44));
            // 1 kHz falls in column 2 of the 46 over 0..22 kHz, which GetSpectrumData puts in bars[1].
            Assert.True(bars[1] > 0);
            // A bar far above the 1 kHz tone stays empty.
            Assert.Equal(0, bars[30]);

            engine.Gain = 0;
            // The longer wait lets the spectrum be read from data played after the gain change.
            Thread.Sleep(250);
            Assert.True(engine.GetSpectrumData(ref bars, 44));
            Assert.Equal(0, bars[1]);
            engine.Stop();
        }

        [Fact]
        public void GetFileInfoCountsTheBytesOfA16BitStream()
        {
            string wav = WriteSine("a.wav", 22050, 1, 0.5, 440);
            AudioInfo.AudioFileInfo info = new AudioInfo.AudioFileInfo();

            Assert.True(BassEngine.GetFileInfo(wav, ref info));
            // 0.5 s is 11025 frames at 22050 Hz; the assertion checks it to 3 decimal places.
            Assert.Equal(0.5, info.Duration, 3);
            Assert.Equal(1, info.Channel);
            Assert.Equal(22050, info.Rate);
            Assert.Equal(16, info.Bit);
        }
    }
}
