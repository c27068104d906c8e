/*
 * Builds the channel settings panel for one slot. The constructor creates a view model for that
 * slot and binds it to the main container. It gives the view model the control's dispatcher and
 * sets the two channel radio buttons from the view model's SelectedChNo. Checking either button
 * writes 0 or 1 back to the view model. Dispose passes disposal on to the view model once.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Omniace.ViewModels;
using Windows.UI;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Core;
using System;
using Omniace.Models;
using Windows.ApplicationModel.Core;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_106 : UserControl, IDisposable
    {
        private bool disposed = false;
        public UctlChSettingRA30_106ViewModel ViewModel;
        // フォントサイズ調整するときのグループ。このグループの中のコントロールはすべて同じ割合で変える
        readonly FontSizeAdjustmentGroup fontSizeGroup = new FontSizeAdjustmentGroup();

        public UctlChSettingRA30_106(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            //VewModelの作成とDataContextへ接続
            mainContainer.DataContext = new UctlChSettingRA30_106ViewModel(mainPageView, slotNo);
            // The `as` cast returns the instance created on the line above, so ViewModel is not
            // null here.
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_106ViewModel;

            // メインのUIスレッドであるDispatcherをセットする
            ViewModel.Dispatcher = this.Dispatcher;

            // The slot number is used as the group name so each slot's pair of buttons is
            // exclusive only within itself. A shared name would let checking one slot's button
            // uncheck another slot's.
            SelectCh1Button.GroupName = slotNo.ToString();
            SelectCh2Button.GroupName = slotNo.ToString();
            // A SelectedChNo other than 0 or 1 leaves both buttons unchecked.
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == 0);
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == 1);

            // フォントサイズ調整グループに入れる
            fontSizeGroup.Add(MeasurableRangeTextblock);
            fontSizeGroup.Add(MeasuredValueTextblock);
        }

        /// <summary>
        /// このUserControlが不要になったときにマウマネージやイベントハンドラが解放できるようにする
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// このUserControlが不要になったときにマウマネージやイベントハンドラが解放できるようにする
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Repeat calls do nothing, so ViewModel.Dispose runs at most once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // ViewModelのDispose()を呼んでViewModelで使っているマネージが解放できるようにする
                ViewModel.Dispose();
            }

            disposed = true; // 解放したことを記録する
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 0;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            //ViewModelに2CH版でどっちが選択されているか？を設定してUIの色を変える。
            ViewModel.SelectedChNo = 1;
        }
    }
}
