// Stand-in for Prism.Unity.Windows.PrismUnityApplication (Prism.Windows + Prism.Unity 6.3): the
// app's start. OnLaunched shows the extended splash screen, builds the Unity container and the
// root frame with its navigation service, lets ViewModelLocator make view models from the
// container, runs the app's OnLaunchApplicationAsync, then shows the frame.
using System;
using System.Threading.Tasks;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Unity;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Prism.Unity.Windows
{
    public abstract class PrismUnityApplication : Application
    {
        private Frame rootFrame;

        public IUnityContainer Container { get; private set; }

        protected INavigationService NavigationService { get; private set; }

        protected Func<SplashScreen, Control> ExtendedSplashScreenFactory { get; set; }

        protected abstract Task OnLaunchApplicationAsync(LaunchActivatedEventArgs args);

        protected override async void OnLaunched(LaunchActivatedEventArgs args)
        {
            if (rootFrame == null)
            {
                if (ExtendedSplashScreenFactory != null)
                {
                    Window.Current.Content = ExtendedSplashScreenFactory(args.SplashScreen);
                    Window.Current.Activate();
                }
                Container = new UnityContainer();
                rootFrame = new Frame();
                NavigationService = new FrameNavigationService(rootFrame, GetPageType);
                Container.RegisterInstance(NavigationService);
                ViewModelLocator.ViewModelFactory = type => Container.Resolve(type);
            }
            await OnLaunchApplicationAsync(args);
            Window.Current.Content = rootFrame;
            Window.Current.Activate();
        }

        /// <summary>The page of a token by convention: "Main" is {app namespace}.Views.MainPage.</summary>
        private Type GetPageType(string pageToken)
        {
            var name = $"{GetType().Namespace}.Views.{pageToken}Page";
            return GetType().Assembly.GetType(name) ?? throw new ArgumentException($"No page {name} for the token {pageToken}", nameof(pageToken));
        }
    }
}
