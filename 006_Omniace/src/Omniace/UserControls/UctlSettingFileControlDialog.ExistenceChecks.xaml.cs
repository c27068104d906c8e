/*
 * Before an import or export in the file control dialog, checks whether the chosen item already
 * exists at its destination and fills ExistenceName with a localized description of the item for
 * display. Both public checks pick a branch from the runtime type of the first element of
 * RecordDataInfos, cast the passed info to that same type and look up its lower-cased name in the
 * folder for that kind of data. Imports look under MainViewModel.DataFolder through
 * ImportCheckExistenceTask, and exports go through CheckExporFile. A result of 0 lets the
 * operation continue, and any other value is returned at once.
 */
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Prism.Events;
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.Data.Pdf;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Media.Imaging;
using Windows.ApplicationModel.Resources;

// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl,IDisposable
    {
        /// <summary>
        /// Returns -1 when an item named importItemName exists in the importFolder subfolder of the
        /// data folder, and 0 when it does not. importFolder is appended to the data folder path as
        /// it is, so it must carry its own separator.
        /// </summary>
        internal async Task<int> ImportCheckExistenceTask(string importItemName, string importFolder)
        {
            try
            {
                // Writes the resolved folder path out through UIErrorFile before the lookup.
                await Models.UIErrorFile.OutputText(MainViewModel.DataFolder.Path + importFolder);
                return ((await (await StorageFolder.GetFolderFromPathAsync(MainViewModel.DataFolder.Path + importFolder)).TryGetItemAsync(importItemName)) == null) ? 0 : -1;
            }
            catch
            {
                // Any failure, including a missing folder, counts as not existing, so the import
                // is allowed to go on.
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 when nothing blocks the export, otherwise the first non-zero code from
        /// CheckExporFile. info must be the same type as RecordDataInfos[0], or the cast in the
        /// matching branch throws.
        /// </summary>
        internal async Task<int> ExportCheckExistence(Omniace.Models.IFileControlDialogsFileInfo info)
        {
			int retv = 0;

			// The folder returned here is discarded. The call only makes a save destination that
			// cannot be found raise an exception, which is not caught here and reaches the caller.
			await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
            if (RecordDataInfos[0] is Models.SimpleRecordDataInfoForList)
            {
                Models.SimpleRecordDataInfoForList recordItem = (Models.SimpleRecordDataInfoForList)info;
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataName__") + " : " + recordItem.Name +
                    "\r\n　" + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataDateTime_") + " : " + recordItem.DateTimeForView + " ";
				retv = await CheckExporFile(Omniace.Models.Constant.ExportFolder, recordItem.FolderName.ToLower());
				if (retv != 0)
                    return retv;
            }
            if (RecordDataInfos[0] is ViewModels.ScreenshotInfo)
            {
                ViewModels.ScreenshotInfo screenshotInfo = (ViewModels.ScreenshotInfo)info;
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("Date_") + " : " + screenshotInfo.Name;
				retv = await CheckExporFile(Omniace.Models.Constant.ScreenshotExportFolder, screenshotInfo.FileName.ToLower());
				if (retv != 0)
                    return retv;
            }
            if (RecordDataInfos[0] is ViewModels.PrintInfo)
            {
                ViewModels.PrintInfo printInfo = (ViewModels.PrintInfo)info;
                // Drops the last four characters, the extension, for display, so "report.pdf"
                // shows as "report". A name shorter than four characters makes Substring throw.
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + printInfo.ExportFileName.Substring(0, printInfo.ExportFileName.Length - 4);
				retv = await CheckExporFile(Omniace.Models.Constant.PrintExportFolder, printInfo.ExportFileName.ToLower());
				if (retv != 0)
                    return retv;
            }
            if (RecordDataInfos[0] is Models.ConfigInfo)
            {
                Models.ConfigInfo configInfo = (Models.ConfigInfo)info;
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + configInfo.Name;
				retv = await CheckExporFile(Omniace.Models.Constant.EnvExportFolder, configInfo.FileName.ToLower());
				if (retv != 0)
					return retv;
			}
			if (RecordDataInfos[0] is Models.CsvInfo)
			{
				Models.CsvInfo csvInfo = (Models.CsvInfo)info;
				ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("FolderName_") + " : " + csvInfo.FolderName;
				retv = await CheckExporFile(Omniace.Models.Constant.CsvExportFolder, csvInfo.FolderName.ToLower());
				if (retv != 0)
					return retv;
			}
			if (RecordDataInfos[0] is Models.PdfInfo)
			{
				Models.PdfInfo pdfInfo = (Models.PdfInfo)info;
				ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + pdfInfo.Name;
				retv = await CheckExporFile(Omniace.Models.Constant.PdfExportFolder, pdfInfo.FileName.ToLower());
				if (retv != 0)
					return retv;
			}
			// Reached only when no branch matched or the matching check returned 0, so the value
			// here is always 0.
			return (retv);
        }

        /// <summary>
        /// Returns -1 when the item already exists in the data folder, -2 when a record to import
        /// is malformed, and 0 otherwise, including for item types other than records and config
        /// files.
        /// </summary>
        internal async Task<int> ImportCheckExistence(Omniace.Models.IFileControlDialogsFileInfo info)
        {
            int retv = 0;
            if (RecordDataInfos[0] is Models.SimpleRecordDataInfoForList)
            {
                Models.SimpleRecordDataInfoForList recordItem = (Models.SimpleRecordDataInfoForList)info;
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataName__") + " : " + recordItem.Name +
                    "\r\n　" + ResourceLoader.GetForViewIndependentUse().GetString("RecordDataDateTime_") + " : " + recordItem.DateTimeForView + " ";
                // Record folder names are looked up lower-cased under RecordFolderName. A result
                // of -1 stops the method before the content checks.
                retv = await ImportCheckExistenceTask(recordItem.FolderName.ToLower(), Omniace.Models.Constant.RecordFolderName);
                if (retv != 0)
                    return retv;
                //レコードファイルの存在と0サイズチェック
                if (info.FolderName.Length != 18)
                    return -2;
                // A header file that is missing throws and is handled like an empty one, so either
                // case rejects the record with -2.
                try
                {
                    var _storageFile = await StorageFile.GetFileFromPathAsync(info.Path + "\\" + Omniace.Models.Constant.RecordHeaderName);
                    BasicProperties bp = await _storageFile.GetBasicPropertiesAsync();
                    if (bp.Size == 0)
                        return -2;
                }
                catch
                {
                    return -2;
                }
            }
            if (RecordDataInfos[0] is Models.ConfigInfo)
            {
                Models.ConfigInfo configInfo = (Models.ConfigInfo)info;
                ExistenceName = "　" + ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + configInfo.Name;
                retv = await ImportCheckExistenceTask(configInfo.FileName.ToLower(), Omniace.Models.Constant.EnvFolderName);
                // Config imports need only the existence check, so its result is returned
                // directly.
                return retv;
            }
            return (retv);
        }
    }
}
