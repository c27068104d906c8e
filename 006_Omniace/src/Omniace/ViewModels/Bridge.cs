/*
 * Opens a progress-ring dialog while any slot's module has its Bridge flag set, and closes it when
 * no module does. Initialize has to come first, since Check posts its scan through the stored
 * Dispatcher. Each Check walks every slot on the dispatcher thread. DialogFlag makes it call open
 * or close only when the state changes between checking and idle, so back-to-back calls with the
 * same result do nothing.
 */
using System;
using Omniace.Models;
using Omniace.UserControls;
namespace Omniace.ViewModels
{
    public class Bridge
    {
        public MainPageViewModel MainViewModel;
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();
        /// <summary>
        /// The view model and dialog are bound on the first call only. The dispatcher is
        /// overwritten on every call.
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
        /// <summary>Bridgeチェック中の状態でUCTLで表示を変える</summary>
        public async void Check(MainControl inMainControl)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Bridgeがチェック中
                bool vbBAL = false;
                // The scan stops at the first flagged module, since one is enough to keep the
                // dialog shown. The local keeps the name vbBAL but tracks the Bridge flag.
                foreach (Slot sl in inMainControl.RA3100.Slot)
                {
                    if (sl.Module.Bridge)
                    {
                        vbBAL = true;
                        break;
                    }
                }

                if (vbBAL)
                {
                    if (!DialogFlag)
                    {
                        // Both the title and the body are looked up from the app's string
                        // resources, unlike the BAL dialog, whose title is a fixed literal.
                        MessageDialog.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Bridge_"),
                                                 Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Checking"),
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
