#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::System.IDisposable,
        global::Windows.UI.Xaml.Markup.IComponentConnector,
        global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            global::Windows.UI.Xaml.Controls.Button obj52;
            global::Windows.UI.Xaml.Controls.Button element52;
            global::Windows.UI.Xaml.Controls.Button obj51;
            global::Windows.UI.Xaml.Controls.Button element51;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj50;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element50;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj49;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element49;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj48;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element48;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj47;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element47;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj45;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element45;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj44;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element44;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj43;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element43;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj42;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element42;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj40;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element40;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj39;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element39;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj38;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element38;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj37;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element37;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj35;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element35;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj34;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element34;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj33;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element33;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj32;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element32;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj30;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element30;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj29;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element29;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj28;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element28;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj27;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element27;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj25;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element25;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj24;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element24;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj23;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element23;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj22;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element22;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj20;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element20;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj19;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element19;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj18;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element18;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj17;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element17;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj15;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element15;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj14;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element14;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj13;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element13;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj12;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element12;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj10;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element10;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj9;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element9;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj8;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element8;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton obj7;
            global::Windows.UI.Xaml.Controls.Primitives.ToggleButton element7;
            
            switch(connectionId)
            {
                case 2:
                    this.panel = (global::Windows.UI.Xaml.Controls.Grid)target;
                    break;
                case 4:
                    this.OKButton = (global::Windows.UI.Xaml.Controls.Button)target;
                    ((global::Windows.UI.Xaml.Controls.Button)this.OKButton).Click += this.OK_Click;
                    break;
                case 5:
                    this.CancelButton = (global::Windows.UI.Xaml.Controls.Button)target;
                    ((global::Windows.UI.Xaml.Controls.Button)this.CancelButton).Click += this.Cancel_Click;
                    break;
                case 7:
                    element7 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj7 = element7;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj7).Checked += this.ToggleButton_Checked;
                    obj7 = element7;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj7).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 8:
                    element8 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj8 = element8;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj8).Checked += this.ToggleButton_Checked;
                    obj8 = element8;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj8).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 9:
                    element9 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj9 = element9;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj9).Checked += this.ToggleButton_Checked;
                    obj9 = element9;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj9).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 10:
                    element10 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj10 = element10;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj10).Checked += this.ToggleButton_Checked;
                    obj10 = element10;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj10).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 12:
                    element12 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj12 = element12;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj12).Checked += this.ToggleButton_Checked;
                    obj12 = element12;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj12).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 13:
                    element13 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj13 = element13;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj13).Checked += this.ToggleButton_Checked;
                    obj13 = element13;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj13).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 14:
                    element14 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj14 = element14;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj14).Checked += this.ToggleButton_Checked;
                    obj14 = element14;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj14).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 15:
                    element15 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj15 = element15;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj15).Checked += this.ToggleButton_Checked;
                    obj15 = element15;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj15).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 17:
                    element17 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj17 = element17;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj17).Checked += this.ToggleButton_Checked;
                    obj17 = element17;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj17).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 18:
                    element18 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj18 = element18;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj18).Checked += this.ToggleButton_Checked;
                    obj18 = element18;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj18).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 19:
                    element19 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj19 = element19;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj19).Checked += this.ToggleButton_Checked;
                    obj19 = element19;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj19).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 20:
                    element20 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj20 = element20;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj20).Checked += this.ToggleButton_Checked;
                    obj20 = element20;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj20).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 22:
                    element22 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj22 = element22;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj22).Checked += this.ToggleButton_Checked;
                    obj22 = element22;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj22).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 23:
                    element23 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj23 = element23;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj23).Checked += this.ToggleButton_Checked;
                    obj23 = element23;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj23).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 24:
                    element24 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj24 = element24;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj24).Checked += this.ToggleButton_Checked;
                    obj24 = element24;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj24).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 25:
                    element25 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj25 = element25;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj25).Checked += this.ToggleButton_Checked;
                    obj25 = element25;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj25).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 27:
                    element27 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj27 = element27;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj27).Checked += this.ToggleButton_Checked;
                    obj27 = element27;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj27).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 28:
                    element28 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj28 = element28;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj28).Checked += this.ToggleButton_Checked;
                    obj28 = element28;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj28).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 29:
                    element29 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj29 = element29;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj29).Checked += this.ToggleButton_Checked;
                    obj29 = element29;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj29).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 30:
                    element30 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj30 = element30;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj30).Checked += this.ToggleButton_Checked;
                    obj30 = element30;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj30).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 32:
                    element32 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj32 = element32;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj32).Checked += this.ToggleButton_Checked;
                    obj32 = element32;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj32).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 33:
                    element33 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj33 = element33;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj33).Checked += this.ToggleButton_Checked;
                    obj33 = element33;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj33).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 34:
                    element34 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj34 = element34;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj34).Checked += this.ToggleButton_Checked;
                    obj34 = element34;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj34).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 35:
                    element35 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj35 = element35;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj35).Checked += this.ToggleButton_Checked;
                    obj35 = element35;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj35).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 37:
                    element37 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj37 = element37;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj37).Checked += this.ToggleButton_Checked;
                    obj37 = element37;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj37).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 38:
                    element38 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj38 = element38;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj38).Checked += this.ToggleButton_Checked;
                    obj38 = element38;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj38).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 39:
                    element39 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj39 = element39;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj39).Checked += this.ToggleButton_Checked;
                    obj39 = element39;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj39).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 40:
                    element40 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj40 = element40;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj40).Checked += this.ToggleButton_Checked;
                    obj40 = element40;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj40).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 42:
                    element42 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj42 = element42;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj42).Checked += this.ToggleButton_Checked;
                    obj42 = element42;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj42).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 43:
                    element43 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj43 = element43;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj43).Checked += this.ToggleButton_Checked;
                    obj43 = element43;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj43).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 44:
                    element44 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj44 = element44;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj44).Checked += this.ToggleButton_Checked;
                    obj44 = element44;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj44).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 45:
                    element45 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj45 = element45;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj45).Checked += this.ToggleButton_Checked;
                    obj45 = element45;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj45).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 47:
                    element47 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj47 = element47;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj47).Checked += this.ToggleButton_Checked;
                    obj47 = element47;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj47).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 48:
                    element48 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj48 = element48;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj48).Checked += this.ToggleButton_Checked;
                    obj48 = element48;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj48).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 49:
                    element49 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj49 = element49;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj49).Checked += this.ToggleButton_Checked;
                    obj49 = element49;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj49).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 50:
                    element50 = (global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)(target);
                    obj50 = element50;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj50).Checked += this.ToggleButton_Checked;
                    obj50 = element50;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ToggleButton)obj50).Unchecked += this.ToggleButton_Unchecked;
                    break;
                case 51:
                    element51 = (global::Windows.UI.Xaml.Controls.Button)(target);
                    obj51 = element51;
                    ((global::Windows.UI.Xaml.Controls.Button)obj51).Click += this.AllOff_Click;
                    break;
                case 52:
                    element52 = (global::Windows.UI.Xaml.Controls.Button)(target);
                    obj52 = element52;
                    ((global::Windows.UI.Xaml.Controls.Button)obj52).Click += this.AllOn_Click;
                    break;
            }
            this._contentLoaded = true;
        }
    }
}
