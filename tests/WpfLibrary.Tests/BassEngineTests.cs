/*
 * Tests for WpfLibrary's static BassEngine. Every test's constructor calls Resist and then
 * Initialize, and Dispose calls Free, so each test brackets its own use of the shared engine. One
 * test follows a playback through its static events: start, a pause and resume, the natural end, a
 * replay with a seek, and a stop. The order is recorded in a string and compared at the end.
 * EncodeAndWait turns the event-driven Encode into a blocking call with a 10 s limit. The encode
 * test uses it to check the WAV output, file numbering when a file must not be overwritten, and
 * that MP3 gives no output.
 */
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;
using WpfLibrary.Components;
using Xunit;

// The test classes run one after another: Mono's test host crashed now and then while two
// classes loaded the decoders at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WpfLibrary.Tests
{
    /// <summary>BassEngine is static: its tests share one class so they never run at once.</summary>
    public class BassEngineTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "WpfBassEngineTests_" + Guid.NewGuid().ToString("N"));

        public BassEngineTests()
        {
            Directory.CreateDirectory(_dir);
            BassEngine.Resist();
            BassEngine.Initialize(-1, 44100);
        }

        public void Dispose()
        {
            BassEngine.Free();
            Directory.Delete(_dir, true);
        }

        /// <summary>A 16-bit WAV of a half-scale sine.</summary>
        internal static string WriteSine(string path, int rate, int channels, double seconds)
        {
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(rate, 16, channels)))
            {
                for (int i = 0; i < (int)(rate * seconds); i++)
                    for (int c = 0; c < channels; c++)
                        writer.WriteSample((float)(0.5 * Math.Sin(2 * Math.PI * 440 * i / rate)));
            }
            return path;
        }

        [Fact]
        public void PlayRaisesItsEventsAndPlaysToTheEnd()
        {
            string wav = WriteSine(Path.Combine(_dir, "a.wav"), 44100, 2, 1.0);
            // Start, pause, resume and stop append to this string so their order can be checked.
            // End sets an event instead, since the test must wait for it.
            string events = "";
            ManualResetEvent ended = new ManualResetEvent(false);
            EventHandler start = (s, e) => events += "start ", pause = (s, e) => events += "pause ",
                resume = (s, e) => events += "resume ", stop = (s, e) => events += "stop ", end = (s, e) => ended.Set();
            BassEngine.PlayStart += start;
            BassEngine.PlayPause += pause;
            BassEngine.PlayResume += resume;
            BassEngine.PlayStop += stop;
            BassEngine.PlayEnd += end;
            try
            {
                // A successful Play returns non-zero; a refused one returns 0, as asserted below.
                Assert.NotEqual(0, BassEngine.Play(wav));
                Assert.Equal(wav, BassEngine.Filename);
                Assert.Equal(1.0, BassEngine.Duration, 3);
                Assert.True(BassEngine.IsSeekable);
                // A file that can't be opened is refused and the playing one goes on.
                File.WriteAllText(Path.Combine(_dir, "bad.wav"), "not audio");
                Assert.Equal(0, BassEngine.Play(Path.Combine(_dir, "bad.wav")));
                Assert.Equal(wav, BassEngine.Filename);
                BassEngine.Pause();
                // The second Pause resumes playback, which is why "pause resume" appears in the
                // expected string.
                BassEngine.Pause();
                // The 1 s file must end within 5 s; the end then clears Filename and sets
                // CurrentTime to -1.
                Assert.True(ended.WaitOne(5000));
                Assert.Equal("", BassEngine.Filename);
                Assert.Equal(-1, BassEngine.CurrentTime);

                Assert.NotEqual(0, BassEngine.Play(wav));
                BassEngine.CurrentTime = 0.25;
                // Playback continues after the seek, so the position read back is only bounded.
                Assert.InRange(BassEngine.CurrentTime, 0.25, 0.9);
                BassEngine.Stop();
                Assert.False(BassEngine.IsSeekable);
                // The refused file raises no start, and the natural end adds nothing here since
                // PlayEnd only sets the event.
                Assert.Equal("start pause resume start stop ", events);
            }
            finally
            {
                // The events are static, so handlers left attached would outlive this test.
                BassEngine.PlayStart -= start;
                BassEngine.PlayPause -= pause;
                BassEngine.PlayResume -= resume;
                BassEngine.PlayStop -= stop;
                BassEngine.PlayEnd -= end;
            }
        }

        /// <summary>Runs one Encode and returns its result once DecodeComplete comes.</summary>
        private static bool EncodeAndWait(BassEngine.EncodeFormat format, string file, string outDir, bool overwrite)
        {
            bool result = false;
            ManualResetEvent done = new ManualResetEvent(false);
            // The callback stores the result and releases the wait; removing it in finally keeps a
            // timed-out test from leaving it attached.
            BassEngine.DecodeCompleteHandler complete = ok => { result = ok; done.Set(); };
            BassEngine.DecodeComplete += complete;
            try
            {
                BassEngine.Encode(format, 128, file, outDir, overwrite);
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                BassEngine.DecodeComplete -= complete;
            }
            return result;
        }

        [Fact]
        public void EncodeWritesAWavAndNumbersItRatherThanOverwriteWhereItMustNot()
        {
            string src = WriteSine(Path.Combine(_dir, "src.wav"), 22050, 1, 1.0);
            string outDir = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

            // The output takes the source's base name in the given folder and keeps its 22050 Hz
            // mono 16-bit format and its 22050 frames.
            Assert.True(EncodeAndWait(BassEngine.EncodeFormat.Wav, src, outDir, true));
            // The encoding flag is off once DecodeComplete has come.
            Assert.False(BassEngine.IsEncodeing);
            using (WaveFileReader reader = new WaveFileReader(Path.Combine(outDir, "src.wav")))
            {
                Assert.Equal(new WaveFormat(22050, 16, 1), reader.WaveFormat);
                Assert.Equal(22050, reader.SampleCount);
            }

            // Without overwrite, the existing src.wav makes the output src[1].wav.
            Assert.True(EncodeAndWait(BassEngine.EncodeFormat.Wav, src, outDir, false));
            Assert.True(File.Exists(Path.Combine(outDir, "src[1].wav")));
            // Even with overwrite, the source is never its own output.
            Assert.True(EncodeAndWait(BassEngine.EncodeFormat.Wav, src, _dir, true));
            Assert.True(File.Exists(Path.Combine(_dir, "src[1].wav")));

            // The lossy formats need a command-line encoder, which is not there: no file comes.
            Assert.False(EncodeAndWait(BassEngine.EncodeFormat.Mp3, src, outDir, true));
            Assert.False(File.Exists(Path.Combine(outDir, "src.mp3")));
        }
    }
}
