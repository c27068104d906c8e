using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using Prism.Mvvm;
using System.Runtime.CompilerServices;
using Prism.Commands;
using Windows.Media.Audio;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Prism.Events;
using Windows.UI.ViewManagement;
using System.Numerics;
using Windows.Devices.Input;
using Windows.Graphics.Display;
using System.Threading;
using Windows.Storage;
using System.Collections.Concurrent;
using RA3100FileConverterWPF;
using Omniace.UserControls;
using Windows.Storage.Pickers;
using Microsoft.Graphics.Canvas;
using Windows.UI.Core;
using static Omniace.Models.SamplingTime;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public void ChTabChengeTrg()
        {
            ChTab = new BitmapImage(new Uri("ms-appx:///image/subp_tab_3.png"));

            // タブの表示を切り替える
            VisibilityTabCh = Visibility.Collapsed;
            VisibilityTabDegital = Visibility.Collapsed;
            VisibilityTabTrg = Visibility.Visible;
            VisibilityTabTools = Visibility.Collapsed;

            // タブの色を切り替える
            ChTabChTxtColor = color2; 
            ChTabDegitalTxtColor = color2; 
            ChTabTrgTxtColor = color1;
            ChTabToolsTxtColor = color2; 
        }

        public void ChTabChengeTools()
        {
            ChTab = new BitmapImage(new Uri("ms-appx:///image/subp_tab_4.png"));

            // タブの表示を切り替える
            VisibilityTabCh = Visibility.Collapsed;
            VisibilityTabDegital = Visibility.Collapsed;
            VisibilityTabTrg = Visibility.Collapsed;
            VisibilityTabTools = Visibility.Visible;

            // タブの色を切り替える
            ChTabChTxtColor = color2; 
            ChTabDegitalTxtColor = color2; 
            ChTabTrgTxtColor = color2; 
            ChTabToolsTxtColor = color1;
        }

        public void AddControl(UserControl ctrl)
        {
            AddDialogControlRequest.GetEvent<Prism.Events.PubSubEvent<Control>>().Publish(ctrl);
        }

        public void RemoveControl(UserControl ctrl)
        {
            RemoveDialogControlRequest.GetEvent<Prism.Events.PubSubEvent<Control>>().Publish(ctrl);
        }

        public void AddExpandControl(UctlExPandButton.AddExpandControlParameter param)
        {
            AddExpandControlRequest.GetEvent<UctlExPandButton.AddExpandControlEvent>().Publish(param);
        }

        public void RemoveExpandControl()
        {
            RemoveExpandControlRequest.GetEvent<PubSubEvent>().Publish();
        }

        /// <summary>
        /// Answer of the XY clear dialog (OK or Cancel).
        /// </summary>
        public event EventHandler<DialogBoxOkCancelBtnClickEventArgs> DialogBoxOKCancelBtnClick;

        private void OnDialogBoxOKCancelBtnClick(DialogBoxOkCancelBtnClickEventArgs e)
        {
            DialogBoxOKCancelBtnClick?.Invoke(this, e);
        }

        public void CloseDialogBoxOK()
        {
            DialogBoxXyClearFlg = 1;
            DialogBoxXyClearChecked = false;
            OnDialogBoxOKCancelBtnClick(new DialogBoxOkCancelBtnClickEventArgs(OkCancel.OK));
        }

        public void CloseDialogBoxCancel()
        {
            DialogBoxXyClearFlg = 0;
            DialogBoxXyClearChecked = false;
            OnDialogBoxOKCancelBtnClick(new DialogBoxOkCancelBtnClickEventArgs(OkCancel.Cancel));
        }

        public void FftPivotSelectChenge()
        {
            if (FftPivotIndex == 1) FftPivotIndex = 0; // FFT1 / FFT2
            else FftPivotIndex = 1;
        }

        public void ChPivotSelectChenge_Next()
        {
            if (ChPivotIndex == 9) ChPivotIndex = 0; // CH1/CH10
            else ChPivotIndex++;
        }

        public void ChPivotSelectChenge_Pre()
        {
            if (ChPivotIndex == 0) ChPivotIndex = 9; // CH1/CH10
            else ChPivotIndex--;
        }

        public void TrgPivotSelectChenge_Next()
        {
            if (TrgPivotIndex == 3) TrgPivotIndex = 0; // TRG1/TRG4
            else TrgPivotIndex++;
        }

        public void TrgPivotSelectChenge_Pre()
        {
            if (TrgPivotIndex == 0) TrgPivotIndex = 3; // TRG1/TRG4
            else TrgPivotIndex--;
        }

        public void ToolsPivotSelectChenge_Next()
        {
            if (ToolsPivotIndex == 4) ToolsPivotIndex = 0;
            else ToolsPivotIndex++;
        }

        public void ToolsPivotSelectChenge_Pre()
        {
            if (ToolsPivotIndex == 0) ToolsPivotIndex = 4;
            else ToolsPivotIndex--;
        }

        public void PrisetSelectChenged(int selectIndex)
        {
            Priset1Color = color3;
            Priset2Color = color3;
            Priset3Color = color3;
            Priset4Color = color3;
            Priset5Color = color3;
            Priset6Color = color3;
            Priset7Color = color3;
            Priset8Color = color3;
            Priset9Color = color3;
            Priset10Color = color3;

            switch (selectIndex)
            {
                case 0: Priset1Color = color2; break;
                case 1: Priset2Color = color2; break;
                case 2: Priset3Color = color2; break;
                case 3: Priset4Color = color2; break;
                case 4: Priset5Color = color2; break;
                case 5: Priset6Color = color2; break;
                case 6: Priset7Color = color2; break;
                case 7: Priset8Color = color2; break;
                case 8: Priset9Color = color2; break;
                case 9: Priset10Color = color2; break;
                default: break;
            }
        }

        public void DispXyChSetting()
        {
            VisibilityXyChSetting = Visibility.Visible;
        }

        /// <summary>
        /// XY_CH設定の表示をOFFにする
        /// </summary>
        public void CloseXyChSetting()
        {
            VisibilityXyChSetting = Visibility.Collapsed;

        }

        public void CloseFftSetting()
        {
            VisibilityFFTSetting= Visibility.Collapsed;
        }

        public void CloseSetting()
        {
            VisibilityChSelect = Visibility.Collapsed;
            VisibilityXyChSetting = Visibility.Collapsed;

            // プリセット編集画面表示中に背景がプッシュされた時の処理
            if (VisibilitySettingPriset == Visibility.Visible)
            {
                NavigateGoBackPage();
            }
        }

        public void UpdateCenterToCursorEnabled()
        {
            YTCursorManager cm;
            bool b1 = true;
            bool b2 = true;

            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                cm = YtCursorManagerReplay;
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    b1 = false;
                }
            }
            else
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Record &&
                    SelectedRecordType == RecordType.Memory &&
                     MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2) // 記録中
                {
                    b2 = false;
                }
                cm = YtCursorManagerMonitor;
            }

            if (cm != null)
                YtIsEbabledCenterToCursor = (PauseChecked && !(cm.MoveMode == YTCursorManager.CursorMoveMode.AB)) && b1 && b2;
            else
                YtIsEbabledCenterToCursor = false;
        }

        public void UpdateCursorToCenterEnabled()
        {
            bool b1 = true;
            bool b2 = true;

            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    b1 = false;
                }
            }
            else
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Record &&
                    SelectedRecordType == RecordType.Memory &&
                     MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2) // 記録中
                {
                    b2 = false;
                }
            }

            YtIsEbabledCursorToCenter = PauseChecked && b1 && b2;
        }

        public void UpdateCursorSelectEnabled()
        {
            bool b1 = true;
            bool b2 = true;

            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    b1 = false;
                }
            }
            else
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Record &&
                    SelectedRecordType == RecordType.Memory &&
                     MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2) // 記録中
                {
                    b2 = false;
                }
            }

            YtIsEbabledCursorSelect = PauseChecked && b1 && b2;
        }

        public void UpdateCursorChSelectEnabled()
        {
            bool b1 = true;
            bool b2 = true;

            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    b1 = false;
                }
            }
            else
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Record &&
                    SelectedRecordType == RecordType.Memory &&
                     MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2) // 記録中
                {
                    b2 = false;
                }
            }

            YtIsEbabledCursorChSelect = PauseChecked && b1 && b2;
        }

        public void UpdateYTZoomRatioVisibility()
        {
            if (PauseChecked)
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                    {
                        YTZoomRatioVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        YTZoomRatioVisibility = Visibility.Visible;
                    }
                }
                else
                {
                    YTZoomRatioVisibility = Visibility.Visible;
                }
            }
            else
                YTZoomRatioVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// カーソル画像入れ替え1（A）
        /// </summary>
        public void CursorChengeBtnA()
        {
            BitmapImage CursorImageMatches = new BitmapImage(new Uri("ms-appx:///image/cursor-a.png"));
            BitmapImage CursorImageDisMatches = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
            BitmapImage CursorImageUnavailable = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));
            CursorA = CursorImageMatches;
            CursorB = CursorImageDisMatches;
            CursorC = CursorImageUnavailable;
        }

        /// <summary>
        /// カーソル画像入れ替え2(B)
        /// </summary>
        public void CursorChengeBtnB()
        {
            BitmapImage CursorImageDisMatches = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
            BitmapImage CursorImageMatches = new BitmapImage(new Uri("ms-appx:///image/cursor-b.png"));
            BitmapImage CursorImageUnavailable = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));
            CursorA = CursorImageDisMatches;
            CursorB = CursorImageMatches;
            CursorC = CursorImageUnavailable;
        }

        /// <summary>
        /// カーソル画像入れ替え3(A-B)
        /// </summary>
        public void CursorChengeBtnAB()
        {
            BitmapImage CursorImageDisMatches1 = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
            BitmapImage CursorImageDisMatches2 = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
            BitmapImage CursorImageMatches = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b.png"));
            CursorA = CursorImageDisMatches1;
            CursorB = CursorImageDisMatches2;
            CursorC = CursorImageMatches;
        }

        public void FftCenterJump_Click(object sender, RoutedEventArgs e)
        {
            // 現在のカーソルモードに設定
            FFT.UpdateMovemodeFromDisplay(FftCursorMode);

            // フォーカスを移動して、その時にダイアログを消す
            OnFftFocusRequesuted();

            FFT.MoveCenterToCursor(FftWindowCursor);
        }

        public void FftCursorJump_Click(object sender, RoutedEventArgs e)
        {
            // 現在のカーソルモードに設定
            FFT.UpdateMovemodeFromDisplay(FftCursorMode);

            // フォーカスを移動して、その時にダイアログを消す
            OnFftFocusRequesuted();

            FFT.MoveCursorToCenter(FftWindowCursor);
        }

        public void FftWindowCursor_Click(object sender, RoutedEventArgs e)
        {
            if (FftWindowCursor == FftWindowCursorEnum.FullFrame)
            {
                FftWindowCursor = FftWindowCursorEnum.HalfFrame2;
            }
            else
            {
                FftWindowCursor = FftWindowCursorEnum.HalfFrame1;
            }
        }

        public void FftCursor_Click(object sender, RoutedEventArgs e)
        {
            // カーソルを指定状態に遷移させる
            // 状態遷移
            FFT.CursorManagerSaisei.TransitMode(FftCursorMode);
            FFT.CursorManagerMonitor.TransitMode(FftCursorMode);

            // 状態を表示に反映
            UpdateFftCursorModeImage();
        }

        public void UpdateFftCursorModeImage()
        {
            // 状態更新
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (FFT.CursorManagerSaisei.MoveMode != Omniace.Models.FftCursorManager.CursorMoveMode.None)
                    FftCursorMode = FFT.CursorManagerSaisei.MoveMode;
            }
            else
            {
                if (FFT.CursorManagerMonitor.MoveMode != Omniace.Models.FftCursorManager.CursorMoveMode.None)
                    FftCursorMode = FFT.CursorManagerMonitor.MoveMode;
            }

            // 状態を表示に反映
            switch (FftCursorMode)
            {
                case Omniace.Models.FftCursorManager.CursorMoveMode.A:
                    FftCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
                    break;
                case Omniace.Models.FftCursorManager.CursorMoveMode.B:
                    FftCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
                    break;
                case Omniace.Models.FftCursorManager.CursorMoveMode.AB:
                    FftCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));
                    break;
                default:
                    break;
            }
        }

        public async void YtCursor_Click(object sender, RoutedEventArgs e)
        {
            YTCursorManager ytCursorManager;

            if (SaiseiBtnChecked)
            {
                ytCursorManager = YtCursorManagerReplay;
            }
            else
            {
                ytCursorManager = YtCursorManagerMonitor;
            }

            // カーソルを指定状態に遷移させる
            // 状態遷移
            ytCursorManager.ChangeCursorMoveMode();

            // 状態を表示に反映
            SetYtCursorModeImage();
        }

        public void SetYtCursorModeImage()
        {
            YTCursorManager ytCursorManager;

            // 状態更新
            if (SaiseiBtnChecked)
            {
                ytCursorManager = YtCursorManagerReplay;
            }
            else
            {
                ytCursorManager = YtCursorManagerMonitor;
            }

            // 状態を表示に反映
            switch (ytCursorManager.MoveMode)
            {
                case YTCursorManager.CursorMoveMode.A:
                    YtCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
                    break;
                case YTCursorManager.CursorMoveMode.B:
                    YtCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
                    break;
                case YTCursorManager.CursorMoveMode.AB:
                    YtCursorImg = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png")); break;
                case YTCursorManager.CursorMoveMode.None:
                    YtCursorImg = null;
                    break;
            }

            // ダイアルホイール設定
            ytCursorManager.AddJogdialRotationEvent(this);

            UpdateCenterToCursorEnabled();
        }

        public override void OnNavigatedTo(NavigatedToEventArgs e, Dictionary<string, object> viewModelState)
        {
            base.OnNavigatedTo(e, viewModelState);
        }

        public override void OnNavigatingFrom(NavigatingFromEventArgs e, Dictionary<string, object> viewModelState, bool suspending)
        {
            base.OnNavigatingFrom(e, viewModelState, suspending);
        }

        public void XyDispFlgChenge1()
        {
            BitmapImage SixHundredOff;
            BitmapImage SixHundredOn;

            if (iXyDispFlg1_1 == 1)
            {
                iXyDispFlg1_1 = 0;
                SixHundredOff = new BitmapImage(new Uri("ms-appx:///image/tgl-off.png"));
                XyDispImg1 = SixHundredOff;
            }
            else
            {
                SixHundredOn = new BitmapImage(new Uri("ms-appx:///image/tgl-on.png"));
                XyDispImg1 = SixHundredOn;
                iXyDispFlg1_1 = 1;
            }
        }

        public async void PrinterBtn_Checked(object sender, RoutedEventArgs e)
        {
#if SAISEIADD20201202
            UpdateDivSecMonitor();
            UpdateDivSecSaisei();
#else
            UpdateDivSecMonitor();
#endif

            if (GUIDisplayState != GUIDisplayStateEnum.Replay)
            {
                if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                {
                    // 任意時 記録設定のPPサンプリング速度を表示
                    DivText = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(" ");
                }
                else
                {
                    DivText = FeedSpeed[(int)MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value];
                }
            }

#if SAISEIADD20201202
            if (MainControl.RA3100ForSaisei.RecordDataInfo != null)
            {
                if (MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation != null)
                {
                    // 子チャネルの処理
                    Omniace.Models.PPChannelList pp = new Omniace.Models.PPChannelList(MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation);
                    pp.Print();

                    // ペン数の表示方法はRecordDataInfo.PPChannelInformationから取得する
                    ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;

                    // 再生　モニター文字列更新
                    if (pp.PPChannelCount == 10 || pp.PPChannelCount == 0)
                    {
                        ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;
                        ChTapFixedList = FB_PRINTER_REPLAY_10;
                    }
                    else if (pp.PPChannelCount == 5)
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_5;
                        ChTapFixedList = FB_PRINTER_REPLAY_5;
                    }
                    else
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_2;
                        ChTapFixedList = FB_PRINTER_REPLAY_2;
                    }
                }
            }
