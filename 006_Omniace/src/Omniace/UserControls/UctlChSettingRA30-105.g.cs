#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Omniace.UserControls
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
    public sealed class UctlChSettingRA30_105 : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        bool disposed;

        public global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel ViewModel;
        #pragma warning disable 1591, 169 // Disable missing XML comment and unused variable warnings due to generated code
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Grid mainContainer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.TextBlock ModuleName;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Grid Mode2chSelectChField;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button Color;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button InputMode;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button VolteMode;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button ContactMode;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button ViewPosition;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button ViewRange;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button SignalAmplitude;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button SettingUnit;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button ViewSignal;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Button Sheet;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh1Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh2Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh3Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh4Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh5Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh6Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh7Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton BitCh8Btn;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.RadioButton SelectCh1Button;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Windows.UI.Xaml.Controls.RadioButton SelectCh2Button;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private IUctlChSettingRA30_105_Bindings Bindings;
        #pragma warning restore 1591

        
        public UctlChSettingRA30_105(global::Omniace.ViewModels.MainPageViewModel mainPageView,int slotNo)
        {       this.InitializeComponent();
            this.mainContainer.DataContext = new global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel(mainPageView, slotNo);
            this.ViewModel = this.mainContainer.DataContext as Omniace.ViewModels.UctlChSettingRA30_105ViewModel;
            this.ViewModel.Dispatcher = this.Dispatcher;
            this.SelectCh1Button.GroupName = slotNo.ToString();
            this.SelectCh2Button.GroupName = slotNo.ToString();
            this.SelectCh1Button.IsChecked = this.ViewModel.SelectedChNo == global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel.SelectedCh.Ch1;
            this.SelectCh2Button.IsChecked = this.ViewModel.SelectedChNo == global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel.SelectedCh.Ch2;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                this.ViewModel.Dispose();
            }
            disposed = true;
        }

        private void SelectCh1Button_Checked(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel.SelectedCh.Ch1;
        }

        private void SelectCh2Button_Checked(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel.SelectedCh.Ch2;
        }

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///UserControls/UctlChSettingRA30-105.xaml");
            global::Windows.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 2:
                this.mainContainer = (global::Windows.UI.Xaml.Controls.Grid)(target);
                break;
            case 3:
                this.ModuleName = (global::Windows.UI.Xaml.Controls.TextBlock)(target);
                break;
            case 5:
                this.Mode2chSelectChField = (global::Windows.UI.Xaml.Controls.Grid)(target);
                break;
            case 8:
                this.Color = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 9:
                this.InputMode = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 10:
                this.VolteMode = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 11:
                this.ContactMode = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 12:
                this.ViewPosition = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 13:
                this.ViewRange = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 14:
                this.SignalAmplitude = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 15:
                this.SettingUnit = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 16:
                this.ViewSignal = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 17:
                this.Sheet = (global::Windows.UI.Xaml.Controls.Button)(target);
                break;
            case 26:
                this.BitCh1Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 27:
                this.BitCh2Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 28:
                this.BitCh3Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 29:
                this.BitCh4Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 30:
                this.BitCh5Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 31:
                this.BitCh6Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 32:
                this.BitCh7Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 33:
                this.BitCh8Btn = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                break;
            case 47:
                this.SelectCh1Button = (global::Windows.UI.Xaml.Controls.RadioButton)(target);
                ((global::Windows.UI.Xaml.Controls.RadioButton)this.SelectCh1Button).Checked += this.SelectCh1Button_Checked;
                break;
            case 48:
                this.SelectCh2Button = (global::Windows.UI.Xaml.Controls.RadioButton)(target);
                ((global::Windows.UI.Xaml.Controls.RadioButton)this.SelectCh2Button).Checked += this.SelectCh2Button_Checked;
                break;
            default:
                break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Windows.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Windows.UI.Xaml.Markup.IComponentConnector returnValue = null;
            if (connectionId == 1)
            {
                global::Windows.UI.Xaml.Controls.UserControl element1 = (global::Windows.UI.Xaml.Controls.UserControl)target;
                UctlChSettingRA30_105_obj1_Bindings bindings = new UctlChSettingRA30_105_obj1_Bindings();
                returnValue = bindings;
                bindings.SetDataRoot(this);
                bindings.SetConverterLookupRoot(this);
                this.Bindings = bindings;
                element1.Loading += bindings.Loading;
            }
            return returnValue;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static class XamlBindingSetters
        {
            public static void Set_Windows_UI_Xaml_UIElement_Visibility(global::Windows.UI.Xaml.UIElement obj, global::Windows.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
            public static void Set_Windows_UI_Xaml_UIElement_IsHitTestVisible(global::Windows.UI.Xaml.UIElement obj, bool value)
            {
                obj.IsHitTestVisible = value;
            }
            public static void Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj, global::System.Nullable<bool> value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = (bool) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(bool), targetNullValue);
                obj.IsChecked = value;
            }
            public static void Set_Windows_UI_Xaml_Controls_Control_BorderBrush(global::Windows.UI.Xaml.Controls.Control obj, global::Windows.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = (global::Windows.UI.Xaml.Media.Brush) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Windows.UI.Xaml.Media.Brush), targetNullValue);
                obj.BorderBrush = value;
            }
            public static void Set_Windows_UI_Xaml_Controls_TextBlock_Text(global::Windows.UI.Xaml.Controls.TextBlock obj, string value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = targetNullValue;
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Windows_UI_Xaml_Controls_Control_IsEnabled(global::Windows.UI.Xaml.Controls.Control obj, bool value)
            {
                obj.IsEnabled = value;
            }
            public static void Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(global::Windows.UI.Xaml.Controls.TextBlock obj, global::Windows.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = (global::Windows.UI.Xaml.Media.Brush) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Windows.UI.Xaml.Media.Brush), targetNullValue);
                obj.Foreground = value;
            }
            public static void Set_Windows_UI_Xaml_Documents_Run_Text(global::Windows.UI.Xaml.Documents.Run obj, string value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = targetNullValue;
                obj.Text = value ?? global::System.String.Empty;
            }
            public static void Set_Windows_UI_Xaml_Controls_ContentControl_Content(global::Windows.UI.Xaml.Controls.ContentControl obj, object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(object), targetNullValue);
                obj.Content = value;
            }
            public static void Set_Windows_UI_Xaml_Shapes_Shape_Fill(global::Windows.UI.Xaml.Shapes.Shape obj, global::Windows.UI.Xaml.Media.Brush value, string targetNullValue)
            {
                if (value == null && targetNullValue != null) value = (global::Windows.UI.Xaml.Media.Brush) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::Windows.UI.Xaml.Media.Brush), targetNullValue);
                obj.Fill = value;
            }
        };

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private class UctlChSettingRA30_105_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlChSettingRA30_105_Bindings
        {
            private global::Omniace.UserControls.UctlChSettingRA30_105 dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);

            private global::Windows.UI.Xaml.ResourceDictionary localResources;
            private global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement> converterLookupRoot;

            // Fields for each control that has bindings.
            private global::Windows.UI.Xaml.Controls.Grid obj4;
            private global::Windows.UI.Xaml.Controls.Grid obj5;
            private global::Windows.UI.Xaml.Controls.Grid obj6;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj7;
            private global::Windows.UI.Xaml.Controls.Button obj8;
            private global::Windows.UI.Xaml.Controls.Button obj9;
            private global::Windows.UI.Xaml.Controls.Button obj10;
            private global::Windows.UI.Xaml.Controls.Button obj11;
            private global::Windows.UI.Xaml.Controls.Button obj12;
            private global::Windows.UI.Xaml.Controls.Button obj13;
            private global::Windows.UI.Xaml.Controls.Button obj14;
            private global::Windows.UI.Xaml.Controls.Button obj15;
            private global::Windows.UI.Xaml.Controls.Button obj16;
            private global::Windows.UI.Xaml.Controls.Button obj17;
            private global::Windows.UI.Xaml.Controls.TextBlock obj18;
            private global::Windows.UI.Xaml.Controls.TextBlock obj19;
            private global::Windows.UI.Xaml.Documents.Run obj20;
            private global::Windows.UI.Xaml.Controls.TextBlock obj21;
            private global::Windows.UI.Xaml.Controls.TextBlock obj22;
            private global::Windows.UI.Xaml.Controls.TextBlock obj23;
            private global::Windows.UI.Xaml.Controls.TextBlock obj24;
            private global::Windows.UI.Xaml.Controls.TextBlock obj25;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj26;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj27;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj28;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj29;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj30;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj31;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj32;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj33;
            private global::Windows.UI.Xaml.Controls.TextBlock obj34;
            private global::Windows.UI.Xaml.Controls.TextBlock obj35;
            private global::Windows.UI.Xaml.Controls.TextBlock obj36;
            private global::Windows.UI.Xaml.Controls.TextBlock obj37;
            private global::Windows.UI.Xaml.Controls.TextBlock obj38;
            private global::Windows.UI.Xaml.Documents.Run obj39;
            private global::Windows.UI.Xaml.Documents.Run obj40;
            private global::Windows.UI.Xaml.Documents.Run obj41;
            private global::Windows.UI.Xaml.Controls.TextBlock obj42;
            private global::Windows.UI.Xaml.Controls.TextBlock obj43;
            private global::Windows.UI.Xaml.Controls.TextBlock obj44;
            private global::Windows.UI.Xaml.Shapes.Rectangle obj45;
            private global::Windows.UI.Xaml.Controls.TextBlock obj46;
            private global::Windows.UI.Xaml.Controls.TextBlock obj49;

            private UctlChSettingRA30_105_obj1_BindingsTracking bindingsTracking;
            private global::Windows.UI.Xaml.RoutedEventHandler obj7Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj8Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj8RightTapped;
            private global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs> obj8LosingFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj8PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj8PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj9Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj9RightTapped;
            private global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs> obj9LosingFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj9PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj9PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj10Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj10RightTapped;
            private global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs> obj10LosingFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj10PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj10PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj11Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj11RightTapped;
            private global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs> obj11LosingFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj11PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj11PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj12Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj12LostFocus;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj12RightTapped;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj12PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj12PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj13Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj13LostFocus;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj13RightTapped;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj13PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj13PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj14Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj14LostFocus;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj14RightTapped;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj14PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj14PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj15Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj15RightTapped;
            private global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs> obj15LosingFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj15PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj15PointerExited;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj16PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj16PointerExited;
            private global::Windows.UI.Xaml.RoutedEventHandler obj16Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj16RightTapped;
            private global::Windows.UI.Xaml.RoutedEventHandler obj17Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj17RightTapped;
            private global::Windows.UI.Xaml.RoutedEventHandler obj17LostFocus;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj17PointerEntered;
            private global::Windows.UI.Xaml.Input.PointerEventHandler obj17PointerExited;

            public UctlChSettingRA30_105_obj1_Bindings()
            {
                this.bindingsTracking = new UctlChSettingRA30_105_obj1_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(int connectionId, object target)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                case 4:
                    this.obj4 = (global::Windows.UI.Xaml.Controls.Grid)target;
                    this.bindingsTracking.RegisterTwoWayListener_4(this.obj4);
                    break;
                case 5:
                    this.obj5 = (global::Windows.UI.Xaml.Controls.Grid)target;
                    this.bindingsTracking.RegisterTwoWayListener_5(this.obj5);
                    break;
                case 6:
                    this.obj6 = (global::Windows.UI.Xaml.Controls.Grid)target;
                    this.bindingsTracking.RegisterTwoWayListener_6(this.obj6);
                    break;
                case 7:
                    this.obj7 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    this.obj7Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj7_Click;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)this.obj7).Click += this.obj7Click;
                    this.bindingsTracking.RegisterTwoWayListener_7(this.obj7);
                    break;
                case 8:
                    this.obj8 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj8Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj8_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj8).Click += this.obj8Click;
                    this.obj8RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj8_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj8).RightTapped += this.obj8RightTapped;
                    this.obj8LosingFocus = ( global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs>)this.obj8_LosingFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj8).LosingFocus += this.obj8LosingFocus;
                    this.obj8PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj8_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj8).PointerEntered += this.obj8PointerEntered;
                    this.obj8PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj8_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj8).PointerExited += this.obj8PointerExited;
                    break;
                case 9:
                    this.obj9 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj9Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj9_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj9).Click += this.obj9Click;
                    this.obj9RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj9_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj9).RightTapped += this.obj9RightTapped;
                    this.obj9LosingFocus = ( global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs>)this.obj9_LosingFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj9).LosingFocus += this.obj9LosingFocus;
                    this.obj9PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj9_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj9).PointerEntered += this.obj9PointerEntered;
                    this.obj9PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj9_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj9).PointerExited += this.obj9PointerExited;
                    break;
                case 10:
                    this.obj10 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj10Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj10_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj10).Click += this.obj10Click;
                    this.obj10RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj10_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj10).RightTapped += this.obj10RightTapped;
                    this.obj10LosingFocus = ( global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs>)this.obj10_LosingFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj10).LosingFocus += this.obj10LosingFocus;
                    this.obj10PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj10_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj10).PointerEntered += this.obj10PointerEntered;
                    this.obj10PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj10_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj10).PointerExited += this.obj10PointerExited;
                    break;
                case 11:
                    this.obj11 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj11Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj11_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj11).Click += this.obj11Click;
                    this.obj11RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj11_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj11).RightTapped += this.obj11RightTapped;
                    this.obj11LosingFocus = ( global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs>)this.obj11_LosingFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj11).LosingFocus += this.obj11LosingFocus;
                    this.obj11PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj11_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj11).PointerEntered += this.obj11PointerEntered;
                    this.obj11PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj11_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj11).PointerExited += this.obj11PointerExited;
                    break;
                case 12:
                    this.obj12 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj12Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj12_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj12).Click += this.obj12Click;
                    this.obj12LostFocus = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj12_LostFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj12).LostFocus += this.obj12LostFocus;
                    this.obj12RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj12_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj12).RightTapped += this.obj12RightTapped;
                    this.obj12PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj12_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj12).PointerEntered += this.obj12PointerEntered;
                    this.obj12PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj12_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj12).PointerExited += this.obj12PointerExited;
                    break;
                case 13:
                    this.obj13 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj13Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj13_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj13).Click += this.obj13Click;
                    this.obj13LostFocus = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj13_LostFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj13).LostFocus += this.obj13LostFocus;
                    this.obj13RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj13_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj13).RightTapped += this.obj13RightTapped;
                    this.obj13PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj13_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj13).PointerEntered += this.obj13PointerEntered;
                    this.obj13PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj13_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj13).PointerExited += this.obj13PointerExited;
                    break;
                case 14:
                    this.obj14 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj14Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj14_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj14).Click += this.obj14Click;
                    this.obj14LostFocus = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj14_LostFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj14).LostFocus += this.obj14LostFocus;
                    this.obj14RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj14_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj14).RightTapped += this.obj14RightTapped;
                    this.obj14PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj14_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj14).PointerEntered += this.obj14PointerEntered;
                    this.obj14PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj14_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj14).PointerExited += this.obj14PointerExited;
                    break;
                case 15:
                    this.obj15 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj15Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj15_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj15).Click += this.obj15Click;
                    this.obj15RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj15_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj15).RightTapped += this.obj15RightTapped;
                    this.obj15LosingFocus = ( global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Xaml.UIElement, global::Windows.UI.Xaml.Input.LosingFocusEventArgs>)this.obj15_LosingFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj15).LosingFocus += this.obj15LosingFocus;
                    this.obj15PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj15_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj15).PointerEntered += this.obj15PointerEntered;
                    this.obj15PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj15_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj15).PointerExited += this.obj15PointerExited;
                    break;
                case 16:
                    this.obj16 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj16PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj16_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj16).PointerEntered += this.obj16PointerEntered;
                    this.obj16PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj16_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj16).PointerExited += this.obj16PointerExited;
                    this.obj16Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj16_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj16).Click += this.obj16Click;
                    this.obj16RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj16_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj16).RightTapped += this.obj16RightTapped;
                    break;
                case 17:
                    this.obj17 = (global::Windows.UI.Xaml.Controls.Button)target;
                    this.obj17Click = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj17_Click;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj17).Click += this.obj17Click;
                    this.obj17RightTapped = ( global::Windows.UI.Xaml.Input.RightTappedEventHandler)this.obj17_RightTapped;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj17).RightTapped += this.obj17RightTapped;
                    this.obj17LostFocus = ( global::Windows.UI.Xaml.RoutedEventHandler)this.obj17_LostFocus;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj17).LostFocus += this.obj17LostFocus;
                    this.obj17PointerEntered = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj17_PointerEntered;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj17).PointerEntered += this.obj17PointerEntered;
                    this.obj17PointerExited = ( global::Windows.UI.Xaml.Input.PointerEventHandler)this.obj17_PointerExited;
                    ((global::Windows.UI.Xaml.Controls.Button)this.obj17).PointerExited += this.obj17PointerExited;
                    break;
                case 18:
                    this.obj18 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 19:
                    this.obj19 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 20:
                    this.obj20 = (global::Windows.UI.Xaml.Documents.Run)target;
                    break;
                case 21:
                    this.obj21 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 22:
                    this.obj22 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 23:
                    this.obj23 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 24:
                    this.obj24 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 25:
                    this.obj25 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 26:
                    this.obj26 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 27:
                    this.obj27 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 28:
                    this.obj28 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 29:
                    this.obj29 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 30:
                    this.obj30 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 31:
                    this.obj31 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 32:
                    this.obj32 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 33:
                    this.obj33 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;
                    break;
                case 34:
                    this.obj34 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 35:
                    this.obj35 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 36:
                    this.obj36 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 37:
                    this.obj37 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 38:
                    this.obj38 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 39:
                    this.obj39 = (global::Windows.UI.Xaml.Documents.Run)target;
                    break;
                case 40:
                    this.obj40 = (global::Windows.UI.Xaml.Documents.Run)target;
                    break;
                case 41:
                    this.obj41 = (global::Windows.UI.Xaml.Documents.Run)target;
                    break;
                case 42:
                    this.obj42 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 43:
                    this.obj43 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 44:
                    this.obj44 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 45:
                    this.obj45 = (global::Windows.UI.Xaml.Shapes.Rectangle)target;
                    break;
                case 46:
                    this.obj46 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 47:
                    break;
                case 48:
                    break;
                case 49:
                    this.obj49 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                default:
                    break;
                }
            }

            public void Initialize()
            {
                if (!this.initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }

            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = (global::Omniace.UserControls.UctlChSettingRA30_105)newDataRoot;
                    return true;
                }
                return false;
            }

            public void Loading(global::Windows.UI.Xaml.FrameworkElement src, object data)
            {
                this.Initialize();
            }

            public void SetConverterLookupRoot(global::Windows.UI.Xaml.FrameworkElement rootElement)
            {
                this.converterLookupRoot = new global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement>(rootElement);
            }

            public global::Windows.UI.Xaml.Data.IValueConverter LookupConverter(string key)
            {
                if (this.localResources == null)
                {
                    global::Windows.UI.Xaml.FrameworkElement r;
                    this.converterLookupRoot.TryGetTarget(out r);
                    this.localResources = r.Resources;
                    this.converterLookupRoot = null;
                }
                return (global::Windows.UI.Xaml.Data.IValueConverter) (this.localResources.ContainsKey(key) ? this.localResources[key] : global::Windows.UI.Xaml.Application.Current.Resources[key]);
            }

            // IUctlChSettingRA30_105_Bindings

            // Update methods for each path node used in binding steps.
            private void Update_(global::Omniace.UserControls.UctlChSettingRA30_105 obj, int phase)
            {
                if (obj != null)
                {
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel(obj.ViewModel, phase);
                    }
                }
            }
            private void Update_ViewModel(global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null && (phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    this.Update_ViewModel_SettingEnable(obj.SettingEnable, phase);
                    this.Update_ViewModel_Enabled(obj.Enabled, phase);
                    this.Update_ViewModel_ActiveSwitch(obj.ActiveSwitch, phase);
                    this.Update_ViewModel_ChannelColorBorderBrush(obj.ChannelColorBorderBrush, phase);
                    this.Update_ViewModel_InputModeBorderBrush(obj.InputModeBorderBrush, phase);
                    this.Update_ViewModel_VolteModeBorderBrush(obj.VolteModeBorderBrush, phase);
                    this.Update_ViewModel_InputMode(obj.InputMode, phase);
                    this.Update_ViewModel_ContactModeBorderBrush(obj.ContactModeBorderBrush, phase);
                    this.Update_ViewModel_ViewPositionBorderBrush(obj.ViewPositionBorderBrush, phase);
                    this.Update_ViewModel_ViewRangeBorderBrush(obj.ViewRangeBorderBrush, phase);
                    this.Update_ViewModel_SignalAmplitudeBorderBrush(obj.SignalAmplitudeBorderBrush, phase);
                    this.Update_ViewModel_SettingUnitBorderBrush(obj.SettingUnitBorderBrush, phase);
                    this.Update_ViewModel_ViewSignalBorderBrush(obj.ViewSignalBorderBrush, phase);
                    this.Update_ViewModel_SheetNoEnabled(obj.SheetNoEnabled, phase);
                    this.Update_ViewModel_SheetBorderBrush(obj.SheetBorderBrush, phase);
                    this.Update_ViewModel_SheetNoTitleForeground(obj.SheetNoTitleForeground, phase);
                    this.Update_ViewModel_SheetNoForeground(obj.SheetNoForeground, phase);
                    this.Update_ViewModel_SheetNo(obj.SheetNo, phase);
                    this.Update_ViewModel_Ch1AssignedAreaName(obj.Ch1AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh1(obj.VisibilityCh1, phase);
                    this.Update_ViewModel_Ch2AssignedAreaName(obj.Ch2AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh2(obj.VisibilityCh2, phase);
                    this.Update_ViewModel_Ch3AssignedAreaName(obj.Ch3AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh3(obj.VisibilityCh3, phase);
                    this.Update_ViewModel_Ch4AssignedAreaName(obj.Ch4AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh4(obj.VisibilityCh4, phase);
                    this.Update_ViewModel_Ch5AssignedAreaName(obj.Ch5AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh5(obj.VisibilityCh5, phase);
                    this.Update_ViewModel_Ch6AssignedAreaName(obj.Ch6AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh6(obj.VisibilityCh6, phase);
                    this.Update_ViewModel_Ch7AssignedAreaName(obj.Ch7AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh7(obj.VisibilityCh7, phase);
                    this.Update_ViewModel_Ch8AssignedAreaName(obj.Ch8AssignedAreaName, phase);
                    this.Update_ViewModel_VisibilityCh8(obj.VisibilityCh8, phase);
                    this.Update_ViewModel_SettingUnit(obj.SettingUnit, phase);
                    this.Update_ViewModel_SignalAmplitude(obj.SignalAmplitude, phase);
                    this.Update_ViewModel_ViewRange(obj.ViewRange, phase);
                    this.Update_ViewModel_ViewPosition(obj.ViewPosition, phase);
                    this.Update_ViewModel_ContactMode(obj.ContactMode, phase);
                    this.Update_ViewModel_VolteMode(obj.VolteMode, phase);
                    this.Update_ViewModel_ChannelColor(obj.ChannelColor, phase);
                    this.Update_ViewModel_ActiveText(obj.ActiveText, phase);
                    this.Update_ViewModel_NotSupportedText(obj.NotSupportedText, phase);
                }
            }
            private void Update_ViewModel_SettingEnable(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj4, (global::Windows.UI.Xaml.Visibility)(global::System.Object)this.LookupConverter("BoolUnVisibilityCvt").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Visibility), null, null));
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj5, (global::Windows.UI.Xaml.Visibility)(global::System.Object)this.LookupConverter("BoolVisibilityCvt").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Visibility), null, null));
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj6, (global::Windows.UI.Xaml.Visibility)(global::System.Object)this.LookupConverter("BoolVisibilityCvt").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_Enabled(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_IsHitTestVisible(this.obj7, obj);
                }
            }
            private void Update_ViewModel_ActiveSwitch(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj7, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_ChannelColorBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj8, obj, null);
                }
            }
            private void Update_ViewModel_InputModeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj9, obj, null);
                }
            }
            private void Update_ViewModel_VolteModeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj10, obj, null);
                }
            }
            private void Update_ViewModel_InputMode(global::Omniace.Modules.ModuleRA30_105Channel.InputModeEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj10, (global::Windows.UI.Xaml.Visibility)(global::System.Object)this.LookupConverter("EnumVisible").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Visibility), (global::System.Object) "Voltage", null));
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj11, (global::Windows.UI.Xaml.Visibility)(global::System.Object)this.LookupConverter("EnumVisible").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Visibility), (global::System.Object) "Contact", null));
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj44, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_ContactModeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj11, obj, null);
                }
            }
            private void Update_ViewModel_ViewPositionBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj12, obj, null);
                }
            }
            private void Update_ViewModel_ViewRangeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj13, obj, null);
                }
            }
            private void Update_ViewModel_SignalAmplitudeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj14, obj, null);
                }
            }
            private void Update_ViewModel_SettingUnitBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj15, obj, null);
                }
            }
            private void Update_ViewModel_ViewSignalBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj16, obj, null);
                }
            }
            private void Update_ViewModel_SheetNoEnabled(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj16, obj);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj17, obj);
                }
            }
            private void Update_ViewModel_SheetBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj17, obj, null);
                }
            }
            private void Update_ViewModel_SheetNoTitleForeground(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj18, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj21, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj22, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj23, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj24, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj25, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj34, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj35, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj36, obj, null);
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj37, obj, null);
                }
            }
            private void Update_ViewModel_SheetNoForeground(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj19, obj, null);
                }
            }
            private void Update_ViewModel_SheetNo(global::Omniace.ViewModels.MainPageViewModel.SheetEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj20, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_Ch1AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj26, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh1(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj26, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch2AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj27, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh2(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj27, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch3AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj28, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh3(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj28, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch4AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj29, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh4(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj29, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch5AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj30, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh5(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj30, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch6AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj31, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh6(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj31, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch7AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj32, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh7(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj32, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_Ch8AssignedAreaName(global::Omniace.Models.GraphSetting.AreaName obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj33, this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.Object), null, null), null);
                }
            }
            private void Update_ViewModel_VisibilityCh8(bool obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj33, (global::System.Nullable<bool>)(obj), null);
                }
            }
            private void Update_ViewModel_SettingUnit(global::Omniace.Modules.ModuleRA30_105Channel.SettingUnitEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj38, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_SignalAmplitude(double obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj39, obj.ToString(), null);
                }
            }
            private void Update_ViewModel_ViewRange(float obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj40, obj.ToString(), null);
                }
            }
            private void Update_ViewModel_ViewPosition(float obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj41, obj.ToString(), null);
                }
            }
            private void Update_ViewModel_ContactMode(global::Omniace.Modules.ModuleRA30_105Channel.ContactModeEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj42, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_VolteMode(global::Omniace.Modules.ModuleRA30_105Channel.VolteModeEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj43, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_ChannelColor(int obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Shapes_Shape_Fill(this.obj45, (global::Windows.UI.Xaml.Media.Brush)(global::System.Object)this.LookupConverter("IndexToColor").Convert((global::System.Object)(obj), typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            private void Update_ViewModel_ActiveText(global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel.Active obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj46, (string)(global::System.Object)this.LookupConverter("EnumTextCvt").Convert((global::System.Object)(obj), typeof(global::System.String), null, null), null);
                }
            }
            private void Update_ViewModel_NotSupportedText(string obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    UctlChSettingRA30_105.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj49, obj, null);
                }
            }
            private void UpdateTwoWay_4_Visibility()
            {
                if (this.initialized && dataRoot != null && dataRoot.ViewModel != null)
                {
                    dataRoot.ViewModel.SettingEnable = (bool)(global::System.Object)this.LookupConverter("BoolUnVisibilityCvt").ConvertBack((global::System.Object)(((global::Windows.UI.Xaml.UIElement)this.obj4).Visibility), typeof(bool), null, null);
                }
            }
            private void UpdateTwoWay_5_Visibility()
            {
                if (this.initialized && dataRoot != null && dataRoot.ViewModel != null)
                {
                    dataRoot.ViewModel.SettingEnable = (bool)(global::System.Object)this.LookupConverter("BoolVisibilityCvt").ConvertBack((global::System.Object)(((global::Windows.UI.Xaml.UIElement)this.obj5).Visibility), typeof(bool), null, null);
                }
            }
            private void UpdateTwoWay_6_Visibility()
            {
                if (this.initialized && dataRoot != null && dataRoot.ViewModel != null)
                {
                    dataRoot.ViewModel.SettingEnable = (bool)(global::System.Object)this.LookupConverter("BoolVisibilityCvt").ConvertBack((global::System.Object)(((global::Windows.UI.Xaml.UIElement)this.obj6).Visibility), typeof(bool), null, null);
                }
            }
            private void UpdateTwoWay_7_IsChecked()
            {
                if (this.initialized && dataRoot != null && dataRoot.ViewModel != null)
                {
                    dataRoot.ViewModel.ActiveSwitch = (bool)this.obj7.IsChecked;
                }
            }

            private void obj7_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SendCmdActiveChange();
            }
            private void obj8_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ChannelColor_Click(sender, e);
            }
            private void obj8_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ChannelColor_RightTapped(sender, e);
            }
            private void obj8_LosingFocus(global::Windows.UI.Xaml.UIElement sender, global::Windows.UI.Xaml.Input.LosingFocusEventArgs e)
            {
                this.dataRoot.ViewModel.ChannelColor_LostFocus(sender, e);
            }
            private void obj8_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ChannelColor_PointerEntered(sender, e);
            }
            private void obj8_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ChannelColor_PointerExited(sender, e);
            }
            private void obj9_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.InputMode_Click(sender, e);
            }
            private void obj9_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.InputMode_RightTapped(sender, e);
            }
            private void obj9_LosingFocus(global::Windows.UI.Xaml.UIElement sender, global::Windows.UI.Xaml.Input.LosingFocusEventArgs e)
            {
                this.dataRoot.ViewModel.InputMode_LostFocus(sender, e);
            }
            private void obj9_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.InputMode_PointerEntered(sender, e);
            }
            private void obj9_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.InputMode_PointerExited(sender, e);
            }
            private void obj10_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.VolteMode_Click(sender, e);
            }
            private void obj10_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.VolteMode_RightTapped(sender, e);
            }
            private void obj10_LosingFocus(global::Windows.UI.Xaml.UIElement sender, global::Windows.UI.Xaml.Input.LosingFocusEventArgs e)
            {
                this.dataRoot.ViewModel.VolteMode_LostFocus(sender, e);
            }
            private void obj10_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.VolteMode_PointerEntered(sender, e);
            }
            private void obj10_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.VolteMode_PointerExited(sender, e);
            }
            private void obj11_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ContactMode_Click(sender, e);
            }
            private void obj11_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ContactMode_RightTapped(sender, e);
            }
            private void obj11_LosingFocus(global::Windows.UI.Xaml.UIElement sender, global::Windows.UI.Xaml.Input.LosingFocusEventArgs e)
            {
                this.dataRoot.ViewModel.ContactMode_LostFocus(sender, e);
            }
            private void obj11_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ContactMode_PointerEntered(sender, e);
            }
            private void obj11_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ContactMode_PointerExited(sender, e);
            }
            private void obj12_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewPosition_Click(sender, e);
            }
            private void obj12_LostFocus(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewPosition_LostFocus(sender, e);
            }
            private void obj12_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewPosition_RightTapped(sender, e);
            }
            private void obj12_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewPosition_PointerEntered(sender, e);
            }
            private void obj12_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewPosition_PointerExited(sender, e);
            }
            private void obj13_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewRange_Click(sender, e);
            }
            private void obj13_LostFocus(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewRange_LostFocus(sender, e);
            }
            private void obj13_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewRange_RightTapped(sender, e);
            }
            private void obj13_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewRange_PointerEntered(sender, e);
            }
            private void obj13_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewRange_PointerExited(sender, e);
            }
            private void obj14_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SignalAmplitude_Click(sender, e);
            }
            private void obj14_LostFocus(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SignalAmplitude_LostFocus(sender, e);
            }
            private void obj14_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SignalAmplitude_RightTapped(sender, e);
            }
            private void obj14_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SignalAmplitude_PointerEntered(sender, e);
            }
            private void obj14_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SignalAmplitude_PointerExited(sender, e);
            }
            private void obj15_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SettingUnit_Click(sender, e);
            }
            private void obj15_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SettingUnit_RightTapped(sender, e);
            }
            private void obj15_LosingFocus(global::Windows.UI.Xaml.UIElement sender, global::Windows.UI.Xaml.Input.LosingFocusEventArgs e)
            {
                this.dataRoot.ViewModel.SettingUnit_LostFocus(sender, e);
            }
            private void obj15_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SettingUnit_PointerEntered(sender, e);
            }
            private void obj15_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.SettingUnit_PointerExited(sender, e);
            }
            private void obj16_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewSignal_PointerEntered(sender, e);
            }
            private void obj16_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewSignal_PointerExited(sender, e);
            }
            private void obj16_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewSignal_Click(sender, e);
            }
            private void obj16_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.ViewSignal_RightTapped(sender, e);
            }
            private void obj17_Click(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Sheet_Click(sender, e);
            }
            private void obj17_RightTapped(global::System.Object sender, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Sheet_RightTapped(sender, e);
            }
            private void obj17_LostFocus(global::System.Object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Sheet_LostFocus(sender, e);
            }
            private void obj17_PointerEntered(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Sheet_PointerEntered(sender, e);
            }
            private void obj17_PointerExited(global::System.Object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Sheet_PointerExited(sender, e);
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class UctlChSettingRA30_105_obj1_BindingsTracking
            {
                private global::System.WeakReference<UctlChSettingRA30_105_obj1_Bindings> weakRefToBindingObj; 

                public UctlChSettingRA30_105_obj1_BindingsTracking(UctlChSettingRA30_105_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<UctlChSettingRA30_105_obj1_Bindings>(obj);
                }

                public UctlChSettingRA30_105_obj1_Bindings TryGetBindingObject()
                {
                    UctlChSettingRA30_105_obj1_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }

                public void ReleaseAllListeners()
                {
                    UpdateChildListeners_ViewModel(null);
                }

                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlChSettingRA30_105_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel dataSource = sender as global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (dataSource != null)
                            {
                                bindings.Update_ViewModel_SettingEnable(dataSource.SettingEnable, DATA_CHANGED);
                                bindings.Update_ViewModel_Enabled(dataSource.Enabled, DATA_CHANGED);
                                bindings.Update_ViewModel_ActiveSwitch(dataSource.ActiveSwitch, DATA_CHANGED);
                                bindings.Update_ViewModel_ChannelColorBorderBrush(dataSource.ChannelColorBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_InputModeBorderBrush(dataSource.InputModeBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_VolteModeBorderBrush(dataSource.VolteModeBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_InputMode(dataSource.InputMode, DATA_CHANGED);
                                bindings.Update_ViewModel_ContactModeBorderBrush(dataSource.ContactModeBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_ViewPositionBorderBrush(dataSource.ViewPositionBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_ViewRangeBorderBrush(dataSource.ViewRangeBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_SignalAmplitudeBorderBrush(dataSource.SignalAmplitudeBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_SettingUnitBorderBrush(dataSource.SettingUnitBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_ViewSignalBorderBrush(dataSource.ViewSignalBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_SheetNoEnabled(dataSource.SheetNoEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_SheetBorderBrush(dataSource.SheetBorderBrush, DATA_CHANGED);
                                bindings.Update_ViewModel_SheetNoTitleForeground(dataSource.SheetNoTitleForeground, DATA_CHANGED);
                                bindings.Update_ViewModel_SheetNoForeground(dataSource.SheetNoForeground, DATA_CHANGED);
                                bindings.Update_ViewModel_SheetNo(dataSource.SheetNo, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch1AssignedAreaName(dataSource.Ch1AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh1(dataSource.VisibilityCh1, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch2AssignedAreaName(dataSource.Ch2AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh2(dataSource.VisibilityCh2, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch3AssignedAreaName(dataSource.Ch3AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh3(dataSource.VisibilityCh3, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch4AssignedAreaName(dataSource.Ch4AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh4(dataSource.VisibilityCh4, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch5AssignedAreaName(dataSource.Ch5AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh5(dataSource.VisibilityCh5, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch6AssignedAreaName(dataSource.Ch6AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh6(dataSource.VisibilityCh6, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch7AssignedAreaName(dataSource.Ch7AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh7(dataSource.VisibilityCh7, DATA_CHANGED);
                                bindings.Update_ViewModel_Ch8AssignedAreaName(dataSource.Ch8AssignedAreaName, DATA_CHANGED);
                                bindings.Update_ViewModel_VisibilityCh8(dataSource.VisibilityCh8, DATA_CHANGED);
                                bindings.Update_ViewModel_SettingUnit(dataSource.SettingUnit, DATA_CHANGED);
                                bindings.Update_ViewModel_SignalAmplitude(dataSource.SignalAmplitude, DATA_CHANGED);
                                bindings.Update_ViewModel_ViewRange(dataSource.ViewRange, DATA_CHANGED);
                                bindings.Update_ViewModel_ViewPosition(dataSource.ViewPosition, DATA_CHANGED);
                                bindings.Update_ViewModel_ContactMode(dataSource.ContactMode, DATA_CHANGED);
                                bindings.Update_ViewModel_VolteMode(dataSource.VolteMode, DATA_CHANGED);
                                bindings.Update_ViewModel_ChannelColor(dataSource.ChannelColor, DATA_CHANGED);
                                bindings.Update_ViewModel_ActiveText(dataSource.ActiveText, DATA_CHANGED);
                                bindings.Update_ViewModel_NotSupportedText(dataSource.NotSupportedText, DATA_CHANGED);
                                return;
                            }
                        }
                        else
                        {
                            switch(propName)
                            {
                            case "SettingEnable":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SettingEnable(dataSource.SettingEnable, DATA_CHANGED);
                                }
                                break;
                            case "Enabled":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Enabled(dataSource.Enabled, DATA_CHANGED);
                                }
                                break;
                            case "ActiveSwitch":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ActiveSwitch(dataSource.ActiveSwitch, DATA_CHANGED);
                                }
                                break;
                            case "ChannelColorBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ChannelColorBorderBrush(dataSource.ChannelColorBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "InputModeBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_InputModeBorderBrush(dataSource.InputModeBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "VolteModeBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VolteModeBorderBrush(dataSource.VolteModeBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "InputMode":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_InputMode(dataSource.InputMode, DATA_CHANGED);
                                }
                                break;
                            case "ContactModeBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ContactModeBorderBrush(dataSource.ContactModeBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "ViewPositionBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ViewPositionBorderBrush(dataSource.ViewPositionBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "ViewRangeBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ViewRangeBorderBrush(dataSource.ViewRangeBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "SignalAmplitudeBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SignalAmplitudeBorderBrush(dataSource.SignalAmplitudeBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "SettingUnitBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SettingUnitBorderBrush(dataSource.SettingUnitBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "ViewSignalBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ViewSignalBorderBrush(dataSource.ViewSignalBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "SheetNoEnabled":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SheetNoEnabled(dataSource.SheetNoEnabled, DATA_CHANGED);
                                }
                                break;
                            case "SheetBorderBrush":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SheetBorderBrush(dataSource.SheetBorderBrush, DATA_CHANGED);
                                }
                                break;
                            case "SheetNoTitleForeground":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SheetNoTitleForeground(dataSource.SheetNoTitleForeground, DATA_CHANGED);
                                }
                                break;
                            case "SheetNoForeground":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SheetNoForeground(dataSource.SheetNoForeground, DATA_CHANGED);
                                }
                                break;
                            case "SheetNo":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SheetNo(dataSource.SheetNo, DATA_CHANGED);
                                }
                                break;
                            case "Ch1AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch1AssignedAreaName(dataSource.Ch1AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh1":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh1(dataSource.VisibilityCh1, DATA_CHANGED);
                                }
                                break;
                            case "Ch2AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch2AssignedAreaName(dataSource.Ch2AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh2":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh2(dataSource.VisibilityCh2, DATA_CHANGED);
                                }
                                break;
                            case "Ch3AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch3AssignedAreaName(dataSource.Ch3AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh3":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh3(dataSource.VisibilityCh3, DATA_CHANGED);
                                }
                                break;
                            case "Ch4AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch4AssignedAreaName(dataSource.Ch4AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh4":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh4(dataSource.VisibilityCh4, DATA_CHANGED);
                                }
                                break;
                            case "Ch5AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch5AssignedAreaName(dataSource.Ch5AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh5":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh5(dataSource.VisibilityCh5, DATA_CHANGED);
                                }
                                break;
                            case "Ch6AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch6AssignedAreaName(dataSource.Ch6AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh6":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh6(dataSource.VisibilityCh6, DATA_CHANGED);
                                }
                                break;
                            case "Ch7AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch7AssignedAreaName(dataSource.Ch7AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh7":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh7(dataSource.VisibilityCh7, DATA_CHANGED);
                                }
                                break;
                            case "Ch8AssignedAreaName":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_Ch8AssignedAreaName(dataSource.Ch8AssignedAreaName, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityCh8":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VisibilityCh8(dataSource.VisibilityCh8, DATA_CHANGED);
                                }
                                break;
                            case "SettingUnit":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SettingUnit(dataSource.SettingUnit, DATA_CHANGED);
                                }
                                break;
                            case "SignalAmplitude":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_SignalAmplitude(dataSource.SignalAmplitude, DATA_CHANGED);
                                }
                                break;
                            case "ViewRange":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ViewRange(dataSource.ViewRange, DATA_CHANGED);
                                }
                                break;
                            case "ViewPosition":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ViewPosition(dataSource.ViewPosition, DATA_CHANGED);
                                }
                                break;
                            case "ContactMode":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ContactMode(dataSource.ContactMode, DATA_CHANGED);
                                }
                                break;
                            case "VolteMode":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_VolteMode(dataSource.VolteMode, DATA_CHANGED);
                                }
                                break;
                            case "ChannelColor":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ChannelColor(dataSource.ChannelColor, DATA_CHANGED);
                                }
                                break;
                            case "ActiveText":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_ActiveText(dataSource.ActiveText, DATA_CHANGED);
                                }
                                break;
                            case "NotSupportedText":
                                if (dataSource != null)
                                {
                                    bindings.Update_ViewModel_NotSupportedText(dataSource.NotSupportedText, DATA_CHANGED);
                                }
                                break;
                            }
                        }
                    }
                }

                public void UpdateChildListeners_ViewModel(global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel obj)
                {
                    if (obj != this.cache_ViewModel)
                    {
                        if(this.cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                            this.cache_ViewModel = null;
                        }
                        if(obj != null)
                        {
                            this.cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel;
                        }
                    }
                }

                private global::Omniace.ViewModels.UctlChSettingRA30_105ViewModel cache_ViewModel = null;
                public void RegisterTwoWayListener_4(global::Windows.UI.Xaml.Controls.Grid sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Windows.UI.Xaml.UIElement.VisibilityProperty, (d, p) => {
                        UctlChSettingRA30_105_obj1_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_4_Visibility();
                        }
                    });

                }
                public void RegisterTwoWayListener_5(global::Windows.UI.Xaml.Controls.Grid sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Windows.UI.Xaml.UIElement.VisibilityProperty, (d, p) => {
                        UctlChSettingRA30_105_obj1_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_5_Visibility();
                        }
                    });

                }
                public void RegisterTwoWayListener_6(global::Windows.UI.Xaml.Controls.Grid sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Windows.UI.Xaml.UIElement.VisibilityProperty, (d, p) => {
                        UctlChSettingRA30_105_obj1_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_6_Visibility();
                        }
                    });

                }
                public void RegisterTwoWayListener_7(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (d, p) => {
                        UctlChSettingRA30_105_obj1_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_7_IsChecked();
                        }
                    });

                }
            }
        }

        /// <summary>
        /// Interface providing functionality to initialize, update, and stop
        /// tracking bindings.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private interface IUctlChSettingRA30_105_Bindings
        {
            /// <summary>
            /// Intital binding setup.  This sets the result of bindings that do not
            /// specify Mode=OneWay, as well as evaluating bindings with
            /// x:Phase than 0.
            /// </summary>
            void Initialize();

            /// <summary>
            /// Update any Mode=OneTime bindings, or bindings with a Phase>0.
            /// </summary>
            void Update();

            /// <summary>
            /// Stop tracking updates for bindings
            /// </summary>
            void StopTracking();

            /// <summary>
            /// Disconnect unloaded object by connectionId.
            /// </summary>
            void DisconnectUnloadedObject(int connectionId);
        };
    }
}
