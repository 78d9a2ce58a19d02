/*
 * Holds the editing state of one audio source: a play region in samples and a per-column gain
 * envelope, plus per-column peaks and an overall RMS decoded once in the constructor. The envelope
 * and the peaks both have WaveControl.Config.WaveWidth entries, so GainTextBrush pairs them by
 * index and ToPixel maps samples onto the same columns. Envelope edits go through SetEnvelopeValue
 * and are published in one batch by UpdateEnvelopeData, while the region setters notify on their
 * own. RegionChanged and EnvelopeChanged fire only when a caller invokes them with the values from
 * before the edit.
 */
namespace WpfLibrary.Models
{
    using System;
    using System.Linq;
    using System.Windows.Media;
    using WpfLibrary.Components;
    using WpfLibrary.UserControls;

    /// <summary>
    /// 素材ファイル1件分の編集データ（再生範囲とゲインのエンベロープ）です。エンベロープは波形表示
    /// （WaveControl）の1列ごとに1つの倍率を持ちます。
    /// </summary>
    public class SourceDataModel : ModelBase
    {
        #region イベント
        public delegate void RegionChangedHandler(SourceDataModel model, long oldStartSample, long oldEndSample);
        public delegate void EnvelopeChangedHandler(SourceDataModel model, float[] oldEnvelopeData);

        /// <summary>
        /// 再生範囲の変更が確定した時に、変更前の範囲とともに発生します。
        /// </summary>
        public event RegionChangedHandler RegionChanged;

        /// <summary>
        /// エンベロープの変更が確定した時に、変更前のエンベロープとともに発生します。
        /// </summary>
        public event EnvelopeChangedHandler EnvelopeChanged;
        #endregion

        #region クラス内フィールド
        private AudioInfo.InfoData _info;
        private long _playStartSample = 0;
        private long _playEndSample = 0;
        private float[] _envelopeData;
        private float[] _maxData;
        private float _rmsRatio = 0;
        private int _streamHandle = 0;
        private bool _isPlaying = false;
        #endregion

        #region プロパティ
        public string Filename { get { return _info.Filename; } }
        public double Length { get { return _info.Length; } }
        public int Bit { get { return _info.Bit; } }
        public int Rate { get { return _info.Rate; } }
        public int ChannelCount { get { return _info.ChannelCount; } }
        public long SampleCount { get { return _info.SampleCount; } }

        /// <summary>
        /// 元データの実効値（0～1）です。
        /// </summary>
        public float RMSRatio { get { return _rmsRatio; } }

        /// <summary>
        /// 列ごとの元データのピーク（絶対値、0～1）です。
        /// </summary>
        public float[] MaxData { get { return _maxData; } }

        /// <summary>
        /// 列ごとのゲイン倍率です（1.0で変化無し）。
        /// </summary>
        public float[] EnvelopeData { get { return _envelopeData; } }

        /// <summary>
        /// エンベロープの最大倍率（dB）です。
        /// </summary>
        public float Gain
        {
            // Only the largest multiplier counts; an envelope of {0.5, 2.0, 1.0} reports the
            // decibel value of 2.0.
            get { return Utility.GetDecibel(_envelopeData.Max()); }
        }

        public string GainText
        {
            // The three format sections give positives a plus sign, negatives a minus and zero
            // none: 3.04 gives "+3.0 dB", -6.02 gives "-6.0 dB", and 0.04, which rounds to zero,
            // gives "0.0 dB".
            get { return Gain.ToString("+0.0;-0.0;0.0") + " dB"; }
        }

        /// <summary>
        /// ゲイン後のピークが1.0を超える列があれば警告色です。
        /// </summary>
        public Brush GainTextBrush
        {
            get
            {
                // Column i of the peaks is paired with column i of the envelope; a peak of 0.6
                // with multiplier 2.0 gives 1.2 and selects the peak-over color. A new brush is
                // made on every read.
                bool peakOver = _maxData.Where((max, i) => max * _envelopeData[i] > 1.0f).Any();
                return new SolidColorBrush(peakOver ? WaveDataModel.Config.GainTextColorPeakOver : WaveDataModel.Config.GainTextColorNomal);
            }
        }

        /// <summary>
        /// 再生範囲かエンベロープが初期状態から変わっているかです。
        /// </summary>
        public bool IsEdited
        {
            // An unedited region runs from 0 to SampleCount, so moving either end or any
            // multiplier other than exactly 1.0 counts as an edit.
            get { return _playStartSample != 0 || _playEndSample != SampleCount || _envelopeData.Any(x => x != 1.0f); }
        }

        /// <summary>
        /// 再生範囲の開始サンプル位置です。
        /// </summary>
        public long PlayStartSample
        {
            get { return _playStartSample; }
            set
            {
                if (_playStartSample != value)
                {
                    _playStartSample = value;
                    OnPropertyChanged("PlayStartSample");
                    // The pixel position and IsEdited are derived from this value, so they are
                    // raised with it.
                    OnPropertyChanged("PlayStartPixel");
                    OnPropertyChanged("IsEdited");
                }
            }
        }

        /// <summary>
        /// 再生範囲の終了サンプル位置です。
        /// </summary>
        public long PlayEndSample
        {
            get { return _playEndSample; }
            set
            {
                if (_playEndSample != value)
                {
                    _playEndSample = value;
                    OnPropertyChanged("PlayEndSample");
                    OnPropertyChanged("PlayEndPixel");
                    OnPropertyChanged("IsEdited");
                }
            }
        }

