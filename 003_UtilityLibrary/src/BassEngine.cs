/*
 * Wraps the BASS audio library around one playback stream, plus file-level decoding jobs. The
 * constructor registers, starts the default output device at 44100 Hz and loads two Winamp input
 * plugins. The static plugin handles decide whether GetStreamHandle can open .mdx and .adx files.
 * PlayFile opens a float stream, attaches GainDSP and an end sync to EndPosition, and stores it in
 * _streamHandle. The time, status, pause, stop and spectrum members all read that handle, and Stop
 * and EndPosition free it and reset it to 0. DecodeWav and DecodeFile open their own decode-only
 * streams and pump them in a loop that yields to the Windows Forms message loop, reports progress
 * through events and stops early when CancelDecode sets the shared flag.
 */
using Un4seen.Bass.AddOn.Enc;
using Un4seen.Bass;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Un4seen.Bass.Misc;
using Un4seen.Bass.AddOn.Aac;
using Un4seen.Bass.AddOn.Cd;
using Un4seen.Bass.AddOn.Midi;
using Un4seen.Bass.AddOn.Wma;
using Un4seen.Bass.AddOn.Winamp;

namespace UtilityLibrary
{
	public class BassEngine
	{
		private string _fileName = string.Empty;
		private string _lastFileName = string.Empty;  // the last file opened; Stop and the end clear _fileName
		private int _streamHandle = 0;
		/// <summary>
		/// Holds the GainDSP delegate passed to BASS in PlayFile; keeping it in a field keeps the
		/// delegate referenced while native code may still call it.
		/// </summary>
		private DSPPROC _addrDSP;
		/// <summary>
		/// Multiplier applied by GainDSP; the Gain setter keeps it in 0..1, and the value 1 makes
		/// GainDSP return without touching samples.
		/// </summary>
		private double _gain = 1;
		/// <summary>
		/// Created once in the constructor and reused for the end sync of each stream PlayFile
		/// opens; it is kept in a field for the same reason as _addrDSP.
		/// </summary>
		private SYNCPROC _sync;
		/// <summary>
		/// Static, so every instance shares the plugin handles; each constructor's LoadWinampPlugin
		/// overwrites them, and the static GetStreamHandle refuses .mdx and .adx files while they
		/// are 0.
		/// </summary>
		private static int _mdxHandle = 0;
		private static int _adxHandle = 0;
		/// <summary>
		/// Filter string that starts as AudioExtensions; LoadWinampPlugin appends *.mdx; and *.adx;
		/// only when each plugin loads.
		/// </summary>
		private string _audioExt = "";
		private Visuals _vis = new Visuals();
		/// <summary>
		/// Replaced on each call of the int GetSpectrumData overload by the freshly drawn spectrum
		/// image.
		/// </summary>
		private System.Drawing.Bitmap _bmp = new System.Drawing.Bitmap(40, 44);
		/// <summary>
		/// Shared by DecodeWav and DecodeFile: each resets it to false before its loop, so only a
		/// CancelDecode call made while a loop runs stops it.
		/// </summary>
		private bool _cancelDecode = false;
		public event PlayEndHandler  PlayEnd;
		public event PlayStopHandler PlayStop;
		public event PlayPauseHandler PlayPause;
		public event PlayResumeHandler PlayResume;
		public event EncodeProcessHandler EncodeProcess;
		public event EncodeEndHandler EncodeEnd;
		public event GetDecodeDataHandler GetDecodeData;

		public BassEngine(IntPtr wHandle)
		{
			// Registration comes first so it happens before any other BASS call this class makes.
			Register();

			//サウンドカードを初期化する
			Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_LATENCY, wHandle.ToInt32(), null);

			_sync = new SYNCPROC(EndPosition);

			//オーディオファイルの拡張子フィルターを作る
			_audioExt = AudioExtensions;
			// Must follow the assignment above, because loading the plugins appends to _audioExt.
			LoadWinampPlugin();

			_streamHandle = 0;
		}

		/// <summary>
		/// The formats GetStreamHandle opens without a plugin, as a filter string.
		/// </summary>
		public const string AudioExtensions = "*.wav;*.aif;*.aiff;*.mp3;*.m4a;*.cda;*.ogg;*.wma;";

		/// <summary>
		/// Bass.Net registration, shared with WpfLibrary's BassEngine.
		/// </summary>
		public static void Register()
		{
			BassNet.Registration("audio.user@mail.example", "YOUR-REGISTRATION-KEY");
		}

