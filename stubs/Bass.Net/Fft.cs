// Stand-in for Un4seen Bass.Net: the FFT behind BASS_DATA_FFT4096 and the Visuals spectrum.
// Own code, not Un4seen's.
using System;

namespace Un4seen.Bass
{
	internal static partial class Fft
	{
		/// <summary>
		/// Mixes interleaved samples to mono, applies a Hann window, zero-pads to size and returns
		/// size/2 magnitudes scaled so a full-scale sine gives about 1.
		/// </summary>
		public static float[] Magnitudes(float[] samples, int chans, int size)
		{
			double[] re = new double[size], im = new double[size];
			int frames = Math.Min(samples.Length / chans, size);
			for (int f = 0; f < frames; f++)
			{
				double sum = 0;
				for (int c = 0; c < chans; c++)
					sum += samples[f * chans + c];
				re[f] = sum / chans * (0.5 - 0.5 * Math.Cos(2 * Math.PI * f / (size - 1)));
			}
			Transform(re, im);
			float[] mags = new float[size / 2];
			// The Hann window sums to about size/2.
			for (int k = 0; k < mags.Length; k++)
				mags[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 4 / size);
			return mags;
		}

		/// <summary>In-place radix-2 FFT; the length must be a power of two.</summary>
		private static void Transform(double[] re, double[] im)
		{
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1)
					j ^= bit;
				j ^= bit;
				if (i < j)
				{
					double t = re[i]; re[i] = re[j]; re[j] = t;
					t = im[i]; im[i] = im[j]; im[j] = t;
				}
			}
			for (int len = 2; len <= n; len <<= 1)
			{
				double ang = -2 * Math.PI / len;
				for (int i = 0; i < n; i += len)
				{
					for (int k = 0; k < len / 2; k++)
					{
						double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
						int a = i + k, b = i + k + len / 2;
						double xr = re[b] * wr - im[b] * wi, xi = re[b] * wi + im[b] * wr;
						re[b] = re[a] - xr; im[b] = im[a] - xi;
						re[a] += xr; im[a] += xi;
					}
				}
			}
		}
	}
}
