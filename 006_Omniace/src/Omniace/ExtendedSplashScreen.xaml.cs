/*
 * Keeps a progress ring centred just under the system splash image while the app starts. It
 * repositions the ring at construction and on each window resize, and unhooks from the window when
 * the page unloads.
 */
using Windows.ApplicationModel.Activation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace
{
    /// <summary>
    /// スタンドアロン起動中に表示する拡張スプラッシュ画面。
    /// システムのスプラッシュ画像の位置の下に進行中リングを置き、画面サイズが変われば置き直す。
    /// </summary>
    public sealed partial class ExtendedSplashScreen : Page
    {
        private readonly SplashScreen splashScreen;

        public ExtendedSplashScreen(SplashScreen splashScreen)
        {
            // InitializeComponent must run first, since it creates SplashProgressRing, which
            // PositionProgressRing moves.
            this.InitializeComponent();
            this.splashScreen = splashScreen;
            PositionProgressRing();
            Window.Current.SizeChanged += Window_SizeChanged;
            // Unhooking on Unloaded stops the window's event from holding and calling into the
            // page after it leaves.
            Unloaded += (s, e) => Window.Current.SizeChanged -= Window_SizeChanged;
        }

        private void Window_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            PositionProgressRing();
        }

        /// <summary>
        /// The ring is centred under the system splash image; without a splash screen it is
        /// centred in the window.
        /// </summary>
        private void PositionProgressRing()
        {
            if (splashScreen != null)
            {
                var image = splashScreen.ImageLocation;
                // ImageLocation is read anew on each call because it moves with the window. For an
                // image at X 300, width 620, and a ring 40 wide, left is 300 + (620 − 40) / 2 =
                // 590. Top is 20 below the image's bottom edge.
                Canvas.SetLeft(SplashProgressRing, image.X + (image.Width - SplashProgressRing.Width) / 2);
                Canvas.SetTop(SplashProgressRing, image.Y + image.Height + 20);
            }
            else
            {
                // Without a splash screen, the ring is centred by its own width and height in the
                // window bounds.
                var bounds = Window.Current.Bounds;
                Canvas.SetLeft(SplashProgressRing, (bounds.Width - SplashProgressRing.Width) / 2);
                Canvas.SetTop(SplashProgressRing, (bounds.Height - SplashProgressRing.Height) / 2);
            }
        }
    }
}