        /// <summary>
        /// 再生範囲の開始位置の、波形表示上のX座標です。
        /// </summary>
        public int PlayStartPixel { get { return ToPixel(_playStartSample); } }

        /// <summary>
        /// 再生範囲の終了位置の、波形表示上のX座標です。
        /// </summary>
        public int PlayEndPixel { get { return ToPixel(_playEndSample); } }

        /// <summary>
        /// 再生中のストリームハンドルです。再生する側が設定します。
        /// </summary>
        public int StreamHandle
        {
            get { return _streamHandle; }
            set { _streamHandle = value; }
        }

        /// <summary>
        /// 再生中かどうかです。再生する側が設定します。
        /// </summary>
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                if (_isPlaying != value)
                {
                    _isPlaying = value;
                    OnPropertyChanged("IsPlaying");
                }
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタです。ファイルをデコードして列ごとのピークと実効値を求めます。
        /// 再生範囲はファイル全体、エンベロープはすべて1.0から始まります。
        /// </summary>
        public SourceDataModel(string filename)
        {
            // When GetAudioInfo returns null, an InfoData carrying only the file name is used and
            // its other members keep their defaults.
            _info = AudioInfo.GetAudioInfo(filename) ?? new AudioInfo.InfoData { Filename = filename };
            _playEndSample = _info.SampleCount;
            _envelopeData = Enumerable.Repeat(1.0f, WaveControl.Config.WaveWidth).ToArray();
            _maxData = new float[WaveControl.Config.WaveWidth];
            ReadMaxData();
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// 列indexのエンベロープ倍率を設定します（0未満は0）。反映はUpdateEnvelopeDataで通知します。
        /// </summary>
        public void SetEnvelopeValue(int index, float value)
        {
            // Negative values clamp to 0, so a column can be silenced but not inverted; an index
            // outside the envelope throws. Nothing is raised until UpdateEnvelopeData is called.
            _envelopeData[index] = Math.Max(0f, value);
        }

        /// <summary>
        /// エンベロープの変更をバインディングに通知します。
        /// </summary>
        public void UpdateEnvelopeData()
        {
            // Gain, GainText, GainTextBrush and IsEdited are all computed from the envelope, so
            // they are raised together.
            OnPropertyChanged("EnvelopeData");
            OnPropertyChanged("Gain");
            OnPropertyChanged("GainText");
            OnPropertyChanged("GainTextBrush");
            OnPropertyChanged("IsEdited");
        }

        public void InvokeRegionChangedEvent(long oldStartSample, long oldEndSample)
        {
            RegionChangedHandler handler = RegionChanged;
            if (handler != null)
            {
                handler(this, oldStartSample, oldEndSample);
            }
        }

        public void InvokeEnvelopeChangedEvent(float[] oldEnvelopeData)
        {
            EnvelopeChangedHandler handler = EnvelopeChanged;
            if (handler != null)
            {
                handler(this, oldEnvelopeData);
            }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Maps a sample position linearly onto the columns, truncating toward zero: with
        /// SampleCount 441000 and WaveWidth 800, sample 220500 gives 400. With no samples it
        /// returns 0 instead of dividing by zero.
        /// </summary>
        private int ToPixel(long sample)
        {
            return SampleCount > 0 ? (int)((double)sample * WaveControl.Config.WaveWidth / SampleCount) : 0;
        }

        /// <summary>
        /// Decodes the whole file once: the peak of each column's share of the samples, and the RMS.
        /// </summary>
        private void ReadMaxData()
        {
            int handle = BassEngine.GetDecodeStreamHandle(_info.Filename);
            // With no stream or no samples, peaks and RMS stay 0; the handle is freed on this path
            // too.
            if (handle == 0 || SampleCount <= 0)
            {
                BassEngine.FreeStreamHandle(handle);
                return;
            }
            // Decode takes the buffer length as bytes, so 4 * 65536 floats read 65536 samples.
            float[] buffer = new float[4 * 65536];
            long frame = 0;
            double sum = 0;
            int bytes;
            // Each call returns a byte count of interleaved floats, so bytes / 4 floats are read;
            // the loop stops when it returns 0 or less.
            while ((bytes = BassEngine.Decode(handle, ref buffer)) > 0)
            {
                for (int i = 0; i < bytes / 4; i++)
                {
                    // i / ChannelCount turns an interleaved index into a frame offset: stereo,
                    // SampleCount 1,000,000, 1000 columns, frame 0 and i 2001 give frame 1000 and
                    // column 1. Math.Min keeps the last frames in the final column.
                    int column = (int)Math.Min(_maxData.Length - 1, (frame + i / ChannelCount) * _maxData.Length / SampleCount);
                    _maxData[column] = Math.Max(_maxData[column], Math.Abs(buffer[i]));
                    sum += buffer[i] * buffer[i];
                }
                // Advances by whole frames so the next block's columns continue from the right
                // position.
                frame += bytes / 4 / ChannelCount;
            }
            BassEngine.FreeStreamHandle(handle);
            // Square root of the mean square over every channel's samples; a constant 0.5 signal
            // gives 0.5.
            _rmsRatio = frame > 0 ? (float)Math.Sqrt(sum / (frame * ChannelCount)) : 0;
        }
        #endregion
    }
}