#endif
        }

        public async void SsdBtn_Checked(object sender, RoutedEventArgs e)
        {
#if SAISEIADD20201202
            UpdateDivSecMonitor();
            UpdateDivSecSaisei();
#else
            UpdateDivSecMonitor();
#endif
            // 26 を超える値 (任意・外部) は UpdateDivSecKiroku と同じく最後の項目を表示
            DivText = DivSecList[Math.Min((int)MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value, 26)];

#if SAISEIADD20201202
            if (MainControl.RA3100ForSaisei.RecordDataInfo != null)
            {
                if (MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation != null)
                {
                    // 子チャネルの処理
                    Omniace.Models.PPChannelList pp = new Omniace.Models.PPChannelList(MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation);
                    pp.Print();

                    // ペン数の表示方法はRecordDataInfo.PPChannelInformationから取得する
                    ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;

                    // 再生　モニター文字列更新
                    if (pp.PPChannelCount == 10 || pp.PPChannelCount == 0)
                    {
                        ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;
                        ChTapFixedList = FB_PRINTER_REPLAY_10;
                    }
                    else if (pp.PPChannelCount == 5)
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_5;
                        ChTapFixedList = FB_PRINTER_REPLAY_5;
                    }
                    else
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_2;
                        ChTapFixedList = FB_PRINTER_REPLAY_2;
                    }
                }
            }
