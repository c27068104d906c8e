/*
 * Channel settings for one slot: the constructor builds the view model from the main page view
 * model and slot number, gives it this control's dispatcher, and checks the radio button matching
 * its selected channel, while each button's Checked handler writes 0 or 1 back to it. Dispose
 * releases the view model once.
 */
using System;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls;
public sealed partial class UctlChSettingRA30_107 : UserControl, IDisposable
{
    private bool disposed;

    private FontSizeAdjustmentGroup fontSizeGroup = new FontSizeAdjustmentGroup();

    public UctlChSettingRA30_107ViewModel ViewModel;

    public UctlChSettingRA30_107(MainPageViewModel mainPageView, int slotNo)
    {
        InitializeComponent();

        this.mainContainer.DataContext = new UctlChSettingRA30_107ViewModel(mainPageView, slotNo);
        // Reading the view model back from DataContext makes ViewModel and the bound context the
        // same instance.
        this.ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_107ViewModel;
        ViewModel.Dispatcher = Dispatcher;

        // ラジオボタンのグループ名をスロットNoにして、スロット内での排他を行えるようにする（スロットを越えて排他になるのを防ぐ）
        SelectCh1Button.GroupName = slotNo.ToString();
        SelectCh2Button.GroupName = slotNo.ToString();

        // 選択チャンネルのラジオボタンをOnにする
        if (ViewModel.SelectedChNo == 0) this.SelectCh1Button.IsChecked = true;
        // A SelectedChNo other than 0 or 1 leaves both buttons unchecked.
        if (ViewModel.SelectedChNo == 1) this.SelectCh2Button.IsChecked = true;

        // 文字サイズ調整の対象を設定
        this.fontSizeGroup.Add(MeasurableRangeTextblock);
        this.fontSizeGroup.Add(MeasuredValueTextblock);
    }

    public void Dispose()
    {
        Dispose(true);
    }

    private void Dispose(bool disposing)
    {
        // The flag turns repeated Dispose calls into no-ops, so ViewModel.Dispose runs at most
        // once.
        if (this.disposed) return;

        if (disposing)
        {
            ViewModel.Dispose();
        }

        this.disposed = true;
    }

    private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
    {
        ViewModel.SelectedChNo = 0;
    }

    private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
    {
        ViewModel.SelectedChNo = 1;
    }
}
