/*
 * Draws a bar spectrum into an 8-bit indexed bitmap, with one vertical bar per FFTData entry. Each
 * bar jumps up to a new higher value and otherwise sinks by LineFallSpeed per DrawFFT call. Each
 * size change of the rectangle rebuilds the bitmap, the bar count, the data array and the bar
 * heights. DrawFFT depends on that rebuild, because _bitmap stays null until it runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfLibrary.Components;

namespace WpfLibrary.UserControls {
    public partial class FFTImage : UserControl {
        /// <summary>
        /// Only a palette index is kept, computed by Utility.GetColorIndex256.
        /// </summary>
        public Color LineColor { set { _lineColorIndex = Utility.GetColorIndex256(value); } }
        public float[] FFTData { get { return _fftData; } set { _fftData = value; } }
        /// <summary>
        /// The setters here ignore zero or negative values. Changing the width or interval does not
        /// change LineCount until the next size change.
        /// </summary>
        public int LineFallSpeed { get { return _lineFallSpeed; } set { if (0 < value) { _lineFallSpeed = value; } } }
        public int LineCount { get { return _lineCount; } }
        public int LineWidth { get { return _lineWidth; } set { if (0 < value) { _lineWidth = value; } } }
        public int LineInterval { get { return _lineInterval; } set { if (0 < value) { _lineInterval = value; } } }
        public bool IsSilent { get { return _isSilent; } }

        private List<int> _lineHeightList = new List<int>();
        private WriteableBitmap _bitmap = null;
        private Byte[] _colorBuffer = null;
        private Byte _lineColorIndex = 81;
        private float[] _fftData = new float[0];
        private int _lineFallSpeed = 2;
        private int _lineCount = 0;
        private int _lineWidth = 2;
        private int _lineInterval = 1;
        private bool _isSilent = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FFTImage() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Set Line.
        /// </summary>
        private void SetLine() {
            // The bitmap is at least 1×1 and uses one byte per pixel, indexed into the
            // Halftone256Transparent palette.
            _bitmap = new WriteableBitmap(Math.Max(1, (Int32)fftRectangle.ActualWidth), Math.Max(1, (Int32)fftRectangle.ActualHeight), 96, 96,
                                           PixelFormats.Indexed8, System.Windows.Media.Imaging.BitmapPalettes.Halftone256Transparent);
            // This keeps a 4-pixel margin, 2 pixels on each side. For a width of 100, a line width
            // of 2 and an interval of 1, floor(96 / 3) gives 32 bars.
            _lineCount = Math.Max(0, (Int32)Math.Floor((fftRectangle.ActualWidth - 4) / (_lineWidth + _lineInterval)));
            // Any FFTData array set earlier is replaced by a zeroed array with one entry per bar.
            _fftData = new float[_lineCount];
            _lineHeightList.Clear();

            for (Int32 i = 0; i < _lineCount; i++) {
                _lineHeightList.Add(0);
            }
        }

        /// <summary>
        /// FFTのラインをレンダリングする。
        /// </summary>
        /// <returns>無音: false , 何か入ってる : true をかえす</returns>
        public bool DrawFFT() {
            Int32 height;
            double maxHeight = fftRectangle.ActualHeight;

            // Every pixel starts as palette index 255, the background. Bars are then painted over
            // it.
            _colorBuffer = Enumerable.Repeat<byte>(255, (Int32)(this._bitmap.Width * this._bitmap.Height)).ToArray();

            for (Int32 i = 0; i < _lineHeightList.Count; i++) {
                // Bars with no matching data entry are treated as height 0, so they fall.
                if (i < _fftData.Length) {
                    height = (Int32)(maxHeight * _fftData[i]);
                } else {
                    height = 0;
                }

                // The height is capped at 2 pixels less than the rectangle height.
                if (maxHeight - 2 < height) {
                    height = (Int32)maxHeight - 2;
                }

                // A bar rises to a higher value at once. A lower value makes it fall by
                // LineFallSpeed, clamped at 0. With a height of 100 and data of 0.5, the bar is
                // 50; if the next data is 0.1, it drops to 48, not 10.
                if (_lineHeightList[i] <= height) {
                    _lineHeightList[i] = height;
                } else {
                    _lineHeightList[i] -= _lineFallSpeed;
                    if (_lineHeightList[i] < 0) {
                        _lineHeightList[i] = 0;
                    }
                }

                // Rows are filled from the bar's top down to the second-to-last row, so the bottom
                // row stays background.
                for (Int32 j = (Int32)(maxHeight - this._lineHeightList[i]); j < (Int32)this._bitmap.Height - 1; j++) {
                    for (Int32 w = 0; w < _lineWidth; w++) {
                        // The stride equals the width because each pixel is one byte. With a line
                        // width of 2 and an interval of 1, bar 3 covers columns 11 and 12.
                        this._colorBuffer[j * (Int32)this._bitmap.Width + 2 + i * (_lineWidth + _lineInterval) + w] = _lineColorIndex;
                    }
                }
            }

            this._bitmap.WritePixels(new Int32Rect(0, 0, (Int32)this._bitmap.Width, (Int32)this._bitmap.Height), this._colorBuffer, (Int32)this._bitmap.Width, 0);
            lineImage.Source = this._bitmap;


            // The result, also stored in IsSilent, reflects the decaying bar heights rather than
            // the raw data, so it reports sound until every bar has fallen to 0.
            foreach (var line in _lineHeightList) {
                if (line != 0) {
                    _isSilent = false;
                    return true;
                }
            }
            _isSilent = true;
            return false;
        }

        /// <summary>
        /// Size Change Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fftRectangle_SizeChanged(object sender, SizeChangedEventArgs e) {
            // The bar layout depends on the rectangle size, so the whole layout is rebuilt here.
            SetLine();
        }
    }
}
