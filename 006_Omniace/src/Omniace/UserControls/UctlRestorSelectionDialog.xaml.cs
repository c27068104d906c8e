/*
 * Shows a settings-restore picker overlaid on the main page and reports which setting groups the
 * user ticked, as a flags value plus an OK or Cancel result. ShowDialogAsync centers the control,
 * adds it through the main view model, then polls closeFlag every 100 ms until CloseDialog sets
 * it. OK packs the checkboxes into SelectedItems before closing, while Cancel only records the
 * result. The dialog also cancels itself when GUIDisplayState becomes Record or a control-mode
 * change event arrives; Dispose detaches those two subscriptions. Group boxes (Unit, Environment,
 * Communication) push their state down to their children and are recomputed as three-state from
 * them.
 */
using Omniace.ViewModels;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.UserControls
{
    public sealed partial class UctlRestorSelectionDialog : UserControl, IDisposable
    {
        /// <summary>
        /// Each member owns one distinct bit, so values combine with |; for example Recording |
        /// Language is 0b101, which is 5.
        /// </summary>
        [Flags]
        public enum RestorItemsEnum
        {
            None = 0b0000_0000_0000,
            Recording = 0b0000_0000_0001,
            PCName = 0b0000_0000_0010,
            Language = 0b0000_0000_0100,
            TimeZoom = 0b0000_0000_1000,
            DisplayBrightness = 0b0000_0001_0000,
            Buzzer = 0b0000_0010_0000,
            Connection = 0b0000_0100_0000,
            DataTransfer = 0b0000_1000_0000,
            View = 0b0001_0000_0000,
            Other = 0b0010_0000_0000
        }

        /// <summary>
        /// Becomes true only as the constructor's last step; most handlers return early while it is
        /// false, so check events that arrive during InitializeComponent are ignored.
        /// </summary>
        bool finishInitialize = false;
        /// <summary>
        /// Set by CloseDialog and read by the polling loop in ShowDialogAsync, which runs on a
        /// thread-pool thread.
        /// </summary>
        bool closeFlag = false;
        bool _disposed=false;
        MainPageViewModel mainVM;
        /// <summary>
        /// Assigned by the OK and Cancel handlers before CloseDialog, so it is already in place
        /// when the polling loop sees closeFlag and returns it.
        /// </summary>
        UctlDialogBox.DialogResult result;

        /// <summary>
        /// Updated only on OK; after Cancel it keeps its previous value, which is None on a fresh
        /// instance.
        /// </summary>
        public RestorItemsEnum SelectedItems { get; private set; }
        public UctlRestorSelectionDialog(MainPageViewModel mainVM)
        {
            InitializeComponent();
            this.mainVM = mainVM;
            // Both subscriptions are removed in Dispose(bool).
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            finishInitialize = true;
        }

        private void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Entering Record display state closes the dialog as a cancel.
                case nameof(MainPageViewModel.GUIDisplayState):
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelBtn_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Any control-mode change cancels, whatever the new mode is. The cancel runs on the UI
        /// dispatcher because CloseDialog changes Visibility, which XAML elements allow only on
        /// their UI thread.
        /// </summary>
        private async Task ControlModeChange(ControlModeEnum controlMode)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
            () =>
            {
                CancelBtn_Click(null, null);
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Reads the checkboxes before CloseDialog collapses the control.
            UpdateSelectedItems();
            result = UctlDialogBox.DialogResult.OK;
            CloseDialog();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            result = UctlDialogBox.DialogResult.Cancel;
            CloseDialog();
        }

        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync()
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
             () =>
             {
                 // Centers the grid on a 1024 by 768 area: a 400 by 300 grid gets a left margin of
                 // 512 - 200 = 312 and a top margin of 384 - 150 = 234.
                 Margin = new Thickness(512 - grid.Width / 2, 384 - grid.Height / 2, 0, 0);

                 mainVM.AddControl(this);
                 Visibility = Visibility.Visible;
             });

            // Keeps the UI thread free while waiting, at the cost of up to 100 ms of delay after
            // the dialog closes.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (closeFlag) break;
                    await Task.Delay(100);
                }
            });

            return result;
        }

        /// <summary>
        /// closeFlag is set last, so the control is removed and collapsed before the waiting caller
        /// resumes. Because this method is public, an outside call closes the dialog without
        /// setting result, so ShowDialogAsync returns whatever result last held.
        /// </summary>
        public void CloseDialog()
        {
            mainVM.RemoveControl(this);
            Visibility = Visibility.Collapsed;
            closeFlag = true;
        }

        /// <summary>
        /// ORs one bit into the value for each checked child box; for example, Recording and Buzzer
        /// give 0b1 | 0b10_0000 = 33. .Value is read on each bool?, so these boxes must never be
        /// indeterminate here.
        /// </summary>
        void UpdateSelectedItems()
        {
            RestorItemsEnum selectedItems = RestorItemsEnum.None;
            if (RecordingChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.Recording;
            }
            if (PCNameChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.PCName;
            }
            if (LanguageChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.Language;
            }
            if (TimeZoonChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.TimeZoom;
            }
            if (BrightnessChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.DisplayBrightness;
            }
            if (BuzzerChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.Buzzer;
            }
            if (ConnectionChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.Connection;
            }
            if (DataTransferChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.DataTransfer;
            }
            if (ViewChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.View;
            }
            if (OtherChb.IsChecked.Value)
            {
                selectedItems |= RestorItemsEnum.Other;
            }
            SelectedItems=selectedItems;
        }
        void Dispose(bool disposing)
        {
            // Repeated calls do nothing; the disposing == false path changes only the flag.
            if (_disposed) return;

            if(disposing)
            {
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
                mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            }

            _disposed = true;
        }

        /// <summary>
        /// Sets the Unit box to false when all nine children are unchecked, to true when all nine
        /// are checked, and to indeterminate (null) otherwise; for example, only ConnectionChb
        /// checked gives null. RecordingChb is not one of its children.
        /// </summary>
        void UpdateUnitChb()
        {
            if(!PCNameChb.IsChecked.Value&&!LanguageChb.IsChecked.Value&&!TimeZoonChb.IsChecked.Value&&
                !BrightnessChb.IsChecked.Value&&!BuzzerChb.IsChecked.Value&&!ConnectionChb.IsChecked.Value&&
                !DataTransferChb.IsChecked.Value&&! ViewChb.IsChecked.Value&& !OtherChb.IsChecked.Value)
            {
                UnitChb.IsChecked = false;
            }
            else if(PCNameChb.IsChecked.Value&&LanguageChb.IsChecked.Value&&TimeZoonChb.IsChecked.Value&&
                BrightnessChb.IsChecked.Value&&BuzzerChb.IsChecked.Value && ConnectionChb.IsChecked.Value&&
                   DataTransferChb.IsChecked.Value && ViewChb.IsChecked.Value&&OtherChb.IsChecked.Value)
            {
                UnitChb.IsChecked = true;
            }
            else
            {
                UnitChb.IsChecked = null;
            }
        }
        /// <summary>
        /// Applies the same three-state rule over the five environment boxes: PCName, Language,
        /// TimeZoon, Brightness and Buzzer.
        /// </summary>
        void UpdateEnvironmentChb()
        {
            if (!PCNameChb.IsChecked.Value && !LanguageChb.IsChecked.Value && !TimeZoonChb.IsChecked.Value &&
                !BrightnessChb.IsChecked.Value && !BuzzerChb.IsChecked.Value)
            {
                EnvironmentChb.IsChecked = false;
            }
            else if (PCNameChb.IsChecked.Value && LanguageChb.IsChecked.Value && TimeZoonChb.IsChecked.Value &&
                BrightnessChb.IsChecked.Value && BuzzerChb.IsChecked.Value)
            {
                EnvironmentChb.IsChecked = true;
            }
            else
            {
                EnvironmentChb.IsChecked = null;
            }
        }
        /// <summary>
        /// Applies the same three-state rule over the two communication boxes: Connection and
        /// DataTransfer.
        /// </summary>
        void UpdateCommunicationChb()
        {
            if (!ConnectionChb.IsChecked.Value && !DataTransferChb.IsChecked.Value)
            {
                CommunicationChb.IsChecked = false;
            }
            else if (ConnectionChb.IsChecked.Value && DataTransferChb.IsChecked.Value)
            {
                CommunicationChb.IsChecked = true;
            }
            else
            {
                CommunicationChb.IsChecked = null;
            }
        }

        /// <summary>
        /// Checks all nine Unit children but leaves RecordingChb alone.
        /// </summary>
        private void UnitChb_Checked(object sender, RoutedEventArgs e)
        {
            PCNameChb.IsChecked = true;
            LanguageChb.IsChecked = true;
            TimeZoonChb.IsChecked = true;
            BrightnessChb.IsChecked = true;
            BuzzerChb.IsChecked = true;

            ConnectionChb.IsChecked = true;
            DataTransferChb.IsChecked = true;

            ViewChb.IsChecked = true;
            OtherChb.IsChecked = true;
        }

        private void UnitChb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            PCNameChb.IsChecked = false;
            LanguageChb.IsChecked = false;
            TimeZoonChb.IsChecked = false;
            BrightnessChb.IsChecked = false;
            BuzzerChb.IsChecked = false;

            ConnectionChb.IsChecked = false;
            DataTransferChb.IsChecked = false;

            ViewChb.IsChecked = false;
            OtherChb.IsChecked = false;
        }

        private void EnvironmentChb_Checked(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            // Sets all five environment children, then recomputes Unit, whose state depends on
            // them.
            PCNameChb.IsChecked = true;
            LanguageChb.IsChecked = true;
            TimeZoonChb.IsChecked = true;
            BrightnessChb.IsChecked = true;
            BuzzerChb.IsChecked = true;

            UpdateUnitChb();
        }

        private void EnvironmentChb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            PCNameChb.IsChecked = false;
            LanguageChb.IsChecked = false;
            TimeZoonChb.IsChecked = false;
            BrightnessChb.IsChecked = false;
            BuzzerChb.IsChecked = false;

            UpdateUnitChb();
        }
        /// <summary>
        /// Recomputes Environment first and Unit second, both from the current child states.
        /// </summary>
        private void Environment_IsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;
     
            UpdateEnvironmentChb();
            UpdateUnitChb();

            // Shows ShutdownText when PCName or Language is checked and collapses it only when
            // both are unchecked.
            ShutdownText.Visibility = !PCNameChb.IsChecked.Value && !LanguageChb.IsChecked.Value ? Visibility.Collapsed : Visibility.Visible;
        }

        private void CommunicationChb_Checked(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            // Sets both communication children, then recomputes Unit.
            ConnectionChb.IsChecked = true;
            DataTransferChb.IsChecked = true;

            UpdateUnitChb();
        }

        private void CommunicationChb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            ConnectionChb.IsChecked = false;
            DataTransferChb.IsChecked = false;

            UpdateUnitChb();
        }
        /// <summary>
        /// Recomputes Communication from its two children, then Unit.
        /// </summary>
        private void Communication_IsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;
            
            UpdateCommunicationChb();
            UpdateUnitChb();
        }

        /// <summary>
        /// The View box belongs to no subgroup, so only Unit needs recomputing.
        /// </summary>
        private void ViewChb_IsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;
         
            UpdateUnitChb();
        }

        /// <summary>
        /// Like View, the Other box affects only the Unit box.
        /// </summary>
        private void OtherChb_IsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!finishInitialize) return;

            UpdateUnitChb();
        }
    }
}
