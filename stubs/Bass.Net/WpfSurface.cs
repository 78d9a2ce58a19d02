// Stand-in for Un4seen Bass.Net (old 2.x shapes): the further calls WpfLibrary's BassEngine makes —
// the device list, the channel volume and BASSenc. There is no sound device here, so the only
// device is "No sound" and the volume has nothing to act on. BASSenc writes plain PCM (WAV, or
// AIFF) through the channel's data as EncoderWAV does; command-line encoders (oggenc, lame, faac)
// are host programs that are not run here, so they never start. Written from the callers; not
// Un4seen's code.
using System;
using System.Collections.Generic;
using System.IO;
using NAudio.Wave;
using Un4seen.Bass.Misc;

namespace Un4seen.Bass
{
	public static partial class Bass
	{
		/// <summary>Descriptions of the output devices in BASS_Init numbering: 0 is "No sound", and there is no other here.</summary>
		public static string[] BASS_GetDeviceDescriptions()
		{
			return new string[] { "No sound" };
		}

		/// <summary>Checks the channel and the volume (0..100; -1 leaves it); freq (-1) and pan (-101) are
		/// kept. Volume acts only at the output, which does not exist here, so nothing is stored.</summary>
		public static bool BASS_ChannelSetAttributes(int handle, int freq, int volume, int pan)
		{
			return Channel.Get(handle) != null && volume <= 100;
		}
	}
}

namespace Un4seen.Bass.AddOn.Enc
{
	[Flags]
	public enum BASSEncode
	{
		BASS_ENCODE_FP_16BIT = 4,
		BASS_ENCODE_PCM = 64,
		BASS_ENCODE_AIFF = 0x4000,
	}

	public static partial class BassEnc
	{
		private class PcmEncoder
		{
			public EncoderWAV Wav;
			/// <summary>The AIFF file to make from the WAV when the encoder stops; null for WAV output.</summary>
			public string AiffFile;
		}

		private static readonly Dictionary<int, PcmEncoder> _encoders = new Dictionary<int, PcmEncoder>();
		private static int _nextHandle = 0x30000;

		/// <summary>
		/// With BASS_ENCODE_PCM, cmdline is the output file: the data read from the channel from now on
		/// is written to it as WAV (AIFF with BASS_ENCODE_AIFF), 16-bit with BASS_ENCODE_FP_16BIT (else
		/// in the channel's own sample size). Without it, cmdline is a command-line encoder, which does
		/// not start here (0). Returns the encoder handle.
		/// </summary>
		public static int BASS_Encode_Start(int handle, string cmdline, BASSEncode flags, ENCODEPROC proc, int user)
		{
			Channel c = Channel.Get(handle);
			if (c == null || string.IsNullOrEmpty(cmdline) || (flags & BASSEncode.BASS_ENCODE_PCM) == 0)
				return 0;
			PcmEncoder enc = new PcmEncoder();
			enc.Wav = new EncoderWAV(handle);
			if ((flags & BASSEncode.BASS_ENCODE_AIFF) != 0)
			{
				enc.AiffFile = cmdline;
				enc.Wav.OutputFile = Path.GetTempFileName();
			}
			else
			{
				enc.Wav.OutputFile = cmdline;
			}
			enc.Wav.WAV_BitsPerSample = (flags & BASSEncode.BASS_ENCODE_FP_16BIT) == 0 && c.IsFloat ? 32 : 16;
			try
			{
				if (!enc.Wav.Start(null, user))
					return 0;
			}
			catch (IOException)
			{
				return 0;
			}
			catch (UnauthorizedAccessException)
			{
				return 0;
			}
			lock (_encoders)
			{
				int encoder = _nextHandle++;
				_encoders[encoder] = enc;
				return encoder;
			}
		}

		/// <summary>Stops the encoder and finishes its file.</summary>
		public static bool BASS_Encode_Stop(int handle)
		{
			PcmEncoder enc;
			lock (_encoders)
			{
				if (!_encoders.TryGetValue(handle, out enc))
					return false;
				_encoders.Remove(handle);
			}
			enc.Wav.Stop();
			if (enc.AiffFile != null)
			{
				using (WaveFileReader reader = new WaveFileReader(enc.Wav.OutputFile))
					AiffFileWriter.CreateAiffFile(enc.AiffFile, reader);
				File.Delete(enc.Wav.OutputFile);
			}
			return true;
		}
	}
}
