/*
 * Holds the thumbnail, sheet, record-trigger and print state of the main page view model. Most
 * values exist as a monitor copy and a Saisei copy, and the unsuffixed properties pick one or the
 * other by whether GUIDisplayState is Replay. The sampling-count setters clamp their input between
 * a chart-width floor and the current count, and while PauseChecked is set they raise
 * ThumbnailViewPointUpdateEvent so listeners can redraw. The scale picker works in two steps:
 * ThumbnailChSelectBtnClick copies the active thumbnail's slot, channel and scale into the shared
 * ChSelect fields and subscribes a one-shot callback, which writes the choice back and rebuilds
 * the label strings. Scale indexes 0 to 3 map to fixed factors, and index 4 maps to a whole-record
 * factor derived from the record's sample count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Omniace.Modules;
using Omniace.Models;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using Windows.UI.Xaml;
using Windows.Storage;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI;
using Windows.System.Profile;
using Windows.Storage.Pickers;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.Storage.FileProperties;
using Windows.Graphics.Display;
using System.Numerics;
using Windows.ApplicationModel.Resources;
using MathNet.Numerics.LinearAlgebra;
using System.Linq.Expressions;

namespace Omniace.ViewModels
{
    /// <summary>
    /// メインページ用の ViewModel クラスを提供します。
    /// </summary>
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// サムネイル用の最大（最新）モニタリング時点
        /// </summary>
        public long ThumbnailPrtViewSamplingCountMonitor
        {
            get => _ThumbnailPrtViewSamplingCountMonitor;
            // Clamps the requested view point into the range from Constant.YTChartHztPoint up to
            // ThumbnailPrtCurrentSamplingCountMonitor. The upper check runs second, so if the
            // current count is below the floor, the current count wins. Listeners are told of the
            // new point only while PauseChecked is true.
            set
            {
                long vt = value;
                if (vt < Constant.YTChartHztPoint)
                {
                    vt = Constant.YTChartHztPoint;
                }
                if (vt > ThumbnailPrtCurrentSamplingCountMonitor)
                {
                    vt = ThumbnailPrtCurrentSamplingCountMonitor;
                }
                _ThumbnailPrtViewSamplingCountMonitor = vt;
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }
        /// <summary>
        /// サムネイル用の最大（最新）再生時点
        /// </summary>
        public long ThumbnailPrtViewSamplingCountSaisei
        {
            get => _ThumbnailPrtViewSamplingCountSaisei;
            // The Saisei floor is the chart width multiplied by DisplayRateX_Den, so with a
            // denominator of 2 the view may not start before two chart widths of samples. The
            // ceiling is ThumbnailPrtCurrentSamplingCountSaisei, and as with the monitor copy the
            // ceiling wins when the two bounds cross.
            set
            {
                var x = value;
                if (x < Constant.YTChartHztPoint * DisplayRateX_Den)
                {
                    x = Constant.YTChartHztPoint * DisplayRateX_Den;
                }
                if (x > ThumbnailPrtCurrentSamplingCountSaisei)
                {
                    x = ThumbnailPrtCurrentSamplingCountSaisei;
                }
                _ThumbnailPrtViewSamplingCountSaisei = x;
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }

        /// <summary>
        /// サムネイル用のメモリ上に存在する全測定データ点数
        /// </summary>
        public long ThumbnailMemWholeSamplingCount
        {
            // Routes to the Saisei count in Replay and to the monitor count in every other display
            // state. The setter routes the same way, so a value written in one state is not what
            // the getter returns after the state changes.
            get
            {
                long ret = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ret = ThumbnailMemWholeSamplingCountSaisei;
                }
                else
                {
                    ret = ThumbnailMemWholeSamplingCountMonitor;
                }
                return ret;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailMemWholeSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailMemWholeSamplingCountMonitor = value;
                }
            }
        }
        /// <summary>
        /// サムネイル用のメモリ上に存在する全測定データ点数
        /// </summary>
        public long ThumbnailMemWholeSamplingCountMonitor
        {
            get => _ThumbnailMemWholeSamplingCountMonitor;
            set
            {
                _ThumbnailMemWholeSamplingCountMonitor = value;
            }

        }

        /// <summary>
        /// サムネイル用のメモリ上に存在する全測定データ点数
        /// </summary>
        public long ThumbnailMemWholeSamplingCountSaisei
        {
            get => _ThumbnailMemWholeSamplingCountSaisei;
            set
            {
                _ThumbnailMemWholeSamplingCountSaisei = value;
            }

        }
        /// <summary>
        /// Main画面サムネイル用の最大（最新）モニタリング時点
        /// </summary>
        public long ThumbnailMemCurrentSamplingCount
        {
            // Routes by display state like ThumbnailMemWholeSamplingCount, and the setter passes
            // the value through the target property's own cap.
            get
            {
                long ret = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ret = ThumbnailMemCurrentSamplingCountSaisei;
                }
                else
                {
                    ret = ThumbnailMemCurrentSamplingCountMonitor;
                }
                return ret;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailMemCurrentSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailMemCurrentSamplingCountMonitor = value;
                }
            }
        }
        /// <summary>
        /// Main画面サムネイル用の最大（最新）モニタリング時点
        /// </summary>
        public long ThumbnailMemCurrentSamplingCountMonitor
        {
            get => _ThumbnailMemCurrentSamplingCountMonitor;
            // Stores the value first and then caps it at ThumbnailMemWholeSamplingCountMonitor, so
            // the current point may equal the whole count: a whole count of 1000 with a value of
            // 1200 stores 1000. No change notification is raised here.
            set
            {
                _ThumbnailMemCurrentSamplingCountMonitor = value;
                if (value > ThumbnailMemWholeSamplingCountMonitor)
                {
                    _ThumbnailMemCurrentSamplingCountMonitor = ThumbnailMemWholeSamplingCountMonitor;
                }
            }
        }
        /// <summary>
        /// Main画面サムネイル用の最大（最新）リプレイ時点
        /// </summary>
        public long ThumbnailMemCurrentSamplingCountSaisei
        {
            get => _ThumbnailMemCurrentSamplingCountSaisei;
            // Unlike the monitor copy, the Saisei current point is capped one below the whole
            // count. A whole count of 1000 with a value of 1000 stores 999, and a whole count of 0
            // stores -1. Only the in-range branch goes through SetProperty and notifies bindings;
            // the capped branch writes the field directly.
            set
            {
                if (value >= ThumbnailMemWholeSamplingCountSaisei)
                {
                    _ThumbnailMemCurrentSamplingCountSaisei = ThumbnailMemWholeSamplingCountSaisei - 1;
                }
                else
                {
                    SetProperty(ref _ThumbnailMemCurrentSamplingCountSaisei, value);
                    _ThumbnailMemCurrentSamplingCountSaisei = value;
                }
            }
        }

        /// <summary>
        /// サムネイル用の各戦状態表示ポイント数
        /// </summary>
        public long ThumbnailMemViewSamplingCount
        {
            get
            {
                long ret = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ret = ThumbnailMemViewSamplingCountSaisei;
                }
                else
                {
                    ret = ThumbnailMemViewSamplingCountMonitor;
                }
                return ret;
            }
            // Forwards to the mode-specific property, which clamps the value and may raise the
            // update event. It then reads the clamped result back into
            // _ThumbnailMemViewSamplingCount, so that field holds the stored value rather than the
            // raw input.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailMemViewSamplingCountSaisei = value;
                    _ThumbnailMemViewSamplingCount = ThumbnailMemViewSamplingCountSaisei;
                }
                else
                {
                    ThumbnailMemViewSamplingCountMonitor = value;
                    _ThumbnailMemViewSamplingCount = ThumbnailMemViewSamplingCountMonitor;
                }
            }
        }
        /// <summary>
        /// Main画面サムネイル用の最大（最新）モニタリング時点
        /// </summary>
        public long ThumbnailMemViewSamplingCountMonitor
        {
            get => _ThumbnailMemViewSamplingCountMonitor;
            // Uses the same clamp as the Prt monitor view point, but bounded by
            // ThumbnailMemCurrentSamplingCountMonitor. Lowering the current point later does not
            // pull down an already stored view point; the bound only applies the next time this
            // setter runs.
            set
            {
                long vt = value;
                if (vt < Constant.YTChartHztPoint)
                {
                    vt = Constant.YTChartHztPoint;
                }
                if (vt > ThumbnailMemCurrentSamplingCountMonitor)
                {
                    vt = ThumbnailMemCurrentSamplingCountMonitor;
                }
                _ThumbnailMemViewSamplingCountMonitor = vt;
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }
        /// <summary>
        /// Main画面サムネイル用の最大（最新）リプレイ時点
        /// </summary>
        public long ThumbnailMemViewSamplingCountSaisei
        {
            get => _ThumbnailMemViewSamplingCountSaisei;
            // The floor is YTChartHztPoint times DisplayRateX_Den, and the ceiling is
            // ThumbnailMemCurrentSamplingCountSaisei, which is itself at most the Saisei whole
            // count minus one.
            set
            {
                var x = value;
                if (x < Constant.YTChartHztPoint * DisplayRateX_Den)
                {
                    x = Constant.YTChartHztPoint * DisplayRateX_Den;
                }
                if (x > ThumbnailMemCurrentSamplingCountSaisei)
                {
                    x = ThumbnailMemCurrentSamplingCountSaisei;
                }
                _ThumbnailMemViewSamplingCountSaisei = x;
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }

        /// <summary>
        /// サムネイル上YTグリッドで点数が更新されたときイベント
        /// </summary>
        public event EventHandler ThumbnailViewPointUpdateEvent;

        /// <summary>
        /// Raises ThumbnailViewPointUpdateEvent with empty arguments; the null-conditional call
        /// does nothing when no handler is subscribed. The clamping view-point setters and
        /// UpdateThumbnailViewPoint all funnel through here.
        /// </summary>
        public void OnUpdateThumbnailViewPoint()
        {
            ThumbnailViewPointUpdateEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// After a record-type toggle the thumbnail shows another record's view point, so its
        /// listeners are told at once.
        /// </summary>
        public void UpdateThumbnailViewPoint()
        {
            // Unlike the view-point setters, this raises the event regardless of PauseChecked.
            OnUpdateThumbnailViewPoint();
        }

        /// <summary>
        /// サムネイル表示倍率選択部
        /// </summary>
        public Visibility VisibilityThumbnailChSelect
        {
            get => _VisibilityThumbnailChSelect;
            set
            {
                // The change notification goes out before EndChSelect runs on collapse. Making the
                // panel visible triggers nothing beyond the notification.
                SetProperty(ref _VisibilityThumbnailChSelect, value);
                if (value == Visibility.Collapsed)
                {
                    EndChSelect();
                }
            }
        }

        /// <summary>
        /// サムネイル表示倍率選択部ボタン
        /// </summary>
        public Visibility VisibilityThumbnailChSelectBnt
        {
            get => _VisibilityThumbnailChSelectBtn;
            set => SetProperty(ref _VisibilityThumbnailChSelectBtn, value);
        }

        /// <summary>
        /// サムネイル表示倍率選択ボタンクリック
        /// </summary>
        public void ThumbnailChSelectBtnClick()
        {
            // Loads the picker's working fields from the Saisei thumbnail when SaiseiBtnChecked is
            // true, and from the monitor thumbnail otherwise; the choice follows the button, not
            // GUIDisplayState. Thumbnails keep zero-based slot numbers while the picker uses
            // one-based ones, so slot 0 appears as 1.
            ChSelectMode = ChSelectModeEnum.Fft;
            if (SaiseiBtnChecked)
            {
                ChSelectSelectedSlotNo = FooterThumbnailforSaisei.TargetChannelSlotNo + 1;
                ChSelectSlots = MainControl.RA3100ForSaisei.Slot;
                ChSelectSelectedCh = FooterThumbnailforSaisei.TargetChannel;
                TempThumbnailSelectScaleIndex = ThumbnailSelectScaleIndexForSaisei;
                // TempThumbnailSelectScaleIndex and TempThumbnailOutputWholeData hold the working
                // copy of the scale and export choice until the callback commits it.
                TempThumbnailOutputWholeData = FooterThumbnailforSaisei.OutputPPDataEnable;
            }
            else
            {
                ChSelectSelectedSlotNo = FooterThumbnail.TargetChannelSlotNo + 1;
                ChSelectSlots = MainControl.RA3100.Slot;
                ChSelectSelectedCh = FooterThumbnail.TargetChannel;
                TempThumbnailSelectScaleIndex = ThumbnailSelectScaleIndex;
                TempThumbnailOutputWholeData = FooterThumbnail.OutputPPDataEnable;
            }
            // The handler is added on each click and removes itself when it runs, so each
            // subscription is consumed by exactly one callback.
            ChSelectCallBackEvent += MainPageViewModel_ThumbnailChSelectCallBackEvent;
            VisibilityThumbnailChSelect = Visibility.Visible;
        }


        /// <summary>
        /// サムネイル全記録ビューの生成中インジケータの表示・非表示切換え
        /// </summary>
        public void UpdateThumbnailRecWholeProgressingVisibility()
        {
            // The indicator is visible only when all three conditions hold: Replay state, the
            // Saisei thumbnail in whole-record scale, and its whole-record build status Making.
            // Any other combination, including the monitor state, collapses it.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay && FooterThumbnailforSaisei.ScaleRecWhole && FooterThumbnailforSaisei.WholeThumbStatus == YTThumbnail.WholeRecordThnumbnail.StatusEnum.Making)
            {
                ThumbnailRecWholeProgressingVisibility = Visibility.Visible;
            }
            else
            {
                ThumbnailRecWholeProgressingVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// サムネイル表示倍率で選択したスロット
        /// </summary>
        public int SelectedThumbnailSlotNo { get; set; }
        /// <summary>
        /// 再生時のサムネイル表示倍率で選択したスロット
        /// </summary>
        public int SelectedThumbnailSlotNoforSaisei { get; set; }
        public ThumbnailScaleEnum SelectThnumbanilScale { get; set; }
        private void MainPageViewModel_ThumbnailChSelectCallBackEvent(object sender, EventArgs e)
        {
            // Unsubscribes before doing anything else, so a later callback does not re-run this
            // commit.
            ChSelectCallBackEvent -= MainPageViewModel_ThumbnailChSelectCallBackEvent;
            if (SaiseiBtnChecked)
            {
                // Converts the picker's one-based slot back to the thumbnail's zero-based number.
                // In this branch the Saisei thumbnail always ends in whole-record scale, because
                // ScaleRecWhole is set true and the stored index is set to 4.
                FooterThumbnailforSaisei.TargetChannelSlotNo = ChSelectSelectedSlotNo - 1;
                FooterThumbnailforSaisei.Scale = GetThumbnailScale(ThumbnailSelectScaleIndexForSaisei);
                FooterThumbnailforSaisei.TargetChannel = ChSelectSelectedCh;
                ThumbnailSelectScaleIndexForSaisei = 4;
                FooterThumbnailforSaisei.OutputPPDataEnable = TempThumbnailOutputWholeData;
                FooterThumbnailforSaisei.ScaleRecWhole = true;
                if (FooterThumbnailforSaisei.TargetChannel != null)
                {
                    /* Channelが選択された時 */
                    SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(), FooterThumbnailforSaisei.TargetChannel.ChNoForView);
                    // The whole-record label is "1/" followed by the localized Overall_ resource
                    // string, rather than a number.
                    SelectedThumbnailScaleString = "1" + "/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
                }
                else
                {
                    /* Channelが未選択の時 */
                    SelectedThumbnailChString = "---";
                    SelectedThumbnailScaleString = "---";
                }
            }
            else
            {
                // The scale is first taken from the current ThumbnailSelectScaleIndex, and then
                // the index is replaced by the picker's working copy. The index setter also
                // rewrites FooterThumbnail.Scale for indexes 0 to 3 and ignores 4 or above.
                FooterThumbnail.TargetChannelSlotNo = ChSelectSelectedSlotNo - 1;
                FooterThumbnail.Scale = GetThumbnailScale(ThumbnailSelectScaleIndex);
                FooterThumbnail.TargetChannel = ChSelectSelectedCh;
                ThumbnailSelectScaleIndex = TempThumbnailSelectScaleIndex;
                FooterThumbnail.OutputPPDataEnable = TempThumbnailOutputWholeData;
                // ScaleRecWhole follows whether the stored index is the whole-record slot 4.
                if (ThumbnailSelectScaleIndex == 4)
                {
                    FooterThumbnail.ScaleRecWhole = true;
                }
                else
                {
                    FooterThumbnail.ScaleRecWhole = false;
                }
                if (FooterThumbnail.TargetChannel != null)
                {
                    /* Channelが選択された時 */
                    SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                    // The label uses the numeric scale, so a scale of 20 reads "1/20".
                    SelectedThumbnailScaleString = "1" + "/" + FooterThumbnail.Scale.ToString();
                    try
                    {
                        // Re-derives the index from the thumbnail's actual ScaleRecWhole and Scale
                        // values through GetThumbnailScaleEnum and GetThumbnailScaleIndex. Any
                        // exception falls back to index 0, the 10x entry.
                        ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                    }
                    catch (Exception)
                    {
                        ThumbnailSelectScaleIndex = 0;
                    }
                }
                else
                {
                    /* Channelが未選択の時 */
                    SelectedThumbnailChString = "---";
                    SelectedThumbnailScaleString = "---";
                    // With no channel selected, both labels show "---" and the index resets to 0.
                    ThumbnailSelectScaleIndex = 0;
                }
            }
        }

        /// <summary>
        /// サムネイル表示倍率で選択したCHの文字列
        /// </summary>
        public string SelectedThumbnailChString
        {
            get => _SelectedThumbnailChString;
            set => SetProperty(ref _SelectedThumbnailChString, value);
        }

        /// <summary>
        /// サムネイル表示倍率で選択した倍率の文字列
        /// </summary>
        public string SelectedThumbnailScaleString
        {
            get => _SelectedThumbailScaleString;
            set => SetProperty(ref _SelectedThumbailScaleString, value);
        }

        /// <summary>
        /// scaleIndexからスケール値を取得
        /// </summary>
        /// <returns></returns>
        public double GetThumbnailScale(int scaleIndex)
        {
            // The result starts at 1, which is also what comes back when the whole-record case
            // matches no record type or the lookup throws.
            double dRet = 1;
            try
            {
                switch (scaleIndex)
                {
                    case 0:
                        dRet = 10;
                        break;
                    case 1:
                        dRet = 20;
                        break;
                    case 2:
                        dRet = 50;
                        break;
                    case 3:
                        dRet = 100;
                        break;
                    case 4:
                        // Index 4 fits the whole record into the chart: the factor is the record's
                        // sample count divided by Constant.YTChartHztPoint, so a record three
                        // chart widths long gives 3. The Saisei structure is used in Replay and
                        // the live structure otherwise.
                        RA3100Structure RA3100;
                        if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                        {
                            RA3100 = MainControl.RA3100ForSaisei;
                        }
                        else
                        {
                            RA3100 = MainControl.RA3100;
                        }
                        switch (SelectedRecordType)
                        {
                            case RecordType.Printer:
                                // The cast to double keeps fractional factors, so a record one and
                                // a half chart widths long gives 1.5 rather than 1.
                                dRet = (double)RA3100.PrinterSampleCount / Constant.YTChartHztPoint;
                                break;
                            case RecordType.SSD:
                                dRet = (double)RA3100.StorageSampleCount / Constant.YTChartHztPoint;
                                break;
                            case RecordType.Memory:
                                // MemoryBlockViewNo is one-based: a value of 0 or below leaves the
                                // factor at 1, and the block list is indexed with
                                // MemoryBlockViewNo - 1.
                                if (MemoryBlockViewNo > 0)
                                {
                                    dRet = RA3100.RA3100MemStatus.MemoryRecordBlocks[MemoryBlockViewNo - 1].RecordDataSampleNum / Constant.YTChartHztPoint;
                                }
                                break;
                        }
                        break;
                    default:
                        // Any other index, including a negative one, falls back to the 10x factor.
                        dRet = 10;
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception raised during the lookup yields a factor of 1.
                dRet = 1;
            }
            return dRet;
        }

        /// <summary>
        /// scaleIndexからScaleEnumを取得
        /// </summary>
        /// <returns></returns>
        public int GetThumbnailScaleIndex(ThumbnailScaleEnum scale)
        {
            // Inverts the index order used by GetThumbnailScale: Scale10 to Scale100 give 0 to 3,
            // and ScaleRecWhole gives 4. Any other enum value gives 0.
            int ret = 0;
            switch (scale)
            {
                case ThumbnailScaleEnum.Scale10:
                    ret = 0;
                    break;
                case ThumbnailScaleEnum.Scale20:
                    ret = 1;
                    break;
                case ThumbnailScaleEnum.Scale50:
                    ret = 2;
                    break;
                case ThumbnailScaleEnum.Scale100:
                    ret = 3;
                    break;
                case ThumbnailScaleEnum.ScaleRecWhole:
                    ret = 4;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// サムネイル倍率を取得（10倍、20倍、50倍、100倍、記録範囲、全記録）
        /// </summary>
        /// <returns></returns>
        public ThumbnailScaleEnum GetThumbnailScaleEnum(YTThumbnail yTThumbnail)
        {
            ThumbnailScaleEnum ret = ThumbnailScaleEnum.Scale10;
            // ScaleRecWhole on the thumbnail takes precedence over its numeric Scale.
            if (yTThumbnail.ScaleRecWhole == true)
            {
                ret = ThumbnailScaleEnum.ScaleRecWhole;
            }
            else
            {
                var targetScale = yTThumbnail.Scale;
                // Uses exact double equality, so only scales of exactly 10, 20, 50 or 100 match.
                // Any other value, such as a whole-record factor of 3 or 12.5, is reported as
                // ScaleRecWhole.
                if (10.0.Equals(targetScale))
                {
                    ret = ThumbnailScaleEnum.Scale10;
                }
                else if (20.0.Equals(targetScale))
                {
                    ret = ThumbnailScaleEnum.Scale20;
                }
                else if (50.0.Equals(targetScale))
                {
                    ret = ThumbnailScaleEnum.Scale50;
                }
                else if (100.0.Equals(targetScale))
                {
                    ret = ThumbnailScaleEnum.Scale100;
                }
                else
                {
                    ret = ThumbnailScaleEnum.ScaleRecWhole;
                }
            }
            return ret;
        }

        /// <summary>
        /// サムネイル設定セルフコントロールの設定値を一時的に記録する
        /// </summary>
        public int TempThumbnailSelectScaleIndex { get; set; }
        /// <summary>
        /// サムネイル倍率選択ボタンの状態
        /// </summary>
        public int ThumbnailSelectScaleIndex
        {
            get => _ThumbnailSelectScaleIndex;
            set
            {
                // Only indexes below 4 are accepted; 4 or above is dropped without storing,
                // notifying or touching the thumbnail. An accepted index pushes its factor into
                // FooterThumbnail.Scale before notification, when the thumbnail exists. A negative
                // index passes the check and gets the 10x default factor.
                if (value < 4)
                {
                    if (FooterThumbnail != null)
                    {
                        FooterThumbnail.Scale = GetThumbnailScale(value);
                    }
                    SetProperty(ref _ThumbnailSelectScaleIndex, value);
                }
            }
        }

        /// <summary>
        /// サムネイル倍率選択ボタンの状態
        /// </summary>
        public int ThumbnailSelectScaleIndexForSaisei
        {
            get => _ThumbnailSelectScaleIndexForSaisei;
            set
            {
                // Unlike the monitor setter, this accepts every index, including 4, whose factor
                // comes from the record's sample count at the time of the call.
                if (FooterThumbnailforSaisei != null)
                {
                    FooterThumbnailforSaisei.Scale = GetThumbnailScale(value);
                }
                SetProperty(ref _ThumbnailSelectScaleIndexForSaisei, value);
            }
        }

        /// <summary>
        /// 全記録をエクスポートするかどうかを保存する
        /// </summary>
        public bool TempThumbnailOutputWholeData { get; set; }
        /// <summary>
        /// Itemのコレクション
        /// </summary>
        public List<ThumbnailScaleItem> ThumbnailScaleItems { get; set; }
        /// <summary>
        /// Itemのコレクション
        /// </summary>
        public List<ThumbnailScaleItem> ThumbnailScaleItemsForSaisei { get; set; }

        /// <summary>
        /// サムネイルの下段の位置（％）
        /// </summary>
        public long ThumbnailSubPosition { get; set; }
        
        /// <summary>
        /// 選択しているシートナンバー
        /// </summary>
        public int SelectedSheetNumber
        {
            get => _SelectedSheetNumber;
            // Sheet numbers are zero-based inside and shown one-based, so a value of 0 shows the
            // SHEET_ resource text followed by 1. The label is updated before the number itself is
            // stored and notified.
            set
            {
                // シート番号表示を更新する。
                SelectedSheetNumberString = ResourceLoader.GetForViewIndependentUse().GetString("SHEET_") + (value + 1).ToString();
                SetProperty(ref _SelectedSheetNumber, value);
            }
        }
        /// <summary>
        /// 選択しているシートナンバー(文字列)
        /// </summary>
        public string SelectedSheetNumberString
        {
            get => _SelectedSheetNumberString;
            set => SetProperty(ref _SelectedSheetNumberString, value);
        }

        /// <summary>
        /// シート切換え要求中のフラグ
        /// </summary>
        public int ChangeSelectedSheetStatus { get; set; }

        /// <summary>
        /// 表示部のインスタンスを返す
        /// </summary>
        public DigitalView DigitalView
        {
            get
            {
                // Returns the Saisei view in Replay and the monitor view otherwise; this getter
                // never returns DigitalView_Comp.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return DigitalView_Saisei;
                }
                else
                {
                    return DigitalView_Monitor;
                }
            }
        }
        /// <summary>
        /// 表示部のインスタンス（モニター用）
        /// </summary>
        public DigitalView DigitalView_Monitor { get => _DigitalView_Monitor; set => _DigitalView_Monitor = value; }
        public DigitalView DigitalView_Saisei { get => _DigitalView_Saisei; set => _DigitalView_Saisei = value; }
        public DigitalView DigitalView_Comp { get => _DigitalView_Comp; set => _DigitalView_Comp = value; }

        /// <summary>
        /// GUI上のメインPivotのタブ表示位置を示すインデックス
        /// 0:MeasureView
        /// 1:DigitalView
        /// 2:ToolsView
        /// </summary>
        public int TrgPivotIndex { get => _TrgPivotIndex; set => SetProperty(ref _TrgPivotIndex, value); }

        /// <summary>
        /// プレトリガ記録の各種コントロールの表示状態
        /// </summary>
        public Visibility TrgMemoryChVisibility
        {
            get => _TrgMemoryChVisibility;
            set => SetProperty(ref _TrgMemoryChVisibility, value);
        }
        /// <summary>
        /// 記録トリガでプレトリガ記録を使用するか否か
        /// </summary>
        public bool TrgMemoriBtnChecked
        {
            get => _TrgMemoriBtnChecked;
            set
            {
                SetProperty(ref _TrgMemoriBtnChecked, value);
            }
        }

        /// <summary>
        /// ボタンの状態が変更されたらMEMORYTrgボタンのアクティブ状態も同期する
        /// </summary>
        public bool MemoryTrgChActive
        {
            get => _MemoryTrgChActive;
            set
            {
                SetProperty(ref _MemoryTrgChActive, value);
            }
        }

        /// <summary>
        /// 記録トリガプレトリガ記録で前回選択していたアナログチャネルの番号
        /// </summary>
        public int PreMemTrgSelectedCh
        {
            get => _PreMemTrgSelectedCh;
            set
            {
                SetProperty(ref _PreMemTrgSelectedCh, value);
            }
        }
        /// <summary>
        /// 記録トリガプレトリガ記録で選択しているアナログチャネルの番号
        /// </summary>
        public int MemTrgSelectedCh
        {
            get => _MemTrgSelectedCh;
            set
            {
                // Records the outgoing channel in PreMemTrgSelectedCh only when the value actually
                // changes. Setting channel 2, then 5, then 5 again leaves the previous channel at
                // 2.
                if (_MemTrgSelectedCh != value)
                {
                    PreMemTrgSelectedCh = _MemTrgSelectedCh;
                }
                SetProperty(ref _MemTrgSelectedCh, value);
            }
        }
        /// <summary>
        /// 記録トリガパネル表示部のアナログ記録トリガの項目の文字列
        /// </summary>
        public ObservableCollection<string> TrgChSelectText
        {
            get => _TrgChSelectText;
            set => SetProperty(ref _TrgChSelectText, value);
        }
        /// <summary>
        /// トリガモードボタンの状態
        /// </summary>
        public bool TriggerModeIsChecked
        {
            get => _TriggerModeIsChecked;
            set
            {
                // TriggerMode follows the check state, with checked meaning AND and unchecked
                // meaning OR. It is set before the button's own field, so TriggerMode
                // notifications go out first.
                if (value)
                {
                    TriggerMode = TriggerModeEnum.AND;
                }
                else
                {
                    TriggerMode = TriggerModeEnum.OR;
                }
                SetProperty(ref _TriggerModeIsChecked, value);
            }
        }
        /// <summary>
        /// トリガモード
        /// </summary>
        public TriggerModeEnum TriggerMode
        {
            get => _TriggerMode;
            set => SetProperty(ref _TriggerMode, value);
        }
        /// <summary>
        /// 記録トリガパネル表示部のアナログ記録トリガチェックボックスの有効（＝選択可否判断）状態
        /// </summary>
        public ObservableCollection<bool> TrgChSelectEnabel
        {
            get => _TrgChSelectEnabel;
            set => SetProperty(ref _TrgChSelectEnabel, value);
        }
        /// <summary>
        /// 記録トリガパネル表示部のアナログ記録トリガチェックボックスの選択状態
        /// </summary>
        public ObservableCollection<bool> TrgChSelectChecked
        {
            get => _TrgChSelectChecked;
            set => SetProperty(ref _TrgChSelectChecked, value);
        }
        /// <summary>
        /// 選択しているチャネル
        /// </summary>
        public int SelectedChnnel { get; set; }

        /// <summary>
        /// アナログ記録トリガのフィルタ時間値
        /// </summary>
        public int AnalogFilterTime
        {
            get => _AnalogFilterTime;
            set => SetProperty(ref _AnalogFilterTime, value);
        }
        /// <summary>
        /// アナログ記録トリガの検出閾値上限値
        /// </summary>
        public double AnalogThresholdUppder
        {
            get => _AnalogThresholdUpper;
            set => SetProperty(ref _AnalogThresholdUpper, value);
        }
        /// <summary>
        /// アナログ記録トリガの検出閾値下限値
        /// </summary>
        public double AnalogThresholdLower
        {
            get => _AnalogThresholdLower;
            set => SetProperty(ref _AnalogThresholdLower, value);
        }
        /// <summary>
        /// アナログ記録トリガの検出条件リストボックスの選択された位置
        /// </summary>
        public int AnalogTriggerTypeSelectedIndex
        {
            get => _AnalogTriggerTypeSelectedIndex;
            set
            {
                // This equality guard ends the mutual calls between this property and
                // AnalogTriggerType. The index is cast straight to the detection enum, so the list
                // order must match the enum's numeric values.
                if (_AnalogTriggerTypeSelectedIndex != value)
                {
                    SetProperty(ref _AnalogTriggerTypeSelectedIndex, value);
                    if (AnalogTriggerType != (global::BinaryDataHeader.TriggerAnalogDetection)value)
                    {
                        AnalogTriggerType = (global::BinaryDataHeader.TriggerAnalogDetection)value;
                    }
                }
            }
        }

        /// <summary>
        /// アナログ記録トリガの検出条件
        /// </summary>
        public global::BinaryDataHeader.TriggerAnalogDetection AnalogTriggerType
        {
            get => _AnalogTriggerType;
            set
            {
                // Sets the list index before its own field. For a new value, the index setter
                // stores it, sees this field still holding the old value, and calls back here.
                // That nested call sets the index again, which now matches and returns, and then
                // stores the field; the outer call stores it once more.
                if (_AnalogTriggerType != value)
                {
                    AnalogTriggerTypeSelectedIndex = (int)value;
                    _AnalogTriggerType = value;

                }
            }
        }

        /// <summary>
        /// デジタル記録トリガ画面からマスク対象ビット（有効化するビット）
        /// </summary>
        public ObservableCollection<bool> LogicBitActives
        {
            get => _LogicBitActives;
            set => SetProperty(ref _LogicBitActives, value);
        }
        /// <summary>
        /// デジタル記録トリガ画面から検出条件ビットを示す。
        /// LogicBitActive=trueかつLogicBitPattern=trueのビットが揃った
        /// ときに、Triggerが発生したとAmbaraから受信するので、OnAmbaraMessageAnalyzerAC_LogicTriggerAppearで
        /// isExistを確認しLogicBitActivesとLogicBitPatternを比較してTrigger
        /// の成立条件が揃っているか否かを判定する。
        /// </summary>
        public ObservableCollection<bool> LogicBitPattern
        {
            get => _LogicBitPattern;
            set => SetProperty(ref _LogicBitPattern, value);
        }
        /// <summary>
        /// デジタル記録トリガのOR,AND切換え
        /// </summary>
        public bool LogicModeIsChecked
        {
            get => _LogicModeIsChecked;
            set
            {
                // Acts only on a real change. LogicTriggerMode is switched only when it disagrees
                // with the new check state, with checked meaning AND; a mode that already matches
                // is left as it is.
                if (_LogicModeIsChecked != value)
                {
                    SetProperty(ref _LogicModeIsChecked, value);
                    if (LogicTriggerMode == TriggerModeEnum.AND && value == false)
                    {
                        LogicTriggerMode = TriggerModeEnum.OR;
                    }
                    if (LogicTriggerMode == TriggerModeEnum.OR && value == true)
                    {
                        LogicTriggerMode = TriggerModeEnum.AND;
                    }
                }
            }
        }
        /// <summary>
        /// デジタル記録トリガのAND/ORの動作状態を示す
        /// 各トリガセットを有効化（マスク対象ビットで有効にしたビットのみ）
        /// ＡＮＤは指定したデジタルデータ検出時記録開始
        /// ORは有効にした個々のビットごと
        /// </summary>
        public TriggerModeEnum LogicTriggerMode
        {
            get => _LogicTriggerMode;
            set => SetProperty(ref _LogicTriggerMode, value);
        }

        /// <summary>
        /// 記録トリガ検出閾値上限値スライドバーが操作中か
        /// </summary>
        public bool TriggerUpperThresholdChanging { get; set; }

        /// <summary>
        /// 記録トリガ検出閾値下限値スライドバーが操作中か
        /// </summary>
        public bool TriggerLowerThresholdChanging { get; set; }

        /// <summary>
        /// GUI上のメガピボットのタブ表示位置を示すインデックス
        /// 0:PrintView
        /// 1:StatisticalView
        /// 2:UserDefinedView
        /// 3:PresetView
        /// </summary>
        public int ToolsPivotIndex
        {
            get => _ToolsPivotIndex;
            set => SetProperty(ref _ToolsPivotIndex, value);
        }

        /// <summary>
        /// 統計計算進捗ダイアログ作成中
        /// </summary>
        public bool DuringStatisicalCalculation { get; set; }


        /// <summary>
        /// プリント時のヘッダコントロールのViewModel記録に使用するAmbara向けデータをセットする
        /// </summary>
        public UctlSettingPrintViewModel PrintHeaderViewModel { get => _PrintHeaderViewModel; set => _PrintHeaderViewModel = value; }
        /// <summary>
        /// プリント時のヘッダコントロールのViewModelフッターに使用するAmbara向けデータをセットする
        /// </summary>
        public UctlSettingPrintViewModel PrintFooterViewModel { get => _PrintFooterViewModel; set => _PrintFooterViewModel = value; }

        /// <summary>
        /// プリント時にヘッダのテキストを印字するかどうか
        /// </summary>
        public bool PrintHeaderTextEnable
        {
            get
            {
                // Replay reads the Saisei flag and every other state reads the monitor flag. The
                // other combined print flags in this file choose the same way.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return PrintHeaderTextEnableSaisei;
                }
                return PrintHeaderTextEnableMonitor;
            }
        }

        /// <summary>
        /// プリント時にヘッダにチャネル名を印字するかどうか
        /// </summary>
        public bool PrintHeaderChannelNameEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return PrintHeaderChannelNameEnableSaisei;
                }
                return PrintHeaderChannelNameEnableMonitor;
            }
        }

        /// <summary>
        /// プリント時にアノテーションを印字するかどうか
        /// </summary>
        public bool PrintAnnotationTextEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return PrintAnnotationTextEnableSaisei;
                }
                return PrintAnnotationTextEnableMonitor;
            }
        }

        /// <summary>
        /// プリント時にフッターのテキストを印字するかどうか
        /// </summary>
        public bool PrintFooterTextEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return PrintFooterTextEnableSaisei;
                }
                return PrintFooterTextEnableMonitor;
            }
        }

        /// <summary>
        /// プリント時にフッターのスケールを印字するかどうか
        /// </summary>
        public bool PrintFooterScaleEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return PrintFooterScaleEnableSaisei;
                }
                return PrintFooterScaleEnableMonitor;
            }
        }
        /// <summary>
        /// プリント時にヘッダのテキストを印字するかどうか
        /// </summary>
        public bool PrintHeaderTextEnableMonitor
        {
            get => _PrintHeaderTextEnableMonitor;
            set
            {
                // Stores the flag first, then passes the live recorder's state to
                // UpdatePrintHeaderEnableForGBM: whether the printer record is active
                // (RecordActive above 0), its PrintActive value, and whether ControlMode is MFG.
                // Only MainControl.RA3100 is read here, never the Saisei structure.
                SetProperty(ref _PrintHeaderTextEnableMonitor, value);
                UpdatePrintHeaderEnableForGBM(
                    MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0,
                    MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive,
                    (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG));
            }
        }

        /// <summary>
        /// プリント時にヘッダにチャネル名を印字するかどうか
        /// </summary>
        public bool PrintHeaderChannelNameEnableMonitor
        {
            get => _PrintHeaderChannelNameEnableMonitor;
            set
            {
                // Repeats the header text flag's recomputation, so changing either monitor header
                // flag refreshes the combined state.
                SetProperty(ref _PrintHeaderChannelNameEnableMonitor, value);
                UpdatePrintHeaderEnableForGBM(
                    MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0,
                    MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive,
                    (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG));
            }
        }

        /// <summary>
        /// プリント時のヘッダの使用状況
        /// </summary>
        public ChNamePrintPositionEnum PrintChNamePositionMonitor
        {
            get => _PrintChNamePositionMonitor;
            set
            {
                SetProperty(ref _PrintChNamePositionMonitor, value);
            }
        }

        /// <summary>
        /// プリント時にアノテーションを印字するかどうか
        /// </summary>
        public bool PrintAnnotationTextEnableMonitor
        {
            get => _PrintAnnotationTextEnableMonitor;
            set => SetProperty(ref _PrintAnnotationTextEnableMonitor, value);
        }

        /// <summary>
        /// プリント時にフッターのテキストを印字するかどうか
        /// </summary>
        public bool PrintFooterTextEnableMonitor
        {
            get => _PrintFooterTextEnableMonitor;
            set => SetProperty(ref _PrintFooterTextEnableMonitor, value);
        }

        /// <summary>
        /// プリント時にフッターのスケールを印字するかどうか
        /// </summary>
        public bool PrintFooterScaleEnableMonitor
        {
            get => _PrintFooterScaleEnableMonitor;
            set => SetProperty(ref _PrintFooterScaleEnableMonitor, value);
        }

        /// <summary>
        /// プリント時にヘッダのテキストを印字するかどうか
        /// </summary>
        public bool PrintHeaderTextEnableSaisei
        {
            get => _PrintHeaderTextEnableSaisei;
            set
            {
                // The Saisei header flags only store and notify; unlike their monitor
                // counterparts, they do not call UpdatePrintHeaderEnableForGBM.
                SetProperty(ref _PrintHeaderTextEnableSaisei, value);
            }
        }

        /// <summary>
        /// プリント時にヘッダのテキストにチャネル名を印字するかどうか
        /// </summary>
        public bool PrintHeaderChannelNameEnableSaisei
        {
            get => _PrintHeaderChannelNameEnableSaisei;
            set => SetProperty(ref _PrintHeaderChannelNameEnableSaisei, value);
        }

        /// <summary>
        /// プリント時のヘッダの使用状況
        /// </summary>
        public ChNamePrintPositionEnum PrintChNamePositionSaisei
        {
            get => _PrintChNamePositionSaisei;
            set
            {
                SetProperty(ref _PrintChNamePositionSaisei, value);
            }
        }

        /// <summary>
        /// プリント時にアノテーションを印字するかどうか
        /// </summary>
        public bool PrintAnnotationTextEnableSaisei
        {
            get => _PrintAnnotationTextEnableSaisei;
            set => SetProperty(ref _PrintAnnotationTextEnableSaisei, value);
        }

        /// <summary>
        /// プリント時にフッターのテキストを印字するかどうか
        /// </summary>
        public bool PrintFooterTextEnableSaisei
        {
            get => _PrintFooterTextEnableSaisei;
            set => SetProperty(ref _PrintFooterTextEnableSaisei, value);
        }

        /// <summary>
        /// プリント時にフッターのスケールを印字するかどうか
        /// </summary>
        public bool PrintFooterScaleEnableSaisei
        {
            get => _PrintFooterScaleEnableSaisei;
            set => SetProperty(ref _PrintFooterScaleEnableSaisei, value);
        }
    }
}
