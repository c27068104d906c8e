// UctlYt's InitializeComponent and GetBindingConnector (and its IComponentConnector2 base, also named in UctlYt.cs), as the XAML compiler
// generated them; moved unchanged out of UctlYt.ManipulationMoveAndSocketData.xaml.cs: on Windows the compiler writes them again from UctlYt.xaml,
// off Windows tools/XamlCodeGen writes InitializeComponent. Out of the build (see README).
namespace Omniace.UserControls
{
    public sealed partial class UctlYt : Windows.UI.Xaml.Markup.IComponentConnector2
    {
        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            // Call LoadComponent on ms-appx:///UserControls/UctlYt.xaml
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/UctlYt.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Windows.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            // returnValue stays null for every connectionId except 1, so the caller gets a binding
            // connector only for the root element.
            Windows.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            // Connection id 1 is the root UserControl. One binding object is created, its data
            // root and converter lookup root are set to this control, it is stored in
            // this.Bindings, and it is hooked to the element's Loading event so the first update
            // runs when the control starts loading.
            case 1:
                {
                    global::Windows.UI.Xaml.Controls.UserControl element1 = (global::Windows.UI.Xaml.Controls.UserControl)target;
                    UctlYt_obj1_Bindings bindings = new UctlYt_obj1_Bindings();
                    returnValue = bindings;
                    // SetDataRoot has to run before Loading fires, because Update_ reads
                    // MainViewModel from the stored data root and does nothing while that root is
                    // null.
                    bindings.SetDataRoot(this);
                    bindings.SetConverterLookupRoot(this);
                    this.Bindings = bindings;
                    // Loading calls Initialize, which runs a full Update only when the bindings
                    // are not already initialized.
                    element1.Loading += bindings.Loading;
                }
                break;
            }
            return returnValue;
        }
    }
}

// The x:Bind code the XAML compiler generated for UctlYt.xaml (the binding setters and UctlYt_obj1_Bindings), moved
// unchanged out of UctlYt.ManipulationMoveAndSocketData.xaml.cs: on Windows the compiler writes it again from UctlYt.xaml.
namespace Omniace.UserControls
{
    public sealed partial class UctlYt
    {
        /// <summary>
        /// Static helpers that write bound values into element properties, one per target property
        /// type.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private static class XamlBindingSetters
        {
            public static void Set_Windows_UI_Xaml_FrameworkElement_Width(global::Windows.UI.Xaml.FrameworkElement obj, double value)
            {
                obj.Width = value;
            }
            public static void Set_Windows_UI_Xaml_UIElement_Visibility(global::Windows.UI.Xaml.UIElement obj, global::Windows.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }
            public static void Set_Windows_UI_Xaml_Controls_TextBlock_Text(global::Windows.UI.Xaml.Controls.TextBlock obj, global::System.String value, string targetNullValue)
            {
                // A null value takes targetNullValue when one is given and otherwise becomes the
                // empty string, so Text is never assigned null. For example, value null with
                // targetNullValue "-" gives "-", and both null gives "".
                if (value == null && targetNullValue != null)
                {
                    value = targetNullValue;
                }
                obj.Text = value ?? global::System.String.Empty;
            }
        }

