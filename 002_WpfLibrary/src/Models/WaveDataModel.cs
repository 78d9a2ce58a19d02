/*
 * Keeps a decoded window of an audio file and draws it as a waveform in an 8-bit indexed bitmap.
 * OpenFile probes the file, opens a decode stream and loads the window from sample 0;
 * SetStartSample and SetWaveSize then move or resize that window, decoding only what they need,
 * and redraw after changing it. The window holds one column per sample in per-channel lists, with
 * _startSample and _endSample as its inclusive bounds and -1 for empty. UpdateWaveBitmap paints
 * those columns with palette indexes precomputed in the static Config settings, then raises a
 * change for WaveBitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfLibrary.Components;

namespace WpfLibrary.Models
{
    public class WaveDataModel : ModelBase
    {
        /// <summary>
        /// Holds the peak above and below zero for one drawn column; a single sample fills only the
        /// side matching its sign, so the other side stays 0.
        /// </summary>
        public class MaxMinValue
        {
            public float MaxValue = 0.0f;
            public float MinValue = 0.0f;

            public MaxMinValue()
            {
            }

            public MaxMinValue(float max, float min)
            {
                MaxValue = max;
                MinValue = min;
            }

            /// <summary>
            /// Example: 0.4 gives Max 0.4 and Min 0; -0.3 gives Max 0 and Min -0.3; exactly 0
            /// leaves both at 0, which draws no bar.
            /// </summary>
            public MaxMinValue(float val)
            {
                if (val > 0)
                {
                    MaxValue = val;
                }
                else if (val < 0)
                {
                    MinValue = val;
                }
            }

            public void Set(MaxMinValue maxMinValue)
            {
                MaxValue = maxMinValue.MaxValue;
                MinValue = maxMinValue.MinValue;
            }

            /// <summary>
            /// Both sides are cleared first so a value of the other sign left from before does not
            /// remain.
            /// </summary>
            public void Set(float val)
            {
                MaxValue = 0.0f;
                MinValue = 0.0f;
                if (val > 0)
                {
                    MaxValue = val;
                }
                else if (val < 0)
                {
                    MinValue = val;
                }
            }
        }

        /// <summary>
        /// Static settings shared by every model; each colour keeps a palette index beside it,
        /// which its setter recomputes so the drawing code reads ready bytes.
        /// </summary>
        public static class Config
        {
            // Settings
            public static string CacheDirectory = string.Empty;
            public static bool UseCache = true;
            public static float SilenceLevel = 0.1f;

            public static System.Windows.Media.Color TextColorNomal = System.Windows.Media.Colors.Black;
            public static System.Windows.Media.Color TextColorReference = System.Windows.Media.Colors.Blue;
            public static System.Windows.Media.Color GainTextColorNomal = System.Windows.Media.Colors.Black;
            public static System.Windows.Media.Color GainTextColorPeakOver = System.Windows.Media.Colors.Red;
            
            private static System.Windows.Media.Color _waveColor = System.Windows.Media.Color.FromArgb(255, 31, 157, 21);
            public static System.Windows.Media.Color WaveColor 
            {
                get { return _waveColor; }
                set { 
                    _waveColor = value;
                    _waveColorIndex = GetColorIndex(_waveColor);
                }
            }

            /// <summary>
            /// Static initializers run in textual order, so each index field must stay below its
            /// colour field; placed above it, the index would be computed from default(Color).
            /// </summary>
            private static byte _waveColorIndex = GetColorIndex(_waveColor);
            public static byte WaveColorIndex
            {
                get { return _waveColorIndex; }
            }

            private static System.Windows.Media.Color _gainUpWaveColor = System.Windows.Media.Color.FromArgb(255, 255, 106, 0);
            public static System.Windows.Media.Color GainUpWaveColor 
            {
                get { return _gainUpWaveColor; }
                set { 
                    _gainUpWaveColor = value;
                    _gainUpWaveColorIndex = GetColorIndex(_gainUpWaveColor);
                }
            }

            private static byte _gainUpWaveColorIndex = GetColorIndex(_gainUpWaveColor);
            public static byte GainUpWaveColorIndex
            {
                get { return _gainUpWaveColorIndex; }
            }

            private static System.Windows.Media.Color _gainDownWaveColor = System.Windows.Media.Colors.YellowGreen;
            public static System.Windows.Media.Color GainDownWaveColor 
            {
                get { return _gainDownWaveColor; }
                set { 
                    _gainDownWaveColor = value;
                    _gainDownWaveColorIndex = GetColorIndex(_gainDownWaveColor);
                }
            }

            private static byte _gainDownWaveColorIndex = GetColorIndex(_gainDownWaveColor);
            public static byte GainDownWaveColorIndex
            {
                get { return _gainDownWaveColorIndex; }
            }

            private static System.Windows.Media.Color _backgroundColor = System.Windows.Media.Colors.White;
            public static System.Windows.Media.Color BackgroundColor 
            {
                get { return _backgroundColor; }
                set { 
                    _backgroundColor = value;
                    _backgroundColorIndex = GetColorIndex(_backgroundColor);
                }
            }

            private static byte _backgroundColorIndex = GetColorIndex(_backgroundColor);
            public static byte BackgroundColorIndex
            {
                get { return _backgroundColorIndex; }
            }

            private static System.Windows.Media.Color _outsizeBackgroundColor = System.Windows.Media.Colors.LightGray;
            public static System.Windows.Media.Color OutsizeBackgroundColor 
            {
                get { return _outsizeBackgroundColor; }
                set { 
                    _outsizeBackgroundColor = value;
                    _outsizeBackgroundColorIndex = GetColorIndex(_outsizeBackgroundColor);
                }
            }

            private static byte _outsizeBackgroundColorIndex = GetColorIndex(_outsizeBackgroundColor);
            public static byte OutsizeBackgroundColorIndex
            {
                get { return _outsizeBackgroundColorIndex; }
            }

            private static System.Windows.Media.Color _playingWaveColor = System.Windows.Media.Colors.Purple;
            public static System.Windows.Media.Color PlayingWaveColor 
            {
                get { return _playingWaveColor; }
                set { 
                    _playingWaveColor = value;
                    _playingWaveColorIndex = GetColorIndex(_playingWaveColor);
                }
            }

            private static byte _playingWaveColorIndex = GetColorIndex(_playingWaveColor);
            public static byte PlayingWaveColorIndex
            {
                get { return _playingWaveColorIndex; }
            }

            private static System.Windows.Media.Color _zeroLineColor = System.Windows.Media.Colors.DarkGray;
            public static System.Windows.Media.Color ZeroLineColor 
            {
                get { return _zeroLineColor; }
                set { 
                    _zeroLineColor = value;
                    _zeroLineColorIndex = GetColorIndex(_zeroLineColor);
                }
            }

            private static byte _zeroLineColorIndex = GetColorIndex(_zeroLineColor);
            public static byte ZeroLineColorIndex
            {
                get { return _zeroLineColorIndex; }
            }

            private static System.Windows.Media.Color _centerLineColor = System.Windows.Media.Colors.WhiteSmoke;
            public static System.Windows.Media.Color CenterLineColor 
            {
                get { return _centerLineColor; }
                set { 
                    _centerLineColor = value;
                    _centerLineColorIndex = GetColorIndex(_centerLineColor);
                }
            }

            private static byte _centerLineColorIndex = GetColorIndex(_centerLineColor);
            public static byte CenterLineColorIndex
            {
                get { return _centerLineColorIndex; }
            }

            private static System.Windows.Media.Color _positionBarColor = System.Windows.Media.Colors.OrangeRed;
            public static System.Windows.Media.Color PositionBarColor 
            {
                get { return _positionBarColor; }
                set { 
                    _positionBarColor = value;
                    _positionBarColorIndex = GetColorIndex(_positionBarColor);
                }
            }

            private static byte _positionBarColorIndex = GetColorIndex(_positionBarColor);
            public static byte PositionBarColorIndex
            {
                get { return _positionBarColorIndex; }
            }

            private static System.Windows.Media.Color _regionBarColor = System.Windows.Media.Colors.Blue;
            public static System.Windows.Media.Color RegionBarColor 
            {
                get { return _regionBarColor; }
                set { 
                    _regionBarColor = value;
                    _regionBarColorIndex = GetColorIndex(_regionBarColor);
                }
            }

            private static byte _regionBarColorIndex = GetColorIndex(_regionBarColor);
            public static byte RegionBarColorIndex
            {
                get { return _regionBarColorIndex; }
            }

            /// <summary>
            /// Maps a colour into a 256-entry index with 3 bits of red, 3 of green and 2 of blue.
            /// </summary>
            private static byte GetColorIndex(Color color)
            {
                return Utility.GetColorIndex256(color);
            }
        }

        // Model
        private List<MaxMinValue> _valuesLeft = new List<MaxMinValue>();
        /// <summary>
        /// The left list holds one entry per column for the first or only channel; this right list
        /// is filled only when the file has exactly two channels, and both are cut and extended
        /// together.
        /// </summary>
        private List<MaxMinValue> _valuesRight = new List<MaxMinValue>();

        private WpfLibrary.Components.AudioInfo.InfoData _info = null;

        /// <summary>
        /// Handle of the decode stream; 0 means no file is open, and the resize, scroll and read
        /// methods check it first.
        /// </summary>
        private int _streamHandle = 0;

        /// <summary>
        /// Inclusive sample indexes of the first and last held columns; -1 in either marks that
        /// nothing is loaded, which makes SetStartSample decode afresh. Example: 800 columns read
        /// from sample 0 give 0 and 799.
        /// </summary>
        private long _startSample = -1;
        private long _endSample = -1;

        private uint _horizonalZoom = 1;
        private float _verticalZoom = 1.0f;

        /// <summary>
        /// Size of the bitmap in pixels; with one sample per column the width is also the number of
        /// samples the window tries to hold.
        /// </summary>
        private int _waveWidth = 800;
        private int _waveHeight = 300;

        /// <summary>
        /// Indexed8 with the 256-colour halftone palette, so each pixel is one palette index byte
        /// and a row is _waveWidth bytes.
        /// </summary>
        private WriteableBitmap _waveBitmap = null;

        /// <summary>
        /// Falls back to an empty string, and SampleCount to 0, while no file info is loaded.
        /// </summary>
        public string Filename
        {
            get { return (_info != null ? _info.Filename : string.Empty); }
        }

        public long SampleCount
        {
            get { return (_info != null ? _info.SampleCount : 0); }
        }

        public int StreamHandle
        {
            get { return _streamHandle; }
        }

        /// <summary>
        /// SetStartSample runs only for a different value, so assigning the current start does not
        /// redraw; calling SetStartSample directly does.
        /// </summary>
        public long StartSample
        {
            get { return _startSample; }
            set
            {
                if (_startSample != value)
                {
                    SetStartSample(value);
                }
            }
        }

        public long EndSample
        {
            get { return _endSample; }
        }

        public uint HorizonalZoom
        {
            get { return _horizonalZoom; }
            set
            {
                if (_horizonalZoom != value)
                {
                    _horizonalZoom = value;
                }
            }
        }

        /// <summary>
        /// Sample values are multiplied by this before being mapped to rows, so 2.0 makes a 0.5
        /// peak reach the edge of its channel area; a change redraws at once.
        /// </summary>
        public float VerticalZoom
        {
            get { return _verticalZoom; }
            set
            {
                if (_verticalZoom != value)
                {
                    _verticalZoom = value;
                    UpdateWaveBitmap();
                }
            }
        }

        public int WaveWidth { get { return _waveWidth; } }
        public int WaveHeight { get { return _waveHeight; } }

        public WriteableBitmap WaveBitmap { get { return _waveBitmap; } }

        /// <summary>
        /// The first bitmap uses the default 800 by 300 size at 96 dpi; OpenFile and resizing
        /// replace it.
        /// </summary>
        public WaveDataModel()
        {
            _waveBitmap = new WriteableBitmap(_waveWidth, _waveHeight, 96, 96, PixelFormats.Indexed8, BitmapPalettes.Halftone256);
        }

        /// <summary>
        /// The file is probed before the current stream is closed, so a file that cannot be read
        /// leaves the old stream and its info as they were.
        /// </summary>
        public bool OpenFile(string filename)
        {
            WpfLibrary.Components.AudioInfo.InfoData info = WpfLibrary.Components.AudioInfo.GetAudioInfo(filename);

            if (info != null)
            {
                CloseFile();
                _info = info;
                // The bitmap is made again at the current size, which may have changed while no
                // file was open.
                _waveBitmap = new WriteableBitmap(_waveWidth, _waveHeight, 96, 96, PixelFormats.Indexed8, BitmapPalettes.Halftone256);

                _streamHandle = WpfLibrary.Components.BassEngine.GetDecodeStreamHandle(filename);

                // The bounds are -1 here, from the field defaults or from CloseFile, so this takes
                // the full-decode branch of SetStartSample and loads and draws the first window.
                SetStartSample(0);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing unless a stream is open; otherwise frees it and returns the model to its
        /// empty state with -1 bounds, while the last bitmap is kept.
        /// </summary>
        public void CloseFile()
        {
            if (_streamHandle != 0)
            {
                WpfLibrary.Components.BassEngine.FreeStreamHandle(_streamHandle);
                _streamHandle = 0;
                _info = null;
                _startSample = -1;
                _endSample = -1;
                _valuesLeft.Clear();
                _valuesRight.Clear();
            }
        }

        /// <summary>
        /// With no stream, only stores the size for the next OpenFile. With a stream, it trims or
        /// extends the held columns at the end so the window start stays put, then makes a new
        /// bitmap and redraws; a change of height alone keeps the columns and only redraws.
        /// </summary>
        public void SetWaveSize(int width, int height)
        {
            if (_streamHandle == 0)
            {
                _waveWidth = width;
                _waveHeight = height;
            }
            else
            {
                // Do nothing
                if (_waveWidth == width && _waveHeight == height)
                {
                    return;
                }
                else if (width <= 0 || height <= 0)
                {
                    // Non-positive sizes are ignored while a file is open, and the size is left as
                    // it was.
                    return;
                }
                else if (_waveWidth > width)
                {
                    // Only the columns held past the new width are dropped; a short file or the
                    // end of the file may hold fewer columns than the old width.
                    int removeCount = Math.Max(_valuesLeft.Count - width, 0);
                    _valuesLeft.RemoveRange(_valuesLeft.Count - removeCount, removeCount);
                    // The right list is trimmed only for two channels, since only then was it
                    // filled.
                    if (_info.ChannelCount == 2)
                    {
                        _valuesRight.RemoveRange(_valuesRight.Count - removeCount, removeCount);
                    }
                    // Example: 800 held columns ending at sample 799 shrunk to width 600 drop 200
                    // and end at 599.
                    _endSample -= removeCount;
                }
                else if (_waveWidth < width)
                {
                    // ReadStream replaces both arrays through ref, so the size given here is not
                    // what holds the result.
                    float[] tmpValuesLeft = new float[width - _waveWidth / 4];
                    float[] tmpValuesRight = new float[width - _waveWidth / 4];

                    // Only the growth is read, starting just after the last held sample. Example:
                    // width 800 to 1000 with the window at 0..799 reads 200 samples from 800,
                    // ending at 999.
                    long count = ReadStream(_endSample + 1, width - _waveWidth, ref tmpValuesLeft, ref tmpValuesRight);
                    if (_info.ChannelCount == 2)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                            _valuesRight.Add(new MaxMinValue(tmpValuesRight[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                        }
                    }
                    // The end moves by the samples actually read, which are fewer than the growth
                    // near the end of the file.
                    _endSample += count;
                }
                // A new bitmap is made because a WriteableBitmap keeps the pixel size it was
                // created with.
                _waveWidth = width;
                _waveHeight = height;
                _waveBitmap = new WriteableBitmap(_waveWidth, _waveHeight, 96, 96, PixelFormats.Indexed8, BitmapPalettes.Halftone256);
                UpdateWaveBitmap();
            }
        }

        /// <summary>
        /// Works like SetWaveSize, except that growing decodes the whole new width again from the
        /// window start instead of only the added part.
        /// </summary>
        public void SetWaveSize2(int width, int height)
        {
            if (_streamHandle == 0)
            {
                _waveWidth = width;
                _waveHeight = height;
            }
            else
            {
                // Do nothing
                if (_waveWidth == width && _waveHeight == height)
                {
                    return;
                }
                else if (width <= 0 || height <= 0)
                {
                    return;
                }
                else if (_waveWidth > width)
                {
                    int removeCount = Math.Max(_valuesLeft.Count - width, 0);
                    _valuesLeft.RemoveRange(_valuesLeft.Count - removeCount, removeCount);
                    if (_info.ChannelCount == 2)
                    {
                        _valuesRight.RemoveRange(_valuesRight.Count - removeCount, removeCount);
                    }
                    _endSample -= removeCount;
                }
                else if (_waveWidth < width)
                {
                    float[] tmpValuesLeft = new float[width - _waveWidth / 4];
                    float[] tmpValuesRight = new float[width - _waveWidth / 4];

                    // Example: window 100..899 grown to width 1000 reads from 100, and the end
                    // becomes 1099 if 1000 samples come back.
                    long count = ReadStream(_startSample, width, ref tmpValuesLeft, ref tmpValuesRight);
                    _valuesLeft = new List<MaxMinValue>();
                    _valuesRight = new List<MaxMinValue>();
                    if (_info.ChannelCount == 2)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                            _valuesRight.Add(new MaxMinValue(tmpValuesRight[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                        }
                    }
                    _endSample = _startSample + count - 1;
                }
                _waveWidth = width;
                _waveHeight = height;
                _waveBitmap = new WriteableBitmap(_waveWidth, _waveHeight, 96, 96, PixelFormats.Indexed8, BitmapPalettes.Halftone256);
                UpdateWaveBitmap();
            }
        }

        /// <summary>
        /// Moves the window to start at startSample. When the new start is past the held range,
        /// before the current start, or nothing is loaded, the window is decoded again; when it
        /// moves forward inside the range, the leading columns are dropped and only the new tail is
        /// decoded.
        /// </summary>
        public void SetStartSample(long startSample)
        {
            if (_streamHandle == 0)
            {
                return;
            }
            else
            {
                float[] tmpValuesLeft = new float[_waveWidth / 4];
                float[] tmpValuesRight = new float[_waveWidth / 4];

                // Any case not covered here or in the forward branch (the same start) keeps the
                // current values and only redraws.
                if (_startSample == -1 || _endSample == -1 || startSample > _endSample || startSample < _startSample)
                {
                    // Restart reading
                    long count = ReadStream(startSample, _waveWidth, ref tmpValuesLeft, ref tmpValuesRight);
                    // New lists replace the old ones, so nothing from the previous window is kept.
                    // Example: window 0..799 moved to 2000 decodes from 2000 and ends at 2799.
                    _valuesLeft = new List<MaxMinValue>();
                    _valuesRight = new List<MaxMinValue>();
                    if (_info.ChannelCount == 2)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                            _valuesRight.Add(new MaxMinValue(tmpValuesRight[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                        }
                    }
                    _startSample = startSample;
                    // When the read stops at the end of the file, count is smaller and the end is
                    // the last sample actually read; a count of 0 leaves the end one before the
                    // start.
                    _endSample = _startSample + count - 1;
                }
                else if (startSample > _startSample)
                {
                    // Next page
                    int s = (int)(startSample - _startSample);
                    // startSample is at most _endSample here, so the shift is smaller than the
                    // held column count and the removal stays in range. Example: window 0..799
                    // moved to 100 drops 100 leading columns, then reads 800..899, giving
                    // 100..899.
                    _valuesLeft.RemoveRange(0, s);
                    if (_info.ChannelCount == 2)
                    {
                        _valuesRight.RemoveRange(0, s);
                    }
                    // The added samples start right after the held ones, which keeps the columns
                    // contiguous.
                    long count = ReadStream(_endSample + 1, s, ref tmpValuesLeft, ref tmpValuesRight);
                    if (_info.ChannelCount == 2)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                            _valuesRight.Add(new MaxMinValue(tmpValuesRight[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                        }
                    }
                    _startSample = startSample;
                    // The end moves by the samples read, so near the file end fewer columns than
                    // the width are held; UpdateWaveBitmap paints the rest with
                    // OutsizeBackgroundColorIndex.
                    _endSample += count;
                }
                UpdateWaveBitmap();
                System.Console.WriteLine("start:" + _startSample);
            }
        }

        /// <summary>
        /// Always decodes a full window from startSample without reusing held columns, then
        /// redraws.
        /// </summary>
        public void SetStartSample2(long startSample)
        {
            if (_streamHandle == 0)
            {
                return;
            }
            else
            {
                float[] tmpValuesLeft = new float[_waveWidth / 4];
                float[] tmpValuesRight = new float[_waveWidth / 4];

                // Restart reading
                long count = ReadStream(startSample, _waveWidth, ref tmpValuesLeft, ref tmpValuesRight);
                _valuesLeft = new List<MaxMinValue>();
                _valuesRight = new List<MaxMinValue>();
                if (_info.ChannelCount == 2)
                {
                    for (int i = 0; i < count; i++)
                    {
                        _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                        _valuesRight.Add(new MaxMinValue(tmpValuesRight[i]));
                    }
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        _valuesLeft.Add(new MaxMinValue(tmpValuesLeft[i]));
                    }
                }
                _startSample = startSample;
                _endSample = _startSample + count - 1;
                UpdateWaveBitmap();
            }
        }

        /// <summary>
        /// Decodes from startSample into a float buffer sized from length, splits the interleaved
        /// values into per-channel arrays and returns the number of sample frames read; it gives 0
        /// when no file is open.
        /// </summary>
        private long ReadStream(long startSample, long length, ref float[] leftValues, ref float[] rightValues)
        {
            long start = DateTime.Now.Ticks;

            if (_info == null || _streamHandle == 0)
            {
                return 0;
            }
            else
            {
                long byteCount = 0;
                long retCount = 0;

                float[] buff = new float[4 * length * _info.ChannelCount];

                // The start is passed as a byte position: sample index times channel count times 4
                // bytes per 32-bit float. Example: stereo sample 100 starts at byte 800.
                byteCount = WpfLibrary.Components.BassEngine.Decode(_streamHandle, startSample * _info.ChannelCount * 4, ref buff);

                // The returned byte count divided by 4 gives the number of floats read, counting
                // both channels.
                retCount = byteCount / 4;

                leftValues = new float[retCount];
                rightValues = new float[retCount];

                if (_info.ChannelCount == 2)
                {
                    // Stereo
                    int j = 0;
                    // Example: floats L0 R0 L1 R1 give left [L0, L1] and right [R0, R1]; 1600
                    // floats give 800 frames.
                    for (int i = 0; i < retCount; i += 2)
                    {
                        leftValues[j] = buff[i];
                        rightValues[j] = buff[i + 1];
                        j++;
                    }
                }
                else
                {
                    // Monoral
                    for (int i = 0; i < retCount; i++)
                    {
                        leftValues[i] = buff[i];
                    }
                }
                System.Console.WriteLine("Read Stream:" + (DateTime.Now.Ticks - start).ToString());
                // Dividing by the channel count turns floats into frames, which callers use as the
                // number of columns added.
                return retCount / _info.ChannelCount;
            }
        }

        /// <summary>
        /// Builds the whole picture in a byte array of palette indexes, with pixel (i, j) at j *
        /// _waveWidth + i, then copies it into the bitmap in one call.
        /// </summary>
        private void UpdateWaveBitmap()
        {
            byte[] rawPixels = Enumerable.Repeat<byte>(Config.BackgroundColorIndex, _waveWidth * _waveHeight).ToArray();

            int width = _valuesLeft.Count;

            // Columns without data, from a short file or the end of the file, are painted with
            // OutsizeBackgroundColorIndex over their full height.
            if (width > _waveWidth)
            {
                width = _waveWidth;
            }
            else if (width < _waveWidth)
            {
                for (int i = width; i < _waveWidth; i++)
                {
                    for (int j = 0; j < _waveHeight; j++)
                    {
                        int index = j * _waveWidth + i;
                        rawPixels[index] = Config.OutsizeBackgroundColorIndex;
                    }

                }
            }

            for (int i = 0; i < width; i++)
            {
                int top = 0;
                int btm = 0;
                int top2 = 0;
                int btm2 = 0;

                if (_info.ChannelCount == 2)
                {
                    // Stereo uses the top half for the left channel and the bottom half for the
                    // right, each centred a quarter of the height into its half. Example: height
                    // 300, zoom 1 and a 0.5 peak give top (1 - 0.5) * 75 = 37, and a -0.5 low
                    // gives 112.
                    top = (int)((1.0f - _valuesLeft[i].MaxValue * _verticalZoom) * (_waveHeight / 4));
                    btm = (int)((1.0f - _valuesLeft[i].MinValue * _verticalZoom) * (_waveHeight / 4));

                    // Values pushed past the half by zoom are clamped: a 1.2 peak gives -15 and is
                    // drawn from row 0, and lows stop at row 149 so the left channel stays out of
                    // the right half.
                    if (top < 0)
                    {
                        top = 0;
                    }
                    if (btm > _waveHeight / 2 - 1)
                    {
                        btm = _waveHeight / 2 - 1;
                    }

                    // The right channel uses the same scale shifted down by half the height, so
                    // the example above spans rows 187 to 262.
                    top2 = (int)((1.0f - _valuesRight[i].MaxValue * _verticalZoom) * (_waveHeight / 4) + (_waveHeight / 2));
                    btm2 = (int)((1.0f - _valuesRight[i].MinValue * _verticalZoom) * (_waveHeight / 4) + (_waveHeight / 2));

                    if (top2 < (_waveHeight / 2))
                    {
                        top2 = (_waveHeight / 2);
                    }
                    if (btm2 > _waveHeight - 1)
                    {
                        btm2 = _waveHeight - 1;
                    }

                    // The range excludes btm, so a column whose peaks are both 0 gives top equal
                    // to btm and draws nothing.
                    for (int j = top; j < btm; j++)
                    {
                        int index = j * _waveWidth + i;
                        rawPixels[index] = Config.WaveColorIndex;
                    }
                    for (int j = top2; j < btm2; j++)
                    {
                        int index = j * _waveWidth + i;
                        rawPixels[index] = Config.WaveColorIndex;
                    }
                    // The lines are drawn after the wave so they stay visible through it; with
                    // height 300 the zero lines fall on rows 74 and 224 and the divider between
                    // channels on row 149.
                    rawPixels[((_waveHeight/4) - 1) * _waveWidth + i] = Config.ZeroLineColorIndex;
                    rawPixels[((3 * _waveHeight/4) - 1) * _waveWidth + i] = Config.ZeroLineColorIndex;
                    rawPixels[((_waveHeight/2) - 1) * _waveWidth + i] = Config.CenterLineColorIndex;
                }
                else
                {
                    // Mono uses the full height with its zero at half the height. Example: height
                    // 300 and a 0.5 peak give top 75; a -0.5 low gives 225.
                    top = (int)((1.0f - _valuesLeft[i].MaxValue * _verticalZoom) * (_waveHeight / 2));
                    btm = (int)((1.0f - _valuesLeft[i].MinValue * _verticalZoom) * (_waveHeight / 2));

                    if (top < 0)
                    {
                        top = 0;
                    }
                    if (btm > _waveHeight - 1)
                    {
                        btm = _waveHeight - 1;
                    }

                    for (int j = top; j < btm; j++)
                    {
                        int index = j * _waveWidth + i;
                        rawPixels[index] = Config.WaveColorIndex;
                    }
                    rawPixels[(_waveHeight / 2) * _waveWidth + i - 1] = Config.CenterLineColorIndex;
                }
            }
            // A full-height bar marks each column whose sample index is a multiple of 100; it is
            // drawn last so it covers the wave, and it also runs over columns without data.
            for (int i = 0; i < _waveWidth; i++)
            {
                if ((_startSample+i) % 100 == 0)
                {
                    for (int j = 0; j < _waveHeight; j++)
                    {
                        int index = j * _waveWidth + i;
                        rawPixels[index] = Config.PositionBarColorIndex;
                    }
                }
            }
            // The stride is _waveWidth because each Indexed8 pixel is one byte.
            _waveBitmap.WritePixels(new Int32Rect(0, 0, _waveWidth, _waveHeight), rawPixels, _waveWidth, 0);
            // Raised on every redraw, so bindings also pick up the new bitmap object after
            // SetWaveSize replaces it.
            OnPropertyChanged("WaveBitmap");
        }
    }
}
