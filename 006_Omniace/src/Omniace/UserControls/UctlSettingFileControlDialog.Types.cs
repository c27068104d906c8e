using System.Threading.Tasks;
using Omniace.Models;
using Windows.UI.Xaml;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog
    {
        /// <summary>
        /// What the export step publishes for each item to save: the item's name and extension,
        /// the file name the user entered and the chosen destination.
        /// </summary>
        public class EventMessageParameters
        {
            public string FileName { get; set; }
            public string Text { get; set; }
            public StorageDevice StorageDevice { get; set; }
            public string Extension { get; set; }
        }

        /// <summary>
        /// Helpers of the dialog's input checks.
        /// </summary>
        private static class UtilMethod
        {
            /// <summary>
            /// Hides the element, then shows it again after the given milliseconds, so a message
            /// that is set again after each keystroke is seen to be renewed.
            /// </summary>
            public static async Task DelayVisible(UIElement element, int milliseconds)
            {
                element.Visibility = Visibility.Collapsed;
                await Task.Delay(milliseconds);
                element.Visibility = Visibility.Visible;
            }
        }
    }
}
