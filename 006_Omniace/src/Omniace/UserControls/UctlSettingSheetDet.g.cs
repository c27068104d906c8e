#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::Windows.UI.Xaml.Markup.IComponentConnector,
        global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        private partial class UctlSettingSheetDet_obj1_Bindings:
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingSheetDet_Bindings
        {
            private partial class UctlSettingSheetDet_obj1_BindingsTracking
            {
                global::System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> cache_ViewModel_ChIsVisibility = null;
                global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem> cache_ViewModel_BitItem = null;

                public void PropertyChanged_ViewModel_ChIsVisibility(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlSettingSheetDet_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propertyName = e.PropertyName;
                        System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> obj = sender as System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility>;
                        if (string.IsNullOrEmpty(propertyName) && obj != null)
                        {
                            bindings.Update_ViewModel_ChIsVisibility_I0((obj)[0], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I1((obj)[1], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I2((obj)[2], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I3((obj)[3], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I4((obj)[4], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I5((obj)[5], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I6((obj)[6], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I7((obj)[7], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I8((obj)[8], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I9((obj)[9], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I10((obj)[10], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I11((obj)[11], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I12((obj)[12], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I13((obj)[13], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I14((obj)[14], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I15((obj)[15], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I16((obj)[16], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I17((obj)[17], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I18((obj)[18], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I19((obj)[19], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I20((obj)[20], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I21((obj)[21], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I22((obj)[22], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I23((obj)[23], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I24((obj)[24], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I25((obj)[25], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I26((obj)[26], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I27((obj)[27], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I28((obj)[28], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I29((obj)[29], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I30((obj)[30], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I31((obj)[31], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I32((obj)[32], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I33((obj)[33], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I34((obj)[34], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I35((obj)[35], DATA_CHANGED);
                        }
                    }
                }

                public void CollectionChanged_ViewModel_ChIsVisibility(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    UctlSettingSheetDet_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> obj = sender as System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility>;
                        if (obj != null)
                        {
                            bindings.Update_ViewModel_ChIsVisibility_I0((obj)[0], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I1((obj)[1], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I2((obj)[2], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I3((obj)[3], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I4((obj)[4], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I5((obj)[5], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I6((obj)[6], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I7((obj)[7], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I8((obj)[8], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I9((obj)[9], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I10((obj)[10], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I11((obj)[11], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I12((obj)[12], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I13((obj)[13], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I14((obj)[14], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I15((obj)[15], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I16((obj)[16], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I17((obj)[17], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I18((obj)[18], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I19((obj)[19], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I20((obj)[20], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I21((obj)[21], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I22((obj)[22], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I23((obj)[23], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I24((obj)[24], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I25((obj)[25], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I26((obj)[26], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I27((obj)[27], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I28((obj)[28], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I29((obj)[29], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I30((obj)[30], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I31((obj)[31], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I32((obj)[32], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I33((obj)[33], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I34((obj)[34], DATA_CHANGED);
                            bindings.Update_ViewModel_ChIsVisibility_I35((obj)[35], DATA_CHANGED);
                        }
                    }
                }

                public void UpdateChildListeners_ViewModel_ChIsVisibility(global::System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> obj)
                {
                    if (obj != cache_ViewModel_ChIsVisibility)
                    {
                        if (cache_ViewModel_ChIsVisibility != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_ChIsVisibility).PropertyChanged -= PropertyChanged_ViewModel_ChIsVisibility;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)cache_ViewModel_ChIsVisibility).CollectionChanged -= CollectionChanged_ViewModel_ChIsVisibility;
                            cache_ViewModel_ChIsVisibility = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_ChIsVisibility = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_ChIsVisibility;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_ChIsVisibility;
                        }
                    }
                }

                public void PropertyChanged_ViewModel_BitItem(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    UctlSettingSheetDet_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propertyName = e.PropertyName;
                        System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem> obj = sender as System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem>;
                        if (string.IsNullOrEmpty(propertyName) && obj != null)
                        {
                            bindings.Update_ViewModel_BitItem_I35((obj)[35], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I34((obj)[34], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I33((obj)[33], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I32((obj)[32], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I31((obj)[31], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I30((obj)[30], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I29((obj)[29], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I28((obj)[28], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I27((obj)[27], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I26((obj)[26], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I25((obj)[25], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I24((obj)[24], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I23((obj)[23], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I22((obj)[22], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I21((obj)[21], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I20((obj)[20], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I19((obj)[19], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I18((obj)[18], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I17((obj)[17], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I16((obj)[16], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I15((obj)[15], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I14((obj)[14], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I13((obj)[13], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I12((obj)[12], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I11((obj)[11], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I10((obj)[10], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I9((obj)[9], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I8((obj)[8], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I7((obj)[7], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I6((obj)[6], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I5((obj)[5], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I4((obj)[4], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I3((obj)[3], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I2((obj)[2], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I1((obj)[1], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I0((obj)[0], DATA_CHANGED);
                        }
                    }
                }

                public void CollectionChanged_ViewModel_BitItem(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    UctlSettingSheetDet_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem> obj = sender as System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem>;
                        if (obj != null)
                        {
                            bindings.Update_ViewModel_BitItem_I35((obj)[35], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I34((obj)[34], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I33((obj)[33], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I32((obj)[32], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I31((obj)[31], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I30((obj)[30], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I29((obj)[29], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I28((obj)[28], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I27((obj)[27], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I26((obj)[26], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I25((obj)[25], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I24((obj)[24], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I23((obj)[23], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I22((obj)[22], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I21((obj)[21], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I20((obj)[20], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I19((obj)[19], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I18((obj)[18], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I17((obj)[17], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I16((obj)[16], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I15((obj)[15], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I14((obj)[14], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I13((obj)[13], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I12((obj)[12], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I11((obj)[11], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I10((obj)[10], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I9((obj)[9], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I8((obj)[8], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I7((obj)[7], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I6((obj)[6], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I5((obj)[5], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I4((obj)[4], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I3((obj)[3], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I2((obj)[2], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I1((obj)[1], DATA_CHANGED);
                            bindings.Update_ViewModel_BitItem_I0((obj)[0], DATA_CHANGED);
                        }
                    }
                }

                public void UpdateChildListeners_ViewModel_BitItem(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.UserControls.UctlSettingSheetDet.BitItem> obj)
                {
                    if (obj != cache_ViewModel_BitItem)
                    {
                        if (cache_ViewModel_BitItem != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_BitItem).PropertyChanged -= PropertyChanged_ViewModel_BitItem;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)cache_ViewModel_BitItem).CollectionChanged -= CollectionChanged_ViewModel_BitItem;
                            cache_ViewModel_BitItem = null;
                        }
                        if (obj != null)
                        {
                            cache_ViewModel_BitItem = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_BitItem;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_BitItem;
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
