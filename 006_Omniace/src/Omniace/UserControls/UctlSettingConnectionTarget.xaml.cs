/*
 * A user control that edits one entry of the main view model's connection target list. Initialize
 * stores the view model, the calling dialog and the index, centers the panel, and copies that
 * entry's fields into a nested bindable view model. OK writes the bound values back into the same
 * entry, asks the calling dialog to refresh its target names and removes this control; Cancel
 * removes it without writing anything. Initialize must run before either button is used, because
 * MainViewModel is only set there.
 */
using System.Net;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Prism.Mvvm;
using BinaryDataHeader;

using static Omniace.Models.FTPClient;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingConnectionTarget : UserControl
    {
        public MainPageViewModel MainViewModel;

        int SelectIndex;
        /// <summary>
        /// Placeholder instance; Initialize replaces it with the dialog that opened this control.
        /// </summary>
        UctlConnectionTarget SettingDialog = new UctlConnectionTarget();

        public UctlSettingConnectionTarget()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlConnectionTarget uctlConnectionTarget, int selectIndex)
        {
            MainViewModel = mainViewModel;
            IPAddressBox.Initialize(mainViewModel);

            SettingDialog = uctlConnectionTarget;
            SelectIndex = selectIndex;

            // Puts the panel's center at (512, 384); for example, a 400 by 300 panel gets a left
            // margin of 312 and a top margin of 234.
            this.Margin = new Thickness(512 - (panel.Width / 2), 384 - (panel.Height / 2), 0, 0);

            TargetSettingUpdate(SelectIndex);
        }

        public void TargetSettingUpdate(int selectIndex)
        {
            // Any exception, such as an index outside the list, is swallowed; fields assigned
            // before the failure keep their new values and the rest keep their old ones.
            try
            {
                // The index is shown one-based, so index 0 gives the "Target" resource string
                // followed by " 1".
                ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("Target") + " " + (selectIndex + 1).ToString();
                ViewModel.TargetName = MainViewModel.ConnectionTargetList[selectIndex].TargetName;
                ViewModel.IPAddress = MainViewModel.ConnectionTargetList[selectIndex].IPAddress;
                ViewModel.Authentication = MainViewModel.ConnectionTargetList[selectIndex].Authentication;
                ViewModel.UserName = MainViewModel.ConnectionTargetList[selectIndex].UserName;
                ViewModel.Password = MainViewModel.ConnectionTargetList[selectIndex].Password;
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Bindable copy of one target's fields. SetProperty from Prism's BindableBase raises
        /// change notification only when the new value differs from the stored one.
        /// </summary>
        public class UctlSettingConnectionTargetViewModel : BindableBase
        {
            private string _Title;

            public string Title
            {
                get { return _Title; }
                set { SetProperty(ref _Title, value); }
            }

            private string _TargetName;

            public string TargetName
            {
                get { return _TargetName; }
                set { SetProperty(ref _TargetName, value); }
            }

            private IPAddress _IPAddress;

            public IPAddress IPAddress
            {
                get { return _IPAddress; }
                set { SetProperty(ref _IPAddress, value); }
            }

            private bool _Authentication;

            public bool Authentication
            {
                get { return _Authentication; }
                set { SetProperty(ref _Authentication, value); }
            }

            private string _UserName;

            public string UserName
            {
                get { return _UserName; }
                set { SetProperty(ref _UserName, value); }
            }

            private string _Password;

            public string Password
            {
                get { return _Password; }
                set { SetProperty(ref _Password, value); }
            }
        }

        public UctlSettingConnectionTargetViewModel ViewModel = new UctlSettingConnectionTargetViewModel();

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Fields are written in order; if one assignment throws, the later fields and the
                // name refresh are skipped.
                MainViewModel.ConnectionTargetList[SelectIndex].TargetName = ViewModel.TargetName;
                MainViewModel.ConnectionTargetList[SelectIndex].IPAddress = ViewModel.IPAddress;
                MainViewModel.ConnectionTargetList[SelectIndex].Authentication = ViewModel.Authentication;
                MainViewModel.ConnectionTargetList[SelectIndex].UserName = ViewModel.UserName;
                MainViewModel.ConnectionTargetList[SelectIndex].Password = ViewModel.Password;

                // Lets the calling dialog show the edited target name.
                SettingDialog.TargetNameUpdate();
            }
            catch
            {
                ;
            }

            // The control is removed even if the write-back failed.
            MainViewModel.RemoveControl(this);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.RemoveControl(this);
        }

        private void ShowPassword_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked
            // and hides the password.
            if (ShowPasswordCheckBox.IsChecked == true)
            {
                PasswordBox.PasswordRevealMode = PasswordRevealMode.Visible;
            }
            else
            {
                PasswordBox.PasswordRevealMode = PasswordRevealMode.Hidden;
            }
        }
    }
}
