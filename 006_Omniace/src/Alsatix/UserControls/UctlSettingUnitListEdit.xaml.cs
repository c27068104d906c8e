/*
 * Edits a unit list through its own view model and closes itself by passing itself to the main
 * view model's RemoveControl. Initialize must run after construction and before any close path,
 * since MainViewModel stays null until then. OK commits the edit before closing; Cancel, a switch
 * to the Record display state and a control mode change all close without committing. Every close
 * path unsubscribes both handlers that Initialize attached.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

// 使用者控制項的範本項目已記錄在 https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingUnitListEdit : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingUnitListEditViewModel ViewModel;

        public UctlSettingUnitListEdit()
        {
            InitializeComponent();
            // Created here so it exists before Initialize passes the main view model to it.
            ViewModel = new UctlSettingUnitListEditViewModel();
        }

        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel.Initialize(mainViewModel);

            // Each call to Initialize adds another subscription, so the close paths must remove
            // both.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Commits the edits before the control is removed; Cancel skips this step and discards
            // them.
            ViewModel.UpdateUnitList();
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        /// <summary>
        /// 當 GUIDisplayState 變為 Record 時，關閉此控制項
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changePropertyName = e.PropertyName;
            switch (changePropertyName)
            {
                case nameof(MainViewModel.GUIDisplayState):
                    switch (MainViewModel.GUIDisplayState)
                    {
                        case MainPageViewModel.GUIDisplayStateEnum.Record:
                            // Reuses the cancel path; the handler ignores its null arguments.
                            CancelBtn_Click(null, null);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Runs the cancel path on this control's dispatcher, so removal and unsubscription
            // happen on its UI thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CancelBtn_Click(null, null);
            });
        }
    }
}
