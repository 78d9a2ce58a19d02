// Stand-in for Un4seen Bass.Net (old 2.x shapes): the Bass, BassNet and Utils calls the project
// makes. There is no sound device here: files are really decoded (Channel.cs) and "playing" is a
// clock that runs the decoded stream in real time. Written from the callers; not Un4seen's code.
using System;

namespace Un4seen.Bass
{
	public static partial class BassNet
	{
		/// <summary>Takes the code's registration as given; the stand-in checks no key.</summary>
		public static void Registration(string email, string registrationKey)
		{
		}
	}

	public static partial class Utils
	{
		public static int FFTIndex2Frequency(int index, int length, int samplerate)
		{
			return (int)Math.Round((double)index * samplerate / length);
		}
	}

	public static partial class Bass
	{
		/// <summary>The stand-in has no output device: the playback clock needs none.</summary>
		public static bool BASS_Init(int device, int freq, BASSInit flags, int win, object clsid)
		{
			return true;
		}

		/// <summary>No device was opened, so there is nothing to free; streams stay until BASS_StreamFree.</summary>
		public static bool BASS_Free()
		{
			return true;
		}

		/// <summary>Opens WAV, AIFF, MP3 or Ogg Vorbis (offset and length are not supported); 0 when the file can't be decoded.</summary>
		public static int BASS_StreamCreateFile(string file, long offset, long length, BASSStream flags)
		{
			return Channel.Create(file, flags);
		}

		public static bool BASS_StreamFree(int handle)
		{
			return Channel.Free(handle);
		}

		public static int BASS_ChannelIsActive(int handle)
		{
			Channel c = Channel.Get(handle);
			return c == null ? (int)BASSActive.BASS_ACTIVE_STOPPED : (int)c.Status;
		}

		public static bool BASS_ChannelPlay(int handle, bool restart)
		{
			Channel c = Channel.Get(handle);
			return c != null && c.Play(restart);
		}

		public static bool BASS_ChannelStop(int handle)
		{
			Channel c = Channel.Get(handle);
			return c != null && c.Stop();
		}

		public static bool BASS_ChannelPause(int handle)
		{
			Channel c = Channel.Get(handle);
			return c != null && c.Pause();
		}

		/// <summary>DSPs run in the order they are set; the priority is not used (the callers set one per channel).</summary>
		public static int BASS_ChannelSetDSP(int handle, DSPPROC proc, int user, int priority)
		{
			Channel c = Channel.Get(handle);
			return c == null || proc == null ? 0 : c.AddDsp(proc, user);
		}

		/// <summary>Only BASS_SYNC_END is served.</summary>
		public static int BASS_ChannelSetSync(int handle, BASSSync type, long param, SYNCPROC proc, int user)
		{
			Channel c = Channel.Get(handle);
			return c == null || proc == null || type != BASSSync.BASS_SYNC_END ? 0 : c.AddEndSync(proc, user);
		}

		/// <summary>Length in bytes of the stream's own format; -1 for an invalid handle.</summary>
		public static long BASS_ChannelGetLength(int handle)
		{
			Channel c = Channel.Get(handle);
			return c == null ? -1 : c.LengthFrames * c.BytesPerFrame;
		}

		public static long BASS_ChannelGetPosition(int handle)
		{
			Channel c = Channel.Get(handle);
			return c == null ? -1 : c.PositionFrames * c.BytesPerFrame;
		}

		public static float BASS_ChannelBytes2Seconds(int handle, long pos)
		{
			Channel c = Channel.Get(handle);
			if (c == null || pos < 0)
				return -1;
			return (float)((double)pos / c.BytesPerFrame / c.Rate);
		}

		public static bool BASS_ChannelSetPosition(int handle, long pos)
		{
			Channel c = Channel.Get(handle);
			return c != null && pos >= 0 && c.Seek(pos / c.BytesPerFrame);
		}

		public static bool BASS_ChannelSetPosition(int handle, float seconds)
		{
			Channel c = Channel.Get(handle);
			return c != null && seconds >= 0 && c.Seek((long)(seconds * (double)c.Rate));
		}

		public static BASS_CHANNELINFO BASS_ChannelGetInfo(int handle)
		{
			Channel c = Channel.Get(handle);
			return c == null ? null : c.Info();
		}

		/// <summary>
		/// Writes up to length bytes of sample data, in the stream's format, from buffer onwards.
		/// A decode stream is read on (and feeds its encoder); a playing stream gives the data that
		/// just played. Returns the byte count, or -1 when the data has run out or the handle is invalid.
		/// </summary>
		public static unsafe int BASS_ChannelGetData(int handle, ref byte buffer, int length)
		{
			Channel c = Channel.Get(handle);
			if (c == null || length < 0)
				return -1;
			float[] samples = c.GetSamples(length / c.BytesPerFrame);
			if (samples == null)
				return -1;
			fixed (byte* p = &buffer)
				return c.ToBytes(samples, (IntPtr)p);
		}

		/// <summary>
		/// BASS_DATA_FFT4096: 2048 magnitudes (about 0..1) of a Hann-windowed FFT of 4096 frames,
		/// channels mixed. Returns the bytes of sample data used (consumed on a decode stream), or -1.
		/// </summary>
		public static int BASS_ChannelGetData(int handle, float[] buffer, int length)
		{
			Channel c = Channel.Get(handle);
			if (c == null || buffer == null || length != (int)BASSData.BASS_DATA_FFT4096)
				return -1;
			float[] samples = c.GetSamples(4096);
			if (samples == null)
				return -1;
			float[] mags = Fft.Magnitudes(samples, c.Chans, 4096);
			Array.Copy(mags, buffer, Math.Min(mags.Length, buffer.Length));
			return samples.Length / c.Chans * c.BytesPerFrame;
		}
	}
}
