/*
 * Shows a channel multi-select dialog whose caller awaits ShowDialogAsync until OK or Cancel sets
 * the result and the close flag. The constructor hooks the main view model's property changes and
 * the RA3100 control-mode event, then fills the view model's layout and marks the channels passed
 * in. Toggle buttons write "ON" or "OFF" into ViewModel.ChText by their Tag index, and OK stays
 * enabled only while some entry is "ON". Entering Record display state or a control-mode change
 * cancels the dialog, and Dispose removes both event handlers.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using static Omniace.UserControls.UctlDialogBox;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Commands;

// https://go.microsoft.com/fwlink/?LinkId=234236 上介紹了使用者控制項項目範本

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl, IDisposable
    {
        // DialogBox表示結果用Property
        public DialogResult Result { get; private set; }
        public MainPageViewModel MainViewModel;
        public UctlChMultiSelectViewModel ViewModel = new UctlChMultiSelectViewModel();
        /// <summary>
        /// Set once by OK or Cancel and never cleared, so after the first close every later
        /// ShowDialogAsync call returns at once with the same Result.
        /// </summary>
        private bool CloseFlag = false;

        public UctlChMultiSelect(MainPageViewModel mainViewModel, System.Collections.Generic.List<Channel> selectedChannels)
        {
            InitializeComponent();

            MainViewModel = mainViewModel;
            // The view model is initialized before UpdateComposition and UpdateSelected run, so
            // both can read from the main view model.
            ViewModel.Initialize(mainViewModel);
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            ViewModel.UpdateComposition();
            ViewModel.UpdateSelected(selectedChannels);
        }

        public async Task<DialogResult> ShowDialogAsync(string title)
        {
            // Polls every 100 ms instead of waiting on an event, so closing can take up to about
            // 100 ms to be noticed.
            while (CloseFlag == false)
            {
                await System.Threading.Tasks.Task.Delay(100);
            }

            return Result;
        }

        public System.Collections.Generic.List<Channel> GetSelectedChs()
        {
            return ViewModel.GetSelectedChs();
        }
        private void UpdateEnabled()
        {
            bool isEnable = false;
            // Stops at the first "ON" entry; an empty ChText leaves OK disabled.
            for (int i = 0; i < ViewModel.ChText.Count; i++)
            {
                string chText = ViewModel.ChText[i];
                if (chText == "ON")
                {
                    isEnable = true;
                    break;
                }
            }

            OKButton.IsEnabled = isEnable;
            return;
        }
        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // disposeパターン
        bool _disposed = false;
        void Dispose(bool disposing)
        {
            // Guards against a second call removing the handlers again.
            if (_disposed)
                return;

            if (disposing)
            {
                // The handlers are removed only when a main view model was assigned.
                if (MainViewModel != null)
                {
                    MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                }
            }
            _disposed = true;
        }
        #endregion
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            Control control = (Control)sender;
            // The button's Tag holds its index into ChText, so a Tag of "3" sets ChText[3] to
            // "ON".
            ViewModel.ChText[int.Parse(control.Tag.ToString())] = "ON";
            UpdateEnabled();
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            Control control = (Control)sender;
            ViewModel.ChText[int.Parse(control.Tag.ToString())] = "OFF";
            UpdateEnabled();
        }

        #region SlotAllChangeClickCommand

        DelegateCommand<string> _SlotAllChangeClickCommand;
        /// <summary>
        /// The command is created on first access and the same instance is then reused.
        /// </summary>
        public DelegateCommand<string> SlotAllChangeClickCommand => _SlotAllChangeClickCommand ?? (_SlotAllChangeClickCommand = new DelegateCommand<string>(ExecuteSlotAllChangeClickCommand));

        private void ExecuteSlotAllChangeClickCommand(string parameter)
        {
            // A parameter that is not an integer is ignored and no slot is selected.
            if (int.TryParse(parameter, out int slot))
                ViewModel.SelectedSlot(slot);
        }
        #endregion

        private void AllOff_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.AllOff();
        }

        private void AllOn_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.AllOn();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            OKButton.IsEnabled = false;
            // Result is set before CloseFlag, so the polling loop in ShowDialogAsync never returns
            // before the result is written.
            Result = DialogResult.OK;
            CloseFlag = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Result = DialogResult.Cancel;
            CloseFlag = true;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // Cancels the dialog once the main page switches to Record display state,
                        // because a channel choice made here would no longer apply.
                        Cancel_Click(null, null);
                    }
                    break;
            }
        }
        private async Task ControlModeChange(Omniace.Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            MainPageViewModel.WriteLogDefault(Omniace.Models.LoggerWrapper.LoggingType.INFO, new Omniace.Models.PageInfo(), "RA3100 ControlMode Change");
            MainPageViewModel.WriteLogDefault(Omniace.Models.LoggerWrapper.LoggingType.INFO, new Omniace.Models.PageInfo(), $" controlMode = {controlMode}");
            // Any control-mode change is logged and then closes the dialog with Cancel.
            Cancel_Click(null, null);
        }
    }
}
