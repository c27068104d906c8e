/*
 * Both methods only move FileControl.Sequence to a new step, on the dispatcher thread, and return
 * 0. Neither of them saves or exports anything itself.
 */
namespace Omniace.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Windows.ApplicationModel.Core;
    using Windows.ApplicationModel.Resources;
    using Windows.Media.Editing;
    using Windows.Media.Transcoding;
    using Windows.Storage;
    using Windows.Storage.Search;
    using Windows.System;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Omniace.Models;
    using static Omniace.Models.ComRACentral;
    using static Omniace.Models.Constant.GBMStructure;
    using Omniace.ViewModels;
    using static ViewModels.MainPageViewModel;
    using Windows.Management.Deployment;
    using static Omniace.ViewModels.SettingFileControlDialogViewModel;
    using Microsoft.Graphics.Canvas;
    using Windows.Graphics.Display.Core;


    public sealed partial class UctlSettingFileControlDialog : Windows.UI.Xaml.Controls.UserControl, IDisposable
    {
        public async Task<int> SaveProc()
        {
            int iRet = 0;
            await Dispatcher.RunTaskAsync(async () =>
            {
                // The sequence is changed inside the dispatcher call so it happens on the UI
                // thread. iRet is never changed, so the caller sees 0 unless the call throws.
                FileControl.Sequence = (uint)IMAGE_SAVE_SEQUENCE.WAIT_FOR_DLG_CLOSED;
            });
            return iRet;
        }

        private async Task<int> SavePDFProc()
        {
            // This is the same pattern for the album export step, again returning 0.
            await Dispatcher.RunTaskAsync(async () => FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.ALBUM_EXPORT);
            return 0;
        }
    }
}
