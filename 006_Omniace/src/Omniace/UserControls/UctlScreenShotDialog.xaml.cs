/*
 * Shows a captured render target as a scaled preview and lets the user print it, save it
 * externally, or save it to a ScreenShot folder on drive D. ShowDialogAsync adds the panel to the
 * view model and waits in a 100 ms polling loop until the close button sets closeFlag, then
 * removes the panel and disposes the captured target. Print and save go through one shared
 * file-control dialog. A mask stays visible while that dialog is open, and its close callback
 * collapses the mask again.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using ApplicationModelResources = Windows.ApplicationModel.Resources;
namespace Omniace.UserControls
{
    public sealed partial class UctlScreenShotDialog : UserControl
    {
        public Omniace.ViewModels.MainPageViewModel ViewModel;
        private CanvasRenderTarget ScreenShot { get; set; }
        /// <summary>
        /// Shared by all three actions; the constructor initializes it with the view model before
        /// any button can be used.
        /// </summary>
        UctlSettingFileControlDialog FileControlDialog = new UctlSettingFileControlDialog();

        //戻り値用
        public enum DialogResult
        {
            OK
        }
        DialogResult result;

        /// <summary>
        /// Written on the UI thread by CloseButton_Click and read by the thread-pool loop in
        /// ShowDialogAsync.
        /// </summary>
        bool closeFlag;

        public UctlScreenShotDialog(Omniace.ViewModels.MainPageViewModel viewModel, CanvasRenderTarget renderTarget)
        {
            this.InitializeComponent();
            ViewModel = viewModel;
            // ScreenShot must be assigned before Invalidate, because the Draw handler reads it.
            ScreenShot = renderTarget;
            PreViewCanvas.Invalidate();
            FileControlDialog.Initialize(ViewModel);
        }

        public async Task<DialogResult> ShowDialogAsync()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                // Reset here, before the wait loop starts, so the loop only ends on a later close
                // click.
                closeFlag = false;
            });
            // The wait runs on the thread pool, which keeps the UI thread free to deliver the
            // close click that ends it.
            await Task.Run(async () =>
            {
                while (!closeFlag)
                {
                    //スレッド休めないと処理が重くなる
                    await Task.Delay(100);
                }
            });
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ViewModel.RemoveControl(this);
            });
            // The preview canvas draws from this target, so it is only released after the panel
            // has left the view.
            ScreenShot?.Dispose();
            // Always OK, since that is the enum's only value.
            return result;
        }

        private void PreViewCanvas_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // The whole source rectangle is stretched to the canvas size with no aspect
            // correction, so a 1920x1080 capture in a 640x480 canvas is drawn squeezed vertically.
            args.DrawingSession.DrawImage(ScreenShot, new Rect(0, 0, PreViewCanvas.Size.Width, PreViewCanvas.Size.Height), new Rect(0, 0, ScreenShot.Size.Width, ScreenShot.Size.Height), 1f, CanvasImageInterpolation.HighQualityCubic);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            result = DialogResult.OK;
            closeFlag = true;
        }

        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            // Printing goes ahead only when the error check returns zero or more.
            if (await ViewModel.PrintErrorDialog.CheckError() >= 0)
            {
                mask.Visibility = Visibility.Visible;
                FileControlDialog.OpenScreenshotPrintDialog(ScreenShot, FileControlDialog_CloseDialogCallback);
            }
        }

        private void SaveExternalButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveExternalButton.IsEnabled = false;
                ObservableCollection<Omniace.Models.IFileControlDialogsFileInfo> ssi = new ObservableCollection<Omniace.Models.IFileControlDialogsFileInfo>();
                var o = new Omniace.ViewModels.ScreenshotInfo();
                // The default file name is eight date digits, a hyphen and six time digits.
                o.Name = DateTime.Now.ToString("yyyyMMdd-HHmmss");
                ssi.Add(o);

                mask.Visibility = Visibility.Visible;
                FileControlDialog.OpenScreenshotSaveExternalDialog(ScreenShot, ssi, FileControlDialog_CloseDialogCallback);
            }
            finally
            {
                // Runs as soon as the open call returns, because the call is not awaited.
                SaveExternalButton.IsEnabled = true;
            }
        }

        private async void SaveOwnButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveOwnButton.IsEnabled = false;
                // The target is the ScreenShot subfolder under the root of D, which is opened if
                // it already exists.
                StorageFolder parent = await StorageFolder.GetFolderFromPathAsync("D:\\");
                StorageFolder folder = await Omniace.Models.Utility.CreateFolderAsyncRetry(parent, "ScreenShot", CreationCollisionOption.OpenIfExists);
                // Only .png files directly in that folder are counted. When the count reaches
                // MaxScreenshotDataCount, an error is shown instead of the save dialog. A null
                // folder skips the check and goes to the save dialog.
                if (folder != null && ((await folder.CreateFileQueryWithOptions(new QueryOptions(CommonFileQuery.OrderBySearchRank, new List<string> { ".png" }) { FolderDepth = FolderDepth.Shallow }).GetFilesAsync()).Count >= Omniace.Models.Constant.MaxScreenshotDataCount))
                {
                    // The using block disposes the message box once the user has dismissed it.
                    using (var error = new UctlDialogBox(ViewModel))
                    {
                        await error.ShowDialogAsync(ApplicationModelResources.ResourceLoader.GetForViewIndependentUse().GetString("SaveToThis_"), ApplicationModelResources.ResourceLoader.GetForViewIndependentUse().GetString("MoreThanUpperLimitImageData"), UctlDialogBox.Buttons.OK, true);
                    }
                }
                else
                {
                    ObservableCollection<Omniace.Models.IFileControlDialogsFileInfo> ssi = new ObservableCollection<Omniace.Models.IFileControlDialogsFileInfo>();
                    var o = new Omniace.ViewModels.ScreenshotInfo();
                    o.Name = DateTime.Now.ToString("yyyyMMdd-HHmmss");
                    ssi.Add(o);

                    mask.Visibility = Visibility.Visible;
                    // This callback also refreshes the view model's image list after an own-folder
                    // save.
                    FileControlDialog.OpenScreenshotSaveDialog(ScreenShot, ssi, FileControlDialog_CloseDialogCallback_withUpdate);
                }


            }
            finally
            {
                SaveOwnButton.IsEnabled = true;
            }
        }

        void FileControlDialog_CloseDialogCallback()
        {
            mask.Visibility = Visibility.Collapsed;
        }
        void FileControlDialog_CloseDialogCallback_withUpdate()
        {
            mask.Visibility = Visibility.Collapsed;
            ViewModel.OnImageListAdded();
        }

    }
}
