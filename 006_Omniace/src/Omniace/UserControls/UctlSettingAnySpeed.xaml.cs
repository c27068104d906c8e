/*
 * A dialog for setting a printer speed value, with its own view model and an input box both tied
 * to the main view model. Opening registers the control with the main view model and shows it, and
 * closing hides and unregisters it. OK applies the view model's changes before closing, while
 * Cancel only closes. The dialog also closes itself when the main display switches to Record or
 * when the recorder's control mode changes.
 */
using System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System.Threading.Tasks;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingAnySpeed : UserControl
    {
        // 总场和虚拟键盘模式值
        MainPageViewModel MainVM;
        // 该窗体的属性
        public UctlSettingAnySpeedViewModel ViewModel;

        public UctlSettingAnySpeed(MainPageViewModel mainVM)
        {
            this.InitializeComponent();
            this.MainVM = mainVM;
            this.ViewModel = new UctlSettingAnySpeedViewModel(
                mainVM,
                this.Dispatcher
                );
            this.PrinterAnySpeedValueInputBox.Setup(
                mainVM,
                UctlInputValueBox.JogdialMode.Both
                );
            // These two subscriptions let outside state changes close the dialog while it is open.
            this.MainVM.PropertyChanged += this.MainViewModel_PropertyChanged;
            this.MainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
        }

        // 按下“OK”按钮
        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only OK commits through the view model, and it does so before the dialog closes.
            this.ViewModel.OKBtnClick();
            this.CloseDialog();
        }
        // 按下“CANCEL”按钮
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
        }


        // 打开本对话框
        public void OpenDialog()
        {
            // CloseDialog undoes these two steps in reverse order.
            this.MainVM.AddControl(this);
            this.Visibility = Visibility.Visible;
        }
        // 关闭本对话框
        public void CloseDialog()
        {
            this.Visibility = Visibility.Collapsed;
            this.MainVM.RemoveControl(this);
        }

        // 用于监听总场变化
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string propName = e.PropertyName;
            switch (propName)
            {
                //GUIDisplayState
                case "GUIDisplayState":
                    // Only the Record state closes the dialog.
                    if (this.MainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        this.CloseDialog();
                    }
                    break;
            }
        }

        // 切换模式
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Closing is queued on this control's dispatcher because UI properties such as
            // Visibility must be set on the UI thread.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.CloseDialog();
            });
        }
    }
}
