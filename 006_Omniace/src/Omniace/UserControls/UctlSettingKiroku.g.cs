#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKiroku : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::Windows.UI.Xaml.Markup.IComponentConnector,
        global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        private partial class UctlSettingKiroku_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingKiroku_Bindings
        {
            private partial class UctlSettingKiroku_obj1_BindingsTracking
            {
                public void UpdateChildListeners_ViewModel(global::Omniace.ViewModels.UctlSettingKirokuViewModel obj)
                {
                    if (obj != cache_ViewModel)
                    {
                        if (cache_ViewModel != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_ViewModel).PropertyChanged -= PropertyChanged_ViewModel;
                            cache_ViewModel = null;
                        }

                        if (obj != null)
                        {
                            cache_ViewModel = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_ViewModel;
                        }
                    }
                }

                public void RegisterTwoWayListener_2(global::Windows.UI.Xaml.Controls.Pivot sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Pivot.SelectedIndexProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_2_SelectedIndex();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_35(global::Windows.UI.Xaml.Controls.ComboBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.Selector.SelectedIndexProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_35_SelectedIndex();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_37(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_37_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_39(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_39_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_44(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_44_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_46(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_46_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_48(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_48_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_51(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_51_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_54(global::Windows.UI.Xaml.Controls.ComboBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.Selector.SelectedIndexProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_54_SelectedIndex();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_58(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_58_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_63(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_63_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_65(global::Windows.UI.Xaml.Controls.ComboBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.Selector.SelectedIndexProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_65_SelectedIndex();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_66(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_66_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_69(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_69_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_70(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_70_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_71(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_71_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_72(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_72_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_73(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_73_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_77(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_77_IsChecked();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_78(global::Windows.UI.Xaml.Controls.ComboBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.Primitives.Selector.SelectedIndexProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_78_SelectedIndex();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_79(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_79_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_80(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_80_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_81(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_81_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_82(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_82_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_83(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_83_InputValue();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_84(global::Windows.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Windows.UI.Xaml.Controls.TextBox.TextProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_84_Text();
                            }
                        }
                    );
                }

                public void RegisterTwoWayListener_86(global::Omniace.UserControls.UctlInputValueBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Omniace.UserControls.UctlInputValueBox.InputValueProperty,
                        (sender, prop) =>
                        {
                            global::Omniace.UserControls.UctlSettingKiroku.UctlSettingKiroku_obj1_Bindings bindings;
                            bindings = TryGetBindingObject();
                            if (bindings != null)
                            {
                                bindings.UpdateTwoWay_86_InputValue();
                            }
                        }
                    );
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        private interface IUctlSettingKiroku_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
    }
}

#pragma warning restore 1591
