/*
 * Hosts the channel settings for one slot, with two radio buttons that choose channel 1 or 2 and a
 * calibration panel for each channel. The constructor builds the view model, groups the buttons by
 * slot number and initializes both panels with that slot. The Checked handlers save and restore
 * each panel's visibility so that only the selected channel's panel can be shown. Dispose releases
 * the view model and both panels.
 */
using Omniace.ViewModels;
using System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using Windows.UI.Xaml.Input;

using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

// https://go.microsoft.com/fwlink/?LinkId=234236 空白ページのアイテム テンプレートについて

namespace Omniace.UserControls
{
    /// <summary>
    /// UctlChSettingRA30_104 についてのユーザー コントロールです。
    /// </summary>
    public sealed partial class UctlChSettingRA30_104 : UserControl, IDisposable
    {
        private bool disposed = false;
        private Models.FontSizeAdjustmentGroup fontSizeGroup = new Models.FontSizeAdjustmentGroup();
        /// <summary>
        /// Holds each channel's panel visibility while the other channel is selected. Both start
        /// Collapsed, so the first switch to a channel shows its panel collapsed.
        /// </summary>
        private Visibility tmpCALPropatyCh1Visibility = Visibility.Collapsed;
        private Visibility tmpCALPropatyCh2Visibility = Visibility.Collapsed;

        /// <summary>
        /// このコントロールの ViewModel です。
        /// </summary>
        public ViewModels.UctlChSettingRA30_104ViewModel ViewModel;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="mainPageView">MainPage の ViewModel のインスタンス</param>
        /// <param name="slotNo">スロット番号。4ch モードの場合は 0 または 2、それ以外の場合は 0 または 1 を指定してください。</param>
        public UctlChSettingRA30_104(ViewModels.MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            // The view model is set as the container's DataContext and then read back, so bindings
            // and the ViewModel field use the same instance.
            this.mainContainer.DataContext = new UctlChSettingRA30_104ViewModel(mainPageView, slotNo);
            this.ViewModel = this.mainContainer.DataContext as ViewModels.UctlChSettingRA30_104ViewModel;
            this.ViewModel.Dispatcher = this.Dispatcher;

            // Using the slot number as the group name keeps both buttons mutually exclusive within
            // this slot but separate from another slot's buttons.
            this.SelectCh1Button.GroupName = slotNo.ToString();
            this.SelectCh2Button.GroupName = slotNo.ToString();

            if (ViewModel.SelectedChNo == 0) this.SelectCh1Button.IsChecked = true;
            if (ViewModel.SelectedChNo == 1) this.SelectCh2Button.IsChecked = true;

            this.fontSizeGroup.Add(this.MeasurableRangeTextblock);
            this.fontSizeGroup.Add(this.MeasuredValueTextblock);

            // The third argument is the channel index, 0 or 1, matching SelectedChNo.
            this.calPropatyCh1Ctrl.Initialize(mainPageView, slotNo, 0);
            this.calPropatyCh2Ctrl.Initialize(mainPageView, slotNo, 1);
        }

        /// <summary>
        /// 使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            // A second call returns here, so the view model and panels are disposed at most once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.ViewModel.Dispose();

                this.calPropatyCh1Ctrl.Dispose();
                this.calPropatyCh2Ctrl.Dispose();
            }

            this.disposed = true;
        }

        private void SelectCh1Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 0;

            // Saves channel 2's visibility before collapsing it and restores channel 1's saved
            // value. For example, if channel 1 is Visible and channel 2 is selected,
            // tmpCALPropatyCh1Visibility becomes Visible, and selecting channel 1 again shows it.
            this.tmpCALPropatyCh2Visibility = ViewModel.CALPropatyCh2Visibility;
            ViewModel.CALPropatyCh2Visibility = Visibility.Collapsed;
            ViewModel.CALPropatyCh1Visibility = tmpCALPropatyCh1Visibility;
        }

        private void SelectCh2Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 1;

            // Mirrors the channel 1 handler with the roles swapped.
            this.tmpCALPropatyCh1Visibility = ViewModel.CALPropatyCh1Visibility;
            ViewModel.CALPropatyCh1Visibility = Visibility.Collapsed;
            ViewModel.CALPropatyCh2Visibility = tmpCALPropatyCh2Visibility;
        }
    }
}
