using System.Threading.Tasks;
using Omniace.Models;
using Windows.UI.Xaml;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog
    {
        /// <summary>
        /// The user's answer to a step, returned as int; OK is 0, which callers read as "go on".
        /// </summary>
        public enum enUserResponse { OK, Cancel, Item_Skip }

        /// <summary>
        /// The kinds of save destination the dialog lists.
        /// </summary>
        public enum enStorageDeviceType { HDD, Network, USB }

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
        /// The answers the user chose to keep for the remaining items of a run, so the same
        /// question is not asked again.
        /// </summary>
        private class SkipDialogMethods
        {
            /// <summary>
            /// Set when the user asked to reuse the answer to "the file exists" for later items.
            /// </summary>
            public static bool BlnExistenceSkipUseDialog;

            /// <summary>
            /// The kept answer: true overwrites the existing file, false leaves it.
            /// </summary>
            public static bool BlnExistenceSkipTF;

            /// <summary>
            /// The kept answer to the continue question; null when none is kept.
            /// </summary>
            public bool? blnlatestSkipTF;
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
