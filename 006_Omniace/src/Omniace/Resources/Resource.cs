using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;

namespace Omniace.Resources
{
    /// <summary>
    /// Message texts, read from the app's string resources under the property's own name.
    /// </summary>
    public static class Resource
    {
        private static string Get([CallerMemberName] string key = null)
        {
            return ResourceLoader.GetForViewIndependentUse().GetString(key);
        }

        public static string Cancel => Get();
        public static string ConfigFileMakingError => Get();
        public static string CrashErrorLog => Get();
        public static string CreateSettingFile => Get();
        public static string CreationStoppedIfStartedOnTheDeviceSidePleaseManuallyCheckTheStatus => Get();
        public static string CSVDataMakingError => Get();
        public static string CSVRecordDataMakingError => Get();
        public static string DeleteProcessingError => Get();
        public static string DoesANameFileAlreadyExistWouldYouLikeToReplaceItWithANewOne => Get();
        public static string DownloadFailed => Get();
        public static string Existence => Get();
        public static string IPAddressError => Get();
        public static string lblByte => Get();
        public static string NeedDelete => Get();
        public static string NetworkSettingsError => Get();
        public static string no => Get();
        public static string OK => Get();
        public static string OutputComplete => Get();
        public static string OverwriteSaveFile => Get();
        public static string PDFDataCreationError => Get();
        public static string ProcessingHasBeenCanceled => Get();
        public static string RecordOverFlow => Get();
        public static string RestartRequired => Get();
        public static string ScreenshotMakingError => Get();
        public static string ScreenShotPng => Get();
        public static string ScreenshotSave => Get();
        public static string ScreenshotSaveNot => Get();
        public static string SelectACheckBoxFor => Get();
        public static string Shutdown => Get();
        public static string SubnetMaskError => Get();
        public static string ThankYouForYourWork => Get();
        public static string TheFTPServerIsNotConnected => Get();
        public static string TheHistoryHasBeenDeleted => Get();
        public static string TheLatestInformationCouldNotBeAcquiredIsTheOperationContinued => Get();
        public static string Ton => Get();
        public static string UpdateErrorMessage => Get();
        public static string yes => Get();
    }
}
