/*
 * Shows a channel settings popup centred on a 1024x768 area and lets a caller await its result
 * array. OpenDialogAsync registers and shows the control, then polls a shared close flag. OK,
 * Cancel, a switch of the GUI display state to Record, or a control mode change each set the
 * result and call CloseDialog. CloseDialog hides and unregisters the control, detaches both event
 * handlers, then sets the flag that ends the wait.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;


// ユーザー コントロールのアイテム テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_108Other : UserControl
    {
        private MainPageViewModel mainVM;
        private UctlSettingChListRA30_108OtherViewModel ViewModel;

        /// <summary>
        /// Written by CloseDialog and read by the polling loop in OpenDialogAsync on a thread-pool
        /// thread.
        /// </summary>
        private bool closeFlag = false;
        /// <summary>
        /// Set before every CloseDialog call and returned by OpenDialogAsync; the cancel paths give
        /// false followed by four nulls.
        /// </summary>
        private object[] result;


        public UctlSettingChListRA30_108Other(MainPageViewModel mainVM, ModuleRA30_108Channel channel, bool isEnable)
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs UctlSettingChListRA30 in");
            this.InitializeComponent();
            this.mainVM = mainVM;
            // Both subscriptions made here are removed in CloseDialog.
            ViewModel = new UctlSettingChListRA30_108OtherViewModel(mainVM, channel, Dispatcher, isEnable);
            mainVM.PropertyChanged += MainViewModel_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
        }

#region イベントハンドラ
        private async void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs OKBtn_Click in");

            // The array comes from the view model, and CloseDialog runs only after it is ready.
            result = await ViewModel.OKBtnClick();
            CloseDialog();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs CancelBtn_Click in");

            result = new object[] { false, null, null, null, null };
            CloseDialog();
        }
#endregion

#region ダイアログ制御
        public async Task<object[]> OpenDialogAsync()
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs OpenDialogAsync in");

            // Reset so that the loop below waits for this opening's close.
            closeFlag = false;

            // グリッドサイズを基に開始位置を計算
            double marginLeft = 1024.0 / 2 - this.grid.Width / 2;
            // Centres the grid: a 400x300 grid gives a left margin of 512-200=312 and a top margin
            // of 384-150=234.
            double marginTop = 768.0 / 2 - this.grid.Height / 2;

            // 表示位置、表示サイズを設定
            this.Margin = new Thickness(marginLeft, marginTop, 0, 0);

            // コントロール一覧に登録
            mainVM.AddControl(this);

            this.Visibility = Visibility.Visible;

            // The flag is checked every 100 ms, so the result can be returned up to about 100 ms
            // after closing.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (closeFlag == true) break;
                    
                    await Task.Delay(100);
                }
            });

            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs OpenDialogAsync out");
            return result;
        }

        public void CloseDialog()
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs CloseDialog in");

            // コントロール一覧から削除
            mainVM.RemoveControl(this);
            this.Visibility = Visibility.Collapsed;

            // イベントハンドラ解除
            mainVM.PropertyChanged -= MainViewModel_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;

            // Set last, so the waiting caller resumes only after the handlers are detached.
            closeFlag = true;
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs MainViewModel_PropertyChanged in");

            switch (e.PropertyName)
            {
                case nameof(mainVM.GUIDisplayState):
                    // Only the Record state closes the dialog; other display states leave it open.
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        result = new object[] { false, null, null, null, null };
                        CloseDialog();
                    }
                    break;
                default:
                    break;
            }
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            Debug.WriteLine("UctlSettingChListRA30_108Other.xaml.cs ControlModeChange in");

            // Runs the close through the Dispatcher because CloseDialog changes Visibility and the
            // main control list.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                result = new object[] { false, null, null, null, null };
                CloseDialog();
            });
        }
        #endregion
    }
}
