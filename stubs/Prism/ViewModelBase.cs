// Stand-in for Prism.Windows.Mvvm.ViewModelBase (Prism.Windows 6.3): the base of the app's view
// models, told by the navigation service when its page is navigated to and from.
using System.Collections.Generic;
using Prism.Mvvm;
using Prism.Windows.Navigation;

namespace Prism.Windows.Mvvm
{
    public class ViewModelBase : BindableBase
    {
        // Prism restores and saves the properties marked [RestorableState] in these two; the app
        // marks none, so the base keeps nothing in viewModelState.
        public virtual void OnNavigatedTo(NavigatedToEventArgs e, Dictionary<string, object> viewModelState)
        {
        }

        public virtual void OnNavigatingFrom(NavigatingFromEventArgs e, Dictionary<string, object> viewModelState, bool suspending)
        {
        }
    }
}
