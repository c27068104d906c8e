#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108 : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        private partial class UctlChSettingRA30_108_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlChSettingRA30_108_Bindings
        {
            private UctlChSettingRA30_108 dataRoot;

                        
            // Event Handler
            private void lir(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1) { 
 dataRoot.ViewModel.Graph_RightTapped(p0, p1);
 }    
                    
            // Event Handler
            private void lis(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1) { 
 dataRoot.ViewModel.Graph_LostFocus(p0, p1);
 }    
                    
            // Event Handler
            private void lit(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1) { 
 dataRoot.ViewModel.Graph_PointerEntered(p0, p1);
 }    
                    
            // Event Handler
            private void liu(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1) { 
 dataRoot.ViewModel.Graph_PointerExited(p0, p1);
 }    
                    
            // Event Handler
            private void liv(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1) { 
 dataRoot.ViewModel.WaveformDisplay_Click(p0, p1);
 }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
            private partial class UctlChSettingRA30_108_obj1_BindingsTracking
            {
                private global::System.WeakReference<UctlChSettingRA30_108_obj1_Bindings> weakRefToBindingObj; 

                public UctlChSettingRA30_108_obj1_BindingsTracking(UctlChSettingRA30_108_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<UctlChSettingRA30_108_obj1_Bindings>(obj);
                }

                public UctlChSettingRA30_108_obj1_Bindings TryGetBindingObject()
                {
                    UctlChSettingRA30_108_obj1_Bindings bindingObject = null;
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

                private Omniace.ViewModels.UctlChSettingRA30_108ViewModel cache_ViewModel = null;
            }
        }
    }
}

#pragma warning restore 1591
