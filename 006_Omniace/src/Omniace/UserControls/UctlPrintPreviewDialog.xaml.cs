/*
 * Shows a print preview as an overlay inside the main page and lets the user switch sheets, zoom
 * and pan it. ShowDialogAsync adds the control to the main view model, builds and draws the
 * preview, then waits until closeFlag is set and removes the control again. The close button, a
 * switch of the main display state to Record, and a control-mode change event all set that flag.
 * The wheel zooms around the cursor when Shift or Ctrl is held and scrolls otherwise, and a mouse
 * drag pans. Every view change is copied into the view model's zoomInfo and the row scale is
 * redrawn.
 */
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlPrintPreviewDialog : UserControl
    {
        /// <summary>
        /// Both view models are set once in the constructor; MainViewModel also supplies the
        /// display-state and control-mode events that close the dialog.
        /// </summary>
        MainPageViewModel MainViewModel;
        UctlPrintPreviewDialogViewModel ViewModel;

        /// <summary>
        /// Shared between the UI thread, which sets it on close, and the polling loop in
        /// ShowDialogAsync, which reads it.
        /// </summary>
        bool closeFlag = false;
        /// <summary>
        /// Last mouse position during a drag, relative to ZoomCtl; each move pans by the distance
        /// from this point and then replaces it.
        /// </summary>
        PointerPoint preMousePoint;
        /// <summary>
        /// True only between a mouse press on ZoomCtl and the next release or exit, so moves pan
        /// only while dragging.
        /// </summary>
        bool mouseBtnStatus;

        public UctlPrintPreviewDialog(MainPageViewModel viewModel)
        {
            this.InitializeComponent();
            this.MainViewModel = viewModel;
            this.MainViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
            this.ViewModel = new UctlPrintPreviewDialogViewModel(viewModel);
            // Registered with handledEventsToo set to true so the wheel handler still runs after
            // the ScrollViewer has handled the wheel itself.
            this.ZoomCtl.AddHandler(UIElement.PointerWheelChangedEvent, new PointerEventHandler(this.ZoomCtl_PointerWheelChanged), true);
        }

        public async Task ShowDialogAsync()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Runs on the UI thread because the control is added to the visual tree and given
                // focus; closeFlag is reset here so the same instance can be shown again.
                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                this.closeFlag = false;
                this.ViewModel.InitializeAtShowDialog();
                this.ViewModel.MakePreview();
                this.PreviewInvalidate();
            });

            // Blocks the caller until CloseButton_Click sets closeFlag, polling every 200 ms on a
            // worker thread so the UI thread stays free.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (this.closeFlag == true) break;
                    await Task.Delay(200);
                }
            });

            // Removal also has to run on the UI thread, after the polling loop has ended.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.MainViewModel.RemoveControl(this);
            });
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Entering Record closes the preview; any other display state leaves it open.
                    if(this.MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CloseButton_Click(null, null);
                    }
                    break;
            }
        }

        async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The control-mode event may arrive off the UI thread, so the close request is
            // dispatched; any mode change closes the dialog.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CloseButton_Click(null, null);
            });
        }

        private void ZoomCtl_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Stores a fresh snapshot of offsets and zoom so the view model always holds the
            // latest scroll state before the row scale redraws.
            ViewModel.zoomInfo = new ZoomInfo
            {
                HorizontalOffset = ((ScrollViewer)sender).HorizontalOffset,
                VerticalOffset = ((ScrollViewer)sender).VerticalOffset,
                ZoomFactor = ((ScrollViewer)sender).ZoomFactor
            };

            this.RowScaleInvalidate();
        }
        async private void Preview3_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ZoomCtl_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts at zoom 0.33, the lowest value the wheel handler allows.
            ZoomCtl.ChangeView(0, 0, 0.33f);
        }

        /// <summary>
        /// The three sheet buttons act as a radio group: clicking one unchecks the others.
        /// </summary>
        private void Sheet1Btn_Click(object sender, RoutedEventArgs e)
        {
            Sheet2Btn.IsChecked = false;
            Sheet3Btn.IsChecked = false;
            // A second click on the checked button unchecks it, so the else branch checks it again
            // and at least one sheet stays selected.
            if (Sheet1Btn.IsChecked == true)
            {
                ViewModel.MakePreview();
                PreviewInvalidate();
                // After a new preview is built the view returns to the top-left corner at zoom
                // 0.33.
                ZoomCtl.ChangeView(0, 0, 0.33f);
            }
            else
            {
                Sheet1Btn.IsChecked = true;
            }
        }

        private void Sheet2Btn_Click(object sender, RoutedEventArgs e)
        {
            Sheet1Btn.IsChecked = false;
            Sheet3Btn.IsChecked = false;
            if (Sheet2Btn.IsChecked == true)
            {
                ViewModel.MakePreview();
                PreviewInvalidate();
                ZoomCtl.ChangeView(0, 0, 0.33f);
            }
            else
            {
                Sheet2Btn.IsChecked = true;
            }
        }

        private void Sheet3Btn_Click(object sender, RoutedEventArgs e)
        {
            Sheet1Btn.IsChecked = false;
            Sheet2Btn.IsChecked = false;
            if (Sheet3Btn.IsChecked == true)
            {
                ViewModel.MakePreview();
                PreviewInvalidate();
                ZoomCtl.ChangeView(0, 0, 0.33f);
            }
            else
            {
                Sheet3Btn.IsChecked = true;
            }
        }

        private void ResetZoomBtn_Click(object sender, RoutedEventArgs e)
        {
            ZoomCtl.ChangeView(0, 0, 0.33f);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the flag; the control is removed when the polling loop in ShowDialogAsync
            // next sees it, within about 200 ms.
            this.closeFlag = true;
        }

        private void ZoomCtl_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            e.Handled = true;

            ScrollViewer scrollViewer = sender as ScrollViewer;

            PointerPoint pointerPoint = e.GetCurrentPoint(scrollViewer);
            int wheelDelta = pointerPoint.Properties.MouseWheelDelta;
            // Turns the raw delta into whole notches by integer division: 120 gives 1, -240 gives
            // -2, and 60 gives 0.
            wheelDelta = -(wheelDelta / 120) * -1;
            bool isShiftKeyDown = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down;
            bool isCtrlKeyDown = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down;
            bool isMenuKeyDown = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down;
            bool isZKeyDown = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down;

            // With Shift or Ctrl held the wheel zooms; without them it scrolls.
            if ((isShiftKeyDown || isCtrlKeyDown))
            {
                double step1 = 1;
                if (isZKeyDown)
                {
                    step1 = 0.01f;
                }

                // Each notch changes zoom by 0.33, or by 0.0033 with Z held; from 0.33 one notch
                // up gives 0.66, and the result is clamped to 0.33..1.
                double zoom = scrollViewer.ZoomFactor + 0.33f * wheelDelta * step1;
                if (zoom < 0.33)
                {
                    zoom = 0.33f;
                }
                else if (zoom > 1)
                {
                    zoom = 1;
                }

                // Keeps the content point under the cursor fixed: with offset 0, cursor X 100 and
                // zoom going from 0.33 to 0.66, (0 + 100) * 2 - 100 gives a new offset of 100.
                double hOffset = (scrollViewer.HorizontalOffset + pointerPoint.Position.X) * zoom / scrollViewer.ZoomFactor - pointerPoint.Position.X;
                double vOffset = (scrollViewer.VerticalOffset + pointerPoint.Position.Y) * zoom / scrollViewer.ZoomFactor - pointerPoint.Position.Y;
                scrollViewer.ChangeView(hOffset, vOffset, (float)zoom);
            }
            else
            {
                float hPos = (float)scrollViewer.HorizontalOffset;
                float vPos = (float)scrollViewer.VerticalOffset;
                // Scrolls 100 pixels per notch, or 1 pixel with Z held; it moves horizontally
                // unless Alt (Menu) is down, and a positive delta moves left or up.
                float step = 100;
                if (isZKeyDown)
                {
                    step = 1;
                }
                if (isMenuKeyDown == false) hPos -= wheelDelta * step;
                else vPos -= wheelDelta * step;
                scrollViewer.ChangeView(hPos, vPos, scrollViewer.ZoomFactor);
            }
        }

        private void Grid_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Marks the wheel event as handled so it doesn't bubble past this Grid to outer
            // elements.
            e.Handled = true;
        }

        private void ZoomCtl_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Only mouse input starts a drag; touch and pen are left to the ScrollViewer.
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                this.mouseBtnStatus = true;
                this.preMousePoint = e.GetCurrentPoint(sender as ScrollViewer);
            }
        }

        private void ZoomCtl_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            PointerPoint pointerPoint = e.GetCurrentPoint(scrollViewer);

            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                if (this.mouseBtnStatus)
                {
                    // Dragging right moves the offset left, so the content follows the mouse;
                    // animation is turned off so the view tracks the pointer directly.
                    double hPos = scrollViewer.HorizontalOffset + (this.preMousePoint.Position.X - pointerPoint.Position.X);
                    double vPos = scrollViewer.VerticalOffset + (this.preMousePoint.Position.Y - pointerPoint.Position.Y);
                    scrollViewer.ChangeView(hPos, vPos, scrollViewer.ZoomFactor, true);
                    this.preMousePoint = pointerPoint;
                }
            }
        }

        private void ZoomCtl_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            this.mouseBtnStatus = false;
        }

        private void ZoomCtl_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            // Leaving the control also ends the drag, since a release outside it may not reach
            // this handler.
            this.mouseBtnStatus = false;
        }

        private void PreviewInvalidate()
        {
            // Asks all three preview surfaces to redraw after the preview content has been
            // rebuilt.
            this.Preview.Invalidate();
            this.Preview2.Invalidate();
            this.Preview3.Invalidate();
        }

        private void RowScaleInvalidate()
        {
            this.RowScale.Invalidate();
        }

    }
}
