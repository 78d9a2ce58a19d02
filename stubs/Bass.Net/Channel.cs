// Stand-in for Un4seen Bass.Net: a BASS stream handle. Decodes WAV and AIFF (NAudio.Core), MP3
// (NLayer) and Ogg Vorbis (NVorbis). A decode stream is read by ChannelGetData; a playback stream
// is run by a clock thread in real time, since there is no sound device here. Written from the
// callers; not Un4seen's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using NAudio.Wave;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.Misc;

namespace Un4seen.Bass
{
	/// <summary>Reads interleaved float samples from one file.</summary>
	internal abstract partial class Decoder : IDisposable
	{
		public int Rate, Chans, OrigRes;
		/// <summary>Frames in the file.</summary>
		public long Frames;
		public abstract int Read(float[] buffer, int offset, int count);
		public abstract void Seek(long frame);
		public abstract void Dispose();
		/// <summary>Reads past frames, for decoders that can only seek to a coarser point.</summary>
		protected void Skip(long frames)
		{
			float[] buf = new float[4096 * Chans];
			while (frames > 0)
			{
				int n = Read(buf, 0, (int)Math.Min(frames * Chans, buf.Length));
				if (n <= 0)
					break;
				frames -= n / Chans;
			}
		}

		/// <summary>Fills the tag fields the format carries.</summary>
		public virtual void ReadTags(TAG_INFO tags) { }

		/// <summary>Picks the decoder by the file's content, as BASS does; null when none fits.</summary>
		public static Decoder Open(string file)
		{
			byte[] head = new byte[12];
			using (FileStream fs = File.OpenRead(file))
				fs.Read(head, 0, head.Length);
			string riff = System.Text.Encoding.ASCII.GetString(head, 0, 4);
			string kind = System.Text.Encoding.ASCII.GetString(head, 8, 4);
			if (riff == "RIFF" && kind == "WAVE")
				return WaveDecoder.Open(new WaveFileReader(file));
			if (riff == "FORM" && (kind == "AIFF" || kind == "AIFC"))
				return WaveDecoder.Open(new AiffFileReader(file));
			if (riff == "OggS")
				return new VorbisDecoder(file);
			if (riff.StartsWith("ID3") || (head[0] == 0xFF && (head[1] & 0xE0) == 0xE0))
				return new Mp3Decoder(file);
			return null;
		}
	}

	internal partial class WaveDecoder : Decoder
	{
		private readonly WaveStream _reader;
		private readonly ISampleProvider _samples;

		/// <summary>Closes the reader again when NAudio has no sample conversion for its encoding.</summary>
		public static Decoder Open(WaveStream reader)
		{
			try
			{
				return new WaveDecoder(reader);
			}
			catch (Exception)
			{
				reader.Dispose();
				throw;
			}
		}

		private WaveDecoder(WaveStream reader)
		{
			_reader = reader;
			// NAudio converts only plain PCM and float, so an extensible format is read as the plain
			// one its sub-format names (the sub-format GUID starts with that format tag).
			WaveFormat f = reader.WaveFormat;
			if (f.Encoding == WaveFormatEncoding.Extensible)
				f = WaveFormat.CreateCustomFormat((WaveFormatEncoding)BitConverter.ToInt16(((WaveFormatExtraData)f).ExtraData, 6),
					f.SampleRate, f.Channels, f.AverageBytesPerSecond, f.BlockAlign, f.BitsPerSample);
			_samples = new RawSourceWaveStream(reader, f).ToSampleProvider();
			Rate = reader.WaveFormat.SampleRate;
			Chans = reader.WaveFormat.Channels;
			OrigRes = reader.WaveFormat.BitsPerSample;
			Frames = reader.Length / reader.WaveFormat.BlockAlign;
		}

		public override int Read(float[] buffer, int offset, int count) { return _samples.Read(buffer, offset, count); }
		public override void Seek(long frame) { _reader.Position = frame * _reader.WaveFormat.BlockAlign; }
		public override void Dispose() { _reader.Dispose(); }
	}

