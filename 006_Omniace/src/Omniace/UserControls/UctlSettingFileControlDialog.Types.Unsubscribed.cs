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
    }
}
