/*
 * Runs a file-operation dialog as a state machine keyed on FileControl.Sequence. Each time that
 * property changes, SequenceChanged reads the new step and rewrites the dialog text. It also
 * enables or disables OK and Cancel, shows or hides the media, connection, file-name, selection
 * and report areas, and starts or stops the progress ring. Working steps set up the waiting view
 * first and only then await their job method, and finished, failed and interrupted steps re-enable
 * OK, disable Cancel and stop the ring. ExeCount feeds the "0/n" progress texts, while IsDownload,
 * raised when a download starts, is what SuspendProcessing checks before interrupting the FTP
 * transfer.
 */
namespace Omniace.UserControls
{
    #region Using Directives

    using System;
    using System.Threading.Tasks;
    using Windows.ApplicationModel.Resources;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    #endregion

    /// <summary>
    /// ファイル操作コントロールダイアログクラスを定義。
    /// </summary>
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// The steps SequenceChanged shows, by their display names: each is the
        /// FileControlSequence step the job methods and the OK handler set.
        /// </summary>
        private static class ControlSequence
        {
            /// <summary>
            /// Each constant is a compile-time uint cast of one FileControlSequence enum value,
            /// which is what lets it serve as a case label in SequenceChanged. The display names
            /// and the enum member names do not line up one for one; for example, PrintPreview
            /// holds ScreenshotPrint_Err and ExportSelectTargetNotConnected holds Copy_SetMode. The
            /// enum value, not the constant name, therefore decides which branch a step reaches.
            /// Two constants with the same value would not compile as case labels in the same
            /// switch.
            /// </summary>
            public const uint FileNameSpecify = (uint)FileControlSequence.enFileControlSequence.Export_SetFileName;
            public const uint ExportProcessing = (uint)FileControlSequence.enFileControlSequence.Export_Doing;
            public const uint ExportCompleted = (uint)FileControlSequence.enFileControlSequence.Export_Done;
            public const uint ExportFailed = (uint)FileControlSequence.enFileControlSequence.Export_Err;
            public const uint ExportInterrupted = (uint)FileControlSequence.enFileControlSequence.Export_Interruption;
            public const uint FileSelect = (uint)FileControlSequence.enFileControlSequence.Import_Select;
            public const uint ImportProcessing = (uint)FileControlSequence.enFileControlSequence.Import_Doing;
            public const uint ImportCompleted = (uint)FileControlSequence.enFileControlSequence.Import_Done;
            public const uint ImportFailed = (uint)FileControlSequence.enFileControlSequence.Import_Err;
            /// <summary>
            /// The four import-interruption names map, in order, to Import_Err_Format,
            /// Import_Err_None, Import_Interruption and Import_Over_Interruption. The texts their
            /// branches show follow these enum values, not the names.
            /// </summary>
            public const uint ImportInterrupted = (uint)FileControlSequence.enFileControlSequence.Import_Err_Format;
            public const uint ImportInterruptedNotExistData = (uint)FileControlSequence.enFileControlSequence.Import_Err_None;
            public const uint ImportInterruptedPersonNumber = (uint)FileControlSequence.enFileControlSequence.Import_Interruption;
            public const uint ImportInterruptedPersonInformationNumber = (uint)FileControlSequence.enFileControlSequence.Import_Over_Interruption;
            public const uint LogdeleteProcessing = (uint)FileControlSequence.enFileControlSequence.Remove_Doing;
            public const uint LogdeleteCompleted = (uint)FileControlSequence.enFileControlSequence.Remove_Done;
            public const uint LogdeleteFailed = (uint)FileControlSequence.enFileControlSequence.Remove_Err;
            public const uint LogdeleteInterrupted = (uint)FileControlSequence.enFileControlSequence.Remove_Interruption;
            public const uint LogAlldeleteProcessing = (uint)FileControlSequence.enFileControlSequence.AllRemove_Doing;
            public const uint LogAlldeleteCompleted = (uint)FileControlSequence.enFileControlSequence.AllRemove_Done;
            public const uint LogAlldeleteFailed = (uint)FileControlSequence.enFileControlSequence.AllRemove_Err;
            /// <summary>
            /// SettingFileLoad through SettingFileShutdown cover the Recovery_* steps.
            /// SettingFileShutdown holds Recovery_Shutdown, and its branch is the one that awaits
            /// Save.
            /// </summary>
            public const uint SettingFileLoad = (uint)FileControlSequence.enFileControlSequence.Recovery_Doing;
            public const uint SettingFileLoadCompleted = (uint)FileControlSequence.enFileControlSequence.Recovery_Done;
            public const uint SettingFileLoadFailedFirmwareDifferent = (uint)FileControlSequence.enFileControlSequence.Recovery_Done_ModuleDiff;
            public const uint SettingFileLoadFailed = (uint)FileControlSequence.enFileControlSequence.Recovery_Err;
            public const uint SettingFileLoadFailedVersionDiffrent = (uint)FileControlSequence.enFileControlSequence.Recovery_Err_VerDiff;
            public const uint SettingFileShutdown = (uint)FileControlSequence.enFileControlSequence.Recovery_Shutdown;
            /// <summary>
            /// The three print names cover the ScreenshotPrint_* steps. PrintPreview holds the
            /// error value, and its branch shows the preview prompt with OK enabled.
            /// </summary>
            public const uint PrintPrinting = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Doing;
            public const uint PrintCompleted = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Done;
            public const uint PrintPreview = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Err;
            public const uint SaveProcessing = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Doing;
            public const uint SaveCompleted = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Done;
            public const uint SaveFailed = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Err;
            /// <summary>
            /// SaveMediaSelect and ExternalSaveProcessing are the external-screenshot steps.
            /// ExternalLogMediaSelect, ExportSelectTargetNotConnected, SelectConnection and
            /// ExportSelectTargetConnecting cover the Copy_* steps.
            /// </summary>
            public const uint SaveMediaSelect = (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_MediaSelect;
            public const uint ExternalSaveProcessing = (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_Doing;
            public const uint ExternalLogMediaSelect = (uint)FileControlSequence.enFileControlSequence.Copy_MediaSelect;
            public const uint ExportSelectTargetNotConnected = (uint)FileControlSequence.enFileControlSequence.Copy_SetMode;
            public const uint SelectConnection = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerSelect;
            public const uint ExportSelectTargetConnecting = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerFTPConnecting;
            /// <summary>
            /// The OSInfoOutput_* steps back the detailed-report branches. They include a separate
            /// value for running out of space on the chosen media, apart from the general error.
            /// </summary>
            public const uint DetailedReportExternalMedia = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_MediaSelect;
            public const uint DetailedReportProcessing = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Doing;
            public const uint DetailedReportCompleted = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Done;
            public const uint DetailedReportInsufficientSpace = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_NotEnoughSpaceErr;
            public const uint DetailedReportFailed = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Err;
            public const uint FileUpdatingProcessing = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Doing;
            public const uint FileUpdatingCompleted = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Done;
            public const uint FileUpdatingFailed = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Err;
            public const uint FileUpdatingInterrrupte = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Interruption;
            /// <summary>
            /// The CreateSettingFile_* steps cover entering a file name, confirming an overwrite,
            /// creating the file and reporting the outcome.
            /// </summary>
            public const uint CreatingSettingFileSelect = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter;
            public const uint CreatingSettingFileOverwrite = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite;
            public const uint CreatingSettingFileExecution = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Doing;
            public const uint CreatingSettingFileCompleted = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Done;
            public const uint CreatingSettingFileFailed = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Err;
            /// <summary>
            /// SuspendedProcessing sits outside the per-operation enum groups. Its branch
            /// interrupts the FTP transfer only when IsDownload has been set.
            /// </summary>
            public const uint SuspendProcessing = (uint)FileControlSequence.enFileControlSequence.SuspendedProcessing;
            /// <summary>
            /// The Download_* steps end with Download_Disconnected, held by
            /// NetworkConnectionFailed. That branch closes this dialog and reports the lost
            /// connection in a separate message box.
            /// </summary>
            public const uint DownloadProcessing = (uint)FileControlSequence.enFileControlSequence.Download_Doing;
            public const uint DownloadInterrupted = (uint)FileControlSequence.enFileControlSequence.Download_Interruption;
            public const uint DownloadCompleted = (uint)FileControlSequence.enFileControlSequence.Download_Done;
            public const uint DownloadFailed = (uint)FileControlSequence.enFileControlSequence.Download_Err;
            public const uint NetworkConnectionFailed = (uint)FileControlSequence.enFileControlSequence.Download_Disconnected;
        }

        /// <summary>
        /// Sequenceプロパティの変更時の処理を定義。
        /// </summary>
        private async void SequenceChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The signature is a PropertyChanged handler, and only the "Sequence" property is
            // acted on; any other property name matches no case and the method returns without
            // effect. Because the method is async void, the code that raised the event gets
            // control back at the first await. If Sequence changes again while a job is still
            // being awaited, this method runs again for the new step while the earlier call is
            // still suspended.
            switch (e.PropertyName)
            {
                // The literal must match the property name exactly. If the property were renamed
                // without changing this string, no branch below would run.
                case "Sequence":

                    // Sequence is compared with the uint constants above, and a value with no
                    // matching case leaves the dialog exactly as it was. This handler never writes
                    // Sequence itself, so every move to a next step has to come from outside this
                    // method.
                    switch (this.FileControl.Sequence)
                    {
                        // This is the entry step for export: the file-name area is shown and both
                        // buttons are live so the user can confirm or back out. The ring is off
                        // because nothing runs yet.
                        case ControlSequence.FileNameSpecify:
                            // ResourceLoader.GetForViewIndependentUse loads the app's default
                            // string resources without needing a view. GetString looks up the key
                            // every time this branch runs.
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SpecifyFileName"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetFileNameVisibility(Visibility.Visible);
                            this.SetProgressRingIsActive(false);
                            break;

                        // The counter text is Exporting1, then "0/" and ExeCount, then a space and
                        // Exporting2. With ExeCount 25, the middle part reads "0/25 ". The import,
                        // download, delete and update counters below build the same shape without
                        // that space.
                        case ControlSequence.ExportProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Exporting1") + "0/" + this.ExeCount + " " + ResourceLoader.GetForViewIndependentUse().GetString("Exporting2"));
                            // OK is disabled for the whole export, while Cancel stays enabled and
                            // the file-name area entered in the previous step is hidden.
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetFileNameVisibility(Visibility.Collapsed);
                            
                            // The ring starts before ExportSequence is awaited, so the waiting
                            // view is in place for the whole export. The break runs only after
                            // that task completes.
                            this.SetProgressRingIsActive(true);
                            await this.ExportSequence();
                            break;

                        // Export outcomes re-enable OK, disable Cancel, stop the ring and hide the
                        // existence-mode area before publishing.
                        case ControlSequence.ExportCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ExportCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            // Publish raises the parameterless Prism PubSubEvent. Because it
                            // carries no payload, subscribers learn only that some operation
                            // ended, not which one or how.
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.ExportFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ExportFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // The interrupted export also collapses the file-name area. The completed
                        // and failed branches leave that area as ExportProcessing set it.
                        case ControlSequence.ExportInterrupted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ExportInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetFileNameVisibility(Visibility.Collapsed);
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // This is the entry step for import: the selection area is shown instead
                        // of the file-name area, and both buttons are live.
                        case ControlSequence.FileSelect:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SelectImport"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Visible);
                            this.SetProgressRingIsActive(false);
                            break;

                        // The counter is built like the export one but without the space, for
                        // example Importing1 + "0/7" + Importing2 for ExeCount 7. The selection
                        // area is hidden before the job starts.
                        case ControlSequence.ImportProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Importing1") + "0/" + this.ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Importing2"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Collapsed);
                            
                            this.SetProgressRingIsActive(true);
                            // ExecuteAsync is awaited with OK disabled and Cancel enabled. Once it
                            // returns, this branch does nothing further.
                            await this.ExecuteAsync();
                            break;

                        case ControlSequence.ImportCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ImportCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            // With Event?., a null Event skips the publish. Every import, download
                            // and delete outcome in this handler uses this form.
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.ImportFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ImportFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.ImportInterrupted:
                            // The two resource strings are joined with "\r\n", so the reason and
                            // the interruption notice appear on separate lines. Unlike the other
                            // import outcomes, this branch and the next leave the existence-mode
                            // area as it is.
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ExistOhterRecordData") + "\r\n" +
                                            ResourceLoader.GetForViewIndependentUse().GetString("ImportInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.ImportInterruptedNotExistData:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("RecordDataNotFound") + "\r\n" +
                                ResourceLoader.GetForViewIndependentUse().GetString("ImportInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // This branch shows only the generic interruption text. It also hides the
                        // selection area, which FileSelect may have left visible.
                        case ControlSequence.ImportInterruptedPersonNumber:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ImportInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.ImportInterruptedPersonInformationNumber:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ImportInterrupted"));
                            // This is the only branch that fills the sub text, and nothing in this
                            // handler clears it. It stays as set here unless other code resets it.
                            this.SetDialogSubText(ResourceLoader.GetForViewIndependentUse().GetString("UnableImportExceedsUpperLimit"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // The download step follows the import layout and counter shape.
                        // IsDownload is raised here and nowhere else in this handler, so a later
                        // SuspendProcessing knows a transfer was started.
                        case ControlSequence.DownloadProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Downloading1") + "0/" + this.ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Downloading2"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Collapsed);
                            this.SetProgressRingIsActive(true);
                            this.IsDownload = true;
                            // The FTP client's interruption call is made with false before
                            // DownloadAsync starts. SuspendProcessing makes the same call with
                            // true, so the order here means each download begins with the flag
                            // cleared.
                            await this.MainViewModel.FTPClient.FTPDownloadInterruption(false);
                            await this.DownloadAsync();
                            break;

                        case ControlSequence.DownloadCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DownloadCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // The interrupted download hides the selection area, as the interrupted
                        // import does.
                        case ControlSequence.DownloadInterrupted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DownloadInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetSelectVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.DownloadFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DownloadFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // A lost connection takes the dialog down instead of showing an outcome in
                        // it. The steps are to close this dialog, wait, go back a page, and then
                        // show a separate OK message box.
                        case ControlSequence.NetworkConnectionFailed:
                            this.CloseDialog();
                            await Task.Delay(100); //タスクトレイの格納表示が不完全になるため

                            this.MainViewModel.NavigateGoBackPage();

                            // The using block disposes the message box only after the awaited
                            // ShowDialogAsync completes. The break follows that disposal.
                            using (UctlDialogBox Dialog = new UctlDialogBox(this.MainViewModel))
                            {
                                await Dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Connection"), ResourceLoader.GetForViewIndependentUse().GetString("Disconnected"), UctlDialogBox.Buttons.OK, false);
                            }

                            break;

                        // The delete counter has the same shape as the import counter. Cancel
                        // stays enabled while RemoveRecord runs, unlike delete-all below.
                        case ControlSequence.LogdeleteProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Deleting1") + "0/" + this.ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Deleting2"));

                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);

                            this.SetProgressRingIsActive(true);

                            await this.RemoveRecord();
                            break;

                        // Single delete and delete-all share the DeleteCompleted and DeleteFailed
                        // strings, so the text alone does not tell the two modes apart.
                        case ControlSequence.LogdeleteCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DeleteCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.LogdeleteFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DeleteFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.LogdeleteInterrupted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DeleteInterrupted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.LogAlldeleteProcessing:
                            // Delete-all shows no count, and both buttons are disabled until
                            // MakeRecord moves to the next state.
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Deleting"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);
                            await this.MakeRecord();
                            break;

                        case ControlSequence.LogAlldeleteCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DeleteCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.LogAlldeleteFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("DeleteFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event?.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.SettingFileLoad:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SettingLoading"));
                            this.SetOKIsEnabled(false);
                            // Loading a setting file cannot be cancelled. Both buttons stay
                            // disabled until Recovery moves to the next state.
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);
                            await this.Recovery();
                            break;

