/*
 * Shows a progress-ring dialog while any slot's module reports Busy, and closes it once every
 * module is idle. Initialize stores the view model, the control and the dispatcher. It also hands
 * that dispatcher to the view model's Search and Jump objects, and it must run before Check. Check
 * scans the control passed to it, not the stored MainControl, on the dispatcher thread. DialogFlag
 * makes it open or close the dialog only when the busy state changes.
 */
using System;
using Omniace.Models;
using Omniace.UserControls;
namespace Omniace.ViewModels
{
    public class ZeroCancel
    {
        public MainPageViewModel MainViewModel;
        public MainControl MainControl;
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();
        /// <summary>
        /// Only the first call binds the view model and the dialog. MainControl and the dispatcher
        /// are replaced on every call.
        /// </summary>
        public void Initialize(MainPageViewModel inMainViewModel, MainControl inMainControl, Windows.UI.Core.CoreDispatcher inDispatcher)
        {
            if (MainViewModel == null)
            {
                MainViewModel = inMainViewModel;
                MessageDialog.Initialize(MainViewModel);
            }

            MainControl = inMainControl;
            Dispatcher = inDispatcher;
            // These lines use the view model kept from the first call. On later calls, the
            // dispatcher goes to that view model's Search and Jump even if a different view model
            // is passed in.
            MainViewModel.Search.Dispatcher = Dispatcher;
            MainViewModel.Jump.Dispatcher = Dispatcher;
        }

        private bool DialogFlag = false;
        /// <summary>ゼロキャンセルの状態でUCTLで表示を変える</summary>
        public async void Check(MainControl inMainControl)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // ゼロキャンセルが実施されているものがあるか
                bool vbZeroCancel = false;
                foreach (Slot sl in inMainControl.RA3100.Slot)
                {
                    // Any one busy module keeps the dialog up, so the scan stops there.
                    if (sl.Module.Busy)
                    {
                        vbZeroCancel = true;
                        break;
                    }
                }

                if (vbZeroCancel)
                {
                    if (!DialogFlag)
                    {
                        MessageDialog.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"),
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
