/*
 * Builds the two-channel settings panel for one slot. It binds a slot-specific view model to
 * mainContainer and groups the channel radio buttons per slot. The buttons are preselected from
 * the view model's SelectedChNo, and later clicks write the choice back. Only the range and
 * measured-value text blocks share a font-size group, and Dispose releases the view model once.
 */
using System;
using Windows.Graphics.Display;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_101 : UserControl, IDisposable
    {
        #region Private フィールド

        /// <summary>
        /// Lets only the first Dispose call reach the view model; repeated calls return
        /// immediately.
        /// </summary>
        bool disposed = false;

        private FontSizeAdjustmentGroup fontSizeGroup = new FontSizeAdjustmentGroup();   // フォントサイズ調整グループ

        #endregion

        #region Public プロパティ

        public UctlChSettingRA30_101ViewModel ViewModel;

        #endregion
        #region Public メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChSettingRA30_101(MainPageViewModel mainPageView, int slotNo)
        {
            InitializeComponent();

            // Reading the view model back from DataContext keeps the field and the binding source
            // the same object.
            mainContainer.DataContext = new UctlChSettingRA30_101ViewModel(mainPageView, slotNo);
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_101ViewModel;
            ViewModel.Dispatcher = Dispatcher;                  // ディスパッチャーセット（ViewModel→Viewの画面更新を正常化）


            // Using the slot number as GroupName confines mutual exclusion to this slot's two
            // buttons, so panels for other slots keep their own selection.
            this.SelectCh1Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用
            this.SelectCh2Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用

            // Must run after ViewModel is assigned, since checking a button invokes a handler that
            // sets SelectedChNo. Any value besides 0 or 1 checks neither button.
            if (ViewModel.SelectedChNo == 0) this.SelectCh1Button.IsChecked = true;     // 1chのRadioButtonを押して
            if (ViewModel.SelectedChNo == 1) this.SelectCh2Button.IsChecked = true;     // 2chのRadioButtonを押して


            this.fontSizeGroup.Add(this.MeasurableRangeTextblock);          // 測定範囲
            this.fontSizeGroup.Add(this.MeasuredValueTextblock);            // 測定値
        }

        /// <summary>
        /// Disposeパターン
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Disposeパターン
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)  // マネージ オブジェクトの破棄処理
            {
                // Runs only on the disposing path, which the public Dispose always takes.
                ViewModel.Dispose();
            }


            disposed = true;
        }

        #endregion
        #region private メソッド

        /// <summary>
        /// RadioButton Click処理: 1ChSelect
        /// </summary>
        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            // The first button maps to channel index 0.
            ViewModel.SelectedChNo = 0;                 // 設定機能を切り替えるにあたって、objTxtキー用として、ベースクラスで必要
        }
        /// <summary>
        /// RadioButton Click処理: 2ChSelect
        /// </summary>
        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 1;                 // 設定機能を切り替えるにあたって、objTxtキー用として、ベースクラスで必要
        }

        #endregion
    }
}