                        // Setting-file load outcomes re-enable OK but publish no event. Export,
                        // import, delete, download and file-update outcomes do publish one.
                        case ControlSequence.SettingFileLoadCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SettingLoadCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // This outcome uses the "NotLoadedBecauseSlotDiffernt" resource and, like
                        // the other load outcomes, only restores OK and stops the ring.
                        case ControlSequence.SettingFileLoadFailedFirmwareDifferent:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("NotLoadedBecauseSlotDiffernt"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        case ControlSequence.SettingFileShutdown:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ShutDown"));
                            // During shutdown both buttons are disabled, so the user cannot leave
                            // the dialog while Save runs.
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);
                            // Save is awaited with the ring spinning and both buttons disabled.
                            // This branch sets no later step itself.
                            await this.Save();
                            break;

                        case ControlSequence.SettingFileLoadFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SettingLoadFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // Two strings are shown on two lines: the general load-failure text first,
                        // then UnsupportedVer.
                        case ControlSequence.SettingFileLoadFailedVersionDiffrent:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SettingLoadFailed") + "\r\n" +
                                    ResourceLoader.GetForViewIndependentUse().GetString("UnsupportedVer"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // Both buttons are disabled while printing, so this dialog offers no way
                        // to cancel a print once it has begun.
                        case ControlSequence.PrintPrinting:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotPrinting"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);
                            await Task.Delay(50); //Render処理のため画面更新を待つ
                            await this.SaveCaptureProc();
                            break;

                        case ControlSequence.PrintCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotPtintCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // PrintPreview holds the print-error enum value. Its branch shows the
                        // preview prompt, enables OK and stops the ring.
                        case ControlSequence.PrintPreview:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ShowPreviewScreenshot"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // An in-place screenshot save keeps Cancel enabled while
                        // CreateImageScreenshotFolder runs, unlike printing.
                        case ControlSequence.SaveProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotSaving"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetProgressRingIsActive(true);
                            await this.CreateImageScreenshotFolder();
                            break;

                        case ControlSequence.SaveCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotSaveCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        case ControlSequence.SaveFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotSaveFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        case ControlSequence.SaveMediaSelect:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SelectSaveMedia"));
                            this.SetOKIsEnabled(false);
                            // Cancel stays enabled here, so the user can leave even if no medium
                            // is listed and OK never becomes enabled.
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Visible);
                            // UpdateStorageDevices lists the media and enables OK when there is
                            // one to choose; OK then moves Sequence on.
                            await this.UpdateStorageDevices();
                            break;

