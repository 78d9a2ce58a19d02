/*
 * Shows one numbered row with a file name, format details and a wave view from VoltWavePanel. Its
 * background is a gradient bitmap, rebuilt at construction and on each resize, with a frame drawn
 * over it. Entering or leaving focus redraws only the frame, gray or red. Clicks on most labels
 * focus the control so the frame follows the selection. OpenFile passes loading to the wave panel
 * and fills the labels only when that succeeds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace UtilityLibrary
{
    public partial class VoltPanel : UserControl
    {
        public VoltWavePanel wavePanel;

        private int _number;
        public int Number
        {
            get { return _number; }
            // Keeps the field and the number label in step; the label shows the plain decimal
            // value.
            set
            {
                _number = value;
                numLabel.Text = _number.ToString();
            }
        }

        public VoltPanel()
        {
            InitializeComponent();

            // User painting with double buffering keeps the bitmap background from flickering as
            // the control repaints.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            DrawPanelBackground();
            this.Resize += new EventHandler(VoltPanel_Resize);
        }

        private void VoltPanel_Resize(object sender, EventArgs e)
        {
            DrawPanelBackground();
        }


        public bool OpenFile(string filename)
        {
            // On failure the labels keep their old text and the caller only gets false.
            if (wavePanel.OpenFile(filename))
            {
                nameLabel.Text = Path.GetFileName(filename);
                // The text comes from the wave panel's format after it loads, e.g. "16Bit 44100Hz
                // 3.5Sec ".
                infoLabel.Text = wavePanel.Format.fmtBit + "Bit " + wavePanel.Format.fmtRate
                    + "Hz " + wavePanel.Format.duration.ToString("0.0") + "Sec ";
                return true;
            }
            else
            {
                return false;
            }
        }

        private void DrawPanelBackground()
        {
            // A zero-size bitmap cannot be made, so the background stays as it was until a resize
            // gives real dimensions.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            BackgroundImage = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(BackgroundImage);

            LinearGradientBrush b = new LinearGradientBrush(
                g.VisibleClipBounds, Color.FromArgb(242, 242, 245), Color.Blue, LinearGradientMode.Horizontal);

            // 色のブレンド情報を作成する
            ColorBlend blend = new ColorBlend(5);
            blend.Colors[0] = Color.FromArgb(242, 242, 245);
            blend.Colors[1] = Color.FromArgb(242, 242, 245);
            blend.Colors[2] = Color.Blue;
            blend.Colors[3] = Color.FromArgb(242, 242, 245);
            blend.Colors[4] = Color.FromArgb(242, 242, 245);
            blend.Positions[0] = 0;
            // Positions are clamped to 0..1 and never fall below the one before. With the
            // designer's 600 width: 66/600 ≈ 0.11, then (197+600)/2 = 398 (integer division) → ≈
            // 0.66, then (550+600)/2 = 575 → ≈ 0.96.
            blend.Positions[1] = Math.Max(0f, Math.Min(1f, (float)nameLabel.Left / (float)Width));
            blend.Positions[2] = Math.Max(blend.Positions[1], Math.Min(1f, (float)((wavePanel.Left + Width) / 2) / (float)Width));
            blend.Positions[3] = Math.Max(blend.Positions[2], Math.Min(1f, (float)((gainLabel.Left + Width) / 2) / (float)Width));
            blend.Positions[4] = 1;
            b.InterpolationColors = blend;

            g.FillRectangle(b, g.VisibleClipBounds);
            g.DrawLine(Pens.LightGray, 0, 0, g.VisibleClipBounds.Width, 0);
            g.DrawLine(Pens.Gainsboro, 0, g.VisibleClipBounds.Height - 1, g.VisibleClipBounds.Width, g.VisibleClipBounds.Height - 1);
            b.Dispose();

            DrawFrame();
        }

        private void DrawFrame()
        {
            // Draws onto the bitmap DrawPanelBackground made, so that must run first; each redraw
            // paints over the last frame in the same place.
            Graphics g = Graphics.FromImage(BackgroundImage);
            Pen p = new Pen(Color.Gray);
            if (Focused)
            {
                p.Color = Color.Red;
            }
            // A 2-pixel pen inset by 1 keeps the whole stroke inside the bitmap.
            p.Width = 2;
            g.DrawRectangle(p, 1, 1, g.VisibleClipBounds.Width - 2, g.VisibleClipBounds.Height - 2);
            // Refresh repaints at once so the changed background shows without waiting for another
            // invalidation.
            this.Refresh();
        }

        private void VoltPanel_Enter(object sender, EventArgs e)
        {
            DrawFrame();
        }

        private void VoltPanel_Leave(object sender, EventArgs e)
        {
            DrawFrame();
        }

        private void nameLabel_Click(object sender, EventArgs e)
        {
            // Focusing raises Enter, which redraws the frame in red.
            Focus();
        }
    }
}
