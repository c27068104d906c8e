/*
 * Drives the recording-side controls of the main page. It sets the input data type (normal or P-P)
 * and sends it to the device. It switches between printer, SSD and memory recording, each of which
 * keeps its own stored division index, and rebuilds the division or feed-speed label text on the
 * UI dispatcher. It also decides whether a stopped measurement moves to the replay view, loads
 * replay data, and writes the full set of setting files. Record-type switches set
 * DivSecSelectedIndex before calling DivSecPresetBtnControl, and the data-type handlers refresh
 * the XY/FFT buttons only after the device command has finished.
 */
using System;
using System.Threading.Tasks;

using Windows.UI.Core;

using Omniace.Models;


using Windows.Storage;

using System.IO.Compression;
using Windows.System.Display;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Selects Normal data type. If Normal is already active, the click has just unchecked the
        /// toggle, so it is re-checked to keep exactly one type shown as pressed and no command is
        /// sent.
        /// </summary>
        public async void InputDataTypeChange(object sender)
        {
            if (InputDataType != DataType.Normal)
            {
                InputDataType = DataType.Normal;
                await SendCmdDataTypeChange();

                // Runs after the send has been awaited, so it sees either the new type or the
                // values reloaded after a NAK.
                UpdateXyFftBtnIsEnabled();
            }
            else
            {
                (sender as Windows.UI.Xaml.Controls.Primitives.ToggleButton).IsChecked = true;
            }
        }

        /// <summary>
        /// Same as InputDataTypeChange but for the P-P type; clicking the already active P-P toggle
        /// only re-checks it.
        /// </summary>
        public async void InputDataTypeChange2(object sender)
        {
            if (InputDataType != DataType.PP)
            {
                InputDataType = DataType.PP;
                await SendCmdDataTypeChange();

                UpdateXyFftBtnIsEnabled();
            }
            else
            {
                (sender as Windows.UI.Xaml.Controls.Primitives.ToggleButton).IsChecked = true;
            }
        }

        /// <summary>
        /// 入力データ種別 (通常 / P-P) を機器へ送る (S03 の 4 番目 = SSD 記録のデータ種別)。
        /// 拒否 (NAK) されたときは機器から設定を読み直して画面を戻す。
        /// </summary>
        private async Task SendCmdDataTypeChange()
        {
            // The three leading commas leave the first three fields empty, so the enum's integer
            // value lands in the fourth field.
            var cmdResult = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S03, ",,," + (int)InputDataType);
            // Only a NAK triggers a reload; any other result keeps the InputDataType already set
            // locally.
            if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateParameterFromGBM();
            }
        }

        /// <summary>
        /// Fire-and-forget: callers are not told when the text is updated, since the work is queued
        /// on the dispatcher. A negative _DivSecSelectedIndex means there is no current selection,
        /// so the index stored for the active record type is used instead, with no remapping.
        /// </summary>
        private async void DivSecUpdate()
        {
            await Dispatcher.RunAsync
            (
                CoreDispatcherPriority.Normal,
                () =>
                {
                    int index = _DivSecSelectedIndex;

                    if (index < 0)
                    {
                        switch (SelectedRecordType)
                        {
                            case RecordType.Printer:
                                index = PrinterDivSecSelectedIndex;
                                // Only the printer path also sets PenRecDivText; SSD and memory
                                // touch DivText alone.
                                DivText = DivSecList[index];
                                PenRecDivText = DivSecList[index];
                                break;
                            case RecordType.SSD:
                                index = SsdDivSecSelectedIndex;
                                DivText = DivSecList[index];
                                break;
                            case RecordType.Memory:
                                index = MemoryDivSecSelectedIndex;
                                DivText = DivSecList[index];
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (SelectedRecordType)
                        {
                            case RecordType.Printer:
                                // During replay the printer settings come from the replay copy, so
                                // the label matches the recorded data rather than the live device.
                                RA3100Structure recordParam = MainControl.RA3100;
                                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                                {
                                    recordParam = MainControl.RA3100ForSaisei;
                                }

                                if (recordParam.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive == false)
                                {
                                    // Selector index 13 stands for stored index 26. This reverses
                                    // ChangeRecType: stored 26 becomes selector 13, which shows
                                    // DivSecList[26].
                                    if (index == 13)
                                    {
                                        DivText = DivSecList[26];
                                        PenRecDivText = DivSecList[26];
                                    }
                                    else
                                    {
                                        DivText = DivSecList[index];
                                        PenRecDivText = DivSecList[index];
                                    }
                                }
                                else
                                {
                                    // In any-speed mode the labels come from FeedSpeed, and index
                                    // 13 shows the sampling time's own feed-speed string. Any
                                    // exception, such as an index past the end of FeedSpeed, falls
                                    // back to FeedSpeed[0].
                                    try
                                    {
                                        if (index == 13)
                                        {
                                            DivText = recordParam.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetFeedSpeedStringForBtn();
                                            PenRecDivText = DivText;
                                        }
                                        else
                                        {
                                            DivText = FeedSpeed[index];
                                            PenRecDivText = DivText;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        DivText = FeedSpeed[0];
                                        PenRecDivText = DivText;
                                    }
                                }
                                break;
                            case RecordType.SSD:

                                // For SSD, selector index 22 stands for stored index 26. This
                                // reverses ChangeRecType2's mapping, so 22 shows DivSecList[26].
                                if (index == 22)
                                {
                                    DivText = DivSecList[26];
                                }
                                else
                                    DivText = DivSecList[index];
                                break;
                            case RecordType.Memory:
                                // Memory indexes are used directly; no value is remapped.
                                DivText = DivSecList[index];
                                break;
                            default:
                                break;
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Switches to printer recording. A stored index of 26 is shown through selector slot 13,
        /// as DivSecUpdate expects. Printer recording always selects Y-T and turns trigger sync off
        /// and disables it.
        /// </summary>
        private async void ChangeRecType(object sender)
        {
            SelectedRecordType = RecordType.Printer;
            if (PrinterDivSecSelectedIndex == 26)
            {
                DivSecSelectedIndex = 13;
            }
            else
            {
                DivSecSelectedIndex = PrinterDivSecSelectedIndex;
            }
            YtBtnChecked = true;
            TrigSyncBtnChecked = false;
            TrigSyncBtnEnabled = false;

            // Called last so it sees the new record type and index.
            DivSecPresetBtnControl();
        }

        /// <summary>
        /// Switches to SSD recording, showing a stored index of 26 through selector slot 22.
        /// </summary>
        private async void ChangeRecType2(object sender)
        {
            SelectedRecordType = RecordType.SSD;
            if (SsdDivSecSelectedIndex == 26)
            {
                DivSecSelectedIndex = 22;
            }
            else
            {
                DivSecSelectedIndex = SsdDivSecSelectedIndex;
            }

            // Restores the function button saved for SSD. An unknown value leaves all function
            // buttons as they were.
            switch (SsdSelectedFuncType)
            {
                case FuncType.Yt:
                    YtBtnChecked = true;
                    break;
                case FuncType.Xy:
                    XyBaseBtnChecked = true;
                    break;
                case FuncType.Fft:
                    FftBtnChecked = true;
                    break;
                default:
                    break;
            }

            TrigSyncBtnChecked = false;
            TrigSyncBtnEnabled = false;

            DivSecPresetBtnControl();
        }

        /// <summary>
        /// Switches to memory recording. This is the only record type that enables the trigger-sync
        /// button. Its checked state comes from the live, not the replay, memory parameters.
        /// </summary>
        private async void ChangeRecType3(object sender)
        {
            SelectedRecordType = RecordType.Memory;
            DivSecSelectedIndex = MemoryDivSecSelectedIndex;
            YtBtnChecked = true;
            TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
            TrigSyncBtnEnabled = true;

            DivSecPresetBtnControl();
        }

        async Task NavigateMeasureAsync(bool force = false)
        {
            // Proceeds only while measurement is stopped, and only in Record state, in Replay
            // state with no folder selected, or when forced. The single | still yields the plain
            // OR result.
            if (((GUIDisplayState == GUIDisplayStateEnum.Record || (GUIDisplayState == GUIDisplayStateEnum.Replay && ((RecDataSelectedFolderName == null) || (RecDataSelectedFolderName == string.Empty)))) | force) && (int)MeasureState == (int)MeasureStateEnum.Stop)
            {
                // With at least one recorded end and ControlMode 0, it flips the toggles to the
                // replay button instead of changing the display state directly.
                if ((MainControl.RA3100.RA3100Status.RecordEndNumber > 0) && ((int)MainControl.RA3100.RA3100RecordParameter.ControlMode == 0))
                {
                    await Dispatcher.RunAsync
                    (
                        CoreDispatcherPriority.Normal,
                        () =>
                        {
                            MeasureBtnChecked = false;
                            SaiseiBtnChecked = true;
                        }
                    );
                }
                else
                    UpdateGUIDisplayState();
            }
        }

        /// <summary>
        /// Order matters: the replay structure is loaded from RecordFolder first, then the sheet
        /// settings are built, and only then is its RecordDataFolderName read to select the folder.
        /// </summary>
        async public Task NavigateSaiseiAsync()
        {
            await MainControl.RA3100ForSaisei.Load(RecordFolder);

            MakeSheetSettingForSaisei();

            await SetRecDataSelectedFolderName(this.MainControl.RA3100ForSaisei.RecordDataFolderName, true);
        }

        /// <summary>
        /// Each setting file is awaited in turn inside its own try with an empty catch. A failing
        /// write is skipped silently and the remaining files are still written, and the caller gets
        /// no failure signal.
        /// </summary>
        public async Task SaveForRyakuteki()
        {
            try
            {
                await SaveGUIMonitorFile();
            }
            catch { }

            try
            {
                await SaveGUISettingPrintFile(SettingFolder , 1);
            }
            catch { }

            try
            {
                await SaveGUISettingDisplayFile(SettingFolder);
            }
            catch { }

            try
            {
                // SaveGUISettingKiroku can be null; its file is then skipped.
                if (SaveGUISettingKiroku != null)
                {
                    await SaveGUISettingKiroku(SettingFolder, 1);
                }
            }
            catch { }

            try
            {
                await MainControl.RA3100.SaveGUIModuleParameterFile(SettingFolder);
            }
            catch { }

            try
            {
                await XyBase.SaveSettingFile(SettingFolder, 1);
            }
            catch { }

            try
            {
                await FFT.SaveSettingFile(SettingFolder, 1);
            }
            catch { }

            try
            {
                await GraphSetting_Monitor.SaveSettingFile(SettingFolder);
            }
            catch { }

            try
            {
                await ScaleSetting_Monitor.SaveSettingFile(SettingFolder);
            }
            catch { }

            try
            {
                await MainControl.RA3100.RA3100Server.SaveSettingFile(SettingFolder);
            }
            catch { }

            try
            {
                await SaveGUISettingOtherFile(SettingFolder, 1);
            }
            catch { }

            try
            {
                await SaveGUISettingCommunicationFile(SettingFolder);
            }
            catch { }

            try
            {
                await SaveGUIUnitOterFile(SettingFolder);
            }
            catch { }

            try
            {
                // The digital-view monitor settings are written last, so they are still written
                // even when an earlier file fails.
                await DigitalView_Monitor.SaveSettingFile(SettingFolder);
            }
            catch { }
        }
    }
}
