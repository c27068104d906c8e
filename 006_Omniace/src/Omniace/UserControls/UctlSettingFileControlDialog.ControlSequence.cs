namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog
    {
        /// <summary>
        /// The states of FileControl.Sequence under the names SequenceChanged uses; each is the
        /// FileControlSequence step of the same job and outcome, so both handlers share one state.
        /// </summary>
        private static class ControlSequence
        {
            public const uint CreatingSettingFileCompleted = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Done;
            public const uint CreatingSettingFileExecution = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Doing;
            public const uint CreatingSettingFileFailed = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Err;
            public const uint CreatingSettingFileOverwrite = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite;
            public const uint CreatingSettingFileSelect = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter;
            public const uint DetailedReportCompleted = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Done;
            public const uint DetailedReportExternalMedia = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_MediaSelect;
            public const uint DetailedReportFailed = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Err;
            public const uint DetailedReportInsufficientSpace = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_NotEnoughSpaceErr;
            public const uint DetailedReportProcessing = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_Doing;
            public const uint DownloadCompleted = (uint)FileControlSequence.enFileControlSequence.Download_Done;
            public const uint DownloadFailed = (uint)FileControlSequence.enFileControlSequence.Download_Err;
            public const uint DownloadInterrupted = (uint)FileControlSequence.enFileControlSequence.Download_Interruption;
            public const uint DownloadProcessing = (uint)FileControlSequence.enFileControlSequence.Download_Doing;
            public const uint ExportCompleted = (uint)FileControlSequence.enFileControlSequence.Export_Done;
            public const uint ExportFailed = (uint)FileControlSequence.enFileControlSequence.Export_Err;
            public const uint ExportInterrupted = (uint)FileControlSequence.enFileControlSequence.Export_Interruption;
            public const uint ExportProcessing = (uint)FileControlSequence.enFileControlSequence.Export_Doing;
            public const uint ExportSelectTargetConnecting = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerFTPConnecting;
            public const uint ExportSelectTargetNotConnected = (uint)FileControlSequence.enFileControlSequence.Export_NotConnected;
            public const uint ExternalLogMediaSelect = (uint)FileControlSequence.enFileControlSequence.ExternalLogMediaSelect;
            public const uint ExternalSaveProcessing = (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_Doing;
            public const uint FileNameSpecify = (uint)FileControlSequence.enFileControlSequence.Export_SetFileName;
            public const uint FileSelect = (uint)FileControlSequence.enFileControlSequence.Import_Select;
            public const uint FileUpdatingCompleted = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Done;
            public const uint FileUpdatingFailed = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Err;
            public const uint FileUpdatingInterrrupte = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Interruption;
            public const uint FileUpdatingProcessing = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Doing;
            public const uint ImportCompleted = (uint)FileControlSequence.enFileControlSequence.Import_Done;
            public const uint ImportFailed = (uint)FileControlSequence.enFileControlSequence.Import_Err;
            public const uint ImportInterrupted = (uint)FileControlSequence.enFileControlSequence.Import_Interruption;
            public const uint ImportInterruptedNotExistData = (uint)FileControlSequence.enFileControlSequence.Import_Err_None;
            public const uint ImportInterruptedPersonInformationNumber = (uint)FileControlSequence.enFileControlSequence.ImportInterruptedPersonInformationNumber;
            public const uint ImportInterruptedPersonNumber = (uint)FileControlSequence.enFileControlSequence.ImportInterruptedPersonNumber;
            public const uint ImportProcessing = (uint)FileControlSequence.enFileControlSequence.Import_Doing;
            public const uint LogAlldeleteCompleted = (uint)FileControlSequence.enFileControlSequence.AllRemove_Done;
            public const uint LogAlldeleteFailed = (uint)FileControlSequence.enFileControlSequence.AllRemove_Err;
            public const uint LogAlldeleteProcessing = (uint)FileControlSequence.enFileControlSequence.AllRemove_Doing;
            public const uint LogdeleteCompleted = (uint)FileControlSequence.enFileControlSequence.Remove_Done;
            public const uint LogdeleteFailed = (uint)FileControlSequence.enFileControlSequence.Remove_Err;
            public const uint LogdeleteInterrupted = (uint)FileControlSequence.enFileControlSequence.Remove_Interruption;
            public const uint LogdeleteProcessing = (uint)FileControlSequence.enFileControlSequence.Remove_Doing;
            public const uint NetworkConnectionFailed = (uint)FileControlSequence.enFileControlSequence.NetworkConnectionFailed;
            public const uint PrintCompleted = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Done;
            public const uint PrintPreview = (uint)FileControlSequence.enFileControlSequence.PrintPreview;
            public const uint PrintPrinting = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Doing;
            public const uint SaveCompleted = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Done;
            public const uint SaveFailed = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Err;
            public const uint SaveMediaSelect = (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_MediaSelect;
            public const uint SaveProcessing = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Doing;
            public const uint SelectConnection = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerSelect;
            public const uint SettingFileLoad = (uint)FileControlSequence.enFileControlSequence.Recovery_Doing;
            public const uint SettingFileLoadCompleted = (uint)FileControlSequence.enFileControlSequence.Recovery_Done;
            public const uint SettingFileLoadFailed = (uint)FileControlSequence.enFileControlSequence.Recovery_Err;
            public const uint SettingFileLoadFailedFirmwareDifferent = (uint)FileControlSequence.enFileControlSequence.SettingFileLoadFailedFirmwareDifferent;
            public const uint SettingFileLoadFailedVersionDiffrent = (uint)FileControlSequence.enFileControlSequence.Recovery_Err_VerDiff;
            public const uint SettingFileShutdown = (uint)FileControlSequence.enFileControlSequence.Recovery_Shutdown;
            public const uint SuspendProcessing = (uint)FileControlSequence.enFileControlSequence.SuspendedProcessing;
        }

        /// <summary>
        /// The export steps under the names ExportSequence uses.
        /// </summary>
        private static class eFileControlSequence
        {
            public const uint Export = (uint)FileControlSequence.enFileControlSequence.Export_Doing;
            public const uint Overwrite = (uint)FileControlSequence.enFileControlSequence.Export_Overwrite;
            public const uint Destination = (uint)FileControlSequence.enFileControlSequence.Export_SelectSaveDestination;
            public const uint Finish = (uint)FileControlSequence.enFileControlSequence.Export_Done;
            public const uint Error = (uint)FileControlSequence.enFileControlSequence.Export_Err;
            public const uint Cancel = (uint)FileControlSequence.enFileControlSequence.Export_Interruption;
        }
    }
}
