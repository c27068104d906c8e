/*
 * Connects a graph-settings view model to the main page view model and redraws the GraphPreview
 * canvas whenever that view model publishes an invalidate request.
 */
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.ViewModels;
using Prism.Events;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Interop;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingGraph : UserControl
    {
        UctlSettingGraphViewModel ViewModel = new UctlSettingGraphViewModel();
        MainPageViewModel MainViewModel;

        public UctlSettingGraph()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called once after construction; until then no redraw requests reach the preview.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel.Initialize(mainViewModel, Dispatcher);

            // Passing true keeps a strong reference to the handler, so the subscription lives as
            // long as the event aggregator.
            ViewModel.GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Subscribe(GraphPreviewInvalidate, true);
        }

        void GraphPreviewInvalidate()
        {
            GraphPreview.Invalidate();
        }
    }
}
