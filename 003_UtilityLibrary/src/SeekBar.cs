/*
 * Draws a horizontal progress/seek bar as a Panel whose background image is redrawn each time a
 * color, value, maximum or size changes. Value and MaxValue map onto a pixel fill width kept in
 * _position, and DrawBar paints the background, the filled part and a frame from that state. Left
 * mouse presses and drags work out a value from the cursor's x position and ask BarClick
 * subscribers, through a ref flag, whether to apply it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace UtilityLibrary
{
    public class SeekBar : Panel 
    {
        /// <summary>
        /// Subscribers get the value worked out from the cursor and set EnableValueChange to true
        /// to let the bar move; it starts as false.
        /// </summary>
        public delegate void BarClickHandler(object sender, int value, ref bool EnableValueChange);
        /// <summary>
        /// The add and remove accessors are synchronized, so subscribing and unsubscribing from
        /// different threads cannot lose a handler.
        /// </summary>
        public event BarClickHandler BarClick
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _barClick = (BarClickHandler)System.Delegate.Combine(_barClick, value);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _barClick = (BarClickHandler)System.Delegate.Remove(_barClick, value);
            }
        }
        Color _frameColor = System.Drawing.Color.DarkGray;
        /// <summary>
        /// Each color setter repaints at once, so a new color shows without waiting for any other
        /// change.
        /// </summary>
        public Color FrameColor
        {
            get { return _frameColor; }
            set { _frameColor = value;
            DrawBar();
            }
        }
        Color _barColor = System.Drawing.Color.FromArgb(145,175,145);
        public Color BarColor
        {
            get { return _barColor; }
            set { _barColor = value;
                DrawBar();
            }
        }
        Color _barBackColor = System.Drawing.Color.White;
        public Color BarBackColor
        {
            get { return _barBackColor; }
            set { _barBackColor = value;
            DrawBar();
            }
        }
        int _value = 0;
        /// <summary>
        /// Values outside 0 to MaxValue, inclusive, are ignored without any error. The fill width
        /// is Width * value / MaxValue: for example, Width 200, MaxValue 100 and value 25 give 50
        /// pixels.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set { if (value >= 0 & value <= _maxValue)
                {
                    _value = value;
                    // Skips the redraw when the new value maps to the same pixel as before.
                    if (_position != (int)(this.Width * ((double)_value / (double)_maxValue)))
                    {
                        _position = (int)(this.Width * ((double)_value / (double)_maxValue));
                        DrawBar();
                    }
                }
            }
        }
        int _position = 0;
        int _maxValue = 100;
        /// <summary>
        /// Zero and negative values are ignored, which keeps the divisions by _maxValue from
        /// dividing by zero; a new maximum resets the value and fill to empty.
        /// </summary>
        public int MaxValue
        {
            get { return _maxValue; }
            set { if (value > 0)
                {
                    _value = 0;
                    _position = 0;
                    _maxValue = value;
                    DrawBar();
                }
            }
        }
        private BarClickHandler _barClick;
        public SeekBar()
            : base()
        {
            DrawBar();
            this.Resize += new EventHandler(SeekBar_Resize);
            this.DoubleBuffered = true;
            this.MouseDown += new MouseEventHandler(SeekBar_MouseDown);
            // MouseMove uses the same handler, so dragging with the left button held keeps
            // seeking.
            this.MouseMove += new MouseEventHandler(SeekBar_MouseDown);
        }
        void SeekBar_Resize(object sender, EventArgs e)
        {
            DrawBar();
        }
        void DrawBar()
        {
            // Bitmap cannot be created with zero size, so drawing is skipped while the control has
            // no area.
            if (this.Width <= 0 | this.Height <= 0)
            {
                return;
            }
            try
            {
                // The new bitmap is assigned before the old one is disposed, so the control never
                // holds a disposed image.
                Image oldImage = this.BackgroundImage;
                this.BackgroundImage = new Bitmap(this.Width, this.Height);
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                Graphics g = Graphics.FromImage(this.BackgroundImage);
                SolidBrush backBrush = new SolidBrush(_barBackColor);
                g.FillRectangle(backBrush, g.VisibleClipBounds);
                backBrush.Color = _barColor;
                // The filled part runs from the left edge to _position pixels across the full
                // height.
                g.FillRectangle(backBrush,0,0,_position,this.Height);
                Pen myPen = new Pen(_frameColor);
                // Width - 1 and Height - 1 keep the frame's right and bottom edges inside the
                // bitmap.
                g.DrawRectangle(myPen, 0, 0, this.Width - 1, this.Height - 1);
            }
            catch { }
            
        }
        private void SeekBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (_barClick != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Reads the current cursor position, not the event's coordinates, and clamps x
                    // to 0 through Width.
                    int x = Math.Max(0, Math.Min(this.Width, this.PointToClient(MousePosition).X));
                    // Scales pixels to values: for example, Width 200, MaxValue 100 and x 150 give
                    // 75.
                    double ratio = (double)_maxValue / (double)this.Width;
                    double valu = ratio * x;
                    bool EnableChange = false;
                    _barClick(this, (int)valu, ref EnableChange);
                    // The position and value change only when a subscriber sets the flag;
                    // otherwise the bar stays as it was.
                    if (EnableChange)
                    {
                        _position = x;
                        _value = (int)valu;
                        DrawBar();
                    }
                }
            }
        }
    }
}
