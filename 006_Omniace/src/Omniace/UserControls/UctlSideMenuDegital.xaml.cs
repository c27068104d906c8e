/*
 * Shows a side menu of digital slot displays. Initialize builds a view model over the
 * DigitalContener container, a 250 ms timer and the dispatcher. It then loads either the replay or
 * the live data structure, subscribes to the main view model's property changes and starts the
 * timer last. A right tap opens a settings dialog unless recording.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using System.Timers;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuDegital : UserControl
    {
        private MainPageViewModel mainVM;
        private UctlSideMenuDigitalViewModel viewModel;

        /// <summary>
        /// Holds one element per slot, sized by Constant.SlotNum.
        /// </summary>
        private UIElement[] digitalSlots = new UIElement[Constant.SlotNum];
        /// <summary>
        /// Handed to the view model in Initialize and started only at its end, so it stays idle
        /// until then.
        /// </summary>
        public Timer UpdateTimer = new Timer(250);

        public UctlSideMenuDegital()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.mainVM = mainPageViewModel;
            // The dispatcher goes along because System.Timers.Timer raises Elapsed on a pool
            // thread, not the UI thread.
            viewModel = new UctlSideMenuDigitalViewModel(this.mainVM, DigitalContener, UpdateTimer, this.Dispatcher);

            // Replay reads from RA3100ForSaisei; every other state reads from RA3100.
            if(this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                UpdateUI(this.mainVM.MainControl.RA3100ForSaisei);
            else
                UpdateUI(this.mainVM.MainControl.RA3100);

            // Each call to Initialize adds another handler.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;

            this.UpdateTimer.Start();
        }

        private async void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Names are matched with nameof, so any other property change falls through untouched.
            switch (e.PropertyName)
            {
                case nameof(this.mainVM.YtSybPnlOpen):
                    if (mainVM.YtSybPnlOpen == false)
                    {
                      
                    }
                    break;
                case nameof(this.mainVM.MeasureBtnChecked):
                  
                    break;
                case nameof(this.mainVM.RecDataSelectedFolderName):

                 
                    break;
            }
        }

        private void UpdateUI(RA3100Structure rA3100)
        {
        }
        private void ClearSideMenu()
        {
        }

        private void DigitalDisplay_RightTapped(object sender, Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            // Every state except Record opens the dialog, for example Replay.
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                var dialog = new UctlSettingSelectDigitalViewItems(this.mainVM);
                dialog.OpenDialog();
            }
        }
    }
}
