// Stand-in for Un4seen Bass.Net: Un4seen.Bass.Misc (Visuals, EncoderWAV) as the project calls it.
// Written from the callers; not Un4seen's code.
using System;
using System.Drawing;
using NAudio.Wave;
using Un4seen.Bass.AddOn.Enc;

namespace Un4seen.Bass.Misc
{
	/// <summary>Draws from the spectrum of the data a channel is playing.</summary>
	public partial class Visuals
	{
		/// <summary>
		/// Vertical lines, one per lineWidth+distance pixels, for the bands of the spectrum (all of it
		/// when fullSpectrum, else up to about 11 kHz at 44.1 kHz) on the background colour, their
		/// height linear or square-root scaled, coloured from color1 at the bottom to color2 at the top.
		/// Null when the channel isn't playing.
		/// </summary>
		public Bitmap CreateSpectrumLine(int channel, int width, int height, Color color1, Color color2, Color background, int linewidth, int distance, bool linear, bool fullSpectrum, bool highQuality)
		{
			float[] fft = Spectrum(channel);
			if (fft == null || width <= 0 || height <= 0)
				return null;
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(background);
				int step = Math.Max(1, linewidth + distance);
				int lines = Math.Max(1, width / step);
				int bins = fullSpectrum ? fft.Length : fft.Length / 2;
				for (int l = 0; l < lines; l++)
				{
					float peak = 0;
					for (int b = l * bins / lines; b < Math.Max((l + 1) * bins / lines, l * bins / lines + 1); b++)
						peak = Math.Max(peak, fft[b]);
					int y = Math.Min(height, (int)(Scale(peak, linear) * height));
					if (y <= 0)
						continue;
					for (int dy = 0; dy < y; dy++)
					{
						float t = (float)dy / height;
						Color c = Color.FromArgb(
							(int)(color1.R + (color2.R - color1.R) * t),
							(int)(color1.G + (color2.G - color1.G) * t),
							(int)(color1.B + (color2.B - color1.B) * t));
						for (int dx = 0; dx < Math.Max(1, linewidth) && l * step + dx < width; dx++)
							bmp.SetPixel(l * step + dx, height - 1 - dy, c);
					}
				}
			}
			return bmp;
		}

		/// <summary>The peak (0..1) of the spectrum of the playing data between two frequencies.</summary>
		public float DetectFrequency(int channel, int freq1, int freq2, bool linear)
		{
			float[] fft = Spectrum(channel);
			BASS_CHANNELINFO info = Bass.BASS_ChannelGetInfo(channel);
			if (fft == null || info == null)
				return 0;
			float peak = 0;
			for (int b = 0; b < fft.Length; b++)
			{
				int f = Utils.FFTIndex2Frequency(b, fft.Length * 2, info.freq);
				if (f >= freq1 && f <= freq2)
					peak = Math.Max(peak, fft[b]);
			}
			return Math.Min(1f, Scale(peak, linear));
		}

		/// <summary>2048 FFT magnitudes of the channel's current data; null when it is stopped.</summary>
		private static float[] Spectrum(int channel)
		{
			if (Bass.BASS_ChannelIsActive(channel) == (int)BASSActive.BASS_ACTIVE_STOPPED)
				return null;
			float[] fft = new float[2048];
			return Bass.BASS_ChannelGetData(channel, fft, (int)BASSData.BASS_DATA_FFT4096) < 0 ? null : fft;
		}

		/// <summary>Magnitude to a 0..1 height: linear, or square root to lift quiet bands.</summary>
		private static float Scale(float magnitude, bool linear)
		{
			return linear ? magnitude * 4 : (float)Math.Sqrt(magnitude) * 2;
		}
	}

	/// <summary>
	/// Writes the data read from a channel into a WAV file (PCM of WAV_BitsPerSample bits, or float
	/// at 32): every BASS_ChannelGetData on a decode stream (or block played) after Start is appended.
	/// </summary>
	public partial class EncoderWAV
	{
		private readonly int _channel;
		private WaveFileWriter _writer;

		public EncoderWAV(int channel)
		{
			_channel = channel;
			WAV_BitsPerSample = 16;
		}

		/// <summary>Not read: the data comes from the channel.</summary>
		public string InputFile { get; set; }
		public string OutputFile { get; set; }
		public int WAV_BitsPerSample { get; set; }

		/// <summary>The procedure and user are not used: the data comes from the channel.</summary>
		public bool Start(ENCODEPROC proc, int user)
		{
			Channel c = Channel.Get(_channel);
			if (c == null || OutputFile == null || _writer != null)
				return false;
			WaveFormat format = WAV_BitsPerSample == 32
				? WaveFormat.CreateIeeeFloatWaveFormat(c.Rate, c.Chans)
				: new WaveFormat(c.Rate, WAV_BitsPerSample, c.Chans);
			_writer = new WaveFileWriter(OutputFile, format);
			lock (c)
				c.Encoder = this;
			return true;
		}

		/// <summary>Finishes the file.</summary>
		public bool Stop()
		{
			if (_writer == null)
				return false;
			Channel c = Channel.Get(_channel);
			if (c != null)
				lock (c)
					c.Encoder = null;
			lock (this)
			{
				_writer.Dispose();
				_writer = null;
			}
			return true;
		}

		internal void Write(float[] samples)
		{
			lock (this)
				if (_writer != null)
					_writer.WriteSamples(samples, 0, samples.Length);
		}
	}
}
