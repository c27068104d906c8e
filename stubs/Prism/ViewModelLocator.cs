// Stand-in for Prism.Windows.Mvvm.ViewModelLocator (Prism.Windows 6.3): the attached property
// AutoWireViewModel sets a view's DataContext to its view model by convention
// (Omniace.Views.MainPage -> Omniace.ViewModels.MainPageViewModel), made by the app's container.
using System;
using Windows.UI.Xaml;

namespace Prism.Windows.Mvvm
{
    public static class ViewModelLocator
    {
        private static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, AutoWireViewModelChanged));

        /// <summary>Makes a view model of the given type; PrismUnityApplication sets it to its container.</summary>
        internal static Func<Type, object> ViewModelFactory = Activator.CreateInstance;

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void AutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(e.NewValue is bool wire && wire) || !(d is FrameworkElement view)) return;
            var viewType = view.GetType();
            var viewModelName = viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel";
            var viewModelType = viewType.Assembly.GetType(viewModelName)
                ?? throw new InvalidOperationException($"No view model {viewModelName} for {viewType.FullName}");
            view.DataContext = ViewModelFactory(viewModelType);
        }
    }
}
