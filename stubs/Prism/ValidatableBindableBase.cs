// Stand-in for Prism.Windows.Validation.ValidatableBindableBase (Prism.Windows 6.3). The app puts
// no validation attribute on its properties and reads no errors, so only the BindableBase part is used.
using Prism.Mvvm;

namespace Prism.Windows.Validation
{
    public class ValidatableBindableBase : BindableBase
    {
    }
}
