/*
 * Draws a 38-bar level meter on a WinForms panel over a cached gradient background with a
 * one-pixel frame. MakeBMP builds that background at the panel's current size, and DrawPanel
 * rebuilds it and shows it whenever the panel is constructed or resized. Each DrawFFT call copies
 * the cached background into a fresh BackgroundImage and draws every bar from _fftFallOff.
 * _fftFallOff persists between calls, so bars jump up to new peaks but drop slowly. Both overloads
 * share that array and the NoFFTData flag, so callers can mix them freely.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace UtilityLibrary
{
    public class FFTPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Cached background holding the gradient fill and frame; it is rebuilt only by MakeBMP and
        /// copied under the bars on every draw.
        /// </summary>
        private Bitmap _bmp;

        //----------------------------------------------------
        //  LINEFAL_SPEED  :   落ちる速さ
        //----------------------------------------------------
        private const int LINEFALL_SPEED = 2;
        /// <summary>
        /// Number of bars; the draw loops read exactly this many entries from peakData unless
        /// noPeakData is true.
        /// </summary>
        private const int PEAK_DATA_COUNT = 38;

        /// <summary>
        /// True until a draw leaves some bar above zero, and true again once every bar has fallen
        /// to zero.
        /// </summary>
        public bool NoFFTData
        {
            get
            {
                return _noFFTData;
            }
        }

        /// <summary>
        /// Height in pixels currently shown for each bar; it carries over between DrawFFT calls and
        /// produces the falling effect.
        /// </summary>
        int[] _fftFallOff = new int[PEAK_DATA_COUNT];

        Color _startColor = Color.FromArgb(214, 219, 191);

        Color _endColor = Color.FromArgb(254, 255, 232);

        Color _frameColor = Color.DarkGray;

        Color _barColor = Color.FromArgb(145, 175, 145);

        LinearGradientMode GradientMode = LinearGradientMode.Vertical;

        /// <summary>
        /// Bar colour, matching _barColor.
        /// </summary>
        Pen _pen = new Pen(Color.FromArgb(145, 175, 145));

        bool _noFFTData = true;

        /// <summary>
        /// Background is built once at the default control size here and rebuilt by DrawPanel on
        /// each later resize.
        /// </summary>
        public FFTPanel()
        {
            MakeBMP();
            // Double buffering plus user painting keeps the frequent BackgroundImage swaps from
            // flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            DrawPanel();

            this.Resize += new EventHandler(FFTPanel_Resize);
        }

        private void FFTPanel_Resize(object sender, EventArgs e)
        {
            DrawPanel();
        }

        /// <summary>
        /// Fills the whole bitmap with the vertical gradient from _startColor to _endColor, then
        /// outlines it.
        /// </summary>
        private void MakeBMP()
        {
            _bmp = new Bitmap(this.Width, this.Height);
            //VisibleClipBounds　可視描画領域の境界矩形を RectangleF構造体　で取得
            Graphics g = Graphics.FromImage(_bmp);

            //LinearGradientBrush：2点間線形グラデーションのブラシ
            LinearGradientBrush Brush = new LinearGradientBrush(g.VisibleClipBounds, _startColor, _endColor, GradientMode);
            g.FillRectangle(Brush, g.VisibleClipBounds);
            // Width and height minus one keep the right and bottom frame edges inside the bitmap.
            g.DrawRectangle(new Pen(_frameColor), 0, 0, g.VisibleClipBounds.Width - 1, g.VisibleClipBounds.Height - 1);
            Brush.Dispose();
        }

        /// <summary>
        /// Shows the empty background without bars, sized to the current panel.
        /// </summary>
        public void DrawPanel()
        {
            MakeBMP();
            //呼び出し元の Bitmap のない Bitmap を作成
            this.BackgroundImage = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(this.BackgroundImage);
            g.DrawImage(_bmp, new Point(0, 0));
        }

        /// <summary>
        /// Expects each peakData value as a fraction of panel height; with height 50, 0.5 gives a
        /// bar 25 pixels tall. Returns true while any bar is still above zero.
        /// </summary>
        public bool DrawFFT(float[] peakData, bool noPeakData)
        {
            //呼び出し元の Bitmap のない Bitmap を作成
            Image oldImage = this.BackgroundImage;
            this.BackgroundImage = new Bitmap(this.Width, this.Height);
            // The replaced image is released only after its successor is assigned.
            if (oldImage != null) oldImage.Dispose();
            Graphics g = Graphics.FromImage(this.BackgroundImage);
            g.DrawImage(_bmp, new Point(0, 0));

            int peak = 0;

            for (int i = 0; i < PEAK_DATA_COUNT; i++)
            {
                if (noPeakData)
                {
                    //ピークデータがない　ときはピーク値として 0 を入れる
                    peak = 0;
                }
                else
                {
                    //ボリュームピーク値　を描画する
                    peak = (int)((float)g.VisibleClipBounds.Height * peakData[i]);
                }
                //ボリュームピーク値が　ボリューム描画領域高　より大きい　なら　描画領域高さ調整する　
                if (peak > g.VisibleClipBounds.Height - 3)
                {
                    // Keeps bars below the top frame; at height 50 a value of 1.2 gives 60, which
                    // is clamped to 47.
                    peak = (int)g.VisibleClipBounds.Height - 3;
                }

                //ボリュームピーク値が　前データ値以上　ならデータ値を入れ替える
                //以下ならデータを download する　(-2)
                if (peak >= _fftFallOff[i])
                {
                    // A rising or equal peak is shown at once.
                    _fftFallOff[i] = peak;
                }
                else
                {
                    // A lower peak lets the bar sink by LINEFALL_SPEED per call rather than
                    // dropping straight to the new value.
                    _fftFallOff[i] -= LINEFALL_SPEED;
                }

                //データが 0 未満　ならデータを 0 にする
                if (g.VisibleClipBounds.Height - _fftFallOff[i] > g.VisibleClipBounds.Height)
                {
                    // This fires when the stored height has gone negative; a bar at 1 with no new
                    // peak falls to -1 and is reset to 0.
                    _fftFallOff[i] = 0;

                }
                //ライン描画　：（グラフィクス， ペン， 描画開始座標， 描画終了座標）
                g.DrawLine(_pen, new Point(2 + (i * 3), (int)(g.VisibleClipBounds.Height - _fftFallOff[i])), new Point(2 + (i * 3), (int)g.VisibleClipBounds.Height));
                // Bars start at x = 2 with a stride of 3, so each bar is two pixels wide with a
                // one-pixel gap; the last bar ends at x = 114.
                g.DrawLine(_pen, new Point(2 + (i * 3) + 1, (int)(g.VisibleClipBounds.Height - _fftFallOff[i])), new Point(2 + (i * 3) + 1, (int)g.VisibleClipBounds.Height));

            }
            g.DrawRectangle(new Pen(_frameColor), 0, 0, g.VisibleClipBounds.Width - 1, g.VisibleClipBounds.Height - 1);
            g.Dispose();

            bool noFFTData = false;
            // Stops at the first bar that is not zero; the returned value is the inverse of
            // NoFFTData.
            foreach (int i in _fftFallOff)
            {
                if (i != 0)
                {
                    _noFFTData = false;
                    noFFTData = true;
                    return noFFTData;
                }
            }
            // All bars are at zero, so callers can stop redrawing until new data arrives.
            _noFFTData = true;
            return false;
        }

        /// <summary>
        /// Same as the float overload, but peakData holds bar heights already in pixels, so no
        /// scaling by height is applied.
        /// </summary>
        public bool DrawFFT(int[] peakData, bool noPeakData)
        {
            //呼び出し元の Bitmap のない Bitmap を作成
            Image oldImage = this.BackgroundImage;
            this.BackgroundImage = new Bitmap(this.Width, this.Height);
            if (oldImage != null) oldImage.Dispose();
            Graphics g = Graphics.FromImage(this.BackgroundImage);
            g.DrawImage(_bmp, new Point(0, 0));

            int peak = 0;

            for (int i = 0; i < PEAK_DATA_COUNT; i++)
            {
                if (noPeakData)
                {
                    //ピークデータがない　ときはピーク値として 0 を入れる
                    peak = 0;
                }
                else
                {
                    //ボリュームピーク値　を描画する
                    peak = peakData[i];
                }
                //ボリュームピーク値が　ボリューム描画領域高　より大きい　なら　描画領域高さ調整する　
                if (peak > g.VisibleClipBounds.Height - 3)
                {
                    // Pixel values above height minus 3 are clamped in the same way as the float
                    // overload.
                    peak = (int)g.VisibleClipBounds.Height - 3;
                }

                //ボリュームピーク値が　前データ値以上　ならデータ値を入れ替える
                //以下ならデータを download する　(-2)
                if (peak >= _fftFallOff[i])
                {
                    _fftFallOff[i] = peak;
                }
                else
                {
                    _fftFallOff[i] -= LINEFALL_SPEED;
                }

                //データが 0 未満　ならデータを 0 にする
                if (g.VisibleClipBounds.Height - _fftFallOff[i] > g.VisibleClipBounds.Height)
                {
                    _fftFallOff[i] = 0;

                }
                //ライン描画　：（グラフィクス， ペン， 描画開始座標， 描画終了座標）
                g.DrawLine(_pen, new Point(2 + (i * 3), (int)(g.VisibleClipBounds.Height - _fftFallOff[i])), new Point(2 + (i * 3), (int)g.VisibleClipBounds.Height));
                g.DrawLine(_pen, new Point(2 + (i * 3) + 1, (int)(g.VisibleClipBounds.Height - _fftFallOff[i])), new Point(2 + (i * 3) + 1, (int)g.VisibleClipBounds.Height));

            }
            g.DrawRectangle(new Pen(_frameColor), 0, 0, g.VisibleClipBounds.Width - 1, g.VisibleClipBounds.Height - 1);
            g.Dispose();

            bool noFFTData = false;
            // Gives the same return value and sets NoFFTData by the same rule as the float
            // overload.
            foreach (int i in _fftFallOff)
            {
                if (i != 0)
                {
                    _noFFTData = false;
                    noFFTData = true;
                    return noFFTData;
                }
            }
            _noFFTData = true;
            return false;
        }
    }
}
