using Omniace.ViewModels;
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl, IDisposable
    {
        private partial class UctlChMultiSelect_obj1_Bindings
        {
            /// <summary>
            /// Each handler writes one toggle back to one fixed ChIsChecked slot. The slots run 21
            /// to 35 in order even where the object numbers skip, so moving a toggle means changing
            /// both the field and the index.
            /// </summary>
            private void UpdateTwoWay_33_IsChecked()
            {
                WriteBackChIsChecked(obj33, 21);
            }

            private void UpdateTwoWay_34_IsChecked()
            {
                WriteBackChIsChecked(obj34, 22);
            }

            private void UpdateTwoWay_35_IsChecked()
            {
                WriteBackChIsChecked(obj35, 23);
            }

            private void UpdateTwoWay_37_IsChecked()
            {
                WriteBackChIsChecked(obj37, 24);
            }

            private void UpdateTwoWay_38_IsChecked()
            {
                WriteBackChIsChecked(obj38, 25);
            }

            private void UpdateTwoWay_39_IsChecked()
            {
                WriteBackChIsChecked(obj39, 26);
            }

            private void UpdateTwoWay_40_IsChecked()
            {
                WriteBackChIsChecked(obj40, 27);
            }

            private void UpdateTwoWay_42_IsChecked()
            {
                WriteBackChIsChecked(obj42, 28);
            }

            private void UpdateTwoWay_43_IsChecked()
            {
                WriteBackChIsChecked(obj43, 29);
            }

            private void UpdateTwoWay_44_IsChecked()
            {
                WriteBackChIsChecked(obj44, 30);
            }

            private void UpdateTwoWay_45_IsChecked()
            {
                WriteBackChIsChecked(obj45, 31);
            }

            private void UpdateTwoWay_47_IsChecked()
            {
                WriteBackChIsChecked(obj47, 32);
            }

            private void UpdateTwoWay_48_IsChecked()
            {
                WriteBackChIsChecked(obj48, 33);
            }

            private void UpdateTwoWay_49_IsChecked()
            {
                WriteBackChIsChecked(obj49, 34);
            }

            private void UpdateTwoWay_50_IsChecked()
            {
                WriteBackChIsChecked(obj50, 35);
            }

            /// <summary>
            /// Shared write-back for the channel toggles. ChIsChecked must already hold an entry at
            /// channelIndex, because the value is assigned through the indexer and never added.
            /// </summary>
            private void WriteBackChIsChecked(ToggleButton toggle, int channelIndex)
            {
                // Before initialization, or while any link from dataRoot to ChIsChecked is null,
                // the toggle's new state is dropped and not queued.
                if (initialized && dataRoot != null && dataRoot.ViewModel != null && dataRoot.ViewModel.ChIsChecked != null)
                {
                    // The cast needs the converter to return a bool. A null or any other type
                    // throws here instead of writing a value.
                    dataRoot.ViewModel.ChIsChecked[channelIndex] = (bool)LookupConverter("NullableBooleanToBooleanConverter").ConvertBack(toggle.IsChecked, typeof(bool), null, null);
                }
            }

            private partial class UctlChMultiSelect_obj1_BindingsTracking
            {
                /// <summary>
                /// Held weakly so this tracker's event subscriptions never keep the bindings object
                /// alive; once the bindings object is collected, the next event finds nothing and
                /// detaches every listener.
                /// </summary>
                private WeakReference<UctlChMultiSelect_obj1_Bindings> weakRefToBindingObj;
                /// <summary>
                /// These fields hold the instances this tracker is currently subscribed to. They
                /// are compared against on rebinding and used to unsubscribe, so they must always
                /// match the live subscriptions.
                /// </summary>
                private UctlChMultiSelectViewModel cache_ViewModel;
                private ObservableCollection<string> cache_ViewModel_SlotText;
                private ObservableCollection<bool> cache_ViewModel_SlotIsEnabled;
                private ObservableCollection<bool> cache_ViewModel_ChIsEnabled;

                /// <summary>
                /// Only a weak reference to the bindings object is kept. Listeners are attached
                /// later through the UpdateChildListeners methods.
                /// </summary>
                public UctlChMultiSelect_obj1_BindingsTracking(UctlChMultiSelect_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new WeakReference<UctlChMultiSelect_obj1_Bindings>(obj);
                }

                /// <summary>
                /// Returns null once the bindings object has been collected. Every event handler
                /// below checks this first and does nothing when it is null.
                /// </summary>
                public UctlChMultiSelect_obj1_Bindings TryGetBindingObject()
                {
                    UctlChMultiSelect_obj1_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            // Clearing the reference first makes later calls return null at once,
                            // without probing the dead target or detaching again.
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }

                /// <summary>
                /// Passing null to each UpdateChildListeners method only detaches, so this leaves
                /// the tracker subscribed to nothing.
                /// </summary>
                public void ReleaseAllListeners()
                {
                    UpdateChildListeners_ViewModel(null);
                    UpdateChildListeners_ViewModel_SlotText(null);
                    UpdateChildListeners_ViewModel_SlotIsEnabled(null);
                    UpdateChildListeners_ViewModel_ChText(null);
                    UpdateChildListeners_ViewModel_ChIsChecked(null);
                    UpdateChildListeners_ViewModel_ChIsEnabled(null);
                }

                /// <summary>
                /// A sender that is not a UctlChMultiSelectViewModel is ignored, and so is any
                /// property name not listed below.
                /// </summary>
                public void PropertyChanged_ViewModel(object sender, PropertyChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    string propertyName = e.PropertyName;
                    UctlChMultiSelectViewModel viewModel = sender as UctlChMultiSelectViewModel;
                    if (viewModel == null)
                        return;

                    // A null or empty name means every property changed, so all six bound values
                    // are re-read.
                    if (string.IsNullOrEmpty(propertyName))
                    {
                        bindings.Update_ViewModel_Title(viewModel.Title, DATA_CHANGED);
                        bindings.Update_ViewModel_SlotText(viewModel.SlotText, DATA_CHANGED);
                        bindings.Update_ViewModel_SlotIsEnabled(viewModel.SlotIsEnabled, DATA_CHANGED);
                        bindings.Update_ViewModel_ChText(viewModel.ChText, DATA_CHANGED);
                        bindings.Update_ViewModel_ChIsChecked(viewModel.ChIsChecked, DATA_CHANGED);
                        bindings.Update_ViewModel_ChIsEnabled(viewModel.ChIsEnabled, DATA_CHANGED);
                        return;
                    }

                    switch (propertyName)
                    {
                        case "Title":
                            bindings.Update_ViewModel_Title(viewModel.Title, DATA_CHANGED);
                            break;
                        case "SlotText":
                            bindings.Update_ViewModel_SlotText(viewModel.SlotText, DATA_CHANGED);
                            break;
                        case "SlotIsEnabled":
                            bindings.Update_ViewModel_SlotIsEnabled(viewModel.SlotIsEnabled, DATA_CHANGED);
                            break;
                        case "ChText":
                            bindings.Update_ViewModel_ChText(viewModel.ChText, DATA_CHANGED);
                            break;
                        case "ChIsChecked":
                            bindings.Update_ViewModel_ChIsChecked(viewModel.ChIsChecked, DATA_CHANGED);
                            break;
                        case "ChIsEnabled":
                            bindings.Update_ViewModel_ChIsEnabled(viewModel.ChIsEnabled, DATA_CHANGED);
                            break;
                    }
                }

                /// <summary>
                /// Detaches from the old view model before attaching to the new one, so at most one
                /// instance is ever observed.
                /// </summary>
                public void UpdateChildListeners_ViewModel(UctlChMultiSelectViewModel obj)
                {
                    // Same instance, including null to null: returning here avoids subscribing the
                    // handler twice, which would make every change apply twice.
                    if (obj == cache_ViewModel)
                        return;

                    if (cache_ViewModel != null)
                    {
                        ((INotifyPropertyChanged)cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                        cache_ViewModel = null;
                    }
                    if (obj != null)
                    {
                        cache_ViewModel = obj;
                        ((INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel;
                    }
                }

                public void PropertyChanged_ViewModel_SlotText(object sender, PropertyChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    ObservableCollection<string> items = sender as ObservableCollection<string>;
                    // ObservableCollection also raises PropertyChanged for "Count" and "Item[]"
                    // next to every CollectionChanged, and those names are skipped here so each
                    // edit refreshes once. Only a null or empty name, meaning everything changed,
                    // forces a refresh from this handler.
                    if (string.IsNullOrEmpty(e.PropertyName) && items != null)
                        RefreshSlotTextItems(bindings, items);
                }

                public void CollectionChanged_ViewModel_SlotText(object sender, NotifyCollectionChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    ObservableCollection<string> items = sender as ObservableCollection<string>;
                    // Every action (add, remove, replace, move, reset) re-reads all slots, because
                    // each item is bound at a fixed position rather than tracked per change.
                    if (items != null)
                        RefreshSlotTextItems(bindings, items);
                }

                public void UpdateChildListeners_ViewModel_SlotText(ObservableCollection<string> obj)
                {
                    // The collection trackers follow the same rule: skip on the same instance,
                    // detach from the old one, then attach both the PropertyChanged and
                    // CollectionChanged handlers to the new one.
                    if (obj == cache_ViewModel_SlotText)
                        return;

                    if (cache_ViewModel_SlotText != null)
                    {
                        ((INotifyPropertyChanged)cache_ViewModel_SlotText).PropertyChanged -= PropertyChanged_ViewModel_SlotText;
                        ((INotifyCollectionChanged)cache_ViewModel_SlotText).CollectionChanged -= CollectionChanged_ViewModel_SlotText;
                        cache_ViewModel_SlotText = null;
                    }
                    if (obj != null)
                    {
                        cache_ViewModel_SlotText = obj;
                        ((INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_SlotText;
                        ((INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_SlotText;
                    }
                }

                public void PropertyChanged_ViewModel_SlotIsEnabled(object sender, PropertyChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    ObservableCollection<bool> items = sender as ObservableCollection<bool>;
                    if (string.IsNullOrEmpty(e.PropertyName) && items != null)
                        RefreshSlotIsEnabledItems(bindings, items);
                }

                public void CollectionChanged_ViewModel_SlotIsEnabled(object sender, NotifyCollectionChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    ObservableCollection<bool> items = sender as ObservableCollection<bool>;
                    if (items != null)
                        RefreshSlotIsEnabledItems(bindings, items);
                }

                public void UpdateChildListeners_ViewModel_SlotIsEnabled(ObservableCollection<bool> obj)
                {
                    if (obj == cache_ViewModel_SlotIsEnabled)
                        return;

                    if (cache_ViewModel_SlotIsEnabled != null)
                    {
                        ((INotifyPropertyChanged)cache_ViewModel_SlotIsEnabled).PropertyChanged -= PropertyChanged_ViewModel_SlotIsEnabled;
                        ((INotifyCollectionChanged)cache_ViewModel_SlotIsEnabled).CollectionChanged -= CollectionChanged_ViewModel_SlotIsEnabled;
                        cache_ViewModel_SlotIsEnabled = null;
                    }
                    if (obj != null)
                    {
                        cache_ViewModel_SlotIsEnabled = obj;
                        ((INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_SlotIsEnabled;
                        ((INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_SlotIsEnabled;
                    }
                }

                public void PropertyChanged_ViewModel_ChText(object sender, PropertyChangedEventArgs e)
                {
                    UctlChMultiSelect_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings == null)
                        return;

                    ObservableCollection<string> items = sender as ObservableCollection<string>;
                    if (string.IsNullOrEmpty(e.PropertyName) && items != null)
                        RefreshChTextItems(bindings, items);
                }

                /// <summary>
                /// Needs at least 9 items. With fewer, the ObservableCollection indexer throws
                /// ArgumentOutOfRangeException partway through, after the lower slots have already
                /// been updated. Items past index 8 are never read.
                /// </summary>
                private static void RefreshSlotTextItems(UctlChMultiSelect_obj1_Bindings bindings, ObservableCollection<string> items)
                {
                    bindings.Update_ViewModel_SlotText_I0(items[0], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I1(items[1], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I2(items[2], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I3(items[3], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I4(items[4], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I5(items[5], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I6(items[6], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I7(items[7], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotText_I8(items[8], DATA_CHANGED);
                }

                /// <summary>
                /// Same rule as the slot text: at least 9 items, and only indices 0 to 8 are read.
                /// </summary>
                private static void RefreshSlotIsEnabledItems(UctlChMultiSelect_obj1_Bindings bindings, ObservableCollection<bool> items)
                {
                    bindings.Update_ViewModel_SlotIsEnabled_I0(items[0], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I1(items[1], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I2(items[2], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I3(items[3], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I4(items[4], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I5(items[5], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I6(items[6], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I7(items[7], DATA_CHANGED);
                    bindings.Update_ViewModel_SlotIsEnabled_I8(items[8], DATA_CHANGED);
                }

                /// <summary>
                /// Needs at least 36 items (indices 0 to 35). A shorter collection throws after the
                /// lower slots have already been pushed.
                /// </summary>
                private static void RefreshChTextItems(UctlChMultiSelect_obj1_Bindings bindings, ObservableCollection<string> items)
                {
                    bindings.Update_ViewModel_ChText_I0(items[0], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I1(items[1], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I2(items[2], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I3(items[3], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I4(items[4], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I5(items[5], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I6(items[6], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I7(items[7], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I8(items[8], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I9(items[9], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I10(items[10], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I11(items[11], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I12(items[12], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I13(items[13], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I14(items[14], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I15(items[15], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I16(items[16], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I17(items[17], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I18(items[18], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I19(items[19], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I20(items[20], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I21(items[21], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I22(items[22], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I23(items[23], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I24(items[24], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I25(items[25], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I26(items[26], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I27(items[27], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I28(items[28], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I29(items[29], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I30(items[30], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I31(items[31], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I32(items[32], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I33(items[33], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I34(items[34], DATA_CHANGED);
                    bindings.Update_ViewModel_ChText_I35(items[35], DATA_CHANGED);
                }
            }
        }
    }
}