        /// <summary>
        /// UctlYt_obj1_Bindings
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private partial class UctlYt_obj1_Bindings : Windows.UI.Xaml.Markup.IComponentConnector, IUctlYt_Bindings
        {
            /// <summary>
            /// dataRoot is set only by a successful SetDataRoot and is read by Update as the object
            /// whose MainViewModel is pushed to the elements.
            /// </summary>
            private global::Omniace.UserControls.UctlYt dataRoot;
            /// <summary>
            /// initialized becomes true after each Update and false after StopTracking, so
            /// Initialize performs an update only once per tracking session.
            /// </summary>
            private bool initialized = false;
            /// <summary>
            /// NOT_PHASED and DATA_CHANGED are the two top bits of the phase mask tested in
            /// Update_, and bit 0 is phase 0. Update passes NOT_PHASED, so every binding is
            /// refreshed.
            /// </summary>
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            /// <summary>
            /// localResources is filled on the first LookupConverter call from the element held
            /// weakly in converterLookupRoot, and the weak reference is then dropped.
            /// </summary>
            private global::Windows.UI.Xaml.ResourceDictionary localResources;
            private global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement> converterLookupRoot;

            /// <summary>
            /// These element fields are filled by Connect for connection ids 2, 3, 5, 6 and 7. Id 4
            /// stores nothing.
            /// </summary>
            private global::Windows.UI.Xaml.Controls.Grid obj2;
            private global::Omniace.UserControls.UctlCursorValuePanel obj3;
            private global::Windows.UI.Xaml.Controls.Button obj5;
            private global::Windows.UI.Xaml.Controls.TextBlock obj6;
            private global::Windows.UI.Xaml.Controls.TextBlock obj7;

            private UctlYt_obj1_BindingsTracking bindingsTracking;

            public UctlYt_obj1_Bindings()
            {
                // The tracking helper receives this binding object so it can refer back to it.
                this.bindingsTracking = new UctlYt_obj1_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(int connectionId, object target)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                // Maps each connection id to the matching element field by casting target to that
                // element's type. Id 4 and unknown ids are accepted and ignored.
                switch(connectionId)
                {
                case 2:
                    this.obj2 = (global::Windows.UI.Xaml.Controls.Grid)target;
                    break;
                case 3:
                    this.obj3 = (global::Omniace.UserControls.UctlCursorValuePanel)target;
                    break;
                case 4:
                    break;
                case 5:
                    this.obj5 = (global::Windows.UI.Xaml.Controls.Button)target;
                    break;
                case 6:
                    this.obj6 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                case 7:
                    this.obj7 = (global::Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                default:
                    break;
                }
            }

            /// <summary>
            /// Disconnect(int connectionId)
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                // Every call throws ArgumentException, because this binding set has no elements
                // that can be unloaded.
                throw new global::System.ArgumentException("No unloadable elements to disconnect."); 
            }

            /// <summary>
            /// IUctlYt_Bindings.Initialize()
            /// </summary>
            public void Initialize()
            {
                // Repeated Loading events do nothing once initialized is true, until StopTracking
                // resets the flag.
                if(!this.initialized)
                {
                    this.Update();
                }
            }
            
            /// <summary>
            /// IUctlYt_Bindings.Update()
            /// </summary>
            public void Update()
            {
                // A full, non-phased update of all bindings from the data root, after which the
                // set counts as initialized.
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }

            /// <summary>
            /// IUctlYt_Bindings.StopTracking()
            /// </summary>
            public void StopTracking()
            {
                // Listeners are released first, and the flag is then cleared so the next Loading
                // or Initialize call refreshes everything again.
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }

            /// <summary>
            /// IComponentConnector.SetDataRoot(object newDataRoot)
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                // Listeners are released even when newDataRoot is null. In that case the method
                // returns false and keeps the previous dataRoot.
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    // The cast throws InvalidCastException for any object that is not a UctlYt.
                    this.dataRoot = (global::Omniace.UserControls.UctlYt)newDataRoot;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// IComponentConnector.Loading(Windows.UI.Xaml.FrameworkElement src, object data)
            /// </summary>
            public void Loading(global::Windows.UI.Xaml.FrameworkElement src, object data)
            {
                this.Initialize();
            }
            
            /// <summary>
            /// IComponentConnector.SetConverterLookupRoot(Windows.UI.Xaml.FrameworkElement rootElement)
            /// </summary>
            public void SetConverterLookupRoot(global::Windows.UI.Xaml.FrameworkElement rootElement)
            {
                this.converterLookupRoot = new global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement>(rootElement);
            }
          
            /// <summary>
            /// IUctlYt_Bindings.LookupConverter(string key)
            /// </summary>
            public global::Windows.UI.Xaml.Data.IValueConverter LookupConverter(string key)
            {
                // On the first lookup the root element is taken from the weak reference, its
                // Resources are cached, and the reference is cleared. This relies on
                // SetConverterLookupRoot having been called earlier.
                if (this.localResources is null)
                {
                    global::Windows.UI.Xaml.FrameworkElement rootElement;
                    this.converterLookupRoot.TryGetTarget(out rootElement);
                    this.localResources = rootElement.Resources;
                    this.converterLookupRoot = null;
                }
                // The key is looked up in the root element's resources first and then in the
                // application resources, and the result is cast to IValueConverter.
                return (global::Windows.UI.Xaml.Data.IValueConverter) (this.localResources.ContainsKey(key) ? this.localResources[key] : global::Windows.UI.Xaml.Application.Current.Resources[key]);
            }
            
            // Update_ methods update the binding engine with new values that were
            // received from BindingTargetProviders.
            /// <summary>
            /// Update_(global::Omniace.UserControls.UctlYt obj, int phase)
            /// </summary>
            private void Update_(global::Omniace.UserControls.UctlYt obj, int phase)
            {
                // Proceeds only with a non-null root and a phase carrying bit 0, NOT_PHASED or
                // DATA_CHANGED. For example, NOT_PHASED (1 << 31, a negative int) passes the test,
                // while 1 << 1 on its own does not.
                if(obj != null && (phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The same phase is passed down with the root's MainViewModel, so the lower
                    // update methods apply the same filtering.
                    this.Update_MainViewModel(obj.MainViewModel, phase);
                }
            }
        }
    }
}
