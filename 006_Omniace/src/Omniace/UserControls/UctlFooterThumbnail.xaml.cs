/*
 * Draws a thumbnail of the recorded data on a Win2D canvas and, while paused, lets a jog dial, a
 * drag or a tap move the view position through it. Initialize must run once DataContext already
 * holds the MainPageViewModel: it hooks property changes and the control mode event, then starts a
 * 100 ms timer whose ticks invalidate the canvas so ThumbnailImage_Draw repaints it. The jog dial
 * handler is attached only while the thumbnail has focus under the paused conditions, and is
 * detached on focus loss or when a mouse leaves. The jog, drag and record-state tap paths change
 * the view sampling count for the selected record type, keep it between a lower bound and the
 * current sampling count, and raise OnFooterThumbnailLimitOverMoveEvent when a bound is hit. The
 * color field is written by the property-change handler and read when drawing the XY and FFT
 * overlays.
 */
using System;
using System.Threading.Tasks;
using Windows.Devices.Input;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;

// ユーザー コントロールの項目テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlFooterThumbnail : UserControl
    {
        /// <summary>
        /// The page's view model, inherited as DataContext (as UctlFooterMenu), so the x:Bind
        /// bindings read it when they initialize.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;
        private int Mode = 1;
        private double prePositionX;
        /// <summary>
        /// Created and started by Initialize. Each further call to Initialize would start another
        /// timer and add another set of handlers, so ticks and subscriptions would multiply.
        /// </summary>
        private DispatcherTimer updateTimer;
        /// <summary>
        /// Trace color handed to the XY and FFT thumbnail drawing. It starts as KirokuColor and
        /// changes only when a MeasureBtnChecked change notification arrives.
        /// </summary>
        private Color color = Constant.KirokuColor;

        public UctlFooterThumbnail()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// UserControlの初期化と結線
        /// </summary>
        /// <param name="viewModel">MainPageViewModel</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // Subscribes on the passed instance, while the lines below read this.ViewModel from
            // DataContext. The two must be the same object for the color to follow the view model
            // that drawing reads.
            viewModel.PropertyChanged += ViewModel_PropertyChanged;

            // 記録方式を変更する処理を登録
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            // The panel is shown only in RandD mode. The same test runs again whenever the
            // control mode event fires.
            this.ThumbnailPanel.Visibility = this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == Models.RA3100RecordParameter.ControlModeEnum.RandD ? Visibility.Visible : Visibility.Collapsed;

            // The thumbnail is polled rather than pushed. Every 100 ms (about ten redraws a
            // second) the canvas is invalidated and the view model refreshes its progress
            // visibility. DispatcherTimer ticks run on the UI thread, so the handler can touch UI
            // elements directly.
            this.updateTimer = new DispatcherTimer();
            this.updateTimer.Interval = TimeSpan.FromMilliseconds(100);
            this.updateTimer.Tick += this.UpdateTimer_Tick;
            this.updateTimer.Start();
        }

        /// <summary>
        /// Visibility may only be set on the UI thread, so the change is posted through the
        /// Dispatcher. This lets the mode event be raised from any thread. The current ControlMode
        /// is read again inside the callback.
        /// </summary>
        private async Task ControlModeChange(Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                this.ThumbnailPanel.Visibility = this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == Models.RA3100RecordParameter.ControlModeEnum.RandD ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        /// <summary>
        /// ViewModelのプロパティ変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only MeasureBtnChecked is handled. Every other property name falls through without
            // effect.
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.MeasureBtnChecked):
                    // Any value other than true selects SaiseiColor. The next Draw pass picks up
                    // the new color.
                    if (ViewModel.MeasureBtnChecked == true)
                    {
                        this.color = Constant.KirokuColor;
                    }
                    else
                    {
                        this.color = Constant.SaiseiColor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Invalidate only schedules a Draw event. The actual painting happens in
        /// ThumbnailImage_Draw on a later frame.
        /// </summary>
        private void UpdateTimer_Tick(object sender, object e)
        {
            // GUIの再描画
            this.ThumbnailImage.Invalidate();
            ViewModel.UpdateThumbnailRecWholeProgressingVisibility();
        }

        /// <summary>
        /// ジョグダイヤル回転イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RA3100Event_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The thumbnail is chosen only for its Scale. The Replay state uses
            // FooterThumbnailforSaisei, and every other state uses FooterThumbnail.
            YTThumbnail footerThumbnail;
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                footerThumbnail = ViewModel.FooterThumbnailforSaisei;
            }
            else
            {
                footerThumbnail = ViewModel.FooterThumbnail;
            }

            // The step grows with the thumbnail scale and is truncated toward zero. For example,
            // Delta 3 with Scale 2.5 gives 75, while Delta -1 with Scale 0.05 gives -0.5, which
            // truncates to 0, so at small scales a single fine notch can move nothing.
            int move = (int)(e.Delta * footerThumbnail.Scale * 10);

            // Coarse mode multiplies the step by ten. With Delta 3 and Scale 2.5 above, the step
            // becomes 750.
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                move *= 10;
            }
            // Rotation is ignored unless the display is in Record or Replay and PauseChecked is
            // true. This check is separate from the one made when the handler was attached, so
            // un-pausing stops movement even while still subscribed.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record ||
                ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (ViewModel.PauseChecked == true)
                {
                    long _move = move;

                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            // The lower bound is YTChartHztPoint × DisplayRateX_Den and the upper
                            // bound is ThumbnailPrtCurrentSamplingCount. With a lower bound of
                            // 2000, a view count of 2100 and a move of -300, the sum 1800 is below
                            // the bound, so the count is pinned to 2000.
                            if (ViewModel.ThumbnailPrtViewSamplingCount + _move < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                                // The view count has just been set to the bound, so this argument
                                // reduces to _move itself (-300 in the example), provided the
                                // property returns the value it stored.
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailPrtViewSamplingCount + _move - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den);
                            }
                            else if (ViewModel.ThumbnailPrtViewSamplingCount + _move > ViewModel.ThumbnailPrtCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                                // As in the lower case, the argument reduces to _move, because the
                                // count now equals ThumbnailPrtCurrentSamplingCount.
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailPrtViewSamplingCount + _move - ViewModel.ThumbnailPrtCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount += _move;
                            }
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            // In FFT mode the bounds are tested against
                            // ThumbnailSSDFftSamplingCount, but the result is written to
                            // ThumbnailSSDViewSamplingCount.
                            if (ViewModel.FftBtnChecked == true)
                            {
                                // The FFT count is snapshotted before any write to the view count.
                                // Later sums therefore use the value it had on entry, even if a
                                // view-count setter changes it.
                                var savedSSDFftSamplingCount = ViewModel.ThumbnailSSDFftSamplingCount;
                                if (ViewModel.ThumbnailSSDFftSamplingCount + _move < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                                {
                                    // At the lower bound, the view count is pinned and the event
                                    // raised only when the view count is not already there.
                                    // Repeated turns against the bound therefore do not raise the
                                    // event again.
                                    if (ViewModel.ThumbnailSSDViewSamplingCount != Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                                    {
                                        ViewModel.ThumbnailSSDViewSamplingCount = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                                        ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + _move - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den);
                                    }
                                    // In this branch the FFT count still moves by the full _move,
                                    // with no clamping, even though its sum fell below the lower
                                    // bound.
                                    ViewModel.ThumbnailSSDFftSamplingCount = savedSSDFftSamplingCount + _move;
                                }
                                else if (ViewModel.ThumbnailSSDFftSamplingCount + _move > ViewModel.ThumbnailSSDCurrentSamplingCount)
                                {
                                    // Above the current count, the view count is pinned to
                                    // ThumbnailSSDCurrentSamplingCount. The reported argument
                                    // reduces to _move, and the FFT count is left unchanged.
                                    ViewModel.ThumbnailSSDViewSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                    ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + _move - ViewModel.ThumbnailSSDCurrentSamplingCount);
                                }
                                else if (ViewModel.ThumbnailSSDFftSamplingCount + _move < ViewModel.FFT.FftSetting1.SamplingPoints)
                                {
                                    // A sum below FftSetting1.SamplingPoints raises the view count
                                    // to SamplingPoints and reports no overshoot. This check comes
                                    // after the YTChartHztPoint × DisplayRateX_Den check, so it
                                    // only takes effect when SamplingPoints is the larger bound.
                                    ViewModel.ThumbnailSSDViewSamplingCount = (long)ViewModel.FFT.FftSetting1.SamplingPoints;
                                }
                                else
                                {
                                    // Within bounds, the view count follows the FFT count plus the
                                    // move, not its own previous value. For example, an FFT count
                                    // of 5000 and a move of 40 give a view count of 5040.
                                    ViewModel.ThumbnailSSDViewSamplingCount = savedSSDFftSamplingCount + _move;
                                }
                            }
                            else
                            {
                                // Without FFT, SSD uses the same clamp-and-report scheme as
                                // Printer, applied to the SSD view and current counts.
                                if (ViewModel.ThumbnailSSDViewSamplingCount + _move < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                                    ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + _move - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den);
                                }
                                else if (ViewModel.ThumbnailSSDViewSamplingCount + _move > ViewModel.ThumbnailSSDCurrentSamplingCount)
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                    ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + _move - ViewModel.ThumbnailSSDCurrentSamplingCount);
                                }
                                else
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount += _move;
                                }
                            }
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            // Memory uses the same clamp-and-report scheme as Printer, applied to
                            // the Mem view and current counts.
                            if (ViewModel.ThumbnailMemViewSamplingCount + _move < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailMemViewSamplingCount + _move - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den);
                            }
                            else if (ViewModel.ThumbnailMemViewSamplingCount + _move > ViewModel.ThumbnailMemCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailMemViewSamplingCount + _move - ViewModel.ThumbnailMemCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailMemViewSamplingCount += _move;
                            }
                            break;
                    }
                }
            }
        }

        #region イベント

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hands the footer area back to the menu: the menu becomes visible and this thumbnail
            // is collapsed.
            ViewModel.VisibilityFotterMenu = Visibility.Visible;
            ViewModel.VisibilityFotterThumbnail = Visibility.Collapsed;
        }

        /// <summary>
        /// サムネイルImage読み込み時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ThumbnailImage_CreateResources(CanvasControl sender, CanvasCreateResourcesEventArgs args)
        {
        }

        /// <summary>
        /// サムネイルImage描画時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ThumbnailImage_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Viewmodelがnullの場合は何もしない
            if (ViewModel == null)
            {
                // This guards the period before DataContext is set. The canvas can raise Draw
                // before Initialize runs.
                return;
            }

            // 描画処理
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                // The lock is held only for the DrawImage call, pairing with whatever code takes
                // ImageLock to update ImageCanvas. Layers are drawn in order (image, border, XY,
                // FFT), so later ones appear on top.
                lock (ViewModel.FooterThumbnail.ImageLock)
                {
                    // YTChart描画処理
                    args.DrawingSession.DrawImage(ViewModel.FooterThumbnail.ImageCanvas);
                }
                // The border layer is drawn only while the YT view is visible. It uses its own
                // BorderLock, separate from ImageLock.
                if (ViewModel.VisibilityYT == Visibility.Visible)
                {
                    lock (ViewModel.FooterThumbnail.BorderLock)
                    {
                        // YTChart描画処理
                        args.DrawingSession.DrawImage(ViewModel.FooterThumbnail.BorderCanvas);
                    }
                }
                if (ViewModel.VisibilityXYBase == Visibility.Visible)
                {
                    // The SSD whole count is passed for the XY overlay whatever the selected
                    // record type. It is cast to ulong, so a negative count would become a very
                    // large value.
                    ViewModel.XyBase.DrawThumbnail(args.DrawingSession, sender.Size.Width, sender.Size.Height, (ulong)ViewModel.ThumbnailSSDWholeSamplingCount, color, ViewModel.FooterThumbnail);
                }

                if (ViewModel.VisibilityFFT == Visibility.Visible)
                {
                    ViewModel.FFT.DrawThumbnail(args.DrawingSession, sender.Size.Width, sender.Size.Height, (ulong)ViewModel.ThumbnailSSDWholeSamplingCount, color, ViewModel.FooterThumbnail);
                }
            }
            else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Replay mirrors the Record path but reads FooterThumbnailforSaisei's canvases and
                // locks. In any other display state nothing is drawn, leaving the canvas at its
                // clear color.
                lock (ViewModel.FooterThumbnailforSaisei.ImageLock)
                {
                    // YTChart描画処理
                    args.DrawingSession.DrawImage(ViewModel.FooterThumbnailforSaisei.ImageCanvas);
                }
                if (ViewModel.VisibilityYT == Visibility.Visible)
                {
                    lock (ViewModel.FooterThumbnailforSaisei.BorderLock)
                    {
                        // YTChart描画処理
                        args.DrawingSession.DrawImage(ViewModel.FooterThumbnailforSaisei.BorderCanvas);
                    }
                }
                if (ViewModel.VisibilityXYBase == Visibility.Visible)
                {
                    ViewModel.XyBase.DrawThumbnail(args.DrawingSession, sender.Size.Width, sender.Size.Height, (ulong)ViewModel.ThumbnailSSDWholeSamplingCount, color, ViewModel.FooterThumbnailforSaisei);
                }

                if (ViewModel.VisibilityFFT == Visibility.Visible)
                {
                    ViewModel.FFT.DrawThumbnail(args.DrawingSession, sender.Size.Width, sender.Size.Height, (ulong)ViewModel.ThumbnailSSDWholeSamplingCount, color, ViewModel.FooterThumbnailforSaisei);
                }
            }
        }

        /// <summary>
        /// サムネイルImageエンターイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThumbnailImage_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            // The same eligibility test appears in GotFocus and Tapped. Record needs a target
            // channel on FooterThumbnail, while the SaiseiBtnChecked case also needs a non-null,
            // non-empty RecDataSelectedFolderName.
            if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record && ViewModel.FooterThumbnail.TargetChannel != null) ||
                (ViewModel.SaiseiBtnChecked == true && ViewModel.FooterThumbnailforSaisei.TargetChannel != null && ViewModel.RecDataSelectedFolderName != null && ViewModel.RecDataSelectedFolderName != string.Empty))
            {
                if (ViewModel.PauseChecked == true)
                {
                    // GotFocus is called directly and then focus is requested. If the focus change
                    // raises GotFocus as well, AddJogdialRotationChanged runs twice, and whether
                    // that adds a second handler depends on RA3100Event.
                    ThumbnailImage_GotFocus(sender, e);

                    // The sender must be a Control; any other type throws InvalidCastException
                    // here.
                    Control control = (Control)sender;
                    control.Focus(FocusState.Programmatic);
                }
            }
        }

        /// <summary>
        /// サムネイルImageムーブイベント
        /// <para>※ジョグダイヤルフォーカス取得処理のため</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThumbnailImage_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // The position is taken relative to the sender, so X is measured from the control's
            // left edge.
            var routedEventArgs = e.GetCurrentPoint(sender as UIElement);
            double positionX = routedEventArgs.Position.X;

            if (prePositionX != positionX)
            {
                prePositionX = positionX;
            }
        }

        private void ThumbnailImage_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            // Only a mouse leaving detaches the jog dial. Touch or pen exits keep the subscription
            // until focus is lost.
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                ThumbnailImage_LostFocus(sender, e);
            }
        }

        private void ThumbnailImage_GotFocus(object sender, RoutedEventArgs e)
        {
            if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record && ViewModel.FooterThumbnail.TargetChannel != null) ||
                (ViewModel.SaiseiBtnChecked == true && ViewModel.FooterThumbnailforSaisei.TargetChannel != null && ViewModel.RecDataSelectedFolderName != null && ViewModel.RecDataSelectedFolderName != string.Empty))
            {
                if (ViewModel.PauseChecked == true)
                {
                    // The handler is attached only when the view is eligible and paused.
                    // RA3100Event_JogdialRotationChanged re-checks the pause state on every
                    // rotation.
                    ViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(RA3100Event_JogdialRotationChanged);
                }
            }
        }

        private void ThumbnailImage_LostFocus(object sender, RoutedEventArgs e)
        {
            // Removal does not test any state, so every loss of focus or mouse exit detaches the
            // jog dial handler.
            ViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(RA3100Event_JogdialRotationChanged);

        }

        /// <summary>
        /// サムネイルImage操作イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThumbnailImage_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            // These defaults stay in place when neither Replay nor Record applies.
            double scale = 1;
            double imageWidth = 1;

            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (ViewModel.FooterThumbnailforSaisei.TargetChannel == null)
                {
                    return;
                }
                scale = ViewModel.FooterThumbnail.BorderScaleMatrix.M11 / ViewModel.DisplayRateX_Den;
                imageWidth = ViewModel.FooterThumbnailforSaisei.ImageWidth;
                if (ViewModel.PauseChecked == true)
                {
                    long move = (long)(e.Delta.Translation.X * Constant.YTChartHztPoint * scale / imageWidth);
                }
            }
            else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                // Without a target channel there is nothing to scroll, so the drag is ignored.
                if (ViewModel.FooterThumbnail.TargetChannel == null)
                {
                    return;
                }

                scale = ViewModel.FooterThumbnail.Scale;
                imageWidth = ViewModel.FooterThumbnail.ImageWidth;
                if (ViewModel.PauseChecked == true)
                {
                    // The drag width is converted to samples in proportion to YTChartHztPoint ×
                    // Scale over the image width, and the sign is inverted so a rightward drag
                    // lowers the view count. For example, a 50-pixel drag with YTChartHztPoint
                    // 1000, Scale 2 and an image width of 500 gives -200. Truncation happens
                    // before the negation.
                    long move = -(long)(e.Delta.Translation.X * Constant.YTChartHztPoint * scale / imageWidth);
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            // For drags the lower bound is YTChartHztPoint alone, without the
                            // DisplayRateX_Den factor used by the jog dial. The overshoot argument
                            // again reduces to move once the count is pinned.
                            if (ViewModel.ThumbnailPrtViewSamplingCount + move < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = Constant.YTChartHztPoint;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailPrtViewSamplingCount + move - Constant.YTChartHztPoint);
                            }
                            else if (ViewModel.ThumbnailPrtViewSamplingCount + move > ViewModel.ThumbnailPrtCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailPrtViewSamplingCount + move - ViewModel.ThumbnailPrtCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount += move;
                            }
                            break;
                        // SSD drags clamp only the view count. The FFT count and
                        // FftSetting1.SamplingPoints are not consulted here.
                        case MainPageViewModel.RecordType.SSD:
                            if (ViewModel.ThumbnailSSDViewSamplingCount + move < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = Constant.YTChartHztPoint;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + move - Constant.YTChartHztPoint);
                            }
                            else if (ViewModel.ThumbnailSSDViewSamplingCount + move > ViewModel.ThumbnailSSDCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailSSDViewSamplingCount + move - ViewModel.ThumbnailSSDCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount += move;
                            }
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            if (ViewModel.ThumbnailMemViewSamplingCount + move < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = Constant.YTChartHztPoint;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailMemViewSamplingCount + move - Constant.YTChartHztPoint);
                            }
                            else if (ViewModel.ThumbnailMemViewSamplingCount + move > ViewModel.ThumbnailMemCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(ViewModel.ThumbnailMemViewSamplingCount + move - ViewModel.ThumbnailMemCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailMemViewSamplingCount += move;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 指定位置にジャンプする
        /// </summary>
        /// <param name="x">クリック位置のX座標</param>
        /// <param name="width">描画位置の幅</param>
        private void JumpCurrentPosition(double x, double width)
        {
            // Taps do nothing unless PauseChecked is true, whatever the display state.
            if (ViewModel.PauseChecked == true)
            {
                long move = 0;
                double scale = 1;

                // The sub-position is reset before every jump, so the new position starts on a
                // whole sample.
                ViewModel.ThumbnailSubPosition = 0;

                if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    move = (long)(x / width * Constant.YTChartHztPoint * scale);
                    scale = ViewModel.FooterThumbnail.BorderScaleMatrix.M11 / ViewModel.DisplayRateX_Den;
                    long sampingCount = 0;
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            if (x == 0)
                            {
                                sampingCount = 0;
                            }
                            else
                            {
                                // The tap's fraction of the width maps linearly onto the whole
                                // replay count, using integer division after truncating x and
                                // width to long. For example, x 123.7 with width 500 and a whole
                                // count of 1,000,000 gives 123 × 1,000,000 / 500 = 246,000. A
                                // width below 1 truncates to 0 and throws DivideByZeroException
                                // for any nonzero x.
                                sampingCount = (long)x * ViewModel.ThumbnailPrtWholeSamplingCountSaisei / (long)width;
                            }
                            // The target is requested without clamping. Reaching the point is left
                            // to whatever handles OnRequestYTMoveToPoint.
                            ViewModel.OnRequestYTMoveToPoint(sampingCount);
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            if (x == 0)
                            {
                                sampingCount = 0;
                            }
                            else
                            {
                                sampingCount = (long)x * ViewModel.ThumbnailSSDWholeSamplingCountSaisei / (long)width;
                            }
                            ViewModel.OnRequestYTMoveToPoint(sampingCount);
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            if (x == 0)
                            {
                                sampingCount = 0;
                            }
                            else
                            {
                                sampingCount = (long)x * ViewModel.ThumbnailMemWholeSamplingCountSaisei / (long)width;
                            }
                            ViewModel.OnRequestYTMoveToPoint(sampingCount);
                            break;
                    }
                }
                else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                {
                    scale = ViewModel.FooterThumbnail.Scale;
                    // The move is the tap's fraction across the thumbnail scaled to
                    // YTChartHztPoint × Scale samples.
                    move = (long)(x / width * Constant.YTChartHztPoint * scale);
                    long movePosition = 0;
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            // The two YTChartHztPoint / 2 terms cancel, leaving View +
                            // YTChartHztPoint × Scale × (x/width − 0.5). A tap in the middle keeps
                            // the position, and the edges shift it by half a scaled chart width.
                            // For example, View 10000, YTChartHztPoint 1000, Scale 4 and a tap at
                            // 0.75 give 10000 − 500 − 2000 + 3000 + 500 = 11000.
                            movePosition = (long)((ViewModel.ThumbnailPrtViewSamplingCount - Constant.YTChartHztPoint / 2 - Constant.YTChartHztPoint * scale / 2) + move + Constant.YTChartHztPoint / 2);
                            if (movePosition < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = Constant.YTChartHztPoint;
                                // Unlike the jog and drag paths, the real overshoot is reported. A
                                // target of 750 against a bound of 1000 reports -250.
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - Constant.YTChartHztPoint);
                            }
                            else if (movePosition > ViewModel.ThumbnailPrtCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - ViewModel.ThumbnailPrtCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailPrtViewSamplingCount = movePosition;
                            }

                            break;
                        case MainPageViewModel.RecordType.SSD:
                            if (ViewModel.FftBtnChecked == true)
                            {
                                {
                                    // In FFT mode the + YTChartHztPoint / 2 term is left out, so
                                    // the same tap lands half a chart width lower than without
                                    // FFT. The result is then raised to at least
                                    // FftSetting1.SamplingPoints.
                                    movePosition = (long)((ViewModel.ThumbnailSSDViewSamplingCount - Constant.YTChartHztPoint / 2 - Constant.YTChartHztPoint * scale / 2) + move);
                                    if (movePosition < ViewModel.FFT.FftSetting1.SamplingPoints)
                                    {
                                        movePosition = ViewModel.FFT.FftSetting1.SamplingPoints;
                                    }
                                }
                            }
                            else
                            {
                                movePosition = (long)((ViewModel.ThumbnailSSDViewSamplingCount - Constant.YTChartHztPoint / 2 - Constant.YTChartHztPoint * scale / 2) + move + Constant.YTChartHztPoint / 2);
                            }
                            // The shared clamp to YTChartHztPoint and
                            // ThumbnailSSDCurrentSamplingCount runs after the FFT floor. If
                            // SamplingPoints is below YTChartHztPoint, the lower bound still
                            // applies and the event is raised.
                            if (movePosition < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = Constant.YTChartHztPoint;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - Constant.YTChartHztPoint);
                            }
                            else if (movePosition > ViewModel.ThumbnailSSDCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - ViewModel.ThumbnailSSDCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = movePosition;
                            }
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            // Memory taps follow the same centered formula and the same clamp as
                            // Printer.
                            movePosition = (long)((ViewModel.ThumbnailMemViewSamplingCount - Constant.YTChartHztPoint / 2 - Constant.YTChartHztPoint * scale / 2) + move + Constant.YTChartHztPoint / 2);
                            if (movePosition < Constant.YTChartHztPoint)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = Constant.YTChartHztPoint;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - Constant.YTChartHztPoint);
                            }
                            else if (movePosition > ViewModel.ThumbnailMemCurrentSamplingCount)
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                                ViewModel.OnFooterThumbnailLimitOverMoveEvent(movePosition - ViewModel.ThumbnailMemCurrentSamplingCount);
                            }
                            else
                            {
                                ViewModel.ThumbnailMemViewSamplingCount = movePosition;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// サムネイルImageクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThumbnailImage_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // In Replay, X is taken relative to the sender rather than to the canvas, as the
                // Record branch does. The width is the canvas's Width property, so the canvas
                // needs an explicit width for the fraction to be a finite number.
                JumpCurrentPosition(e.GetPosition(sender as UIElement).X, ((CanvasControl)((Windows.UI.Xaml.Controls.Button)sender).Content).Width);
            }
            else if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record && ViewModel.FooterThumbnail.TargetChannel != null) ||
                (ViewModel.SaiseiBtnChecked == true && ViewModel.FooterThumbnailforSaisei.TargetChannel != null && ViewModel.RecDataSelectedFolderName != null && ViewModel.RecDataSelectedFolderName != string.Empty))
            {
                if (ViewModel.PauseChecked == true)
                {
                    // The sender must be a Button whose Content is the CanvasControl; otherwise
                    // the casts throw InvalidCastException. The position is measured relative to
                    // the canvas itself.
                    JumpCurrentPosition(e.GetPosition(((CanvasControl)((Windows.UI.Xaml.Controls.Button)sender).Content)).X, ((CanvasControl)((Windows.UI.Xaml.Controls.Button)sender).Content).Width);
                }
            }

        }

        #endregion イベント
    }
}
