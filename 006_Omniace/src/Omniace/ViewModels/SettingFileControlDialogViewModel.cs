using static Omniace.UserControls.UctlSettingFileControlDialog.FileControlSequence;

namespace Omniace.ViewModels
{
    /// <summary>
    /// The file control dialog's steps under the names its save, print and report tasks use; each
    /// is the FileControlSequence step of the same job and outcome, as they share one Sequence.
    /// </summary>
    public static class SettingFileControlDialogViewModel
    {
        public enum FILE_EXPORT_SEQUENSE : uint
        {
            SCREENSHOT_PRINT_END = (uint)enFileControlSequence.ScreenshotPrint_Done,
            SCREENSHOT_PRINT_CANVAS_NULL = (uint)enFileControlSequence.ScreenshotPrint_Err,
            CANVAS_RENDER_TARGET_NULL = (uint)enFileControlSequence.ScreenshotSave_Err,
            IMAGE_SAVE_START = (uint)enFileControlSequence.ScreenshotSave_Done,
        }

        public enum IMAGE_REPORT_SEQUENCE : uint
        {
            REPORT_FOLDER_SUCCESS = (uint)enFileControlSequence.OSInfoOutput_Done,
            REPORT_FOLDER_FULL = (uint)enFileControlSequence.OSInfoOutput_NotEnoughSpaceErr,
            REPORT_FOLDER_FAIL = (uint)enFileControlSequence.OSInfoOutput_Err,
        }

        public enum GET_ERROR_URL_SEQUENCE : uint
        {
            START = (uint)enFileControlSequence.CreateSettingFile_Doing,
        }
    }
}
