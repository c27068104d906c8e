/*
 * Wires a Win2D preview canvas to a screenshot-management view model: Initialize gives the view
 * model the UI dispatcher, the shared canvas device and the Mask element, then subscribes so the
 * view model's event redraws the canvas.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.ViewModels;
using Prism.Events;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingScreenshotManage : UserControl
    {
        public MainPageViewModel MainViewModel => (DataContext as MainPageViewModel)!;
        
        public UctlSettingScreenshotManageViewModel ViewModel = new();

        public UctlSettingScreenshotManage()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel.Dispatcher = Dispatcher;
            ViewModel.Initialize(mainPageViewModel, CanvasDevice.GetSharedDevice(), Mask);
            // True keeps a strong reference to this handler, and calling Initialize twice
            // subscribes it twice.
            ViewModel.InvalidatePreviewCanvas.GetEvent<PubSubEvent>()
                .Subscribe(InvalidatePreviewCanvas, true);
        }

        private void InvalidatePreviewCanvas()
        {
            PreViewCanvas.Invalidate();
        }
    }
}
