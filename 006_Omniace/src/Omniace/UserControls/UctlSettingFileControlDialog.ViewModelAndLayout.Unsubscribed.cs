/*
 * Turns the current value of FileControl.Sequence into the state of one shared dialog: title, body
 * text, sub text, which panels show, whether OK and Cancel are enabled, and whether the progress
 * ring spins. The caller sets the sequence and then awaits UpdateDialogAsync, which casts it to
 * enFileControlSequence and switches on it. Before the switch, two blocks refresh the save
 * destination list and the terminal connection target. They run only when the previous state left
 * their combo box visible, so each refresh happens on the call after the state that shows the box.
 * A few states also enumerate storage devices, fill SaveDestinationList and SaveDestination, or
 * open a file picker and put the chosen path into FileNameString.
 */
using Omniace.Models;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// ダイアログの表示
        /// </summary>
        async private Task UpdateDialogAsync()
        {
            // 保存先選択制御
            if (ViewModel.MediaComboBoxVisibility == Visibility.Visible)
            {
                // 使用可能なすべてのリムーバブルデバイスを取得
                var devices = await Task.Run(() => CommonUtility.GetRemovableDevices());
                // Flash Air検索
                var tgtDevice = await Task.Run(() => DeviceUtility.SpecificationDeviceSearchSerial(StorageDevice.ConnectionType.SmrtSD, "05070303078D"));

                // PC
                SaveDestinationList.Clear();
                // Both device queries have already been awaited when the list is cleared. No await
                // follows until this block ends, so the list bound to the combo box is emptied and
                // refilled in one step and is not left empty while the slower device queries run.
                try
                {
                    // This block runs only when MediaComboBoxVisibility is already Visible on
                    // entry, which is the value the previous state left. The switch further down
                    // sets the visibility for the new state only after this point. On a fresh view
                    // model the field holds its enum default, Visibility.Visible, so the first
                    // call also builds the list. The list is cleared above, so each call made
                    // while the combo box is visible builds it anew. If building the
                    // Documents entry throws FileNotFoundException, the PC entry is left out and
                    // the removable and SD entries are still added.
                    SaveDestinationList.Add(new StorageDevice(KnownFolders.DocumentsLibrary));
                }
                catch (FileNotFoundException) { }

                // ユニットに挿さっているリムーバブルデバイス
                foreach (var device in devices)
                {
                    // Removable devices follow the PC entry, in the order GetRemovableDevices
                    // returned them. An empty result adds nothing, so at this point the list holds
                    // at most the PC entry.
                    SaveDestinationList.Add(device);
                }
                // Flash Air
                if (tgtDevice != null)
                {
                    // When the serial search finds its device, that device is appended after the
                    // removable devices and the attached SD lookup below is skipped. The default
                    // selection is still chosen by the OldSD or SmartSD rule further down, not set
                    // to this device.
                    SaveDestinationList.Add(tgtDevice);
                }

                // Flash Air未検出時
                if (tgtDevice == null)
                {
                    // 付属SD
                    try
                    {
                        // Reached only when the serial search returned null. Create returns a list
                        // here, which is read with ForEach and Last. A null result falls back to
                        // the type rule used elsewhere in this block.
                        var list = StorageDevice.Create(StorageDevice.ConnectionType.SmrtSD);
                        if (list == null)
                        {
                            // FirstOrDefault takes the first entry, in list order, whose Type is
                            // OldSD or SmartSD. With a list holding a PC entry and one removable
                            // device of some other type, nothing matches and SaveDestination
                            // becomes null. Import_Select then takes its no-destination branch.
                            SaveDestination = SaveDestinationList.FirstOrDefault(d => new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                        }
                        else
                        {
                            // The Name of every returned entry is overwritten with the same
                            // resource string rather than extended, so the entries can no longer
                            // be told apart by name.
                            list.ForEach(item => item.Name = StringResources.AttachmentSDSuffix);
                            // Only the last entry of the returned list is selected and added. With
                            // three entries, all three are renamed but only the third reaches
                            // SaveDestinationList. An empty list gets through the rename step,
                            // then Last throws InvalidOperationException and the catch below takes
                            // over.
                            SaveDestination = list.Last();
                            // The entry is added after SaveDestination is set, so it sits at the
                            // end of the list, after the PC and removable entries, and is also the
                            // selected item.
                            SaveDestinationList.Add(list.Last());
                        }
                    }
                    catch
                    {
                        // Any exception from Create, from the renaming or from Last lands here.
                        // The list already holds the PC and removable entries, so the same OldSD
                        // or SmartSD rule is applied to them and may again give null.
                        SaveDestination = SaveDestinationList.FirstOrDefault(d => new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                    }
                }
                else
                {
                    // Even with the serial search device in the list, selection uses only the type
                    // rule. That device is picked only if its own Type is OldSD or SmartSD and no
                    // earlier entry matched.
                    SaveDestination = SaveDestinationList.FirstOrDefault(d => new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                }
            }

            // 端末転送先選択制御
            if (ViewModel.ConnectComboBoxVisibility == Visibility.Visible)
            {
                // The main view model is read once into a local, so every step below works on the
                // same instance.
                var mvm = MainViewModel;

                // With no connection targets nothing is changed, so a ConnectionTarget left over
                // from earlier stays as it was even though the list is empty.
                if (mvm.ConnectionTargetList.Count == 0)
                {
                    // 何もしない
                }
                else
                {
                    // 選択されていない場合は、先頭の接続先を選択状態にする
                    if (mvm.ConnectionTarget == null)
                    {
                        // First cannot throw here because the count was checked to be non-zero, so
                        // the first connection target becomes the default.
                        mvm.ConnectionTarget = mvm.ConnectionTargetList.First();
                    }
                    else
                    {
                        // 一度選択状態を解除して内部情報を更新
                        var lastTarget = mvm.ConnectionTarget;
                        // Going through null makes the following assignment differ from the value
                        // held just before it. A setter that ignores unchanged values therefore
                        // still runs its change logic for the same target.
                        mvm.ConnectionTarget = null;
                        mvm.ConnectionTarget = lastTarget;
                    }

                    // 前回接続先と接続先が合致するか
                    if (mvm.GetLastTarget() == mvm.ConnectionTarget)
                    {
                        // When the current target is the one GetLastTarget returns, its Method is
                        // restored from GetLastMethod. For any other target, Method is left as it
                        // is.
                        var t = mvm.GetLastTarget();
                        t.Method = mvm.GetLastMethod();
                    }
                }
            }

            // ファイル名制御
            switch ((FileControlSequence.enFileControlSequence)FileControl.Sequence)
            {
                // エクスポートファイル名入力
                case FileControlSequence.enFileControlSequence.Export_SetFileName:
                    // A sequence value with no case below leaves every dialog property unchanged,
                    // because the switch has no default. This case sets all nine visibility
                    // properties, both button flags and the ring, so its screen does not depend on
                    // the previous state. Showing the media combo box here makes the device block
                    // at the top run on the next call.
                    ViewModel.Title = StringResources.MngExportFileLabel;
                    ViewModel.Text = StringResources.MngExportFileDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Visible;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Visible;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    // OK starts disabled for file name entry. Nothing in this method enables it
                    // for this state, so it stays off until other code sets OKIsEnabled.
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    // The default name is the local time as twelve digits with no separators or
                    // extension: four for the year, then two each for month, day, hour in 24-hour
                    // form and minute. Two calls within the same minute give the same name, and
                    // any name typed earlier is replaced.
                    ViewModel.FileNameString = DateTime.Now.ToString("yyyyMMddHHmm");
                    break;

                // インポートファイル選択
                case FileControlSequence.enFileControlSequence.Import_Select:
                    // Import_Select sets its texts and then opens a system file picker inside this
                    // call, so UpdateDialogAsync does not complete until the user picks a file or
                    // closes the picker. Properties not set in this case, such as
                    // FileNameVisibility, the button flags and the ring, keep the values the
                    // previous state set.
                    var fop = new FileOpenPicker();
                    fop.ViewMode = PickerViewMode.List;
                    var folder = default(StorageFolder);
                    var wcardFiles = new List<StorageFile>();
                    // The folder name and the extension are read once. The same values are used
                    // for the picker filter and for the formatted messages, so the dialog text and
                    // the filter name the same extension.
                    var folderPath = CommonUtility.ExportFolderName;
                    var ext = CommonUtility.BackupDataFileExtension;

                    // The start location is only a suggestion to the picker. Downloads is
                    // requested even when a save destination is selected and its folder is listed
                    // below.
                    fop.SuggestedStartLocation = PickerLocationId.Downloads;
                    fop.CommitButtonText = StringResources.ButtonImport;
                    // FileOpenPicker needs at least one FileTypeFilter entry before it is shown.
                    // Adding the backup extension first guarantees one in both branches below.
                    fop.FileTypeFilter.Add(ext);
                    ViewModel.Title = StringResources.MngImportFileLabel;
                    // The body is two formatted resource strings joined by Environment.NewLine.
                    // The first is formatted with the folder name and the extension, the second
                    // with the extension only.
                    ViewModel.Text = String.Format(StringResources.MngImportFileDiscFirstOne, folderPath, ext) + Environment.NewLine + String.Format(StringResources.MngImportFileDiscFirstTwo, ext);
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Visible;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    // The sub text is shown here but may be hidden again below when no save
                    // destination is selected.
                    ViewModel.SubText = String.Format(StringResources.MngImportFileDiscSecond, folderPath, ext);
                    // With a selected destination, the backup root folder on its device is opened.
                    // GetFilesAsync with no arguments returns only the files directly in that
                    // folder, not files in its subfolders.
                    if (SaveDestination != null)
                    {
                        // フォルダを開く
                        folder = await CommonUtility.BackupRootFolderGetAsync(SaveDestination.Device);
                        // 選択可能ファイルをダイアログにセット
                        foreach (var f in await folder.GetFilesAsync())
                        {
                            // StorageFile.FileType includes the leading dot, and == compares
                            // case-sensitively. A file whose extension differs from ext only in
                            // letter case is therefore not matched.
                            if (f.FileType == ext)
                            {
                                wcardFiles.Add(f);
                                fop.FileTypeFilter.Add(f.FileType);
                            }
                        }
                    }
                    else
                    {
                        // Without a selected destination, the filter also accepts the removable
                        // backup extension. The sub text, which describes the destination folder,
                        // is hidden because there is no folder to describe.
                        fop.FileTypeFilter.Add(CommonUtility.BackupRemovableDataFileExtension);
                        ViewModel.SubTextVisibility = Visibility.Collapsed;
                    }
                    // The picked file goes to the file-name box, which the import reads.
                    var pickedFile = await fop.PickSingleFileAsync();
                    // A closed picker returns null, so FileNameString keeps its previous value.
                    // That can be a name set by an earlier state, such as the timestamp from
                    // Export_SetFileName.
                    if (pickedFile != null)
                    {
                        // The full path, not just the file name, is stored, so the file name box
                        // shows the whole location of the chosen file.
                        ViewModel.FileNameString = pickedFile.Path;
                    }
                    // No later code in this method touches the import file, so reading it is left
                    // to whoever handles OK.
                    break;
                // エクスポート実行
                case FileControlSequence.enFileControlSequence.Export_Doing:
                // インポート実行
                case FileControlSequence.enFileControlSequence.Import_Doing:
                    // The Doing states only lock both buttons and start the ring. Title, text and
                    // all visibility flags stay as the previous state left them, so the
                    // confirmation screen stays visible but inert while the operation runs.
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // エクスポート成功
                case FileControlSequence.enFileControlSequence.Export_Done:
                // インポート成功
                case FileControlSequence.enFileControlSequence.Import_Done:
                    // Both success states share the end title. Text is first set to the export
                    // message and replaced below for the import case.
                    ViewModel.Title = StringResources.MngEnd;
                    ViewModel.Text = StringResources.MngEndExport;
                    // The sequence is read again here to tell apart the two states that share this
                    // case.
                    if ((FileControlSequence.enFileControlSequence)FileControl.Sequence == FileControlSequence.enFileControlSequence.Export_Done)
                    {
                        // This reads SaveDestination.Type, so Export_Done expects a destination to
                        // have been chosen in an earlier state. For the four listed types the sub
                        // text is hidden. For any other type only SubText is set here, and it
                        // shows only if an earlier state left SubTextVisibility visible.
                        if (SaveDestination.Type == StorageDevice.ConnectionType.OldSD ||
                            SaveDestination.Type == StorageDevice.ConnectionType.SmartSD ||
                            SaveDestination.Type == StorageDevice.ConnectionType.SmrtSD ||
                            SaveDestination.Type == StorageDevice.ConnectionType.PC)
                        {
                            ViewModel.SubTextVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            ViewModel.SubText = StringResources.MngEndExportSub;
                        }
                    }
                    else
                    {
                        // Import success replaces the export text set above and never shows a sub
                        // text, whatever the destination.
                        ViewModel.Text = StringResources.MngEndImport;
                        ViewModel.SubTextVisibility = Visibility.Collapsed;
                    }
                    // From here the result screen hides every input panel and disables Cancel, so
                    // OK is the only way to close it.
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // エクスポート失敗
                case FileControlSequence.enFileControlSequence.Export_Err:
                // インポート失敗
                case FileControlSequence.enFileControlSequence.Import_Err:
                    // The error layout matches the success layout, with the error title. Text
                    // defaults to the export message and is switched to the import message only
                    // for Import_Err.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngErrExport;
                    if ((FileControlSequence.enFileControlSequence)FileControl.Sequence == FileControlSequence.enFileControlSequence.Import_Err)
                    {
                        ViewModel.Text = StringResources.MngErrImport;
                    }
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // インポート中の中断
                case FileControlSequence.enFileControlSequence.Import_Over_Interruption:
                    // Import_Over_Interruption keeps the OK/Cancel area visible with both buttons
                    // enabled, and shows the file name box again next to a sub text. The user can
                    // therefore still choose either way here.
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngImportInterruptionDisc;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    ViewModel.SubText = StringResources.MngE0510Sub;
                    ViewModel.FileNameVisibility = Visibility.Visible;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // フォーマット異常
                case FileControlSequence.enFileControlSequence.Import_Err_Format:
                    // Format errors reuse the generic import error text under a format-specific
                    // title. Recovery_Err_VerDiff further down sets these same two strings.
                    ViewModel.Title = StringResources.MngImportErrFormat;
                    ViewModel.Text = StringResources.MngErrImport;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // ファイル選択ダイアログでの中断
                case FileControlSequence.enFileControlSequence.Export_Interruption:
                // Export_Interruption and Import_Interruption share one screen. Both use the
                // import interruption title with the cancel message, whichever operation was
                // stopped.
                case FileControlSequence.enFileControlSequence.Import_Interruption:
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngCancel;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // Import_Err_None sets the same properties as Import_Err_Format and differs only
                // in its title string.
                case FileControlSequence.enFileControlSequence.Import_Err_None:
                    ViewModel.Title = StringResources.MngImportErrNone;
                    ViewModel.Text = StringResources.MngErrImport;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 一覧からの削除ダイアログ
                case FileControlSequence.enFileControlSequence.Remove_Doing:
                    // Remove_Doing shows its confirmation text with the OK/Cancel area and
                    // existence mode visible, while both buttons are disabled and the ring spins.
                    // Recovery_Doing below uses the same combination.
                    ViewModel.Title = StringResources.MngRemoveBackupData;
                    ViewModel.Text = StringResources.MngRemoveBackupDataDisc;
                    ViewModel.SubText = StringResources.MngTempMessage1;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Visible;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    // Both buttons start disabled while the ring runs. They are enabled again only
                    // by a later state such as Remove_Done or Remove_Err.
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // 一覧からの削除成功
                case FileControlSequence.enFileControlSequence.Remove_Done:
                    // Remove_Done and AllRemove_Done set identical properties and the same detail
                    // message.
                    ViewModel.Title = StringResources.MngEnd;
                    ViewModel.Text = StringResources.MngRemoveDoneDetailMessage10;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 一覧からの削除失敗
                case FileControlSequence.enFileControlSequence.Remove_Err:
                    // Remove_Err and AllRemove_Err match each other property for property.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngErrRemove;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 一覧からの削除中に中断した時
                case FileControlSequence.enFileControlSequence.Remove_Interruption:
                    // The interruption text used for removal is reused by FileUpdate_Interruption.
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngRemoveRemoveInterruption;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 一覧の削除ダイアログ
                case FileControlSequence.enFileControlSequence.AllRemove_Doing:
                    // Unlike Remove_Doing, the confirmation for removing the whole list hides both
                    // the sub text and existence mode.
                    ViewModel.Title = StringResources.MngRemoveAllBackupData;
                    ViewModel.Text = StringResources.MngRemoveAllBackupDataDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // 一覧の削除成功
                case FileControlSequence.enFileControlSequence.AllRemove_Done:
                    ViewModel.Title = StringResources.MngEnd;
                    ViewModel.Text = StringResources.MngRemoveDoneDetailMessage10;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 一覧の削除失敗
                case FileControlSequence.enFileControlSequence.AllRemove_Err:
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngErrRemove;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 復元ダイアログ
                case FileControlSequence.enFileControlSequence.Recovery_Doing:
                    // Recovery_Doing shows two confirmation messages at once, one in Text and one
                    // in SubText, with buttons disabled and the ring spinning.
                    ViewModel.Title = StringResources.MngRecovery;
                    ViewModel.Text = StringResources.MngRecoveryConfirmedDiscAlert;
                    ViewModel.SubText = StringResources.MngRecoveryConfirmedDiscOmniace;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Visible;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // 復元成功
                case FileControlSequence.enFileControlSequence.Recovery_Done:
                // インストール済み機種と任意機種との増減モジュールが 1つ以上ある旨通知メッセージの表示
                case FileControlSequence.enFileControlSequence.Recovery_Done_ModuleDiff:
                    // Recovery_Done_ModuleDiff shares this screen with Recovery_Done. Nothing here
                    // tells the two apart, and both show the restart notice in the sub text.
                    ViewModel.Title = StringResources.MngEnd;
                    ViewModel.Text = StringResources.MngRecoveryCompleteConfirmed;
                    ViewModel.SubText = StringResources.MngRecoveryCompleteRestart;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 復元ファイルエラー
                case FileControlSequence.enFileControlSequence.Recovery_Err:
                    // Recovery errors show a second message in SubText, unlike most error states,
                    // which hide the sub text.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngRecoveryErrorFile;
                    ViewModel.SubText = StringResources.MngRecoveryErrorRestore;
                    ViewModel.SubTextVisibility = Visibility.Visible;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // バージョン違い
                case FileControlSequence.enFileControlSequence.Recovery_Err_VerDiff:
                    // A version mismatch shows the same title and text as Import_Err_Format.
                    ViewModel.Title = StringResources.MngImportErrFormat;
                    ViewModel.Text = StringResources.MngErrImport;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 復元中の中断
                case FileControlSequence.enFileControlSequence.Recovery_Shutdown:
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngRecoveryConfirmedDiscInterruption1;
                    ViewModel.SubText = StringResources.MngRecoveryConfirmedDiscInterruption2;
                    // SubText is assigned but SubTextVisibility is Collapsed, so only Text
                    // appears. The assigned SubText stays in the view model for any later state
                    // that shows the sub text without setting it.
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // Screenshot print and save in progress only lock the buttons and start the ring,
                // like Export_Doing, leaving texts and panels unchanged.
                case FileControlSequence.enFileControlSequence.ScreenshotPrint_Doing:
                case FileControlSequence.enFileControlSequence.ScreenshotSave_Doing:
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // Three done states share the closing layout below. The title is set to the
                // general end title first and may be replaced inside the inner switch.
                case FileControlSequence.enFileControlSequence.ScreenshotPrint_Done:
                case FileControlSequence.enFileControlSequence.ScreenshotSave_Done:
                case FileControlSequence.enFileControlSequence.OSInfoOutput_Done:
                    ViewModel.Title = StringResources.MngEnd;
                    // The inner switch has cases only for the two screenshot states. For
                    // OSInfoOutput_Done neither case matches, so Text, SubText and
                    // SubTextVisibility are not set by this case.
                    switch ((FileControlSequence.enFileControlSequence)FileControl.Sequence)
                    {
                        case FileControlSequence.enFileControlSequence.ScreenshotPrint_Done:
                            // An empty printer name selects the without-print title and text and
                            // hides the sub text.
                            if (SelectPrinterName.Length <= 0)
                            {
                                ViewModel.Title = StringResources.MngEndWithoutPrint;
                                ViewModel.Text = StringResources.MngEndScreenshotWithoutPrint;
                                ViewModel.SubTextVisibility = Visibility.Collapsed;
                            }
                            else
                            {
                                ViewModel.Text = StringResources.MngEndScreenshot;
                                // With a printer name, String.Format places it into the sub text.
                                // SubTextVisibility is not set in this branch.
                                ViewModel.SubText = String.Format(StringResources.MngEndScreenshotSub, SelectPrinterName);
                            }
                            break;

                        case FileControlSequence.enFileControlSequence.ScreenshotSave_Done:
                            // ScreenshotSave_Done sets Text and SubText but not SubTextVisibility.
                            // The sub text shows only if an earlier state left it visible.
                            ViewModel.Text = StringResources.MngEndScreenshotSave;
                            ViewModel.SubText = StringResources.MngEndScreenshotSaveSub;
                            break;
                    }
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                case FileControlSequence.enFileControlSequence.ScreenshotPrint_Err:
                // スクリーンショット印刷保存失敗
                case FileControlSequence.enFileControlSequence.ScreenshotSave_Err:
                    ViewModel.Title = StringResources.MngErr;
                    // Print and save errors share this layout. The conditional picks the save
                    // error text for ScreenshotSave_Err and the screenshot error text for
                    // ScreenshotPrint_Err.
                    ViewModel.Text = (FileControlSequence.enFileControlSequence)FileControl.Sequence == FileControlSequence.enFileControlSequence.ScreenshotSave_Err
                        ? StringResources.MngErrScreenshotSave
                        : StringResources.MngErrScreenshot;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 外部保存先のポップアップ
                case FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_MediaSelect:
                    // The list is cleared first so destinations from an earlier state do not
                    // remain. This state makes the media combo box visible, so the next call runs
                    // the device block at the top. That block replaces this list with PC, removable
                    // and SD entries before the next case runs.
                    SaveDestinationList.Clear();
                    // The external save prompt keeps OK and Cancel visible but does not set
                    // OKIsEnabled, CancelIsEnabled or ProgressRingIsActive. Those keep the
                    // previous state's values.
                    ViewModel.Title = StringResources.MngSaveSelect;
                    ViewModel.Text = StringResources.MngSaveSelectDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Visible;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Visible;
                    // The detailed report checkbox is shown only in this state. Its value is reset
                    // to false whenever this case runs, so an earlier choice does not carry over.
                    ViewModel.DetailedReport = false;

                    // PCの保存先を追加
                    var deviceList = new List<StorageDevice>();
                    // The PC entry here comes from MachineUtility.PCSaveFolder rather than the
                    // Documents library used in other states. It is skipped when that folder is
                    // null.
                    if (null != MachineUtility.PCSaveFolder)
                    {
                        deviceList.Add(new StorageDevice(MachineUtility.PCSaveFolder));
                    }
                    // Unlike the other media states, every SmartSD entry that Create returns is
                    // added, not just the last, and their names are kept. No try/catch surrounds
                    // this case, so an exception here faults the Task returned by
                    // UpdateDialogAsync after the properties above are already set.
                    var deviceSmart = StorageDevice.Create(StorageDevice.ConnectionType.SmartSD);
                    if (deviceSmart != null)
                    {
                        deviceList.AddRange(deviceSmart);
                    }

                    // The removable device query runs on the thread pool through Task.Run, and the
                    // await resumes this case once it finishes.
                    var devicesList = await Task.Run(() => CommonUtility.GetRemovableDevices());
                    // The null-conditional turns a null result into a null count, and 0 < null is
                    // false for a nullable int. A null list and an empty list therefore both add
                    // nothing.
                    if (0 < devicesList?.Count)
                    {
                        deviceList.AddRange(devicesList);
                    }

                    // The list is filled in the order PC folder, SmartSD entries, then removable
                    // devices. That order decides which entry the selection rule below finds
                    // first.
                    foreach (var d in deviceList)
                    {
                        SaveDestinationList.Add(d);
                    }
                    // The first entry in that order whose Type is OldSD or SmartSD becomes
                    // SaveDestination. When none matches, it becomes null.
                    SaveDestination = SaveDestinationList.FirstOrDefault(d => new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));

                    break;

                // 外部保存先 で OK ボタンを押したとき
                case FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_Doing:
                    // OK on the external save prompt locks both buttons and starts the ring,
                    // keeping the prompt's texts and panels on screen.
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // コピーダイアログ
                case FileControlSequence.enFileControlSequence.Copy_MediaSelect:
                    // Clearing here discards whatever the device block at the top built on this
                    // same call. That block runs when the previous state also left the media combo
                    // box visible.
                    SaveDestinationList.Clear();

                    // 使用可能なすべてのリムーバブルデバイスを取得
                    var devicesCopy = await Task.Run(() => CommonUtility.GetRemovableDevices());
                    // Windows特殊コピー先（PCドキュメント）
                    try
                    {
                        // The Documents entry is left out when constructing it throws
                        // FileNotFoundException. Other exceptions from this constructor are not
                        // caught here.
                        SaveDestinationList.Add(new StorageDevice(KnownFolders.DocumentsLibrary));
                    }
                    catch (FileNotFoundException) { }
                    // Removable devices follow the Documents entry. The list order matches the top
                    // block except that the serial search device is not looked up.
                    foreach (var device in devicesCopy)
                    {
                        SaveDestinationList.Add(device);
                    }
                    try
                    {
                        // As in the top block, a null result selects by type. A non-empty result
                        // renames all entries but adds and selects only the last. An empty result
                        // throws at Last, and the catch selects by type instead.
                        var flashAirStorageDevice = StorageDevice.Create(StorageDevice.ConnectionType.SmrtSD);
                        if (flashAirStorageDevice == null)
                        {
                            SaveDestination = SaveDestinationList.FirstOrDefault(d =>
                                new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                        }
                        else
                        {
                            flashAirStorageDevice.ForEach(item => item.Name = StringResources.AttachmentSDSuffix);
                            SaveDestination = flashAirStorageDevice.Last();
                            SaveDestinationList.Add(flashAirStorageDevice.Last());
                        }
                    }
                    catch
                    {
                        // The fallback applies the OldSD or SmartSD rule to the Documents and
                        // removable entries already added.
                        SaveDestination = SaveDestinationList.FirstOrDefault(d =>
                            new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                    }

                    ViewModel.Title = StringResources.MngCopy;
                    ViewModel.Text = StringResources.MngCopyDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Visible;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    // The copy media prompt starts with OK disabled and Cancel enabled. This
                    // method never enables OK for this state.
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // コピーモード選択ダイアログ
                case FileControlSequence.enFileControlSequence.Copy_SetMode:
                    // The select panel is shown and the setting file name box hidden before the
                    // copy helpers run. The remaining visibility flags are set after them.
                    // DetailedReportVisibility, the button flags and the ring are not set in this
                    // case.
                    ViewModel.SelectVisibility = Visibility.Visible;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;

                    // 切り替えモードの項目数
                    var countCopy = 1;
                    // These three helpers run unconditionally and in this order, before the exe
                    // and files helpers. The flags read below for the default selection are
                    // checked after all of them have run.
                    Copy_7370data();
                    Copy_OSinfo();
                    Copy_Setting();

                    // exeフォルダ更新が有効な場合
                    if (CopyMax > 0)
                    {
                        // Copy_exe runs only for a positive CopyMax. CopyMax is also used below to
                        // choose the default selection.
                        Copy_exe();
                    }
                    // ファイル更新が有効な場合
                    if (countCopy > 0)
                    {
                        Copy_files();
                    }

                    ViewModel.Title = StringResources.MngCopy;
                    ViewModel.Text = StringResources.MngCopySelectMode;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;

                    // 選択するのが 7370data か exeフォルダ か
                    if (countCopy == 1)
                    {
                        // The default SelectIndex follows a fixed priority. The 7370data flag
                        // gives 0; failing that, the OSInfo flag gives 1; failing that, the
                        // setting flag gives 2.
                        if (FTPCopyFlg7370data)
                        {
                            ViewModel.SelectIndex = 0;
                        }
                        else if (FTPCopyFlgOSInfo)
                        {
                            ViewModel.SelectIndex = 1;
                        }
                        else if (FTPCopyFlgSetting)
                        {
                            ViewModel.SelectIndex = 2;
                        }
                        else
                        {
                            if (CopyMax > 0)
                            {
                                // With none of the three flags set, the last index CopyMax - 1 is
                                // chosen, so a CopyMax of 4 selects index 3. When CopyMax is 0 or
                                // less, SelectIndex keeps its previous value.
                                ViewModel.SelectIndex = CopyMax - 1;
                            }
                        }
                    }
                    else
                    {
                        ViewModel.SelectIndex = 0;
                    }
                    // Any file name error message from an earlier screen is cleared, so it does
                    // not appear on the mode selection.
                    ViewModel.FileNameErrorString = string.Empty;
                    break;

                // 転送元選択ダイアログ
                case FileControlSequence.enFileControlSequence.Copy_ViewerSelect:
                    ViewModel.Title = StringResources.MngCopy;
                    ViewModel.Text = StringResources.MngCopySelectTransferSource;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    // Showing the connection combo box makes the connection block at the top run
                    // on the next call. There a target is selected when the list is not empty. OK
                    // starts disabled here.
                    ViewModel.ConnectComboBoxVisibility = Visibility.Visible;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 画像転送/製造情報転送ダイアログ
                case FileControlSequence.enFileControlSequence.OSInfoOutput_MediaSelect:
                    SaveDestinationList.Clear();
                    // PartitionAccessFlg is a static member of MachineUtility. It is set to false
                    // at the start of this state, before the device queries run and the list is
                    // built.
                    MachineUtility.PartitionAccessFlg = false;

                    // 使用可能なすべてのリムーバブルデバイスを取得
                    var devicesOSInfo = await Task.Run(() => CommonUtility.GetRemovableDevices());
                    // Windows特殊コピー先（PCドキュメント）
                    try
                    {
                        // The list starts with the Documents entry, then the removable devices, in
                        // the same order as Copy_MediaSelect.
                        SaveDestinationList.Add(new StorageDevice(KnownFolders.DocumentsLibrary));
                    }
                    catch (FileNotFoundException) { }
                    foreach (var device in devicesOSInfo)
                    {
                        SaveDestinationList.Add(device);
                    }
                    try
                    {
                        // The SmrtSD lookup follows the same rule as in Copy_MediaSelect. Only the
                        // last returned entry is added and selected, and a null, empty or failing
                        // lookup falls back to the first OldSD or SmartSD entry.
                        var flashAirStorageDevice = StorageDevice.Create(StorageDevice.ConnectionType.SmrtSD);
                        if (flashAirStorageDevice == null)
                        {
                            SaveDestination = SaveDestinationList.FirstOrDefault(d =>
                                new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                        }
                        else
                        {
                            flashAirStorageDevice.ForEach(item => item.Name = StringResources.AttachmentSDSuffix);
                            SaveDestination = flashAirStorageDevice.Last();
                            SaveDestinationList.Add(flashAirStorageDevice.Last());
                        }
                    }
                    catch
                    {
                        SaveDestination = SaveDestinationList.FirstOrDefault(d =>
                            new[] { StorageDevice.ConnectionType.OldSD, StorageDevice.ConnectionType.SmartSD }.Any(t => t == d.Type));
                    }
                    // The transfer prompt shows the media combo box with OK disabled and Cancel
                    // enabled. The device block at the top therefore also runs on the next call.
                    ViewModel.Title = StringResources.MngOSInfoOutput;
                    ViewModel.Text = StringResources.MngOSInfoOutputDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Visible;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    break;


                // 画像転送中
                case FileControlSequence.enFileControlSequence.OSInfoOutput_Doing:
                    // This state and the two OSInfo error states below do not set
                    // ConnectComboBoxVisibility, so it keeps the previous state's value. Unlike
                    // most other Doing states, this one also replaces the title and the text.
                    ViewModel.Title = StringResources.MngOSInfoOutput;
                    ViewModel.Text = StringResources.MngOSInfoOutputDoing;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // 画像転送エラー
                case FileControlSequence.enFileControlSequence.OSInfoOutput_Err:
                    // The transfer error has the common error layout and enables OK alone.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngOSInfoOutputErr;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // OSInfo容量不足エラー
                case FileControlSequence.enFileControlSequence.OSInfoOutput_NotEnoughSpaceErr:
                    // The not-enough-space error differs from OSInfoOutput_Err only in its text.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngOSInfoOutputNotEnoughSpaceErr;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // ファイル更新失敗
                case FileControlSequence.enFileControlSequence.FileUpdate_Err:
                    // A failed file update has the common error layout and enables OK alone.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngErrFileUpdateFail;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 切り替え途中の中断
                case FileControlSequence.enFileControlSequence.FileUpdate_Interruption:
                    // The file update interruption shows the same text as Remove_Interruption.
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngRemoveRemoveInterruption;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                case FileControlSequence.enFileControlSequence.FileUpdate_Doing:
                    // Title and text come from CopySettingTitle and CopySettingDetailMessage1,
                    // members of this class rather than resource strings. The dialog shows
                    // whatever values they hold when this state is set.
                    ViewModel.Title = CopySettingTitle;
                    ViewModel.Text = CopySettingDetailMessage1;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                case FileControlSequence.enFileControlSequence.FileUpdate_Done:
                    // FileUpdate_Done keeps the same title as FileUpdate_Doing and swaps in
                    // CopySettingDetailMessage2, with the buttons unlocked.
                    ViewModel.Title = CopySettingTitle;
                    ViewModel.Text = CopySettingDetailMessage2;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 設定ファイル名ダイアログ
                case FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter:
                    // Only the setting file name box is shown among the input panels. OK starts
                    // disabled and Cancel enabled.
                    ViewModel.Title = StringResources.MngCreateSettingFile;
                    ViewModel.Text = StringResources.MngCreateSettingFileDisc;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Visible;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Visible;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = true;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 設定ファイル作成成功
                case FileControlSequence.enFileControlSequence.CreateSettingFile_Done:
                    // Success of setting file creation has the common end layout.
                    ViewModel.Title = StringResources.MngEnd;
                    ViewModel.Text = StringResources.MngCreateSettingFileEnd;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 設定ファイル作成失敗
                case FileControlSequence.enFileControlSequence.CreateSettingFile_Err:
                    // Failure of setting file creation has the common error layout.
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngCreateSettingFileErr;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // 中断処理用
                case FileControlSequence.enFileControlSequence.SuspendedProcessing:
                    ViewModel.Title = StringResources.MngImportInterruption;
                    // Text is set to an empty string, so no body text from the previous state
                    // remains under the interruption title.
                    ViewModel.Text = string.Empty;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // Download_Doing replaces title and text as well as locking the buttons and
                // running the ring.
                case FileControlSequence.enFileControlSequence.Download_Doing:
                    ViewModel.Title = StringResources.MngDownloading;
                    ViewModel.Text = StringResources.MngDownloadingText;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = false;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = true;
                    break;

                // A download interruption uses the shared interruption title with its own text.
                case FileControlSequence.enFileControlSequence.Download_Interruption:
                    ViewModel.Title = StringResources.MngImportInterruption;
                    ViewModel.Text = StringResources.MngDownloadingInterruptionText;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // A finished download has its own title and text, with OK as the only enabled
                // button.
                case FileControlSequence.enFileControlSequence.Download_Done:
                    ViewModel.Title = StringResources.MngDownloadDone;
                    ViewModel.Text = StringResources.MngDownloadDoneText;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // A download error uses the common error title and its own text.
                case FileControlSequence.enFileControlSequence.Download_Err:
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngDownloadingErrText;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;

                // Disconnection during a download is reported separately from Download_Err, with
                // the same error title and a disconnection text.
                case FileControlSequence.enFileControlSequence.Download_Disconnected:
                    ViewModel.Title = StringResources.MngErr;
                    ViewModel.Text = StringResources.MngDownloadingDisconnectedText;
                    ViewModel.SubTextVisibility = Visibility.Collapsed;
                    ViewModel.OK_CancelVisibility = Visibility.Collapsed;
                    ViewModel.ExistenceModeVisibility = Visibility.Collapsed;
                    ViewModel.MediaComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.ConnectComboBoxVisibility = Visibility.Collapsed;
                    ViewModel.FileNameVisibility = Visibility.Collapsed;
                    ViewModel.SelectVisibility = Visibility.Collapsed;
                    ViewModel.SettingFileNameVisibility = Visibility.Collapsed;
                    ViewModel.DetailedReportVisibility = Visibility.Collapsed;
                    ViewModel.OKIsEnabled = true;
                    ViewModel.CancelIsEnabled = false;
                    ViewModel.ProgressRingIsActive = false;
                    break;
            }
        }
    }
}
