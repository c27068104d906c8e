/*
 * Drives the side menu's three cursor-mode buttons, A, B and AB, by exposing for binding a border
 * brush and border thickness for each button and image margins for A and B. Initialize must run
 * first. It stores the main page view model and listens to it until YtCursorManagerReplay changes,
 * then listens to that manager instead. Clicks write MoveMode on the manager and turn on jog dial
 * rotation when it is off; the manager's MoveMode and JogdialEnable notifications then redraw the
 * focus through UpdateCursorBtnForcus. Pointer handlers restyle only buttons that are not focused,
 * and each layout drops edges of the buttons next to the highlighted one.
 */
using Omniace.Models;
using Omniace.UserControls;
using static Omniace.UserControls.YTCursorManager;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System.ComponentModel;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlSideMenuCursorViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by Initialize; every click handler and the focus update read it, so none of
        /// them may run before Initialize.
        /// </summary>
        private MainPageViewModel MainViewModel;
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// This class assigns these brushes only the shared Constant brush instances, which is why
        /// the handlers below can compare them with == and != by reference.
        /// </summary>
        private SolidColorBrush _CursorABtnBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CursorABtnBorderBrush
        {
            get => _CursorABtnBorderBrush;
            set => SetProperty(ref _CursorABtnBorderBrush, value);
        }

        private SolidColorBrush _CursorBBtnBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CursorBBtnBorderBrush
        {
            get => _CursorBBtnBorderBrush;
            set => SetProperty(ref _CursorBBtnBorderBrush, value);
        }

        private SolidColorBrush _CursorABBtnBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CursorABBtnBorderBrush
        {
            get => _CursorABBtnBorderBrush;
            set => SetProperty(ref _CursorABBtnBorderBrush, value);
        }

        /// <summary>
        /// All three borders start whole, with 1 on every side; the handlers set single edges to 0
        /// and back.
        /// </summary>
        private Thickness _CursorABtnBorderThickness = new Thickness(1, 1, 1, 1);
        public Thickness CursorABtnBorderThickness
        {
            get => _CursorABtnBorderThickness;
            set => SetProperty(ref _CursorABtnBorderThickness, value);
        }

        private Thickness _CursorBBtnBorderThickness = new Thickness(1, 1, 1, 1);
        public Thickness CursorBBtnBorderThickness
        {
            get => _CursorBBtnBorderThickness;
            set => SetProperty(ref _CursorBBtnBorderThickness, value);
        }

        private Thickness _CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
        public Thickness CursorABBtnBorderThickness
        {
            get => _CursorABBtnBorderThickness;
            set => SetProperty(ref _CursorABBtnBorderThickness, value);
        }

        /// <summary>
        /// Across all the handlers an image margin of (0,-1,0,0) goes with a border whose bottom
        /// edge is 0, and a margin of 0 goes with a drawn bottom edge; keep these pairs together
        /// when changing a layout.
        /// </summary>
        private Thickness _ABtnImageMargin;
        public Thickness ABtnImageMargin
        {
            get => _ABtnImageMargin;
            set => SetProperty(ref _ABtnImageMargin, value);
        }

        private Thickness _BBtnImageMargin;
        public Thickness BBtnImageMargin
        {
            get => _BBtnImageMargin;
            set => SetProperty(ref _BBtnImageMargin, value);
        }

        /// <summary>
        /// Reacts only to the first change of YtCursorManagerReplay. It unsubscribes itself, so
        /// later replacements of the manager are not followed, then hooks the manager's own
        /// notifications and draws the focus once for the current mode.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.YtCursorManagerReplay):
                    MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    MainViewModel.YtCursorManagerReplay.PropertyChanged += YtCursorManagerReplay_PropertyChanged;
                    UpdateCursorBtnForcus();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// MoveMode and JogdialEnable are the only manager properties that redraw the buttons;
        /// other notifications are ignored.
        /// </summary>
        private void YtCursorManagerReplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(YTCursorManager.MoveMode):
                    UpdateCursorBtnForcus();
                    break;
                case nameof(YTCursorManager.JogdialEnable):
                    UpdateCursorBtnForcus();
                    break;
            }
        }

        /// <summary>
        /// AddJogdialRotationEvent is called only while JogdialEnable is false. The buttons are not
        /// restyled here; that happens when the manager's change notifications reach
        /// YtCursorManagerReplay_PropertyChanged.
        /// </summary>
        public void CursorABtn_Click()
        {
            MainViewModel.YtCursorManagerReplay.MoveMode = CursorMoveMode.A;
            if (!MainViewModel.YtCursorManagerReplay.JogdialEnable)
            {
                MainViewModel.YtCursorManagerReplay.AddJogdialRotationEvent(MainViewModel);
            }
            MainViewModel.SetYtCursorModeImage();
        }

        /// <summary>
        /// Same sequence as the A click, with mode B.
        /// </summary>
        public void CursorBBtn_Click()
        {
            MainViewModel.YtCursorManagerReplay.MoveMode = CursorMoveMode.B;
            if (!MainViewModel.YtCursorManagerReplay.JogdialEnable)
            {
                MainViewModel.YtCursorManagerReplay.AddJogdialRotationEvent(MainViewModel);
            }
            MainViewModel.SetYtCursorModeImage();
        }

        /// <summary>
        /// Same sequence as the A click, with mode AB.
        /// </summary>
        public void CursorABBtn_Click()
        {
            MainViewModel.YtCursorManagerReplay.MoveMode = CursorMoveMode.AB;
            if (!MainViewModel.YtCursorManagerReplay.JogdialEnable)
            {
                MainViewModel.YtCursorManagerReplay.AddJogdialRotationEvent(MainViewModel);
            }
            MainViewModel.SetYtCursorModeImage();
        }

        /// <summary>
        /// Hover styling is skipped for the focused button so its focus colour stays. With B
        /// focused, A takes its whole border and B drops its top edge. Otherwise B gets the same
        /// edges it has in the mode A and AB layouts of UpdateCursorBtnForcus.
        /// </summary>
        public void CursorABtn_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (CursorABtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorABtnBorderBrush = Constant.PointerOverBorderColorBrush;

                if (CursorBBtnBorderBrush == Constant.ForcusBorderColorBrush)
                {
                    CursorABtnBorderThickness = new Thickness(1, 1, 1, 1);
                    ABtnImageMargin = new Thickness(0);
                    CursorBBtnBorderThickness = new Thickness(1, 0, 1, 1);
                    BBtnImageMargin = new Thickness(0);
                }
                else
                {
                    CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                    BBtnImageMargin = new Thickness(0, -1, 0, 0);
                }
            }
        }

        /// <summary>
        /// Undoes the hover. With B focused, the mode B layout of UpdateCursorBtnForcus comes back,
        /// with A again missing its bottom edge and B whole. Otherwise B keeps the edges of the
        /// mode A and AB layouts.
        /// </summary>
        public void CursorABtn_PointerExited(object sender, RoutedEventArgs e)
        {
            if (CursorABtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorABtnBorderBrush = Constant.UnForcusBorderColorBrush;

                if (CursorBBtnBorderBrush == Constant.ForcusBorderColorBrush)
                {
                    CursorABtnBorderThickness = new Thickness(1, 1, 1, 0);
                    ABtnImageMargin = new Thickness(0, -1, 0, 0);
                    CursorBBtnBorderThickness = new Thickness(1, 1, 1, 1);
                    BBtnImageMargin = new Thickness(0);
                }
                else
                {
                    CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                    BBtnImageMargin = new Thickness(0, -1, 0, 0);
                }
            }
        }

        /// <summary>
        /// Applies exactly the edges and margins of the mode B focus layout, but with the
        /// pointer-over brush. A loses its bottom edge and AB loses its top edge, so B alone keeps
        /// both of those edges.
        /// </summary>
        public void CursorBBtn_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (CursorBBtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorBBtnBorderBrush = Constant.PointerOverBorderColorBrush;

                CursorABtnBorderThickness = new Thickness(1, 1, 1, 0);
                ABtnImageMargin = new Thickness(0, -1, 0, 0);
                CursorBBtnBorderThickness = new Thickness(1, 1, 1, 1);
                BBtnImageMargin = new Thickness(0);
                CursorABBtnBorderThickness = new Thickness(1, 0, 1, 1);
            }
        }

        /// <summary>
        /// Returns to the layout that UpdateCursorBtnForcus uses for modes A and AB. That layout is
        /// the same for both modes, so it is correct whichever of the two is focused.
        /// </summary>
        public void CursorBBtn_PointerExited(object sender, RoutedEventArgs e)
        {
            if (CursorBBtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorBBtnBorderBrush = Constant.UnForcusBorderColorBrush;

                CursorABtnBorderThickness = new Thickness(1, 1, 1, 1);
                ABtnImageMargin = new Thickness(0);
                CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                BBtnImageMargin = new Thickness(0, -1, 0, 0);
                CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
            }
        }

        /// <summary>
        /// With B focused, B drops its bottom edge while AB is set whole, so AB's hover border is
        /// complete. Otherwise AB already sits at full thickness and that is only set again.
        /// </summary>
        public void CursorABBtn_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (CursorABBtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorABBtnBorderBrush = Constant.PointerOverBorderColorBrush;

                if (CursorBBtnBorderBrush == Constant.ForcusBorderColorBrush)
                {
                    CursorBBtnBorderThickness = new Thickness(1, 1, 1, 0);
                    BBtnImageMargin = new Thickness(0, -1, 0, 0);
                    CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
                }
                else
                {
                    CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
                }
            }
        }

        /// <summary>
        /// With B focused, this restores the mode B layout: B whole and AB without its top edge.
        /// Otherwise it restores the edges of the mode A and AB layouts.
        /// </summary>
        public void CursorABBtn_PointerExited(object sender, RoutedEventArgs e)
        {
            if (CursorABBtnBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorABBtnBorderBrush = Constant.UnForcusBorderColorBrush;

                if (CursorBBtnBorderBrush == Constant.ForcusBorderColorBrush)
                {
                    CursorBBtnBorderThickness = new Thickness(1, 1, 1, 1);
                    BBtnImageMargin = new Thickness(0);
                    CursorABBtnBorderThickness = new Thickness(1, 0, 1, 1);

                }
                else
                {
                    CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                    BBtnImageMargin = new Thickness(0, -1, 0, 0);
                    CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);

                }
            }
        }

        /// <summary>
        /// These two buttons only forward the request to the main view model and change no state
        /// held here.
        /// </summary>
        public void CursorMoveToCenterBtn_Click()
        {
            MainViewModel.OnRequestYTCursorCenter();
        }

        public void JumpToCursorBtn_Click()
        {
            MainViewModel.OnRequestYTCursorMoveToCursor();
        }

        /// <summary>
        /// Only the main view model's CursorBtnChecked flag changes; no state held here is reset.
        /// </summary>
        public void ButtonClose_Click()
        {
            MainViewModel.CursorBtnChecked = false;
        }

        /// <summary>
        /// Only the main view model is subscribed here, and the manager is hooked later by
        /// MainViewModel_PropertyChanged. A manager already set before this call is therefore not
        /// followed until YtCursorManagerReplay changes again.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            this.MainViewModel = mainViewModel;

            this.Dispatcher = dispatcer;

            this.MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
        }

        /// <summary>
        /// Example: with the jog dial on and mode B, A gets (1,1,1,0), B gets (1,1,1,1) and AB gets
        /// (1,0,1,1), the same edges as hovering B. With the jog dial off only the brushes return
        /// to unfocused, and thicknesses and margins stay as last set.
        /// </summary>
        private void UpdateCursorBtnForcus()
        {
            if (MainViewModel.YtCursorManagerReplay.JogdialEnable)
            {
                switch (MainViewModel.YtCursorManagerReplay.MoveMode)
                {
                    case CursorMoveMode.A:
                        CursorABtnBorderBrush = Constant.ForcusBorderColorBrush;
                        CursorBBtnBorderBrush = Constant.UnForcusBorderColorBrush;
                        CursorABBtnBorderBrush = Constant.UnForcusBorderColorBrush;

                        CursorABtnBorderThickness = new Thickness(1, 1, 1, 1);
                        ABtnImageMargin = new Thickness(0);
                        CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                        BBtnImageMargin = new Thickness(0, -1, 0, 0);
                        CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
                        break;

                    case CursorMoveMode.B:
                        CursorABtnBorderBrush = Constant.UnForcusBorderColorBrush;
                        CursorBBtnBorderBrush = Constant.ForcusBorderColorBrush;
                        CursorABBtnBorderBrush = Constant.UnForcusBorderColorBrush;

                        CursorABtnBorderThickness = new Thickness(1, 1, 1, 0);
                        ABtnImageMargin = new Thickness(0, -1, 0, 0);
                        CursorBBtnBorderThickness = new Thickness(1, 1, 1, 1);
                        BBtnImageMargin = new Thickness(0);
                        CursorABBtnBorderThickness = new Thickness(1, 0, 1, 1);
                        break;

                    // Modes A and AB share one edge layout, with every border whole except B,
                    // which drops its top and bottom edges; only the brushes differ between the
                    // two.
                    case CursorMoveMode.AB:
                        CursorABtnBorderBrush = Constant.UnForcusBorderColorBrush;
                        CursorBBtnBorderBrush = Constant.UnForcusBorderColorBrush;
                        CursorABBtnBorderBrush = Constant.ForcusBorderColorBrush;

                        CursorABtnBorderThickness = new Thickness(1, 1, 1, 1);
                        ABtnImageMargin = new Thickness(0);
                        CursorBBtnBorderThickness = new Thickness(1, 0, 1, 0);
                        BBtnImageMargin = new Thickness(0, -1, 0, 0);
                        CursorABBtnBorderThickness = new Thickness(1, 1, 1, 1);
                        break;
                }
            }
            else
            {
                CursorABtnBorderBrush = Constant.UnForcusBorderColorBrush;
                CursorBBtnBorderBrush = Constant.UnForcusBorderColorBrush;
                CursorABBtnBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
    }
}
