/*
 * Keeps 36 text, checked and enabled slots on a control in step with three observable collections
 * on its view model: ChText strings, ChIsChecked booleans and ChIsEnabled booleans. The tracking
 * class attaches to the current collection instance through the UpdateChildListeners methods, and
 * remembers that instance in a cache field so it can detach from it later. Its handlers forward
 * change notifications to the enclosing bindings object. Each handler first asks
 * TryGetBindingObject for that object and does nothing if it gets null. Otherwise it reads indices
 * 0 through 35 of the sending collection and passes each value, with DATA_CHANGED, to the matching
 * per-index update method, so each handled notification refreshes all 36 slots rather than only
 * the one that changed.
 */
namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private partial class UctlChMultiSelect_obj1_Bindings
            :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlChMultiSelect_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private partial class UctlChMultiSelect_obj1_BindingsTracking
            {
                /// <summary>
                /// The ChText collection this tracker is subscribed to, or null.
                /// UpdateChildListeners_ViewModel_ChText compares against it to skip
                /// re-subscribing, and uses it to unhook the same instance it hooked.
                /// </summary>
                private global::System.Collections.ObjectModel.ObservableCollection<global::System.String> cache_ViewModel_ChText;
                /// <summary>
                /// The ChIsChecked collection this tracker is subscribed to, or null. It is kept
                /// for the same compare-then-unhook logic in
                /// UpdateChildListeners_ViewModel_ChIsChecked.
                /// </summary>
                private global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> cache_ViewModel_ChIsChecked;

                /// <summary>
                /// Runs on any add, remove, replace, move or reset of the subscribed ChText
                /// collection. The event args are never read, so a replace at index 7 still
                /// triggers all 36 updates: slot 7 gets the new string and the other 35 slots get
                /// their unchanged values again.
                /// </summary>
                public void CollectionChanged_ViewModel_ChText(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    // A null result means there is no bindings object to update, and the
                    // notification is dropped without touching the collection.
                    global::Omniace.UserControls.UctlChMultiSelect.UctlChMultiSelect_obj1_Bindings Bindings = TryGetBindingObject();
                    if (Bindings != null)
                    {
                        // The sender is cast here instead of cache_ViewModel_ChText being used. A
                        // sender that is not an ObservableCollection<string> casts to null and is
                        // skipped by the check below.
                        global::System.Collections.ObjectModel.ObservableCollection<global::System.String> data = sender as global::System.Collections.ObjectModel.ObservableCollection<global::System.String>;

                        if (data != null)
                        {
                            // This needs at least 36 items. The ObservableCollection indexer
                            // throws ArgumentOutOfRangeException at the first missing index, after
                            // the lower indices have already been pushed, so a 10-item collection
                            // updates slots 0 to 9 and then throws on data[10]. Each index has its
                            // own update method on the bindings object.
                            Bindings.Update_ViewModel_ChText_I0(data[0], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I1(data[1], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I2(data[2], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I3(data[3], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I4(data[4], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I5(data[5], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I6(data[6], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I7(data[7], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I8(data[8], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I9(data[9], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I10(data[10], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I11(data[11], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I12(data[12], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I13(data[13], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I14(data[14], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I15(data[15], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I16(data[16], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I17(data[17], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I18(data[18], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I19(data[19], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I20(data[20], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I21(data[21], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I22(data[22], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I23(data[23], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I24(data[24], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I25(data[25], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I26(data[26], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I27(data[27], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I28(data[28], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I29(data[29], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I30(data[30], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I31(data[31], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I32(data[32], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I33(data[33], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChText_I34(data[34], DATA_CHANGED);
                            // Index 35 is the last one read, so any items at index 36 or beyond
                            // never reach the bindings.
                            Bindings.Update_ViewModel_ChText_I35(data[35], DATA_CHANGED);
                        }
                    }
                }

                /// <summary>
                /// Moves the ChText subscriptions to obj. Passing the instance that is already
                /// cached does nothing, which keeps a handler from being added twice and so running
                /// each 36-item pass twice per change.
                /// </summary>
                public void UpdateChildListeners_ViewModel_ChText(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj)
                {
                    // This is a reference comparison, so a different collection with equal
                    // contents still counts as a new instance and is re-subscribed.
                    if (obj != cache_ViewModel_ChText)
                    {
                        // The old collection is detached first so it stops calling into this
                        // tracker once it is replaced. With A cached and B passed, A is unhooked
                        // from both events, the cache is cleared, and then B is hooked and cached.
                        if (cache_ViewModel_ChText != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_ChText).PropertyChanged -= PropertyChanged_ViewModel_ChText;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)cache_ViewModel_ChText).CollectionChanged -= CollectionChanged_ViewModel_ChText;
                            // The cache is cleared before obj is checked, so passing null leaves
                            // the tracker with no subscription and a null cache.
                            cache_ViewModel_ChText = null;
                        }
                        if (obj != null)
                        {
                            // The cache is set before hooking, so a later call unhooks exactly
                            // this instance. The cast is needed for PropertyChanged because
                            // ObservableCollection exposes that event publicly only through
                            // INotifyPropertyChanged. CollectionChanged is cast the same way for
                            // symmetry with the unhook above.
                            cache_ViewModel_ChText = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_ChText;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_ChText;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from the ChIsChecked collection, but acts only when the
                /// property name is null or empty, which by convention means all properties may
                /// have changed.
                /// </summary>
                public void PropertyChanged_ViewModel_ChIsChecked(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // With no bindings object the event is ignored and the sender is not even
                    // cast.
                    global::Omniace.UserControls.UctlChMultiSelect.UctlChMultiSelect_obj1_Bindings Bindings = TryGetBindingObject();
                    if (Bindings != null)
                    {
                        // The property name is read before the sender cast; both values feed the
                        // single guard below.
                        string propName = e.PropertyName;
                        global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> data = sender as global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>;

                        // ObservableCollection raises PropertyChanged named Count and Item[] on
                        // ordinary edits. Those names fail this test and are ignored here, which
                        // leaves item changes to CollectionChanged_ViewModel_ChIsChecked so that
                        // each edit is not pushed twice.
                        if (string.IsNullOrEmpty(propName) && data != null)
                        {
                            // This is the same 36-slot refresh as the collection-changed path.
                            // Indices 0 to 35 are read, and each must hold an item or the indexer
                            // throws partway through.
                            Bindings.Update_ViewModel_ChIsChecked_I0(data[0], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I1(data[1], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I2(data[2], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I3(data[3], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I4(data[4], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I5(data[5], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I6(data[6], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I7(data[7], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I8(data[8], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I9(data[9], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I10(data[10], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I11(data[11], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I12(data[12], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I13(data[13], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I14(data[14], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I15(data[15], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I16(data[16], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I17(data[17], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I18(data[18], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I19(data[19], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I20(data[20], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I21(data[21], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I22(data[22], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I23(data[23], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I24(data[24], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I25(data[25], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I26(data[26], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I27(data[27], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I28(data[28], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I29(data[29], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I30(data[30], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I31(data[31], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I32(data[32], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I33(data[33], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I34(data[34], DATA_CHANGED);
                            // The last checked slot; later items in the collection are not
                            // forwarded.
                            Bindings.Update_ViewModel_ChIsChecked_I35(data[35], DATA_CHANGED);
                        }
                    }
                }

                /// <summary>
                /// Runs on any structural change to the ChIsChecked collection and ignores the
                /// event args, like the ChText handler. Replacing item 3 with true pushes true to
                /// slot 3 and re-pushes the current values of the other 35 slots.
                /// </summary>
                public void CollectionChanged_ViewModel_ChIsChecked(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    // Null means there is nothing to update, so the change is dropped.
                    global::Omniace.UserControls.UctlChMultiSelect.UctlChMultiSelect_obj1_Bindings Bindings = TryGetBindingObject();
                    if (Bindings != null)
                    {
                        // Only an ObservableCollection<bool> sender is accepted; any other sender
                        // casts to null and is skipped.
                        global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> data = sender as global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>;

                        if (data != null)
                        {
                            // This requires at least 36 items. With fewer, the slots below the
                            // first missing index are updated before the indexer throws.
                            Bindings.Update_ViewModel_ChIsChecked_I0(data[0], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I1(data[1], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I2(data[2], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I3(data[3], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I4(data[4], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I5(data[5], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I6(data[6], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I7(data[7], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I8(data[8], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I9(data[9], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I10(data[10], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I11(data[11], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I12(data[12], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I13(data[13], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I14(data[14], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I15(data[15], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I16(data[16], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I17(data[17], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I18(data[18], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I19(data[19], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I20(data[20], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I21(data[21], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I22(data[22], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I23(data[23], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I24(data[24], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I25(data[25], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I26(data[26], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I27(data[27], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I28(data[28], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I29(data[29], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I30(data[30], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I31(data[31], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I32(data[32], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I33(data[33], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsChecked_I34(data[34], DATA_CHANGED);
                            // Index 35 is the final checked slot read.
                            Bindings.Update_ViewModel_ChIsChecked_I35(data[35], DATA_CHANGED);
                        }
                    }
                }

                /// <summary>
                /// Moves the ChIsChecked subscriptions to obj. Passing the currently cached
                /// instance is a no-op, so handlers are never stacked on one collection.
                /// </summary>
                public void UpdateChildListeners_ViewModel_ChIsChecked(global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> obj)
                {
                    // This is a reference check; an equal but distinct collection is treated as
                    // new and resubscribed.
                    if (obj != cache_ViewModel_ChIsChecked)
                    {
                        // The previous collection is unhooked from both events before anything
                        // else, so it can no longer drive the checked slots.
                        if (cache_ViewModel_ChIsChecked != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel_ChIsChecked).PropertyChanged -= PropertyChanged_ViewModel_ChIsChecked;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)cache_ViewModel_ChIsChecked).CollectionChanged -= CollectionChanged_ViewModel_ChIsChecked;
                            // The cache is cleared here, so it stays null if obj is null.
                            cache_ViewModel_ChIsChecked = null;
                        }
                        if (obj != null)
                        {
                            // The cache is recorded before hooking, so the next switch unhooks
                            // this exact instance. The interface casts are required for
                            // PropertyChanged, whose ObservableCollection member is not public.
                            cache_ViewModel_ChIsChecked = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel_ChIsChecked;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_ViewModel_ChIsChecked;
                        }
                    }
                }

                /// <summary>
                /// Uses the same filter as the ChIsChecked property handler: only a null or empty
                /// property name from an ObservableCollection&lt;bool&gt; sender leads to the 36
                /// ChIsEnabled updates.
                /// </summary>
                public void PropertyChanged_ViewModel_ChIsEnabled(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // With no bindings object, the notification is ignored.
                    global::Omniace.UserControls.UctlChMultiSelect.UctlChMultiSelect_obj1_Bindings Bindings = TryGetBindingObject();
                    if (Bindings != null)
                    {
                        // Named notifications such as Count or Item[] fail the guard below and
                        // cause no update.
                        string propName = e.PropertyName;
                        // A sender of any other type casts to null and is skipped.
                        global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> data = sender as global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>;

                        // Both conditions must hold. With an empty name but a sender of another
                        // type, or a named change from the right sender, nothing happens.
                        if (string.IsNullOrEmpty(propName) && data != null)
                        {
                            // Pushes indices 0 to 35 to their enabled slots. The collection must
                            // hold at least 36 items, or the indexer throws at the first missing
                            // one.
                            Bindings.Update_ViewModel_ChIsEnabled_I0(data[0], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I1(data[1], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I2(data[2], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I3(data[3], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I4(data[4], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I5(data[5], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I6(data[6], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I7(data[7], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I8(data[8], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I9(data[9], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I10(data[10], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I11(data[11], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I12(data[12], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I13(data[13], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I14(data[14], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I15(data[15], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I16(data[16], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I17(data[17], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I18(data[18], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I19(data[19], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I20(data[20], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I21(data[21], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I22(data[22], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I23(data[23], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I24(data[24], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I25(data[25], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I26(data[26], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I27(data[27], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I28(data[28], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I29(data[29], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I30(data[30], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I31(data[31], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I32(data[32], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I33(data[33], DATA_CHANGED);
                            Bindings.Update_ViewModel_ChIsEnabled_I34(data[34], DATA_CHANGED);
                            // Index 35 is the last enabled slot read; any further items are not
                            // forwarded.
                            Bindings.Update_ViewModel_ChIsEnabled_I35(data[35], DATA_CHANGED);
                        }
                    }
                }
            }
        }
    }
}
