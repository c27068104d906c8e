#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        private partial class UctlChSettingSelectItem_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlChSettingSelectItem_Bindings
        {
            private void Update_ViewModel_ChannelColor_I7(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj120, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I6(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj121, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I6(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj122, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I5(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj123, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I5(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj124, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I4(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj125, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I4(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj126, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I3(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj127, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I3(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj128, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I2(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj129, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I2(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj130, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I1(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj131, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I1(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj132, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void Update_ViewModel_ChannelColorSelectVisibility_I0(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj133, obj);
                }
            }
            private void Update_ViewModel_ChannelColor_I0(int obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj134, (global::Windows.UI.Xaml.Media.Brush)(LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null)), null);
                }
            }
            private void OnPanelTapped(object sender, global::Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
            {
                dataRoot.Panel_Tapped(sender, e);
            }
            private void OnDialogTapped(object sender, global::Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
            {
                dataRoot.Dialog_Tapped(sender, e);
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private partial class UctlChSettingSelectItem_obj1_BindingsTracking
            {
                private global::System.WeakReference<UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings> weakRefToBindingObj; 
                
                public UctlChSettingSelectItem_obj1_BindingsTracking(UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings>(obj);
                }
                
                public UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings TryGetBindingObject()
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings target = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out target);
                        if (target == null)
                        {
                            // Clear out the reference to the binding object
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return target;
                }
                
                public void ReleaseAllListeners()
                {
                    UpdateChildListeners_ViewModel(null);
                    UpdateChildListeners_ViewModel_ItemIsChecked(null);
                    UpdateChildListeners_ViewModel_ItemIsEnabled(null);
                    UpdateChildListeners_ViewModel_ItemStr(null);
                    UpdateChildListeners_ViewModel_ChannelColorSelectVisibility(null);
                    UpdateChildListeners_ViewModel_ChannelColor(null);
                }
                
                private global::Omniace.UserControls.UctlChSettingSelectItem.UctlChSettingSelectItemViewModel cache_ViewModel = null;
                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var senderAsModel = sender as global::Omniace.UserControls.UctlChSettingSelectItem.UctlChSettingSelectItemViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (senderAsModel != null)
                            {
                                bindings.Update_ViewModel_Title( senderAsModel.Title, DATA_CHANGED );
                                bindings.Update_ViewModel_ChannelColorMode( senderAsModel.ChannelColorMode, DATA_CHANGED );
                                bindings.Update_ViewModel_GraphMode( senderAsModel.GraphMode, DATA_CHANGED );
                                bindings.Update_ViewModel_PresetMode( senderAsModel.PresetMode, DATA_CHANGED );
                                bindings.Update_ViewModel_ItemIsChecked( senderAsModel.ItemIsChecked, DATA_CHANGED );
                                bindings.Update_ViewModel_ItemIsEnabled( senderAsModel.ItemIsEnabled, DATA_CHANGED );
                                bindings.Update_ViewModel_ItemStr( senderAsModel.ItemStr, DATA_CHANGED );
                                bindings.Update_ViewModel_FontSize( senderAsModel.FontSize, DATA_CHANGED );
                                bindings.Update_ViewModel_DefaultMode( senderAsModel.DefaultMode, DATA_CHANGED );
                                bindings.Update_ViewModel_DefaultMode13_16( senderAsModel.DefaultMode13_16, DATA_CHANGED );
                                bindings.Update_ViewModel_ChannelColorSelectVisibility( senderAsModel.ChannelColorSelectVisibility, DATA_CHANGED );
                                bindings.Update_ViewModel_ChannelColor( senderAsModel.ChannelColor, DATA_CHANGED );
                            }
                        }
                        else
                        {
                            switch( propName )
                            {
                                case "Title":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_Title(senderAsModel.Title, DATA_CHANGED);
                                    }
                                    break;
                                case "ChannelColorMode":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ChannelColorMode(senderAsModel.ChannelColorMode, DATA_CHANGED);
                                    }
                                    break;
                                case "GraphMode":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_GraphMode(senderAsModel.GraphMode, DATA_CHANGED);
                                    }
                                    break;
                                case "PresetMode":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_PresetMode(senderAsModel.PresetMode, DATA_CHANGED);
                                    }
                                    break;
                                case "ItemIsChecked":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ItemIsChecked(senderAsModel.ItemIsChecked, DATA_CHANGED);
                                    }
                                    break;
                                case "ItemIsEnabled":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ItemIsEnabled(senderAsModel.ItemIsEnabled, DATA_CHANGED);
                                    }
                                    break;
                                case "ItemStr":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ItemStr(senderAsModel.ItemStr, DATA_CHANGED);
                                    }
                                    break;
                                case "FontSize":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_FontSize(senderAsModel.FontSize, DATA_CHANGED);
                                    }
                                    break;
                                case "DefaultMode":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_DefaultMode(senderAsModel.DefaultMode, DATA_CHANGED);
                                    }
                                    break;
                                case "DefaultMode13_16":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_DefaultMode13_16(senderAsModel.DefaultMode13_16, DATA_CHANGED);
                                    }
                                    break;
                                case "ChannelColorSelectVisibility":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ChannelColorSelectVisibility(senderAsModel.ChannelColorSelectVisibility, DATA_CHANGED);
                                    }
                                    break;
                                case "ChannelColor":
                                    if (senderAsModel != null)
                                    {
                                        bindings.Update_ViewModel_ChannelColor(senderAsModel.ChannelColor, DATA_CHANGED);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                
                public void UpdateChildListeners_ViewModel(global::Omniace.UserControls.UctlChSettingSelectItem.UctlChSettingSelectItemViewModel obj)
                {
                    if (obj != cache_ViewModel)
                    {
                        if (cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged) cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                            cache_ViewModel = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged) obj).PropertyChanged += PropertyChanged_ViewModel;
                        }
                    }
                }
                
                private global::System.Collections.ObjectModel.ObservableCollection<bool> cache_ViewModel_ItemIsChecked = null;
                public void PropertyChanged_ViewModel_ItemIsChecked(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var senderAsModel = sender as global::System.Collections.ObjectModel.ObservableCollection<bool>;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (senderAsModel != null)
                            {
                                bindings.Update_ViewModel_ItemIsChecked_I9(senderAsModel[9], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I8(senderAsModel[8], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I7(senderAsModel[7], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I6(senderAsModel[6], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I5(senderAsModel[5], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I4(senderAsModel[4], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I3(senderAsModel[3], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I2(senderAsModel[2], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I1(senderAsModel[1], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I0(senderAsModel[0], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I17(senderAsModel[17], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I16(senderAsModel[16], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I15(senderAsModel[15], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I14(senderAsModel[14], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I13(senderAsModel[13], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I12(senderAsModel[12], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I11(senderAsModel[11], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsChecked_I10(senderAsModel[10], DATA_CHANGED);
                            }
                        }
                    }
                }
                public void CollectionChanged_ViewModel_ItemIsChecked(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        var senderAsModel = sender as global::System.Collections.ObjectModel.ObservableCollection<bool>;
                        if (senderAsModel != null)
                        {
                            bindings.Update_ViewModel_ItemIsChecked_I9(senderAsModel[9], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I8(senderAsModel[8], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I7(senderAsModel[7], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I6(senderAsModel[6], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I5(senderAsModel[5], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I4(senderAsModel[4], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I3(senderAsModel[3], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I2(senderAsModel[2], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I1(senderAsModel[1], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I0(senderAsModel[0], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I17(senderAsModel[17], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I16(senderAsModel[16], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I15(senderAsModel[15], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I14(senderAsModel[14], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I13(senderAsModel[13], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I12(senderAsModel[12], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I11(senderAsModel[11], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsChecked_I10(senderAsModel[10], DATA_CHANGED);
                        }
                    }
                }
                
                public void UpdateChildListeners_ViewModel_ItemIsChecked(global::System.Collections.ObjectModel.ObservableCollection<bool> obj)
                {
                    if (obj != cache_ViewModel_ItemIsChecked)
                    {
                        if (cache_ViewModel_ItemIsChecked != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged) cache_ViewModel_ItemIsChecked).PropertyChanged -= PropertyChanged_ViewModel_ItemIsChecked;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged) cache_ViewModel_ItemIsChecked).CollectionChanged -= CollectionChanged_ViewModel_ItemIsChecked;
                            cache_ViewModel_ItemIsChecked = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_ItemIsChecked = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged) obj).PropertyChanged += PropertyChanged_ViewModel_ItemIsChecked;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged) obj).CollectionChanged += CollectionChanged_ViewModel_ItemIsChecked;
                        }
                    }
                }
                
                private global::System.Collections.ObjectModel.ObservableCollection<bool> cache_ViewModel_ItemIsEnabled = null;
                public void PropertyChanged_ViewModel_ItemIsEnabled(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var senderAsModel = sender as global::System.Collections.ObjectModel.ObservableCollection<bool>;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (senderAsModel != null)
                            {
                                bindings.Update_ViewModel_ItemIsEnabled_I9(senderAsModel[9], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I8(senderAsModel[8], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I7(senderAsModel[7], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I6(senderAsModel[6], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I5(senderAsModel[5], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I4(senderAsModel[4], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I3(senderAsModel[3], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I2(senderAsModel[2], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I1(senderAsModel[1], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I0(senderAsModel[0], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I17(senderAsModel[17], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I16(senderAsModel[16], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I15(senderAsModel[15], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I14(senderAsModel[14], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I13(senderAsModel[13], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I12(senderAsModel[12], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I11(senderAsModel[11], DATA_CHANGED);
                                bindings.Update_ViewModel_ItemIsEnabled_I10(senderAsModel[10], DATA_CHANGED);
                            }
                        }
                    }
                }
                public void CollectionChanged_ViewModel_ItemIsEnabled(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    UctlChSettingSelectItem.UctlChSettingSelectItem_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        var senderAsModel = sender as global::System.Collections.ObjectModel.ObservableCollection<bool>;
                        if (senderAsModel != null)
                        {
                            bindings.Update_ViewModel_ItemIsEnabled_I9(senderAsModel[9], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I8(senderAsModel[8], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I7(senderAsModel[7], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I6(senderAsModel[6], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I5(senderAsModel[5], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I4(senderAsModel[4], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I3(senderAsModel[3], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I2(senderAsModel[2], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I1(senderAsModel[1], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I0(senderAsModel[0], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I17(senderAsModel[17], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I16(senderAsModel[16], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I15(senderAsModel[15], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I14(senderAsModel[14], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I13(senderAsModel[13], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I12(senderAsModel[12], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I11(senderAsModel[11], DATA_CHANGED);
                            bindings.Update_ViewModel_ItemIsEnabled_I10(senderAsModel[10], DATA_CHANGED);
                        }
                    }
                }
                
                private global::System.Collections.ObjectModel.ObservableCollection<string> cache_ViewModel_ItemStr = null;
                private global::System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> cache_ViewModel_ChannelColorSelectVisibility = null;
                private global::System.Collections.ObjectModel.ObservableCollection<int> cache_ViewModel_ChannelColor = null;
            }
        }
    }
}

#pragma warning restore 1591
