/*
 * Builds the two-channel settings panel for one slot. The constructor creates a view model for the
 * slot and makes it the binding source of mainContainer. It then keeps the channel radio buttons
 * and the view model's SelectedChNo in step in both directions. The sampling-rate, range and
 * measured-value text blocks are registered in one font-size adjustment group, and Dispose
 * releases the view model once.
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
    public sealed partial class UctlChSettingRA120_106 : UserControl, IDisposable
    {
        #region Private フィールド

        /// <summary>
        /// Set by the first Dispose call, so later calls return early and the view model is
        /// disposed at most once.
        /// </summary>
        bool disposed = false;

        private FontSizeAdjustmentGroup fontSizeGroup = new FontSizeAdjustmentGroup();   // フォントサイズ調整グループ

        #endregion
        #region Public プロパティ

        public UctlChSettingRA120_106ViewModel ViewModel;

        #endregion
        #region Public メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChSettingRA120_106(MainPageViewModel mainPageView, int slotNo)
        {
            InitializeComponent();

            // The view model is bound first and then read back, so ViewModel and the binding
            // source are the same instance; the as-cast cannot yield null here because the object
            // was just assigned.
            mainContainer.DataContext = new UctlChSettingRA120_106ViewModel(mainPageView, slotNo);
            ViewModel = mainContainer.DataContext as UctlChSettingRA120_106ViewModel;
            ViewModel.Dispatcher = Dispatcher;                  // ディスパッチャーセット（ViewModel→Viewの画面更新を正常化）


            // RadioButtons that share a GroupName are mutually exclusive, so keying the group on
            // the slot number (slot 3 gives group "3") keeps each slot's panel separate when
            // several are on screen.
            this.SelectCh1Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用
            this.SelectCh2Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用

            // Preselects the button for the current channel. ViewModel must already be set because
            // the Checked handlers write to it, and a SelectedChNo other than 0 or 1 leaves both
            // buttons unchecked.
            if (ViewModel.SelectedChNo == 0) this.SelectCh1Button.IsChecked = true;     // 1chのRadioButtonを押して
            if (ViewModel.SelectedChNo == 1) this.SelectCh2Button.IsChecked = true;     // 2chのRadioButtonを押して


            // All five text blocks added here belong to one group, so their font sizes are
            // adjusted together.
            this.fontSizeGroup.Add(this.SamplingRateTitle);                 // サンプリングレートタイトル
            this.fontSizeGroup.Add(this.SamplingRate);                      // サンプリングレート
            this.fontSizeGroup.Add(this.SamplingRateUnitText);              // サンプリングレートの単位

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
            // Channel indices are zero-based, so the first button writes 0 and the second writes
            // 1.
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
