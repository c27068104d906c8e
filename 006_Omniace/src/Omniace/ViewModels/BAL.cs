/*
 * Shows a progress-ring message dialog while any slot's module reports BAL as true, and closes it
 * once none does. Initialize must run before Check, because Check sends its work through the
 * stored Dispatcher. Each Check call scans every slot again on the dispatcher thread. DialogFlag
 * records whether the dialog is open, so repeated calls do not reopen it or close it twice.
 */
using System;
using Omniace.Models;
using Omniace.UserControls;
namespace Omniace.ViewModels
{
    public class BAL
    {
        public MainPageViewModel MainViewModel;
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();
        /// <summary>
        /// Only the first call binds the view model and gives it to the dialog. Later calls keep
        /// that view model but always replace the dispatcher.
        /// </summary>
        public void Initialize(MainPageViewModel inMainViewModel, Windows.UI.Core.CoreDispatcher inDispatcher)
        {
            if (MainViewModel == null)
            {
                MainViewModel = inMainViewModel;
                MessageDialog.Initialize(MainViewModel);
            }
            Dispatcher = inDispatcher;

        }

        private bool DialogFlag = false;
        /// <summary>BAL実行中の状態でUCTLで表示を変える</summary>
        public async void Check(MainControl inMainControl)
        {
            // Check is async void, so a caller cannot await the scan. Running the scan through
            // RunAsync keeps the dialog and DialogFlag updates on the dispatcher thread.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // BALが実行中
                bool vbBAL = false;
                foreach (Slot sl in inMainControl.RA3100.Slot)
                {
                    if (sl.Module.BAL)
                    {
                        vbBAL = true;
                        break;
                    }
                }

                if (vbBAL)
                {
                    if (!DialogFlag)
                    {
                        MessageDialog.OpenDialog("BAL",
                                                 Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Running"),
                                                 false,
                                                 UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                        DialogFlag = true;
                    }
                }
                else
                {
                    if (DialogFlag)
                    {
                        MessageDialog.CloseDialog();
                        DialogFlag = false;
                    }
                }

            });
        }
    }
}
