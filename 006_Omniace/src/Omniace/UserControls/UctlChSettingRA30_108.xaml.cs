using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108 : UserControl
    {
        /// <summary>
        /// Code-behind only builds the XAML tree; channel settings come from the host page.
        /// </summary>
        public UctlChSettingRA30_108()
        {
            // Must run first, or the named XAML elements stay null.
            InitializeComponent();
        }
    }
}
