/*
 * Hosts an FFT view whose UctlFftViewModel asks for redraws by publishing Prism PubSubEvents, and
 * the control answers by invalidating the matching drawing surface. Initialize must be called
 * after construction to pass in the main page view model and the dispatcher, and to set up the two
 * analysis children.
 */
#pragma warning disable 1591

namespace Omniace.UserControls
{
    /// <summary>
    /// UctlFft
    /// </summary>
    public sealed partial class UctlFft : global::Windows.UI.Xaml.Controls.UserControl
    {
        public Omniace.ViewModels.UctlFftViewModel ViewModel;
        /// <summary>
        /// Null whenever DataContext is not a MainPageViewModel, because of the as cast.
        /// </summary>
        public Omniace.ViewModels.MainPageViewModel MainViewModel { get => DataContext as Omniace.ViewModels.MainPageViewModel; }
        public  UctlFft()
        {
            ViewModel = new Omniace.ViewModels.UctlFftViewModel();
            this.InitializeComponent();
            // Passing true keeps a strong reference to this control, so the handler stays
            // subscribed until it is explicitly unsubscribed.
            ViewModel.GraphInvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.GraphInvalidate, true);
            ViewModel.HalfGraph1InvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.HalfGraph1Invalidate, true);
            ViewModel.HalfGraph2InvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.HalfGraph2Invalidate, true);
            ViewModel.FrameInvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.FrameInvalidate, true);
            // FrameInvalidateRequest has three subscribers here, so one publish redraws Frame,
            // HalfFrame1 and HalfFrame2 together.
            ViewModel.FrameInvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.HalfFrame1Invalidate, true);
            ViewModel.FrameInvalidateRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(this.HalfFrame2Invalidate, true);
        }

        public void Initialize(Omniace.ViewModels.MainPageViewModel viewModel)
        {
            // The main view model is assigned before ViewModel.Initialize runs, so that call can
            // already use it.
            ViewModel.ViewModel = viewModel;
            ViewModel.Initialize(Dispatcher);
            // The second argument tells the two analysis panels apart: 1 for Analysis1 and 2 for
            // Analysis2.
            Analysis1.Initialize(viewModel, 1);
            Analysis2.Initialize(viewModel, 2);
        }

        private void GraphInvalidate()
        {
            Graph.Invalidate();
        }

        private void HalfGraph1Invalidate()
        {
            HalfGraph1.Invalidate();
        }

        private void HalfGraph2Invalidate()
        {
            HalfGraph2.Invalidate();
        }

        private void FrameInvalidate()
        {
            Frame.Invalidate();
        }

        private void HalfFrame1Invalidate()
        {
            HalfFrame1.Invalidate();
        }

        private void HalfFrame2Invalidate()
        {
            HalfFrame2.Invalidate();
        }
    }
}

#pragma warning restore 1591
