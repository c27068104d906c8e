using Prism.Windows.Mvvm;
using System;
using System.Xml.Serialization;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Search;
using System.Threading.Tasks;
using Windows.Storage.AccessCache;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI;
using Prism.Mvvm;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Core;
using MathNet.Numerics;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.Constant.GBMStructure;
using Windows.UI.Popups;
using Omniace.Views;
using static Omniace.Models.RA3100Status;
using RA3100FileConverterWPF;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {

        // UI_F PlotFieldOfView 情報更新
        private async void RecordPropertyChanged_Status(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // 新規記録開始
                case nameof(RA3100Status.RecordStatus):
                    // Only in MFG control mode does a new record status change the measure state;
                    // the play range is passed on in every control mode.
                    if (MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.MFG)
                    {
                        ProcTransitionMeasureState();

                    }

                    // UI_F PlotFieldOfView に記録時データ再生範囲情報転送
                    UpdateUIFsParameter_Status();

                    break;

                default:
                    break;
            }
        }

        private async void RecordPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // sender is expected to be a PrinterRecordParameter. The cases below read
            // p_recordParam without a null check.
            PrinterRecordParameter p_recordParam = sender as PrinterRecordParameter;
            switch (e.PropertyName)
            {

                case nameof(PrinterRecordParameter.PrintActive):
                    //印字ON/OFFで再生動作を変更
                    if (GUIDisplayState == GUIDisplayStateEnum.Record)
                    {
                        UpdatePrintHeaderEnableForGBM((p_recordParam.RecordActive > 0),
                            p_recordParam.PrintActive,
                            (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));
                    }
                    break;

                case nameof(PrinterRecordParameter.AnySpeedActive):
                    //Div.Secの時分割モニターのオン/オフ
                    UpdateDivSecMonitor();
                    break;

                case nameof(PrinterRecordParameter.RecordActive):
                    if (GUIDisplayState == GUIDisplayStateEnum.Record)
                    {
                        // Parameters are reloaded on the UI thread and awaited before the print
                        // header is updated, so the header uses the reloaded state.
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateParameterFromGBM();
                        });
                        UpdatePrintHeaderEnableForGBM((p_recordParam.RecordActive > 0),
                            p_recordParam.PrintActive,
                            (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));

                    }
                    break;


                default:
                    break;

            }
        }

        /// <summary>
        /// Everything runs on the UI thread while holding SaveFileLock, so a mode switch does not
        /// overlap a settings save that takes the same lock.
        /// </summary>
        private async Task SetControlModeAsync(ControlModeEnum controlMode)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                using (await SaveFileLock.LockAsync())
                {
                    CloseSetting();
                    CloseFftSetting();

                    if (VisibilitySettingList != Visibility.Visible)
                    {
                        NavigateMainPage();
                    }

                    // Any mode other than RA3100 closes the open record data folder and returns to
                    // the measure screen.
                    if (controlMode != ControlModeEnum.RandD)
                    {
                        // 記録データ系を閉じる(デーモンで記録リスト表示ここまで)
                        // (コールバックでNavigateMainPageが処理されるので memo)
                        if (RecDataSelectedFolderName != string.Empty)
                        {
                            await SetRecDataSelectedFolderName(string.Empty , false);
                        }

                        // 測定画面に戻る
                        SaiseiBtnChecked = false;
                        MeasureBtnChecked = true;
                        PauseChecked = false;
                        // When memory mode was selected, the printer button is selected instead.
                        if (MemoryBtnChecked)
                        {
                            PrinterBtnChecked = true;
                        }
                    }
                    UpdateSaiseiBtnEnabled();
                    UpdatePauseBtnEnabled();
                    RecordTypeBtnControl();
                    UpdateParameterFromGBM();
                    UpdateXyFftBtnIsEnabled();
                    folderchanged = true;

                    // Writes the prohibit flag to the UI parameter with the control-mode target
                    // set to 0.
                    MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive,
                        MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.ControlMode, 0));

                    // Printヘッダ(表示回路)
                    UpdatePrintHeaderEnableForGBM(
                        (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0),
                        MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive,
                        (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));
                }

            }, CoreDispatcherPriority.Normal);
        }
    }
}