		public string Filename
		{
			get
			{
				return _fileName;
			}
		}

		public bool Canceled
		{
			get
			{
				return _cancelDecode;
			}
		}


		#region MDXとADXのロードと情報取得

		/// <summary>
		/// MDXとADXのプラグインをロードする
		/// </summary>
		public void LoadWinampPlugin()
		{
			// Plugin DLLs are loaded by bare file name; a return of 0 means the load failed, and
			// that format stays out of the filter.
			_mdxHandle = BassWinamp.BASS_WINAMP_LoadPlugin("in_mdx.dll");
			if (_mdxHandle != 0)
				_audioExt += "*.mdx;";
			_adxHandle = BassWinamp.BASS_WINAMP_LoadPlugin("In_Adx.dll");
			if (_adxHandle != 0)
				_audioExt += "*.adx;";
		}



		public string[] GetWinampPlugin(string directory)
		{
			// Searches directory and its subfolders for Winamp input plugins and returns what
			// BASS_WINAMP_FindPlugins reports for them.
			string[] plugins = BassWinamp.BASS_WINAMP_FindPlugins(directory, BASSWINAMPFindPlugin.BASS_WINAMP_FIND_INPUT | BASSWINAMPFindPlugin.BASS_WINAMP_FIND_RECURSIVE);
			return plugins;
		}


		/// <summary>
		/// Winampのプラグインの設定画面を表示する
		/// </summary>
		public void ShowWinampConfig(string filename)
		{
			// Loads the plugin at filename into a local handle and, if the load succeeds, opens
			// its configuration dialog with no owner window.
			int mdxHandle = BassWinamp.BASS_WINAMP_LoadPlugin(filename);
			if (mdxHandle != 0)
			{
				BassWinamp.BASS_WINAMP_ConfigPlugin(mdxHandle, IntPtr.Zero);
			}
		}

		public void ShowMDXConfig()
		{
			if (_mdxHandle != 0)
			{
				BassWinamp.BASS_WINAMP_ConfigPlugin(_mdxHandle, IntPtr.Zero);
			}
		}

		#endregion

		#region デストラクタ

		/// <summary>
		/// Runs when the garbage collector finalizes the instance: unloads the static plugin
		/// handles that are set, then releases BASS.
		/// </summary>
		~BassEngine()
		{
			if (_mdxHandle != 0)
			{
				BassWinamp.BASS_WINAMP_UnloadPlugin(_mdxHandle);
			}
			if (_adxHandle != 0)
				BassWinamp.BASS_WINAMP_UnloadPlugin(_adxHandle);

			Bass.BASS_Free();

		}


		#endregion

		#region プロパティ_FileName等
		/// <summary>
		/// オーディオファイルの拡張子フィルター文字列を取得する
		/// </summary>
		public string AudioExt
		{
			get
			{
				return _audioExt;
			}
		}

		/// <summary>
		/// 現在の再生位置
		/// </summary>
		public float CurrentTime
		{
			get
			{
				// Returns -1 when no stream is open, since GetCurrentTime treats handle 0 that
				// way.
				return GetCurrentTime(_streamHandle);
			}
			set
			{
				// Clamping happens in SetCurrentTime; the bool it returns is discarded here.
				SetCurrentTime(_streamHandle, value);
			}
		}

		/// <summary>
		/// 現在の再生位置　文字列
		/// </summary>
		public string CurrentTimeText
		{
			get
			{
				double position = GetCurrentTime(_streamHandle);
				// MyUtil.ConvertTime receives -1 when no stream is open.
				return MyUtil.ConvertTime(position);
			}
		}

		/// <summary>
		/// 全体の再生時間
		/// </summary>
		public float Duration
		{
			get
			{
				// Seconds for the whole stream, or -1 with no stream open.
				return GetDuration(_streamHandle);
			}
		}

		/// <summary>
		/// 全体の再生時間 文字列
		/// </summary>
		public string DurationText
		{
			get
			{
				double duration = GetDuration(_streamHandle);
				return MyUtil.ConvertTime(duration);
			}
		}

		/// <summary>
		/// 再生状態
		/// </summary>
		public int BassStatus
		{
			get
			{
				// Returns the BASS channel state as an int, so callers compare it with casts of
				// BASSActive values.
				return Bass.BASS_ChannelIsActive(_streamHandle);
			}
		}

