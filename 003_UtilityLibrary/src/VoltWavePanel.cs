/*
 * Parses a RIFF/WAVE file, reduces its sample data to one max/min pair per display column (400 by
 * default), and renders those pairs into a framed bitmap that becomes the panel's background
 * image. A parallel list holds one gain ratio per column. Mouse drags rewrite it: the left button
 * applies a falloff around the pressed column, and the right button sets gains along a straight
 * line. Each change redraws the touched columns scaled by their gain, then DrawGainLine overlays
 * the gain curve. GainRatioChange fires on button release when a drag changed any gain. Until
 * OpenFile has loaded a file, drags and CurrentSample have no effect.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace UtilityLibrary
{
	public class VoltWavePanel : Panel
	{
		/// <summary>
		/// GetWavData enlarges the read buffer in whole steps until it first exceeds this size.
		/// </summary>
		private const int MAX_BUFFER_SIZE = 4194304;  //4MB

		public event GainRatioChangeHandler GainRatioChange;
		public delegate void GainRatioChangeHandler(VoltWavePanel vwp);

		public enum GainEditMode
		{
			Free,
			Liner,
			None
		}

		//PCM Format
		[Serializable]
		public class WaveFormat
		{
			public int fmtID;
			public short fmtChannels;
			public int fmtRate;
			/// <summary>
			/// Bytes per second; GetWavData divides the data size by it to get the duration in
			/// seconds.
			/// </summary>
			public int fmtDataRate;
			public short fmtBlockAlign;
			public short fmtBit;
			/// <summary>
			/// Stream offset of the first sample byte, just after the data chunk's size field.
			/// </summary>
			public long dataPosition;
			public int sampleDataSize;
			/// <summary>
			/// Frames, that is, data bytes divided by the block size that covers all channels.
			/// </summary>
			public int sampleCount;
			public double duration;
		}
		/// <summary>
		/// Returns the same instance that each open overwrites field by field, so callers holding
		/// it see the next file's values.
		/// </summary>
		public WaveFormat Format
		{
			get { return _format; }
		}
		public string Filename
		{
			get { return _filename; }
		}

		//
		// compressed wave data
		//
		[Serializable]
		public class MaxMinData
		{
			/// <summary>
			/// Max and Min both start at 0 for each column, so Max is never below 0 and Min never
			/// above it.
			/// </summary>
			public int Max;
			public int Min;
		}
		private List<MaxMinData> _compressDataList = new List<MaxMinData>();

		//
		// gain ratio data (1.0 default)
		//
		private List<double> _gainRatioList = new List<double>();
		public List<double> GainRatioList
		{
			get { return _gainRatioList; }
		}

		//
		// wave data
		//
		private Bitmap _waveBitmap;
		private string _filename = "";
		private WaveFormat _format = new WaveFormat();
		/// <summary>
		/// Integer-divided before it is stored, so 441000 samples over 400 columns gives 1102, not
		/// 1102.5.
		/// </summary>
		private double _samplePerCompressData;

		//
		// data compress factor
		//
		private int _compressDataCount = 400;

		//
		// wave graph parameter
		//
		private int _waveHeight = 40;
		/// <summary>
		/// The bitmap's first pixel column is border, so mouse X maps to column X − _frameWidth,
		/// which is why the handlers subtract it.
		/// </summary>
		private int _frameWidth = 1;
		private Color _backgroundColor = Color.White;
		private Color _centerLineColor = Color.Red;
		private Color _zeroLineColor = Color.Black;
		private Color _frameColor = Color.Gray;
		private Color _barColor = Color.Red;

		//
		// gain change parameter
		//
		private int _dragStartX = -1;
		/// <summary>
		/// A value of -1 in either drag start field means no drag is active, and MouseMove checks
		/// this before doing anything.
		/// </summary>
		private int _dragStartY = -1;
		/// <summary>
		/// Gains captured at press: index 0 is the pressed column, indexes 1 to _effectWidth are
		/// the columns to its left at that distance, and _effectWidth+1 onward are those to its
		/// right.
		/// </summary>
		private double[] _dragStartRatio;
		private int _effectWidth = 10;
		private GainEditMode _gainEditMode = GainEditMode.None;
		/// <summary>
		/// Cleared on press, set by any move that rewrites gains, and read on release to decide
		/// whether to raise GainRatioChange.
		/// </summary>
		private bool _gainChange;

		//
		// position bar
		//
		private long _currentSample = -1;
		/// <summary>
		/// Setting this draws the position bar, but the stored value changes only when the sample
		/// maps to a column in range; before a file loads the set is ignored.
		/// </summary>
		public long CurrentSample
		{
			get { return _currentSample; }
			set
			{
				if (_compressDataList.Count == 0) { return; }

				DrawPositionBar(value);
			}
		}
		private int _barPosition = -1;

		//-----------------
		// public method
		//-----------------
		public VoltWavePanel()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			this.MouseDown += new MouseEventHandler(VoltWavePanel_MouseDown);
			this.MouseUp += new MouseEventHandler(VoltWavePanel_MouseUp);
			this.MouseMove += new MouseEventHandler(VoltWavePanel_MouseMove);
		}

		/// <summary>
		/// Clamps a gain to 0 at the bottom. At the top it caps the gain at 2^bits divided by the
		/// column's larger absolute peak; for 16-bit audio peaking at 16384 the cap is 65536 /
		/// 16384 = 4. A silent column divides by zero in floating point, giving infinity and
		/// therefore no upper cap.
		/// </summary>
		private double RatioLimit(MaxMinData mmd, double gainRatio)
		{
			double max =
				Math.Pow(2, _format.fmtBit) /
				Math.Max(mmd.Max, Math.Abs(mmd.Min));

			if (gainRatio < 0)
			{
				return 0;
			}
			else if (gainRatio < max)
			{
				return gainRatio;
			}
			else
			{
				return max;
			}
		}

		//----------------
		// event handler
		//----------------
		private void VoltWavePanel_MouseMove(object sender, MouseEventArgs e)
		{
			if (_dragStartX == -1 || _dragStartY == -1) { return;}
			if (_compressDataList.Count == 0) { return; }

			// Freehand: the pressed column moves by the vertical drag distance over _waveHeight,
			// so dragging up 40 pixels adds 1.0 to its starting gain.
			if (_gainEditMode == GainEditMode.Free)
			{
				//
				// freehand mode
				//
				_gainRatioList[_dragStartX - _frameWidth] = RatioLimit(_compressDataList[_dragStartX - _frameWidth], _dragStartRatio[0] + (double)(_dragStartY - e.Y) / (double)_waveHeight);
				// A neighbour i columns away moves by that amount divided by i, so it gains 0.5
				// two columns out; neighbours near the edges are skipped.
				for (int i = 1; i <= _effectWidth; i++)
				{
					if (_dragStartX - _frameWidth - i >= _frameWidth)
					{
						_gainRatioList[_dragStartX - _frameWidth - i] = RatioLimit(_compressDataList[_dragStartX - _frameWidth - i], _dragStartRatio[i] + (_dragStartY - e.Y) / ((double)_waveHeight * i));
					}
				}
				for (int i = 1; i <= _effectWidth; i++)
				{
					if (_dragStartX + i <= _waveBitmap.Width - _frameWidth - 1)
					{
						_gainRatioList[_dragStartX - _frameWidth + i] = RatioLimit(_compressDataList[_dragStartX - _frameWidth + i], _dragStartRatio[i + _effectWidth] + (_dragStartY - e.Y) / ((double)_waveHeight * i));
					}
				}
				// DrawWave clamps this range to valid columns. DrawGainLine must follow, because
				// redrawing replaces the background without the gain curve.
				ReDrawWave(_dragStartX - _frameWidth - _effectWidth, _dragStartX - _frameWidth + _effectWidth);
				DrawGainLine();
				_gainChange = true;
			}
			else if (_gainEditMode == GainEditMode.Liner)
			{
				//
				// liner mode
				//
				double oneToGain = 1 / ((double)_waveHeight / 2);
				double slope = 0;
				double intercept = 0;
				int startX = 0;
				int endX = 0;
				// Y is flipped so that values grow upward. At 2 / _waveHeight = 0.05 gain per
				// pixel, a point half way up the 42-pixel panel (y = 21) maps to gain 1.05.
				int startY = this.Height - _dragStartY;
				int endY = this.Height - e.Y;

				// The line always passes through the current point; both branches yield the same
				// slope and only order the column range from left to right.
				if (_dragStartX < e.X)
				{
					slope = ((double)(endY - startY) * oneToGain) / ((double)(e.X - _dragStartX));
					intercept = ((double)endY * oneToGain) - (slope * (double)e.X);
					startX = _dragStartX - _frameWidth;
					endX = e.X - _frameWidth;
				}
				else if (_dragStartX > e.X)
				{
					slope = ((double)(startY - endY) * oneToGain) / ((double)(_dragStartX - e.X));
					intercept = ((double)endY * oneToGain) - (slope * (double)e.X);
					startX = e.X - _frameWidth;
					endX = _dragStartX - _frameWidth;
				}
				else
				{
					return;
				}

				if (startX < 0)
				{
					startX = 0;
				}
				else if (endX > _compressDataCount - 1)
				{
					endX = _compressDataCount - 1;
				}

				// When the mouse X equals the drag start X, no column is changed.
				for (int i = startX; i <= endX; i++)
				{
					_gainRatioList[i] = RatioLimit(_compressDataList[i], slope * i + intercept);
				}
				
				ReDrawWave(startX, endX);
				DrawGainLine();
				_gainChange = true;
			}
		}

		private void VoltWavePanel_MouseUp(object sender, MouseEventArgs e)
		{
			// Clearing the start ends the drag, so later moves without a press are ignored.
			_dragStartX = -1;
			_dragStartY = -1;

			if (_gainChange && GainRatioChange != null)
			{
				GainRatioChange(this);
			}
		}

		private void VoltWavePanel_MouseDown(object sender, MouseEventArgs e)
		{
			// Reset on every press, so a click without movement raises no GainRatioChange.
			_gainChange = false;

			// The left button selects freehand and the right selects linear; any other button
			// keeps the previous mode.
			if (e.Button == MouseButtons.Left)
			{
				_gainEditMode = GainEditMode.Free;
			}
			else if (e.Button == MouseButtons.Right)
			{
				_gainEditMode = GainEditMode.Liner;
			}

			// A press outside the data columns, or before a file is loaded, starts no drag.
			if (_waveBitmap == null || e.X < _frameWidth || e.X > _compressDataCount + _frameWidth - 1) { return; }

			_dragStartX = e.X;
			_dragStartY = e.Y;

			//
			// set ratio backup
			//
			_dragStartRatio = new double[_effectWidth * 2 + 1];
			_dragStartRatio[0] = _gainRatioList[e.X - _frameWidth];
			// Neighbours past either edge stay 0 in the backup.
			for (int i = 1; i <= _effectWidth; i++)
			{
				if (e.X - i >= _frameWidth)
				{
					_dragStartRatio[i] = _gainRatioList[e.X - _frameWidth - i];
				}
			}
			for (int i = 1; i <= _effectWidth; i++)
			{
				if (e.X + i <= _waveBitmap.Width - _frameWidth - 1)
				{
					_dragStartRatio[i + _effectWidth] = _gainRatioList[e.X - _frameWidth + i];
				}
			}
		}

		//
		// functions
		//
		public bool OpenFile(string filename)
		{
			//
			// open wave
			//
			if (GetWavData(filename))
			{
				// The name and bitmap are replaced only when parsing succeeded.
				_filename = filename;

				//
				// make bitmap from waveData
				//
				MakeWaveBitmap();

				//
				// draw panel
				//
				DrawPanel();

				return true;
			}

			return false;
		}

		//
		// internal method
		//
		private bool GetWavData(string filename)
		{
			if (!File.Exists(filename)) { return false; }

			FileStream fs = null;
			BinaryReader sr = null;

			try
			{
				// Exceptions while reading, such as a truncated file or a zero block size at the
				// frame count, end in the catch as false; the reader and stream are closed in
				// finally either way.
				fs = new FileStream(filename, FileMode.Open);
				sr = new BinaryReader(fs);

				// file chunk
				if (ReadChunk(sr) != "RIFF") { return false; }

				// File length
				sr.ReadInt32();

				// RIFF Type
				if (ReadChunk(sr) != "WAVE") { return false; }

				// Format Chunk
				if (ReadChunk(sr) != "fmt ") { return false; }

				// format length
				int fmt_length = sr.ReadInt32();
				// The format chunk must hold at least the 16 bytes read below; any extra bytes are
				// skipped afterwards.
				if (fmt_length < 16) { return false; }

				// save format
				_format.fmtID = sr.ReadInt16();
				_format.fmtChannels = sr.ReadInt16();
				_format.fmtRate = sr.ReadInt32();
				_format.fmtDataRate = sr.ReadInt32();
				// A non-positive byte rate is rejected, which also keeps the duration division
				// below finite.
				if (_format.fmtDataRate <= 0) { return false; }		//for .sf2 file
				_format.fmtBlockAlign = sr.ReadInt16();
				_format.fmtBit = sr.ReadInt16();

				// ignore buufer
				fmt_length -= 16;
				while (fmt_length > 0)
				{
					sr.ReadByte();
					fmt_length--;
				}

				// "data" chunk
				while (fs.Position < fs.Length)
				{
					if (ReadChunk(sr) == "data") { break; }
					int chunkSize = sr.ReadInt32();
					// RIFF pads odd-sized chunks to an even offset, so a 3-byte chunk skips 4.
					fs.Seek(chunkSize + (chunkSize & 1), SeekOrigin.Current);
				}
				// Reaching the end here means no data chunk was found.
				if (fs.Position >= fs.Length) { return false; }

				// sample data
				_format.sampleDataSize = sr.ReadInt32();
				if (_format.sampleDataSize <= 0) { return false; }
				_format.dataPosition = fs.Position;
				// Data bytes over bytes per second gives seconds, for example 882000 / 176400 =
				// 5.0.
				_format.duration = (float)_format.sampleDataSize / (float)_format.fmtDataRate;
				_format.sampleCount = _format.sampleDataSize / _format.fmtBlockAlign;

				//
				// make MaxMin wave-data
				//
				_compressDataList.Clear();

				//
				// ゲイン配列を初期化
				//
				_gainRatioList.Clear();
				for (int i = 0; i < _compressDataCount; i++)
				{
					_gainRatioList.Add(1);
				}

				//
				// 圧縮後のサンプリング数
				//
				_samplePerCompressData = _format.sampleCount / _compressDataCount;

				//
				// read buffer size
				//
				int bufferSize = 0;
				int bufferMag = 1;
				// Starts at 0 so the loop runs at least once. It then keeps the first multiple of
				// block size × 1024 × samples per column that exceeds 4 MB. With 2-byte blocks and
				// 1102 samples per column, 2,256,896 bytes is still under the limit, so 4,513,792
				// is kept.
				while (bufferSize <= MAX_BUFFER_SIZE)
				{
					bufferSize = _format.fmtBlockAlign * 1024 * Math.Max(1, (int)_samplePerCompressData) * bufferMag;
					bufferMag++;
				}

				//
				// get max-min value
				//
				byte[] wd = new byte[bufferSize];
				int max = 0;
				int steps = 0;
				int min = 0;
				int sample = 0;
				// Stops at the end of the data chunk's bytes or once every column has a pair,
				// whichever comes first.
				while (fs.Position < _format.dataPosition + _format.sampleDataSize && _compressDataList.Count < _compressDataCount)
				{
					// read buffer
					wd = sr.ReadBytes(wd.Length);
					// Each step is one sample value of one channel, fmtBit / 8 bytes wide;
					// interleaved channel values are each counted.
					for (int i = 0; i + _format.fmtBit / 8 <= wd.Length; i += _format.fmtBit / 8)
					{
						// 8-bit PCM is unsigned, so subtracting 128 centres it on zero; other
						// widths are read as signed 16-bit values.
						sample = _format.fmtBit == 8 ? wd[i] - 128 : BitConverter.ToInt16(wd, i);
						max = Math.Max(sample, max);
						min = Math.Min(sample, min);

						// count read samples
						steps++;
						// A leftover tail of samples too short to fill a column produces no pair.
						if (steps >= _samplePerCompressData)
						{
							MaxMinData mmd = new MaxMinData();
							mmd.Max = max;
							mmd.Min = min;

							steps = 0;
							max = 0;
							min = 0;

							_compressDataList.Add(mmd);
						}
					}
				}

				return true;
			}
			catch
			{
				//
				// error
				//
				return false;
			}
			finally
			{
				//
				// finalize
				//
				if (sr != null) { sr.Close(); }
				if (fs != null) { fs.Close(); }
			}
		}

		/// <summary>
		/// Reads a four-byte chunk identifier as ASCII text, for comparison with ids such as RIFF
		/// and data.
		/// </summary>
		private string ReadChunk(BinaryReader br)
		{
			byte[] bData = new byte[4];
			br.Read(bData, 0, bData.Length);

			return Encoding.ASCII.GetString(bData);
		}

		/// <summary>
		/// Returns green for every ratio, so all wave columns share one colour.
		/// </summary>
		private Color GetColor(double ratio)
		{
			return Color.Green;
		}

		//
		// bitmep make
		//
		private void MakeWaveBitmap()
		{
			try
			{
				// The columns plus a border on each side: 400 + 2 by 40 + 2 pixels with the
				// defaults.
				_waveBitmap = new Bitmap(_compressDataCount + _frameWidth * 2, _waveHeight + _frameWidth * 2);
				Graphics g = Graphics.FromImage(_waveBitmap);
				Pen p;

				//
				// frame
				//
				p = new Pen(_frameColor);
				// DrawRectangle outlines one pixel beyond its width and height, so subtracting the
				// frame width keeps the border inside the bitmap.
				g.DrawRectangle(p,
					0,
					0,
					g.VisibleClipBounds.Width - _frameWidth,
					g.VisibleClipBounds.Height - _frameWidth);

				// Exceptions here are swallowed, leaving whatever was drawn.
				DrawWave(0, _compressDataCount - 1, ref g);
			}
			catch
			{
			}
		}

		//
		// draw waveform
		//
		private void DrawWave(int startPos, int endPos, ref Graphics g)
		{
			// A range whose start is not below its end draws nothing, including a single column
			// where the two are equal.
			if (g == null ||
				startPos >= endPos ||
				_compressDataList.Count == 0)
			{
				return;
			}

			if (startPos < 0)
			{
				startPos = 0;
			}
			if (endPos > _compressDataCount - 1)
			{
				endPos = _compressDataCount - 1;
			}

			//
			// coordinate
			//
			int top = 0;
			int bottom = 0;
			double max = 0;
			double min = 0;
			double max1 = 0;
			double min1 = 0;
			double max2 = 0;
			double min2 = 0;

			//
			// wave data
			//
			g.FillRectangle(
				new SolidBrush(_backgroundColor),
				startPos + _frameWidth, _frameWidth, endPos - startPos, _waveHeight);


			Pen p = new Pen(_frameColor);
			if (_format.fmtChannels == 1)
			{
				//
				// monaural
				//
				int centerLine = _waveBitmap.Height / 2;
				// The full range of 2^bits spans the wave height. For 16-bit the ratio is 40 /
				// 65536, so a peak of 32767 lands 19 pixels above the centre line at 21, giving
				// top 2.
				double ratio = (double)_waveHeight / Math.Pow(2, _format.fmtBit);

				for (int x = startPos; x <= endPos; x++)
				{
					p.Color = GetColor(_gainRatioList[x]);

					//
					// データを圧縮しているので最大
					// 最小値を線で補完している
					//
					max = _compressDataList[x].Max * _gainRatioList[x];
					min = _compressDataList[x].Min * _gainRatioList[x];

					// A column whose scaled peaks are both zero draws no line.
					if (max != 0 || min != 0)
					{
						//
						// 座標を現在のフォームスケールに変換
						//
						top = centerLine - (int)(max * ratio);
						bottom = centerLine - (int)(min * ratio);

						//
						// 上下をはみ出ないようにする
						//
						if (top < _frameWidth)
						{
							top = _frameWidth;
						}
						if (bottom > g.VisibleClipBounds.Height - _frameWidth - 1)
						{
							bottom = (int)g.VisibleClipBounds.Height - _frameWidth - 1;
						}

						//
						// 線を引く
						//
						g.DrawLine(p, x, top, x, bottom);
					}
				}

				//
				// draw zero-line
				//
				p.Color = _zeroLineColor;
				g.DrawLine(p,
					startPos + _frameWidth,
					centerLine,
					endPos + _frameWidth,
					centerLine);
			}
			else if (_format.fmtChannels == 2)
			{
				//
				// stereo
				//
				int centerLine = _waveBitmap.Height / 2;
				// The left channel is centred a quarter down (10 with defaults) and the right a
				// quarter below the middle (21 + 10 = 31); the halved ratio fits each channel's
				// full range into half the height.
				int centerLine1 = _waveHeight / 4;
				int centerLine2 = centerLine + centerLine1;
				double ratio = (double)_waveHeight / (Math.Pow(2, _format.fmtBit) * 2);

				for (int x = startPos; x <= endPos; x++)
				{
					p.Color = GetColor(_gainRatioList[x]);

					//
					// データを圧縮しているので最大
					// 最小値を線で補完している
					//
					max1 = _compressDataList[x * 2].Max * _gainRatioList[x];
					// Entries alternate by channel: x * 2 feeds the upper trace and x * 2 + 1 the
					// lower, both scaled by the same column gain.
					min1 = _compressDataList[x * 2].Min * _gainRatioList[x];
					max2 = _compressDataList[x * 2 + 1].Max * _gainRatioList[x];
					min2 = _compressDataList[x * 2 + 1].Min * _gainRatioList[x];

					//
					// Left (Upper)
					//
					if (max1 != 0 || min1 != 0)
					{
						//
						// 座標を現在のフォームスケールに変換
						//
						top = centerLine1 - (int)(max1 * ratio);
						bottom = centerLine1 - (int)(min1 * ratio);

						//
						// 上下をはみ出ないようにする
						//
						if (top < _frameWidth)
						{
							top = _frameWidth;
						}
						if (bottom > g.VisibleClipBounds.Height - _frameWidth - 1)
						{
							bottom = (int)g.VisibleClipBounds.Height - _frameWidth - 1;
						}

						//
						// 線を引く
						//
						g.DrawLine(p, x, top, x, bottom);
					}

					//
					// Right (Lower)
					//
					if (max2 != 0 || min2 != 0)
					{
						//
						// 座標を現在のフォームスケールに変換
						//
						top = centerLine2 - (int)(max2 * ratio);
						bottom = centerLine2 - (int)(min2 * ratio);

						//
						// 上下をはみ出ないようにする
						//
						if (top < _frameWidth)
						{
							top = _frameWidth;
						}
						if (bottom > g.VisibleClipBounds.Height - _frameWidth - 1)
						{
							bottom = (int)g.VisibleClipBounds.Height - _frameWidth - 1;
						}

						//
						// 線を引く
						//
						g.DrawLine(p, x, top, x, bottom);
					}
				}

				//
				// draw zero-line
				//
				p.Color = _centerLineColor;
				// The middle line separates the two channels; each channel's own zero line follows
				// in the zero-line colour.
				g.DrawLine(p,
					startPos + _frameWidth,
					centerLine,
					endPos + _frameWidth,
					centerLine);
				p.Color = _zeroLineColor;
				g.DrawLine(p,
					startPos + _frameWidth,
					centerLine1,
					endPos + _frameWidth,
					centerLine1);
				g.DrawLine(p,
					startPos + _frameWidth,
					centerLine2,
					endPos + _frameWidth,
					centerLine2);
			}
		}

		/// <summary>
		/// Rebuilds the background from the wave bitmap and overlays the gain curve, one point per
		/// entry at X = index + frame width. Gain 1 sits on the middle line and each unit moves
		/// half the wave height, so gain 2 reaches 21 − 20 = 1 and gain 0 reaches 41.
		/// </summary>
		private void DrawGainLine()
		{
			if (_waveBitmap == null) { return; }

			//
			// bitmap size
			//
			this.Width = _waveBitmap.Width;
			this.Height = _waveBitmap.Height;

			try
			{
				//
				// backgroud image
				//
				Image oldImage = this.BackgroundImage;
				this.BackgroundImage = new Bitmap(this.Width, this.Height);
				// The old image is disposed after its replacement is assigned, so the panel is not
				// left pointing at a disposed image.
				if (oldImage != null) { oldImage.Dispose(); }
				Graphics gb = Graphics.FromImage(this.BackgroundImage);
				gb.DrawImage(_waveBitmap, new Point(0, 0));

				Pen p = new Pen(Color.Red);
				Point[] pt = new Point[_gainRatioList.Count];

				for (int i = 0; i < pt.Length; i++)
				{
					pt[i].X = i + _frameWidth;
					pt[i].Y = this.Height / 2 - (int)((_gainRatioList[i] - 1) * (double)_waveHeight * 0.5);
				}

				gb.DrawLines(p, pt);
				p.Dispose();
				gb.Dispose();
			}
			catch
			{
			}
		}

		//
		// bitmap re-draw
		//
		private void ReDrawWave(int startPos, int endPos)
		{
			// Repaints the given columns into the persistent wave bitmap, then shows a plain copy
			// of it, which drops the gain curve and position bar until they are drawn again.
			if (_compressDataList.Count == 0) { return; }

			try
			{
				Graphics gb = Graphics.FromImage(_waveBitmap);

				DrawWave(startPos, endPos, ref gb);
				gb.Dispose();

				Image oldImage = this.BackgroundImage;
				this.BackgroundImage = new Bitmap(this.Width, this.Height);
				if (oldImage != null) { oldImage.Dispose(); }
				Graphics gt = Graphics.FromImage(this.BackgroundImage);
				gt.DrawImage(_waveBitmap, new Point(0, 0));
				gt.Dispose();
			}
			catch
			{
			}
		}

		//
		// draw position
		//
		private void DrawPositionBar(long samplePos)
		{
			if (_compressDataList.Count == 0) { return; }

			// With 1102 samples per column, sample 2204 falls in column 2, drawn at X = 3.
			int position = (int)((double)samplePos / _samplePerCompressData);

			if (_barPosition == position) { return; }

			//
			// delete current bar
			//
			ReDrawWave(_barPosition, _barPosition);

			// A negative or out-of-range position leaves the redrawn background without a bar and
			// keeps the previous stored sample.
			if (position >= 0 && position < _compressDataCount && samplePos >= 0)
			{
				//
				// draw on position
				//
				try
				{
					//
					// backgroud image
					//
					this.BackgroundImage = new Bitmap(this.Width, this.Height);
					Graphics gb = Graphics.FromImage(this.BackgroundImage);
					gb.DrawImage(_waveBitmap, new Point(0, 0));

					//
					// draw bar
					//
					Pen p = new Pen(_barColor);
					// The bar goes only onto the background image, not the wave bitmap, so the
					// next ReDrawWave or DrawGainLine removes it.
					gb.DrawLine(p,
						position + _frameWidth, _frameWidth,
						position + _frameWidth, _waveHeight);
				}
				catch
				{
				}

				//
				// memory current pos
				//
				_currentSample = samplePos;
			}
		}

		//
		// draw panel
		//
		private void DrawPanel()
		{
			// OpenFile calls this after building the bitmap; it sizes the panel to the bitmap (402
			// × 42 with defaults) and shows the wave without the gain curve.
			if (_waveBitmap == null) { return; }

			//
			// bitmap size
			//
			this.Width = _waveBitmap.Width;
			this.Height = _waveBitmap.Height;

			try
			{
				//
				// backgroud image
				//
				this.BackgroundImage = new Bitmap(this.Width, this.Height);
				Graphics gb = Graphics.FromImage(this.BackgroundImage);
				gb.DrawImage(_waveBitmap, new Point(0, 0));
			}
			catch
			{
			}
		}
	}
}
