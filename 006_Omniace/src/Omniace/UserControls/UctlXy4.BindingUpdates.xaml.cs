/*
 * Pushes values from two property chains of a UctlXy4 control into its named child elements:
 * MainViewModel.XyBase and ViewModel.XyBase, both of type XY, each with a Chart array whose
 * entries 0 to 3 are read. Update starts at dataRoot and walks down each path. It hands each view
 * model, each XyBase and each chart entry to bindingsTracking before checking it for null, and
 * ends in leaf methods that call the XamlBindingSetters helpers on the fields obj2 to obj46.
 * Initialize and Loading run that walk once, guarded by the initialized flag. StopTracking clears
 * the flag and the listeners, so a later Initialize walks again. Converters are found by resource
 * key through LookupConverter, which caches the root element's resources on first use, so
 * SetConverterLookupRoot must come before any walk that needs a converter.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Omniace.UserControls {
    public sealed partial class UctlXy4 : UserControl, IComponentConnector, IComponentConnector2 {

        private partial class UctlXy4_obj1_Bindings : global::Windows.UI.Xaml.Markup.IComponentConnector, global::Omniace.UserControls.UctlXy4.IUctlXy4_Bindings {
            public void Initialize() {
                // Guards against a second full walk: once Update has run, Initialize and Loading
                // do nothing until StopTracking resets the flag.
                if (!initialized) {
                    Update();
                }
            }
            public void Update() {
                // Starts the walk at the UctlXy4 held in dataRoot with phase NOT_PHASED, which is
                // part of the mask every method below tests, so the phase check does not block any
                // branch on this path.
                Update_(this.dataRoot, NOT_PHASED);
                // The flag is set only after the walk returns, so if a setter or converter throws,
                // initialized keeps its earlier value and a later Initialize runs the walk again.
                initialized = true;
            }

            public void StopTracking() {
                // Releases every listener the tracker holds. Clearing initialized afterwards lets
                // the next Initialize or Loading run the full Update, which registers listeners
                // again through the UpdateChildListeners calls.
                this.bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }
            public void DisconnectUnloadedObject(int connectionId) {
                // Every connection id is rejected with ArgumentException, because no element bound
                // here can be disconnected on its own.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot) {
                // Listeners are released before the null test, so a call with null leaves the old
                // dataRoot in place but no longer tracked.
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null) {
                    // The cast throws InvalidCastException for any object that is not a UctlXy4.
                    // initialized is not changed here, so after a first Update, Initialize alone
                    // will not push the new root's values; calling Update will.
                    this.dataRoot = (global::Omniace.UserControls.UctlXy4)newDataRoot;
                    return true;
                }
                // A null root is refused: dataRoot keeps its previous value and the caller gets
                // false.
                return false;
            }

            public void Loading(global::Windows.UI.Xaml.FrameworkElement src, object data) {
                // Both arguments are ignored; loading only runs Initialize, which does nothing if
                // values have already been pushed.
                Initialize();
            }
            public void SetConverterLookupRoot(global::Windows.UI.Xaml.FrameworkElement rootElement) {
                // Only a weak reference is kept, so this object does not hold the root element
                // alive. It is read just once, by the first LookupConverter call.
                this.converterLookupRoot = new global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement>(rootElement);
            }
            public global::Windows.UI.Xaml.Data.IValueConverter LookupConverter(string key) {
                // The root's ResourceDictionary is fetched once and cached in localResources.
                // Later calls skip this block, so a SetConverterLookupRoot made after the first
                // lookup does not change which resources are searched.
                if (this.localResources is null) {
                    global::Windows.UI.Xaml.FrameworkElement rootElement;
                    this.converterLookupRoot.TryGetTarget(out rootElement);
                    this.localResources = rootElement.Resources;
                    // The weak reference is dropped once the dictionary is cached, because nothing
                    // reads it afterwards.
                    this.converterLookupRoot = null;
                }
                // Looks in the root's own resources first and falls back to the application-wide
                // resources only when the key is absent there. For example, a BooleanToInvert
                // entry defined on the root wins over one with the same key in the application
                // resources. The result is cast to IValueConverter, which throws if the resource
                // under that key is some other type.
                return (global::Windows.UI.Xaml.Data.IValueConverter)((this.localResources.ContainsKey(key)) ? this.localResources[key] : global::Windows.UI.Xaml.Application.Current.Resources[key]);
            }

            // UctlXy4
            private void Update_(global::Omniace.UserControls.UctlXy4 obj, int phase) {
                // A null root pushes nothing, so every bound control keeps its current values.
                if (obj != null) {
                    // Each level tests the same mask (NOT_PHASED, DATA_CHANGED or bit 0). The
                    // phase is passed down unchanged, so an inner test passes whenever the outer
                    // one did.
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // The two chains are walked one after the other. A null MainViewModel
                        // skips only its own chain, and ViewModel is still walked.
                        Update_MainViewModel(obj.MainViewModel, phase);
                        Update_ViewModel(obj.ViewModel, phase);
                    }
                }
            }

            // UctlXy4.MainViewModel
            private void Update_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj, int phase) {
                // The tracker receives the current MainViewModel, null included, before the null
                // test. Tracking therefore follows a view model that was swapped or cleared, even
                // when no values are pushed for it.
                this.bindingsTracking.UpdateChildListeners_MainViewModel(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Only XyBase is read from the main view model in this walk; none of its
                        // other properties reach this control here.
                        Update_MainViewModel_XyBase(obj.XyBase, phase);
                    }
                }
            }

            // UctlXy4.MainViewModel.XyBase
            private void Update_MainViewModel_XyBase(global::Omniace.Models.XY obj, int phase) {
                // Handed to the tracker before the null check, like the view model above. If
                // XyBase is null, the visibility, chart and scale-label targets below keep their
                // last values.
                this.bindingsTracking.UpdateChildListeners_MainViewModel_XyBase(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Visibility is pushed first, then the chart entries, then the ten scale
                        // labels on XyBase itself; each value is read straight from this XY
                        // object.
                        Update_MainViewModel_XyBase_VisibilityXY4(obj.VisibilityXY4, phase);
                        Update_MainViewModel_XyBase_Chart(obj.Chart, phase);
                        Update_MainViewModel_XyBase_ScaleTextY1(obj.ScaleTextY1, phase);
                        Update_MainViewModel_XyBase_ScaleTextY2(obj.ScaleTextY2, phase);
                        Update_MainViewModel_XyBase_ScaleTextY3(obj.ScaleTextY3, phase);
                        Update_MainViewModel_XyBase_ScaleTextY4(obj.ScaleTextY4, phase);
                        Update_MainViewModel_XyBase_ScaleTextY5(obj.ScaleTextY5, phase);
                        // The X labels go from 5 down to 1 after the Y labels from 1 up to 5. Each
                        // property is read and passed on its own, so this order carries no
                        // dependency between them.
                        Update_MainViewModel_XyBase_ScaleTextX5(obj.ScaleTextX5, phase);
                        Update_MainViewModel_XyBase_ScaleTextX4(obj.ScaleTextX4, phase);
                        Update_MainViewModel_XyBase_ScaleTextX3(obj.ScaleTextX3, phase);
                        Update_MainViewModel_XyBase_ScaleTextX2(obj.ScaleTextX2, phase);
                        Update_MainViewModel_XyBase_ScaleTextX1(obj.ScaleTextX1, phase);
                    }
                }
            }

            // UctlXy4.MainViewModel.XyBase.VisibilityXY4
            private void Update_MainViewModel_XyBase_VisibilityXY4(global::Windows.UI.Xaml.Visibility obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // obj2 gets VisibilityXY4 passed through the converter under key
                    // VisibilityInvert, with target type Visibility and default parameter and
                    // language. The converter is looked up again on every push.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj2, (global::Windows.UI.Xaml.Visibility)(object)this.LookupConverter("VisibilityInvert").Convert((object)obj, typeof(global::Windows.UI.Xaml.Visibility), default, default));
                    // obj3 gets the raw value, so obj2 and obj3 change together from the same
                    // source, one converted and one not.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj3, (global::Windows.UI.Xaml.Visibility)(object)obj);
                }
            }

            // UctlXy4.ViewModel
            private void Update_ViewModel(global::Omniace.ViewModels.UctlXyViewModel obj, int phase) {
                // Tracked before the null test, like MainViewModel. A null ViewModel stops the
                // enable states, pen toggles, unit labels and scroll modes from updating, while
                // the main chain is unaffected.
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_ViewModel_XyBase(obj.XyBase, phase);
                        // These five values are read from the view model itself, not from its
                        // XyBase.
                        Update_ViewModel_Xy1Visibility(obj.Xy1Visibility, phase);
                        Update_ViewModel_ZoomFactorMonitorVisivility(obj.ZoomFactorMonitorVisivility, phase);
                        Update_ViewModel_ZoomFactorSaiseiVisivility(obj.ZoomFactorSaiseiVisivility, phase);
                        Update_ViewModel_SaiseiZoomInfo(obj.SaiseiZoomInfo, phase);
                        Update_ViewModel_MonitorZoomInfo(obj.MonitorZoomInfo, phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase
            private void Update_ViewModel_XyBase(global::Omniace.Models.XY obj, int phase) {
                this.bindingsTracking.UpdateChildListeners_ViewModel_XyBase(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Each plot n from 1 to 4 has a ClearEnabled and a PenUpEnabled flag, and
                        // plot n pairs with Chart[n-1]. For example, plot 4 goes with Chart[3] on
                        // obj5 and obj42, and plot 1 goes with Chart[0] on obj29 and obj36.
                        Update_ViewModel_XyBase_Xy4_4ClearEnabled(obj.Xy4_4ClearEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_4PenUpEnabled(obj.Xy4_4PenUpEnabled, phase);
                        // Chart is walked between the plot 4 and plot 3 flags. The flags set
                        // IsEnabled while the chart entries set IsChecked and Content, so this
                        // position does not change the final state.
                        Update_ViewModel_XyBase_Chart(obj.Chart, phase);
                        Update_ViewModel_XyBase_Xy4_3ClearEnabled(obj.Xy4_3ClearEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_3PenUpEnabled(obj.Xy4_3PenUpEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_2ClearEnabled(obj.Xy4_2ClearEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_2PenUpEnabled(obj.Xy4_2PenUpEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_1ClearEnabled(obj.Xy4_1ClearEnabled, phase);
                        Update_ViewModel_XyBase_Xy4_1PenUpEnabled(obj.Xy4_1PenUpEnabled, phase);
                        // Unit labels and ScrollViewer modes come last; their targets obj44, obj45
                        // and obj46 belong to no plot pair.
                        Update_ViewModel_XyBase_UnitTextX(obj.UnitTextX, phase);
                        Update_ViewModel_XyBase_UnitTextY(obj.UnitTextY, phase);
                        Update_ViewModel_XyBase_ZmMode(obj.ZmMode, phase);
                        Update_ViewModel_XyBase_ScrollMode(obj.ScrollMode, phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase.Xy4_4ClearEnabled
            private void Update_ViewModel_XyBase_Xy4_4ClearEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 4's clear flag sets IsEnabled on obj4 and obj43 from the same bool, so
                    // after a push the two never differ in enabled state.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj4, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj43, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.Xy4_4PenUpEnabled
            private void Update_ViewModel_XyBase_Xy4_4PenUpEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // The pen-up flag for plot 4 enables obj5 and obj42, whose checked state
                    // comes from Chart[3], so this flag only decides whether they can be clicked.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj5, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj42, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart
            private void Update_ViewModel_XyBase_Chart(global::Omniace.Models.XyChart[] obj, int phase) {
                // A null Chart array skips all four entries. The array must hold at least four
                // items: obj[3] is read first, so a shorter array throws IndexOutOfRangeException
                // before any entry is pushed.
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Entries go 3, 2, 1, 0. Each one writes only its own pair of toggle
                        // controls, so the order has no visible effect.
                        Update_ViewModel_XyBase_Chart_I3(obj[3], phase);
                        Update_ViewModel_XyBase_Chart_I2(obj[2], phase);
                        Update_ViewModel_XyBase_Chart_I1(obj[1], phase);
                        Update_ViewModel_XyBase_Chart_I0(obj[0], phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[3]
            private void Update_ViewModel_XyBase_Chart_I3(global::Omniace.Models.XyChart obj, int phase) {
                // Chart[3] is handed to the tracker before its null test; a null entry leaves obj5
                // and obj42 unchanged.
                this.bindingsTracking.UpdateChildListeners_ViewModel_XyBase_Chart_I3(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_ViewModel_XyBase_Chart_I3_PenUp(obj.PenUp, phase);
                        Update_ViewModel_XyBase_Chart_I3_PenContent(obj.PenContent, phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[3].PenUp
            private void Update_ViewModel_XyBase_Chart_I3_PenUp(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenUp goes through the converter under key BooleanToInvert with target type
                    // bool?, and the result becomes IsChecked of obj5. The converter is looked up
                    // and invoked separately for each of the two controls.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj5, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                    // obj42 receives a value converted from the same PenUp, so the pair stays in
                    // step.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj42, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[3].PenContent
            private void Update_ViewModel_XyBase_Chart_I3_PenContent(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenContent becomes the Content of both plot 4 toggles and is handed to the
                    // setter unchanged, null included.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj5, (object)obj, null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj42, (object)obj, null);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart
            private void Update_MainViewModel_XyBase_Chart(global::Omniace.Models.XyChart[] obj, int phase) {
                // Same layout as the ViewModel chart walk, but for the main view model's XyBase: a
                // null array skips all four entries, and fewer than four entries throws on obj[3].
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_MainViewModel_XyBase_Chart_I3(obj[3], phase);
                        Update_MainViewModel_XyBase_Chart_I2(obj[2], phase);
                        Update_MainViewModel_XyBase_Chart_I1(obj[1], phase);
                        Update_MainViewModel_XyBase_Chart_I0(obj[0], phase);
                    }
                }
            }

            // Update_MainViewModel_XyBase_Chart_I3(UctlXy4.MainViewModel.XyBase.Chart[3], phase);
            private void Update_MainViewModel_XyBase_Chart_I3(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[3] leaves obj6 and obj8 to obj11 as
                // they are.
                this.bindingsTracking.UpdateChildListeners_MainViewModel_XyBase_Chart_I3(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // For each entry, one visibility and four scale labels are pushed: Y1, Y5,
                        // X5 and X1. Chart[3] feeds obj6 and obj8 to obj11.
                        Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4(obj.ScaleVisibleXy4, phase);
                        Update_MainViewModel_XyBase_Chart_I3_ScaleTextY1(obj.ScaleTextY1, phase);
                        Update_MainViewModel_XyBase_Chart_I3_ScaleTextY5(obj.ScaleTextY5, phase);
                        Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5(obj.ScaleTextX5, phase);
                        Update_MainViewModel_XyBase_Chart_I3_ScaleTextX1(obj.ScaleTextX1, phase);
                    }
                }
            }

            // Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleVisibleXy4, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // The bool is mapped here rather than through a resource converter: true gives
                    // Visible and false gives Collapsed. For example, ScaleVisibleXy4 = false
                    // collapses obj6.
                    Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility((global::Windows.UI.Xaml.Visibility)(obj ? Visibility.Visible : Visibility.Collapsed), phase);
                }
            }

            // Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleVisibleXy4 cast to Visibility, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility(global::Windows.UI.Xaml.Visibility obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // obj6 is the only target of Chart[3]'s scale visibility.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj6, (global::Windows.UI.Xaml.Visibility)obj);
                }
            }

            // Update_MainViewModel_XyBase_Chart_I3_ScaleTextY1(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleTextY1, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleTextY1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[3].ScaleTextY1 becomes the Text of obj8.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj8, obj, null);
                }
            }
            // Update_MainViewModel_XyBase_Chart_I3_ScaleTextY5(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleTextY5, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleTextY5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[3].ScaleTextY5 becomes the Text of obj9.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj9, obj, null);
                }
            }
            // Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleTextX5, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[3].ScaleTextX5 becomes the Text of obj10.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj10, obj, null);
                }
            }

            // Update_MainViewModel_XyBase_Chart_I3_ScaleTextX1(UctlXy4.MainViewModel.XyBase.Chart[3].ScaleTextX1, phase);
            private void Update_MainViewModel_XyBase_Chart_I3_ScaleTextX1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[3].ScaleTextX1 becomes the Text of obj11, the last label of this
                    // entry.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj11, obj, null);
                }
            }

            // Update_ViewModel_XyBase_Xy4_3ClearEnabled(UctlXy4.ViewModel.XyBase.Xy4_3ClearEnabled, phase);
            private void Update_ViewModel_XyBase_Xy4_3ClearEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 3's clear flag sets IsEnabled on obj12 and obj41 from the same bool.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj12, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj41, obj);
                }
            }

            // Update_ViewModel_XyBase_Xy4_3PenUpEnabled(UctlXy4.ViewModel.XyBase.Xy4_3PenUpEnabled, phase);
            private void Update_ViewModel_XyBase_Xy4_3PenUpEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // The pen-up flag for plot 3 enables obj13 and obj40, whose checked state
                    // comes from Chart[2].
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj13, obj);
                    // obj40 gets the same value as obj13, as in every other binding on this pair.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj40, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[2]
            private void Update_ViewModel_XyBase_Chart_I2(global::Omniace.Models.XyChart obj, int phase) {
                // Chart[2] feeds the plot 3 toggles obj13 and obj40; a null entry leaves them as
                // they are.
                this.bindingsTracking.UpdateChildListeners_ViewModel_XyBase_Chart_I2(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_ViewModel_XyBase_Chart_I2_PenUp(obj.PenUp, phase);
                        Update_ViewModel_XyBase_Chart_I2_PenContent(obj.PenContent, phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[2].PenUp
            private void Update_ViewModel_XyBase_Chart_I2_PenUp(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Same conversion as for Chart[3]: PenUp goes through BooleanToInvert as bool?
                    // and is set as IsChecked of obj13 and then obj40.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj13, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj40, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[2].PenContent
            private void Update_ViewModel_XyBase_Chart_I2_PenContent(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenContent labels both plot 3 toggles with the same object.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj13, (object)obj, null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj40, (object)obj, null);
                }
            }


            // UctlXy4.MainViewModel.XyBase.Chart[2]
            private void Update_MainViewModel_XyBase_Chart_I2(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[2] leaves obj14 and obj16 to obj19
                // unchanged.
                this.bindingsTracking.UpdateChildListeners_MainViewModel_XyBase_Chart_I2(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Chart[2] of the main chain feeds visibility obj14 and labels obj16 to
                        // obj19.
                        Update_MainViewModel_XyBase_Chart_I2_ScaleVisibleXy4(obj.ScaleVisibleXy4, phase);
                        Update_MainViewModel_XyBase_Chart_I2_ScaleTextY1(obj.ScaleTextY1, phase);
                        Update_MainViewModel_XyBase_Chart_I2_ScaleTextY5(obj.ScaleTextY5, phase);
                        Update_MainViewModel_XyBase_Chart_I2_ScaleTextX5(obj.ScaleTextX5, phase);
                        Update_MainViewModel_XyBase_Chart_I2_ScaleTextX1(obj.ScaleTextX1, phase);
                    }
                }
            }


            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleVisibleXy4
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleVisibleXy4(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // true maps to Visible and false to Collapsed; for example, true shows obj14.
                    Update_MainViewModel_XyBase_Chart_I2_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility((global::Windows.UI.Xaml.Visibility)(obj ? Visibility.Visible : Visibility.Collapsed), phase);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleVisibleXy4 cast to Visibility
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility(global::Windows.UI.Xaml.Visibility obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // obj14 is the only target of Chart[2]'s scale visibility.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj14, (global::Windows.UI.Xaml.Visibility)obj);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleTextY1
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleTextY1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[2].ScaleTextY1 becomes the Text of obj16.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj16, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleTextY5
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleTextY5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[2].ScaleTextY5 becomes the Text of obj17.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj17, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleTextX5
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleTextX5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[2].ScaleTextX5 becomes the Text of obj18.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj18, obj, null);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[2].ScaleTextX1
            private void Update_MainViewModel_XyBase_Chart_I2_ScaleTextX1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[2].ScaleTextX1 becomes the Text of obj19.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj19, obj, null);
                }
            }



            // UctlXy4.ViewModel.XyBase.Xy4_2ClearEnabled
            private void Update_ViewModel_XyBase_Xy4_2ClearEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 2's clear flag sets IsEnabled on obj20 and obj39 from the same bool.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj20, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj39, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.Xy4_2PenUpEnabled
            private void Update_ViewModel_XyBase_Xy4_2PenUpEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 2's pen-up flag enables obj21 and obj38, whose checked state and
                    // content come from Chart[1].
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj21, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj38, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[1]
            private void Update_ViewModel_XyBase_Chart_I1(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[1] leaves obj21 and obj38 untouched.
                this.bindingsTracking.UpdateChildListeners_ViewModel_XyBase_Chart_I1(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_ViewModel_XyBase_Chart_I1_PenUp(obj.PenUp, phase);
                        Update_ViewModel_XyBase_Chart_I1_PenContent(obj.PenContent, phase);
                    }
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[1].PenUp
            private void Update_ViewModel_XyBase_Chart_I1_PenUp(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenUp of Chart[1] goes through BooleanToInvert as bool? and becomes
                    // IsChecked of obj21 and obj38, with one converter call per control.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj21, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj38, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[1].PenContent
            private void Update_ViewModel_XyBase_Chart_I1_PenContent(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenContent of Chart[1] becomes the Content of both plot 2 toggles.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj21, (object)obj, null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj38, (object)obj, null);
                }
            }


            // UctlXy4.MainViewModel.XyBase.Chart[1]
            private void Update_MainViewModel_XyBase_Chart_I1(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[1] leaves obj22 and obj24 to obj27
                // unchanged.
                this.bindingsTracking.UpdateChildListeners_MainViewModel_XyBase_Chart_I1(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Chart[1] of the main chain feeds visibility obj22 and labels obj24 to
                        // obj27.
                        Update_MainViewModel_XyBase_Chart_I1_ScaleVisibleXy4(obj.ScaleVisibleXy4, phase);
                        Update_MainViewModel_XyBase_Chart_I1_ScaleTextY1(obj.ScaleTextY1, phase);
                        Update_MainViewModel_XyBase_Chart_I1_ScaleTextY5(obj.ScaleTextY5, phase);
                        Update_MainViewModel_XyBase_Chart_I1_ScaleTextX5(obj.ScaleTextX5, phase);
                        Update_MainViewModel_XyBase_Chart_I1_ScaleTextX1(obj.ScaleTextX1, phase);
                    }
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleVisibleXy4
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleVisibleXy4(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // true maps to Visible and false to Collapsed; for example, false collapses
                    // obj22.
                    Update_MainViewModel_XyBase_Chart_I1_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility((global::Windows.UI.Xaml.Visibility)(obj ? Visibility.Visible : Visibility.Collapsed), phase);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleVisibleXy4 cast to Visibility
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility(global::Windows.UI.Xaml.Visibility obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // obj22 is the only target of Chart[1]'s scale visibility.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj22, (global::Windows.UI.Xaml.Visibility)obj);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleTextY1
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleTextY1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[1].ScaleTextY1 becomes the Text of obj24.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj24, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleTextY5
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleTextY5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[1].ScaleTextY5 becomes the Text of obj25.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj25, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleTextX5
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleTextX5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[1].ScaleTextX5 becomes the Text of obj26.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj26, obj, null);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[1].ScaleTextX1
            private void Update_MainViewModel_XyBase_Chart_I1_ScaleTextX1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[1].ScaleTextX1 becomes the Text of obj27.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj27, obj, null);
                }
            }
            // UctlXy4.ViewModel.XyBase.Xy4_1ClearEnabled
            private void Update_ViewModel_XyBase_Xy4_1ClearEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 1's clear flag sets IsEnabled on obj28 and obj37 from the same bool.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj28, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj37, obj);
                }
            }
            // UctlXy4.ViewModel.XyBase.Xy4_1PenUpEnabled
            private void Update_ViewModel_XyBase_Xy4_1PenUpEnabled(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Plot 1's pen-up flag enables obj29 and obj36, which get their checked state
                    // and label from Chart[0].
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj29, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj36, obj);
                }
            }
            // UctlXy4.ViewModel.XyBase.Chart[0]
            private void Update_ViewModel_XyBase_Chart_I0(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[0] leaves obj29 and obj36 untouched.
                this.bindingsTracking.UpdateChildListeners_ViewModel_XyBase_Chart_I0(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        Update_ViewModel_XyBase_Chart_I0_PenUp(obj.PenUp, phase);
                        Update_ViewModel_XyBase_Chart_I0_PenContent(obj.PenContent, phase);
                    }
                }
            }
            // UctlXy4.ViewModel.XyBase.Chart[0].PenUp
            private void Update_ViewModel_XyBase_Chart_I0_PenUp(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenUp of Chart[0] goes through BooleanToInvert as bool? and becomes
                    // IsChecked of obj29 and then obj36.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj29, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj36, (bool?)(object)this.LookupConverter("BooleanToInvert").Convert((object)obj, typeof(bool?), default, default), null);
                }
            }

            // UctlXy4.ViewModel.XyBase.Chart[0].PenContent
            private void Update_ViewModel_XyBase_Chart_I0_PenContent(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // PenContent of Chart[0] becomes the Content of both plot 1 toggles.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj29, (object)obj, null);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj36, (object)obj, null);
                }
            }


            // UctlXy4.MainViewModel.XyBase.Chart[0]
            private void Update_MainViewModel_XyBase_Chart_I0(global::Omniace.Models.XyChart obj, int phase) {
                // Tracked before the null test; a null Chart[0] leaves obj30 and obj32 to obj35
                // unchanged.
                this.bindingsTracking.UpdateChildListeners_MainViewModel_XyBase_Chart_I0(obj);
                if (obj != null) {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                        // Chart[0] of the main chain feeds visibility obj30 and labels obj32 to
                        // obj35.
                        Update_MainViewModel_XyBase_Chart_I0_ScaleVisibleXy4(obj.ScaleVisibleXy4, phase);
                        Update_MainViewModel_XyBase_Chart_I0_ScaleTextY1(obj.ScaleTextY1, phase);
                        Update_MainViewModel_XyBase_Chart_I0_ScaleTextY5(obj.ScaleTextY5, phase);
                        Update_MainViewModel_XyBase_Chart_I0_ScaleTextX5(obj.ScaleTextX5, phase);
                        Update_MainViewModel_XyBase_Chart_I0_ScaleTextX1(obj.ScaleTextX1, phase);
                    }
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleVisibleXy4
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleVisibleXy4(bool obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // true maps to Visible and false to Collapsed; for example, true shows obj30.
                    Update_MainViewModel_XyBase_Chart_I0_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility((global::Windows.UI.Xaml.Visibility)(obj ? Visibility.Visible : Visibility.Collapsed), phase);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleVisibleXy4 cast to Visibility
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleVisibleXy4_Cast_ScaleVisibleXy4_To_Visibility(global::Windows.UI.Xaml.Visibility obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // obj30 is the only target of Chart[0]'s scale visibility.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj30, (global::Windows.UI.Xaml.Visibility)obj);
                }
            }

            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleTextY1
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleTextY1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[0].ScaleTextY1 becomes the Text of obj32.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj32, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleTextY5
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleTextY5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[0].ScaleTextY5 becomes the Text of obj33.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj33, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleTextX5
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleTextX5(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[0].ScaleTextX5 becomes the Text of obj34.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj34, obj, null);
                }
            }
            // UctlXy4.MainViewModel.XyBase.Chart[0].ScaleTextX1
            private void Update_MainViewModel_XyBase_Chart_I0_ScaleTextX1(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // Chart[0].ScaleTextX1 becomes the Text of obj35.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj35, obj, null);
                }
            }

            // UctlXy4.ViewModel.XyBase.UnitTextX
            private void Update_ViewModel_XyBase_UnitTextX(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // UnitTextX of the view model's XyBase becomes the Text of obj44, separate
                    // from the per-chart scale labels fed by the main chain.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj44, obj, null);
                }
            }

            // UctlXy4.ViewModel.XyBase.UnitTextY
            private void Update_ViewModel_XyBase_UnitTextY(string obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // UnitTextY of the view model's XyBase becomes the Text of obj45.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj45, obj, null);
                }
            }

            // UctlXy4.ViewModel.XyBase.ZmMode
            private void Update_ViewModel_XyBase_ZmMode(global::Windows.UI.Xaml.Controls.ZoomMode obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // ZmMode sets the ZoomMode of the ScrollViewer obj46.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ScrollViewer_ZoomMode(obj46, obj);
                }
            }

            // UctlXy4.ViewModel.XyBase.ScrollMode
            private void Update_ViewModel_XyBase_ScrollMode(global::Windows.UI.Xaml.Controls.ScrollMode obj, int phase) {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0) {
                    // One ScrollMode value sets both the vertical and the horizontal scroll mode
                    // of obj46, so the two axes are always switched together. For example,
                    // ScrollMode.Disabled sets both to Disabled.
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ScrollViewer_VerticalScrollMode(obj46, obj);
                    global::Omniace.UserControls.UctlXy4.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ScrollViewer_HorizontalScrollMode(obj46, obj);
                }
            }
        }
    }
}
