/*
 * Implements a modal-style serial number entry panel. CheckSerialNumber opens it when the device
 * reports an empty or all-zero serial number. On OK or Enter, the text is validated, a header
 * selected in the nested view model is prepended, and the result is sent with command O08. The
 * panel closes only after a reply that is not NAK, or on Cancel. Initialize must run before the
 * other methods, because they all go through MainViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Omniace.Converters;
using static Omniace.Models.ComRACentral;
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSerialNumber : UserControl
    {
        /// <summary>
        /// Supplies the device info, the command channel and the AddControl/RemoveControl hosting
        /// used to show and hide this panel.
        /// </summary>
        public MainPageViewModel MainViewModel;
        public UctlSettingSerialNumberViewModel ViewModel;

        /// <summary>
        /// Exact digit count required for the typed part, before the header is prepended.
        /// </summary>
        private int MaxSerialNumberLength = 5;
        private SolidColorBrush ColorErr = new SolidColorBrush(Windows.UI.Colors.Red);
        #region Constructor
        public UctlSettingSerialNumber()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Creates a fresh view model, so the header choice resets to its default on each call.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            this.ViewModel = new UctlSettingSerialNumberViewModel();
        }

        /// <summary>
        /// Opens the dialog only when the reported serial number is empty or equals one of the two
        /// all-zero strings listed; any other value leaves the panel hidden.
        /// </summary>
        public void CheckSerialNumber()
        {
            if (MainViewModel.MainControl.RA3100.RA3100OSInfo.SerialNumber == ""
                || MainViewModel.MainControl.RA3100.RA3100OSInfo.SerialNumber == "0000000"
                || MainViewModel.MainControl.RA3100.RA3100OSInfo.SerialNumber == "000000000")
            {
                OpenDialog();
            }

        }
        public void OpenDialog()
        {
            // Places the panel so that its centre sits at (512, 384). For example, a 400×300 panel
            // gets a left margin of 312 and a top margin of 234.
            Margin = new Thickness(500 - panel.Width / 2 + 12, 384 - panel.Height / 2, 0, 0);
            MainViewModel.AddControl(this);
            this.Visibility = Visibility.Visible;
            // Focus goes to the text box so that typing and Enter work at once.
            SerialNumberTextBox.Focus(FocusState.Pointer);
        }

        private void CloseMainteDialog()
        {
            // Removes the panel from the host first, then hides it, mirroring the order used in
            // OpenDialog.
            MainViewModel.RemoveControl( this );
            this.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region Dialog control
        private async void SetSerialNumber()
        {
            //
            // Serial NumberとHeaderが正しいかチェック
            //
            string targetSerialNumber = SerialNumberTextBox.Text;
            // Any wrong input turns the box red and returns early, leaving the dialog open for
            // another try.
            if (targetSerialNumber.Length != MaxSerialNumberLength)
            {
                SerialNumberTextBox.Background = new SolidColorBrush(Windows.UI.Colors.Red);
                return;
            }
            // Only checks that the text parses as an int; the parsed value is discarded.
            if (!int.TryParse(targetSerialNumber, out _))
            {
                SerialNumberTextBox.Background = new SolidColorBrush(Windows.UI.Colors.Red);
                return;
            }
            // The selected index is compared against the enum's integer values. With Header_4F36
            // selected and "12345" typed, the command argument becomes "4F3612345".
            switch (ViewModel.SerialNumberHeaderSelectIndex)
            {
                case (int)UctlSettingSerialNumberViewModel.SerialNumberHeaderEnum.Header_36:
                    targetSerialNumber = Enum2TextConverter.GetEnumDescription(UctlSettingSerialNumberViewModel.SerialNumberHeaderEnum.Header_36) + SerialNumberTextBox.Text;
                    break;
                case (int)UctlSettingSerialNumberViewModel.SerialNumberHeaderEnum.Header_4F36:
                    targetSerialNumber = Enum2TextConverter.GetEnumDescription(UctlSettingSerialNumberViewModel.SerialNumberHeaderEnum.Header_4F36) + SerialNumberTextBox.Text;
                    break;
                default:
                    SerialNumberTextBox.Background = new SolidColorBrush(Windows.UI.Colors.Red);
                    return;
            }
            // O08: Update Serial number in CMB
            var result = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.O08, targetSerialNumber);
            // Only an explicit NAK keeps the dialog open; any other result closes it.
            if (result.Ret == CmdResult.Result.NAK)
            {
                SerialNumberTextBox.Background = new SolidColorBrush(Windows.UI.Colors.Red);
                return;
            }
            CloseMainteDialog();
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNumber();
        }
        private void CANCEL_Click(object sender, RoutedEventArgs e)
        {
            CloseMainteDialog();
        }
        /// <summary>
        /// Enter triggers the same path as the OK button.
        /// </summary>
        private void SerialNumberTextBox_KeyUp(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                SetSerialNumber();
            }
        }
        #endregion

        #region ViewModel
        public class UctlSettingSerialNumberViewModel : ViewModelBase
        {
            public int SerialNumberHeaderSelectIndex { 
                get { return this._SerialNumberHeaderSelectIndex; } 
                set{ base.SetProperty(ref this._SerialNumberHeaderSelectIndex, value); } 
            }
            /// <summary>
            /// Defaults to Header_4F36, so that header is used unless the user picks another one.
            /// </summary>
            private int _SerialNumberHeaderSelectIndex = (int)SerialNumberHeaderEnum.Header_4F36;
            public enum SerialNumberHeaderEnum
            {
                [Description("36")] Header_36,
                [Description("4F36")] Header_4F36,
            }
            /// <summary>
            /// Items are listed in the same order as the enum's integer values, so a list position
            /// equals the value the switch compares against.
            /// </summary>
            public List<SerialNumberHeaderItem> SerialNumberHeaderItems { set; get; } = new List<SerialNumberHeaderItem>
            {
                new SerialNumberHeaderItem { Enum = SerialNumberHeaderEnum.Header_36 },
                new SerialNumberHeaderItem { Enum = SerialNumberHeaderEnum.Header_4F36 },
            };
            public class SerialNumberHeaderItem
            {
                public SerialNumberHeaderEnum Enum { set; get; }
                /// <summary>
                /// Shows the enum's Description text, which is the same string prepended to the
                /// serial number.
                /// </summary>
                public string DisplayText { get { return Enum2TextConverter.GetEnumDescription(Enum); } }
            }
        }

        #endregion
    }
}
