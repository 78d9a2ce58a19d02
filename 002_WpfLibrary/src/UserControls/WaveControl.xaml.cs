/*
 * Shows an audio source's waveform as an 8-bit palette bitmap of fixed Config size, with a
 * progress bar, and lets the mouse edit the bound SourceDataModel. A left press picks one action:
 * Ctrl or envelope edit mode starts envelope painting, a press near the start or end bar arms a
 * region drag, and any other press seeks while playing. Two DispatcherTimers then poll the mouse
 * on each tick, write samples or envelope values into the model, and stop when the button is
 * released. The _old* fields keep the values from before the edit, with -1 or null meaning nothing
 * pending, and whichever of button-up or the timer tick comes first reports them through the
 * model's Invoke...ChangedEvent methods and clears them. A right press sets the start, or the end
 * with Shift, in one step.
 */
namespace WpfLibrary.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using WpfLibrary.Components;
    using WpfLibrary.Models;

    /// <summary>
    /// WaveControl.xaml の相互作用ロジック
    /// </summary>
    public partial class WaveControl : UserControl
    {
        #region 設定
        /// <summary>
        /// 本クラスの設定用静的クラスです。
        /// </summary>
        public static class Config
        {
            /// <summary>
            /// 波形表示の幅を示す定数です。
            /// </summary>
            public static int WaveWidth = 200;
            /// <summary>
            /// 波形表示の高さを示す定数です。
            /// </summary>
            public static int WaveHeight = 30;
            /// <summary>
            /// エンベロープをマウス操作で変更する際の変更間隔を示す定数です。
            /// </summary>
            public static float EnvelopeGainChangeInterval = 0.01f;
            /// <summary>
            /// エンベロープをマウス操作で変更する際に影響を与える際の幅であるペンサイズを示す定数です。
            /// </summary>
            public static int EnvelopePenSize = 5;
            /// <summary>
            /// エンベロープ編集モードです。trueならばマウス左クリックするだけで自動的にエンベロープ編集モードになります。false（デフォルト設定）ならば、Ctrlキーを押しながらマウスクリックでないと編集できません。
            /// </summary>
            public static bool EnveropeEditMode = false;
        }
        #endregion

        #region 公開用依存プロパティ
        /// <summary>
        /// DependencyProperty of WaveColorBuffer Property.
        /// </summary>
        public static readonly DependencyProperty WaveColorBufferProperty =
            DependencyProperty.Register("WaveColorBuffer", typeof(byte[]), typeof(WaveControl),
            new PropertyMetadata(null, OnWaveColorBufferChangedCallback));

        /// <summary>
        /// DependencyProperty of Model Property.
        /// </summary>
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(SourceDataModel), typeof(WaveControl),
            new PropertyMetadata(null, OnModelChangedCallback));

        /// <summary>
        /// DependencyProperty of Progress Property.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(int), typeof(WaveControl),
            new PropertyMetadata(-1, OnProgressChangedCallback));

        #region 依存プロパティ用メソッド（ここから）
        /// <summary>
        /// Called on WaveColorBuffer changed.
        /// </summary>
        /// <param name="d">引き金になったWaveControl。</param>
        /// <param name="e">値。</param>
        private static void OnWaveColorBufferChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The buffer holds one palette index byte per pixel (Indexed8 with the Halftone256
            // palette), so the stride equals WaveWidth and a full image needs WaveWidth *
            // WaveHeight bytes, 200 * 30 = 6000 with the defaults. The same bitmap is rewritten
            // each time rather than a new one being made.
            if (e.NewValue != null)
            {
                // 波形表示を更新します。
                ((WaveControl)d)._waveBitmap.WritePixels(
                    new Int32Rect(0, 0, Config.WaveWidth, Config.WaveHeight),
                    (byte[])e.NewValue, Config.WaveWidth, 0);
                ((WaveControl)d).waveImage.Source = ((WaveControl)d)._waveBitmap;
            }
            else
            {
                // 波形表示をクリアします。
                ((WaveControl)d).waveImage.Source = null;
            }
        }

        /// <summary>
        /// Called on Model changed.
        /// </summary>
        /// <param name="d">引き金になったWaveControl。</param>
        /// <param name="e">値。</param>
        private static void OnModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WaveControl)d)._model = (SourceDataModel)e.NewValue;
        }

        /// <summary>
        /// Called on Progress changed.
        /// </summary>
        /// <param name="d">引き金になったWaveControl。</param>
        /// <param name="e">値。</param>
        private static void OnProgressChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The default of -1 keeps the bar hidden until a value of 0 or more arrives; a value
            // of 40 shows the bar at 40.
            if ((int)e.NewValue < 0)
            {
                // プログレスバーを隠します。
                ((WaveControl)d).progressBar.Visibility = Visibility.Hidden;
            }
            else
            {
                // プログレスバーを表示させ、値を変えます。
                ((WaveControl)d).progressBar.Visibility = Visibility.Visible;
                ((WaveControl)d).progressBar.Value = (int)e.NewValue;
            }
        }
        #endregion
        #endregion

        #region クラス内フィールド
        /// <summary>
        /// （波形表示用の）書き込み可能なビットマップです。
        /// </summary>
        private WriteableBitmap _waveBitmap
            = new WriteableBitmap(Config.WaveWidth, Config.WaveHeight, 96, 96, System.Windows.Media.PixelFormats.Indexed8, BitmapPalettes.Halftone256);

        /// <summary>
        /// 参照しているModelです。
        /// </summary>
        private SourceDataModel _model = null;

        /// <summary>
        /// スタートバーをドラッグしているかどうかです。
        /// </summary>
        private bool _startBarDragging = false;

        /// <summary>
        /// エンドバーをドラッグしているかどうかです。
        /// </summary>
        private bool _endBarDragging = false;

        /// <summary>
        /// スタートバー/エンドバーのドラッグ監視用のタイマです。
        /// </summary>
        private DispatcherTimer _regionDragTimer = new DispatcherTimer();

        /// <summary>
        /// エンベロープ変更監視用のタイマです。
        /// </summary>
        private DispatcherTimer _envelopeChangeTimer = new DispatcherTimer();

        /// <summary>
        /// 元データの最大値リストです。
        /// </summary>
        private float[] _originalMaxData = new float[Config.WaveWidth];

        /// <summary>
        /// 変更前のエンベロープデータです。
        /// </summary>
        private float[] _oldEnvelopeData = null;

        /// <summary>
        /// 本クラスのコントロールが変更される前の値であるスタートのサンプル位置です。
        /// </summary>
        private long _oldStartSample = -1;

        /// <summary>
        /// 本クラスで出された値が変更される前の値であるエンドのサンプル位置です。
        /// </summary>
        private long _oldEndSample = -1;

        /// <summary>
        /// 直近のエンベロープ変更位置です。
        /// </summary>
        private int _envelopeChangePrevPointX = 0;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Both timers are only wired up here; they start on mouse input and stop on release.
        /// </summary>
        public WaveControl()
        {
            InitializeComponent();

            _regionDragTimer.Interval = new TimeSpan(50 * 1000); // 5msecインターバルで_regionDragTimer_Tick。
            _regionDragTimer.Tick += _regionDragTimer_Tick;
            _envelopeChangeTimer.Interval = new TimeSpan(50 * 1000); // 5msecインターバルで_envelopeChangeTimer_Tick。
            _envelopeChangeTimer.Tick += _envelopeChangeTimer_Tick;
        }
        #endregion

        #region WaveControl画像に対するマウス制御
        /// <summary>
        /// Hit-tests a small flag shape to the right of the start bar: with d = x - PlayStartPixel
        /// + 1, row 0 accepts x from the start pixel to three past it, row 1 to two past it, and
        /// rows down to a third of the image height to one past it. With PlayStartPixel 50, row 0
        /// hits x 50 to 53.
        /// </summary>
        private bool IsOnStartBar()
        {
            if (_model != null)
            {
                Point p = Mouse.GetPosition(waveImage);
                int d = (int)p.X - _model.PlayStartPixel + 1;
                if ((((int)p.Y == 0 && d > 0 && d <= 4) || ((int)p.Y == 1 && d > 0 && d <= 3) || ((int)p.Y <= (waveImage.Height / 3) && d > 0 && d <= 2)) == true)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirror of the start-bar test, leaning left of the end bar: with PlayEndPixel 150, row 0
        /// hits x 147 to 150.
        /// </summary>
        private bool IsOnEndBar()
        {
            if (_model != null)
            {
                Point p = Mouse.GetPosition(waveImage);
                int d = _model.PlayEndPixel - (int)p.X + 1;
                if ((((int)p.Y == 0 && d > 0 && d <= 4) || ((int)p.Y == 1 && d > 0 && d <= 3) || ((int)p.Y <= (waveImage.Height / 3) && d > 0 && d <= 2)) == true)
                {
                    return true;
                }
            }
            return false;
        }

        #region ユーザコントロールで発生するタイマメソッド
        /// <summary>
        /// Each tick converts the mouse X to a sample as SampleCount * X / WaveWidth; with 441000
        /// samples and X 50 of 200 this gives 110250, written to whichever bar is being dragged.
        /// When the button is found released, the region held at press time is reported once and
        /// all drag state is reset, so a later button-up does not report it again.
        /// </summary>
        private void _regionDragTimer_Tick(object sender, EventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Released)
            {
                // この時点でのドラッグ情報をレポートします。
                if (_model != null && _oldStartSample != -1)
                {
                    _model.InvokeRegionChangedEvent(_oldStartSample, _oldEndSample);
                }

                // ドラッグ情報をクリアします。
                _regionDragTimer.Stop();
                _startBarDragging = false;
                _endBarDragging = false;
                waveImage.Cursor = null;
                _oldStartSample = -1;
                _oldEndSample = -1;
            }
            else
            {
                if (_startBarDragging == true)
                {
                    Point p = Mouse.GetPosition(waveImage);
                    _model.PlayStartSample = (long)((double)(_model.SampleCount) * (p.X / Config.WaveWidth));
                }
                else if (_endBarDragging == true)
                {
                    Point p = Mouse.GetPosition(waveImage);
                    _model.PlayEndSample = (long)((double)(_model.SampleCount) * (p.X / Config.WaveWidth));
                }
            }
        }

        private void _envelopeChangeTimer_Tick(object sender, EventArgs e)
        {
            // Painting ends on button release or, outside edit mode, as soon as Ctrl is let go,
            // and the envelope saved at press time is reported as the old value.
            if (Mouse.LeftButton == MouseButtonState.Released || ((Config.EnveropeEditMode == false) && ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)))
            {
                // この時点でのドラッグ情報をレポートします。
                if (_model != null && _oldEnvelopeData != null)
                {
                    _model.InvokeEnvelopeChangedEvent(_oldEnvelopeData);
                }

                // ドラッグ情報をクリアします。
                _envelopeChangeTimer.Stop();
                _oldEnvelopeData = null;
                waveImage.Cursor = null;
            }
            else
            {
                if (_model != null)
                {

                    Point p = Mouse.GetPosition(waveImage);
                    int nowPointX = (int)p.X;

                    // X座標が-1以下かつ前回までと同じ-1の場合、あるいはX座標がこれまでの最大値はみ出しかつ前回までと同じはみ出し値の場合、処理をキャンセルします。
                    if ((nowPointX < 0 && _envelopeChangePrevPointX < 0) || (nowPointX > _model.EnvelopeData.Length - 1 && _envelopeChangePrevPointX > _model.EnvelopeData.Length - 1))
                    {
                        _envelopeChangePrevPointX = nowPointX;
                        return;
                    }
                    // Every column between the previous and current X is painted, so a fast drag
                    // does not leave gaps; the pair is ordered so that point1 <= point2.
                    int point1 = nowPointX, point2 = _envelopeChangePrevPointX;
                    if (nowPointX > _envelopeChangePrevPointX)
                    {
                        point1 = _envelopeChangePrevPointX;
                        point2 = nowPointX;
                    }

                    // X座標の値補正
                    if (point1 < 0)
                    {
                        point1 = 0;
                    }
                    if (point2 > _model.EnvelopeData.Length - 1)
                    {
                        point2 = _model.EnvelopeData.Length - 1;
                    }
                    // point1からpoint2の間すべてを対象にします。（周囲にはペンサイズに合わせた効果を書けます）
                    for (int ep = point1; ep <= point2; ep++)
                    {
                        // The step is divided by the column's original peak, so quiet columns
                        // change faster: with a peak of 0.5 each tick adds 0.01 / 0.5 = 0.02. Alt
                        // is checked first, so Alt+Shift sets the value to 1.
                        if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                        {
                            // Altキーを押しながらの場合、エンベロープ最大値を1に設定します。
                            _model.SetEnvelopeValue(ep, 1.0f);
                        }
                        else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        {
                            // Shiftキーを押しながらの場合、エンベロープを下げていきます。
                            _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] - (Config.EnvelopeGainChangeInterval / _originalMaxData[ep]));
                        }
                        else
                        {
                            // エンベロープを上げていきます。
                            _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] + (Config.EnvelopeGainChangeInterval / _originalMaxData[ep]));
                        }
                    }

                    // point1 == point2 & ペンサイズが3以上（デフォルト5）の場合はそのペンサイズに合わせた効果を他のX座標にも書けます。
                    if (point1 == point2 && Config.EnvelopePenSize > 2 && nowPointX >= 0 && nowPointX <= _model.EnvelopeData.Length - 1)
                    {
                        float[] emphasis_intervals = new float[Config.EnvelopePenSize - 1];
                        for (int i = 0; i < emphasis_intervals.Length; i++)
                        {
                            emphasis_intervals[i] = Config.EnvelopeGainChangeInterval * i / (emphasis_intervals.Length + 1);
                        }

                        if (nowPointX > 0) // nowPointX==0のときはここを問わない
                        {
                            // Column 0 is never reached by the left taper, because start is held
                            // at 1 or more.
                            int start = nowPointX - emphasis_intervals.Length;
                            if (start < 1)
                            {
                                start = 1;
                            }
                            for (int ep = start, cntr = 0; ep < nowPointX; ep++, cntr++)
                            {
                                if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                                {
                                    _model.SetEnvelopeValue(ep, 1.0f);
                                }
                                else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                                {
                                    _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] - (emphasis_intervals[cntr] / _originalMaxData[ep]));
                                }
                                else
                                {
                                    _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] + (emphasis_intervals[cntr] / _originalMaxData[ep]));
                                }
                            }
                        }

                        if (nowPointX < (_model.EnvelopeData.Length - 1)) // nowPointXが最大値のときはここを問わない
                        {
                            int last = nowPointX + emphasis_intervals.Length;
                            if (last > _model.EnvelopeData.Length - 1)
                            {
                                last = _model.EnvelopeData.Length - 1;
                            }
                            for (int ep = nowPointX + 1, cntr = 0; ep <= last; ep++, cntr++)
                            {
                                if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                                {
                                    _model.SetEnvelopeValue(ep, 1.0f);
                                }
                                else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                                {
                                    // The steps are read back to front so the column next to the
                                    // pointer gets the largest one.
                                    _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] - (emphasis_intervals[emphasis_intervals.Length - 1 - cntr] / _originalMaxData[ep]));
                                }
                                else
                                {
                                    _model.SetEnvelopeValue(ep, _model.EnvelopeData[ep] + (emphasis_intervals[emphasis_intervals.Length - 1 - cntr] / _originalMaxData[ep]));
                                }
                            }
                        }
                    }

                    // Called once after all of this tick's SetEnvelopeValue calls rather than once
                    // per column.
                    _model.UpdateEnvelopeData();

                    _envelopeChangePrevPointX = nowPointX;
                }
            }
        }
        #endregion

        #region waveImageマウス関連メソッド
        /// <summary>
        /// Ctrl is tested before the bar hit tests, so a Ctrl-click on a bar paints the envelope
        /// instead of dragging. Marking the event handled in the edit branches keeps the press from
        /// travelling further.
        /// </summary>
        private void waveImage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // マウスイベントの直前に他のウィンドウへアクティブが切り替わると、タイマが動いたまま残ることがあります。
            // そのため、ドラッグ／エンベロープ変更の各タイマが動いている場合は止めます。
            if (_regionDragTimer.IsEnabled == true)
            {
                _startBarDragging = false;
                _endBarDragging = false;
                _regionDragTimer.Stop();
                _oldStartSample = -1;
                _oldEndSample = -1;
            }
            if (_envelopeChangeTimer.IsEnabled == true)
            {
                _envelopeChangeTimer.Stop();
                _oldEnvelopeData = null;
            }

            // ウェーブフォーム画像をクリックした場合。ロードされていない場合は処理しません。
            if (_model != null)
            {

                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    // Controlキー押し下げの場合、そのときのマウス位置をエンベロープの変更開始点とし、マウスポインタを変えます。
                    // タイマを動かし、マウスアップになるまで設定を行います。
                    Point p = Mouse.GetPosition(waveImage);
                    waveImage.Cursor = System.Windows.Input.Cursors.Hand;
                    _envelopeChangePrevPointX = (int)p.X;
                    // MaxData is kept for the whole stroke so each tick divides by the peaks as
                    // they were at press time.
                    _originalMaxData = _model.MaxData;
                    // The pre-edit envelope is copied into a buffer of WaveWidth floats, so the
                    // model's envelope must fit in that width.
                    _oldEnvelopeData = new float[Config.WaveWidth];
                    _model.EnvelopeData.CopyTo(_oldEnvelopeData, 0);
                    _envelopeChangeTimer.Start();

                    e.Handled = true;
                }
                else if (IsOnStartBar() == true)
                {
                    // スタートバーをクリックした場合。
                    _startBarDragging = true;
                    _endBarDragging = false;
                    // Only the flags and the pre-drag region are set here; the drag timer starts
                    // on the first mouse move while the button is held.
                    _oldStartSample = _model.PlayStartSample;
                    _oldEndSample = _model.PlayEndSample;
                    e.Handled = true;
                }
                else if (IsOnEndBar() == true)
                {
                    // エンドバーをクリックした場合
                    _startBarDragging = false;
                    _endBarDragging = true;
                    _oldStartSample = _model.PlayStartSample;
                    _oldEndSample = _model.PlayEndSample;
                    e.Handled = true;
                }
                else if (Config.EnveropeEditMode == true)
                {
                    // エンベロープ編集モードの場合、そのときのマウス位置をエンベロープの変更開始点とし、マウスポインタを変えます。
                    // タイマを動かし、マウスアップになるまで設定を行います。
                    Point p = Mouse.GetPosition(waveImage);
                    waveImage.Cursor = System.Windows.Input.Cursors.Hand;
                    _envelopeChangePrevPointX = (int)p.X;
                    _originalMaxData = _model.MaxData;
                    _oldEnvelopeData = new float[Config.WaveWidth];
                    _model.EnvelopeData.CopyTo(_oldEnvelopeData, 0);
                    _envelopeChangeTimer.Start();

                    e.Handled = true;
                }
                else
                {
                    // それ以外をクリックした場合。再生中なら、それに合わせて再生ポイントを移動させます。
                    if (_model.IsPlaying == true)
                    {
                        // 再生ポイントを移動させます。
                        Point p = Mouse.GetPosition(waveImage);
                        // Seeking uses the same X-to-sample mapping as bar dragging and leaves the
                        // event unhandled.
                        BassEngine.SetCurrentSamplePosition(_model.StreamHandle, (long)((double)(_model.SampleCount) * (p.X / Config.WaveWidth)), _model.ChannelCount);
                    }
                }
            }
            else
            {
                _startBarDragging = false;
                _endBarDragging = false;
            }

            // A double-click during playback is consumed here so it goes no further.
            if (e.ClickCount == 2 && _model != null && _model.IsPlaying == true)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A right press moves a bar at once, without a timer, and reports the region from before
        /// the change only when the sample really differs.
        /// </summary>
        private void waveImage_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_model != null)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    // Shiftキー押し下げの場合
                    Point p = Mouse.GetPosition(waveImage);
                    long oldSample = _model.PlayEndSample;
                    long newSample = (long)((double)(_model.SampleCount) * (p.X / Config.WaveWidth));
                    if (oldSample != newSample)
                    {
                        _model.PlayEndSample = newSample;
                        _model.InvokeRegionChangedEvent(_model.PlayStartSample, oldSample);
                    }
                }
                else
                {
                    // Shiftキー押し下げしていなかった場合
                    Point p = Mouse.GetPosition(waveImage);
                    long oldSample = _model.PlayStartSample;
                    long newSample = (long)((double)(_model.SampleCount) * (p.X / Config.WaveWidth));
                    if (oldSample != newSample)
                    {
                        _model.PlayStartSample = newSample;
                        _model.InvokeRegionChangedEvent(oldSample, _model.PlayEndSample);
                    }
                }
            }
        }

        private void waveImage_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A press on a bar arms the drag, but the timer starts only here, on movement while
            // the button is held.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // ドラッグ・エンベロープ変更があった時にドラッグ・エンベロープ中でない場合はタイマを起動します。
                if ((_startBarDragging || _endBarDragging) && _regionDragTimer.IsEnabled == false)
                {
                    _regionDragTimer.Start();
                }
            }
            else
            {
                // Cursor hints are updated only while no edit is running, so the cursor set for a
                // drag or stroke stays in place; the order gives Ctrl first, then the bars, then
                // edit mode.
                if (_regionDragTimer.IsEnabled == false && _envelopeChangeTimer.IsEnabled == false)
                {
                    // ドラッグ中でなく、エンベロープ変更中でない場合の処理。
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        // CTRLキーを押し始めた時。
                        waveImage.Cursor = System.Windows.Input.Cursors.Hand;
                    }
                    else if (IsOnStartBar() == true || IsOnEndBar() == true)
                    {
                        waveImage.Cursor = System.Windows.Input.Cursors.SizeWE;
                    }
                    else if (Config.EnveropeEditMode == true)
                    {
                        waveImage.Cursor = System.Windows.Input.Cursors.Hand;
                    }
                    else
                    {
                        waveImage.Cursor = null;
                    }
                }
            }
        }

        private void waveImage_MouseEnter(object sender, MouseEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // CTRLキーを押し始めた時。
                waveImage.Cursor = System.Windows.Input.Cursors.Hand;
            }
            else if (_regionDragTimer.IsEnabled == true || IsOnStartBar() == true || IsOnEndBar() == true)
            {
                waveImage.Cursor = System.Windows.Input.Cursors.SizeWE;
            }
            else if (Config.EnveropeEditMode == true)
            {
                waveImage.Cursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                waveImage.Cursor = null;
            }
        }

        /// <summary>
        /// Reports whichever edit was pending at release and stops both timers, so a later tick
        /// cannot report the same edit twice.
        /// </summary>
        private void waveImage_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // エンベロープ変更とドラッグ変更を通知します。
            if (_model != null && _oldEnvelopeData != null)
            {
                _model.InvokeEnvelopeChangedEvent(_oldEnvelopeData);
            }
            if (_model != null && _oldStartSample != -1)
            {
                _model.InvokeRegionChangedEvent(_oldStartSample, _oldEndSample);
            }

            // ドラッグ情報をクリアします。
            _startBarDragging = false;
            _endBarDragging = false;
            _regionDragTimer.Stop();
            _envelopeChangeTimer.Stop();
            _oldEnvelopeData = null;
            _oldStartSample = -1;
            _oldEndSample = -1;
        }

        private void waveImage_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the release handled keeps later handlers and the bubbling right-button-up
            // event from seeing it.
            e.Handled = true;
        }
        #endregion
        #endregion
    }
}
