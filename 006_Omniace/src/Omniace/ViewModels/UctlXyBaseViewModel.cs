/*
 * Holds the state behind the XY wave panel and passes its button and switch actions to one
 * Models.XY instance. Initialize shares that instance with the main view model through
 * MainPageViewModel.XyBase. The ViewModel field must be assigned before Initialize or any handler
 * runs, because they read it without a null check. Three bool flags are raised around each pen or
 * clear action so bound controls can react. A click that arrives while a flag is set only lowers
 * the flag. Clearing goes through a confirmation dialog, and its outcome is reported back to the
 * main view model.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public class UctlXyBaseViewModel : ViewModelBase
    {
        public MainPageViewModel ViewModel;                  //　viewmodelのフィールド定義

        public Models.XY XyBase
        {
            get { return xyBase; }
            set { xyBase = value; }
        }
        private Models.XY xyBase = new Models.XY();

        private bool _XyAllPenUp = false;
        public bool AllPenUp
        {
            get
            {
                return _XyAllPenUp;
            }
            set
            {
                SetProperty(ref _XyAllPenUp, value);
            }
        }
        private bool _XyAllPenDown = false;
        public bool AllPenDown
        {
            get
            {
                return _XyAllPenDown;
            }
            set
            {
                SetProperty(ref _XyAllPenDown, value);
            }
        }
        private bool _XyAllClear = false;
        public bool AllClear
        {
            get
            {
                return _XyAllClear;
            }
            set
            {
                SetProperty(ref _XyAllClear, value);
            }
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Publishes this instance's XY model so that view models reading MainViewModel.XyBase,
            // such as the channel setting ones, work on the same object.
            this.ViewModel.XyBase = this.xyBase;
        }

        /// <summary>
        /// 点線ON/OFF切り替え時
        /// </summary>
        public void DotLineClicked()
        {
            this.xyBase.SwitchDotLine();
        }
        /// <summary>
        /// グリッドON/OFF切り替え時
        /// </summary>
        public void GridOnOffClickd()
        {
            this.xyBase.SwitchGridOnOff();
        }

        /// <summary>
        /// AllPenUpボタン押下時
        /// </summary>
        public void AllPenUpBtnClicked()
        {
            //AllPenUpをクリック中は何もしない
            if (AllPenUp)
            {
                AllPenUp = false;
                return;
            }

            // The flag is set before the synchronous call and cleared after it, so it is true only
            // while AllPenUp runs. SetProperty raises a change notification for both transitions.
            AllPenUp = true;
            this.xyBase.AllPenUp();
            AllPenUp = false;
        }

        /// <summary>
        /// AllPenDownボタン押下時
        /// </summary>
        public void AllPenDownBtnClicked()
        {
            //AllPenDownをクリック中は何もしない
            if (AllPenDown)
            {
                AllPenDown = false;
                return;
            }

            // Uses the same raise, call, lower pattern as AllPenUpBtnClicked.
            AllPenDown = true;
            this.xyBase.AllPenDown();
            AllPenDown = false;
        }

        /// <summary>
        /// AllClearボタン押下時
        /// </summary>
        public void AllClearBtnClicked()
        {
             //AllClearをクリック中は何もしない
            if (AllClear)
            {
                AllClear = false;
                return;
            }

            AllClear = true;
            // ClearMode is set to zero before the dialog opens.
            xyBase.ClearMode = 0x00;
            // ShowDialogAllClear is async void, so control returns here at its first await while
            // the dialog is still open. AllClear is therefore lowered before the user answers.
            ShowDialogAllClear();
            AllClear = false;
        }

        /// <summary>
        /// (T2-T1)表示更新
        /// </summary>
        public void UpdateIntervalGraph()
        {
            // Passes the sample positions of replay cursors A and B, in that order, together with
            // the main view model.
            xyBase.UpdateIntervalGraph(ViewModel.YtCursorManagerReplay.CursorA.SamplePos, ViewModel.YtCursorManagerReplay.CursorB.SamplePos, ViewModel);
        }

        /// <summary>
        /// 計測開始・一時停止表示切替
        /// </summary>
        public void UpdateMeasureActive()
        {
            // Flips the state on every call without reading any input, so each call must match one
            // real start or pause to stay in step.
            xyBase.MeasureActive = !xyBase.MeasureActive;
        }

        /// <summary>
        /// Ch1スケールオン表示非表示ボタン押下時
        /// </summary>
        public void Chart1ScaleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            ToggleSwitch ts = (ToggleSwitch)sender;

            if (ts.IsOn)
            {
                // Chart indexes are zero-based here: switch 1 passes 0 and switch 4 passes 3.
                // Turning any switch off passes -1 rather than its own index.
                xyBase.ChangeScaleVisible(0);
            }
            else
            {
                xyBase.ChangeScaleVisible(-1);
            }
        }

        /// <summary>
        /// Ch2スケールオン表示非表示ボタン押下時
        /// </summary>
        public void Chart2ScaleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            ToggleSwitch ts = (ToggleSwitch)sender;

            if (ts.IsOn)
            {
                xyBase.ChangeScaleVisible(1);
            }
            else
            {
                xyBase.ChangeScaleVisible(-1);
            }
        }

        /// <summary>
        /// Ch3スケールオン表示非表示ボタン押下時
        /// </summary>
        public void Chart3ScaleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            ToggleSwitch ts = (ToggleSwitch)sender;

            if (ts.IsOn)
            {
                xyBase.ChangeScaleVisible(2);
            }
            else
            {
                xyBase.ChangeScaleVisible(-1);
            }
        }

        /// <summary>
        /// Ch4スケールオン表示非表示ボタン押下時
        /// </summary>
        public void Chart4ScaleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            ToggleSwitch ts = (ToggleSwitch)sender;

            if (ts.IsOn)
            {
                xyBase.ChangeScaleVisible(3);
            }
            else
            {
                xyBase.ChangeScaleVisible(-1);
            }
        }

        /// <summary>
        /// Clearボタン押下時
        /// </summary>
        private async void ShowDialogAllClear()
        {
            // Dialog state on the main view model is reset before every showing: the flag to 0 and
            // the checkbox state to true.
            ViewModel.DialogBoxXyClearFlg = 0;
            ViewModel.DialogBoxXyClearChecked = true;
            using (UctlDialogBox ud = new UctlDialogBox(ViewModel))
            {
                // Title and message come from the XYWave and DoYouInitializeAllWave resource keys.
                // The using block disposes the dialog once a result is back.
                UctlDialogBox.DialogResult result = await ud.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("XYWave"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializeAllWave"), UctlDialogBox.Buttons.OKCancel, true);

                if (result == UctlDialogBox.DialogResult.OK)
                {
                    // Only OK reaches CloseDialogBoxOK; every other result goes to
                    // CloseDialogBoxCancel.
                    ViewModel.CloseDialogBoxOK();
                }
                else
                {
                    ViewModel.CloseDialogBoxCancel();
                    return;
                }
            }
        }
    }
}