                        // The external save hides both selection combo boxes before
                        // CreateCaptureScreenshotFolder is awaited, so the chosen medium cannot be
                        // changed during the save.
                        case ControlSequence.ExternalSaveProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("ScreenshotSaving"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetProgressRingIsActive(true);
                            await this.CreateCaptureScreenshotFolder();
                            break;

                        case ControlSequence.ExternalLogMediaSelect:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SelectSDorUSB"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Visible);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            // This reuses the same UpdateStorageDevices as saving a screenshot; only
                            // the prompt text differs.
                            await this.UpdateStorageDevices();
                            break;

                        // This step sets no text. It sets up the media view, then immediately
                        // closes the dialog and publishes the event, so the settings above show
                        // only if the dialog is opened again without them being reset.
                        case ControlSequence.ExportSelectTargetNotConnected:
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Visible);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.CloseDialog();
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // Both buttons are disabled and every selection area is hidden while
                        // connecting. The user has no control until FTPGetDataListTask returns.
                        case ControlSequence.ExportSelectTargetConnecting:
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetProgressRingIsActive(true);
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Connecting"));
                            // Awaiting the short delay yields the UI thread, so the "Connecting"
                            // text and the ring can be drawn before the connection attempt starts.
                            await Task.Delay(10);
                            // FTPGetDataListTask returns an int status code, not a bool; the branches
                            // below depend on its exact values.
                            int isFTPConnect = await this.FTPGetDataListTask();

