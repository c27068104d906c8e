/*
 * A dialog-style control built with one of two view models, depending on the constructor used,
 * that adds itself to the main view model when opened and removes itself when closed. It closes on
 * OK, after the view model applies its values; on Cancel, without applying them; when the main
 * display state switches to Record; or when the recorder's control mode changes. Both constructors
 * subscribe to the same two events.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingUserPaperFeed : UserControl
    {

        MainPageViewModel MainVM;
        /// <summary>
        /// Holds whichever implementation the constructor created, so the button handlers work the
        /// same way with either one.
        /// </summary>
        IUctlSettingUserPaperFeedViewModel ViewModel;

        public UctlSettingUserPaperFeed(MainPageViewModel mainVM, int selectUserNumber, GUIDisplayStateEnum guiDisplayState)
        {
            this.InitializeComponent();

            MainVM = mainVM;
            ViewModel = new UctlSettingUserPaperFeedViewModel(mainVM, Dispatcher, selectUserNumber, guiDisplayState);
            AnySpeedValueInputBox.Setup(mainVM, UctlInputValueBox.JogdialMode.Both);
            MainVM.PropertyChanged += MainViewModel_PropertyChanged;

            MainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        public UctlSettingUserPaperFeed(MainPageViewModel mainVM)
        {
            this.InitializeComponent();

            MainVM = mainVM;
            ViewModel = new UctlSettingUserPaperFeedViewModelForSampligFreq(mainVM);
            AnySpeedValueInputBox.Setup(mainVM, UctlInputValueBox.JogdialMode.Both);
            MainVM.PropertyChanged += MainViewModel_PropertyChanged;

            MainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.OKBtnClick();
            // OK applies the view model's values before closing, while Cancel only closes, so
            // nothing is applied.
            CloseDialog();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        public void OpenDialog()
        {
            MainVM.AddControl(this);
            Visibility = Visibility.Visible;
        }

        public void CloseDialog()
        {
            Visibility = Visibility.Collapsed;
            MainVM.RemoveControl(this);
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainVM.GUIDisplayState):
                    // Only a change into Record closes the dialog; other display-state changes are
                    // ignored.
                    if (MainVM.GUIDisplayState == GUIDisplayStateEnum.Record)
                    {
                        CloseDialog();
                    }
                    break;
            }
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The close is posted to this control's dispatcher because Visibility must be set on
            // the UI thread. The returned task completes once the close has run.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CloseDialog();
            });
        }
    }
}
