/*
 * Hosts a grid for editing value conversions on a slot's channel list, backed by a view model
 * built from the parent page's view model, this control's dispatcher, the slots array, a slot
 * number and a flag. Disposing the control disposes that view model once, and combo box cells open
 * their drop-down as soon as editing starts.
 */
namespace Omniace.UserControls
{
    using Microsoft.Toolkit.Uwp.UI.Controls;
    using Omniace.ViewModels;
    using System;
    using Windows.UI.Xaml.Controls;

    public sealed partial class UctlSettingChListConvertValue : UserControl, IDisposable
    {
        /// <summary>
        /// Set after the first dispose so later Dispose calls return early and the view model is
        /// disposed only once.
        /// </summary>
        private bool disposed = false;

        public UctlSettingChListConvertValueViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainPageView">
        /// 親画面
        /// </param>
        public UctlSettingChListConvertValue(MainPageViewModel mainPageView, Models.Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();

            // ViewModel is assigned only after InitializeComponent, so it is still null while
            // InitializeComponent runs.
            this.ViewModel = new UctlSettingChListConvertValueViewModel(mainPageView, this.Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        #region 単位データグリッドのDataGridComboBoxColumnのPreparingCellForEditイベント処理

        /// <summary>
        /// 単位データグリッドのDataGridComboBoxColumnのPreparingCellForEditイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridConvertValue_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Opening the drop-down right away shows the choices without a second click; other
            // editing elements are left unchanged.
            if (e.EditingElement is ComboBox)
            {
                ((ComboBox)e.EditingElement).IsDropDownOpen = true;
            }
        }
        #endregion

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // With disposing true, as Dispose() always passes, the view model is released before
            // the flag is set.
            if (disposing)
            {
                // Dispose managed resources.
                this.ViewModel.Dispose();
            }

            // Note disposing has been done.
            disposed = true;
        }
    }
}