                            // Code 0 closes the dialog and publishes the event. Code 2 goes back a
                            // page when MediaCopyMode is nonzero, closes the dialog and shows
                            // TargetIsBusy. Code 5 closes the dialog without a message. A code
                            // outside 0 to 5 closes the dialog and creates a message box that
                            // shows nothing before it is disposed.
                            if (isFTPConnect == 0)
                            {
                                this.CloseDialog();
                                this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            }
                            else
                            {
                                // Here the page goes back before CloseDialog, the reverse of the
                                // order in the NetworkConnectionFailed branch. With MediaCopyMode
                                // 0, the page stays where it is.
                                if (this.MainViewModel.MediaCopyMode != 0)
                                {
                                    await Task.Delay(100); //タスクトレイの格納表示が不完全になるため
                                    this.MainViewModel.NavigateGoBackPage();
                                }

                                this.CloseDialog();

                                if (isFTPConnect != 5)
                                {
                                    using (UctlDialogBox Dialog = new UctlDialogBox(this.MainViewModel))
                                    {
                                        // Every message uses the "Download_" title; only the body
                                        // text changes with the code.
                                        switch (isFTPConnect)
                                        {
                                            case 1:
                                                await Dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("NetworkConnectionFailed"), UctlDialogBox.Buttons.OK, false);
                                                break;

                                            case 2: //IsBusy
                                                await Dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("TargetIsBusy"), UctlDialogBox.Buttons.OK, false);
                                                break;

                                            case 3: //Failure
                                                await Dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("FTPConnectionFailed"), UctlDialogBox.Buttons.OK, false);
                                                break;

                                            case 4: //IsFirmwareDifferent
                                                await Dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateTargetVer"), UctlDialogBox.Buttons.OK, false);
                                                break;
                                        }
                                    }
                                }
                            }

                            break;

                        // For choosing a connection, the connect combo box replaces the media box
                        // and OK is enabled at once. The media-selection steps instead start with
                        // OK disabled.
                        case ControlSequence.SelectConnection:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SelectConnection"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(true);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Visible);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            break;

                        case ControlSequence.DetailedReportExternalMedia:
                            {
                                // The margin is 0 left, 10 top, 0 right and 80 bottom. Nothing in
                                // this handler resets it, so later media-selection steps show the
                                // box with this margin unless other code changes it.
                                this.MediaComboBox.Margin = new Thickness(0, 10, 0, 80);

                                this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SelectSDorUSB"));
                                this.SetOKIsEnabled(false);
                                this.SetCancelIsEnabled(true);
                                this.SetMediaComboBoxVisibility(Visibility.Visible);
                                this.SetExistenceModeVisibility(Visibility.Collapsed);
                                // Unlike the other media-selection steps, this one also shows the
                                // detailed-report area alongside the media list before the devices
                                // are listed.
                                this.SetDetailedReportVisibility(Visibility.Visible);
                                await this.UpdateStorageDevices();
                            }

                            break;

                        // Every selection area, including the file-name and report areas, is
                        // collapsed and both buttons are disabled, so report output cannot be
                        // cancelled from here.
                        case ControlSequence.DetailedReportProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Outputing"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetMediaComboBoxVisibility(Visibility.Collapsed);
                            this.SetConnectComboBoxVisibility(Visibility.Collapsed);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetDetailedReportVisibility(Visibility.Collapsed);
                            this.SetFileNameVisibility(Visibility.Collapsed);
                            this.SetProgressRingIsActive(true);
                            // The DetailedReport value from the view model decides what
                            // SetReportFolder writes to the chosen media.
                            await this.SetReportFolder(this.ViewModel.DetailedReport);
                            break;

                        case ControlSequence.DetailedReportCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("OutputCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetDetailedReportVisibility(Visibility.Collapsed);
                            break;

                        // Lack of space gets its own message, but the same buttons, ring and
                        // visibility as the general failure branch.
                        case ControlSequence.DetailedReportInsufficientSpace:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("NotEnoughSpaceOnStorage"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetDetailedReportVisibility(Visibility.Collapsed);
                            break;

                        case ControlSequence.DetailedReportFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("OutputFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            this.SetDetailedReportVisibility(Visibility.Collapsed);
                            break;

                        case ControlSequence.FileUpdatingProcessing:
                            // The update count starts at "0/" followed by ExeCount. SelectedOverWrite
                            // advances the count and sets the final state.
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating1") + "0/" + this.ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating2"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(true);
                            this.SetProgressRingIsActive(true);
                            await this.SelectedOverWrite();
                            break;

                        // File-update outcomes restore OK, stop the ring and publish through Event
                        // without the null-conditional form used by the import and delete
                        // outcomes.
                        case ControlSequence.FileUpdatingCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdateCompleted"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.FileUpdatingFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdateFailed"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        case ControlSequence.FileUpdatingInterrrupte:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdateInterruption"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            this.Event.GetEvent<Prism.Events.PubSubEvent>().Publish();
                            break;

                        // Both buttons are live while the setting-file name is edited. The area
                        // shown is the setting-file name area, not the export file-name area.
                        case ControlSequence.CreatingSettingFileSelect:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("CreateSettingFile_"));
                            this.SetSettingFileNameVisibility(Visibility.Visible);
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(true);

                            // ファイル名の表示幅調整のため、イベント発生
                            this.FileNameTextBox_TextChanged(null, null);
                            break;

                        case ControlSequence.CreatingSettingFileOverwrite:
                            // The name area is hidden before GetIniFile is awaited. This branch
                            // sets no text and no button state itself.
                            this.SetSettingFileNameVisibility(Visibility.Collapsed);

                            // 上書き確認ダイアログを表示
                            await this.GetIniFile();

                            break;

                        // Creation disables both buttons and hides the name area before
                        // LoadFileNameAsync is awaited, so the name cannot be edited mid-run.
                        case ControlSequence.CreatingSettingFileExecution:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("CreatingSettingFile"));
                            this.SetSettingFileNameVisibility(Visibility.Collapsed);
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);

                            await this.LoadFileNameAsync();

                            break;

                        // Setting-file creation outcomes neither publish the event nor change any
                        // area's visibility.
                        case ControlSequence.CreatingSettingFileCompleted:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("CreateSettingFileComplete"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        case ControlSequence.CreatingSettingFileFailed:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("CreateSettingFileFaild"));
                            this.SetOKIsEnabled(true);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(false);
                            break;

                        // Suspend disables both buttons and starts the ring, then the short delay
                        // yields the UI thread before the interruption call.
                        case ControlSequence.SuspendProcessing:
                            this.SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SuspendedProcessing"));
                            this.SetOKIsEnabled(false);
                            this.SetCancelIsEnabled(false);
                            this.SetProgressRingIsActive(true);
                            this.SetExistenceModeVisibility(Visibility.Collapsed);
                            await Task.Delay(10);

                            // The FTP client is told to interrupt, with true, only when this
                            // dialog has started a download. Otherwise the branch only shows the
                            // suspended view, and it sets no next step either way.
                            if (this.IsDownload)
                            {
                                await this.MainViewModel.FTPClient.FTPDownloadInterruption(true);
                            }

                            break;
                    }

                    break;
            }
        }
    }
}
