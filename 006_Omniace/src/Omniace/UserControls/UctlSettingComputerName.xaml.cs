/*
 * A pop-up control for editing the computer name: it checks what the user types, and on OK sends
 * the new name through the central communication link and then starts a shutdown. Initialize must
 * run before use, because it stores both view models and subscribes to two things: main view-model
 * property changes and control-mode changes. OK, Cancel, entering the Record display state and any
 * control-mode change all close the control, and each path unsubscribes both handlers.
 */
using Omniace.ViewModels;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingComputerName : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingEnvironmentViewModel ViewModel;

        public UctlSettingComputerName()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlSettingEnvironmentViewModel viewModel)
        {
            MainViewModel = mainViewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += new Models.RA3100RecordParameter.TaskControlModeDelegate(ControlModeChange);
            ViewModel = viewModel;
            // Centres the panel on the point (512, 384); for example, a 400×200 panel gets a left
            // margin of 312 and a top margin of 284.
            Margin = new Thickness(512.0 - panel.Width / 2, 384.0 - panel.Height / 2, 0.0, 0.0);
            name.Text = viewModel.ComputerName;
            // OK starts disabled and is enabled only after the text is valid, non-empty and
            // different from the stored name.
            OKButton.IsEnabled = false;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // Entering Record mode closes the editor exactly as Cancel does; the null
                        // arguments are ignored by that handler.
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        private async Task ControlModeChange(Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Cancel runs through the dispatcher, so its UI changes happen on the UI thread
            // whichever thread raised the event.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() => CancelButton_Click(null, null)));
        }

        private void Name_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any character other than an ASCII letter, digit or hyphen fails, so "PC_1" shows the
            // error text. Empty text passes this check but is rejected by the length test below.
            if (Regex.IsMatch(name.Text, "[^a-zA-Z0-9-]"))
            {
                comment.Text = ResourceLoader.GetForViewIndependentUse().GetString("ComputerNameErrorDescription");
                OKButton.IsEnabled = false;
            }
            else
            {
                comment.Text = string.Empty;
                if (name.Text.Length > 0 && ViewModel.ComputerName != name.Text)
                {
                    OKButton.IsEnabled = true;
                }
                else
                {
                    OKButton.IsEnabled = false;
                }
            }
        }

        private async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.ComputerName != name.Text)
            {
                var res = await MainViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O06, name.Text);
                // A return code of 0 counts as success; only then is the new name stored. The
                // shutdown and the E04 command follow whatever the result.
                if (res.Ret == 0)
                {
                    ViewModel.ComputerName = name.Text;
                    ViewModel.ComputerNameIsEnabled = false;
                }
                await MainViewModel.ShutDownProc();
                await MainViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.E04, "1", 300000);
            }
            // If the name is unchanged, OK just closes the control, like Cancel but leaving the
            // comment visibility alone.
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method.
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= new Models.RA3100RecordParameter.TaskControlModeDelegate(ControlModeChange);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ComputerNameCommentVisibility = Visibility.Collapsed;
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= new Models.RA3100RecordParameter.TaskControlModeDelegate(ControlModeChange);
        }
    }
}
