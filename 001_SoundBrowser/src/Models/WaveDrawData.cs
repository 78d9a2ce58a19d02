/*
 * Turns an audio file into a small thumbnail of its waveform. GetWaveData decodes the file once to
 * collect, for each horizontal bar, the peak and trough of each channel scaled to bytes. It then
 * rewinds and runs FFTs to give each bar a byte that measures how much of its energy lies in
 * middle and high frequencies. CreateWaveColorBuffer paints these values into a Config.Width by
 * Config.Height byte array of indexes into an 8 by 8 by 4 red, green and blue palette, adding
 * zero, center and frame lines and, in spectral mode, an outline around the bars. The static
 * Config is shared by every instance, so changing it affects every later repaint; assigning Value
 * or toggling IsUpdating repaints at once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Un4seen.Bass;
using WpfLibrary.Components;

namespace SoundBrowser.Models
{
    public class WaveDrawData
    {
        /// <summary>
        /// Null until the first repaint. Each repaint allocates a new array instead of clearing the
        /// old one.
        /// </summary>
        private byte[] _waveColorBuffer;
        WaveValue _value = new WaveValue();
        private bool _isUpdating;

        public WaveValue Value
        {
            get { return _value; }
            set
            {
                _value = value;
                CreateWaveColorBuffer();
            }
        }

        public byte[] WaveColorBuffer { get { return _waveColorBuffer; } }
        public bool IsUpdating
        {
            get { return _isUpdating; }
            set
            {
                // Repaints only when the flag actually changes.
                if (_isUpdating != value)
                {
                    _isUpdating = value;
                    CreateWaveColorBuffer();
                }
            }
        }

        /// <summary>
        /// Static settings shared by all instances. Each color is stored together with its palette
        /// index, and each color setter recomputes the index so the two stay in step.
        /// </summary>
        public static class Config
        {
            /// <summary>
            /// GetWaveData sizes its chunks so a file yields about Width bars, and Width times
            /// Height is the buffer length.
            /// </summary>
            public static int Width = 120;
            public static int Height = 32;
            /// <summary>
            /// When true, each bar gets a ramp color and the outline pass runs; when false, every
            /// bar uses WaveColor.
            /// </summary>
            public static bool UseSpectralColor = true;

            static Color _waveColor = Color.FromArgb(255, 31, 157, 21);
            public static Color WaveColor { get { return _waveColor; } set { _waveColor = value; _waveColorIndex = GetColorIndex(_waveColor); } }
            static byte _waveColorIndex = GetColorIndex(_waveColor);
            public static byte WaveColorIndex { get { return _waveColorIndex; } }

            static Color _backgroundColor = Colors.White;
            public static Color BackgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; _backgroundColorIndex = GetColorIndex(_backgroundColor); } }
            static byte _backgroundColorIndex = GetColorIndex(_backgroundColor);
            public static byte BackgroundColorIndex { get { return _backgroundColorIndex; } }

            static Color _zeroLineColor = Colors.DarkGray;
            public static Color ZeroLineColor { get { return _zeroLineColor; } set { _zeroLineColor = value; _zeroLineColorIndex = GetColorIndex(_zeroLineColor); } }
            static byte _zeroLineColorIndex = GetColorIndex(_zeroLineColor);
            public static byte ZeroLineColorIndex { get { return _zeroLineColorIndex; } }

            static Color _centerLineColor = Colors.WhiteSmoke;
            public static Color CenterLineColor { get { return _centerLineColor; } set { _centerLineColor = value; _centerLineColorIndex = GetColorIndex(_centerLineColor); } }
            static byte _centerLineColorIndex = GetColorIndex(_centerLineColor);
            public static byte CenterLineColorIndex { get { return _centerLineColorIndex; } }

            static Color _frameColor = Colors.LightGray;
            public static Color FrameColor { get { return _frameColor; } set { _frameColor = value; _frameColorIndex = GetColorIndex(_frameColor); } }
            static byte _frameColorIndex = GetColorIndex(_frameColor);
            public static byte FrameColorIndex { get { return _frameColorIndex; } }


            //最も近いインデックス値を返す
            public static byte GetColorIndex(Color color)
            {
                // Truncates each channel to a level: red and green are divided by 36 into 0 to 7,
                // and blue by 85 into 0 to 3. The levels are packed as red*32 + green*4 + blue, so
                // indexes run from 0 to 255. For example, the default wave color (31, 157, 21)
                // gives levels 0, 4 and 0, index 16, and white gives 7, 7 and 3, index 255.
                var r = color.R / 36;
                var g = color.G / 36;
                var b = color.B / 85;

                return (byte)(r * 32 + g * 4 + b);
            }
        }

        /// <summary>
        /// Per-bar values, one entry per bar in each list. The right-channel lists stay empty for
        /// any file that is not stereo, and the painting uses that to choose between the mono and
        /// stereo layouts.
        /// </summary>
        public class WaveValue
        {
            public List<byte> LeftMaxValues = new List<byte>();
            public List<byte> LeftMinValues = new List<byte>();
            public List<byte> RightMaxValues = new List<byte>();
            public List<byte> RightMinValues = new List<byte>();
            public List<byte> ColorValues = new List<byte>();

            public int ValueCount { get { return LeftMaxValues.Count; } }
        }

        public WaveDrawData()
        {
        }

        public void GetWaveData(AudioInfo.InfoData infoData)
        {
            // Returns with the old values kept when there is no info or no decoding stream can be
            // opened.
            if (infoData == null) { return; }

            var decode = BassEngine.GetDecodeStreamHandle(infoData.Filename);
            if (decode == 0) { return; }


            // Samples per bar: the sample count divided by Width and rounded up, then made even
            // unless it is 1. For example, 1,000,000 samples over 120 columns give 8334, and
            // 999,960 give 8333, lowered to 8332.
            var chunkSize = (int)Math.Ceiling((double)(infoData.SampleCount) / WaveDrawData.Config.Width);
            if (chunkSize % 2 != 0 && chunkSize != 1) { chunkSize -= 1; }

            // The read buffer holds chunkSize * 4 * ChannelCount floats, and each Decode call
            // fills part or all of it and produces one bar.
            var maxLength = chunkSize * 4 * infoData.ChannelCount;
            var peakdata = new float[maxLength];
            var success = false;
            int decoded = 0;

            float left_max, left_min, right_max, right_min;

            // Old bar values are cleared only once the stream has opened.
            _value.LeftMaxValues.Clear();
            _value.RightMaxValues.Clear();
            _value.LeftMinValues.Clear();
            _value.RightMinValues.Clear();
            _value.ColorValues.Clear();

            while (!success)
            {
                //バーの描画データを取得
                decoded = BassEngine.Decode(decode, ref peakdata);
                // A short read marks the last pass, but its data still becomes a bar, so even a
                // short file yields at least one bar.
                if (decoded < peakdata.Length) { success = true; }

                if (infoData.ChannelCount == 2)
                {
                    //ステレオ
                    left_max = 0;
                    left_min = 0;
                    right_max = 0;
                    right_min = 0;

                    // Stereo samples are interleaved, with left at even positions and right at odd
                    // positions.
                    for (int j = 0; j < decoded; j += 2)
                    {
                        left_max = Math.Max(left_max, peakdata[j]);
                        left_min = Math.Min(left_min, peakdata[j]);
                        right_max = Math.Max(right_max, peakdata[j + 1]);
                        right_min = Math.Min(right_min, peakdata[j + 1]);
                    }

                    left_max = Utility.Clamp(left_max, -1.0f, 1.0f);
                    left_min = Utility.Clamp(left_min, -1.0f, 1.0f);
                    right_max = Utility.Clamp(right_max, -1.0f, 1.0f);
                    right_min = Utility.Clamp(right_min, -1.0f, 1.0f);
                    
                    // The peaks start from 0, so max is at least 0 and min at most 0, and after
                    // clamping to -1..1 the byte casts stay within 0..255. The minimum is stored
                    // negated, as a positive depth; for example, max 0.5 and min -0.25 store 127
                    // and 63.
                    _value.LeftMaxValues.Add((byte)(255 * left_max));
                    _value.LeftMinValues.Add((byte)(255 * -left_min));
                    _value.RightMaxValues.Add((byte)(255 * right_max));
                    _value.RightMinValues.Add((byte)(255 * -right_min));
                }
                else
                {
                    //モノラル
                    left_max = 0;
                    left_min = 0;

                    // Any channel count other than 2 is scanned as one sequence, which leaves the
                    // right lists empty.
                    for (int j = 0; j < decoded; j++)
                    {
                        left_max = Math.Max(left_max, peakdata[j]);
                        left_min = Math.Min(left_min, peakdata[j]);
                    }

                    left_max = Utility.Clamp(left_max, -1.0f, 1.0f);
                    left_min = Utility.Clamp(left_min, -1.0f, 1.0f);

                    _value.LeftMaxValues.Add((byte)(255 * left_max));
                    _value.LeftMinValues.Add((byte)(255 * -left_min));
                }
            }

            //色データ取得
            const int fftSize = 2048;
            var fft = new float[fftSize];
            var colorValues = new List<byte>();
            // Rewinds the same stream so color scoring starts at the beginning.
            Bass.BASS_ChannelSetPosition(decode, 0);

            // Seeding length with one full block (2048 floats, 8192 bytes) makes the loop run at
            // least once, so colorValues never ends empty and the index lookups below stay in
            // range. Each pass reads a 4096-point FFT into 2048 bins and continues while the call
            // reports at least 8192. The last, shorter read is still scored.
            var length = fft.Length * sizeof(float);

            while (length >= fft.Length * sizeof(float))
            {
                length = Bass.BASS_ChannelGetData(decode, fft, (int)BASSData.BASS_DATA_FFT4096);

                var i = 0;
                double low = 0;
                double mid = 0;
                double high = 0;

                foreach (var value in fft)
                {
                    var v = (float)value;
                    // Frequency of bin i for a 4096-point FFT at the file's sample rate.
                    var freq = Un4seen.Bass.Utils.FFTIndex2Frequency(i, fftSize * 2, infoData.Rate);
                    i++;

                    var pow = v;
                    // Bins below -96 by Utility.GetDecibel are skipped entirely.
                    if (Utility.GetDecibel(v) < -96) { continue; }

                    // Bins up to 100 Hz count as low. From 1000 Hz up, a bin counts fully as high
                    // and adds a 1000/freq share to mid. In between it is split linearly, with low
                    // taking 1 - freq/1000 and mid taking freq/1000. For example, power p at 500
                    // Hz adds 0.5p to both low and mid, and at 2000 Hz it adds p to high and 0.5p
                    // to mid.
                    if (freq <= 100) { low += pow; }
                    else if (freq >= 1000)
                    {
                        high += pow;
                        mid += pow * (1000.0 / freq);
                    }
                    else
                    {
                        low += pow * (1.0 - freq / 1000.0);
                        mid += pow * (freq / 1000.0);
                    }
                }

                // The score is the mid and high weight divided by the total weighted power, scaled
                // to 0..255. The clamp keeps the ratio at most 1, and a block with no counted
                // power scores 0. For example, low 1, mid 1 and high 0 give 0.2 over 2, which
                // scores 25.
                double midHighPower = mid * 0.2 + high * 0.8;
                double powerSum = low + mid + high * 0.8;
                if (midHighPower > powerSum) { midHighPower = powerSum; }

                if (powerSum != 0) { colorValues.Add((byte)(255 * (midHighPower / powerSum))); }
                else { colorValues.Add((byte)0); }
            }

            // Color blocks and bars come from different read sizes, so each bar takes a
            // proportional position in the color list. With 120 bars and 300 colors, the first bar
            // gets index 2 and the last gets 300, clamped to 299.
            for (int chunk = 0; chunk < _value.LeftMaxValues.Count; chunk++)
            {
                //位置
                var index = (int)((colorValues.Count) * ((double)(chunk + 1) / _value.LeftMaxValues.Count));

                //取得できる色値がバーと不一致の場合は補正
                if (index >= colorValues.Count) { index = colorValues.Count - 1; }

                _value.ColorValues.Add(colorValues[index]);
            }

            // The decoding stream is freed before the repaint.
            if (decode != 0) { BassEngine.FreeStreamHandle(decode); }

            CreateWaveColorBuffer();
        }

        /// <summary>指定したDbらしい色値を返す</summary>
        private Color GetSpectrumColor(byte power)
        {
            byte Red = 0;
            byte Green = 0;
            byte Blue = 0;

            // Maps 0..255 onto a blue, cyan, green, yellow, red ramp in quarters of 63.75. Green
            // rises over the first quarter, blue falls over the second, red rises over the third
            // and green falls over the last. For example, 0 is pure blue, 128 is green with red 2,
            // and 255 is red.
            var rate = power / (double)255;

            if (power > 191.25) { Red = 255; }
            else if (power < 127.5) { Red = 0; }
            else { Red = (byte)(255 * ((rate - 0.5) / 0.25)); }

            if (power < 63.75) { Green = (byte)(1020 * rate); }
            else if (power > 191.25) { Green = (byte)(-1020 * rate + 1020); }
            else { Green = 255; }

            if (power > 127.5) { Blue = 0; }
            else if (power < 63.75) { Blue = 255; }
            else { Blue = (byte)(-1020 * rate + 510); }

            return Color.FromArgb(255, Red, Green, Blue);
        }

        public void CreateWaveColorBuffer()
        {
            // Every pixel starts as background, and the pixel at column x, row y is stored at y *
            // Width + x.
            _waveColorBuffer = Enumerable.Repeat(Config.BackgroundColorIndex, Config.Width * Config.Height).ToArray();

            // While updating, only the one-pixel frame is drawn, with no bars.
            if (_isUpdating)
            {
                for (int i = 0; i < Config.Width; i++)
                {
                    _waveColorBuffer[i] = Config.FrameColorIndex;
                    _waveColorBuffer[i + (Config.Height - 1) * Config.Width] = Config.FrameColorIndex;
                }

                for (int i = 0; i < Config.Height; i++)
                {
                    _waveColorBuffer[Config.Width * i] = Config.FrameColorIndex;
                    _waveColorBuffer[Config.Width * i + (Config.Width - 1)] = Config.FrameColorIndex;
                }
                return;
            }

            var originalWidth = _value.LeftMaxValues.Count;
            // At most Width bars are drawn; extra values are ignored, and fewer values leave the
            // right side blank.
            if (originalWidth > Config.Width) { originalWidth = Config.Width; }

            // If the lists are shorter than needed, the buffer stays all background.
            if (_value.LeftMaxValues.Count < originalWidth || _value.LeftMinValues.Count < originalWidth ||
                (_value.RightMaxValues.Count != 0 && (_value.RightMaxValues.Count < originalWidth || _value.RightMinValues.Count < originalWidth))) { return; }

            for (int i = 0; i < originalWidth; i++)
            {
                var maxLeft = 0;
                var minLeft = 0;
                var maxRight = 0;
                var minRight = 0;

                if (_value.RightMaxValues.Count != 0)
                {
                    // Stereo splits the height: left bars grow around row Height/4 and right bars
                    // around 3*Height/4, each scaled to Height/4 rows. With Height 32, a left max
                    // of 255 and a min of 128 fill rows 0 to 11 (from 8 - 8 up to 8 + 4). The zero
                    // lines fall on rows 7 and 23 and the center line on row 15.
                    maxLeft = Config.Height / 4 - (int)((float)(_value.LeftMaxValues[i]) / 255 * (Config.Height / 4));
                    minLeft = Config.Height / 4 + (int)((float)(_value.LeftMinValues[i]) / 255 * (Config.Height / 4));

                    maxRight = (Config.Height * 3 / 4) - (int)((float)(_value.RightMaxValues[i]) / 255 * (Config.Height / 4));
                    minRight = (Config.Height * 3 / 4) + (int)((float)(_value.RightMinValues[i]) / 255 * (Config.Height / 4));

                    for (int j = maxLeft; j < minLeft; j++)
                    {
                        var index = j * Config.Width + i;
                        // In spectral mode, a whole bar takes one color from its color value,
                        // turned into a ramp color and then back into a palette index, so
                        // ColorValues needs an entry for every drawn bar.
                        if (Config.UseSpectralColor) { _waveColorBuffer[index] = Config.GetColorIndex(GetSpectrumColor(_value.ColorValues[i])); }
                        else { _waveColorBuffer[index] = Config.WaveColorIndex; }
                    }

                    for (int j = maxRight; j < minRight; j++)
                    {
                        var index = j * Config.Width + i;
                        if (Config.UseSpectralColor) { _waveColorBuffer[index] = Config.GetColorIndex(GetSpectrumColor(_value.ColorValues[i])); }
                        else { _waveColorBuffer[index] = Config.WaveColorIndex; }
                    }

                    // The zero and center lines are written after the bars, so they show on top of
                    // them, but only in columns that have a bar.
                    _waveColorBuffer[((Config.Height / 4) - 1) * Config.Width + i] = Config.ZeroLineColorIndex;
                    _waveColorBuffer[((Config.Height * 3 / 4) - 1) * Config.Width + i] = Config.ZeroLineColorIndex;

                    _waveColorBuffer[((Config.Height / 2) - 1) * Config.Width + i] = Config.CenterLineColorIndex;
                }
                else
                {
                    // Mono uses the full height around row Height/2, scaled to Height/2 rows; with
                    // Height 32, a max of 255 reaches row 0.
                    maxLeft = Config.Height / 2 - (int)((float)(_value.LeftMaxValues[i]) / 255 * (Config.Height / 2));
                    minLeft = Config.Height / 2 + (int)((float)(_value.LeftMinValues[i]) / 255 * (Config.Height / 2));

                    for (int j = maxLeft; j < minLeft; j++)
                    {
                        var index = j * Config.Width + i;
                        if (Config.UseSpectralColor) { _waveColorBuffer[index] = Config.GetColorIndex(GetSpectrumColor(_value.ColorValues[i])); }
                        else { _waveColorBuffer[index] = Config.WaveColorIndex; }
                    }

                    _waveColorBuffer[((Config.Height / 2) * Config.Width + i) - 1] = Config.CenterLineColorIndex;
                }
              }

            // The frame is drawn last, over any bar pixels on the edges.
            for (int i = 0; i < Config.Width; i++)
            {
                _waveColorBuffer[i] = Config.FrameColorIndex;
                _waveColorBuffer[i + (Config.Height - 1) * Config.Width] = Config.FrameColorIndex;
            }

            for (int i = 0; i < Config.Height; i++)
            {
                _waveColorBuffer[Config.Width * i] = Config.FrameColorIndex;
                _waveColorBuffer[Config.Width * i + (Config.Width - 1)] = Config.FrameColorIndex;
            }

            //PeakMeterのアンチエイリアス
            if (Config.UseSpectralColor)
            {
                // Scans every pixel outside the top and bottom rows. A background pixel becomes
                // frame color when any of its four neighbours is a bar pixel, meaning any color
                // other than background, frame, center line or zero line. Frame color does not
                // count as a bar color, so pixels changed earlier in the scan do not spread the
                // outline further. The first and last columns are frame, so left and right
                // neighbours never wrap into another row.
                for (int i = Config.Width; i < _waveColorBuffer.Length - Config.Width; i++)
                {
                    if (_waveColorBuffer[i] == Config.BackgroundColorIndex)
                    {
                        if (_waveColorBuffer[i - 1] != Config.BackgroundColorIndex && _waveColorBuffer[i - 1] != Config.FrameColorIndex &&
                            _waveColorBuffer[i - 1] != Config.CenterLineColorIndex && _waveColorBuffer[i - 1] != Config.ZeroLineColorIndex)
                        { _waveColorBuffer[i] = Config.FrameColorIndex; }
                        else if (_waveColorBuffer[i + 1] != Config.BackgroundColorIndex && _waveColorBuffer[i + 1] != Config.FrameColorIndex &&
                            _waveColorBuffer[i + 1] != Config.CenterLineColorIndex && _waveColorBuffer[i + 1] != Config.ZeroLineColorIndex)
                        { _waveColorBuffer[i] = Config.FrameColorIndex; }
                        else if (_waveColorBuffer[i - Config.Width] != Config.BackgroundColorIndex && _waveColorBuffer[i - Config.Width] != Config.FrameColorIndex &&
                            _waveColorBuffer[i - Config.Width] != Config.CenterLineColorIndex && _waveColorBuffer[i - Config.Width] != Config.ZeroLineColorIndex)
                        { _waveColorBuffer[i] = Config.FrameColorIndex; }
                        else if (_waveColorBuffer[i + Config.Width] != Config.BackgroundColorIndex && _waveColorBuffer[i + Config.Width] != Config.FrameColorIndex &&
                            _waveColorBuffer[i + Config.Width] != Config.CenterLineColorIndex && _waveColorBuffer[i + Config.Width] != Config.ZeroLineColorIndex)
                        { _waveColorBuffer[i] = Config.FrameColorIndex; }
                    }
                }
            }
        }
    }
}
