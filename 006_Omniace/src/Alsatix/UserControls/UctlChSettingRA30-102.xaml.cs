/*
 * Shows one slot's channel selector: the constructor builds a view model from the main page view
 * model and slot number, then checks whichever of four radio buttons matches the view model's
 * zero-based selected channel. The Checked handlers write the chosen index back, so the buttons
 * and SelectedChNo stay in step both ways. The constructor also keeps the main view model's RA3100
 * event object and registers two text blocks for font size changes. Dispose releases the view
 * model once.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Events;
using System;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Media.SpeechSynthesis;
using Windows.Media.Playback;
using Windows.Media.Core;
namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_102 : UserControl, IDisposable
    {

        public Omniace.ViewModels.UctlChSettingRA30_102ViewModel ViewModel;
        public Omniace.ViewModels.MainPageViewModel mainVM;
        public Omniace.Models.RA3100Event rA3100Event;
        private bool disposed = false;
        Omniace.Models.FontSizeAdjustmentGroup fontSizeGroup = new Omniace.Models.FontSizeAdjustmentGroup();

        public UctlChSettingRA30_102(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();
            this.mainContainer.DataContext = new Omniace.ViewModels.UctlChSettingRA30_102ViewModel(mainPageView, slotNo);
            // The cast reads back the object assigned on the line above, so ViewModel is never
            // null at this point.
            this.ViewModel = this.mainContainer.DataContext as Omniace.ViewModels.UctlChSettingRA30_102ViewModel;
            this.ViewModel.Dispatcher = this.Dispatcher;

            // Using the slot number as the group name keeps radio buttons of different slot
            // controls from unchecking one another.
            SelectCh1Button.GroupName = slotNo.ToString();
            SelectCh2Button.GroupName = slotNo.ToString();
            SelectCh3Button.GroupName = slotNo.ToString();
            SelectCh4Button.GroupName = slotNo.ToString();
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == 0);
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == 1);
            SelectCh3Button.IsChecked = (ViewModel.SelectedChNo == 2);
            SelectCh4Button.IsChecked = (ViewModel.SelectedChNo == 3);

            this.mainVM = mainPageView;
            // Throws if MainControl or RA3100 is null on the main view model.
            this.rA3100Event = mainVM.MainControl.RA3100.RA3100Event;

            //フォント変更可能な TextBlockを登録
            fontSizeGroup.Add(this.MeasurableRangeTextblock);
            fontSizeGroup.Add(this.MeasuredValueTextblock);
        }

        #region Event
        private void SelectCh1Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Indexes are zero-based, so the first button stores 0 and the fourth stores 3,
            // matching the checks in the constructor.
            this.ViewModel.SelectedChNo = 0;
        }

        private void SelectCh2Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = 1;
        }

        private void SelectCh3Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = 2;
        }

        private void SelectCh4Button_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = 3;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// After the first call, the disposed flag makes further calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 後始末時の実際の処理をする。
        /// </summary>
        /// <param name="disposing">
        /// Disposeメソッドから呼ばれた場合はtrueが渡される。
        /// </param>
        private void Dispose(bool disposing)
        {
            // 後始末が既に行われていた場合は何もしない
            if (disposed)
            {
                return;
            }

            // Dispose(bool) is private and only called with true, so the view model is always
            // released on the first call.
            if (disposing)
            {
                //後始末を行う
                this.ViewModel.Dispose();
            }

            //最後に、自分が後始末を終えたことを示すフラグを立てる
            disposed = true;
        }
        #endregion
    }
}
