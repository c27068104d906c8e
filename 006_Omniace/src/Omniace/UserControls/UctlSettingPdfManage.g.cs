#pragma warning disable 1591

namespace Omniace.UserControls
{
    /// <summary>
    /// UctlSettingPdfManage
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
    public sealed class UctlSettingPdfManage : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private global::Omniace.UserControls.UctlPdfList PdfList;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private bool _contentLoaded;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private IUctlSettingPdfManage_Bindings Bindings;

        public global::Omniace.ViewModels.MainPageViewModel MainViewModel
        {
            get
            {
                return DataContext as global::Omniace.ViewModels.MainPageViewModel;
            }
        }
        public global::Omniace.ViewModels.UctlSettingPdfManageViewModel ViewModel = new global::Omniace.ViewModels.UctlSettingPdfManageViewModel();

        public UctlSettingPdfManage()
        {
            this.InitializeComponent();
        }

        public void Initialize(global::Omniace.ViewModels.MainPageViewModel mainPageViewModel)
        {
            this.PdfList.Initialize(mainPageViewModel, this.ViewModel);
            this.ViewModel.Dispatcher = this.Dispatcher;
            this.ViewModel.Initialize(mainPageViewModel);
        }


        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///UserControls/UctlSettingPdfManage.xaml");
            global::Windows.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 4: 
                {
                    this.PdfList = (global::Omniace.UserControls.UctlPdfList)(target);
                }
                break;
            default:
                break;
            }
            this._contentLoaded = true;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Windows.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Windows.UI.Xaml.Markup.IComponentConnector returnValue = null;
            switch(connectionId)
            {
            case 1:
                {
                    global::Windows.UI.Xaml.Controls.UserControl element1 = (global::Windows.UI.Xaml.Controls.UserControl)target;
                    UctlSettingPdfManage_obj1_Bindings bindings = new UctlSettingPdfManage_obj1_Bindings();
                    returnValue = bindings;
                    bindings.SetDataRoot(this);
                    this.Bindings = bindings;
                    global::Windows.UI.Xaml.Controls.UserControl element1Loading = element1;
                    element1Loading.Loading += bindings.Loading;
                }
                break;
            default:
                break;
            }
            return returnValue;
        }

        /// <summary>
        /// XamlBindingSetters
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private static class XamlBindingSetters
        {
            public static void Set_Windows_UI_Xaml_Controls_Control_IsEnabled(global::Windows.UI.Xaml.Controls.Control obj, bool value)
            {
                obj.IsEnabled = value;
            }

            public static void Set_Windows_UI_Xaml_UIElement_Visibility(global::Windows.UI.Xaml.UIElement obj, global::Windows.UI.Xaml.Visibility value)
            {
                obj.Visibility = value;
            }

            public static void Set_Omniace_UserControls_UctlPdfList_PdfInfos(global::Omniace.UserControls.UctlPdfList obj, global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                    value = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>), targetNullValue);
                obj.PdfInfos = value;
            }
            public static void Set_Omniace_UserControls_UctlPdfList_MediaPdfInfos(global::Omniace.UserControls.UctlPdfList obj, global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                    value = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>), targetNullValue);
                obj.MediaPdfInfos = value;
            }
            public static void Set_Omniace_UserControls_UctlPdfList_SelectedItem(global::Omniace.UserControls.UctlPdfList obj, object value, string targetNullValue)
            {
                if (value == null && targetNullValue != null)
                    value = (object) global::Windows.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(object), targetNullValue);
                obj.SelectedItem = value;
            }
            public static void Set_Omniace_UserControls_UctlPdfList_AllSelect(global::Omniace.UserControls.UctlPdfList obj, bool value)
            {
                obj.AllSelect = value;
            }
            public static void Set_Omniace_UserControls_UctlPdfList_MediaAllSelect(global::Omniace.UserControls.UctlPdfList obj, bool value)
            {
                obj.MediaAllSelect = value;
            }
        }

        /// <summary>
        /// UctlSettingPdfManage_obj1_Bindings
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private class UctlSettingPdfManage_obj1_Bindings : global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingPdfManage_Bindings
        {

            private global::Omniace.UserControls.UctlSettingPdfManage dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private global::Windows.UI.Xaml.Controls.Button obj2;
            private global::Windows.UI.Xaml.Controls.Button obj3;
            private global::Omniace.UserControls.UctlPdfList obj4;
            private global::Windows.UI.Xaml.Controls.Grid obj5;
            private global::Windows.UI.Xaml.Controls.Button obj6;
            private global::Windows.UI.Xaml.Controls.Button obj7;
            private global::Windows.UI.Xaml.Controls.Button obj8;
            private global::Windows.UI.Xaml.Controls.Button obj9;
            private global::Windows.UI.Xaml.RoutedEventHandler obj2Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj3Click;
            private global::System.EventHandler obj4StartUpdateList;
            private global::System.EventHandler obj4EndUpdateList;
            private global::Windows.UI.Xaml.RoutedEventHandler obj6Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj7Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj8Click;
            private global::Windows.UI.Xaml.RoutedEventHandler obj9Click;
            private UctlSettingPdfManage_obj1_BindingsTracking bindingsTracking;
            public UctlSettingPdfManage_obj1_Bindings()
            {
                this.bindingsTracking = new UctlSettingPdfManage_obj1_BindingsTracking(this);
            }
            // IComponentConnector

            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                case 2:
                    this.obj2 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj2Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.DownloadButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element2 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element2.Click += obj2Click;
                    break;
                case 3:
                    this.obj3 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj3Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.ExportButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element3 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element3.Click += obj3Click;
                    break;
                case 4:
                    this.obj4 = (global::Omniace.UserControls.UctlPdfList) target;
                    obj4StartUpdateList = (global::System.EventHandler)this.PdfList_StartUpdateList;
                    ((global::Omniace.UserControls.UctlPdfList) target).StartUpdateList += obj4StartUpdateList;
                    obj4EndUpdateList = (global::System.EventHandler)this.PdfList_EndUpdateList;
                    ((global::Omniace.UserControls.UctlPdfList) target).EndUpdateList += obj4EndUpdateList;
                    this.bindingsTracking.RegisterTwoWayListener_4(this.obj4);
                    break;
                case 5:
                    this.obj5 = (global::Windows.UI.Xaml.Controls.Grid) target;
                    break;
                case 6:
                    this.obj6 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj6Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.RemoveButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element6 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element6.Click += obj6Click;
                    break;
                case 7:
                    this.obj7 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj7Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.OpenExplorerButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element7 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element7.Click += obj7Click;
                    break;
                case 8:
                    this.obj8 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj8Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.ImportExportCopyButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element8 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element8.Click += obj8Click;
                    break;
                case 9:
                    this.obj9 = (global::Windows.UI.Xaml.Controls.Button) target;
                    obj9Click = (global::Windows.UI.Xaml.RoutedEventHandler)this.DownloadCopyButton_Click;
                    global::Windows.UI.Xaml.Controls.Button element9 = (global::Windows.UI.Xaml.Controls.Button) target;
                    element9.Click += obj9Click;
                    break;
                default:
                    break;
                }
            }

            public void Initialize()
            {
                if (!this.initialized)
                {
                    this.Update();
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
                    this.dataRoot = (global::Omniace.UserControls.UctlSettingPdfManage)newDataRoot;
                    return true;
                }
                return false;
            }

            public void Loading(global::Windows.UI.Xaml.FrameworkElement src, object data)
            {
                this.Initialize();
            }

            // Update methods
            private void Update_(global::Omniace.UserControls.UctlSettingPdfManage obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        this.Update_ViewModel(obj.ViewModel, phase);
                        this.Update_MainViewModel(obj.MainViewModel, phase);
                    }
                }
            }
            private void Update_ViewModel(global::Omniace.ViewModels.UctlSettingPdfManageViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        // UctlSettingPdfManage.ViewModel.CopyEnabled
                        this.Update_ViewModel_CopyEnabled(obj.CopyEnabled, phase);
                        // UctlSettingPdfManage.ViewModel.PdfInfos
                        this.Update_ViewModel_PdfInfos(obj.PdfInfos, phase);
                        // UctlSettingPdfManage.ViewModel.MediaPdfInfos
                        this.Update_ViewModel_MediaPdfInfos(obj.MediaPdfInfos, phase);
                        // UctlSettingPdfManage.ViewModel.SelectedPdfInfo
                        this.Update_ViewModel_SelectedPdfInfo(obj.SelectedPdfInfo, phase);
                        // UctlSettingPdfManage.ViewModel.AllSelect
                        this.Update_ViewModel_AllSelect(obj.AllSelect, phase);
                        // UctlSettingPdfManage.ViewModel.MediaAllSelect
                        this.Update_ViewModel_MediaAllSelect(obj.MediaAllSelect, phase);
                        // UctlSettingPdfManage.ViewModel.RemoveButtonEnabled
                        this.Update_ViewModel_RemoveButtonEnabled(obj.RemoveButtonEnabled, phase);
                        // UctlSettingPdfManage.ViewModel.OpenExplorerEnabled
                        this.Update_ViewModel_OpenExplorerEnabled(obj.OpenExplorerEnabled, phase);
                    }
                }
            }
            private void Update_ViewModel_CopyEnabled(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj2, obj);
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj3, obj);
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj8, obj);
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj9, obj);
                }
            }
            private void Update_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_MainViewModel(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        // UctlSettingPdfManage.MainViewModel.MediaCopyCsvVisibility_DownloadButton
                        this.Update_MainViewModel_MediaCopyCsvVisibility_DownloadButton(obj.MediaCopyCsvVisibility_DownloadButton, phase);
                        // UctlSettingPdfManage.MainViewModel.MediaCopyCsvVisibility_ImportExportButton
                        this.Update_MainViewModel_MediaCopyCsvVisibility_ImportExportButton(obj.MediaCopyCsvVisibility_ImportExportButton, phase);
                        // UctlSettingPdfManage.MainViewModel.MediaCopyNoneVisibility
                        this.Update_MainViewModel_MediaCopyNoneVisibility(obj.MediaCopyNoneVisibility, phase);
                        // UctlSettingPdfManage.MainViewModel.OpenExplorerButtonVisibility
                        this.Update_MainViewModel_OpenExplorerButtonVisibility(obj.OpenExplorerButtonVisibility, phase);
                        // UctlSettingPdfManage.MainViewModel.ImportExportButtonVisibility
                        this.Update_MainViewModel_ImportExportButtonVisibility(obj.ImportExportButtonVisibility, phase);
                        // UctlSettingPdfManage.MainViewModel.DownloadButtonVisibility
                        this.Update_MainViewModel_DownloadButtonVisibility(obj.DownloadButtonVisibility, phase);
                    }
                }
            }
            private void Update_MainViewModel_MediaCopyCsvVisibility_DownloadButton(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj2, obj);
                }
            }
            private void Update_MainViewModel_MediaCopyCsvVisibility_ImportExportButton(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj3, obj);
                }
            }
            private void Update_ViewModel_PdfInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_PdfInfos(obj);
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Omniace_UserControls_UctlPdfList_PdfInfos(this.obj4, (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>) obj, (string) null);
                }
            }
            private void Update_ViewModel_MediaPdfInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_MediaPdfInfos(obj);
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Omniace_UserControls_UctlPdfList_MediaPdfInfos(this.obj4, (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>) obj, (string) null);
                }
            }
            private void Update_ViewModel_SelectedPdfInfo(global::Omniace.Models.PdfInfo obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_SelectedPdfInfo(obj);
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Omniace_UserControls_UctlPdfList_SelectedItem(this.obj4, (object) obj, (string) null);
                }
            }
            private void Update_ViewModel_AllSelect(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Omniace_UserControls_UctlPdfList_AllSelect(this.obj4, obj);
                }
            }
            private void Update_ViewModel_MediaAllSelect(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Omniace_UserControls_UctlPdfList_MediaAllSelect(this.obj4, obj);
                }
            }
            private void Update_MainViewModel_MediaCopyNoneVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj5, obj);
                }
            }
            private void Update_ViewModel_RemoveButtonEnabled(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj6, obj);
                }
            }
            private void Update_MainViewModel_OpenExplorerButtonVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj7, obj);
                }
            }
            private void Update_ViewModel_OpenExplorerEnabled(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj7, obj);
                }
            }
            private void Update_MainViewModel_ImportExportButtonVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj8, obj);
                }
            }
            private void Update_MainViewModel_DownloadButtonVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlSettingPdfManage.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj9, obj);
                }
            }

            // update methods for 2-Way bindings
            private void UpdateTwoWay_4_MediaPdfInfos()
            {
                if (this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                this.dataRoot.ViewModel.MediaPdfInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>)obj4.MediaPdfInfos;
                }
            }
            private void UpdateTwoWay_4_SelectedItem()
            {
                if (this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                this.dataRoot.ViewModel.SelectedPdfInfo = (global::Omniace.Models.PdfInfo)obj4.SelectedItem;
                }
            }
            private void UpdateTwoWay_4_AllSelect()
            {
                if (this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                this.dataRoot.ViewModel.AllSelect = (bool)obj4.AllSelect;
                }
            }
            private void UpdateTwoWay_4_MediaAllSelect()
            {
                if (this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                this.dataRoot.ViewModel.MediaAllSelect = (bool)obj4.MediaAllSelect;
                }
            }
            // event handler methods
            private void DownloadButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.DownloadButton_Click(p0, p1);
            }
            private void ExportButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.ExportButton_Click(p0, p1);
            }
            private void PdfList_StartUpdateList(object p0, global::System.EventArgs p1)
            {
                this.dataRoot.ViewModel.PdfList_StartUpdateList(p0, p1);
            }
            private void PdfList_EndUpdateList(object p0, global::System.EventArgs p1)
            {
                this.dataRoot.ViewModel.PdfList_EndUpdateList(p0, p1);
            }
            private void RemoveButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.RemoveButton_Click(p0, p1);
            }
            private void OpenExplorerButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.OpenExplorerButton_Click(p0, p1);
            }
            private void ImportExportCopyButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.CopyButton_Click(p0, p1);
            }
            private void DownloadCopyButton_Click(object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
            {
                this.dataRoot.ViewModel.CopyButton_Click(p0, p1);
            }

            /// <summary>
            /// UctlSettingPdfManage_obj1_BindingsTracking
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class UctlSettingPdfManage_obj1_BindingsTracking
            {
                private global::System.WeakReference<UctlSettingPdfManage_obj1_Bindings> weakRefToBindingObj; 

                private global::Omniace.ViewModels.UctlSettingPdfManageViewModel cache_ViewModel = null;
                private global::Omniace.ViewModels.MainPageViewModel cache_MainViewModel = null;
                private global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> cache_ViewModel_PdfInfos = null;
                private global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> cache_ViewModel_MediaPdfInfos = null;
                private global::Omniace.Models.PdfInfo cache_ViewModel_SelectedPdfInfo = null;

                public UctlSettingPdfManage_obj1_BindingsTracking(UctlSettingPdfManage_obj1_Bindings obj)
                {
                    this.weakRefToBindingObj = new global::System.WeakReference<UctlSettingPdfManage_obj1_Bindings>(obj);
                }

                public UctlSettingPdfManage_obj1_Bindings TryGetBindingObject()
                {
                    UctlSettingPdfManage_obj1_Bindings bindingObject = null;
                    if (this.weakRefToBindingObj != null)
                    {
                        this.weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            this.weakRefToBindingObj = null;
                            this.ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }
                
                public void ReleaseAllListeners()
                {
                    this.UpdateChildListeners_ViewModel(null);
                    this.UpdateChildListeners_MainViewModel(null);
                    this.UpdateChildListeners_ViewModel_PdfInfos(null);
                    this.UpdateChildListeners_ViewModel_MediaPdfInfos(null);
                    this.UpdateChildListeners_ViewModel_SelectedPdfInfo(null);
                }

                // Method for ViewModel PropertyChanged event registered in UpdateChildListeners_ViewModel
                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.ViewModels.UctlSettingPdfManageViewModel published = sender as global::Omniace.ViewModels.UctlSettingPdfManageViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (published != null)
                            {
                                bindings.Update_ViewModel_CopyEnabled(published.CopyEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_PdfInfos(published.PdfInfos, DATA_CHANGED);
                                bindings.Update_ViewModel_MediaPdfInfos(published.MediaPdfInfos, DATA_CHANGED);
                                bindings.Update_ViewModel_SelectedPdfInfo(published.SelectedPdfInfo, DATA_CHANGED);
                                bindings.Update_ViewModel_AllSelect(published.AllSelect, DATA_CHANGED);
                                bindings.Update_ViewModel_MediaAllSelect(published.MediaAllSelect, DATA_CHANGED);
                                bindings.Update_ViewModel_RemoveButtonEnabled(published.RemoveButtonEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_OpenExplorerEnabled(published.OpenExplorerEnabled, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propName)
                            {
                                case "CopyEnabled":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_CopyEnabled(published.CopyEnabled, DATA_CHANGED);
                                    }
                                    break;
                                case "PdfInfos":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_PdfInfos(published.PdfInfos, DATA_CHANGED);
                                    }
                                    break;
                                case "MediaPdfInfos":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_MediaPdfInfos(published.MediaPdfInfos, DATA_CHANGED);
                                    }
                                    break;
                                case "SelectedPdfInfo":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_SelectedPdfInfo(published.SelectedPdfInfo, DATA_CHANGED);
                                    }
                                    break;
                                case "AllSelect":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_AllSelect(published.AllSelect, DATA_CHANGED);
                                    }
                                    break;
                                case "MediaAllSelect":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_MediaAllSelect(published.MediaAllSelect, DATA_CHANGED);
                                    }
                                    break;
                                case "RemoveButtonEnabled":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_RemoveButtonEnabled(published.RemoveButtonEnabled, DATA_CHANGED);
                                    }
                                    break;
                                case "OpenExplorerEnabled":
                                    if (published != null)
                                    {
                                        bindings.Update_ViewModel_OpenExplorerEnabled(published.OpenExplorerEnabled, DATA_CHANGED);
                                    }
                                    break;
                            }
                        }
                    }
                }
                // Update method for ViewModel property change notification subscription/unsubscription
                public void UpdateChildListeners_ViewModel(global::Omniace.ViewModels.UctlSettingPdfManageViewModel obj)
                {
                    if (obj != this.cache_ViewModel)
                    {
                        if (this.cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel).PropertyChanged -= this.PropertyChanged_ViewModel;
                            this.cache_ViewModel = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel;
                        }
                    }
                }

                // Method for MainViewModel PropertyChanged event registered in UpdateChildListeners_MainViewModel
                public void PropertyChanged_MainViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.ViewModels.MainPageViewModel published = sender as global::Omniace.ViewModels.MainPageViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (published != null)
                            {
                                bindings.Update_MainViewModel_MediaCopyCsvVisibility_DownloadButton(published.MediaCopyCsvVisibility_DownloadButton, DATA_CHANGED);
                                bindings.Update_MainViewModel_MediaCopyCsvVisibility_ImportExportButton(published.MediaCopyCsvVisibility_ImportExportButton, DATA_CHANGED);
                                bindings.Update_MainViewModel_MediaCopyNoneVisibility(published.MediaCopyNoneVisibility, DATA_CHANGED);
                                bindings.Update_MainViewModel_OpenExplorerButtonVisibility(published.OpenExplorerButtonVisibility, DATA_CHANGED);
                                bindings.Update_MainViewModel_ImportExportButtonVisibility(published.ImportExportButtonVisibility, DATA_CHANGED);
                                bindings.Update_MainViewModel_DownloadButtonVisibility(published.DownloadButtonVisibility, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propName)
                            {
                                case "MediaCopyCsvVisibility_DownloadButton":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_MediaCopyCsvVisibility_DownloadButton(published.MediaCopyCsvVisibility_DownloadButton, DATA_CHANGED);
                                    }
                                    break;
                                case "MediaCopyCsvVisibility_ImportExportButton":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_MediaCopyCsvVisibility_ImportExportButton(published.MediaCopyCsvVisibility_ImportExportButton, DATA_CHANGED);
                                    }
                                    break;
                                case "MediaCopyNoneVisibility":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_MediaCopyNoneVisibility(published.MediaCopyNoneVisibility, DATA_CHANGED);
                                    }
                                    break;
                                case "OpenExplorerButtonVisibility":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_OpenExplorerButtonVisibility(published.OpenExplorerButtonVisibility, DATA_CHANGED);
                                    }
                                    break;
                                case "ImportExportButtonVisibility":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_ImportExportButtonVisibility(published.ImportExportButtonVisibility, DATA_CHANGED);
                                    }
                                    break;
                                case "DownloadButtonVisibility":
                                    if (published != null)
                                    {
                                        bindings.Update_MainViewModel_DownloadButtonVisibility(published.DownloadButtonVisibility, DATA_CHANGED);
                                    }
                                    break;
                            }
                        }
                    }
                }
                // Update method for MainViewModel property change notification subscription/unsubscription
                public void UpdateChildListeners_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj)
                {
                    if (obj != this.cache_MainViewModel)
                    {
                        if (this.cache_MainViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_MainViewModel).PropertyChanged -= this.PropertyChanged_MainViewModel;
                            this.cache_MainViewModel = null;
                        }
                        if (obj != null)
                        {
                            this.cache_MainViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_MainViewModel;
                        }
                    }
                }

                // Method for PdfInfos PropertyChanged event registered in UpdateChildListeners_ViewModel_PdfInfos
                public void PropertyChanged_ViewModel_PdfInfos(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    this.TryGetBindingObject();
                }
                // Method for PdfInfos CollectionChanged event registered in UpdateChildListeners_ViewModel_PdfInfos
                public void CollectionChanged_ViewModel_PdfInfos(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    this.TryGetBindingObject();
                }
                // update method for ViewModel.PdfInfos property change notification subscription/unsubscription
                public void UpdateChildListeners_ViewModel_PdfInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> obj)
                {
                    if (obj != this.cache_ViewModel_PdfInfos)
                    {
                        if (this.cache_ViewModel_PdfInfos != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel_PdfInfos).PropertyChanged -= this.PropertyChanged_ViewModel_PdfInfos;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)this.cache_ViewModel_PdfInfos).CollectionChanged -= this.CollectionChanged_ViewModel_PdfInfos;
                            this.cache_ViewModel_PdfInfos = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel_PdfInfos = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel_PdfInfos;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += this.CollectionChanged_ViewModel_PdfInfos;
                        }
                    }
                }
                // Method for MediaPdfInfos PropertyChanged event registered in UpdateChildListeners_ViewModel_MediaPdfInfos
                public void PropertyChanged_ViewModel_MediaPdfInfos(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    this.TryGetBindingObject();
                }
                // Method for MediaPdfInfos CollectionChanged event registered in UpdateChildListeners_ViewModel_MediaPdfInfos
                public void CollectionChanged_ViewModel_MediaPdfInfos(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    this.TryGetBindingObject();
                }
                // update method for ViewModel.MediaPdfInfos property change notification subscription/unsubscription
                public void UpdateChildListeners_ViewModel_MediaPdfInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo> obj)
                {
                    if (obj != this.cache_ViewModel_MediaPdfInfos)
                    {
                        if (this.cache_ViewModel_MediaPdfInfos != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel_MediaPdfInfos).PropertyChanged -= this.PropertyChanged_ViewModel_MediaPdfInfos;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)this.cache_ViewModel_MediaPdfInfos).CollectionChanged -= this.CollectionChanged_ViewModel_MediaPdfInfos;
                            this.cache_ViewModel_MediaPdfInfos = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel_MediaPdfInfos = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel_MediaPdfInfos;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += this.CollectionChanged_ViewModel_MediaPdfInfos;
                        }
                    }
                }
                // Method for SelectedPdfInfo PropertyChanged event registered in UpdateChildListeners_ViewModel_SelectedPdfInfo
                public void PropertyChanged_ViewModel_SelectedPdfInfo(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    this.TryGetBindingObject();
                }
                // update method for ViewModel.SelectedPdfInfo property change notification subscription/unsubscription
                public void UpdateChildListeners_ViewModel_SelectedPdfInfo(global::Omniace.Models.PdfInfo obj)
                {
                    if (obj != this.cache_ViewModel_SelectedPdfInfo)
                    {
                        if (this.cache_ViewModel_SelectedPdfInfo != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel_SelectedPdfInfo).PropertyChanged -= this.PropertyChanged_ViewModel_SelectedPdfInfo;
                            this.cache_ViewModel_SelectedPdfInfo = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel_SelectedPdfInfo = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel_SelectedPdfInfo;
                        }
                    }
                }

                public void RegisterTwoWayListener_4(global::Omniace.UserControls.UctlPdfList sourceObject)
                {
                    // Register source change handler for simple paths
                    ((global::Windows.UI.Xaml.DependencyObject)sourceObject).RegisterPropertyChangedCallback(global::Omniace.UserControls.UctlPdfList.MediaPdfInfosProperty, (global::Windows.UI.Xaml.DependencyObject sender, global::Windows.UI.Xaml.DependencyProperty prop)=>
                    {
                        UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_4_MediaPdfInfos();
                        }
                    });
                    ((global::Windows.UI.Xaml.DependencyObject)sourceObject).RegisterPropertyChangedCallback(global::Omniace.UserControls.UctlPdfList.SelectedItemProperty, (global::Windows.UI.Xaml.DependencyObject sender, global::Windows.UI.Xaml.DependencyProperty prop)=>
                    {
                        UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_4_SelectedItem();
                        }
                    });
                    ((global::Windows.UI.Xaml.DependencyObject)sourceObject).RegisterPropertyChangedCallback(global::Omniace.UserControls.UctlPdfList.AllSelectProperty, (global::Windows.UI.Xaml.DependencyObject sender, global::Windows.UI.Xaml.DependencyProperty prop)=>
                    {
                        UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_4_AllSelect();
                        }
                    });
                    ((global::Windows.UI.Xaml.DependencyObject)sourceObject).RegisterPropertyChangedCallback(global::Omniace.UserControls.UctlPdfList.MediaAllSelectProperty, (global::Windows.UI.Xaml.DependencyObject sender, global::Windows.UI.Xaml.DependencyProperty prop)=>
                    {
                        UctlSettingPdfManage_obj1_Bindings bindings = this.TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_4_MediaAllSelect();
                        }
                    });
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private interface IUctlSettingPdfManage_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
    }
}


#pragma warning restore 1591
