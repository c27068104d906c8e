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
            // Monitor and replay cursor managers advance together so both views stay in the same
            // cursor mode before the image is refreshed.
            await YtCursorManagerMonitor.TransitMode();
            await YtCursorManagerReplay.TransitMode();

            SetYtCursorModeImage();
        }

        public async void InputDataTypeChange(object sender)
        {
            // Pressing the already-active type does not toggle it off: the button is forced back
            // to checked so exactly one of Normal and peak-to-peak stays selected, and no command
            // is sent.
            if (InputDataType != DataType.Normal)
            {
                InputDataType = DataType.Normal;
                // The device is told of the new data type before the XY/FFT buttons are
                // re-enabled, since their availability depends on the type.
                await SendCmdDataTypeChange();

                UpdateXyFftBtnIsEnabled();
            }
            else
            {
                (sender as Windows.UI.Xaml.Controls.Primitives.ToggleButton).IsChecked = true;
            }
        }

        /// <summary>
        /// Mirror of InputDataTypeChange for peak-to-peak; same keep-checked rule.
        /// </summary>
        public async void InputDataTypeChange2(object sender)
        {
            if (InputDataType != DataType.PP)
            {
                InputDataType = DataType.PP;
                await SendCmdDataTypeChange();

                UpdateXyFftBtnIsEnabled();
            }
            else
            {
                (sender as Windows.UI.Xaml.Controls.Primitives.ToggleButton).IsChecked = true;
            }
        }

    }
}
