/*
 * Shows a status dialog for the built-in printer and holds the bindable text and brush for each of
 * its five status rows. CheckError runs on the UI dispatcher and asks RAPrinter.CheckError about
 * the printer's latest response; on an error it opens the dialog if it is not already shown and
 * returns -1, otherwise it returns 0. Opening fills every row from the response flags, centres the
 * panel and adds the control through the main view model. The OK button sends a printer command
 * and then removes the control. Initialize must run before CheckError or any click, because
 * MainViewModel, Dispatcher and ViewModel start out null.
 */
namespace Omniace.UserControls
{
    using global::Windows.UI;
    using global::Windows.UI.Core;
    using global::Windows.UI.Xaml;
    using global::Windows.UI.Xaml.Controls;
    using global::Windows.UI.Xaml.Media;
    using Omniace.Models;
    using Omniace.ViewModels;
    using Prism.Windows.Mvvm;
    using System;
    using System.Threading.Tasks;

    public sealed partial class UctlPrintErrorDialogBox : UserControl
    {
        /// <summary>
        /// Set only by Initialize. CheckError uses it so that the check and any opening of the
        /// dialog happen on the UI thread.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        public MainPageViewModel MainViewModel;
        public UctlPrintErrorDialogBoxViewModel ViewModel;

        /// <summary>
        /// True from OpenDialog until CloseDialog. CheckError reads it so that a repeated error
        /// while the dialog is open does not add the control a second time.
        /// </summary>
        public bool IsVisibility = false;
        /// <summary>
        /// These two brushes are shared by every row. Each row gets either the red error brush or
        /// the opaque light grey normal brush.
        /// </summary>
        private SolidColorBrush ColorError = new SolidColorBrush(Colors.Red);
        private SolidColorBrush ColorNormal = new SolidColorBrush(Color.FromArgb(0xFF, 0xD6, 0xD6, 0xD6));

        public UctlPrintErrorDialogBox()
        {
            this.InitializeComponent();
        }

        // ユーザーコントロールの初期化
        public void Initialize(MainPageViewModel inMainViewModel, CoreDispatcher inDispatcher)
        {
            MainViewModel = inMainViewModel;
            Dispatcher = inDispatcher;
            // Each call creates a fresh view model, so calling Initialize again drops the row text
            // and brushes set earlier.
            ViewModel = new UctlPrintErrorDialogBoxViewModel();
        }

        /// <summary>
        /// Each SetErr helper maps one flag to a localized resource string and a brush. True gives
        /// the red brush with the error-side key, and false gives the grey brush with the
        /// normal-side key.
        /// </summary>
        private void SetErrMotor(bool inVal)
        {
            if (inVal)
            {
                ViewModel.StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                ViewModel.ColorErrMotor = ColorError;
            }
            else
            {
                ViewModel.StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                ViewModel.ColorErrMotor = ColorNormal;
            }
        }

        private void SetErrHeadTemp(bool inVal)
        {
            if (inVal)
            {
                ViewModel.StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                ViewModel.ColorErrHeadTemp = ColorError;
            }
            else
            {
                ViewModel.StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                ViewModel.ColorErrHeadTemp = ColorNormal;
            }
        }

        /// <summary>
        /// For the cover row, true shows the "Open" resource in red and false shows "Close" in
        /// grey.
        /// </summary>
        private void SetErrCover(bool inVal)
        {
            if (inVal)
            {
                ViewModel.StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Open");
                ViewModel.ColorErrCover = ColorError;
            }
            else
            {
                ViewModel.StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Close");
                ViewModel.ColorErrCover = ColorNormal;
            }
        }

        /// <summary>
        /// For the paper row, true shows "NotAvailablePaper" in red and false shows
        /// "AvailablePaper" in grey.
        /// </summary>
        private void SetErrPaperless(bool inVal)
        {
            if (inVal)
            {
                ViewModel.StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NotAvailablePaper");
                ViewModel.ColorErrPaperless = ColorError;
            }
            else
            {
                ViewModel.StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("AvailablePaper");
                ViewModel.ColorErrPaperless = ColorNormal;
            }

        }

        /// <summary>
        /// Its only caller is the else branch of SetErrorString, which runs only when SystemError
        /// is false. So in this code the method always takes its false branch.
        /// </summary>
        private void SetErrSystemError(bool inVal)
        {
            if (inVal)
            {
                ViewModel.StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                ViewModel.ColorErrSystem = ColorError;
            }
            else
            {
                ViewModel.StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                ViewModel.ColorErrSystem = ColorNormal;
            }
        }

