// Stand-in for Win2D's XAML controls (Microsoft.Graphics.Canvas.UI and .UI.Xaml, Win2D.uwp 1.x).
// CanvasControl raises CreateResources once it is loaded, and Draw then and on each Invalidate,
// with a drawing session that draws nothing.
using System;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Microsoft.Graphics.Canvas.UI
{
    public sealed class CanvasCreateResourcesEventArgs
    {
    }
}

namespace Microsoft.Graphics.Canvas.UI.Xaml
{
    public interface ICanvasAnimatedControl : ICanvasResourceCreator
    {
    }

    public sealed class CanvasAnimatedUpdateEventArgs
    {
    }

    public sealed class CanvasAnimatedDrawEventArgs
    {
        internal CanvasAnimatedDrawEventArgs(CanvasDrawingSession drawingSession) => DrawingSession = drawingSession;

        public CanvasDrawingSession DrawingSession { get; }
    }

    /// <summary>Once loaded, runs the game loop on a worker thread until unloaded: Update then Draw every
    /// 1/60 s (Win2D's default TargetElapsedTime), one pass at a time, with a drawing session that draws nothing.</summary>
    public sealed class CanvasAnimatedControl : UserControl, ICanvasAnimatedControl
    {
        private readonly object loopLock = new object();
        private System.Threading.Timer gameLoop;

        public CanvasAnimatedControl()
        {
            Loaded += (sender, e) => gameLoop = gameLoop ?? new System.Threading.Timer(_ => Step(), null, TimeSpan.Zero, TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
            Unloaded += (sender, e) => { gameLoop?.Dispose(); gameLoop = null; };
        }

        public event TypedEventHandler<ICanvasAnimatedControl, CanvasAnimatedUpdateEventArgs> Update;

        public event TypedEventHandler<ICanvasAnimatedControl, CanvasAnimatedDrawEventArgs> Draw;

        private void Step()
        {
            // A pass still running when the next tick comes makes that tick skip, as Win2D drops frames.
            if (!System.Threading.Monitor.TryEnter(loopLock)) return;
            try
            {
                Update?.Invoke(this, new CanvasAnimatedUpdateEventArgs());
                using (var session = new CanvasDrawingSession(null))
                    Draw?.Invoke(this, new CanvasAnimatedDrawEventArgs(session));
            }
            finally
            {
                System.Threading.Monitor.Exit(loopLock);
            }
        }
    }

    public sealed class CanvasDrawEventArgs
    {
        internal CanvasDrawEventArgs(CanvasDrawingSession drawingSession) => DrawingSession = drawingSession;

        public CanvasDrawingSession DrawingSession { get; }
    }

    public sealed class CanvasControl : UserControl, ICanvasResourceCreator
    {
        private bool loaded;

        public CanvasControl()
        {
            Loaded += (sender, e) =>
            {
                loaded = true;
                CreateResources?.Invoke(this, new CanvasCreateResourcesEventArgs());
                Invalidate();
            };
        }

        public event TypedEventHandler<CanvasControl, CanvasDrawEventArgs> Draw;

        public event TypedEventHandler<CanvasControl, CanvasCreateResourcesEventArgs> CreateResources;

        public Size Size => new Size(ActualWidth, ActualHeight);

        /// <summary>Redraws now; before the control is loaded there is nothing to draw on.</summary>
        public void Invalidate()
        {
            if (!loaded) return;
            using (var session = new CanvasDrawingSession(null))
                Draw?.Invoke(this, new CanvasDrawEventArgs(session));
        }
    }
}
