/*
 * Hosts an advanced channel-settings view whose view model is built by Initialize from the main
 * page view model, a slot number and a channel number, then set as the DataContext of
 * mainContainer. Initialize must run before ViewModel is usable. The close button raises Closed,
 * and Dispose releases the view model once.
 */
using Prism.Commands;
using System;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_104Advanced : UserControl, IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Stays null until Initialize runs, which Dispose tolerates through its null-conditional
        /// call.
        /// </summary>
        public ViewModels.UctlChSettingRA30_104AdvancedViewModel ViewModel;

        public event EventHandler Closed;

        public UctlChSettingRA30_104Advanced()
        {
            this.InitializeComponent();
        }

        //IDisposable.Dispose()実装
        public void Dispose()
        {
            //Disposeメソッドから処理する
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the view model is disposed at most once.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                //メモリリークを防ぐためViewModelのDisposeを呼ぶ
                ViewModel?.Dispose();
            }

            //dispose済みの設定
            this.disposed = true;
        }

        //Initializeメソッド(引数あり、乱用厳禁)
        //オーバーロードメソッドInitializeが呼ばれなかった場合、初期化は行われない。
        public void Initialize(ViewModels.MainPageViewModel mainPageView, int slotNo, int chNo)
        {
            //初期化
            InitializeComponent();

            //DataContextの設定
            mainContainer.DataContext = new ViewModels.UctlChSettingRA30_104AdvancedViewModel(
                mainPageViewModel: mainPageView,
                slotNo: slotNo,
                chNo: chNo
            );

            //ViewModelの取得
            ViewModel = mainContainer.DataContext as ViewModels.UctlChSettingRA30_104AdvancedViewModel;
            // The cast cannot yield null here because the same type was just assigned.
            ViewModel.Dispatcher = this.Dispatcher;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Listeners receive the clicked button as sender, not this control.
            Closed?.Invoke(sender, new EventArgs());
        }
    }
}
