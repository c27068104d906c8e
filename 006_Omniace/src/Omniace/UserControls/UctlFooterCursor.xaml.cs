using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlFooterCursor : UserControl
    {

        #region フィールド

        /// <summary>
        /// The page's view model, inherited as DataContext (as UctlFooterMenu), so the x:Bind
        /// bindings read it when they initialize.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;
        BitmapImage cA = new BitmapImage(new Uri("ms-appx:///image/cursor-a.png"));
        BitmapImage cB = new BitmapImage(new Uri("ms-appx:///image/cursor-b.png"));
        BitmapImage cA_B = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b.png"));

        BitmapImage cA_off = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
        BitmapImage cB_off = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
        BitmapImage cA_B_off = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));

        #endregion フィールド

        #region プロパティ

        #endregion プロパティ

        #region イベント定義

        #endregion イベント定義

        #region コンストラクタ

        public UctlFooterCursor()
        {
            this.InitializeComponent();
        }

        #endregion コンストラクタ

        #region メソッド
        /// <summary>
        /// Each call adds another ControlModeChange handler, so call this once per control.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            viewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            // Sets the starting state, because the event only reports later mode changes. The
            // cursor panel shows only in RandD mode.
            this.CursorPanel.Visibility = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD ? Visibility.Visible : Visibility.Collapsed;
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The mode event may be raised off the UI thread, and Visibility must be set on the
            // dispatcher thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // Reads the current ControlMode rather than the argument, so the panel follows
                    // the latest mode even if queued updates run late.
                    this.CursorPanel.Visibility = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD ? Visibility.Visible : Visibility.Collapsed;
                }
                );

        }

        #endregion メソッド
    }
}
