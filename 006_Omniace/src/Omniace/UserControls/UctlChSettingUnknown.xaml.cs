using System;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// Channel settings panel for a slot whose module type is not known. The side menu disposes
    /// every page it clears (UctlSideMenuCh.ClearSideMenu).
    /// </summary>
    public sealed partial class UctlChSettingUnknown : UserControl, IDisposable
    {
        public UctlChSettingUnknown()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The page holds no view model and no subscriptions, so nothing is left to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
