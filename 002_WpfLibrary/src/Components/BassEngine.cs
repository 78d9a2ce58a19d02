/*
 * Drives BASS for playback, waveform decoding and file encoding through static members. One
 * playback stream at a time lives in _streamHandle together with _filename. Play swaps a stream
 * in, and Stop or the end-of-stream sync EndPosition takes it out, with _lock keeping that pair
 * consistent between the caller's thread and BASS's sync thread. The decode helpers hand out
 * separate decode-only handles, which the caller must release with FreeStreamHandle. Encode runs
 * one BackgroundWorker at a time; it pulls a decode stream through a BASS encoder and reports back
 * on the starting thread. Resist must come before any BASS call and Initialize before Play, while
 * Free stops playback and releases BASS.
 */
namespace WpfLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using Un4seen.Bass;
    using Un4seen.Bass.AddOn.Enc;
    using Un4seen.Bass.AddOn.Tags;

    /// <summary>
    /// BASSによる再生・デコード・エンコードを行います。再生するストリームは一度に1つです。
    /// ストリームの作成、時間の取得、登録はUtilityLibrary.BassEngineのものを使います。
    /// </summary>
    public static class BassEngine
    {
        #region 列挙体およびデリゲート
        /// <summary>
        /// エンコード形式です。WAVとAIFFはBASSが直接書き、それ以外はコマンドラインのエンコーダー
        /// （oggenc、lame、faac）をBASSが動かします。
        /// </summary>
        public enum EncodeFormat
        {
            Wav,
            Aiff,
            OggVorbis,
            Mp3,
            Aac,
            /// <summary>
            /// Mp4, and any value not named above, takes the default branch in Encode: faac with
            /// -w, written as .m4a.
            /// </summary>
            Mp4
        }

        public delegate void DecodeProgressHandler(int percent);
        public delegate void DecodeCompleteHandler(bool success);
        #endregion

        #region イベント
        /// <summary>
        /// These events are raised with a null sender on the thread that called Play, Pause or
        /// Stop.
        /// </summary>
        public static event EventHandler PlayStart;
        public static event EventHandler PlayPause;
        public static event EventHandler PlayResume;
        public static event EventHandler PlayStop;
        /// <summary>
        /// 再生が最後まで終わった時に発生します。BASSの同期スレッドから呼ばれます。
        /// </summary>
        public static event EventHandler PlayEnd;
        /// <summary>
        /// エンコードの進捗（0～100）です。Encodeを呼んだスレッドに戻して通知します。
        /// </summary>
        public static event DecodeProgressHandler DecodeProgress;
        /// <summary>
        /// エンコードの終了です。キャンセルや失敗ではfalseです。
        /// </summary>
        public static event DecodeCompleteHandler DecodeComplete;
        #endregion

        #region クラス内フィールド
        /// <summary>
        /// Guards the handle and the file name as a pair against EndPosition on BASS's sync thread;
        /// the BASS calls themselves run outside the lock.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// 0 means no stream. Readers outside the lock copy it to a local first, so a concurrent
        /// clear cannot change it between the check and the use.
        /// </summary>
        private static int _streamHandle = 0;
        private static string _filename = string.Empty;
        /// <summary>
        /// Kept across streams and applied to each new one in Play.
        /// </summary>
        private static float _masterGain = 1.0f;
        /// <summary>
        /// Kept in a field so the delegate lives as long as BASS may call it.
        /// </summary>
        private static SYNCPROC _endSync = new SYNCPROC(EndPosition);
        /// <summary>
        /// Non-null exactly while an encode runs: it is set before the worker starts and cleared in
        /// the worker's completion handler.
        /// </summary>
        private static BackgroundWorker _encodeWorker = null;
        /// <summary>
        /// Built once from the semicolon list with the leading asterisks dropped: "*.mp3;*.wav"
        /// gives ".mp3" and ".wav".
        /// </summary>
        private static List<string> _audioExtention = UtilityLibrary.BassEngine.AudioExtensions
            .Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.TrimStart('*')).ToList();
        #endregion

        #region プロパティ
        /// <summary>
        /// 再生できる拡張子（小文字、"."付き）です。常に同じリストを返します。
        /// </summary>
        public static List<string> AudioExtention
        {
            // Returns the shared list itself, so changing it changes what IsValidFileExt accepts.
            get { return _audioExtention; }
        }

        /// <summary>
        /// 再生中のファイル名です。停止・終了後は空です。
        /// </summary>
        public static string Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// 再生中のファイルの長さ（秒）です。再生していなければ-1です。
        /// </summary>
        public static double Duration
        {
            get { return UtilityLibrary.BassEngine.GetDuration(_streamHandle); }
        }

        /// <summary>
        /// 再生位置（秒）です。再生していなければ-1です。設定値は0～Durationに収めます。
        /// </summary>
        public static double CurrentTime
        {
            get { return UtilityLibrary.BassEngine.GetCurrentTime(_streamHandle); }
            set
            {
                // The float argument selects Bass.Net's seconds overload. The value is clamped to
                // the stream length: 500 on a 180-second file seeks to 180, and -3 seeks to 0.
                // Nothing happens when no stream is open.
                int handle = _streamHandle;
                if (handle != 0)
                {
                    double duration = UtilityLibrary.BassEngine.GetDuration(handle);
                    Bass.BASS_ChannelSetPosition(handle, (float)Math.Max(0, Math.Min(value, duration)));
                }
            }
        }

        /// <summary>
        /// シークできるか（再生中・一時停止中のストリームがあるか）です。
        /// </summary>
        public static bool IsSeekable
        {
            // A paused stream keeps its handle, so it counts as seekable.
            get { return _streamHandle != 0; }
        }

        /// <summary>
        /// 音量（0～1）です。再生中のストリームと以後のストリームに掛かります。
        /// </summary>
        public static float MasterGain
        {
            get { return _masterGain; }
            set
            {
                // Clamped before use: 1.5 becomes 1 and -0.2 becomes 0. SetVolume skips a zero
                // handle, so with nothing playing only the stored value changes.
                _masterGain = Math.Max(0f, Math.Min(1f, value));
                SetVolume(_streamHandle);
            }
        }

        /// <summary>
        /// エンコード中かどうかです。
        /// </summary>
        public static bool IsEncodeing
        {
            get { return _encodeWorker != null; }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// Bass.Netを登録します。他のBASS呼び出しより先に呼びます。
        /// </summary>
        public static void Resist()
        {
            UtilityLibrary.BassEngine.Register();
        }

        /// <summary>
        /// 出力デバイスを初期化します。
        /// </summary>
        /// <param name="device">GetDeviceListの位置から1引いた値です。-1は既定のデバイスです。</param>
        /// <param name="freq">出力の周波数です。</param>
        public static bool Initialize(int device, int freq)
        {
            // BASS numbers the real devices from 1; 0 is "no sound".
            return Bass.BASS_Init(device < 0 ? -1 : device + 1, freq, BASSInit.BASS_DEVICE_DEFAULT, 0, null);
        }

        /// <summary>
        /// 再生を止めてBASSを解放します。
        /// </summary>
        public static void Free()
        {
            // Stopping first frees the stream and raises PlayStop while BASS is still initialized.
            Stop();
            Bass.BASS_Free();
        }

        /// <summary>
        /// 出力デバイス名の一覧です。0番目が既定のデバイスで、1番目から実際のデバイスです。
        /// </summary>
        public static List<string> GetDeviceList()
        {
            List<string> list = new List<string>();
            list.Add("Default Device");
            // BASS's first description is its no-sound device 0, which is replaced here by the
            // default entry. List index n therefore maps to Initialize(n - 1): index 0 gives -1,
            // the default device, and index 1 gives BASS device 1.
            list.AddRange(Bass.BASS_GetDeviceDescriptions().Skip(1));
            return list;
        }
        #endregion

        #region 再生
        /// <summary>
        /// ファイルを再生します。開けないファイルは0を返し、今の再生はそのまま続きます。
        /// </summary>
        /// <returns>ストリームハンドルです。</returns>
        public static int Play(string filename)
        {
            // The new stream is opened before the current one is touched, so a file that cannot be
            // opened leaves the current playback running.
            int handle = UtilityLibrary.BassEngine.GetStreamHandle(filename, BASSStream.BASS_SAMPLE_FLOAT);
            if (handle == 0)
            {
                return 0;
            }
            int oldHandle;
            // Swapped under the lock so that EndPosition sees either the old handle or the new
            // one, never a handle paired with the other stream's name.
            lock (_lock)
            {
                oldHandle = _streamHandle;
                _streamHandle = handle;
                _filename = filename;
            }
            if (oldHandle != 0)
            {
                // Freed after the swap: if the old stream's end sync still fires, its channel no
                // longer matches and is ignored.
                Bass.BASS_ChannelStop(oldHandle);
                Bass.BASS_StreamFree(oldHandle);
            }
            SetVolume(handle);
            // The end sync is set on every new handle, because a sync belongs to one channel.
            Bass.BASS_ChannelSetSync(handle, BASSSync.BASS_SYNC_END, 0, _endSync, 0);
            // If playback cannot start, the state is cleared and the new stream is freed. The old
            // stream has already been released, and neither PlayStart nor PlayStop is raised.
            if (!Bass.BASS_ChannelPlay(handle, false))
            {
                lock (_lock)
                {
                    _streamHandle = 0;
                    _filename = string.Empty;
                }
                Bass.BASS_StreamFree(handle);
                return 0;
            }
            Raise(PlayStart);
            return handle;
        }

        /// <summary>
        /// 一時停止と再開を切り替えます。
        /// </summary>
        public static void Pause()
        {
            int handle = _streamHandle;
            if (handle == 0)
            {
                return;
            }
            // Only playing and paused streams are toggled; a stopped or stalled one is left alone
            // and raises no event.
            int status = Bass.BASS_ChannelIsActive(handle);
            if (status == (int)BASSActive.BASS_ACTIVE_PLAYING)
            {
                Bass.BASS_ChannelPause(handle);
                Raise(PlayPause);
            }
            else if (status == (int)BASSActive.BASS_ACTIVE_PAUSED)
            {
                // Restart set to false resumes from the paused position.
                Bass.BASS_ChannelPlay(handle, false);
                Raise(PlayResume);
            }
        }

        /// <summary>
        /// 再生を停止します。
        /// </summary>
        public static void Stop()
        {
            int handle;
            // Taking and clearing the handle in one locked step means Stop and EndPosition never
            // both free the same stream, and PlayStop is raised only when a stream was open.
            lock (_lock)
            {
                handle = _streamHandle;
                _streamHandle = 0;
                _filename = string.Empty;
            }
            if (handle != 0)
            {
                Bass.BASS_ChannelStop(handle);
                Bass.BASS_StreamFree(handle);
                Raise(PlayStop);
            }
        }

        /// <summary>
        /// 再生中の音のスペクトラムを、低音から高音へ対数で分けたcount本の高さ（0～1）で返します。
        /// </summary>
        public static float[] GetSpectrumData(int count)
        {
            // The result always has count entries, or none when count is 0 or less, and stays all
            // zero when nothing plays or BASS returns no data; FFT4096 yields 2048 magnitudes.
            float[] result = new float[Math.Max(0, count)];
            float[] fft = new float[2048];
            if (_streamHandle == 0 || count <= 0 || Bass.BASS_ChannelGetData(_streamHandle, fft, (int)BASSData.BASS_DATA_FFT4096) < 0)
            {
                return result;
            }
            int b0 = 0;
            for (int x = 0; x < count; x++)
            {
                // Band x ends at bin 2^(10x/(count-1)), so the bands reach about 1024 bins (a quarter
                // of the rate); each band has at least one bin.
                int b1 = (int)Math.Pow(2, x * 10.0 / Math.Max(1, count - 1));
                // With count 11 the band ends are 2^0, 2^1 up to 2^10, that is 1, 2 up to 1024.
                // Forcing b1 past b0 gives each narrow low band one bin, and the upper cap keeps
                // b0+1 inside the array.
                b1 = Math.Min(Math.Max(b1, b0 + 1), fft.Length - 1);
                float peak = 0;
                for (; b0 < b1; b0++)
                {
                    // The +1 skips bin 0, the DC level, so band x covers bins b0+1 through b1.
                    peak = Math.Max(peak, fft[b0 + 1]);
                }
                // The square root lifts quiet bins, then ×3 scales the result, capped at 1: a peak
                // of 0.01 gives 0.3, while a peak of 0.12 gives about 1.04 and is cut to 1.
                result[x] = Math.Min(1f, (float)Math.Sqrt(peak) * 3);
            }
            return result;
        }

        /// <summary>
        /// 再生できる拡張子かどうかです。
        /// </summary>
        public static bool IsValidFileExt(string filename)
        {
            // Only the file's extension is lowercased before the lookup; the list is compared as
            // stored.
            return _audioExtention.Contains(Path.GetExtension(filename).ToLower());
        }

        /// <summary>
        /// 再生できる拡張子で、BASSが開けるファイルかどうかです。
        /// </summary>
        public static bool IsValidFile(string filename)
        {
            if (!IsValidFileExt(filename))
            {
                return false;
            }
            // Probes with a decode-only stream that is freed at once, leaving the playback stream
            // untouched.
            int handle = UtilityLibrary.BassEngine.GetStreamHandle(filename, BASSStream.BASS_STREAM_DECODE);
            if (handle == 0)
            {
                return false;
            }
            Bass.BASS_StreamFree(handle);
            return true;
        }

        /// <summary>
        /// ファイルのタグ情報です。開けないファイルは空のタグ情報です。
        /// </summary>
        public static TAG_INFO GetTagInfo(string filename)
        {
            // If the file cannot be opened, the tag object is returned as its constructor left it.
            TAG_INFO tags = new TAG_INFO(filename);
            int handle = UtilityLibrary.BassEngine.GetStreamHandle(filename, BASSStream.BASS_STREAM_DECODE);
            if (handle != 0)
            {
                BassTags.BASS_TAG_GetFromFile(handle, tags);
                Bass.BASS_StreamFree(handle);
            }
            return tags;
        }
        #endregion

        #region デコード（波形表示用）
        /// <summary>
        /// float形式のデコード用ストリームを作ります。開けなければ0です。
        /// </summary>
        public static int GetDecodeStreamHandle(string filename)
        {
            // The caller owns this handle and must release it with FreeStreamHandle.
            return UtilityLibrary.BassEngine.GetStreamHandle(filename, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE);
        }

        public static void FreeStreamHandle(int handle)
        {
            Bass.BASS_StreamFree(handle);
        }

        /// <summary>
        /// 続きのサンプルをbufferに読みます。buffer.Lengthはバイト数として扱うので、読むのは
        /// その1/4個のfloatです。
        /// </summary>
        /// <returns>読んだバイト数です。データが終われば0です。</returns>
        public static int Decode(int handle, ref float[] buffer)
        {
            // The byte array matches buffer.Length, so a 4096-float buffer gets 4096 bytes, that
            // is its first 1024 floats; the rest of the buffer keeps its old values.
            byte[] data = new byte[buffer.Length];
            int bytes = Bass.BASS_ChannelGetData(handle, ref data[0], data.Length);
            // BASS returns -1 at the end of the data or on an error, and both cases become 0.
            if (bytes <= 0)
            {
                return 0;
            }
            Buffer.BlockCopy(data, 0, buffer, 0, bytes);
            return bytes;
        }

        /// <summary>
        /// バイト位置startByteからサンプルをbufferに読みます。
        /// </summary>
        public static int Decode(int handle, long startByte, ref float[] buffer)
        {
            // The long argument selects Bass.Net's byte-position overload, not seconds;
            // SetCurrentSamplePosition converts frames into such a position.
            Bass.BASS_ChannelSetPosition(handle, startByte);
            return Decode(handle, ref buffer);
        }

        /// <summary>
        /// float形式のストリームの位置をサンプル（フレーム）単位で設定します。
        /// </summary>
        public static void SetCurrentSamplePosition(int handle, long sample, int channelCount)
        {
            // Four bytes per float sample: frame 1000 on two channels is byte 8000.
            Bass.BASS_ChannelSetPosition(handle, sample * channelCount * 4);
        }
        #endregion

        #region エンコード
        /// <summary>
        /// ファイルを非同期にエンコードします。進捗はDecodeProgress、終了はDecodeCompleteで通知します。
        /// エンコード中は何もしません。
        /// </summary>
        /// <param name="kbps">圧縮形式のビットレートです（0以下は128）。</param>
        /// <param name="overwrite">falseなら既存のファイルは残し、"名前[1]"のように番号を付けます。</param>
        public static void Encode(EncodeFormat format, int kbps, string filename, string outputDirectory, bool overwrite)
        {
            // A call made while an encode is running is dropped without any event.
            if (_encodeWorker != null)
            {
                return;
            }
            // The extension follows the format, and Mp4 and any other value end in .m4a.
            string extension = format == EncodeFormat.Wav ? ".wav" : format == EncodeFormat.Aiff ? ".aif"
                : format == EncodeFormat.OggVorbis ? ".ogg" : format == EncodeFormat.Mp3 ? ".mp3"
                : format == EncodeFormat.Aac ? ".aac" : ".m4a";
            string outfile = Path.Combine(outputDirectory, Path.GetFileNameWithoutExtension(filename) + extension);
            // The file being read is never its own output: it gets a numbered name too.
            if (!overwrite || string.Compare(Path.GetFullPath(outfile), Path.GetFullPath(filename), true) == 0)
            {
                outfile = UtilityLibrary.BassEngine.GetOutputFilename(filename, outputDirectory, extension);
            }
            // A bitrate of 0 or less falls back to 128 kbps.
            if (kbps <= 0)
            {
                kbps = 128;
            }
            string cmdline;
            // The float decode data is converted to 16-bit samples before it reaches the encoder
            // or the WAV/AIFF writer.
            BASSEncode flags = BASSEncode.BASS_ENCODE_FP_16BIT;
            switch (format)
            {
                case EncodeFormat.Wav:
                    // With BASS_ENCODE_PCM the command line is just the output file, which BASS
                    // writes itself.
                    cmdline = outfile;
                    flags |= BASSEncode.BASS_ENCODE_PCM;
                    break;
                case EncodeFormat.Aiff:
                    cmdline = outfile;
                    flags |= BASSEncode.BASS_ENCODE_PCM | BASSEncode.BASS_ENCODE_AIFF;
                    break;
                case EncodeFormat.OggVorbis:
                    // The "-" input makes the encoder read standard input, which BASS feeds with
                    // the decoded data; at 192 kbps this gives: oggenc -b 192 -o "out.ogg" -
                    cmdline = "oggenc -b " + kbps + " -o \"" + outfile + "\" -";
                    break;
                case EncodeFormat.Mp3:
                    cmdline = "lame -b " + kbps + " - \"" + outfile + "\"";
                    break;
                case EncodeFormat.Aac:
                    cmdline = "faac -b " + kbps + " -o \"" + outfile + "\" -";
                    break;
                default:
                    cmdline = "faac -b " + kbps + " -w -o \"" + outfile + "\" -";
                    break;
            }

            // Its progress and completion events run on the thread that calls RunWorkerAsync, so a
            // UI caller receives them on the UI thread.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // The handler captures worker so that EncodeFile can check for cancellation.
            worker.DoWork += (sender, e) => { e.Result = EncodeFile(worker, filename, cmdline, flags, outfile); };
            worker.ProgressChanged += (sender, e) =>
            {
                DecodeProgressHandler handler = DecodeProgress;
                if (handler != null)
                {
                    handler(e.ProgressPercentage);
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                // Cleared before DecodeComplete so that a handler can start the next encode at
                // once.
                _encodeWorker = null;
                DecodeCompleteHandler handler = DecodeComplete;
                if (handler != null)
                {
                    // When the work threw an exception, e.Result is never read, since reading it
                    // would rethrow, and the outcome is false.
                    handler(e.Error == null && (bool)e.Result);
                }
            };
            // Set before the worker starts, so IsEncodeing is already true when Encode returns.
            _encodeWorker = worker;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// エンコードを中止します。書きかけのファイルは消します。
        /// </summary>
        public static void CancelEncode()
        {
            BackgroundWorker worker = _encodeWorker;
            if (worker != null)
            {
                // Only a request: the loop in EncodeFile sees it before its next read, deletes the
                // output, and DecodeComplete then reports false.
                worker.CancelAsync();
            }
        }
        #endregion

        #region 非公開メソッド
        private static void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                // Handlers get a null sender because the class is static.
                handler(null, EventArgs.Empty);
            }
        }

        private static void SetVolume(int handle)
        {
            if (handle != 0)
            {
                // BASS's attribute call: -1 keeps the frequency, the volume runs from 0 to 100,
                // and -101 keeps the pan; a gain of 0.5 gives 50.
                Bass.BASS_ChannelSetAttributes(handle, -1, (int)Math.Round(_masterGain * 100), -101);
            }
        }

        /// <summary>
        /// 最後まで再生した時にBASSの同期スレッドから呼ばれます。
        /// </summary>
        private static void EndPosition(int handle, int channel, int data, int user)
        {
            // Runs on BASS's sync thread and competes with Play and Stop for the same fields.
            lock (_lock)
            {
                // A stream already stopped or replaced has nothing to report.
                if (channel != _streamHandle)
                {
                    return;
                }
                // Cleared so that a later Stop finds nothing and raises no PlayStop for a stream
                // that has already ended.
                _streamHandle = 0;
                _filename = string.Empty;
            }
            // Raised after the lock is released, so handlers that call Play or Stop from other
            // threads are not held up.
            Raise(PlayEnd);
            // The ended stream is freed only after PlayEnd, still on the sync thread.
            Bass.BASS_StreamFree(channel);
        }

        /// <summary>
        /// Runs on the worker: decodes the file through a BASS encoder until the data ends or the
        /// encode is cancelled. False when the file can't be opened, the encoder does not start,
        /// or the encode is cancelled (its file is then removed).
        /// </summary>
        private static bool EncodeFile(BackgroundWorker worker, string filename, string cmdline, BASSEncode flags, string outfile)
        {
            // Opens a decode stream of its own, so encoding and playback never share a handle.
            int decode = UtilityLibrary.BassEngine.GetStreamHandle(filename, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE);
            if (decode == 0)
            {
                return false;
            }
            // With a decode channel, the encoder receives data as BASS_ChannelGetData pulls it, so
            // the loop below drives the encode and discards its buffer.
            int encoder = BassEnc.BASS_Encode_Start(decode, cmdline, flags, null, 0);
            if (encoder == 0)
            {
                Bass.BASS_StreamFree(decode);
                return false;
            }
            // The length in bytes, used only for the percentage.
            long length = Bass.BASS_ChannelGetLength(decode);
            byte[] buffer = new byte[262144];
            // Starting at -1 makes the first pass report 0.
            int percent = -1;
            bool canceled = false;
            // A decode stream counts as playing until its data runs out.
            while (Bass.BASS_ChannelIsActive(decode) == (int)BASSActive.BASS_ACTIVE_PLAYING)
            {
                if (worker.CancellationPending)
                {
                    canceled = true;
                    break;
                }
                if (Bass.BASS_ChannelGetData(decode, ref buffer[0], buffer.Length) < 0)
                {
                    break;
                }
                // A position of 5,000,000 out of 20,000,000 bytes gives 25; an unknown length
                // reports 0 throughout.
                int newPercent = length > 0 ? (int)(100 * Bass.BASS_ChannelGetPosition(decode) / length) : 0;
                // Reporting only changes keeps progress to about 101 events, however long the
                // file.
                if (newPercent != percent)
                {
                    percent = newPercent;
                    worker.ReportProgress(percent);
                }
            }
            // The encoder is stopped before the decode stream is freed and before any delete, so
            // the output file is closed first.
            BassEnc.BASS_Encode_Stop(encoder);
            Bass.BASS_StreamFree(decode);
            if (canceled)
            {
                // The partial output of a cancelled encode is removed.
                File.Delete(outfile);
                return false;
            }
            return true;
        }
        #endregion
    }
}
