/*
 * Keeps five main view model properties shown on the control, and stops a recording in a fixed
 * order of steps. A binding object pushes YtGridWidth, CursorValueBtnChecked,
 * YTZoomRatioVisibility, YtXScale and YtYScale into the width, visibility and text of named
 * elements. A tracking object subscribes to the view model's PropertyChanged and sends each change
 * to the matching update method. The tracker holds the bindings only weakly and drops its
 * subscription once they are gone. RecordingStop polls printer and view model state step by step
 * before saving and putting the printer, SSD and memory charts back into monitoring.
 */
#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : global::Windows.UI.Xaml.Controls.UserControl
    {
        private partial class UctlYt_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlYt_Bindings
        {
            /// <summary>
            /// Moves the tracker's subscription to this instance first, even when obj is null. A
            /// null model only removes the old listener and leaves every target unchanged.
            /// </summary>
            private void Update_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_MainViewModel(obj);
                if (obj != null)
                {
                    // All five values are pushed only when the phase includes not-phased,
                    // data-changed or phase 0. Any other phase sets nothing.
                    if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_MainViewModel_YtGridWidth(obj.YtGridWidth, phase);
                        this.Update_MainViewModel_CursorValueBtnChecked(obj.CursorValueBtnChecked, phase);
                        this.Update_MainViewModel_YTZoomRatioVisibility(obj.YTZoomRatioVisibility, phase);
                        this.Update_MainViewModel_YtXScale(obj.YtXScale, phase);
                        this.Update_MainViewModel_YtYScale(obj.YtYScale, phase);
                    }
                }
            }
            private void Update_MainViewModel_YtGridWidth(global::System.Double obj, int phase)
            {
                // Each setter repeats the same phase test because the change handler also calls it
                // on its own, passing DATA_CHANGED.
                if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    UctlYt.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Width(this.obj2, obj);
                }
            }
            private void Update_MainViewModel_CursorValueBtnChecked(global::System.Boolean obj, int phase)
            {
                if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // The boolean goes through the converter registered as BoolToVisibility, and
                    // the result is cast to Visibility. The cast throws if the converter returns
                    // null or a value of another type.
                    UctlYt.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj3, (global::Windows.UI.Xaml.Visibility) this.LookupConverter("BoolToVisibility").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_MainViewModel_YTZoomRatioVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // Unlike CursorValueBtnChecked, this property is already a Visibility, so it
                    // is applied without a converter.
                    UctlYt.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj5, obj);
                }
            }
            private void Update_MainViewModel_YtXScale(global::System.String obj, int phase)
            {
                if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // Both scale strings go into TextBlock.Text with no fallback value: obj6 takes
                    // the X scale and obj7 takes the Y scale.
                    UctlYt.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj6, obj, null);
                }
            }
            private void Update_MainViewModel_YtYScale(global::System.String obj, int phase)
            {
                if((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    UctlYt.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj7, obj, null);
                }
            }
            
            /// <summary>
            /// Listens to the view model for the bindings and turns each change notification into a
            /// call to the matching single-property update method.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class UctlYt_obj1_BindingsTracking
            {
                /// <summary>
                /// Weak so that the view model's event subscription cannot keep the bindings alive.
                /// Set to null once the target is found to be collected.
                /// </summary>
                private global::System.WeakReference<UctlYt.UctlYt_obj1_Bindings> weakRefToBindingObj; 
                /// <summary>
                /// The view model now subscribed to, kept so the handler can be detached from that
                /// same instance when the model changes.
                /// </summary>
                private global::Omniace.ViewModels.MainPageViewModel cache_MainViewModel;

                public UctlYt_obj1_BindingsTracking(UctlYt.UctlYt_obj1_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<UctlYt.UctlYt_obj1_Bindings>(obj);
                }

                /// <summary>
                /// Returns null once the bindings have been collected. At that moment it also nulls
                /// the reference and unsubscribes, so later calls reduce to a null check.
                /// </summary>
                public UctlYt.UctlYt_obj1_Bindings TryGetBindingObject()
                {
                    UctlYt.UctlYt_obj1_Bindings bindingObject = null;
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
                    // Passing null detaches from the cached model without attaching to a new one.
                    UpdateChildListeners_MainViewModel(null);
                }

                public void PropertyChanged_MainViewModel(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // An event that arrives after the bindings were collected makes no update.
                    UctlYt.UctlYt_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;

                        // A sender that is not a MainPageViewModel becomes null here, so no update
                        // is made.
                        global::Omniace.ViewModels.MainPageViewModel typedSender = sender as global::Omniace.ViewModels.MainPageViewModel;
                        // A null or empty property name is taken to mean every property changed,
                        // so all five values are refreshed.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                bindings.Update_MainViewModel_YtGridWidth(typedSender.YtGridWidth, DATA_CHANGED);
                                bindings.Update_MainViewModel_CursorValueBtnChecked(typedSender.CursorValueBtnChecked, DATA_CHANGED);
                                bindings.Update_MainViewModel_YTZoomRatioVisibility(typedSender.YTZoomRatioVisibility, DATA_CHANGED);
                                bindings.Update_MainViewModel_YtXScale(typedSender.YtXScale, DATA_CHANGED);
                                bindings.Update_MainViewModel_YtYScale(typedSender.YtYScale, DATA_CHANGED);
                            }
                            return;
                        }

                        // Property names other than the five bound ones are ignored.
                        switch(propName)
                        {
                            case "YtGridWidth":
                                if (typedSender != null)
                                {
                                    bindings.Update_MainViewModel_YtGridWidth(typedSender.YtGridWidth, DATA_CHANGED);
                                }
                                break;
                            case "CursorValueBtnChecked":
                                if (typedSender != null)
                                {
                                    bindings.Update_MainViewModel_CursorValueBtnChecked(typedSender.CursorValueBtnChecked, DATA_CHANGED);
                                }
                                break;
                            case "YTZoomRatioVisibility":
                                if (typedSender != null)
                                {
                                    bindings.Update_MainViewModel_YTZoomRatioVisibility(typedSender.YTZoomRatioVisibility, DATA_CHANGED);
                                }
                                break;
                            case "YtXScale":
                                if (typedSender != null)
                                {
                                    bindings.Update_MainViewModel_YtXScale(typedSender.YtXScale, DATA_CHANGED);
                                }
                                break;
                            case "YtYScale":
                                if (typedSender != null)
                                {
                                    bindings.Update_MainViewModel_YtYScale(typedSender.YtYScale, DATA_CHANGED);
                                }
                                break;
                        }
                    }
                }
                
                public void UpdateChildListeners_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj)
                {
                    // Passing the instance already held does nothing, which keeps the handler from
                    // being attached twice. For example, two calls with model A leave a single
                    // subscription.
                    if (obj != cache_MainViewModel)
                    {
                        if (cache_MainViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_MainViewModel).PropertyChanged -= PropertyChanged_MainViewModel;
                            cache_MainViewModel = null;
                        }
                        if (obj != null)
                        {
                            cache_MainViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_MainViewModel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// UctlYtのレコーディング停止処理用です。
        /// </summary>
        private async void RecordingStop() 
        {
            // In MFG control mode nothing is stopped, and the method returns at once.
            if (this.ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == global::Omniace.Models.RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return;
            }

            // Polls every 50 ms, with no timeout, until the measure state reaches Record.
            while (this.ViewModel.MeasureState != global::Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Record)
            {
                await global::System.Threading.Tasks.Task.Delay(50);
            }

            int standbyWaitCount = 0;
            // The start count is taken now so the final wait can tell when it has changed from
            // this value.
            int numberOfRecordStart = this.ViewModel.MainControl.RA3100.RA3100Status.NumberOfRecordStart;

            // While the printer is in RecordStandby it is polled every 100 ms. The counter passes
            // 50 on the 51st pass, so after about 5.1 s the printer is reset and the wait ends.
            while (this.ViewModel.MainControl.BuiltInPrinter.Status == global::Omniace.Models.RAPrinter.PrinterFuncStatus.RecordStandby)
            {
                await global::System.Threading.Tasks.Task.Delay(100);
                standbyWaitCount++;
                if (standbyWaitCount > 50)
                {
                    await this.ViewModel.MainControl.BuiltInPrinter.ResetPrinter();
                    break;
                }
            }

            // If the printer is still in Recording after the standby wait, it is reset as well.
            if (this.ViewModel.MainControl.BuiltInPrinter.Status == global::Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
            {
                await this.ViewModel.MainControl.BuiltInPrinter.ResetPrinter();
            }

            this.ViewModel.PrintStatus = global::Omniace.ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting;
            this.recordStartFlg = false;

            // Polls every 50 ms, with no timeout, until the view model reports
            // YTRecordStandbyEvent.
            while (!this.ViewModel.YTRecordStandbyEvent)
            {
                await global::System.Threading.Tasks.Task.Delay(50);
            }

            // Both pre-read timers are stopped first. The next loop then waits until both pre-read
            // statuses are StopingRead, so the closing handler runs only after both reads have
            // stopped.
            this.ViewModel.StopPrtPreReadTimer();
            this.ViewModel.StopSsdPreReadTimer();

            while (this.ViewModel.PrtPreReadStatus != global::Omniace.ViewModels.MainPageViewModel.RecodDataPreReadStatus.StopingRead || this.ViewModel.SsdPreReadStatus != global::Omniace.ViewModels.MainPageViewModel.RecodDataPreReadStatus.StopingRead)
            {
                await global::System.Threading.Tasks.Task.Delay(50);
            }

            // The closing handler is called directly with a null sender and empty arguments, and
            // the state then moves to Saving.
            this.ViewModel.RA3100Status_RecordClosingEvent(null, global::System.EventArgs.Empty);
            this.ViewModel.TransitionMeasureState(global::Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Saving);

            // Loops while RecordStatus as an int is below 2 or above 8 and also either the status
            // is neither RecordClosing nor WaitRecordProhibite or the start count still equals the
            // saved value. The wait therefore ends when the int lies from 2 to 8, or when the
            // status is one of those two and the count has changed.
            while (((int)this.ViewModel.MainControl.RA3100.RA3100Status.RecordStatus < 2 || (int)this.ViewModel.MainControl.RA3100.RA3100Status.RecordStatus > 8)
                && (this.ViewModel.MainControl.RA3100.RA3100Status.RecordStatus != global::Omniace.Models.RA3100Status.Status.RecordClosing && this.ViewModel.MainControl.RA3100.RA3100Status.RecordStatus != global::Omniace.Models.RA3100Status.Status.WaitRecordProhibite
                    || numberOfRecordStart == this.ViewModel.MainControl.RA3100.RA3100Status.NumberOfRecordStart))
            {
                await global::System.Threading.Tasks.Task.Delay(50);
            }

            // Only after that wait does the state return to Monitor, with ytStatus set to
            // Monitoring and the printer, SSD and memory charts set up again for monitoring.
            this.ViewModel.TransitionMeasureState(global::Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Monitor);
            this.ytStatus = UctlYt.RecordStatus.Monitoring;
            this.ChartInitialize_Monitor(global::Omniace.ViewModels.MainPageViewModel.RecordType.Printer);
            this.ChartInitialize_Monitor(global::Omniace.ViewModels.MainPageViewModel.RecordType.SSD);
            this.ChartInitialize_Monitor(global::Omniace.ViewModels.MainPageViewModel.RecordType.Memory);
        }
    }
}

#pragma warning restore 1591
