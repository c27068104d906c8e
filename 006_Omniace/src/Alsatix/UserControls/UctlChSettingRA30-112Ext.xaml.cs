/*
 * Shows a slot's channel extension settings as a dialog, backed by a view model built from the
 * passed extension selection, pattern, enable flag and slot number. The constructor hooks the main
 * view model's property changes and the control-mode event, and CloseDialog unhooks both, detaches
 * the control and hides it. The dialog closes on OK, on Cancel, when recording starts or when the
 * control mode changes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_112Ext : UserControl
    {
        MainPageViewModel mainVM;
        UctlChSettingRA30_112ExtViewModel ViewModel;
        public UctlChSettingRA30_112Ext(MainPageViewModel mainVM, UctlChSettingRA30_112ExtViewModel.ExtSelectEnum extSelect, int extPattern, bool isEnable, int slotNo)
        {
            this.InitializeComponent();
            this.mainVM = mainVM;
            // Both subscriptions stay live until CloseDialog runs, so every way of closing goes
            // through it.
            ViewModel = new UctlChSettingRA30_112ExtViewModel(mainVM, Dispatcher, extSelect, extPattern, isEnable, slotNo);
            mainVM.PropertyChanged += MainViewModel_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // The view model applies the chosen settings before the dialog closes; Cancel skips
            // this step.
            ViewModel.OKBtnClick();
            CloseDialog();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        // ダイアログ開始
        public void OpenDialog()
        {
            // 表示位置設定（原点が中心の座標系）
            this.Margin = new Thickness(1024 / 2 - this.grid.Width / 2, 768 / 2 - this.grid.Height / 2, 0, 0);
            // The margin centres the grid on a 1024x768 area: a 400x300 grid gets left 312 and top
            // 234.
            mainVM.AddControl(this);
            this.Visibility = Visibility.Visible;
        }

        // ダイアログ終了
        public void CloseDialog()
        {
            // Handlers are removed first so later events no longer reach a removed dialog.
            mainVM.PropertyChanged -= MainViewModel_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            mainVM.RemoveControl(this);
            this.Visibility = Visibility.Collapsed;
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the GUIDisplayState change is handled; other property names are ignored.
            switch (e.PropertyName)
            {
                case nameof(mainVM.GUIDisplayState):
                    // 記録開始時は閉じる
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CloseDialog();
                    }
                    break;
            }
        }

        // 制御モード変更
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // GUIスレッドで実行
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // ダイアログを閉じる
                CloseDialog();
            });
        }
    }
}
