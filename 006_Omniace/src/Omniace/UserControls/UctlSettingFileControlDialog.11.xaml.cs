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

        /// <summary>
        /// Pushes every checked entry to the device in list order, stopping at the first NAK or
        /// when InterruptionFlag is set. The finally block lifts the recording block on every exit
        /// path.
        /// </summary>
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

                foreach (IFileControlDialogsFileInfo simple
                    in RecordDataInfos
                    )
                {
                    if (simple.Checked == false
                        )
                    {
                        continue;
                    }

                    // Checked only before a checked entry, so an interruption never cuts a
                    // transfer that has already started, and unchecked entries never trigger it.
                    if (InterruptionFlag
                        )
                    {
                        FileControl.Sequence =
                            (uint)FileControlSequence.enFileControlSequence.FileUpdate_Interruption;
                        return;
                    }

                    // Every entry in RecordDataInfos that is checked must be a
                    // SimpleRecordDataInfoForList, or this cast throws.
                    ComRACentral.CmdResult updateResult =
                        await MainViewModel.UpdateFile((SimpleRecordDataInfoForList)simple);

                    if (updateResult.Ret == ComRACentral.CmdResult.Result.NAK
                        )
                    {
                        FileControl.Sequence =
                            (uint)FileControlSequence.enFileControlSequence.FileUpdate_Err;
                        return;
                    }

                    // Counts only transfers without a NAK. The text shows, for example, "2/5"
                    // after the second of five.
                    exeCnt +=
                        1;

                    SetDialogText(
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating1") + exeCnt + "/" + ExeCount
                        + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileUpdating2"));
                }
                FileControl.Sequence =
                    (uint)FileControlSequence.enFileControlSequence.FileUpdate_Done;
            }
            finally
            {
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive
                    , MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive
                        (ComRACentral.RecordProhibitedActiveTarget.File, 0)
                    );
            }

        }
    }
}
