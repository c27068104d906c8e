/*
 * Binds a slot-specific two-channel settings view model to mainContainer and gives the panel's two
 * channel radio buttons a per-slot group. Clicking a button writes its zero-based channel index to
 * the view model. Unlike a full preselection, the constructor does not check either button from
 * SelectedChNo. Dispose releases the view model on the first call only.
 */
using System;
using Windows.UI;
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
using Omniace.Models;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSetting_Q52000 : UserControl, IDisposable
    {
        #region Private フィールド

        /// <summary>
        /// Becomes true after the first Dispose so repeated calls do nothing.
        /// </summary>
        bool disposed = false;

        #endregion

        #region Public プロパティ

        public UctlChSetting_Q52000ViewModel ViewModel;

        #endregion
        #region Public メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChSetting_Q52000(MainPageViewModel mainPageView, int slotNo)
        {
            InitializeComponent();

            // The view model is bound, then read back as ViewModel, so both refer to one instance;
            // the Dispatcher must be set on it after this.
            mainContainer.DataContext = new UctlChSetting_Q52000ViewModel(mainPageView, slotNo);
            ViewModel = mainContainer.DataContext as UctlChSetting_Q52000ViewModel;
            ViewModel.Dispatcher = Dispatcher;                  // ディスパッチャーセット（ViewModel→Viewの画面更新を正常化）


            // With the slot number as GroupName (slot 2 gives "2"), the two buttons exclude each
            // other but not the buttons of other slots' panels.
            this.SelectCh1Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用
            this.SelectCh2Button.GroupName = slotNo.ToString();                         // 1～8チャンネル選択ボタン用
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
                // Disposes the view model this control created in its constructor.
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
            // Selecting the first channel stores index 0; the second stores 1.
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