        private void SetErrorString()
        {
            // When SystemError is set, only the system row reports an error. The other four rows
            // show "---" in grey whatever their own flags hold.
            if (MainViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError)
            {
                ViewModel.StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                ViewModel.ColorErrSystem = ColorError;
                ViewModel.StrPrinterErrMotor = "---";
                ViewModel.ColorErrMotor = ColorNormal;
                ViewModel.StrPrinterErrHeadTemp = "---";
                ViewModel.ColorErrHeadTemp = ColorNormal;
                ViewModel.StrPrinterErrCover = "---";
                ViewModel.ColorErrCover = ColorNormal;
                ViewModel.StrPrinterErrPaperless = "---";
                ViewModel.ColorErrPaperless = ColorNormal;
            }
            else
            {
                SetErrSystemError(MainViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError);
                SetErrMotor(MainViewModel.MainControl.BuiltInPrinter.ResPrinter.MotorDriverErr);
                SetErrHeadTemp(MainViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadTempError);
                // The cover row is driven by HeadLockStatus and the paper row by ChartStatus, not
                // by flags named after the rows.
                SetErrCover(MainViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadLockStatus);
                SetErrPaperless(MainViewModel.MainControl.BuiltInPrinter.ResPrinter.ChartStatus);
            }
        }

        private void OpenDialog()
        {
            // Rows are filled before the control is added, so its first render already shows the
            // current printer state.
            SetErrorString();
            // Places the panel's centre at the point 512,384. For example, a 400 by 300 panel gets
            // a left margin of 512 - 200 = 312 and a top margin of 384 - 150 = 234.
            Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);

            // The control is added to the main view model's set before it is made visible.
            // CloseDialog undoes these steps in the same order.
            MainViewModel.AddControl(this);
            Visibility = Visibility.Visible;
            IsVisibility = true;
        }

        private void CloseDialog()
        {
            MainViewModel.RemoveControl(this);
            Visibility = Visibility.Collapsed;
            IsVisibility = false;
        }

        // プリンタエラー確認
        public async Task<int> CheckError()
        {
            // The lambda assigns ret. RunAsync with a synchronous handler completes only after the
            // handler has run, so the value returned below is the one set inside it.
            var ret = 0;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                if (RAPrinter.CheckError(MainViewModel.MainControl.BuiltInPrinter.ResPrinter) == true)
                {
                    // If the dialog is already open, a further error leaves it as it is and still
                    // returns -1.
                    if (IsVisibility == false)
                    {
                        OpenDialog();
                    }

                    ret = -1;
                }
                else
                {
                    ret = 0;
                }
            });

            return ret;
        }


        /// <summary>
        /// Because the handler is async void, CloseDialog runs only after SendCmd completes. If
        /// SendCmd throws, the dialog stays open and IsVisibility stays true.
        /// </summary>
        private async void OK_Click(object sender, RoutedEventArgs e)
        {
            await MainViewModel.MainControl.BuiltInPrinter.SendCmd(RAPrinter.CommandCode.P02, "0,1");
    
            CloseDialog();
        }

        // UctlPrintErrorDialogBox 用ViewModel
        public class UctlPrintErrorDialogBoxViewModel : ViewModelBase
        {
            /// <summary>
            /// These fields back the bound row properties. Prism's SetProperty stores a new value
            /// and raises PropertyChanged only when it differs from the stored one, so setting an
            /// unchanged text or brush causes no binding update.
            /// </summary>
            private string _StrPrinterErrMotor;
            private string _StrPrinterErrHeadTemp;
            private string _StrPrinterErrCover;
            private string _StrPrinterErrPaperless;
            private string _StrPrinterErrSystem;
            private SolidColorBrush _ColorErrMotor;
            private SolidColorBrush _ColorErrHeadTemp;
            private SolidColorBrush _ColorErrCover;
            private SolidColorBrush _ColorErrPaperless;
            private SolidColorBrush _ColorErrSystem;

            public string StrPrinterErrMotor
            {
                get { return this._StrPrinterErrMotor; }
                set { this.SetProperty(ref this._StrPrinterErrMotor, value); }
            }

            public string StrPrinterErrHeadTemp
            {
                get { return this._StrPrinterErrHeadTemp; }
                set { this.SetProperty(ref this._StrPrinterErrHeadTemp, value); }
            }

            public string StrPrinterErrCover
            {
                get { return this._StrPrinterErrCover; }
                set { this.SetProperty(ref this._StrPrinterErrCover, value); }
            }

            public string StrPrinterErrPaperless
            {
                get { return this._StrPrinterErrPaperless; }
                set { this.SetProperty(ref this._StrPrinterErrPaperless, value); }
            }

            public string StrPrinterErrSystem
            {
                get { return this._StrPrinterErrSystem; }
                set { this.SetProperty(ref this._StrPrinterErrSystem, value); }
            }

            public SolidColorBrush ColorErrMotor
            {
                get { return this._ColorErrMotor; }
                set { this.SetProperty(ref this._ColorErrMotor, value); }
            }

            public SolidColorBrush ColorErrHeadTemp
            {
                get { return this._ColorErrHeadTemp; }
                set { this.SetProperty(ref this._ColorErrHeadTemp, value); }
            }

            public SolidColorBrush ColorErrCover
            {
                get { return this._ColorErrCover; }
                set { this.SetProperty(ref this._ColorErrCover, value); }
            }

            public SolidColorBrush ColorErrPaperless
            {
                get { return this._ColorErrPaperless; }
                set { this.SetProperty(ref this._ColorErrPaperless, value); }
            }

            public SolidColorBrush ColorErrSystem
            {
                get { return this._ColorErrSystem; }
                set { this.SetProperty(ref this._ColorErrSystem, value); }
            }
        }
    }
}
