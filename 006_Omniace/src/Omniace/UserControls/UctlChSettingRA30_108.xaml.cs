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
    }
}
