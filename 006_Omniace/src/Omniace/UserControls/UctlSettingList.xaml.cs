/*
 * Sets up its own view model from the main page view model, then labels the list while the main
 * view model's GUIDisplayState is Replay.
 */
using System.ComponentModel;

using Windows.UI.Xaml.Controls;

using Omniace.ViewModels;
using Omniace.Models;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingList : UserControl
    {
        /// <summary>
        /// Null when DataContext is not a MainPageViewModel; the handler reads state here rather
        /// than from the event sender.
        /// </summary>
        public MainPageViewModel MainViewModel => this.DataContext as MainPageViewModel;
        public UctlSettingListViewModel ViewModel = new UctlSettingListViewModel();

        public UctlSettingList()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.Initialize(viewModel, this.Dispatcher);

            // Each Initialize call adds another subscription, so repeated calls run the handler
            // once more per change.
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":

                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        // Shows the localized "Replay_" resource in parentheses; other display
                        // states clear the label.
                        this.isReplayTextBlock.Text = $"( {Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Replay_")} )";
                    }
                    else
                    {
                        this.isReplayTextBlock.Text = string.Empty;
                    }
                    break;
            }
        }
    }
}
