/*
 * Switches the replay view to a chosen record data folder and asks whether to overwrite the replay
 * settings from a loaded recording. ValidateRecDataSelectedFolderNameAsync reloads the replay
 * instrument and per-folder settings from a subfolder of RecordFolder, then refreshes search, jump
 * and the replay footer thumbnail. An empty folder name clears the replay data instead.
 * CheckCa05Saisei returns early unless a folder is selected and the replay instrument is loaded,
 * compares the recording's version with the app's, and on OK saves the GUI setting files, with
 * CheckSaiseiDisableFlag held while it runs.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Core;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Omniace.Modules;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// 記録データフォルダ名チェック
        /// </summary> 
        public async Task ValidateRecDataSelectedFolderNameAsync(bool saiseiFromKirokuFlg, string recDataSelectedFolderName)
        {
            StorageFolder targetFolder;
            SaiseiFromKirokuFlg = saiseiFromKirokuFlg;

            // The full instrument reload happens only when the name really changes and the call is
            // not coming from the recording side. Re-selecting the same folder skips straight to
            // the settings reload below.
            if (RecDataSelectedFolderName != recDataSelectedFolderName && !saiseiFromKirokuFlg)
            {
                // The old replay thumbnail is released before the record folder name changes, so
                // it does not keep reading the previous recording. The viewer's empty selection at
                // start comes before the thumbnail is created (MainControl_FinishedInitialization).
                if (FooterThumbnailforSaisei != null)
                {
                    await FooterThumbnailforSaisei.DisposeForReplay();
                }

                // The folder name is assigned before Load is awaited with the parent RecordFolder.
                MainControl.RA3100ForSaisei.RecordDataFolderName = recDataSelectedFolderName;
                await Task.Delay(50);
                await MainControl.RA3100ForSaisei.Load(RecordFolder);

                // With an empty name the instrument is still loaded, but the XyBase, FFT and
                // recording GUI settings are not read.
                if (recDataSelectedFolderName != string.Empty)
                {
                    // GetFolderAsync throws if the subfolder does not exist, and nothing here
                    // catches it, so the caller receives the exception.
                    targetFolder = await RecordFolder.GetFolderAsync(recDataSelectedFolderName);
                    await XyBase.LoadSettingFile(targetFolder, 0, ParameterFolder);
                    await FFT.InitializeFFTSetting(targetFolder, ParameterFolder, 0);
                    await LoadGUISettingKiroku.Invoke(targetFolder, ParameterFolder, 0);
                }
            }

            // Runs for both same-name and changed-name selections, so print, graph, scale, other
            // GUI and digital view settings are reread on every call with a non-empty name.
            if (recDataSelectedFolderName != string.Empty)
            {
                targetFolder = await RecordFolder.GetFolderAsync(recDataSelectedFolderName);
                await LoadGUISettingPrintFile(targetFolder, 0, ParameterFolder);
                await LoadGUISettingPrintHeaderFile(targetFolder, "GUISettingPrintHeader.txt", 0, ParameterFolder);
                await LoadGUISettingPrintAnnotationFile(targetFolder, "GUISettingPrintAnnotation.txt", 0, ParameterFolder);
                await LoadGUISettingPrintFooterFile(targetFolder, "GUISettingPrintFooter.txt", 0, ParameterFolder);

                // グラフ用データ情報、再生用・リアルタイム共通
                MainControl.RA3100ForSaisei.SetViewModelGraphSetting2Channel(this, GraphSetting_Saisei);
                await GraphSetting_Saisei.LoadSettingFile(targetFolder, ParameterFolder);
                await ScaleSetting_Saisei.LoadSettingFile(targetFolder, ParameterFolder);
                await LoadGUISettingOther(targetFolder, 0, ParameterFolder);

                // Comes after the graph and scale files are loaded, so the channel graph settings
                // are built from the fresh values.
                MainControl.RA3100ForSaisei.MakeChannelGraphSetting(GraphSetting_Saisei);

                await DigitalView_Saisei.LoadSettingFile(targetFolder, ParameterFolder);
            }
            else
            {
                // 再生表示されていないときは、そもそも再描画が必要ないので、クリア
                OnRequestDisposeReplayData();
                // The null-conditional covers the case where the replay thumbnail has not been
                // created yet.
                FooterThumbnailforSaisei?.DisposeFile();
            }

            // Updated only after the loads finish. If a load throws, the old name stays, and the
            // next call compares against it at the top.
            RecDataSelectedFolderName = recDataSelectedFolderName;

            DisplaySearchControl = false;

            // 画面サーチ再描画
            Search.RecordDataUpdate(EventArgs.Empty);

            // 画面サーチ再描画
            Jump.RecordDataUpdate(EventArgs.Empty);

            // When called from the recording side, the replay thumbnail takes its slot, PP output
            // flag and channel from the recording thumbnail.
            if (saiseiFromKirokuFlg)
            {
                await FooterThumbnailforSaisei.DisposeForReplay();

                await MainControl.RA3100ForSaisei.MakeRecordDataInfo(this);
                FooterThumbnailforSaisei.TargetChannelSlotNo = FooterThumbnail.TargetChannelSlotNo;
                FooterThumbnailforSaisei.ScaleRecWhole = true;
                FooterThumbnailforSaisei.OutputPPDataEnable = FooterThumbnail.OutputPPDataEnable;

                if (FooterThumbnail.TargetChannel == null)
                {
                    FooterThumbnailforSaisei.TargetChannel = null;
                }
                else
                {
                    // Looks up the channel by slot number and the recording channel's No inside
                    // the replay instrument. The thumbnail then refers to the replay-side channel
                    // object, not the recording's.
                    FooterThumbnailforSaisei.TargetChannel =
                        MainControl.RA3100ForSaisei.Slot[FooterThumbnailforSaisei.TargetChannelSlotNo]
                        .Module.Channels[FooterThumbnail.TargetChannel.No];
                }
            }

            UpdateFooterRecordInfo();


            if (FooterThumbnailforSaisei != null)
            {
                FooterThumbnailforSaisei.ScaleRecWhole = true;
                // Set together with ScaleRecWhole. The scale label below then reads "1/" followed
                // by the Overall resource string.
                ThumbnailSelectScaleIndexForSaisei = 4;

                if (FooterThumbnailforSaisei.TargetChannel != null)
                {
                    // The slot is shown 1-based; for example, slot 0 with ChNoForView gives a
                    // channel text built from "1".
                    SelectedThumbnailChString = Channel.MakeChNumberText(
                        (FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(),
                        FooterThumbnailforSaisei.TargetChannel.ChNoForView);

                    SelectedThumbnailScaleString = "1/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
                }
                else
                {

                    // With no target channel, both labels show "---".
                    SelectedThumbnailChString = "---";
                    SelectedThumbnailScaleString = "---";
                    ThumbnailSelectScaleIndexForSaisei = 4;


                }

                // フッター初期化
                if (recDataSelectedFolderName != string.Empty)
                {
                    // Initialized only when a folder is selected; the empty-name path already
                    // disposed the thumbnail file.
                    await FooterThumbnailforSaisei.InitializeForReplay();
                }
            }
        }

        public async Task CheckCa05Saisei()
        {
            // CheckSaiseiDisableFlag also makes a second call return at once while an earlier
            // check is still running.
            if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == ""
                || CheckSaiseiDisableFlag || !MainControl.RA3100ForSaisei.Loaded)
            {
                return;
            }

            // 読込んだCa05ファイルのバージョン取得
            Version fileVer = new Version(
                                            MainControl.RA3100ForSaisei.RecordDataInfo.Major
                                            , MainControl.RA3100ForSaisei.RecordDataInfo.Minor
                                            , MainControl.RA3100ForSaisei.RecordDataInfo.Revision);
            // int.Parse runs outside the try below, so non-numeric version strings throw to the
            // caller.
            Version systemVer = new Version(
                                            int.Parse(App.UIFSystemVerMajor),
                                            int.Parse(App.UIFSystemVerMinor),
                                            int.Parse(App.UIFSystemVerRevision));

            // バージョンチェック条件
            // 読込んだCa05ファイルのバージョンと、現在動作しているアプリケーションのバージョンを比較し
            // 　読込んだCa05ファイルのバージョンが現在のアプリケーションのバージョン以下の場合のみ確認を行う
            if (fileVer.CompareTo(systemVer) > 0)
            {
                // Example: a file at 2.1.0 against an app at 2.0.5 compares greater, so no prompt
                // is shown. Equal or older versions continue.
                return;
            }

            CheckSaiseiDisableFlag = true;
            try
            {
                if (await LoadSaiseiRA3100FromCompAsync())
                {
                    UctlDialogBox dialogBox = null;
                    // Button texts are set and the dialog is constructed on the UI thread through
                    // the Dispatcher.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        DialogBoxOKBtnText = ResourceLoader.GetForViewIndependentUse().GetString("OK");
                        DialogBoxCancelBtnText = ResourceLoader.GetForViewIndependentUse().GetString("Cancel");
                        dialogBox = new UctlDialogBox(this);
                    });

                    // The message lists the question, then the record name and the record date,
                    // each on its own indented line.
                    var result = await dialogBox?.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("OverwriteSaiseiSetting"),
                        ResourceLoader.GetForViewIndependentUse().GetString("DoYouOverwriteSaiseiSetting") + Environment.NewLine + "　"
                        + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataName__") + " : " + MainControl.RA3100ForSaisei.RecordDataInfo.Name
                        + "\r\n　" + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataDateTime_") + " : "
                        + MainControl.RA3100ForSaisei.RecordDataInfo.DateTimeForView, UctlDialogBox.Buttons.OKCancel, true);
                    dialogBox?.Dispose();

                    if (result == UctlDialogBox.DialogResult.OK)
                    {
                        // Only OK saves; Cancel leaves the files untouched.
                        await SaveGUISettingFiles(0);
                    }
                }
            }
            catch (Exception)
            {
            }
            // The catch accepts every exception silently, so this line is reached on every path
            // after the flag is set, and the guard is always released.
            CheckSaiseiDisableFlag = false;
        }
    }
}
