/*
 * A per-slot channel-settings panel whose view model is built from the main page view model and a
 * slot number and becomes the data context of mainContainer. Four radio buttons mirror the view
 * model's zero-based SelectedChNo: the constructor sets their initial state, and each Checked
 * handler writes its index back. Dispose passes disposal on to the view model at most once.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Modules;
using Omniace.ViewModels;
using Windows.UI.Xaml.Documents;


// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_113 : UserControl, IDisposable
    {
        private bool disposed = false;
        public UctlChSettingRA30_113ViewModel ViewModel;      // メインメニュー用(Cmd,Chk対象外)ViewModel
        public MainPageViewModel mainVM;
        public Omniace.Models.RA3100Event rA3100Event;
        private Models.FontSizeAdjustmentGroup fontSizeGroup = new Models.FontSizeAdjustmentGroup();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChSettingRA30_113(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            // The view model is created here and read back through the DataContext, so bindings
            // inside mainContainer and code-behind use the same instance.
            mainContainer.DataContext = new UctlChSettingRA30_113ViewModel(mainPageView, slotNo);
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_113ViewModel;
            ViewModel.Dispatcher = this.Dispatcher;

            // ラジオボタンのグループ名にスロット番号を設定
            SelectCh1Button.GroupName = slotNo.ToString();
            // Radio buttons sharing a GroupName are mutually exclusive, so naming the group after
            // the slot keeps each slot's four buttons independent when several of these controls
            // are shown.
            SelectCh2Button.GroupName = slotNo.ToString();
            SelectCh3Button.GroupName = slotNo.ToString();
            SelectCh4Button.GroupName = slotNo.ToString();

            // ラジオボタンの初期状態を設定
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == 0);
            // Only the button matching SelectedChNo is checked, e.g. 2 checks Ch3; a value outside
            // 0–3 leaves none checked.
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == 1);
            SelectCh3Button.IsChecked = (ViewModel.SelectedChNo == 2);
            SelectCh4Button.IsChecked = (ViewModel.SelectedChNo == 3);




            //メインウィンドウのViewModel
            mainVM = mainPageView;
            // Requires mainVM.MainControl.RA3100 to be set before construction; a null along this
            // chain throws here.
            rA3100Event = mainVM.MainControl.RA3100.RA3100Event;
            fontSizeGroup.Add(MeasurableRangeTextblock);
            fontSizeGroup.Add(MeasuredValueTextblock);
        }
        public void Dispose()
        {
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            // The flag makes repeated calls no-ops, so ViewModel.Dispose runs at most once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // ViewModelのチェンネルの色変更Windowクローズ
                ViewModel.Dispose();
            }
            disposed = true;
        }

        /// <summary>
        /// ラジオボタンChk制御
        /// </summary>
        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            // Only Checked is handled: checking another button in the group overwrites
            // SelectedChNo, so no Unchecked handling is needed.
            ViewModel.SelectedChNo = 0; // ch1を選択
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 1; // ch2を選択
        }

        private void SelectCh3Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 2; // ch3を選択
        }

        private void SelectCh4Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 3; // ch4を選択
        }

    }
}
