/*
 * Shows and edits the channel selection for one slot. The constructor builds a view model from the
 * parent view model and slot number, sets it as the container's data context and gives it this
 * control's dispatcher. The two channel buttons share a group name taken from the slot number, and
 * checking either one writes its zero-based channel number into the view model. Two text blocks
 * join a font-size adjustment group, and disposing releases the view model once.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_103 : UserControl, IDisposable
    {
        /// <summary>
        /// Makes repeat calls to Dispose(bool) return early, so the view model is disposed at most
        /// once.
        /// </summary>
        bool disposed = false;

        public UctlChSettingRA30_103ViewModel ViewModel;

        /// <summary>
        /// フォントサイズ調整設定
        /// </summary>
        private Models.FontSizeAdjustmentGroup fontSizeGroup = new Models.FontSizeAdjustmentGroup();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainPageView">親要素</param>
        /// <param name="slotNo">対象スロット番号</param>
        public UctlChSettingRA30_103(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            this.mainContainer.DataContext = new UctlChSettingRA30_103ViewModel(mainPageView, slotNo);
            this.ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_103ViewModel;
            this.ViewModel.Dispatcher = this.Dispatcher;

            // Using the slot number as the group name keeps each slot's pair of buttons apart from
            // other slots' buttons.
            this.SelectCh1Button.GroupName = slotNo.ToString();
            this.SelectCh2Button.GroupName = slotNo.ToString();

            // Any SelectedChNo other than 0 or 1 leaves both buttons unchecked.
            if (this.ViewModel.SelectedChNo == 0)
            {
                this.SelectCh1Button.IsChecked = true;
            }
            if (this.ViewModel.SelectedChNo == 1)
            {
                this.SelectCh2Button.IsChecked = true;
            }

            fontSizeGroup.Add(MeasurableRangeTextblock);
            fontSizeGroup.Add(MeasuredValueTextblock);

        }

        /// <summary>
        /// 離脱
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// 離脱
        /// </summary>
        /// <param name="disposing">falseの時はデストラクタから呼ばれる</param>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // When disposing is false, the view model is left alone and only the flag is set.
            if (disposing)
            {
                this.ViewModel.Dispose();
            }

            this.disposed = true;
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            // Channel numbers are zero-based, so button 1 maps to 0 and button 2 to 1.
            ViewModel.SelectedChNo = 0;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 1;
        }

    }

}
