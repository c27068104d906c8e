/*
 * Restores one saved record or configuration to the device, and overwrites the checked files on
 * it, reporting each outcome through FileControl.Sequence. Both paths set the
 * RecordProhibitedActive parameter for the File target to 1 before writing and back to 0
 * afterward. Recovery picks its path from the runtime type of the RecordDataInfos entry at
 * RecoveryIndex. SelectedOverWrite walks the checked entries in order and stops early on
 * interruption or a NAK.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.Constant;
using Omniace.ViewModels;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed
        partial
        class
        UctlSettingFileControlDialog
        : UserControl
        , IDisposable
    {
        public delegate
            void
            CloseDialogCollbackDelegate();

        public enum
            enExistenceMode
        { None, Overwrite, Skip, Cancel, OverwriteAll, SkipAll, Continue }
        public enum
            enFTPConnect
        { Success, Error_Socket, Error_BUSY, Error_FTP, Unsupport, NotFTPServer }

        public
            async
            Task
            Recovery()
        {
            // Holds an exception from the restore steps, so the CSV size write, I07 command, flag
            // reset and OnRecoveredSettings still run before it is rethrown.
            Exception ex = null;

            try
            {
                // Set before any device write. It is cleared again at the end, also when an
                // exception is rethrown.
                MainViewModel.RecoveryExeFlag =
                true;

                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive
                    , MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive
                        (ComRACentral.RecordProhibitedActiveTarget.File, 1)
                    );

                // Reported as Recovery_Err when the entry is neither a SimpleRecordDataInfoForList
                // nor a ConfigInfo, because neither branch below replaces it.
                FileControlSequence.enFileControlSequence FCSeq =
                    FileControlSequence.enFileControlSequence.Recovery_Err;

                // Keeps the device's auto-delete status as it was before the restore runs.
                AutoDeleteActiveStatusBeforeRecovery =
                MainViewModel.MainControl.RA3100.RA3100Status.AutoDeleteActiveStatus;

                if (RecordDataInfos[RecoveryIndex] is SimpleRecordDataInfoForList)
                {
                    FCSeq =
                        await (RecordDataInfos[RecoveryIndex] as SimpleRecordDataInfoForList)
                        .Recovery(MainViewModel);
                }
                else if (RecordDataInfos[RecoveryIndex] is ConfigInfo)
                {
                    FCSeq =
                        await (RecordDataInfos[RecoveryIndex] as ConfigInfo)
                        .Recovery(MainViewModel, RestorItems);
                }

                FileControl.Sequence =
                    (uint)FCSeq;
            }
            catch (Exception e)
            {
                ex = e;
            }

            // The masked value is zero only when neither PCName nor Language is in RestorItems;
            // for example, restoring Language alone skips both the CSV size write and the I07
            // command. This also runs after a caught exception.
            if ((RestorItems & (UctlRestorSelectionDialog.RestorItemsEnum.PCName | UctlRestorSelectionDialog.RestorItemsEnum.Language)) == 0)
            {
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.CSVSize, (long)MainViewModel.CsvOutput.GetCsvFileSizeForAfterRecord());
                await MainViewModel.MainControl.ComRACentral.SendCmdRetRetry(ComRACentral.CommandCode.I07,
                    string.Empty, 60000, 9, 100);
            }

            // Same test as above, so when PC name or language was restored, the flag raised at the
            // start is not lowered here.
            if ((RestorItems & (UctlRestorSelectionDialog.RestorItemsEnum.PCName | UctlRestorSelectionDialog.RestorItemsEnum.Language))
                == 0)
            {
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive
                    , MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive
                        (ComRACentral.RecordProhibitedActiveTarget.File, 0)
                    );
            }

            // Called whether or not the restore threw.
            MainViewModel.OnRecoveredSettings();

            if (ex != default
                )
            {
                MainViewModel.RecoveryExeFlag =
                false;
                // Capture(ex).Throw rethrows with the original stack trace kept, where throw ex
                // would reset it.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }

            MainViewModel.RecoveryExeFlag =
            false;
        }

        public
            async
            Task
            SelectedOverWrite()
        {
            MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                (GBMStructure.GBMUIFParameter.RecordProhibitedActive
                , MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive
                    (ComRACentral.RecordProhibitedActiveTarget.File, 1)
                );
            try
            {
                int exeCnt =
                    0;

                // Unchecked entries are skipped and do not count toward progress; each checked
                // entry is cast to SimpleRecordDataInfoForList for the update.
                foreach (IFileControlDialogsFileInfo simple
                    in RecordDataInfos
                    )
                {
                    if (simple.Checked == false
                        )
                    {
                        continue;
                    }

                    // Checked before each update, so files already sent stay updated and the
                    // remaining ones are not attempted.
                    if (InterruptionFlag
                        )
                    {
                        FileControl.Sequence =
                            (uint)FileControlSequence.enFileControlSequence.FileUpdate_Interruption;
                        return;
                    }

                    ComRACentral.CmdResult updateResult =
                        await MainViewModel.UpdateFile((SimpleRecordDataInfoForList)simple);

                    // Only NAK ends the loop with FileUpdate_Err; any other result counts as done.
                    if (updateResult.Ret == ComRACentral.CmdResult.Result.NAK
                        )
                    {
                        FileControl.Sequence =
                            (uint)FileControlSequence.enFileControlSequence.FileUpdate_Err;
                        return;
                    }

                    exeCnt +=
                        1;

                    // For the third of five files, the text is FileUpdating1, then "3/5", then
                    // FileUpdating2.
                    SetDialogText(
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating1") + exeCnt + "/" + ExeCount
                        + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating2"));
                }
                FileControl.Sequence =
                    (uint)FileControlSequence.enFileControlSequence.FileUpdate_Done;
            }
            finally
            {
                // Runs on completion, on the interruption and NAK returns, and on an exception, so
                // the flag is always reset to 0.
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive
                    , MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive
                        (ComRACentral.RecordProhibitedActiveTarget.File, 0)
                    );
            }

        }
    }
}
