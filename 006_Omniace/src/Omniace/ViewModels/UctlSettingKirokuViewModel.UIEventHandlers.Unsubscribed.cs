// Left out of the build: unsubscribed handlers and a callerless save/load pair of UctlSettingKirokuViewModel,
// moved here from UctlSettingKirokuViewModel.UIEventHandlers.cs. They are written for another program's settings store
// and main window (SettingInfo/SettingKirokuInfo, TargetList, MasterDetailWindow, statusBarEx1, UpdateView(UpDataListEnum) ...),
// none of which exists here; nothing subscribes or calls them. The view model saves and loads its settings
// through SaveGUISettingKirokuData/GetGUISettingFromFile (GUISettingKirokuFile.ini).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Provider;
using Windows.ApplicationModel.Resources;
using Unity;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Omniace.Models;
using static Omniace.Models.RA3100RecordParameter;
using Omniace.Modules;
using Prism.Windows.Validation;
using Prism.Commands;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// GUI設定－記録ファイルを保存
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        /// <returns></returns>
        public async Task SaveGUISettingKirokuFile(StorageFolder folderPath, int tartget)
        {
            // The GUI settings come from the shared main view model and are cast directly to
            // SettingKirokuInfo, so the cast throws InvalidCastException if the stored GUI object
            // is another type.
            var guiSetting = (SettingKirokuInfo)ViewModel.GetSettingInfo(TargetList.GUI);

            // Enum-backed choices are stored as their int values, and the two sampling frequencies
            // as the IDNo of the selected item. The file therefore holds numbers, not the items
            // themselves.
            guiSetting.PresetType = (int)SettingKirokuPreset;
            guiSetting.AutoNumbering = SettingKirokuAutoNumbering;
            guiSetting.RecordInterval = (int)SettingKirokuIntervalNum;
            guiSetting.PrinterRecord.IsActive = SettingKirokuPrinterIsActive;
            guiSetting.PrinterRecord.SamplingFreq = SettingKirokuPrinterSamplingFreq.IDNo;
            // The printer and SSD DataType values come from RA3100.RA3100SettingInfo, not from a
            // property of this view model. They save whatever that object holds at the time of
            // saving.
            guiSetting.PrinterRecord.DataType = (int)RA3100.RA3100SettingInfo.PrinterRecord.DataType;
            guiSetting.SSDRecord.IsActive = SettingKirokuSsdIsActive;
            guiSetting.SSDRecord.SamplingFreq = SettingKirokuSsdSamplingFreq.IDNo;
            guiSetting.SSDRecord.DataType = (int)RA3100.RA3100SettingInfo.SSDRecord.DataType;
            guiSetting.MemoryRecord.IsActive = SettingKirokuMemoryIsActive;
            guiSetting.MemoryRecord.MemoryRecordSize = (int)SettingKirokuMemorySize;
            guiSetting.MemoryRecord.MemoryThumbRecBlock = SettingKirokuMemoryBlockNum;
            guiSetting.MemoryRecord.MemoryCsvWriteSW = SettingKirokuMemoryIsCsvOutput;
            // The object passed to SaveSettingInfo is fetched again through GetSettingInfo with an
            // as-cast, not taken from the guiSetting filled above. The edits reach the file only
            // if both calls yield the same object.
            await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI) as SettingKirokuInfo, folderPath);
        }

        /// <summary>
        /// GUI設定－記録ファイルを読込
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        /// <returns></returns>
        public async Task LoadGUISettingKirokuFile(StorageFolder folderPath, StorageFolder secondFolderPath, int tartget)
        {
            // The load passes an empty name, category A and a second folder. The as-cast gives
            // null both when nothing is loaded and when the result is another settings type.
            var settingKirokuInfo = await ViewModel.LoadSettingInfo(folderPath, "", SettingInfo.Category.A, secondFolderPath) as SettingKirokuInfo;
            if (settingKirokuInfo != null)
            {
                // On null the current GUISettingKirokuInfo is kept, so a load that yields nothing
                // leaves the settings unchanged.
                ViewModel.GUISettingKirokuInfo = settingKirokuInfo;
            }
        }

        /// <summary>
        /// プロパティの変更が発生したときにGUI情報を保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UctlSettingKirokuViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // In Replay state the save is skipped, but the range revision and view update below
            // still run.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // GetFolderAsync throws if the record header folder has no subfolder at
                // ViewModel.File.FolderPath. This handler is async void and catches nothing, so
                // such an exception is not returned to any caller.
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                // TryGetItemAsync gives null for a missing item instead of throwing, which is why
                // it guards the GetFolderAsync below.
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    // Without the kiroku settings folder, the record information XML under the
                    // root path is read only to copy its DateTime into the GUI settings. The
                    // settings are then saved through the SaveSettingInfo overload that takes no
                    // folder.
                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(Constant.RootPath + Constant.RecInforPath + Constant.RecInforXmlFileName);
                    if (readInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo.DateTime = (readInfo as SettingKirokuInfo).DateTime;
                    }
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }

            //表示更新前に列挙レンジを修正(RA3100には機能しないようにする)
            ViewModel.RevisedSettingRangesForUpdateViewForUI();

            // This runs on every property change, whichever branch above was taken, including
            // Replay.
            ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.KirokuSetting);
        }

        /// <summary>
        /// RA3100制御部が値を更新したときにGUIに通知する
        /// </summary>
        private async void RecordStartErrorStatsu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each case matches the name of a RecordStartErrorStatsu property. Names with no case
            // change nothing.
            switch (e.PropertyName)
            {
                case nameof(RecordStartErrorStatsu.ModuleChActive):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                case nameof(RecordStartErrorStatsu.RecordedDataCapacityOver):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    // The dialog is awaited after both view refreshes, so the display already
                    // shows the updated state while the dialog is open.
                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("RecordedDataCapacityOver"), Constant.DialogTitle);
                    break;
                case nameof(RecordStartErrorStatsu.SystemError):
                    // システムエラー更新時
                    UpdateViewErrorSystemError();
                    // システムエラー
                    if (RA3100.RA3100Status.RecordStartErrorStatsu.SystemError)
                    {

                        // This count bounds the stop wait below. The loop checks the status, then
                        // waits 1000 ms and counts down. Starting at 3, it checks four times over
                        // about three seconds; at the fourth check the count is 0, so
                        // EndRecordPlayback is called.
                        int waitTimeMax = 3;
                        // A Waiting memory recording enters this block but gets neither the label
                        // nor a stop call; only Recording is stopped.
                        if ((RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Recording) ||
                            (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Waiting))
                        {
                            if (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Recording)
                            {
                                var labelFrom = ResourceLoader.GetForCurrentView().GetString("Recording");
                                var labelTo = ResourceLoader.GetForCurrentView().GetString("BeingStopped");
                                this.ViewModel.GUIInformation = labelFrom + labelTo;

                                // The stop runs on the thread pool and is not awaited, so control
                                // goes straight on to the polling loop, which waits for the status
                                // to reach Stop.
                                var stopTask = Task.Run(() => RA3100.RecordStopAsync());
                            }
                        }

                        // Unlike recording, both Playback and WaitingForPlayback get
                        // PlaybackStopAsync; only Playback also sets the label.
                        if ((RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Playback) ||
                            (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.WaitingForPlayback))
                        {
                            if (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Playback)
                            {
                                var labelFrom = ResourceLoader.GetForCurrentView().GetString("Playback");
                                var labelTo = ResourceLoader.GetForCurrentView().GetString("BeingStopped");
                                this.ViewModel.GUIInformation = labelFrom + labelTo;
                            }
                            var stopTask = Task.Run(() => RA3100.PlaybackStopAsync());
                        }

                        // This polls getStatus() until it reports Stop. If it has not done so when
                        // the count reaches 0, EndRecordPlayback is called and the loop is left.
                        while (getStatus() != RA3100Structure.RecordingStatus.Stop)
                        {
                            if (waitTimeMax == 0)
                            {
                                this.ViewModel.RA3100.EndRecordPlayback();
                                break;
                            }

                            await Task.Delay(1000);
                            waitTimeMax--;
                        }
                    }
                    // The display is refreshed again after the stop attempt so it reflects the
                    // state after waiting. This refresh and the dialog below also run when
                    // SystemError has changed to false.
                    UpdateViewErrorSystemError();
                    // ダイアログ表示
                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(SystemErrorText, Constant.DialogTitle);
                    break;
                case nameof(RecordStartErrorStatsu.FullCsvData):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    // サブウィンドウなら抜ける
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SubWindow)
                    {
                        // In SubWindow state the Record view is not updated, though the memory CSV
                        // output display above already was.
                        break;
                    }
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                // FullRecordData, OutOfSSDSpace and ThumbActive are matched but take no action.
                case nameof(RecordStartErrorStatsu.FullRecordData):
                    break;
                case nameof(RecordStartErrorStatsu.OutOfSSDSpace):
                    break;
                // A change of RemortModuleUninserted refreshes only the MemRecordThumbline view.
                case nameof(RecordStartErrorStatsu.RemortModuleUninserted):
                    // 無線モジュールの状態表示を更新
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                    break;
                case nameof(RecordStartErrorStatsu.ThumbActive):
                    break;
            }
        }

        /// <summary>
        /// RA3100制御部が値を更新したときにGUIに通知する
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only RecordStartCountTime and RecordStartState cause work here; the other listed
            // names do nothing.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.RecordStartCountTime):
                    // 時刻表示やプログレスバーを更新
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                case nameof(ViewModel.RecordingTimeRemaining):
                    break;
                case nameof(ViewModel.GUIInformation):
                    break;
                case nameof(ViewModel.RecordedDataSizeMbyte):
                    break;
                case nameof(ViewModel.SelectedTimebegin):
                    break;
                case nameof(ViewModel.SelectedTimeend):
                    break;
                // Only a change to Stop is handled; any other new recording state reaches the
                // break with no effect.
                case nameof(ViewModel.RecordStartState):
                    // 記録・再生状態変化
                    // 画面表示を外部接続で記録・再生中に変化した場合、何もしない
                    if (ViewModel.RecordStartState == RA3100Structure.RecordingStatus.Stop)
                    {
                        // From Record or Replay, the display moves to the matching stopped state
                        // (Kiroku or Saisei), both thumbnail views are refreshed, and an end
                        // dialog is awaited. SubWindow leaves the switch at once, and any other
                        // state goes straight to the reset below.
                        if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) ||
                            (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                        {
                            // 記録・再生中に画面表示していた場合
                            switch (ViewModel.GUIDisplayState)
                            {
                                case MainPageViewModel.GUIDisplayStateEnum.Record:
                                    // 記録が終了したのでGUIを記録ファイル停止状態に移行
                                    ViewModel.GUIDisplayState = MainPageViewModel.GUIDisplayStateEnum.Kiroku;
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.RecordThumbline);
                                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("RecordingIsEnded"), Constant.DialogTitle);
                                    break;
                                case MainPageViewModel.GUIDisplayStateEnum.Replay:
                                    // 再生が終了したのでGUIを再生ファイル停止状態に移行
                                    ViewModel.GUIDisplayState = MainPageViewModel.GUIDisplayStateEnum.Saisei;
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.RecordThumbline);
                                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("ReproductionIsEnded"), Constant.DialogTitle);
                                    break;
                            }
                            // This runs after GUIDisplayState has been set to Kiroku or Saisei, so
                            // UpdateEnableState is called with the stopped state already in place.
                            ViewModel.statusBarEx1.UpdateEnableState();
                        }
                        else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SubWindow)
                        {
                            // サブウィンドウ表示中なら抜ける
                            break;
                        }
                        // 記録停止したのでsubwindowを閉じる
                        ViewModel.LineSliderDisable();
                        // The cursor, trigger and position labels and the line slider are looked
                        // up by name in the status bar. Each as-cast gives null if the element is
                        // missing or of another type, and the assignment to it below would then
                        // throw NullReferenceException.
                        TextBlock label1 = ViewModel.statusBarEx1.statusBar.FindName("CursolTime") as TextBlock;
                        Slider slider = ViewModel.statusBarEx1.statusBar.FindName("LineSlider") as Slider;
                        TextBlock label2 = ViewModel.statusBarEx1.statusBar.FindName("TriggerTime") as TextBlock;
                        TextBlock label3 = ViewModel.statusBarEx1.statusBar.FindName("PositionTime") as TextBlock;
                        label1.Text = "";
                        // The slider goes to its Minimum, not to 0, so the reset stays inside the
                        // slider's current range.
                        slider.Value = slider.Minimum;
                        label2.Text = "";
                        label3.Text = "";

                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Control);
                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.FreeMode);

                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Replay);
                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);

                        // The begin-time text is shown again and the force-stop state is hidden.
                        // LineSliderDisable is then called a second time, after the view updates
                        // and before the main display returns to MainPage.
                        ViewModel.VisibilitTimeSettingTimeBeginText = Visibility.Visible;
                        ViewModel.VisibilitTimeSettingStateForceStop = Visibility.Collapsed;
                        ViewModel.LineSliderDisable();
                        ViewModel.MainDisplayState = MainPageViewModel.MainDisplayStateEnum.MainPage;

                    }
                    break;
            }
        }
    }
}