#endif
        }

        public async void MemoryBtn_Checked(object sender, RoutedEventArgs e)
        {
#if SAISEIADD20201202
            UpdateDivSecMonitor();
            UpdateDivSecSaisei();
#else
            UpdateDivSecMonitor();
#endif

            // 26 を超える値 (任意・外部) は UpdateDivSecKiroku と同じく最後の項目を表示
            DivText = DivSecList[Math.Min((int)MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value, 26)];

#if SAISEIADD20201202
            if (MainControl.RA3100ForSaisei.RecordDataInfo != null)
            {
                if (MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation != null)
                {
                    // 子チャネルの処理
                    Omniace.Models.PPChannelList pp = new Omniace.Models.PPChannelList(MainControl.RA3100ForSaisei.RecordDataInfo.PPChannelInformation);
                    pp.Print();

                    // ペン数の表示方法はRecordDataInfo.PPChannelInformationから取得する
                    ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;

                    // 再生　モニター文字列更新
                    if (pp.PPChannelCount == 10 || pp.PPChannelCount == 0)
                    {
                        ChTapShowList = MainPageViewModel.FB_PRINTER_REPLAY_10;
                        ChTapFixedList = FB_PRINTER_REPLAY_10;
                    }
                    else if (pp.PPChannelCount == 5)
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_5;
                        ChTapFixedList = FB_PRINTER_REPLAY_5;
                    }
                    else
                    {
                        ChTapShowList = FB_PRINTER_REPLAY_2;
                        ChTapFixedList = FB_PRINTER_REPLAY_2;
                    }
                }
            }
