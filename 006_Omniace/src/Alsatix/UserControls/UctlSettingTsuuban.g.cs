#pragma warning disable 1591

#pragma warning disable 1591

#pragma warning disable 1591

namespace Omniace.UserControls {
    public sealed partial class UctlSettingKiroku : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::Windows.UI.Xaml.Markup.IComponentConnector,
        global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private partial class UctlSettingKiroku_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingKiroku_Bindings
        {
            private global::Omniace.UserControls.UctlSettingKiroku dataRoot;
            
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            
            private global::Windows.UI.Xaml.ResourceDictionary localResources;
            
            private global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement> converterLookupRoot;
            
            private global::Windows.UI.Xaml.Controls.Pivot obj2;
            private global::Windows.UI.Xaml.Controls.Grid obj3;
            private global::Windows.UI.Xaml.Controls.Button obj4;
            private global::Windows.UI.Xaml.Controls.Button obj5;
            private global::Windows.UI.Xaml.Controls.Button obj6;
            private global::Windows.UI.Xaml.Controls.Button obj7;
            private global::Windows.UI.Xaml.Controls.Button obj8;
            private global::Windows.UI.Xaml.Controls.Button obj9;
            private global::Windows.UI.Xaml.Controls.Button obj10;
            private global::Windows.UI.Xaml.Controls.Button obj11;
            private global::Windows.UI.Xaml.Controls.Button obj12;
            private global::Omniace.UserControls.UctlSettingChList obj16;
            private global::Omniace.UserControls.UctlSettingChList obj17;
            private global::Windows.UI.Xaml.Controls.TextBlock obj18;
            private global::Windows.UI.Xaml.Controls.Grid obj19;
            private global::Windows.UI.Xaml.Controls.Button obj20;
            private global::Windows.UI.Xaml.Controls.Grid obj21;
            private global::Windows.UI.Xaml.Controls.TextBlock obj22;
            private global::Windows.UI.Xaml.Controls.TextBlock obj23;
            private global::Windows.UI.Xaml.Controls.Grid obj24;
            private global::Windows.UI.Xaml.Controls.Grid obj25;
            private global::Windows.UI.Xaml.Controls.Grid obj26;
            private global::Windows.UI.Xaml.Controls.Grid obj27;
            private global::Windows.UI.Xaml.Controls.Grid obj28;
            private global::Windows.UI.Xaml.Controls.TextBlock obj29;
            private global::Windows.UI.Xaml.Controls.Grid obj30;
            private global::Windows.UI.Xaml.Controls.Grid obj31;
            private global::Windows.UI.Xaml.Controls.TextBlock obj32;
            private global::Windows.UI.Xaml.Controls.Grid obj33;
            private global::Windows.UI.Xaml.Controls.Button obj34;
            private global::Windows.UI.Xaml.Controls.ComboBox obj35;
            private global::Windows.UI.Xaml.Controls.TextBlock obj36;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj37;
            private global::Windows.UI.Xaml.Controls.TextBlock obj38;
            private global::Omniace.UserControls.UctlInputValueBox obj39;
            private global::Windows.UI.Xaml.Controls.TextBlock obj40;
            private global::Windows.UI.Xaml.Controls.TextBlock obj41;
            private global::Windows.UI.Xaml.Controls.TextBlock obj42;
            private global::Windows.UI.Xaml.Controls.TextBlock obj43;
            private global::Omniace.UserControls.UctlInputValueBox obj44;
            private global::Windows.UI.Xaml.Controls.TextBlock obj45;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj46;
            private global::Windows.UI.Xaml.Controls.TextBlock obj47;
            private global::Omniace.UserControls.UctlInputValueBox obj48;
            private global::Windows.UI.Xaml.Controls.TextBlock obj49;
            private global::Windows.UI.Xaml.Controls.TextBlock obj50;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj51;
            private global::Windows.UI.Xaml.Controls.Button obj52;
            private global::Windows.UI.Xaml.Controls.TextBlock obj53;
            private global::Windows.UI.Xaml.Controls.ComboBox obj54;
            private global::Windows.UI.Xaml.Controls.TextBlock obj55;
            private global::Windows.UI.Xaml.Documents.Run obj56;
            private global::Windows.UI.Xaml.Controls.TextBlock obj57;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj58;
            private global::Windows.UI.Xaml.Controls.Button obj59;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj60;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj61;
            private global::Windows.UI.Xaml.Controls.TextBlock obj62;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj63;
            private global::Windows.UI.Xaml.Controls.Button obj64;
            private global::Windows.UI.Xaml.Controls.ComboBox obj65;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj66;
            private global::Windows.UI.Xaml.Controls.TextBlock obj67;
            private global::Omniace.UserControls.UctlInputValueBox obj69;
            private global::Omniace.UserControls.UctlInputValueBox obj70;
            private global::Omniace.UserControls.UctlInputValueBox obj71;
            private global::Omniace.UserControls.UctlInputValueBox obj72;
            private global::Omniace.UserControls.UctlInputValueBox obj73;
            private global::Windows.UI.Xaml.Controls.Button obj74;
            private global::Windows.UI.Xaml.Controls.Grid obj75;
            private global::Windows.UI.Xaml.Controls.StackPanel obj76;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj77;
            private global::Windows.UI.Xaml.Controls.ComboBox obj78;
            private global::Omniace.UserControls.UctlInputValueBox obj79;
            private global::Omniace.UserControls.UctlInputValueBox obj80;
            private global::Omniace.UserControls.UctlInputValueBox obj81;
            private global::Omniace.UserControls.UctlInputValueBox obj82;
            private global::Omniace.UserControls.UctlInputValueBox obj83;
            private global::Windows.UI.Xaml.Controls.TextBox obj84;
            private global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj85;
            private global::Omniace.UserControls.UctlInputValueBox obj86;
            private global::Windows.UI.Xaml.Documents.Run obj87;
            private global::Windows.UI.Xaml.Controls.TextBlock obj88;
            private global::Windows.UI.Xaml.RoutedEventHandler obj4Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj5Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj6Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj7Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj8Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj9Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj10Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj11Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj12Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj20Click;
            private global::Windows.UI.Xaml.Input.RightTappedEventHandler obj20RightTapped;
            private global::Windows.UI.Xaml.RoutedEventHandler obj34Click;
            private global::System.EventHandler obj39InputValueChangedFromUI;
            private global::System.EventHandler obj44InputValueChangedFromUI;
            private global::System.EventHandler obj48InputValueChangedFromUI;
            private global::Windows.UI.Xaml.RoutedEventHandler obj52Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj59Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj60Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj61Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj64Click;
            private global::System.EventHandler obj69InputValueChangedFromUI;
            private global::System.EventHandler obj70InputValueChangedFromUI;
            private global::System.EventHandler obj71InputValueChangedFromUI;
            private global::System.EventHandler obj72InputValueChangedFromUI;
            private global::System.EventHandler obj73InputValueChangedFromUI;
            private global::Windows.UI.Xaml.RoutedEventHandler obj74Click;
            private global::System.EventHandler obj79InputValueChangedFromUI;
            private global::System.EventHandler obj80InputValueChangedFromUI;
            private global::System.EventHandler obj81InputValueChangedFromUI;
            private global::System.EventHandler obj82InputValueChangedFromUI;
            private global::System.EventHandler obj83InputValueChangedFromUI;
            private global::Windows.UI.Xaml.RoutedEventHandler obj85Click;
            private UctlSettingKiroku_obj1_BindingsTracking bindingsTracking;
            
            public UctlSettingKiroku_obj1_Bindings()
            {
                this.bindingsTracking = new UctlSettingKiroku_obj1_BindingsTracking(this);
            }
        }
    }
}

#pragma warning restore 1591
