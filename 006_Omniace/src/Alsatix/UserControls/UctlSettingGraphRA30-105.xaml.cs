/*
 * Edits the eight bit slots of one graph's setting as a dialog that waits to be closed.
 * ShowDialogAsync copies the caller's BitItem into a working copy held by the view model, adds
 * this control to the main view model, then polls a close flag every 100 ms. OK writes the working
 * values back into the caller's item. Cancel, the GUI display state switching to Record, or any
 * control mode change from the RA3100 record parameter ends the dialog with Cancel. Initialize
 * must run before ShowDialogAsync, because showing and hiding go through MainViewModel.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using static Omniace.UserControls.UctlDialogBox;
using Omniace.ViewModels;
using Prism.Mvvm;
using System.ComponentModel;
using Omniace.Models;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingGraphRA30_105 : UserControl
    {
        public MainPageViewModel MainViewModel;

        public UctlSettingGraphRA30_105ViewModel ViewModel = new UctlSettingGraphRA30_105ViewModel();

        /// <summary>
        /// Returned by ShowDialogAsync once the wait ends; each close path sets it just before
        /// raising closeFlag.
        /// </summary>
        DialogResult result;
        /// <summary>
        /// Set to true by each close path and read by the polling loop in ShowDialogAsync, which
        /// ends the wait when it sees true.
        /// </summary>
        bool closeFlag;

        public UctlSettingGraphRA30_105()
        {
            this.InitializeComponent();      
        }
        #region 初始化
        /// <summary>
        /// Subscribes to both cancel triggers; each further call adds another handler for both
        /// events.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        /// <summary>
        /// The caller's bitItem stays untouched while the dialog is open. Only OK writes into it,
        /// so Cancel leaves it as it was.
        /// </summary>
        public async Task<DialogResult> ShowDialogAsync(int graphIndex, UctlSettingSheetDet.BitItem bitItem)
        {
            ViewModel.GraphIndex = graphIndex;
            ViewModel.SetBitItem = bitItem;

            // Values are copied field by field rather than by sharing the reference, so bound
            // edits change the working copy and not the caller's item.
            ViewModel.BitItem.Bit1Text = bitItem.Bit1Text;
            ViewModel.BitItem.Bit2Text = bitItem.Bit2Text;
            ViewModel.BitItem.Bit3Text = bitItem.Bit3Text;
            ViewModel.BitItem.Bit4Text = bitItem.Bit4Text;
            ViewModel.BitItem.Bit5Text = bitItem.Bit5Text;
            ViewModel.BitItem.Bit6Text = bitItem.Bit6Text;
            ViewModel.BitItem.Bit7Text = bitItem.Bit7Text;
            ViewModel.BitItem.Bit8Text = bitItem.Bit8Text;

            ViewModel.BitItem.Bit1IsChecked = bitItem.Bit1IsChecked;
            ViewModel.BitItem.Bit2IsChecked = bitItem.Bit2IsChecked;
            ViewModel.BitItem.Bit3IsChecked = bitItem.Bit3IsChecked;
            ViewModel.BitItem.Bit4IsChecked = bitItem.Bit4IsChecked;
            ViewModel.BitItem.Bit5IsChecked = bitItem.Bit5IsChecked;
            ViewModel.BitItem.Bit6IsChecked = bitItem.Bit6IsChecked;
            ViewModel.BitItem.Bit7IsChecked = bitItem.Bit7IsChecked;
            ViewModel.BitItem.Bit8IsChecked = bitItem.Bit8IsChecked;

            // The control is added and the flag cleared on the UI thread. Clearing here keeps a
            // flag left true by an earlier close from ending this wait at once.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                MainViewModel.AddControl(this);

                closeFlag = false;
            });
            // The wait polls on a thread pool task, so removal can follow a close by up to about
            // 100 ms.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (closeFlag) break;
                    await Task.Delay(100);
                }
            });
            // The control is removed on the UI thread, whichever path closed the dialog.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                MainViewModel.RemoveControl(this);
            });
            return result;
        }

        /// <summary>
        /// SetBitItem is the same object the caller passed in, so the caller sees these values
        /// through its own reference after the await returns.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {

            ViewModel.SetBitItem.Bit1Text = ViewModel.BitItem.Bit1Text;
            ViewModel.SetBitItem.Bit2Text = ViewModel.BitItem.Bit2Text;
            ViewModel.SetBitItem.Bit3Text = ViewModel.BitItem.Bit3Text;
            ViewModel.SetBitItem.Bit4Text = ViewModel.BitItem.Bit4Text;
            ViewModel.SetBitItem.Bit5Text = ViewModel.BitItem.Bit5Text;
            ViewModel.SetBitItem.Bit6Text = ViewModel.BitItem.Bit6Text;
            ViewModel.SetBitItem.Bit7Text = ViewModel.BitItem.Bit7Text;
            ViewModel.SetBitItem.Bit8Text = ViewModel.BitItem.Bit8Text;

            ViewModel.SetBitItem.Bit1IsChecked = ViewModel.BitItem.Bit1IsChecked;
            ViewModel.SetBitItem.Bit2IsChecked = ViewModel.BitItem.Bit2IsChecked;
            ViewModel.SetBitItem.Bit3IsChecked = ViewModel.BitItem.Bit3IsChecked;
            ViewModel.SetBitItem.Bit4IsChecked = ViewModel.BitItem.Bit4IsChecked;
            ViewModel.SetBitItem.Bit5IsChecked = ViewModel.BitItem.Bit5IsChecked;
            ViewModel.SetBitItem.Bit6IsChecked = ViewModel.BitItem.Bit6IsChecked;
            ViewModel.SetBitItem.Bit7IsChecked = ViewModel.BitItem.Bit7IsChecked;
            ViewModel.SetBitItem.Bit8IsChecked = ViewModel.BitItem.Bit8IsChecked;

            result = DialogResult.OK;
            closeFlag = true;
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            result = DialogResult.Cancel;
            closeFlag = true;
        }
        /// <summary>
        /// A click always checks the slot and never unchecks it. The label is the 1-based graph
        /// number, so GraphIndex 2 gives "G3". The other seven handlers work the same way for their
        /// own slot.
        /// </summary>
        private void Bit1_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit1IsChecked = true;
            ViewModel.BitItem.Bit1Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit2_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit2IsChecked = true;
            ViewModel.BitItem.Bit2Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit3_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit3IsChecked = true;
            ViewModel.BitItem.Bit3Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit4_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit4IsChecked = true;
            ViewModel.BitItem.Bit4Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit5_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit5IsChecked = true;
            ViewModel.BitItem.Bit5Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit6_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit6IsChecked = true;
            ViewModel.BitItem.Bit6Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit7_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit7IsChecked = true;
            ViewModel.BitItem.Bit7Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        private void Bit8_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BitItem.Bit8IsChecked = true;
            ViewModel.BitItem.Bit8Text = "G" + (ViewModel.GraphIndex + 1).ToString();
        }
        #endregion

        #region 方法
        /// <summary>
        /// Only a change of GUIDisplayState to Record closes the dialog; other properties and other
        /// states are ignored.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.GUIDisplayState):

                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        result = DialogResult.Cancel;
                        closeFlag = true;
                    }

                break;
            }
        }

        /// <summary>
        /// Every mode change cancels, whatever the new mode is; the writes are done on the UI
        /// thread through the dispatcher.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                result = DialogResult.Cancel;
                closeFlag = true;
            });
        }
        #endregion

        /// <summary>
        /// Holds the dialog's state. SetBitItem keeps the caller's item and BitItem the editable
        /// copy. Only BitItem raises change notification through SetProperty, so replacing it
        /// refreshes the bindings.
        /// </summary>
        public class UctlSettingGraphRA30_105ViewModel : Prism.Windows.Mvvm.ViewModelBase
        {
            public int GraphIndex;
            /// <summary>
            /// This initial instance is replaced with the caller's item each time ShowDialogAsync
            /// runs.
            /// </summary>
            public UctlSettingSheetDet.BitItem SetBitItem = new UctlSettingSheetDet.BitItem();
            private UctlSettingSheetDet.BitItem _BitItem = new UctlSettingSheetDet.BitItem();
            public UctlSettingSheetDet.BitItem BitItem
            {
                get => _BitItem;
                set { SetProperty(ref _BitItem, value); }
            }
        }
    }
}