#endif
        }

        public async void NormalBtn_Click(object sender, RoutedEventArgs e)
        {
            // Normal is InputDataType == Normal (the button's IsChecked); InputDataTypeChange sets
            // it and sends the data type to the unit.
            InputDataTypeChange(sender);
        }

        public async void PpBtn_Click(object sender, RoutedEventArgs e)
        {
            InputDataTypeChange2(sender);
        }

        public void YTButton_Click(object sender, RoutedEventArgs e)
        {
            if (YtBtnChecked == true)
                ((Windows.UI.Xaml.Controls.Primitives.ToggleButton)sender).IsChecked = true;
            else
                YtBtnChecked = true;
        }

        public void XYButton_Click(object sender, RoutedEventArgs e)
        {
            if (XyBaseBtnChecked == true)
                ((Windows.UI.Xaml.Controls.Primitives.ToggleButton)sender).IsChecked = true;
            else
                XyBaseBtnChecked = true;
        }

        public void FFTButton_Click(object sender, RoutedEventArgs e)
        {
            if (FftBtnChecked == true)
                ((Windows.UI.Xaml.Controls.Primitives.ToggleButton)sender).IsChecked = true;
            else
                FftBtnChecked = true;
        }

        public CanvasRenderTarget MakeXyPrintImage()
        {
            return XyBase.MakePrintImage();
        }

        public CanvasRenderTarget MakeFftPrintImage()
        {
            CanvasRenderTarget image = null;

            if (FFT.FftSetting1Monitor.NumGraphDisplay == FFTSetting.NumGraphDisplayed.One)
            {
                // 1窓
                image = FFT.MakePrintImage1Window(new Matrix3x2(1f, 0, 0, 1f, 0, 0), FftPivotIndex);
            }
            else
            {
                // ２窓
                image = FFT.MakePrintImage2Window(new Matrix3x2(1f, 0, 0, 1f, 0, 0),
                                                 new Matrix3x2(1f, 0, 0, 1f, 0, 0));
            }
            return image;
        }

        /// <summary>
        /// モニター時の時間軸刻みを更新する
        /// </summary>
        private async void UpdateDivSecMonitor()
        {
            try
            {
                // 記録設定値
                {
                    int divSec;

                    if (PrinterBtnChecked)
                    {
                        divSec = (int)MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                        if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                        {
                            if (divSec == 48)
                            {
                                // 任意速度
                                DivTextKiroku = "";
                                foreach (char c in MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(System.Environment.NewLine))
                                {
                                    DivTextKiroku += c + System.Environment.NewLine;
                                }
                            }
                            else
                            {
                                // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                                DivTextKiroku = FeedSpeed[divSec];
                            }
                        }
                        else
                        {
                            // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                            DivTextKiroku = FeedSpeed[divSec];
                        }
                    }
                    else if (SsdBtnChecked)
                    {
                        divSec = (int)MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;
                        DivTextKiroku = DivSecList[divSec];
                    }
                    else
                    {
                        divSec = (int)MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;
                        DivTextKiroku = DivSecList[divSec];
                    }

                    // Pペンレコードの記録設定値
                    divSec = (int)MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                    if (divSec == 48)
                    {
                        // 任意速度
                        PenRecDivTextKiroku = "";
                        foreach (char c in MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(System.Environment.NewLine))
                        {
                            PenRecDivTextKiroku += c + System.Environment.NewLine;
                        }
                    }
                    else
                    {
                        // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                        PenRecDivTextKiroku = DivSecList[divSec];
                    }
                }
            }
            catch (Exception)
            {
                DivTextKiroku = "";
                PenRecDivTextKiroku = "";
            }
        }

        /// <summary>
        /// 記録時の時間軸刻みを更新する
        /// </summary>
        private void UpdateDivSecKiroku()
        {
            // 記録設定値
            {
                int DivSecRec;

                if (PrinterBtnChecked)
                {
                    DivSecRec = (int)MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                    if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                    {
                        if (DivSecRec == 48)
                        {
                            // 任意速度
                            DivTextKiroku = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(System.Environment.NewLine);
                        }
                        else
                        {
                            // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                            if (DivSecRec >= 0 && DivSecRec < FeedSpeed.Count)
                            {
                                DivTextKiroku = FeedSpeed[DivSecRec];
                            }
                        }
                    }
                    else
                    {
                        // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                        if (DivSecRec > 26)
                        {
                            DivSecRec = 26;
                        }
                        DivTextKiroku = DivSecList[DivSecRec];

                    }
                }
                else if (SsdBtnChecked)
                {
                    DivSecRec = (int)MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;
                    // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                    if (DivSecRec > 26)
                    {
                        DivSecRec = 26;
                    }
                    DivTextKiroku = DivSecList[DivSecRec];
                }
                else if (MemoryBtnChecked)
                {
                    DivSecRec = (int)MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;
                    // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                    if (DivSecRec > 26)
                    {
                        DivSecRec = 26;
                    }
                    DivTextKiroku = DivSecList[DivSecRec];
                }
                DivSecRec = (int)MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                if (DivSecRec == 48)
                {
                    // 任意速度
                    PenRecDivTextKiroku = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(System.Environment.NewLine);
                }
                else
                {
                    // FR/ストローク表記にするとボタン幅が足りないので固定値を直接表示する
                    if (DivSecRec > 26)
                    {
                        DivSecRec = 26;
                    }
                    PenRecDivTextKiroku = DivSecList[DivSecRec];
                }
            }
        }
        /// <summary>
        /// 再生モード用の時間軸刻みを更新する
        /// </summary>
        private void UpdateDivSecSaisei()
        {
            if (MainControl.RA3100ForSaisei.RA3100RecordParameter == null)
            {
                DivTextSaisei = "";
                PenRecDivTextSaisei = "";
                return;
            }
            // 記録設定値
            {
                int DivSecSaisei;

                if (PrinterBtnChecked)
                {
                    DivSecSaisei = (int)MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive == true)
                    {
                        if (DivSecSaisei == 48) // SamplingTime.SamplingTimeSelect.AnySpeed
                        {
                            // 任意速度
                            DivTextSaisei = MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(System.Environment.NewLine);
                        }
                        else
                        {
                            // 記録をしていないものは固定値を直接表示する
                            DivTextSaisei = FeedSpeed[DivSecSaisei];
                        }
                    }
                    else
                    {
                        if (DivSecSaisei >= 63)
                        {
                            DivSecSaisei = 26;
                        }
                        DivTextSaisei = DivSecList[DivSecSaisei];
                    }
                }
                else if (SsdBtnChecked)
                {
                    DivSecSaisei = (int)MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;
                    // 記録をしていないものは固定値を直接表示する
                    if (DivSecSaisei >= 63)
                    {
                        DivSecSaisei = 26;
                    }
                    DivTextSaisei = DivSecList[DivSecSaisei];
                }
                else if (MemoryBtnChecked)
                {
                    DivSecSaisei = (int)MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;
                    // 記録をしていないものは固定値を直接表示する
                    if (DivSecSaisei >= 63)
                    {
                        DivSecSaisei = 26;
                    }
                    DivTextSaisei = DivSecList[DivSecSaisei];
                }

                // Pペンレコードの記録設定値
                DivSecSaisei = (int)MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                if (DivSecSaisei == 48) // SamplingTime.SamplingTimeSelect.AnySpeed
                {
                    // 任意速度
                    PenRecDivTextSaisei = MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(" ");
                }
                else
                {
                    // 記録をしていないものは固定値を直接表示する
                    if (DivSecSaisei >= 63)
                    {
                        DivSecSaisei = 26;
                    }
                    PenRecDivTextSaisei = DivSecList[DivSecSaisei];
                }
            }
        }

        private void UpdateInputDataType()
        {
            switch (SelectedRecordType)
            {
                case RecordType.Memory:
                    InputDataType = DataType.Normal;
                    break;

                case RecordType.SSD:
                    switch (GUIDisplayState)
                    {
                        case GUIDisplayStateEnum.Monitor:
                        case GUIDisplayStateEnum.Record:
                            InputDataType = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal ? DataType.Normal : DataType.PP;
                            break;
                        case GUIDisplayStateEnum.Replay:
                            if (MainControl.RA3100ForSaisei.RA3100RecordParameter != null)
                            {
                                InputDataType = MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal ? DataType.Normal : DataType.PP;
                            }
                            break;
                    }
                    break;

                case RecordType.Printer:
                    InputDataType = DataType.PP;
                    break;
            }
        }

        private void UpdateThumbnailChBtnIsEnable()
        {

            switch (GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                    FooterThumbnailChSelectBtnIsEnable = false;
                    break;

                case GUIDisplayStateEnum.Record:
                    FooterThumbnailChSelectBtnIsEnable = true;
                    break;

                case GUIDisplayStateEnum.Replay:
                    if (RecDataSelectedFolderName == string.Empty)
                    {
                        FooterThumbnailChSelectBtnIsEnable = false;
                    }
                    else
                    {
                        FooterThumbnailChSelectBtnIsEnable = true;
                    }
                    break;
            }
        }

        private void UpdateFooterRecordInfo()
        {
            //記録開始中～記録終了前までとなります。
            if (((int)MeasureState >= (int)MeasureStateEnum.StartReady) &&
               ((int)MeasureState <= (int)MeasureStateEnum.EndSecond) &&
                (GUIDisplayState == GUIDisplayStateEnum.Record)
               )
            {
                FooterRecordName = MainControl.RA3100.RecordDataInfo.Name;
                FooterRecordStartDateTime = "---";
                FooterRecordEndDateTime = "---";
            }
            else if ((MeasureState == MeasureStateEnum.Record) &&
                (GUIDisplayState == GUIDisplayStateEnum.Record))
            {
                FooterRecordName = MainControl.RA3100.RecordDataInfo.Name;
                FooterRecordStartDateTime = MainControl.RA3100.RecordDataInfo.GetStartDateTime();
                // また、記録終了の場合でも外部トリガーを使用している時と、メモリ条件不成立で記録終了した場合は記録終了日時は表示されないままとしてください。

                if (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) ||
                    MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ||
                    MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)
                {
                    FooterRecordEndDateTime = "---";
                }
                else
                {
                    FooterRecordEndDateTime = MainControl.RA3100.RecordDataInfo.GetEndDateTime();
                }
            }
            else if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty || MainControl.RA3100ForSaisei.RecordDataInfo == null)
                {
                    FooterRecordName = "---";
                    FooterRecordStartDateTime = "---";
                    FooterRecordEndDateTime = "---";
                }
                else
                {
                    FooterRecordName = MainControl.RA3100ForSaisei.RecordDataInfo.Name;
                    FooterRecordStartDateTime = MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTime();

                    if (MainControl.RA3100ForSaisei.RecordDataInfo.RecordTarget == RecordDataInfo.RecordTargetEnum.Memory)
                    {
                        //　大容量時の場合終了時刻は無しとする
                        FooterRecordEndDateTime = "---";
                    }
                    else
                    {
                        FooterRecordEndDateTime = MainControl.RA3100ForSaisei.RecordDataInfo.GetEndDateTime();
                    }
                }
            }
        }
    }
}