	internal partial class Mp3Decoder : Decoder
	{
		private readonly NLayer.MpegFile _mp3;
		private readonly string _file;

		public Mp3Decoder(string file)
		{
			_file = file;
			_mp3 = new NLayer.MpegFile(file);
			Rate = _mp3.SampleRate;
			Chans = _mp3.Channels;
			// NLayer counts length and position in bytes of float samples.
			Frames = _mp3.Length / (4 * Chans);
		}

		public override int Read(float[] buffer, int offset, int count) { return _mp3.ReadSamples(buffer, offset, count); }
		/// <summary>NLayer seeks to the start of an MPEG frame; the rest is read past.</summary>
		public override void Seek(long frame)
		{
			_mp3.Position = frame * 4 * Chans;
			Skip(frame - _mp3.Position / (4 * Chans));
		}
		public override void Dispose() { _mp3.Dispose(); }
		public override void ReadTags(TAG_INFO tags) { Id3.Read(_file, tags); }
	}

	internal partial class VorbisDecoder : Decoder
	{
		private readonly string _file;
		private NVorbis.VorbisReader _vorbis;

		public VorbisDecoder(string file)
		{
			_file = file;
			_vorbis = new NVorbis.VorbisReader(file);
			Rate = _vorbis.SampleRate;
			Chans = _vorbis.Channels;
			Frames = _vorbis.TotalSamples;
		}

		public override int Read(float[] buffer, int offset, int count) { return _vorbis.ReadSamples(buffer, offset, count); }
		/// <summary>NVorbis 0.10 lands a few hundred frames off when it seeks, so the file is reopened and read up to the frame.</summary>
		public override void Seek(long frame)
		{
			_vorbis.Dispose();
			_vorbis = new NVorbis.VorbisReader(_file);
			Skip(frame);
		}
		public override void Dispose() { _vorbis.Dispose(); }

		public override void ReadTags(TAG_INFO tags)
		{
			NVorbis.Contracts.ITagData t = _vorbis.Tags;
			tags.title = t.Title ?? "";
			tags.artist = t.Artist ?? "";
			tags.album = t.Album ?? "";
			tags.year = t.GetTagSingle("DATE") ?? "";
			tags.comment = t.GetTagSingle("COMMENT") ?? t.Description ?? "";
		}
	}

	internal partial class Channel
	{
		private static readonly Dictionary<int, Channel> _channels = new Dictionary<int, Channel>();
		private static int _nextHandle = 0x10000;

		/// <summary>Length of the block the playback clock passes on at each tick.</summary>
		private const int BlockMs = 20;

		public readonly int Handle;
		public readonly bool IsFloat, IsDecode;
		public int Rate { get { return _dec.Rate; } }
		public int Chans { get { return _dec.Chans; } }
		public int BytesPerFrame { get { return _dec.Chans * (IsFloat ? 4 : 2); } }
		public long LengthFrames { get { return _dec.Frames; } }
		public long PositionFrames { get { lock (this) return _pos; } }
		internal EncoderWAV Encoder;

		private readonly Decoder _dec;
		private long _pos;
		private bool _ended;
		private BASSActive _state = BASSActive.BASS_ACTIVE_STOPPED;
		/// <summary>Bumped at every play, pause, stop or seek, so a running clock knows it is out of date.</summary>
		private int _clockRun;
		/// <summary>The DSPs with their user values, in the order they were set.</summary>
		private readonly List<KeyValuePair<DSPPROC, int>> _dsps = new List<KeyValuePair<DSPPROC, int>>();
		private readonly List<KeyValuePair<SYNCPROC, int>> _endSyncs = new List<KeyValuePair<SYNCPROC, int>>();
		/// <summary>The last 4096 frames that played, for GetData and the spectrum of a playback stream.</summary>
		private readonly float[] _played;

		private Channel(int handle, Decoder dec, BASSStream flags)
		{
			Handle = handle;
			_dec = dec;
			IsFloat = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0;
			IsDecode = (flags & BASSStream.BASS_STREAM_DECODE) != 0;
			_played = new float[4096 * dec.Chans];
		}

