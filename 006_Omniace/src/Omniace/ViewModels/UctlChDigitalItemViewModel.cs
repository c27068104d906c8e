/*
 * Base view model that carries each digital display item's ViewItemInfo.
 */
using static Omniace.Models.DigitalView;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class UctlChDigitalItemViewModel : ViewModelBase
    {
        public ViewItemInfo ItemInfo { get; set; }
    }
}
