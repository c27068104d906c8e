using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;

namespace Omniace.UserControls
{
    /// <summary>
    /// Texts of the file control dialog, read from the app's string resources under the property's own name.
    /// </summary>
    public static class StringResources
    {
        private static string Get([CallerMemberName] string key = null)
        {
            return ResourceLoader.GetForViewIndependentUse().GetString(key);
        }

        public static string AttachmentSDSuffix => Get();
        public static string ButtonImport => Get();
        public static string MngCancel => Get();
        public static string MngCopy => Get();
        public static string MngCopyDisc => Get();
        public static string MngCopySelectMode => Get();
        public static string MngCopySelectTransferSource => Get();
        public static string MngCreateSettingFile => Get();
        public static string MngCreateSettingFileDisc => Get();
        public static string MngCreateSettingFileEnd => Get();
        public static string MngCreateSettingFileErr => Get();
        public static string MngDownloadDone => Get();
        public static string MngDownloadDoneText => Get();
        public static string MngDownloading => Get();
        public static string MngDownloadingDisconnectedText => Get();
        public static string MngDownloadingErrText => Get();
        public static string MngDownloadingInterruptionText => Get();
        public static string MngDownloadingText => Get();
        public static string MngE0510Sub => Get();
        public static string MngEnd => Get();
        public static string MngEndExport => Get();
        public static string MngEndExportSub => Get();
        public static string MngEndImport => Get();
        public static string MngEndScreenshot => Get();
        public static string MngEndScreenshotSave => Get();
        public static string MngEndScreenshotSaveSub => Get();
        public static string MngEndScreenshotSub => Get();
        public static string MngEndScreenshotWithoutPrint => Get();
        public static string MngEndWithoutPrint => Get();
        public static string MngErr => Get();
        public static string MngErrExport => Get();
        public static string MngErrFileUpdateFail => Get();
        public static string MngErrImport => Get();
        public static string MngErrRemove => Get();
        public static string MngErrScreenshot => Get();
        public static string MngErrScreenshotSave => Get();
        public static string MngExportFileDisc => Get();
        public static string MngExportFileLabel => Get();
        public static string MngImportErrFormat => Get();
        public static string MngImportErrNone => Get();
        public static string MngImportFileDiscFirstOne => Get();
        public static string MngImportFileDiscFirstTwo => Get();
        public static string MngImportFileDiscSecond => Get();
        public static string MngImportFileLabel => Get();
        public static string MngImportInterruption => Get();
        public static string MngImportInterruptionDisc => Get();
        public static string MngOSInfoOutput => Get();
        public static string MngOSInfoOutputDisc => Get();
        public static string MngOSInfoOutputDoing => Get();
        public static string MngOSInfoOutputErr => Get();
        public static string MngOSInfoOutputNotEnoughSpaceErr => Get();
        public static string MngRecovery => Get();
        public static string MngRecoveryCompleteConfirmed => Get();
        public static string MngRecoveryCompleteRestart => Get();
        public static string MngRecoveryConfirmedDiscAlert => Get();
        public static string MngRecoveryConfirmedDiscInterruption1 => Get();
        public static string MngRecoveryConfirmedDiscInterruption2 => Get();
        public static string MngRecoveryConfirmedDiscOmniace => Get();
        public static string MngRecoveryErrorFile => Get();
        public static string MngRecoveryErrorRestore => Get();
        public static string MngRemoveAllBackupData => Get();
        public static string MngRemoveAllBackupDataDisc => Get();
        public static string MngRemoveBackupData => Get();
        public static string MngRemoveBackupDataDisc => Get();
        public static string MngRemoveDoneDetailMessage10 => Get();
        public static string MngRemoveRemoveInterruption => Get();
        public static string MngSaveSelect => Get();
        public static string MngSaveSelectDisc => Get();
        public static string MngTempMessage1 => Get();
    }
}
