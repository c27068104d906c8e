/*
 * Runs the dialog's two batch transfers: importing each checked entry through its own Import call
 * with the "D:\\" path, and copying each checked entry into a folder under
 * MainViewModel.DataFolder. Both methods write a record-prohibited flag of 1 through ComRACentral
 * first and write 0 in their finally block, so the flag is cleared on every exit. Both walk
 * RecordDataInfos, skip unchecked entries and stop at the first failure, interruption or cancel.
 * When a same-name item exists, a choice panel is shown and ExistenceMode is polled until the user
 * picks. Each method reports its outcome only as a numeric code stored in FileControl.Sequence.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using MathNet.Numerics;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.FTPClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// Result codes are 8 when the loop completes, 9 on a NAK or any exception, 10 when the
        /// existence check returns -2, 12 on interruption or cancel, and 13 when the item limit is
        /// reached.
        /// </summary>
        public async Task ExecuteAsync()
        {
	        uint sequence = 7u;
	        try
	        {
		        try
		        {
			        MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1L));
			        int importCount = 0;
			        int overwriteCount = 0;
			        DistinationItemNameList = new List<string>();
			        // When the count is more than the entries passed ("select all" passes only the
			        // first entry), record data is reloaded as the full media list before iterating.
			        if (ExeCount > RecordDataInfos.Count)
			        {
				        // Only the first entry's type is tested, and only
				        // SimpleRecordDataInfoForList triggers the reload from SaveDestination.
				        IFileControlDialogsFileInfo fileControlDialogsFileInfo = RecordDataInfos[0];
				        if (fileControlDialogsFileInfo is SimpleRecordDataInfoForList)
				        {
					        ObservableCollection<IFileControlDialogsFileInfo> recordDataInfos = await UctlRecordDataList.GetAllMediaList(SaveDestination, MainViewModel);
					        RecordDataInfos = recordDataInfos;
				        }
			        }
			        foreach (IFileControlDialogsFileInfo fileInfo in RecordDataInfos)
			        {
				        if (!fileInfo.Checked)
				        {
					        continue;
				        }
				        // A result of 0 means nothing with that name exists, so the entry is
				        // imported directly. -2 aborts, and any other value is treated as an
				        // existing item. Interruption is checked after the check, so an interrupt
				        // raised during it stops before anything is imported.
				        int checkResult = await ImportCheckExistence(fileInfo);
				        if (InterruptionFlag)
				        {
					        sequence = 12u;
					        return;
				        }
				        if (checkResult == 0)
				        {
					        // Overwrites replace items instead of adding them, so they are
					        // subtracted. For example, with 98 items on the unit, 3 imported and 1
					        // overwritten, the total is 100, and it stops with 13 if the limit is
					        // 100. Only new items are tested, and the limit used depends on the
					        // type of RecordDataInfos[0].
					        if (RecordDataInfos[0] is SimpleRecordDataInfoForList && MainUnitListCount + importCount - overwriteCount >= (long)Constant.MaxRecordDataCount)
					        {
						        sequence = 13u;
						        return;
					        }
					        if (RecordDataInfos[0] is ConfigInfo && MainUnitListCount + importCount - overwriteCount >= Constant.ConfigFileMaxCount)
					        {
						        sequence = 13u;
						        return;
					        }
					        if ((await fileInfo.Import(MainViewModel, "D:\\")).Ret == CmdResult.Result.NAK)
					        {
						        sequence = 9u;
						        return;
					        }
				        }
				        else
				        {
					        if (checkResult == -2)
					        {
						        sequence = 10u;
						        return;
					        }
					        // When ExistenceModeContinue is set, the previous ExistenceMode choice
					        // is reused for this item without prompting.
					        if (!ViewModel.ExistenceModeContinue)
					        {
						        ExistenceMode = enExistenceMode.None;
						        if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
						        {
							        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameRecordDataExistInThis") + "\r\n" + ExistenceName);
						        }
						        else
						        {
							        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameNameDataExistInThis") + "\r\n" + ExistenceName);
						        }
						        SetExistenceModeVisibility(Visibility.Visible);
						        SetOKIsEnabled(false);
						        SetCancelIsEnabled(false);
						        SetProgressRingIsActive(false);
						        // OK and Cancel are disabled, so only the existence panel can end
						        // this wait. The wait has no timeout.
						        while (ExistenceMode == enExistenceMode.None)
						        {
							        await Task.Delay(100);
						        }
						        if (ExistenceMode == enExistenceMode.Cancel)
						        {
							        sequence = 12u;
							        return;
						        }
						        // Restores the progress view that was replaced by the choice panel
						        // before the chosen action runs.
						        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Importing1") + importCount + "/" + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Importing2"));
						        SetOKIsEnabled(false);
						        SetCancelIsEnabled(true);
						        SetMediaComboBoxVisibility(Visibility.Collapsed);
						        SetConnectComboBoxVisibility(Visibility.Collapsed);
						        SetProgressRingIsActive(true);
						        SetExistenceModeVisibility(Visibility.Collapsed);
					        }
					        // Any choice other than Overwrite or Cancel leaves the item
					        // unimported, yet importCount below still advances. The progress count
					        // therefore counts handled entries, not only imported ones.
					        if (ExistenceMode == enExistenceMode.Overwrite)
					        {
						        overwriteCount++;
						        // If the folder being replaced is the selected one, the selection
						        // is cleared before the import.
						        if (MainViewModel.RecDataSelectedFolderName == fileInfo.FolderName)
						        {
							        await MainViewModel.SetRecDataSelectedFolderName(string.Empty, false);
						        }
						        if ((await fileInfo.Import(MainViewModel, "D:\\")).Ret == CmdResult.Result.NAK)
						        {
							        sequence = 9u;
							        return;
						        }
					        }
				        }
				        importCount++;
				        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Importing1") + importCount + "/" + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Importing2"));
			        }
			        sequence = 8u;
		        }
		        catch
		        {
			        sequence = 9u;
		        }
	        }
	        finally
	        {
		        // Record data waits for the folder count to change, while other types refresh the
		        // rec parameters. The flag is then cleared and the destination list emptied, and
		        // the result code is published last.
		        if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
		        {
			        await WaitRecordFolderCountChange();
		        }
		        else
		        {
			        await MainViewModel.SetCheckRecParam();
		        }
		        MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0L));
		        Crear_DistinationItemNameList();
		        FileControl.Sequence = sequence;
	        }
        }

        /// <summary>
        /// Result codes are 56 on success, 55 on interruption or cancel, 57 on ErrException or any
        /// exception, and 58 when not connected.
        /// </summary>
        public async Task DownloadAsync()
        {
	        uint file = 54u;
	        try
	        {
		        MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1L));
		        int downloadCount = 0;
		        int overwriteCount = 0;
		        string ptrRecordDataPath = "";
		        // Supplies the relative path used to build each destination,
		        // DataFolder\path\FolderName, and may replace RecordDataInfos through the ref
		        // argument.
		        GetDownloadrefRecordDataInfos(ref ptrRecordDataPath, ref RecordDataInfos);
		        foreach (IFileControlDialogsFileInfo fileControlDialogsFileInfo in RecordDataInfos)
		        {
			        if (!fileControlDialogsFileInfo.Checked)
			        {
				        continue;
			        }
			        // Unlike import, interruption is checked before each checked entry is handled.
			        if (InterruptionFlag)
			        {
				        file = 55u;
				        return;
			        }
			        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Downloading1") + downloadCount + " / " + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Downloading2"));
			        // Short delays like this one give the UI a chance to show the updated text.
			        await Task.Delay(10);
			        try
			        {
				        // Existence is judged against the local destination folder. A missing
				        // folder means a direct copy with no prompt.
				        if (await ExistsAsync(MainViewModel.DataFolder.Path + "\\" + ptrRecordDataPath + "\\" + fileControlDialogsFileInfo.FolderName))
				        {
					        if (!ViewModel.ExistenceModeContinue)
					        {
						        ExistenceMode = enExistenceMode.None;
						        // The three error results abort at once, and any other result
						        // falls through to the prompt.
						        FTPResultEnum fTPResultEnum = await checkFileExistence(fileControlDialogsFileInfo);
						        switch (fTPResultEnum)
						        {
						        case FTPResultEnum.ErrException:
							        file = 57u;
							        return;
						        case FTPResultEnum.Interruption:
							        file = 55u;
							        return;
						        case FTPResultEnum.ErrNotConnect:
							        file = 58u;
							        return;
						        }
						        if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
						        {
							        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameRecordDataExistInViewer") + "\r\n" + ExistenceName);
						        }
						        else
						        {
							        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameNameDataExistInViewer") + "\r\n" + ExistenceName);
						        }
						        SetExistenceModeVisibility(Visibility.Visible);
						        SetOKIsEnabled(false);
						        SetCancelIsEnabled(false);
						        SetProgressRingIsActive(false);
						        while (ExistenceMode == enExistenceMode.None)
						        {
							        await Task.Delay(100);
						        }
						        if (ExistenceMode == enExistenceMode.Cancel)
						        {
							        file = 55u;
							        return;
						        }
						        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Downloading1") + downloadCount + " / " + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Downloading2"));
						        SetOKIsEnabled(false);
						        SetCancelIsEnabled(true);
						        SetMediaComboBoxVisibility(Visibility.Collapsed);
						        SetConnectComboBoxVisibility(Visibility.Collapsed);
						        SetProgressRingIsActive(true);
						        SetExistenceModeVisibility(Visibility.Collapsed);
						        // Lets the restored progress view render before the overwrite copy
						        // starts.
						        await Task.Delay(10);
					        }
					        // As with import, a choice other than Overwrite skips the copy, but
					        // downloadCount still advances.
					        if (ExistenceMode == enExistenceMode.Overwrite)
					        {
						        overwriteCount++;
						        if (MainViewModel.RecDataSelectedFolderName == fileControlDialogsFileInfo.FolderName)
						        {
							        await MainViewModel.SetRecDataSelectedFolderName(string.Empty, false);
						        }
						        // The same mapping is used for every copy: ErrException gives 57,
						        // Interruption gives 55 and ErrNotConnect gives 58. Any other
						        // result counts as success.
						        switch (await WindowsFileCopy(fileControlDialogsFileInfo, ptrRecordDataPath))
						        {
						        case FTPResultEnum.ErrException:
							        file = 57u;
							        return;
						        case FTPResultEnum.Interruption:
							        file = 55u;
							        return;
						        case FTPResultEnum.ErrNotConnect:
							        file = 58u;
							        return;
						        }
					        }
				        }
				        else
				        {
					        switch (await WindowsFileCopy(fileControlDialogsFileInfo, ptrRecordDataPath))
					        {
					        case FTPResultEnum.ErrException:
						        file = 57u;
						        return;
					        case FTPResultEnum.Interruption:
						        file = 55u;
						        return;
					        case FTPResultEnum.ErrNotConnect:
						        file = 58u;
						        return;
					        }
				        }
			        }
			        catch
			        {
				        // Any exception while handling one entry ends the whole batch, rather than
				        // skipping just that entry.
				        file = 57u;
				        return;
			        }
			        downloadCount++;
			        SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Downloading1") + downloadCount + " / " + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Downloading2"));
		        }
		        // Catches an interrupt raised during the last entry, so it is still reported as 55
		        // and not as success.
		        if (InterruptionFlag)
		        {
			        file = 55u;
			        return;
		        }
		        // Waits one second after the last copy before the success code is set.
		        await Task.Delay(1000);
		        file = 56u;
		        ptrRecordDataPath = null;
	        }
	        finally
	        {
		        // Runs on every exit, so the flag is always reset before the code is published.
		        MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0L));
		        FileControl.Sequence = file;
	        }
        }
    }
}
