/*
 * Deletes recorded data listed in the settings-file dialog. One path removes only the checked
 * entries one by one; the other deletes the whole data folder for the listed kind and then
 * recreates it empty. Both raise the File record-prohibited flag on the device link before working
 * and lower it again in a finally block, so the flag is cleared even when an exception escapes.
 * The outcome (done, error or interruption) is written to FileControl.Sequence only at the end,
 * after the post-delete wait or refresh. Both read RecordDataInfos[0], so the list must not be
 * empty.
 */
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

using Omniace.ViewModels;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Windows.UI.Xaml.Controls.Primitives;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// Removes each checked entry in list order and stops at the first NAK. The sequence starts
        /// as Remove_Doing, so if an exception escapes, that value is what the finally block
        /// publishes.
        /// </summary>
        private async Task RemoveRecord() {
            FileControlSequence.enFileControlSequence sequence = FileControlSequence.enFileControlSequence.Remove_Doing;
            try {
                // Sets the File bit of RecordProhibitedActive to 1 before any deletion; the
                // finally block writes 0 back.
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
                int cnt = 0;
                foreach (IFileControlDialogsFileInfo Reocrd in RecordDataInfos) {
                    if (Reocrd.Checked) {
                        // InterruptionFlag is checked only before the next checked entry, so a
                        // removal already in progress always finishes; returning here still runs
                        // the finally block.
                        if (InterruptionFlag) {
                            sequence = FileControlSequence.enFileControlSequence.Remove_Interruption;
                            return;
                        }

                        CmdResult cmdResult;
                        cmdResult = await Reocrd.Remove(MainViewModel);

                        // Only NAK is treated as failure; any other result counts as a successful
                        // removal.
                        if (cmdResult.Ret == CmdResult.Result.NAK) {
                            sequence = FileControlSequence.enFileControlSequence.Remove_Err;
                            return;
                        }

                        // cnt counts successful removals only, so with five checked entries the
                        // third success shows 3/5 between the Deleting1 and Deleting2 texts. The
                        // progress text is not written once InterruptionFlag is set.
                        ++cnt;
                        if (!InterruptionFlag) SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Deleting1") + cnt + "/" + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Deleting2"));
                    }
                }
                // Reached only when the loop ends without an interruption or a NAK.
                sequence = FileControlSequence.enFileControlSequence.Remove_Done;
            } finally {
                // RecordDataInfos must hold at least one item, since the finally block reads index
                // 0 even when nothing was checked.
                // Only the device (Standalone) keeps RecordFolderCount; the Viewer's Remove deletes
                // the folder itself, so there is no count change to wait for.
                if (this.RecordDataInfos[0] is SimpleRecordDataInfoForList) {
                    if (App.UIFMode.Mode == UIFMode.mode.Standalone) await WaitRecordFolderCountChange();
                } else {
                    await MainViewModel.SetCheckRecParam();
                }

                // The prohibited flag is cleared only after the wait or refresh above has
                // finished.
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
                // The final state is published last, after the flag has been cleared.
                FileControl.Sequence = (uint)sequence;
            }
        }

        /// <summary>
        /// Deletes the whole folder for the kind of the first listed entry, then recreates it
        /// empty. The sequence starts as AllRemove_Doing and stays that way if an exception
        /// escapes.
        /// </summary>
        private async Task MakeRecord() {
            FileControlSequence.enFileControlSequence sequence = FileControlSequence.enFileControlSequence.AllRemove_Doing;
            try {
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
                CmdResult cmdResult = null;

                // Only the type of the first entry chooses the folder; if it is null or matches no
                // case, cmdResult stays null and the result is AllRemove_Err.
                IFileControlDialogsFileInfo fileInfo = this.RecordDataInfos[0];
                if (fileInfo != null) {
                    switch (fileInfo) {
                        case SimpleRecordDataInfoForList: {
                            RecordDataInfo info = new();
                            // Clears the selected record folder name before the record folder it
                            // may name is deleted.
                            if (MainViewModel.RecDataSelectedFolderName != string.Empty) {
                                await MainViewModel.SetRecDataSelectedFolderName(string.Empty, false);
                            }
                            info.Path = MainViewModel.RecordFolder.Path;
                            cmdResult = await info.Remove(MainViewModel);

                            // In MFG control mode the folder is recreated through command E28, and
                            // cmdResult is replaced by that reply, so the final status reflects
                            // E28 rather than the Remove. In other modes the folder is created
                            // locally, and a creation failure is only logged.
                            if(MainViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.MFG) {
                                cmdResult = await MainViewModel.MainControl.ComRACentral.SendCmdRetRetry(ComRACentral.CommandCode.E28, "", 60 * 1000, 10, 1000);
                                if (cmdResult.Ret != CmdResult.Result.ACK) {
                                    await UIErrorFile.OutputText("Failed to make record folder.");
                                }
                            } else {
                                int flag = 0;
                                try {
                                    // OpenIfExists means an already existing folder does not count
                                    // as a failure.
                                    await Utility.CreateFolderAsyncRetry(this.MainViewModel.DataFolder, Constant.RecordFolderName, CreationCollisionOption.OpenIfExists);
                                }
                                catch {
                                    flag = 1;
                                }
                                if (flag == 1) {
                                    await UIErrorFile.OutputText("Failed to make record folder.");
                                }
                            }
                            // SetCheckRecParam runs here only when Event is null; the finally
                            // block does not call it for record lists.
                            if (this.Event == null) {
                                await MainViewModel.SetCheckRecParam();
                            }
                            break;
                        }
                        case CsvInfo csv: {
                            CsvInfo info = new CsvInfo();
                            // Loads from the parent of the listed CSV folder, so the removal
                            // covers the folder that holds all the CSV data, not a single entry.
                            await info.Load(await csv.Folder.GetParentAsync());
                            cmdResult = await info.Remove(MainViewModel);

                            int flag = 0;
                            try {
                                await Utility.CreateFolderAsyncRetry(this.MainViewModel.DataFolder, Constant.CsvFolderName, CreationCollisionOption.OpenIfExists);
                            }
                            catch {
                                flag = 1;
                            }
                            if (flag == 1) {
                                await UIErrorFile.OutputText("Failed to make record folder.");
                            }
                            break;
                        }
                        case PdfInfo pdf: {
                            CsvInfo info = new CsvInfo();
                            // Like the CSV case, this loads a CsvInfo, here from the parent of the
                            // listed PDF file; the folder recreated afterwards is PdfFolderName.
                            await info.Load(await pdf.File.GetParentAsync());
                            cmdResult = await info.Remove(MainViewModel);

                            int flag = 0;
                            try {
                                await Utility.CreateFolderAsyncRetry(this.MainViewModel.DataFolder, Constant.PdfFolderName, CreationCollisionOption.OpenIfExists);
                            }
                            catch {
                                flag = 1;
                            }
                            if (flag == 1) {
                                await UIErrorFile.OutputText("Failed to make record folder.");
                            }
                            break;
                        }
                    }
                }

                // Only ACK counts as success. The return skips nothing that matters, because the
                // finally block still runs.
                if (cmdResult != null && cmdResult.Ret == CmdResult.Result.ACK) {
                    sequence = FileControlSequence.enFileControlSequence.AllRemove_Done;
                    cmdResult = null;
                } else {
                    sequence = FileControlSequence.enFileControlSequence.AllRemove_Err;
                    return;
                }
            } finally {
                // For record lists this waits, in Standalone (where the device keeps it), for the
                // record folder count to change before recording is allowed again.
                if (this.RecordDataInfos[0] is SimpleRecordDataInfoForList) {
                    if (App.UIFMode.Mode == UIFMode.mode.Standalone) await WaitRecordFolderCountChange();
                } else {
                    await MainViewModel.SetCheckRecParam();
                }
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
                FileControl.Sequence = (uint)sequence;
            }
        }
    }
}