		/// <summary>
		/// ゲイン
		/// </summary>
		public double Gain
		{
			get
			{
				return _gain;
			}
			set
			{
				// Clamps to 0..1, so the DSP can only attenuate: 1.5 becomes 1.0 and -0.2 becomes
				// 0.0. The new value takes effect in the next block GainDSP processes.
				if (value > 1.0)
				{
					value = 1.0;
				}
				else if (value < 0.0)
				{
					value = 0.0;
				}
				_gain = value;
			}
		}
		#endregion


		#region プレイヤー操作（再生、停止、ポーズ、イベント)

		/// <summary>
		/// Picks a stream constructor by lower-cased extension: the AAC, CD, MIDI and WMA add-ons
		/// for their formats, the Winamp plugins for .mdx and .adx, and plain BASS otherwise.
		/// Returns 0 for a missing file, for a format whose plugin failed to load, or for any
		/// failed create, so callers treat 0 as failure.
		/// </summary>
		public static int GetStreamHandle(string filename, BASSStream flags)
		{
			int streamHandle = 0;
			if (!System.IO.File.Exists(filename))
			{
				return 0;
			}

			// ToLower makes "Song.MP3" and "song.mp3" take the same branch.
			string extension = System.IO.Path.GetExtension(filename).ToLower();
			switch (extension)
			{
				case ".m4a":
					streamHandle = BassAac.BASS_MP4_StreamCreateFile(filename, 0, 0, flags);
					break;
				case ".cda":
					streamHandle = BassCd.BASS_CD_StreamCreateFile(filename, flags);
					break;
				case ".mid":
					// MIDI uses the caller's flags and is created at a fixed 44100 Hz.
					streamHandle = BassMidi.BASS_MIDI_StreamCreateFile(filename, 0, 0, flags, 44100);
					break;
				case ".wma":
					streamHandle = BassWma.BASS_WMA_StreamCreateFile(filename, 0, 0, flags);
					break;
				case ".mdx":
					if (_mdxHandle == 0)
					{
						return 0;
					}
					// The .mdx and .adx branches make the same call and differ only in which
					// plugin handle is checked first.
					streamHandle = BassWinamp.BASS_WINAMP_StreamCreate(filename, flags);
					break;
				case ".adx":
					if (_adxHandle == 0)
						return 0;

					streamHandle = BassWinamp.BASS_WINAMP_StreamCreate(filename, flags);
					break;
				default:
					streamHandle = Bass.BASS_StreamCreateFile(filename, 0, 0, flags);
					break;
			}

			return streamHandle;
		}
		/// <summary>
		/// Frees any current stream first, so only one playback stream exists at a time; an empty
		/// filename replays the last file opened successfully, and filename must not be null. On
		/// success it records the name, installs GainDSP at priority 2 and the end sync, then
		/// starts playback. When the stream can't be created it returns false and leaves no stream
		/// open.
		/// </summary>
		public bool PlayFile(string filename)
		{
			if (_streamHandle != 0)
			{
				Bass.BASS_ChannelStop(_streamHandle);
				Bass.BASS_StreamFree(_streamHandle);
				_streamHandle = 0;
			}

			if (filename.Length == 0)
				filename = _lastFileName;

			// BASS_SAMPLE_FLOAT matters here: GainDSP reads the buffer as 4-byte floats.
			_streamHandle = GetStreamHandle(filename, BASSStream.BASS_SAMPLE_FLOAT);

			if (_streamHandle != 0)
			{
				_fileName = filename;
				_lastFileName = filename;
				_addrDSP = GainDSP;
				Bass.BASS_ChannelSetDSP(_streamHandle, _addrDSP, 0, 2);
				// The sync at the stream end calls EndPosition, which frees this stream itself.
				Bass.BASS_ChannelSetSync(_streamHandle, BASSSync.BASS_SYNC_END, 0, _sync, 0);
				return Bass.BASS_ChannelPlay(_streamHandle, false);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 再生を停止する
		/// </summary>
		public void Stop()
		{
			// Does nothing and raises no event when no stream is open.
			if (_streamHandle != 0)
			{
				Bass.BASS_ChannelStop(_streamHandle);

				//可能ならば、再生の終了を待つ
				while (BassStatus== (int)BASSActive.BASS_ACTIVE_PLAYING)
				{
					// DoEvents keeps the window responsive during the 50 ms polls.
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}

				// Clears _fileName but keeps _lastFileName, so PlayFile("") can restart the same
				// file.
				Bass.BASS_StreamFree(_streamHandle);
				_streamHandle = 0;
				_fileName = "";
				//再生停止イベントを発生
				if (PlayStop != null)
				{
					PlayStop(this);
				}
			}
		}

		/// <summary>
		/// 一時停止
		/// </summary>
		public void Pause()
		{
			// Toggles the state: a playing stream is paused and raises PlayPause, and a paused one
			// resumes and raises PlayResume; any other state changes nothing.
			if (_streamHandle != 0)
			{
				if (BassStatus == (int)BASSActive.BASS_ACTIVE_PLAYING)
				{
					Bass.BASS_ChannelPause(_streamHandle);
					if (PlayPause != null)
						PlayPause(this);
				}
				else if (BassStatus == (int)BASSActive.BASS_ACTIVE_PAUSED)
				{
					Bass.BASS_ChannelPlay(_streamHandle, false);
					if (PlayResume != null)
						PlayResume(this);
				}
			}
		}

		/// <summary>
		/// 演奏終了時に呼ばれてるし。
		/// </summary>
		/// <param name="handle"></param>
		/// <param name="channel"></param>
		/// <param name="data"></param>
		/// <param name="user"></param>
		private void EndPosition(int handle, int channel, int data, int user)
		{
			//再生終了を待つ	
			while (Bass.BASS_ChannelIsActive(channel) != (int)BASSActive.BASS_ACTIVE_STOPPED)
			{
				// Polls every 200 ms until BASS reports the channel stopped, pumping window
				// messages meanwhile.
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(200);
			}

			int sHandle = channel;
			// Clears the playback state and raises PlayEnd only when the ending channel is still
			// the current stream; a channel that PlayFile has already replaced is just freed.
			if (_streamHandle == channel)
			{
				_streamHandle = 0;
				_fileName = "";
				if (PlayEnd != null)
				{
					PlayEnd(this);
				}
			}
			// Waits another half second before freeing the ended channel.
			System.Threading.Thread.Sleep(500);
			Bass.BASS_StreamFree(sHandle);
		}
		#endregion

		#region プレイヤー処理（eventHandler)
		public delegate void PlayEndHandler(object sender);
		public delegate void PlayStopHandler(object sender);
		public delegate void PlayPauseHandler(object sender);
		public delegate void PlayResumeHandler(object sender);
		#endregion

		#region プレイヤー処理（再生時間取得、再生位置設定etc)
		/// <summary>
		/// 全体の時間を取得する
		/// </summary>
		/// <param name="streamhandle"></param>
		/// <returns></returns>
		public static float GetDuration(int streamhandle)
		{
			// Converts the length in bytes to seconds using the channel's format; handle 0 yields
			// -1.
			if (streamhandle != 0)
			{
				long index = Bass.BASS_ChannelGetLength(streamhandle);
				float duration = Bass.BASS_ChannelBytes2Seconds(streamhandle, index);
				return duration;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// 再生時間を取得する
		/// </summary>
		/// <param name="streamhandle"></param>
		/// <returns></returns>
		public static float GetCurrentTime(int streamhandle)
		{
			if (streamhandle != 0)
			{
				// The byte position is converted to seconds, so the result does not depend on the
				// sample format.
				long index = Bass.BASS_ChannelGetPosition(streamhandle);
				float position = Bass.BASS_ChannelBytes2Seconds(streamhandle, index);
				return position;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// 再生時間を指定し、変更する
		/// </summary>
		/// <param name="streamhandle"></param>
		/// <param name="time"></param>
		/// <returns></returns>
		public bool SetCurrentTime(int streamhandle, float time)
		{
			// Clamps against this engine's Duration, read from the current stream. With a 180 s
			// stream, 200 becomes 180 and -5 becomes 0; the position is then set in seconds.
			if (time < 0)
				time = 0;
			else if (time > this.Duration)
				time = this.Duration;

			return Bass.BASS_ChannelSetPosition(streamhandle, time);
		}

		#endregion


		#region エンコード
		/// <summary>
		/// WAVに変換を中止する
		/// </summary>
		public void CancelDecode()
		{
			// Only sets the flag; a running DecodeWav or DecodeFile loop sees it on its next pass
			// and breaks.
			_cancelDecode = true;
		}

		/// <summary>
		/// ファイルをWAVに変換する
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="outputDirectory"></param>
		/// <returns></returns>
		public bool DecodeWav(string fileName, string outputDirectory)
		{

			// These checks report failures with message boxes and return false before any stream
			// is opened.
			if (!System.IO.File.Exists(fileName))
			{
				System.Windows.Forms.MessageBox.Show("ファイルが存在しません。", "存在しないファイル");
				return false;
			}

			if (!System.IO.Directory.Exists(outputDirectory))
			{
				System.Windows.Forms.MessageBox.Show("出力先フォルダが存在しません。", "存在しないフォルダ");
				return false;
			}

			//出力WAVファイルの存在をチェック
			string outfile = GetOutputFilename(fileName, outputDirectory, ".wav");

			// 256 KB per read.
			int MaxBufferSize = 262144;

			//MP3,WMAをデコードするときは、float型で出力する
			int streamhandle = GetStreamHandle(fileName, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_MUSIC_DECODE);
			// A decode-only stream is not sent to the output device; it produces data only when it
			// is read.
			if (streamhandle == 0)
			{
				System.Windows.Forms.MessageBox.Show("ファイルのストリームが作成できませんでした");
				return false;
			}

			// The encoder is bound to the decode channel, so the reads in the loop below feed it;
			// the bytes copied into data2 are not otherwise used.
			EncoderWAV encoder = new EncoderWAV(streamhandle);

			encoder.InputFile = null;
			// outfile already ends in .wav, so ChangeExtension leaves it as is.
			encoder.OutputFile = System.IO.Path.ChangeExtension(outfile, ".wav");

			//16ビットで出力
			encoder.WAV_BitsPerSample = 16;
			encoder.Start(null, 0);

			//デコードが終わるまでループ
			byte[] data2 = new byte[MaxBufferSize];
			_cancelDecode = false;
			// The loop runs while BASS reports the decode channel as playing, so reaching the end
			// of the data ends it.
			while (Bass.BASS_ChannelIsActive(streamhandle) == (int)BASSActive.BASS_ACTIVE_PLAYING)
			{

				if (_cancelDecode == true )
				{
					break;
				}
				System.Windows.Forms.Application.DoEvents();

				Bass.BASS_ChannelGetData(streamhandle, ref data2[0], MaxBufferSize);

				if (EncodeProcess != null)
				{
					//プログレス値を算出
					long length = Bass.BASS_ChannelGetLength(streamhandle);
					long position = Bass.BASS_ChannelGetPosition(streamhandle);

					// Progress is decoded bytes over total bytes; for example, position 1,000,000
					// of 4,000,000 reports 0.25.
					EncodeProcess(this, (float)position / (float)length);
				}
			}

			// Reached on both completion and cancellation: either way the encoder is stopped, the
			// stream is freed, EncodeEnd is raised and the method returns true.
			encoder.Stop();

			//ストリームを解放する
            Bass.BASS_StreamFree(streamhandle);
			if (EncodeEnd != null)
			{
				EncodeEnd(this);
			}
			return true;
		}

		/// <summary>
		/// Output file for fileName in outputDirectory with extension, numbered "name[1]", "name[2]"...
		/// when the plain name is taken, so no existing file is overwritten.
		/// </summary>
		public static string GetOutputFilename(string fileName, string outputDirectory, string extension)
		{
			// Strips the directory and extension from fileName; for example, "in\song.mp3" with
			// directory "out" gives "out\song".
			string outfile = System.IO.Path.Combine(outputDirectory, System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(fileName), null));
			if (System.IO.File.Exists(outfile + extension))
			{
				// If "out\song.wav" exists, tries "out\song[1].wav", then "out\song[2].wav", and
				// so on until a name is free.
				int i = 1;
				string filename = outfile + "[" + i.ToString() + "]";
				while (System.IO.File.Exists(filename + extension))
				{
					i++;
					filename = outfile + "[" + i.ToString() + "]";
				}
				outfile = filename;
			}
			return outfile + extension;
		}

		/// <summary>
		/// One peak pair of DecodeFile's output. Both fields start at 0, so Max is never negative
		/// and Min never positive.
		/// </summary>
		[Serializable]
		public class MaxMinData
		{
			public float Max = 0;
			public float Min = 0;
		}

		/// <summary>
		/// Opens and frees a temporary float stream. sampleCount is the byte length divided by 4
		/// bytes per float times the channel count, so a stereo stream of 8,000,000 bytes gives
		/// 1,000,000 per channel. Returns false, leaving the ref values untouched, when the stream
		/// can't be opened.
		/// </summary>
		public bool GetChannelInfo( string filename, ref int channels, ref long sampleCount)
		{
			int streamhandle = GetStreamHandle(filename, BASSStream.BASS_SAMPLE_FLOAT);
			if (streamhandle == 0)
			{
				return false;
			}

			BASS_CHANNELINFO info = Bass.BASS_ChannelGetInfo(streamhandle);
			channels = info.chans;
			sampleCount = Bass.BASS_ChannelGetLength(streamhandle)/(4*channels);
			Bass.BASS_StreamFree(streamhandle);

			return true;
		}

		/// <summary>
		/// ファイルを解析
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <param name="bufferSize">バッファサイズ（３２の倍数にする）</param>
		/// <param name="samplePerData">Maxを取得する1行のサンプル数</param>
		/// <returns>最大値、最小値が配列に入った値</returns>
		public List<MaxMinData> DecodeFile(string fileName, int bufferSize, int samplePerData)
		{
			// Returns null when the stream can't be opened; otherwise returns the list of peak
			// pairs, which is empty if fewer than samplePerData floats were read.
			int streamhandle = GetStreamHandle(fileName, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_MUSIC_DECODE);
			if (streamhandle == 0)
			{
				return null;
			}

			List<MaxMinData> dataMaxMin = new List<MaxMinData>();
			byte[] data = new byte[bufferSize];

			dataMaxMin.Clear();
			//サンプル数
			int sampleCount = 0;

			float max = 0;		//32個分の最大値
			float min = 0;		//32個分の最小値
			float sample = 0;	//現在のサンプル値

			int i = 0;

			_cancelDecode = false;
			//デコードが終わるまでループ
			while (Bass.BASS_ChannelIsActive(streamhandle) == (int)BASSActive.BASS_ACTIVE_PLAYING)
			{
				if (_cancelDecode == true)
					break;

				System.Windows.Forms.Application.DoEvents();

				int readBytes = Bass.BASS_ChannelGetData(streamhandle, ref data[0], bufferSize);
				
				i = 0;
				// Walks the buffer four bytes at a time. The strict < comparison skips the last
				// float in each buffer. Only the bytes returned by ChannelGetData are scanned.
				while (i + 4 < readBytes)
				{
					sample = BitConverter.ToSingle(data, i);
					max = Math.Max(sample, max);
					min = Math.Min(sample, min);
					i += 4;

					// samplePerData counts floats, and the floats of all channels are interleaved,
					// so on stereo 2048 means 1024 frames. With samplePerData 3 and floats 0.2,
					// -0.5, 0.1, the pair {0.2, -0.5} is added and the counters reset.
					sampleCount = sampleCount + 1;
					if (sampleCount >= samplePerData)
					{
						MaxMinData mxmn = new MaxMinData();
						mxmn.Max = max;
						mxmn.Min = min ;
						sampleCount = 0;
						max = 0;
						min = 0;
						dataMaxMin.Add(mxmn);
					}
				}
				
				//プログレス値を算出
				if (GetDecodeData != null)
				{
					// Uses the same bytes-over-length progress as DecodeWav, raised after each
					// buffer.
					long length = Bass.BASS_ChannelGetLength(streamhandle);
					long position = Bass.BASS_ChannelGetPosition(streamhandle);
					GetDecodeData((float)position / (float)length);
				}
			}

			//ストリームを解放する
			Bass.BASS_StreamFree(streamhandle);
			// Raised on completion and on cancellation alike; floats left in an unfinished group
			// are not added to the list.
			if (EncodeEnd != null)
			{
				EncodeEnd(this);
			}
			return dataMaxMin;
		}
		public delegate void EncodeProcessHandler(object sender, double progress);
		public delegate void EncodeEndHandler(object sender);
		/// <summary>
		/// Unlike the other handlers, this one has no sender argument.
		/// </summary>
		public delegate void GetDecodeDataHandler(double process);
		#endregion

		#region スペクトラム取得
		/// <summary>
		/// スペクトラムのデータを取得する
		/// </summary>
		/// <param name="peakData"></param>
		/// <param name="height"></param>
		/// <returns></returns>
		public bool GetSpectrumData(ref int[] peakData, int height)
		{
			if (_streamHandle == 0)
				return false;

			// The bitmap gets 8 extra pixels in both height and width. Only columns
			// 1..peakData.Length are read, so column 0 and the extra columns on the right are
			// ignored.
			height = height + 8;
			_bmp = _vis.CreateSpectrumLine(_streamHandle, peakData.Length + 8, height, System.Drawing.Color.Red, System.Drawing.Color.Red, System.Drawing.Color.Black, 1, 0, false, true, false);
			if (_bmp == null)
				return false;

			for (int i = 1; i < peakData.Length + 1; i++)
			{
				peakData[i - 1] = 0;
				// Scans each column from the top, and the first pixel with non-zero red gives the
				// bar height as height - j. With height 100 (108 after the padding) and the first
				// red pixel at row 58, the value is 50; a column with no red yields 0.
				for (int j = 0; j < height; j++)
				{
					if (_bmp.GetPixel(i, j).R != 0)
					{
						peakData[i - 1] = height - j;
						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// スペクトラムのデータを取得する
		/// </summary>
		/// <param name="peakData"></param>
		/// <returns></returns>
		public bool GetSpectrumData(ref float [] peakData)
		{
			if (_streamHandle == 0)
				return false;

			// Fills 38 fixed bands from 25 Hz to 18000 Hz, narrow at the bottom and widening
			// upward, so peakData needs at least 38 elements.
			peakData[ 0] = _vis.DetectFrequency( _streamHandle,    25,     50, false);
			peakData[ 1] = _vis.DetectFrequency( _streamHandle,    50,     75, false);
			peakData[ 2] = _vis.DetectFrequency( _streamHandle,    75,    100, false);
			peakData[ 3] = _vis.DetectFrequency( _streamHandle,   100,    150, false);
			peakData[ 4] = _vis.DetectFrequency( _streamHandle,   150,    200, false);
			peakData[ 5] = _vis.DetectFrequency( _streamHandle,   200,    250, false);
			peakData[ 6] = _vis.DetectFrequency( _streamHandle,   250,    300, false);
			peakData[ 7] = _vis.DetectFrequency( _streamHandle,   300,    375, false);
			peakData[ 8] = _vis.DetectFrequency( _streamHandle,   375,    450, false);
			peakData[ 9] = _vis.DetectFrequency( _streamHandle,   450,    525, false);
			peakData[10] = _vis.DetectFrequency( _streamHandle,   525,    600, false);
			peakData[11] = _vis.DetectFrequency( _streamHandle,   600,    725, false);
			peakData[12] = _vis.DetectFrequency( _streamHandle,   725,    850, false);
			peakData[13] = _vis.DetectFrequency( _streamHandle,   850,    925, false);
			peakData[14] = _vis.DetectFrequency( _streamHandle,   925,   1000, false);
			peakData[15] = _vis.DetectFrequency( _streamHandle,  1000,   1075, false);
			peakData[16] = _vis.DetectFrequency( _streamHandle,  1075,   1200, false);
			peakData[17] = _vis.DetectFrequency( _streamHandle,  1200,   1325, false);
			peakData[18] = _vis.DetectFrequency( _streamHandle,  1325,   1500, false);
			peakData[19] = _vis.DetectFrequency( _streamHandle,  1500,   1750, false);
			peakData[20] = _vis.DetectFrequency( _streamHandle,  1750,   2000, false);
			peakData[21] = _vis.DetectFrequency( _streamHandle,  2000,   2250, false);
			peakData[22] = _vis.DetectFrequency( _streamHandle,  2250,   2500, false);
			peakData[23] = _vis.DetectFrequency( _streamHandle,  2500,   3000, false);
			peakData[24] = _vis.DetectFrequency( _streamHandle,  3000,   3500, false);
			peakData[25] = _vis.DetectFrequency( _streamHandle,  3500,   4000, false);
			peakData[26] = _vis.DetectFrequency( _streamHandle,  4000,   4500, false);
			peakData[27] = _vis.DetectFrequency( _streamHandle,  4500,   5000, false);
			peakData[28] = _vis.DetectFrequency( _streamHandle,  5000,   6000, false);
			peakData[29] = _vis.DetectFrequency( _streamHandle,  6000,   7000, false);
			peakData[30] = _vis.DetectFrequency( _streamHandle,  7000,   8000, false);
			peakData[31] = _vis.DetectFrequency( _streamHandle,  8000,   9000, false);
			peakData[32] = _vis.DetectFrequency( _streamHandle,  9000,  10000, false);
			peakData[33] = _vis.DetectFrequency( _streamHandle, 10000,  12000, false);
			peakData[34] = _vis.DetectFrequency( _streamHandle, 12000,  14000, false);
			peakData[35] = _vis.DetectFrequency( _streamHandle, 14000,  16000, false);
			peakData[36] = _vis.DetectFrequency( _streamHandle, 16000,  17000, false);
			peakData[37] = _vis.DetectFrequency( _streamHandle, 17000,  18000, false);
			return true;
		}
		#endregion

		#region DSP 音量変更
		/// <summary>
		/// ゲインDSP用のデータ配列
		/// </summary>
		private float[] _data = null;
		
		/// <summary>
		/// Called by BASS for each block of the playback stream. length is in bytes, read as floats
		/// because PlayFile opens the stream with BASS_SAMPLE_FLOAT. It copies the block into
		/// managed memory, scales every sample by _gain and writes it back in place; with gain 0.5,
		/// a 4096-byte block is 1024 floats and 0.8 becomes 0.4.
		/// </summary>
		private void GainDSP(int handle, int channel, IntPtr buffer, int length, int user)
		{
			//ゲインが１　or データ長が０　or バッファが無い、の場合は何もしない
			if (_gain == 1.0 || length == 0 || buffer == IntPtr.Zero)
			{
				return;
			}

			//データのサイズ
			int floatCount = length / 4;

			//データ配列が作成されていないか、長さが足りない場合は作りなおし
			if (_data == null || _data.Length < floatCount)
			{
				// The scratch array only grows and is reused across calls; a shorter block uses
				// only its first floatCount entries.
				_data = new float[floatCount];
			}

			//buffer から配列へデータをコピー
			System.Runtime.InteropServices.Marshal.Copy(buffer, _data, 0, floatCount);

			//ゲイン値を乗算
			for (int i = 0; i < floatCount; i++)
			{
				_data[i] = (_data[i] * (float)_gain);
			}

			//配列の値をバッファへ上書き
			System.Runtime.InteropServices.Marshal.Copy(_data, 0, buffer, floatCount);
		}

		#endregion

		#region ファイル情報取得
		/// <summary>
		/// オーディオファイルの情報を取得する
		/// </summary>
		/// <param name="filename">ファイル名</param>
		/// <param name="afi">参照変数</param>
		/// <returns></returns>
		public static bool GetFileInfo(string filename, ref AudioInfo.AudioFileInfo afi)
		{
			// Only .wma gets its own constructor here; every other extension goes through
			// BASS_StreamCreateFile.
			int streamhandle = 0;
			if (!System.IO.File.Exists(filename))
			{
				return false;
			}

			string extension = System.IO.Path.GetExtension(filename).ToLower();
			switch (extension)
			{
				case ".wma":
					streamhandle = BassWma.BASS_WMA_StreamCreateFile(filename, 0, 0, BASSStream.BASS_DEFAULT);
					// FormatName is set only for .wma, and it is set before it is known whether
					// the stream opened.
					afi.FormatName = "Windows Media Audio";
					break;
				default:
					streamhandle = Bass.BASS_StreamCreateFile(filename, 0, 0, BASSStream.BASS_DEFAULT);
					break;
			}

			//再生時間を取得
			if (streamhandle != 0)
			{
				long index = Bass.BASS_ChannelGetLength(streamhandle);
				// Duration is filled whenever the stream opens, even when tag reading fails.
				afi.Duration = Bass.BASS_ChannelBytes2Seconds(streamhandle, index);

				Un4seen.Bass.AddOn.Tags.TAG_INFO ti = new Un4seen.Bass.AddOn.Tags.TAG_INFO(filename);

				// Channel count, rate, bit depth and tag fields are copied only when
				// BASS_TAG_GetFromFile returns true; otherwise afi keeps its previous values.
				if (Un4seen.Bass.AddOn.Tags.BassTags.BASS_TAG_GetFromFile(streamhandle, ti) == true)
				{
					afi.Channel = (byte)ti.channelinfo.chans;
					afi.Rate = ti.channelinfo.freq;
					afi.Bit = ti.channelinfo.origres;

					afi.TagTitle = ti.title;
					afi.TagArtist = ti.artist;
					afi.TagAlbum = ti.album;
					afi.TagYear = ti.year;
					afi.TagComment = ti.comment;
				}

				Bass.BASS_StreamFree(streamhandle);
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
	}
}
