// Stand-in for Prism.Windows.Navigation (Prism.Windows 6.3): INavigationService and a frame-based
// implementation that finds pages by token and tells their view models of navigation.
using System;
using System.Collections.Generic;
using Prism.Windows.Mvvm;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Prism.Windows.Navigation
{
    public interface INavigationService
    {
        bool Navigate(string pageToken, object parameter);
    }

    public class NavigatedToEventArgs
    {
    }

    public class NavigatingFromEventArgs
    {
    }

    internal sealed class FrameNavigationService : INavigationService
    {
        private readonly Frame frame;
        private readonly Func<string, Type> getPageType;
        // One state dictionary per back-stack depth, as each page on the stack has its own.
        private readonly Dictionary<int, Dictionary<string, object>> viewModelStates = new Dictionary<int, Dictionary<string, object>>();
        private object lastParameter;

        public FrameNavigationService(Frame frame, Func<string, Type> getPageType)
        {
            this.frame = frame;
            this.getPageType = getPageType;
            frame.Navigating += (sender, e) => ViewModelOf(frame.Content)?.OnNavigatingFrom(new NavigatingFromEventArgs(), StateAt(frame.BackStackDepth), false);
            frame.Navigated += (sender, e) => ViewModelOf(e.Content)?.OnNavigatedTo(new NavigatedToEventArgs(), StateAt(frame.BackStackDepth));
        }

        public bool Navigate(string pageToken, object parameter)
        {
            // The page already shown, with the same parameter, is not navigated to again: a second launch of the
            // running app (its own app-list entry brought to the front) keeps its page and view model.
            var pageType = getPageType(pageToken);
            if (frame.Content?.GetType() == pageType && Equals(lastParameter, parameter)) return false;
            lastParameter = parameter;
            return frame.Navigate(pageType, parameter);
        }

        private static ViewModelBase ViewModelOf(object page) => (page as FrameworkElement)?.DataContext as ViewModelBase;

        private Dictionary<string, object> StateAt(int depth)
        {
            if (!viewModelStates.TryGetValue(depth, out var state)) viewModelStates[depth] = state = new Dictionary<string, object>();
            return state;
        }
    }
}
