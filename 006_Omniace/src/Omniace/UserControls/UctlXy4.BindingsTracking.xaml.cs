/*
 * Keeps the XAML bindings of the UctlXy4 control in step with their data. It forwards control
 * events to the view model and watches objects that raise INotifyPropertyChanged, so that changed
 * values reach the bindings. The nested bindings class passes scroll, pointer and canvas draw
 * events on to dataRoot.ViewModel. The tracking class holds a weak reference back to the bindings
 * object and one cached source object per watched path, along two chains: one starts at a
 * MainPageViewModel and one at a UctlXyViewModel, and each reaches down through XyBase and Chart
 * objects. Each UpdateChildListeners method moves the subscription when its path's object is
 * replaced, and each PropertyChanged handler maps the changed name to the matching Update call
 * with DATA_CHANGED.
 */
using Windows.UI.Text;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Omniace.ViewModels;
using Windows.UI.Xaml.Data;
using Windows.UI;
using System;
using System.ComponentModel;

namespace Omniace.UserControls
{
    public sealed partial class UctlXy4 : UserControl
    {
        private partial class UctlXy4_obj1_Bindings:
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlXy4_Bindings
        {
            // Event handlers forwarded to the view model.

            private void Handler_XyZoomCtl_ViewChanged(object sender, global::Windows.UI.Xaml.Controls.ScrollViewerViewChangedEventArgs e)
            {
                // dataRoot.ViewModel is read each time the event fires, so if that property later
                // returns another object, the next events reach the new one. The ScrollViewer
                // view-changed notification is passed on with its original sender and arguments.
                this.dataRoot.ViewModel.XyZoomCtl_ViewChanged(sender, e);
            }
            /// <summary>
            /// The pointer press, move, release and exit handlers below are plain pass-throughs
            /// with no state of their own. Any state that spans several pointer events is kept
            /// outside this class.
            /// </summary>
            private void Handler_XyZoomCtl_PointerPressed(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.XyZoomCtl_PointerPressed(sender, e);
            }
            private void Handler_XyZoomCtl_PointerMoved(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.XyZoomCtl_PointerMoved(sender, e);
            }
            private void Handler_XyZoomCtl_PointerReleased(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.XyZoomCtl_PointerReleased(sender, e);
            }
            /// <summary>
            /// PointerExited is forwarded separately from PointerReleased, so the view model
            /// receives a pointer leaving the control as its own call.
            /// </summary>
            private void Handler_XyZoomCtl_PointerExited(object sender, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs e)
            {
                this.dataRoot.ViewModel.XyZoomCtl_PointerExited(sender, e);
            }
            /// <summary>
            /// Win2D's CanvasControl raises Draw when its surface needs painting. The sender and
            /// the CanvasDrawEventArgs are handed to the view model unchanged, and the args'
            /// DrawingSession is valid only while the Draw handler runs.
            /// </summary>
            private void Handler_Grid5_Draw(global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl sender, global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasDrawEventArgs args)
            {
                this.dataRoot.ViewModel.Grid5_Draw(sender, args);
            }
            /// <summary>
            /// Loaded on Grid5 is forwarded with its sender, which gives the view model that
            /// element once it has joined the visual tree.
            /// </summary>
            private void Handler_Grid5_Loaded(object sender, global::Windows.UI.Xaml.RoutedEventArgs e)
            {
                this.dataRoot.ViewModel.Grid5_Loaded(sender, e);
            }
            /// <summary>
            /// This is a second canvas draw path, kept apart from Grid5_Draw. The view model can
            /// therefore tell the two surfaces apart by which of its methods is called, not only by
            /// the sender.
            /// </summary>
            private void Handler_Xy1_grid_Draw(global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl sender, global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasDrawEventArgs args)
            {
                this.dataRoot.ViewModel.Xy1_grid_Draw(sender, args);
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private partial class UctlXy4_obj1_BindingsTracking
            {
                /// <summary>
                /// Held weakly so that the listeners this tracker registers on view models and
                /// models do not keep the bindings object alive. TryGetBindingObject sets it to
                /// null once it finds the target gone.
                /// </summary>
                private global::System.WeakReference<global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings> weakRefToBindingObj;
                /// <summary>
                /// Each cache field holds the object currently subscribed for one binding path. The
                /// matching UpdateChildListeners method uses it to detach from the right instance
                /// when the path changes. In the methods below the field is null whenever nothing
                /// is subscribed for that path.
                /// </summary>
                private global::Omniace.ViewModels.MainPageViewModel cache_MainViewModel;
                /// <summary>
                /// Both chains reach an XY object through XyBase. They are cached separately, each
                /// with its own handler, because the two chains raise different Update calls.
                /// </summary>
                private global::Omniace.Models.XY cache_MainViewModel_XyBase;
                private global::Omniace.ViewModels.UctlXyViewModel cache_ViewModel;
                private global::Omniace.Models.XY cache_ViewModel_XyBase;
                /// <summary>
                /// The Chart_I0 to Chart_I3 fields pair a ViewModel-chain cache and a
                /// MainViewModel-chain cache for each suffix. For I3, the ViewModel-chain handler
                /// reacts to pen properties and the MainViewModel-chain handler to scale
                /// properties.
                /// </summary>
                private global::Omniace.Models.XyChart cache_ViewModel_XyBase_Chart_I3;
                private global::Omniace.Models.XyChart cache_MainViewModel_XyBase_Chart_I3;
                private global::Omniace.Models.XyChart cache_ViewModel_XyBase_Chart_I2;
                private global::Omniace.Models.XyChart cache_MainViewModel_XyBase_Chart_I2;
                private global::Omniace.Models.XyChart cache_ViewModel_XyBase_Chart_I1;
                private global::Omniace.Models.XyChart cache_MainViewModel_XyBase_Chart_I1;
                private global::Omniace.Models.XyChart cache_ViewModel_XyBase_Chart_I0;
                private global::Omniace.Models.XyChart cache_MainViewModel_XyBase_Chart_I0;
                /// <summary>
                /// ZoomInfo objects taken from the UctlXyViewModel. They are pushed through
                /// Update_ViewModel_SaiseiZoomInfo and Update_ViewModel_MonitorZoomInfo when the
                /// matching view model property changes.
                /// </summary>
                private global::Omniace.ViewModels.ZoomInfo cache_ViewModel_SaiseiZoomInfo;
                private global::Omniace.ViewModels.ZoomInfo cache_ViewModel_MonitorZoomInfo;

                /// <summary>
                /// Only the weak reference is stored here and no listener is attached. The
                /// UpdateChildListeners methods must be called with the source objects before any
                /// change notification can arrive.
                /// </summary>
                public UctlXy4_obj1_BindingsTracking(global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings>(obj);
                }

                /// <summary>
                /// Returns the live bindings object or null. The first time the target is found
                /// collected, the weak reference is dropped and every listener is released, so the
                /// sources stop calling into this tracker. Later calls return null straight away.
                /// </summary>
                public global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings TryGetBindingObject()
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        // TryGetTarget leaves bindingObject null when the garbage collector has
                        // reclaimed the target.
                        if (bindingObject == null)
                        {
                            // Cleared before the release so that any later call stops at the null
                            // check above and does not repeat the release.
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    // A null result tells every handler below to skip its work for this event.
                    return bindingObject;
                }

                /// <summary>
                /// Each call passes null to an UpdateChildListeners method, which unsubscribes
                /// whatever object that path has cached and clears the cache. Where nothing is
                /// cached, the call does nothing.
                /// </summary>
                public void ReleaseAllListeners()
                {
                    UpdateChildListeners_MainViewModel(null);
                    UpdateChildListeners_MainViewModel_XyBase(null);
                    UpdateChildListeners_ViewModel(null);
                    UpdateChildListeners_ViewModel_XyBase(null);
                    UpdateChildListeners_ViewModel_XyBase_Chart_I3(null);
                    UpdateChildListeners_MainViewModel_XyBase_Chart_I3(null);
                    UpdateChildListeners_ViewModel_XyBase_Chart_I2(null);
                    UpdateChildListeners_MainViewModel_XyBase_Chart_I2(null);
                    UpdateChildListeners_ViewModel_XyBase_Chart_I1(null);
                    UpdateChildListeners_MainViewModel_XyBase_Chart_I1(null);
                    UpdateChildListeners_ViewModel_XyBase_Chart_I0(null);
                    UpdateChildListeners_MainViewModel_XyBase_Chart_I0(null);
                    UpdateChildListeners_ViewModel_SaiseiZoomInfo(null);
                    UpdateChildListeners_ViewModel_MonitorZoomInfo(null);
                }

                /// <summary>
                /// Handles change notifications from the cached MainPageViewModel. Only XyBase is
                /// bound on this object, so every other property name is ignored.
                /// </summary>
                public void PropertyChanged_MainViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // Every handler first resolves the bindings object. If it has been collected,
                    // this call also releases all listeners and the event is dropped.
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        // The sender is cast with as, so a sender of another type gives null and
                        // no binding is refreshed.
                        global::Omniace.ViewModels.MainPageViewModel source = sender as global::Omniace.ViewModels.MainPageViewModel;
                        // An empty or null name is the INotifyPropertyChanged signal that any
                        // property may have changed, so each tracked property of the source is
                        // read again.
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                // Update_MainViewModel_XyBase receives the new XyBase with
                                // DATA_CHANGED. This handler does not call
                                // UpdateChildListeners_MainViewModel_XyBase itself.
                                bindings.Update_MainViewModel_XyBase(source.XyBase, DATA_CHANGED);
                            }
                            return;
                        }
                        // Names are compared case-sensitively with ==, so a notification must use
                        // the exact name "XyBase"; "xybase" would be ignored.
                        if ((propName == "XyBase"))
                        {
                            if (source != null)
                            {
                                bindings.Update_MainViewModel_XyBase(source.XyBase, DATA_CHANGED);
                            }
                        }
                    }
                }
                /// <summary>
                /// Moves the subscription to obj. With A cached, passing B unsubscribes A, clears
                /// the cache and subscribes B. Passing B again does nothing, which keeps a second
                /// handler from being added. Passing null only unsubscribes B.
                /// </summary>
                public void UpdateChildListeners_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj)
                {
                    if (obj != this.cache_MainViewModel)
                    {
                        if (this.cache_MainViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_MainViewModel).PropertyChanged -= this.PropertyChanged_MainViewModel;
                            // The cache is cleared before obj is checked, so passing null leaves
                            // it null.
                            this.cache_MainViewModel = null;
                        }
                        // A null obj stops here, leaving nothing subscribed on this path.
                        if (obj != null)
                        {
                            // Cached before subscribing, so the field names the object that now
                            // holds this handler.
                            this.cache_MainViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_MainViewModel;
                        }
                    }
                }
                /// <summary>
                /// Handles changes on the XY reached from the MainPageViewModel. On this chain it
                /// drives the scale texts, the Chart reference and VisibilityXY4.
                /// </summary>
                public void PropertyChanged_MainViewModel_XyBase(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.Models.XY source = sender as global::Omniace.Models.XY;
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                // On a full refresh VisibilityXY4 is pushed first, then Chart,
                                // then the Y scale texts 1 to 5 and the X scale texts 5 down to 1.
                                // Each value is read from source at the moment of its call.
                                bindings.Update_MainViewModel_XyBase_VisibilityXY4(source.VisibilityXY4, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_Chart(source.Chart, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextY1(source.ScaleTextY1, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextY2(source.ScaleTextY2, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextY3(source.ScaleTextY3, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextY4(source.ScaleTextY4, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextY5(source.ScaleTextY5, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextX5(source.ScaleTextX5, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextX4(source.ScaleTextX4, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextX3(source.ScaleTextX3, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextX2(source.ScaleTextX2, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_ScaleTextX1(source.ScaleTextX1, DATA_CHANGED);
                            }
                            return;
                        }
                        // Only the twelve names in the cases are acted on; any other name reaches
                        // default and changes nothing. For example, "ScaleTextY3" calls
                        // Update_MainViewModel_XyBase_ScaleTextY3 with the current
                        // source.ScaleTextY3.
                        switch(propName)
                        {
                            // Chart is passed on as a whole object. Changes to its own properties
                            // arrive through the separate Chart_I handlers.
                            case "Chart":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_Chart(source.Chart, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextY1":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextY1(source.ScaleTextY1, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextY3":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextY3(source.ScaleTextY3, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextY2":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextY2(source.ScaleTextY2, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextY5":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextY5(source.ScaleTextY5, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextY4":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextY4(source.ScaleTextY4, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextX4":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextX4(source.ScaleTextX4, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextX5":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextX5(source.ScaleTextX5, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextX2":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextX2(source.ScaleTextX2, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextX3":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextX3(source.ScaleTextX3, DATA_CHANGED);
                                }
                                break;
                            case "ScaleTextX1":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_ScaleTextX1(source.ScaleTextX1, DATA_CHANGED);
                                }
                                break;
                            case "VisibilityXY4":
                                if ((source != null))
                                {
                                    bindings.Update_MainViewModel_XyBase_VisibilityXY4(source.VisibilityXY4, DATA_CHANGED);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                /// <summary>
                /// Applies the same swap rule as UpdateChildListeners_MainViewModel to the XY on
                /// the MainPageViewModel chain.
                /// </summary>
                public void UpdateChildListeners_MainViewModel_XyBase(global::Omniace.Models.XY obj)
                {
                    // If the same instance is passed again, nothing happens, so a refresh that
                    // hands back the unchanged XyBase does not add a duplicate handler.
                    if (obj != this.cache_MainViewModel_XyBase)
                    {
                        if (this.cache_MainViewModel_XyBase != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_MainViewModel_XyBase).PropertyChanged -= this.PropertyChanged_MainViewModel_XyBase;
                            this.cache_MainViewModel_XyBase = null;
                        }
                        if (obj != null)
                        {
                            this.cache_MainViewModel_XyBase = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_MainViewModel_XyBase;
                        }
                    }
                }
                /// <summary>
                /// Handles the UctlXyViewModel. Six properties are bound here: XyBase,
                /// Xy1Visibility, both zoom-factor visibilities and both ZoomInfo objects.
                /// </summary>
                public void PropertyChanged_ViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.ViewModels.UctlXyViewModel source = sender as global::Omniace.ViewModels.UctlXyViewModel;
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                // A full refresh reads all six again in one pass, so a single
                                // notification can hand new XY and ZoomInfo objects to the
                                // bindings together.
                                bindings.Update_ViewModel_XyBase(source.XyBase, DATA_CHANGED);
                                bindings.Update_ViewModel_Xy1Visibility(source.Xy1Visibility, DATA_CHANGED);
                                bindings.Update_ViewModel_ZoomFactorMonitorVisivility(source.ZoomFactorMonitorVisivility, DATA_CHANGED);
                                bindings.Update_ViewModel_ZoomFactorSaiseiVisivility(source.ZoomFactorSaiseiVisivility, DATA_CHANGED);
                                bindings.Update_ViewModel_SaiseiZoomInfo(source.SaiseiZoomInfo, DATA_CHANGED);
                                bindings.Update_ViewModel_MonitorZoomInfo(source.MonitorZoomInfo, DATA_CHANGED);
                            }
                            return;
                        }
                        // Names on this object are checked in an if/else chain instead of a
                        // switch. The first matching name wins, and a name that matches none is
                        // ignored.
                        if ((propName == "XyBase"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_XyBase(source.XyBase, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "Xy1Visibility"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_Xy1Visibility(source.Xy1Visibility, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ZoomFactorMonitorVisivility"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_ZoomFactorMonitorVisivility(source.ZoomFactorMonitorVisivility, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ZoomFactorSaiseiVisivility"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_ZoomFactorSaiseiVisivility(source.ZoomFactorSaiseiVisivility, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "SaiseiZoomInfo"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_SaiseiZoomInfo(source.SaiseiZoomInfo, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "MonitorZoomInfo"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_MonitorZoomInfo(source.MonitorZoomInfo, DATA_CHANGED);
                            }
                        }
                    }
                }
                /// <summary>
                /// Subscription swap for the UctlXyViewModel. Passing the same instance changes
                /// nothing; otherwise the old object is detached and the new one attached.
                /// </summary>
                public void UpdateChildListeners_ViewModel(global::Omniace.ViewModels.UctlXyViewModel obj)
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
                /// <summary>
                /// Handles the XY reached from the UctlXyViewModel. This chain covers the four
                /// Xy4_n ClearEnabled and PenUpEnabled flags, Chart, the two unit texts, ZmMode and
                /// ScrollMode.
                /// </summary>
                public void PropertyChanged_ViewModel_XyBase(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.Models.XY source = sender as global::Omniace.Models.XY;
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                // A full refresh pushes thirteen values: the flag pairs from Xy4_4
                                // down to Xy4_1, with Chart right after the Xy4_4 pair, then
                                // UnitTextX, UnitTextY, ZmMode and ScrollMode.
                                bindings.Update_ViewModel_XyBase_Xy4_4ClearEnabled(source.Xy4_4ClearEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_4PenUpEnabled(source.Xy4_4PenUpEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Chart(source.Chart, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_3ClearEnabled(source.Xy4_3ClearEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_3PenUpEnabled(source.Xy4_3PenUpEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_2ClearEnabled(source.Xy4_2ClearEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_2PenUpEnabled(source.Xy4_2PenUpEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_1ClearEnabled(source.Xy4_1ClearEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Xy4_1PenUpEnabled(source.Xy4_1PenUpEnabled, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_UnitTextX(source.UnitTextX, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_UnitTextY(source.UnitTextY, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_ZmMode(source.ZmMode, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_ScrollMode(source.ScrollMode, DATA_CHANGED);
                            }
                            return;
                        }
                        // Covers the same thirteen names as the refresh above, and an unknown name
                        // reaches default. For example, "ZmMode" calls
                        // Update_ViewModel_XyBase_ZmMode with the current source.ZmMode.
                        switch(propName)
                        {
                            case "Xy4_4ClearEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_4ClearEnabled(source.Xy4_4ClearEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_4PenUpEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_4PenUpEnabled(source.Xy4_4PenUpEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Chart":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Chart(source.Chart, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_3ClearEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_3ClearEnabled(source.Xy4_3ClearEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_3PenUpEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_3PenUpEnabled(source.Xy4_3PenUpEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_2ClearEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_2ClearEnabled(source.Xy4_2ClearEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_2PenUpEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_2PenUpEnabled(source.Xy4_2PenUpEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_1ClearEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_1ClearEnabled(source.Xy4_1ClearEnabled, DATA_CHANGED);
                                }
                                break;
                            case "Xy4_1PenUpEnabled":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_Xy4_1PenUpEnabled(source.Xy4_1PenUpEnabled, DATA_CHANGED);
                                }
                                break;
                            case "UnitTextX":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_UnitTextX(source.UnitTextX, DATA_CHANGED);
                                }
                                break;
                            case "UnitTextY":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_UnitTextY(source.UnitTextY, DATA_CHANGED);
                                }
                                break;
                            case "ZmMode":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_ZmMode(source.ZmMode, DATA_CHANGED);
                                }
                                break;
                            case "ScrollMode":
                                if ((source != null))
                                {
                                    bindings.Update_ViewModel_XyBase_ScrollMode(source.ScrollMode, DATA_CHANGED);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                /// <summary>
                /// Subscription swap for the XY on the UctlXyViewModel chain. It is kept apart from
                /// the MainPageViewModel chain cache, so each handler is attached and removed on
                /// its own even when both chains lead to one object.
                /// </summary>
                public void UpdateChildListeners_ViewModel_XyBase(global::Omniace.Models.XY obj)
                {
                    if (obj != this.cache_ViewModel_XyBase)
                    {
                        if (this.cache_ViewModel_XyBase != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel_XyBase).PropertyChanged -= this.PropertyChanged_ViewModel_XyBase;
                            this.cache_ViewModel_XyBase = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel_XyBase = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel_XyBase;
                        }
                    }
                }
                /// <summary>
                /// Watches the Chart_I3 object on the UctlXyViewModel chain. Only PenUp and
                /// PenContent are bound, so a full refresh pushes just those two.
                /// </summary>
                public void PropertyChanged_ViewModel_XyBase_Chart_I3(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.Models.XyChart source = sender as global::Omniace.Models.XyChart;
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                bindings.Update_ViewModel_XyBase_Chart_I3_PenUp(source.PenUp, DATA_CHANGED);
                                bindings.Update_ViewModel_XyBase_Chart_I3_PenContent(source.PenContent, DATA_CHANGED);
                            }
                            return;
                        }
                        // PenUp and PenContent are each passed on alone, so a change to one does
                        // not push the other again.
                        if ((propName == "PenUp"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_XyBase_Chart_I3_PenUp(source.PenUp, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "PenContent"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_ViewModel_XyBase_Chart_I3_PenContent(source.PenContent, DATA_CHANGED);
                            }
                        }
                    }
                }
                /// <summary>
                /// Applies the same swap rule to the I3 chart on the UctlXyViewModel chain,
                /// detaching PropertyChanged_ViewModel_XyBase_Chart_I3 from the old chart before
                /// attaching it to the new one.
                /// </summary>
                public void UpdateChildListeners_ViewModel_XyBase_Chart_I3(global::Omniace.Models.XyChart obj)
                {
                    if (obj != this.cache_ViewModel_XyBase_Chart_I3)
                    {
                        if (this.cache_ViewModel_XyBase_Chart_I3 != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_ViewModel_XyBase_Chart_I3).PropertyChanged -= this.PropertyChanged_ViewModel_XyBase_Chart_I3;
                            this.cache_ViewModel_XyBase_Chart_I3 = null;
                        }
                        if (obj != null)
                        {
                            this.cache_ViewModel_XyBase_Chart_I3 = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += this.PropertyChanged_ViewModel_XyBase_Chart_I3;
                        }
                    }
                }
                /// <summary>
                /// Watches the I3 chart reached from the MainPageViewModel. It binds
                /// ScaleVisibleXy4 and only four scale texts, Y1, Y5, X5 and X1, unlike the XyBase
                /// handler on this chain, which also takes Y2 to Y4 and X2 to X4.
                /// </summary>
                public void PropertyChanged_MainViewModel_XyBase_Chart_I3(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Omniace.UserControls.UctlXy4.UctlXy4_obj1_Bindings bindings = this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Omniace.Models.XyChart source = sender as global::Omniace.Models.XyChart;
                        if (string.IsNullOrEmpty(propName))
                        {
                            /* Update all of the top level bindings (mode "OneTime" bindings will not update). */
                            if (source != null)
                            {
                                // The full refresh order here is ScaleVisibleXy4, then
                                // ScaleTextY1, ScaleTextY5, ScaleTextX5 and ScaleTextX1.
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4(source.ScaleVisibleXy4, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextY1(source.ScaleTextY1, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextY5(source.ScaleTextY5, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5(source.ScaleTextX5, DATA_CHANGED);
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextX1(source.ScaleTextX1, DATA_CHANGED);
                            }
                            return;
                        }
                        // For example, a "ScaleTextX5" event calls
                        // Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5 with
                        // source.ScaleTextX5. A "ScaleTextY3" event on this chart matches none of
                        // the branches and is ignored.
                        if ((propName == "ScaleVisibleXy4"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleVisibleXy4(source.ScaleVisibleXy4, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ScaleTextY1"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextY1(source.ScaleTextY1, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ScaleTextY5"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextY5(source.ScaleTextY5, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ScaleTextX5"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextX5(source.ScaleTextX5, DATA_CHANGED);
                            }
                        }
                        else if ((propName == "ScaleTextX1"))
                        {
                            if ((source != null))
                            {
                                bindings.Update_MainViewModel_XyBase_Chart_I3_ScaleTextX1(source.ScaleTextX1, DATA_CHANGED);
                            }
                        }
                    }
                }
            }
        }
    }
}
