/*
 * Shows a modal panel for choosing a display scale item and waits for the user's choice.
 * ShowSelectItemPanelAsync marks the given index on the view model, adds this control to the main
 * page, and polls the view model's CloseFlg until it becomes true. It then removes the control and
 * returns the view model's SelectResult. A switch of the main page to the Record display state, or
 * a recorder control mode change, calls CancelSelectItem on the view model. UI work goes through
 * the Dispatcher, while the wait loop runs on a pool thread.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingYTDisplayScale : UserControl, IDisposable
    {
        /// <summary>
        /// Host page view model: it adds and removes this panel and raises the display state
        /// changes watched below.
        /// </summary>
        private MainPageViewModel mainVM;

        public UctlSettingYTDisplayScaleViewModel ViewModel;

        public UctlSettingYTDisplayScale(
            MainPageViewModel mainPageViewModel)
        {
            this.mainVM = mainPageViewModel;
            this.ViewModel = new UctlSettingYTDisplayScaleViewModel();

            this.mainVM.PropertyChanged += MainViewModel_PropertyChanged;
            this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            this.InitializeComponent();
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only GUIDisplayState is handled; any other property name is ignored.
            switch (e.PropertyName)
            {
                case nameof(mainVM.GUIDisplayState):
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        ViewModel.CancelSelectItem();
                    }
                    break;
            }
        }

        /// <summary>
        /// Dispatching keeps the view model change on the UI thread, whichever thread raises the
        /// control mode event.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // UIスレッドで実行
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                this.ViewModel.CancelSelectItem();
            });
        }

        public async Task<UctlSettingYTDisplayScaleViewModel.Result> ShowSelectItemPanelAsync(int selectIndex)
        {
            UctlSettingYTDisplayScaleViewModel.Result result = new UctlSettingYTDisplayScaleViewModel.Result();
            if (this.mainVM != null)
            {
                // 開く
                await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    // The index is set before CheckItem, so the check mark is applied to the item
                    // passed in.
                    this.ViewModel.SelectedIndex = selectIndex;
                    this.ViewModel.CheckItem(); // チェック反映
                    this.mainVM.AddControl(this);
                    this.Focus(FocusState.Programmatic); // 背後ボタンのフォーカスアウト抑止
                    // The flag is reset inside the same dispatched block that shows the panel, so
                    // a true value left from an earlier showing cannot end the wait loop below at
                    // once.
                    this.ViewModel.CloseFlg = false;
                });

                // 画面が閉じるまで待機
                await Task.Run(async () =>
                {
                    // There is no timeout; the method stays here until something sets CloseFlg to
                    // true.
                    while (!this.ViewModel.CloseFlg)
                    {
                        await Task.Delay(100);
                    }
                });

                // 閉じる
                await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    this.mainVM.RemoveControl(this);
                });

                result.SelectIndex = this.ViewModel.SelectResult.SelectIndex;
                result.ResultType = this.ViewModel.SelectResult.ResultType;
                return this.ViewModel.SelectResult;
            }
            else
            {
                // With no main view model the panel is never shown, and the method returns at once
                // without waiting.
                result.SelectIndex = 0;
                result.ResultType = UctlSettingYTDisplayScaleViewModel.Result.ResultTypeEnum.Error;
                return this.ViewModel.SelectResult;
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
