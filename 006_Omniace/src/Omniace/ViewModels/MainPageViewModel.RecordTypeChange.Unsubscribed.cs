/*
 * Switches the Y-cursor mode of the monitor and replay cursor managers, one after the other, then
 * updates the mode image.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Omniace.Models;
using Windows.Storage;
using System.IO.Compression;
using Windows.System.Display;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        private async void YtCursorModeChange(object sender)
        {
            await YtCursorManagerMonitor.TransitMode();
            await YtCursorManagerReplay.TransitMode();

            SetYtCursorModeImage();
        }

    }
}
