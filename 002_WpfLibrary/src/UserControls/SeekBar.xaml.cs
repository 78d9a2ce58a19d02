/*
 * SeekBar draws barRectangle at a width of BarWidth × Value / MaxValue and redraws it whenever
 * Value changes or the control is resized. A left press captures the mouse, and the press plus
 * every captured drag with the button held turns the pointer's x into a value and offers it to
 * ValueChanged. The bar moves only if a handler sets allowChanged, and the button release ends the
 * capture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfLibrary.UserControls
{
    /// <summary>
    /// Bar filled from the left in proportion to Value / MaxValue. A click or drag reports the
    /// value under the pointer through ValueChanged; the bar moves only if a handler sets
    /// allowChanged.
    /// </summary>
    public partial class SeekBar : UserControl
    {
        public delegate void ValueChangedHandler(object sender, double value, ref bool allowChanged);
        public event ValueChangedHandler ValueChanged;

        private double _value = 0;
        private double _maxValue = 1.0;
        private bool _editable = true;

        /// <summary>
        /// Kept within 0 to MaxValue.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(_maxValue, value));
                DrawBar();
            }
        }

        /// <summary>
        /// Values of 0 or less are ignored.
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (value > 0)
                {
                    _maxValue = value;
                    // Reassigning runs the clamp again against the new maximum, e.g. Value 0.8
                    // with MaxValue set to 0.5 becomes 0.5, then redraws.
                    Value = _value;
                }
            }
        }

        public Color BarColor
        {
            set { barRectangle.Fill = new SolidColorBrush(value); }
        }

        /// <summary>
        /// False ignores clicks and drags.
        /// </summary>
        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; }
        }

        public SeekBar()
        {
            InitializeComponent();
            BarColor = Color.FromRgb(145, 175, 145);
        }

        public void Reset()
        {
            Value = 0;
        }

        private double BarWidth
        {
            // Inner width of the frame without its side borders, so a full bar fills exactly the
            // inside.
            get { return frameBorder.ActualWidth - frameBorder.BorderThickness.Left - frameBorder.BorderThickness.Right; }
        }

        private void DrawBar()
        {
            // ActualWidth is 0 before layout, which makes BarWidth negative, so the width is
            // floored at 0. Width 200, Value 0.25 and MaxValue 1 give 50.
            barRectangle.Width = Math.Max(0, BarWidth * _value / _maxValue);
        }

        private void Seek(MouseEventArgs e)
        {
            double width = BarWidth;
            // Without a handler nothing could ever set allowChanged, so the seek is skipped.
            if (width <= 0 || ValueChanged == null) return;
            // Measured from the bar's left edge and clamped, so a drag past either end gives 0 or
            // MaxValue. Width 200 and x 50 give 0.25 × MaxValue.
            double x = Math.Max(0, Math.Min(width, e.GetPosition(barRectangle).X));
            double value = _maxValue * x / width;
            bool allowChanged = false;
            ValueChanged(this, value, ref allowChanged);
            if (allowChanged)
            {
                Value = value;
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawBar();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!_editable) return;
            // Capture keeps MouseMove arriving while the pointer is outside the control, until
            // MouseLeftButtonUp releases it.
            CaptureMouse();
            Seek(e);
            e.Handled = true;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_editable && IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                Seek(e);
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsMouseCaptured) ReleaseMouseCapture();
        }
    }
}
