/*
 * Shows a maintenance control that steps a single bound colour through red, green, blue, white and
 * black, one step per click. Initialize must run before Open, because Open uses both the main view
 * model and the nested view model it creates. Open resets the sequence to red, registers the
 * control with the main view model and makes it visible. Each LCD_Click advances the stored
 * status, and SetLCDPushDisp either puts the matching brush into ColorLCD or, once past black,
 * closes the control.
 */
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingMaintenanceLCD : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingMaintenanceLCDViewModel ViewModel;

        public UctlSettingMaintenanceLCD()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call creates a new nested view model, so any colour set through an earlier instance
        /// is dropped.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;

            ViewModel = new UctlSettingMaintenanceLCDViewModel();
        }
        public void Open()
        {
            // Starting at Red on every Open means a control closed after a full pass begins the
            // cycle again from the first colour.
            SetLCDPushDisp(enLCDPushStatus.Red);
            MainViewModel.AddControl(this);
            this.Visibility = Visibility.Visible;
        }
        private void Close()
        {
            MainViewModel.RemoveControl(this);
            this.Visibility = Visibility.Collapsed;
        }

        private SolidColorBrush ColorRed = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 0, 0));
        private SolidColorBrush ColorGreen = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 255, 0));
        private SolidColorBrush ColorBlue = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 255));
        private SolidColorBrush ColorWhite = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 255, 255));
        private SolidColorBrush ColorBlack = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));

        private enLCDPushStatus LCDPushStatus;
        /// <summary>
        /// Member order is the click order, and NumberOfParameters after Black serves as the close
        /// signal, so a new colour must be inserted before it and given its own case below.
        /// </summary>
        private enum enLCDPushStatus
        {
            Red,
            Green, 
            Blue, 
            White,
            Black,
            NumberOfParameters
        }

        private void SetLCDPushDisp(enLCDPushStatus inLCDPushStatus)
        {
            LCDPushStatus = inLCDPushStatus;

            switch (LCDPushStatus)
            {
                case enLCDPushStatus.Red:
                    ViewModel.ColorLCD = ColorRed;
                    break;

                case enLCDPushStatus.Green:
                    ViewModel.ColorLCD = ColorGreen;
                    break;

                case enLCDPushStatus.Blue:
                    ViewModel.ColorLCD = ColorBlue;
                    break;

                case enLCDPushStatus.White:
                    ViewModel.ColorLCD = ColorWhite;
                    break;

                case enLCDPushStatus.Black:
                    ViewModel.ColorLCD = ColorBlack;
                    break;


                // Reached on the fifth click after Open (Green, Blue, White, Black, then this),
                // and ColorLCD keeps the black brush.
                case enLCDPushStatus.NumberOfParameters:
                    this.Close();
                    break;

                default:
                    break;
            }
        }

        public void LCD_Click(object sender, RoutedEventArgs e)
        {
            // The enum increment is not range-checked, so a value past NumberOfParameters reaches
            // the default case and changes nothing.
            LCDPushStatus++;

            SetLCDPushDisp(LCDPushStatus);
        }
        public class UctlSettingMaintenanceLCDViewModel : ViewModelBase
        {
            private SolidColorBrush _ColorLCD;
            public SolidColorBrush ColorLCD
            {
                get { return _ColorLCD; }
                // SetProperty raises a change notification only when the brush reference differs
                // from the stored one.
                set { SetProperty(ref _ColorLCD, value); }
            }
        }
    }
}
