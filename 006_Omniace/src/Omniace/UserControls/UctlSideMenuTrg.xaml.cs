/*
 * A UWP user control whose Initialize hands one MainPageViewModel to each of five named child
 * elements declared in its XAML, while its ViewModel property reads DataContext and yields null
 * when that is not a MainPageViewModel.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuTrg : UserControl
    {
        /// <summary>
        /// ビューモデル <see cref="MainPageViewModel"/>
        /// </summary>
        public MainPageViewModel ViewModel => this.DataContext as MainPageViewModel;


        public UctlSideMenuTrg()
        {
            // Must run before Initialize, because it creates the named child elements that
            // Initialize calls into.
            this.InitializeComponent();
        }

        /// <summary>
        /// The view model is only forwarded to the children and is not stored on this control.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            Memory.Initialize(viewModel);
            MemoryCh.Initialize(viewModel);

            Start.Initialize(viewModel);
            Stop.Initialize(viewModel);
            MemoryBlock.Initialize(viewModel);
        }
    }
}
