/*
 * Holds the app's run mode (Standalone by default as the first enum value) and maps it to a
 * screenshot folder name: Viewer uses the export folder, and Standalone or any other value uses
 * the normal folder.
 */
namespace Omniace
{
    public class UIFMode
    {
        public enum mode
        {
            Standalone,
            Viewer,
        }

        public mode Mode { get; set; }

        public string ScreenshotFolderName
        {
            get
            {
                switch (Mode)
                {
                    case mode.Standalone:   return Models.Constant.ScreenshotFolderName;
                    case mode.Viewer:       return Models.Constant.ScreenshotExportFolderName;
                    default:                return Models.Constant.ScreenshotFolderName;
                }
            }
        }

    }
}
