/*
 * Forwards pivot button clicks to subscribers through an event, only while the control is visible
 * in the Setting display state, and sets the memory preset active-position flag on a right-tap.
 */
using Omniace.Models;
using static Omniace.Models.RA3100RecordParameter;
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkID=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKiroku
    {

        public void PivotButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks while hidden or in any other display state are dropped.
            if (this.Visibility == Visibility.Visible && MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Setting)
            {
                // The null-conditional call skips raising when nothing has subscribed.
                PivotSelectedIndexChange?.Invoke(this, new EventArgs() );
            }
        }

        /// <summary>
        /// メモリプリセットが右クリックされた時に行う処理を記したイベントハンドラ。
        /// </summary>
        /// <param name="sender">メモリプリセットボタン。</param>
        /// <param name="e">イベントにより発生した情報。</param>
        public void PresetButton_RightTapped(object sender, Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            // The sender is not inspected, so every preset button sets the same flag.
            ViewModel.MemoryPresetIsActivePosi = true;
        }

        public event EventHandler PivotSelectedIndexChange;
    }
}
