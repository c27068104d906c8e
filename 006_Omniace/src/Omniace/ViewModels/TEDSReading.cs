/*
 * Shows a progress-ring dialog while any slot's module has its TEDS flag set, and closes it once
 * none does. Initialize must be called before Check, because Check posts its work through the
 * stored Dispatcher. Each Check rescans all slots on the dispatcher thread. DialogFlag limits it
 * to one open call when reading starts and one close call when it ends, however often Check is
 * called in between.
 */
using System;
using Omniace.Models;
using Omniace.UserControls;
namespace Omniace.ViewModels
{
    public class TEDSReading
    {
        public MainPageViewModel MainViewModel;
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();
        /// <summary>
        /// The view model is stored and handed to the dialog only on the first call. The dispatcher
        /// is replaced every time.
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
        /// <summary>TEDS読込中の状態でUCTLで表示を変える</summary>
        public async void Check(MainControl inMainControl)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // TEDSが読込中になっているものがあるか
                bool vbTEDSReading = false;
                // A single module still reading is enough to show the dialog, so the loop stops at
                // the first one.
                foreach (Slot sl in inMainControl.RA3100.Slot)
                {
                    if (sl.Module.TEDS)
                    {
                        vbTEDSReading = true;
                        break;
                    }
                }

                if (vbTEDSReading)
                {
                    if (!DialogFlag)
                    {
                        // The title and message are both resource strings, looked up independently
                        // of any view.
                        MessageDialog.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("TEDSReading"),
                                                 Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Loading_"),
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
