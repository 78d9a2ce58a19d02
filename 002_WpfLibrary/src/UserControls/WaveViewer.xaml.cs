/*
 * Displays a waveform bitmap produced by WaveDataModel and scrolls it with a ScrollBar. Opening a
 * file or resizing rebinds the image to the model's bitmap and recomputes the scroll range.
 * Scrollbar drags and mouse wheel steps set the model's start sample.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfLibrary.Models;

namespace WpfLibrary.UserControls
{
	/// <summary>
	/// WaveViewer.xaml の相互作用ロジック
	/// </summary>
	public partial class WaveViewer : UserControl
	{
		private WaveDataModel _model = new WaveDataModel();

		public WaveViewer()
		{
			InitializeComponent();
		}

		public bool OpenFile(string filename)
		{
			if (_model.OpenFile(filename))
			{
				waveImage.Source = _model.WaveBitmap;
				SetScrollBar();
				return true;
			}

			return false;
		}

		public void CloseFile()
		{
			_model.CloseFile();
		}

		private void SetScrollBar()
		{
			// The scroll bar is set up only when the model reports a nonzero stream handle;
			// otherwise it keeps its previous state.
			if (_model.StreamHandle != 0)
			{
				scrollBar.IsEnabled = true;
				// For example, 48000 samples with a width of 800 gives a maximum of 47200, a small
				// change of 47.2 and a large change of 472.
				scrollBar.Maximum = _model.SampleCount - _model.WaveWidth;
				scrollBar.SmallChange = scrollBar.Maximum / 1000;
				scrollBar.LargeChange = scrollBar.Maximum / 100;
			}
		}




		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			_model.SetWaveSize((int)e.NewSize.Width, (int)e.NewSize.Height);
			// Reassigned after the resize so the image shows whatever bitmap the model now holds.
			waveImage.Source = _model.WaveBitmap;

			SetScrollBar();
		}

		private void UserControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Integer division: one forward notch (Delta 120) moves back one SmallChange, and a
			// Delta of 60 moves nothing. The model is updated here because setting Value in code
			// does not raise Scroll.
			scrollBar.Value = scrollBar.Value + (e.Delta / -120) * scrollBar.SmallChange;
			_model.SetStartSample((long)scrollBar.Value);
		}

		private void scrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
			_model.SetStartSample((long)e.NewValue);
		}
	}
}
