/*
 * An Image that draws a waveform from a raw byte buffer. Setting WaveColorBuffer runs a callback
 * that copies the buffer into a new 8-bit indexed bitmap of the shared WaveDrawData size and makes
 * it the image source. The control sizes itself to that same width and height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using SoundBrowser.Models;

namespace SoundBrowser.CustomControls
{
    public class WavePreviewImage : Image
    {
        public static readonly DependencyProperty WaveColorBufferProperty = DependencyProperty.Register(
            "WaveColorBuffer", typeof(byte[]), typeof(WavePreviewImage),
            new PropertyMetadata(null, OnWaveColorBufferChangedCallback)
        );

        public byte[] WaveColorBuffer
        {
            // Write-only: the value is pushed in from code, and reading it back is possible only
            // through the dependency property.
            set { this.SetValue(WaveColorBufferProperty, value); }
        }

        private static void OnWaveColorBufferChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var buf = ((byte[])e.NewValue);
            // A null buffer leaves the previous picture in place rather than clearing it.
            if (buf != null)
            {
                // バッファを元にImageを構築して表示
                var bmp = new WriteableBitmap(WaveDrawData.Config.Width, WaveDrawData.Config.Height,
                        96, 96, PixelFormats.Indexed8, BitmapPalettes.Halftone256);
                
                // The stride equals the width because each Indexed8 pixel is one byte. The buffer
                // must hold at least Width × Height bytes, or WritePixels throws.
                bmp.WritePixels(
                        new Int32Rect(0, 0, WaveDrawData.Config.Width, WaveDrawData.Config.Height),
                        buf, WaveDrawData.Config.Width, 0);

                ((WavePreviewImage)d).Source = bmp;
            }
        }

        public WavePreviewImage()
        {
            // The element size matches the bitmap size, so each pixel maps to one unit.
            this.Width = WaveDrawData.Config.Width;
            this.Height = WaveDrawData.Config.Height;
        }
    }
}
