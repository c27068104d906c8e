/*
 * Shows a button that, when clicked, hands a second control to the main page view model to display
 * alongside this one. Initialize has to supply the view model and that control before any click.
 * Button_Click puts them, the Arrangement and the Closed callback into a parameter object.
 * ContentText is a dependency property whose change callback copies each new value into a private
 * field.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Events;
using System;
using Windows.ApplicationModel.Background;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlExPandButton : UserControl
    {
        private MainPageViewModel mainViewModel;

        private UserControl ExpandControl { get; set; }
        public ArrangementEnum Arrangement { get; set; }

        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register(
            "ContentText",
            typeof(string),
            typeof(UctlExPandButton),
            new PropertyMetadata(string.Empty, OnContentTextChanged));

        public string ContentText
        {
            // Reads the private copy rather than GetValue, so it shows the last value passed to
            // OnContentTextChanged; both start as an empty string.
            get { return HasContentText; }
            set { SetValue(ContentTextProperty, value); }
        }

        private string _HasContentText = string.Empty;
        private string HasContentText
        {
            get { return _HasContentText; }
            set
            {
                _HasContentText = value;
                ContentTextChanged();
            }
        }

        /// <summary>
        /// Copies the new value into HasContentText, whose setter then calls ContentTextChanged.
        /// </summary>
        private static void OnContentTextChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as UctlExPandButton).HasContentText = (string)e.NewValue;
        }

        private void ContentTextChanged()
        {
        }


        public UctlExPandButton()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Must run before Button_Click, because the click calls AddExpandControl on mainViewModel,
        /// which stays null until this runs.
        /// </summary>
        public void Initialize(MainPageViewModel mainVM, UserControl expandControl)
        {
            mainViewModel = mainVM;
            ExpandControl = expandControl;
        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Passing Closed as RemovedAction lets whoever removes the expanded control reset this
            // button's border.
            AddExpandControlParameter addExpandControl = new AddExpandControlParameter
            {
                addControl = ExpandControl,
                baseCpntrol = this,
                Arrangement = Arrangement,
                RemovedAction = Closed,
            };
            // Marks the button with the focus border before the request; Closed switches it back
            // to the unfocused brush.
            btn.BorderBrush = Constant.ForcusBorderColorBrush;
            mainViewModel.AddExpandControl(addExpandControl);
        }

        private void Closed()
        {
            btn.BorderBrush = Constant.UnForcusBorderColorBrush;
        }


        /// <summary>
        /// Prism event type whose payload is the same parameter object the click builds.
        /// </summary>
        public class AddExpandControlEvent : PubSubEvent<AddExpandControlParameter> { }

        public class AddExpandControlParameter
        {
            public UserControl addControl { get; set; }
            public UserControl baseCpntrol { get; set; }
            public ArrangementEnum Arrangement { get; set; }
            public Action RemovedAction { get; set; }
        }


        public enum ArrangementEnum
        {
            LeftTop,
            LeftCenter,
            LeftBottom,
            TopLeft,
            TopCenter,
            TopRight,
            RightTop,
            RightCenter,
            RightBottom,
            BottomLeft,
            BottomCenter,
            BottomRight,
        }
    }
}
