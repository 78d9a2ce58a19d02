// Stand-in for Un4seen Bass.Net (old 2.x shapes): the enums, delegates and BASS_CHANNELINFO that
// UtilityLibrary and SoundBrowser use. Written from those callers; not Un4seen's code.
using System;

namespace Un4seen.Bass
{
	public enum BASSInit
	{
		BASS_DEVICE_DEFAULT = 0,
		BASS_DEVICE_LATENCY = 256,
	}

	[Flags]
	public enum BASSStream
	{
		BASS_DEFAULT = 0,
		BASS_SAMPLE_FLOAT = 0x100,
		BASS_STREAM_DECODE = 0x200000,
		BASS_MUSIC_DECODE = 0x200000,
	}

	public enum BASSActive
	{
		BASS_ACTIVE_STOPPED = 0,
		BASS_ACTIVE_PLAYING = 1,
		BASS_ACTIVE_PAUSED = 3,
	}

	public enum BASSSync
	{
		BASS_SYNC_END = 2,
	}

	public enum BASSData
	{
		BASS_DATA_FFT4096 = unchecked((int)0x80000004),
	}

	public delegate void SYNCPROC(int handle, int channel, int data, int user);

	public delegate void DSPPROC(int handle, int channel, IntPtr buffer, int length, int user);

	/// <summary>Format of a channel as the decoder reports it.</summary>
	public partial class BASS_CHANNELINFO
	{
		public int freq;
		public int chans;
		/// <summary>Bits per sample of the source file; 0 for compressed formats.</summary>
		public int origres;
	}
}