		public static int Create(string file, BASSStream flags)
		{
			Decoder dec = null;
			try
			{
				dec = Decoder.Open(file);
				if (dec == null || dec.Rate <= 0 || dec.Chans <= 0)
				{
					if (dec != null) dec.Dispose();
					return 0;
				}
			}
			catch (Exception)
			{
				if (dec != null) dec.Dispose();
				return 0;
			}
			lock (_channels)
			{
				int handle = _nextHandle++;
				_channels[handle] = new Channel(handle, dec, flags);
				return handle;
			}
		}

		public static Channel Get(int handle)
		{
			lock (_channels)
			{
				Channel c;
				return _channels.TryGetValue(handle, out c) ? c : null;
			}
		}

		public static bool Free(int handle)
		{
			Channel c;
			lock (_channels)
			{
				if (!_channels.TryGetValue(handle, out c))
					return false;
				_channels.Remove(handle);
			}
			lock (c)
			{
				c._state = BASSActive.BASS_ACTIVE_STOPPED;
				c._clockRun++;
				c._dec.Dispose();
			}
			return true;
		}

		/// <summary>A decode stream is "playing" until its data runs out.</summary>
		public BASSActive Status
		{
			get
			{
				lock (this)
				{
					if (IsDecode)
						return _ended ? BASSActive.BASS_ACTIVE_STOPPED : BASSActive.BASS_ACTIVE_PLAYING;
					return _state;
				}
			}
		}

		public BASS_CHANNELINFO Info()
		{
			return new BASS_CHANNELINFO { freq = _dec.Rate, chans = _dec.Chans, origres = _dec.OrigRes };
		}

		public void ReadTags(TAG_INFO tags)
		{
			lock (this)
				_dec.ReadTags(tags);
		}

		public int AddDsp(DSPPROC proc, int user)
		{
			lock (this)
			{
				_dsps.Add(new KeyValuePair<DSPPROC, int>(proc, user));
				return _dsps.Count;
			}
		}

		public int AddEndSync(SYNCPROC proc, int user)
		{
			lock (this)
			{
				_endSyncs.Add(new KeyValuePair<SYNCPROC, int>(proc, user));
				return _endSyncs.Count;
			}
		}

		public bool Seek(long frame)
		{
			lock (this)
			{
				if (frame > _dec.Frames)
					return false;
				_dec.Seek(frame);
				_pos = frame;
				_ended = false;
				if (_state == BASSActive.BASS_ACTIVE_PLAYING)
					StartClock();
				return true;
			}
		}

		public bool Play(bool restart)
		{
			lock (this)
			{
				if (IsDecode)
					return false;
				if (restart)
				{
					_dec.Seek(0);
					_pos = 0;
					_ended = false;
				}
				_state = BASSActive.BASS_ACTIVE_PLAYING;
				StartClock();
				return true;
			}
		}

		public bool Stop()
		{
			lock (this)
			{
				_state = BASSActive.BASS_ACTIVE_STOPPED;
				_clockRun++;
				return true;
			}
		}

		public bool Pause()
		{
			lock (this)
			{
				if (_state != BASSActive.BASS_ACTIVE_PLAYING)
					return false;
				_state = BASSActive.BASS_ACTIVE_PAUSED;
				_clockRun++;
				return true;
			}
		}

		/// <summary>
		/// Reads up to frames frames: a decode stream reads on, a playback stream gives the frames
		/// that played last. Null when nothing is left.
		/// </summary>
		public float[] GetSamples(int frames)
		{
			lock (this)
			{
				if (!IsDecode)
				{
					frames = Math.Min(frames, 4096);
					float[] recent = new float[frames * Chans];
					Array.Copy(_played, _played.Length - recent.Length, recent, 0, recent.Length);
					return recent;
				}
				if (_ended)
					return null;
				float[] data = ReadFrames(frames);
				if (data.Length == 0)
					return null;
				if (Encoder != null)
					Encoder.Write(data);
				return data;
			}
		}

