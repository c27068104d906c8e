/*
 * A settings panel showing the trigger key assignment and the auto-delete option as paired toggles
 * whose state comes from a separate view model. The constructor creates that view model, but
 * Initialize must be called afterwards: it hands over the main page view model and this control's
 * Dispatcher, then subscribes to two Prism events through which the view model pushes current
 * values into the toggles.
 */
using Prism.Events;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingOtherUnitOther : UserControl
    {
        private global::Omniace.ViewModels.MainPageViewModel MainViewModel;

        private global::Omniace.ViewModels.UctlSettingBodyOtherViewModel ViewModel;

        public UctlSettingOtherUnitOther()
        {
            this.InitializeComponent();
            ViewModel = new global::Omniace.ViewModels.UctlSettingBodyOtherViewModel();
        }

        public void Initialize(global::Omniace.ViewModels.MainPageViewModel viewModel)
        {
            MainViewModel = viewModel;
            ViewModel.Initialize(viewModel, Dispatcher);
            // Passing true keeps strong references to these handlers, and each call to Initialize
            // adds another subscription.
            ViewModel.SetTrigKeyIsChecked.GetEvent<PubSubEvent<global::Omniace.Models.RA3100System.TrigKeyAssignmentEnum>>().Subscribe(SetTrigKeyIsChecked, true);
            ViewModel.SetAutoDeleteIsChecked.GetEvent<PubSubEvent<bool>>().Subscribe(SetAutoDeleteIsChecked, true);
        }

        private void SetTrigKeyIsChecked(global::Omniace.Models.RA3100System.TrigKeyAssignmentEnum TrigKeyAssignment)
        {
            // A value other than Trigger or Feed matches no case and leaves both toggles as they
            // are.
            switch (TrigKeyAssignment)
            {
                case global::Omniace.Models.RA3100System.TrigKeyAssignmentEnum.Trigger:
                    TrigKeyTrig.IsChecked = true;
                    TrigKeyFeed.IsChecked = false;
                    break;
                case global::Omniace.Models.RA3100System.TrigKeyAssignmentEnum.Feed:
                    TrigKeyTrig.IsChecked = false;
                    TrigKeyFeed.IsChecked = true;
                    break;
            }
        }

        private void SetAutoDeleteIsChecked(bool autoDeleteActive)
        {
            // Both toggles are set explicitly so exactly one shows checked: true checks
            // AutoDeleteON and clears AutoDeleteOFF, false does the reverse.
            if (autoDeleteActive)
            {
                AutoDeleteON.IsChecked = true;
                AutoDeleteOFF.IsChecked = false;
                return;
            }
            AutoDeleteON.IsChecked = false;
            AutoDeleteOFF.IsChecked = true;
        }
    }
}