		/// <summary>Reads on from the decoder. Call under the lock.</summary>
		private float[] ReadFrames(int frames)
		{
			float[] buf = new float[frames * Chans];
			int got = 0;
			while (got < buf.Length)
			{
				int n = _dec.Read(buf, got, buf.Length - got);
				if (n <= 0)
					break;
				got += n;
			}
			got -= got % Chans;
			if (got < buf.Length)
			{
				_ended = true;
				Array.Resize(ref buf, got);
			}
			_pos += got / Chans;
			if (_pos >= _dec.Frames)
				_ended = true;
			return buf;
		}

		/// <summary>Writes samples in the stream's format (float, else 16-bit) to dest; returns the byte count.</summary>
		public int ToBytes(float[] samples, IntPtr dest)
		{
			if (IsFloat)
			{
				Marshal.Copy(samples, 0, dest, samples.Length);
				return samples.Length * 4;
			}
			short[] pcm = new short[samples.Length];
			for (int i = 0; i < pcm.Length; i++)
				pcm[i] = (short)Math.Round(Math.Max(-1f, Math.Min(1f, samples[i])) * 32767);
			Marshal.Copy(pcm, 0, dest, pcm.Length);
			return pcm.Length * 2;
		}

		/// <summary>Starts a clock thread for the current run. Call under the lock.</summary>
		private void StartClock()
		{
			int run = ++_clockRun;
			Thread t = new Thread(() => RunClock(run));
			t.IsBackground = true;
			t.Name = "Bass stand-in clock";
			t.Start();
		}

		/// <summary>
		/// Passes the stream on in real time, block by block through the DSPs. At the end it sets
		/// the status to stopped and calls the end syncs on a thread of their own.
		/// </summary>
		private void RunClock(int run)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			long startPos;
			lock (this)
				startPos = _pos;
			while (true)
			{
				Thread.Sleep(BlockMs);
				List<KeyValuePair<SYNCPROC, int>> syncs = null;
				lock (this)
				{
					if (run != _clockRun)
						return;
					long due = startPos + (long)(watch.Elapsed.TotalSeconds * Rate) - _pos;
					if (due > 0 && !_ended)
						PassBlock(ReadFrames((int)Math.Min(due, Rate)));
					if (_ended)
					{
						_state = BASSActive.BASS_ACTIVE_STOPPED;
						_clockRun++;
						syncs = new List<KeyValuePair<SYNCPROC, int>>(_endSyncs);
					}
				}
				if (syncs != null)
				{
					Thread sync = new Thread(() =>
					{
						for (int i = 0; i < syncs.Count; i++)
							syncs[i].Key(i + 1, Handle, 0, syncs[i].Value);
					});
					sync.IsBackground = true;
					sync.Start();
					return;
				}
			}
		}

		/// <summary>Runs the DSPs over a block, feeds the encoder and keeps the block as the latest played data. Call under the lock.</summary>
		private void PassBlock(float[] block)
		{
			if (block.Length == 0)
				return;
			if (_dsps.Count > 0)
			{
				int bytes = block.Length * (IsFloat ? 4 : 2);
				IntPtr mem = Marshal.AllocHGlobal(bytes);
				try
				{
					ToBytes(block, mem);
					for (int i = 0; i < _dsps.Count; i++)
						_dsps[i].Key(i + 1, Handle, mem, bytes, _dsps[i].Value);
					if (IsFloat)
						Marshal.Copy(mem, block, 0, block.Length);
					else
						for (int i = 0; i < block.Length; i++)
							block[i] = Marshal.ReadInt16(mem, i * 2) / 32768f;
				}
				finally
				{
					Marshal.FreeHGlobal(mem);
				}
			}
			if (Encoder != null)
				Encoder.Write(block);
			int keep = Math.Min(block.Length, _played.Length);
			Array.Copy(_played, keep, _played, 0, _played.Length - keep);
			Array.Copy(block, block.Length - keep, _played, _played.Length - keep, keep);
		}
	}
}
