/*
 * Keeps the elements of the UctlSettingSheetDet view in step with that control's properties and
 * commands. Connect receives each element with a connection id and stores it in a field. For
 * toggle buttons and UctlSettingSheetDetRA30_105 elements it also registers a two-way listener
 * with bindingsTracking. SetDataRoot chooses the UctlSettingSheetDet instance to read from. Update
 * then walks a tree of Update_ methods from that root through ViewModel down to single collection
 * items, writing each value into a stored element. The initialized flag, set by Update and cleared
 * by StopTracking, decides whether Initialize and Loading push again, so Connect and SetDataRoot
 * must run before the first push.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Prism.Commands;
using System.Collections.ObjectModel;
using Microsoft.Graphics.Canvas;
using Windows.Storage;
using MathNet.Numerics.LinearAlgebra.Double.Solvers;
using System.Runtime.CompilerServices;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl,
        Windows.UI.Xaml.Markup.IComponentConnector,
        Windows.UI.Xaml.Markup.IComponentConnector2
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private partial class UctlSettingSheetDet_obj1_Bindings :
            Windows.UI.Xaml.Markup.IComponentConnector ,
            IUctlSettingSheetDet_Bindings
        {

            /// <summary>
            /// Called once for each element with that element's id. Each case casts target to the
            /// type it expects, so an element of another type raises InvalidCastException. A field
            /// whose id never arrives keeps its default, and later writes into it have no element
            /// to reach.
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                // The ids come in nine runs from 6 to 86. Each run is one Button, then four
                // ToggleButtons, then four more Buttons. After them come 36
                // UctlSettingSheetDetRA30_105 elements (88 to 123) and a TextBlock at 124.
                switch(connectionId)
                {

                    // This TextBlock is the one Update_ViewModel_Title writes to, so
                    // ViewModel.Title is shown here. It takes no listener, so it only receives
                    // values.
                    case 3:
                        this.obj3 = (Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                    // Button 6 heads the first run and takes three separate values from three
                    // Update_ methods: SlotText[0] as Content, SlotIsEnabled[0] as IsEnabled and
                    // SlotAllChangeClickCommand as Command.
                    case 6:
                        this.obj6 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    // Toggle 7 is the first toggle of the first run and receives ChText[0] as its
                    // Content through Update_ViewModel_ChText_I0.
                    case 7:
                        this.obj7 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        // The listener is registered right after the field is stored, with the
                        // same element. This lets bindingsTracking follow changes made on the
                        // toggle itself rather than only writing into it. The toggle cases below
                        // repeat this pattern, each with its own numbered listener method.
                        this.bindingsTracking.RegisterTwoWayListener_7((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj7);

                    break;
                    case 8:
                        this.obj8 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_8((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj8);

                    break;
                    case 9:
                        this.obj9 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_9((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj9);

                    break;
                    case 10:
                        this.obj10 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_10((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj10);

                    break;
                    // Buttons in the second half of a run, such as 11 to 14, are only stored and
                    // get no listener, so nothing done on them is tracked back.
                    case 11:
                        this.obj11 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 12:
                        this.obj12 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 13:
                        this.obj13 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 14:
                        this.obj14 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    // Button 15 heads the second run. Like 6, 24, 33, 42, 51, 60, 69 and 78, it
                    // receives the SlotAllChangeClickCommand in Update_SlotAllChangeClickCommand.
                    case 15:
                        this.obj15 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    // Toggles 16 to 19 repeat the four-toggle block of the first run. Across the
                    // nine runs there are 36 toggles, the same as the number of ChText items read
                    // later.
                    case 16:
                        this.obj16 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_16((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj16);

                    break;
                    case 17:
                        this.obj17 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_17((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj17);

                    break;
                    case 18:
                        this.obj18 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_18((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj18);

                    break;
                    case 19:
                        this.obj19 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_19((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj19);

                    break;
                    case 20:
                        this.obj20 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 21:
                        this.obj21 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 22:
                        this.obj22 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 23:
                        this.obj23 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 24:
                        this.obj24 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    // Button 24 heads the third run. From here the runs follow the same layout up
                    // to id 86, so a new element placed in a run shifts nothing only if it keeps
                    // this order.
                    case 25:
                        this.obj25 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_25((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj25);

                    break;
                    case 26:
                        this.obj26 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_26((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj26);

                    break;
                    case 27:
                        this.obj27 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_27((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj27);

                    break;
                    case 28:
                        this.obj28 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_28((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj28);

                    break;
                    case 29:
                        this.obj29 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 30:
                        this.obj30 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 31:
                        this.obj31 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 32:
                        this.obj32 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 33:
                        this.obj33 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 34:
                        this.obj34 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_34((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj34);

                    break;
                    case 35:
                        this.obj35 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_35((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj35);

                    break;
                    case 36:
                        this.obj36 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_36((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj36);

                    break;
                    case 37:
                        this.obj37 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_37((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj37);

                    break;
                    case 38:
                        this.obj38 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 39:
                        this.obj39 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 40:
                        this.obj40 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 41:
                        this.obj41 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 42:
                        this.obj42 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 43:
                        this.obj43 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_43((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj43);

                    break;
                    case 44:
                        this.obj44 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_44((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj44);

                    break;
                    case 45:
                        this.obj45 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_45((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj45);

                    break;
                    case 46:
                        this.obj46 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_46((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj46);

                    break;
                    case 47:
                        this.obj47 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 48:
                        this.obj48 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 49:
                        this.obj49 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 50:
                        this.obj50 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 51:
                        this.obj51 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 52:
                        this.obj52 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_52((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj52);

                    break;
                    case 53:
                        this.obj53 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_53((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj53);

                    break;
                    case 54:
                        this.obj54 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_54((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj54);

                    break;
                    case 55:
                        this.obj55 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_55((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj55);

                    break;
                    case 56:
                        this.obj56 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 57:
                        this.obj57 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 58:
                        this.obj58 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 59:
                        this.obj59 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 60:
                        this.obj60 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 61:
                        this.obj61 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_61((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj61);

                    break;
                    case 62:
                        this.obj62 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_62((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj62);

                    break;
                    case 63:
                        this.obj63 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_63((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj63);

                    break;
                    case 64:
                        this.obj64 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_64((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj64);

                    break;
                    case 65:
                        this.obj65 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 66:
                        this.obj66 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 67:
                        this.obj67 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 68:
                        this.obj68 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 69:
                        this.obj69 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 70:
                        this.obj70 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_70((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj70);

                    break;
                    case 71:
                        this.obj71 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_71((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj71);

                    break;
                    case 72:
                        this.obj72 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_72((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj72);

                    break;
                    case 73:
                        this.obj73 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_73((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj73);

                    break;
                    case 74:
                        this.obj74 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 75:
                        this.obj75 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 76:
                        this.obj76 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 77:
                        this.obj77 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 78:
                        this.obj78 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 79:
                        this.obj79 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_79((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj79);

                    break;
                    case 80:
                        this.obj80 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_80((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj80);

                    break;
                    case 81:
                        this.obj81 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_81((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj81);

                    break;
                    case 82:
                        this.obj82 = (Windows.UI.Xaml.Controls.Primitives.ToggleButton)target;

                        this.bindingsTracking.RegisterTwoWayListener_82((Windows.UI.Xaml.Controls.Primitives.ToggleButton) this.obj82);

                    break;
                    case 83:
                        this.obj83 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 84:
                        this.obj84 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 85:
                        this.obj85 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    case 86:
                        this.obj86 = (Windows.UI.Xaml.Controls.Button)target;

                    break;
                    // From id 88 each element is cast to UctlSettingSheetDetRA30_105. Putting any
                    // other control at one of these ids fails with InvalidCastException. Each of
                    // the 36 ids here gets its own two-way listener method.
                    case 88:
                        this.obj88 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_88((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj88);

                    break;
                    case 89:
                        this.obj89 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_89((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj89);

                    break;
                    case 90:
                        this.obj90 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_90((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj90);

                    break;
                    case 91:
                        this.obj91 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_91((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj91);

                    break;
                    case 92:
                        this.obj92 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_92((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj92);

                    break;
                    case 93:
                        this.obj93 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_93((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj93);

                    break;
                    case 94:
                        this.obj94 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_94((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj94);

                    break;
                    case 95:
                        this.obj95 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_95((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj95);

                    break;
                    case 96:
                        this.obj96 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_96((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj96);

                    break;
                    case 97:
                        this.obj97 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_97((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj97);

                    break;
                    case 98:
                        this.obj98 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_98((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj98);

                    break;
                    case 99:
                        this.obj99 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_99((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj99);

                    break;
                    case 100:
                        this.obj100 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_100((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj100);

                    break;
                    case 101:
                        this.obj101 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_101((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj101);

                    break;
                    case 102:
                        this.obj102 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_102((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj102);

                    break;
                    case 103:
                        this.obj103 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_103((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj103);

                    break;
                    case 104:
                        this.obj104 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_104((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj104);

                    break;
                    // Id 105 is handled exactly like its neighbours; nothing in this switch treats
                    // it apart from the other UctlSettingSheetDetRA30_105 ids.
                    case 105:
                        this.obj105 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_105((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj105);

                    break;
                    case 106:
                        this.obj106 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_106((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj106);

                    break;
                    case 107:
                        this.obj107 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_107((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj107);

                    break;
                    case 108:
                        this.obj108 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_108((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj108);

                    break;
                    case 109:
                        this.obj109 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_109((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj109);

                    break;
                    case 110:
                        this.obj110 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_110((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj110);

                    break;
                    case 111:
                        this.obj111 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_111((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj111);

                    break;
                    case 112:
                        this.obj112 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_112((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj112);

                    break;
                    case 113:
                        this.obj113 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_113((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj113);

                    break;
                    case 114:
                        this.obj114 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_114((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj114);

                    break;
                    case 115:
                        this.obj115 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_115((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj115);

                    break;
                    case 116:
                        this.obj116 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_116((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj116);

                    break;
                    case 117:
                        this.obj117 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_117((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj117);

                    break;
                    case 118:
                        this.obj118 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_118((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj118);

                    break;
                    case 119:
                        this.obj119 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_119((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj119);

                    break;
                    case 120:
                        this.obj120 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_120((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj120);

                    break;
                    case 121:
                        this.obj121 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_121((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj121);

                    break;
                    case 122:
                        this.obj122 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_122((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj122);

                    break;
                    case 123:
                        this.obj123 = (global::Omniace.UserControls.UctlSettingSheetDetRA30_105)target;

                        this.bindingsTracking.RegisterTwoWayListener_123((global::Omniace.UserControls.UctlSettingSheetDetRA30_105) this.obj123);

                    break;
                    // TextBlock 124 closes the switch and, like TextBlock 3, takes no listener.
                    case 124:
                        this.obj124 = (Windows.UI.Xaml.Controls.TextBlock)target;
                    break;
                    // Ids without a case are ignored, so Connect never fails on an id it does not
                    // know.
                    default:
                        break;
                }

            }

            /// <summary>
            /// Initializes the bindings to the current state of the associated
            /// elements.  This can be called (if necessary) to force the initial
            /// put of the bindings before an element has been loaded.
            /// </summary>
            public void Initialize()
            {
                // This flag makes Initialize a one-shot. After Update has run, later calls,
                // including every Loading, return at once until StopTracking clears it.
                if (!this.initialized)
                {
                    Update();
                }
            }

            /// <summary>
            /// Pushes the current values of the data root to all bound elements.
            /// </summary>
            public void Update()
            {
                // NOT_PHASED passes every phase test in the Update_ tree, so this push writes
                // every binding reachable from the root, commands included.
                this.Update_(this.dataRoot, NOT_PHASED);
                // The flag is set only after the push. If the push throws partway, for example on
                // a collection that is too short, initialized stays false and the next Initialize
                // tries again.
                this.initialized = true;
            }

            /// <summary>
            /// Stops the bindings from trying to track any updates.  This can allow
            /// for some memory conservation if the page is in the background and you want
            /// the bindings to release their event handlers to other objects that have longer
            /// lifetimes than this page.
            /// </summary>
            public void StopTracking()
            {
                // Releases the handlers bindingsTracking holds against the view model and its
                // collections, so changes are no longer followed. The next Update re-attaches them
                // through its UpdateChildListeners_ calls.
                this.bindingsTracking.ReleaseAllListeners();
                // With the flag cleared, the next Loading or Initialize pushes all values again
                // instead of returning at once.
                this.initialized = false;
            }

            /// <summary>
            /// No element here is handled as unloadable, so this method is not meant to be reached.
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                // Throws for every id, whatever its value.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            /// <summary>
            /// Returns true when a root is accepted and false for null. It does not push any value;
            /// Update or Initialize must follow.
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                // Listeners on the previous root are released before the null test, so even a
                // refused null root leaves nothing tracked.
                this.bindingsTracking.ReleaseAllListeners();
                // For a null root, dataRoot keeps its earlier value and the caller gets false.
                if (newDataRoot != null)
                {
                    // Any object that is not a UctlSettingSheetDet makes this cast throw
                    // InvalidCastException before dataRoot changes.
                    this.dataRoot = (global::Omniace.UserControls.UctlSettingSheetDet)newDataRoot;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Runs when the root element loads; the first load performs the initial push through
            /// Initialize.
            /// </summary>
            public void Loading(Windows.UI.Xaml.FrameworkElement src, object data)
            {
                // Because Initialize is guarded by initialized, only the first Loading after
                // construction or after StopTracking writes values.
                this.Initialize();
            }
            
            /// <summary>
            /// Looks up a converter that may be referenced/bound within a XAML page.
            /// </summary>
            /// <param name="key">Name of the converter in the XAML page used by the binding lookup.</param>
            /// <returns>Instance of the specified converter if it was found in the XAML file or shared resources.</returns>
            public Windows.UI.Xaml.Data.IValueConverter LookupConverter(string key)
            {
                // localResources starts null. The first lookup fills it from the root element's
                // resources, and every later lookup reuses that dictionary.
                if (this.localResources == null)
                {
                    // This depends on SetConverterLookupRoot having run before the first lookup,
                    // because converterLookupRoot is used here without a check.
                    this.converterLookupRoot.TryGetTarget(out FrameworkElement rootElement);
                    this.localResources = rootElement.Resources;
                    // The weak reference is dropped once the resources are cached. A later
                    // SetConverterLookupRoot call cannot change localResources, because this
                    // branch is skipped while it is filled.
                    this.converterLookupRoot = null;
                }

                
                // A key found in the root element's resources wins over the same key in
                // application resources. The value is cast to IValueConverter, so a resource of
                // another type under that key throws InvalidCastException.
                return this.localResources.ContainsKey(key) ? (IValueConverter)this.localResources[key] : (IValueConverter)Windows.UI.Xaml.Application.Current.Resources[key];
            }
            /// <summary>
            /// Sets the root element used for looking up converters.
            /// </summary>
            public void SetConverterLookupRoot(Windows.UI.Xaml.FrameworkElement rootElement)
            {
                // A weak reference does not keep the root element alive on behalf of these
                // bindings.
                this.converterLookupRoot = new System.WeakReference<FrameworkElement>(rootElement);
            }


            // Update methods for each path node used in binding steps.
            private void Update_(global::Omniace.UserControls.UctlSettingSheetDet obj, int phase)
            {
                // A null root ends the push with nothing written, so Update before SetDataRoot
                // only sets initialized.
                if(obj != null)
                {
                    // The ViewModel branch runs for NOT_PHASED, DATA_CHANGED or phase bit 0 (value
                    // 1). For example, phase equal to 1 gives 1 & (… | 1) = 1, which is non-zero.
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // The ViewModel is read once here and handed down, so every value below
                        // comes from this single object for the whole push.
                        Update_ViewModel(obj.ViewModel, phase);


                    }
                    // DATA_CHANGED is left out of this test. With phase equal to DATA_CHANGED
                    // alone, the test above passes but this one gives 0, so the commands are not
                    // rewritten on a pure data change.
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        // These three commands are read from the root itself, not from ViewModel,
                        // so a new ViewModel leaves the command bindings as they are.
                        Update_SlotAllChangeClickCommand(obj.SlotAllChangeClickCommand, phase);
                        Update_ChChangeClickCommand(obj.ChChangeClickCommand, phase);
                        Update_BitChangeClickCommand(obj.BitChangeClickCommand, phase);
                    }
                }
            }
            /// <summary>
            /// Carries the push from ViewModel to its properties, each of which goes to its own
            /// Update_ViewModel_ method.
            /// </summary>
            private void Update_ViewModel(global::Omniace.UserControls.UctlSettingSheetDet.UctlSettingSheetDetViewModel obj, int phase)
            {
                // Child listeners are updated before the null test, so switching to a null
                // ViewModel still moves the handlers away from the previous one.
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if(obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // Each property getter runs once per push here, and the result is passed
                        // down by value or reference to the writing method.
                        Update_ViewModel_Title(obj.Title, phase);
                        Update_ViewModel_SlotText(obj.SlotText, phase);
                        Update_ViewModel_SlotIsEnabled(obj.SlotIsEnabled, phase);
                        Update_ViewModel_ChText(obj.ChText, phase);
                        Update_ViewModel_ChIsChecked(obj.ChIsChecked, phase);
                        Update_ViewModel_ChIsEnabled(obj.ChIsEnabled, phase);
                        Update_ViewModel_ChIsVisibility(obj.ChIsVisibility, phase);
                        Update_ViewModel_BitItem(obj.BitItem, phase);
                        Update_ViewModel_SelectedChCountDisp(obj.SelectedChCountDisp, phase);
                    }
                }
            }
            /// <summary>
            /// Writes Title into TextBlock 3.
            /// </summary>
            private void Update_ViewModel_Title(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // The conditional returns obj unchanged, including null, so a null Title
                    // reaches TextBlock.Text as null.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj3, (obj != null) ? ((global::System.String)obj) : null, null);
                }
            }
            /// <summary>
            /// Writes SlotText items 0 to 8 into their elements, one Update_ method per index.
            /// </summary>
            private void Update_ViewModel_SlotText(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
            {
                // Called before the null test, so bindingsTracking can move its handlers from the
                // previous collection to this one, or simply detach them when obj is null.
                this.bindingsTracking.UpdateChildListeners_ViewModel_SlotText(obj);
                if(obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // Indexes 0 to 8 are read directly, so SlotText needs at least nine items.
                        // With eight items, index 8 throws ArgumentOutOfRangeException after items
                        // 0 to 7 have already been written.
                        Update_ViewModel_SlotText_I0(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[0], phase);
                        Update_ViewModel_SlotText_I1(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[1], phase);
                        Update_ViewModel_SlotText_I2(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[2], phase);
                        Update_ViewModel_SlotText_I3(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[3], phase);
                        Update_ViewModel_SlotText_I4(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[4], phase);
                        Update_ViewModel_SlotText_I5(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[5], phase);
                        Update_ViewModel_SlotText_I6(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[6], phase);
                        Update_ViewModel_SlotText_I7(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[7], phase);
                        // Index 8 is the last one read; items beyond it never reach an element.
                        Update_ViewModel_SlotText_I8(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[8], phase);
                    }
                }
            }
            /// <summary>
            /// Writes SlotText[0] into button 6.
            /// </summary>
            private void Update_ViewModel_SlotText_I0(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // SlotText[0] becomes the Content of button 6, the head of the first run.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj6, (obj != null) ? ((global::System.String)obj) : null, null);
                }
            }
            /// <summary>
            /// Writes SlotIsEnabled items 0 to 8 into their elements, under the same nine-item rule
            /// as SlotText.
            /// </summary>
            private void Update_ViewModel_SlotIsEnabled(global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_SlotIsEnabled(obj);
                if(obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // Like SlotText, this reads fixed indexes 0 to 8, so fewer than nine items
                        // throws ArgumentOutOfRangeException partway through.
                        Update_ViewModel_SlotIsEnabled_I0(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[0], phase);
                        Update_ViewModel_SlotIsEnabled_I1(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[1], phase);
                        Update_ViewModel_SlotIsEnabled_I2(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[2], phase);
                        Update_ViewModel_SlotIsEnabled_I3(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[3], phase);
                        Update_ViewModel_SlotIsEnabled_I4(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[4], phase);
                        Update_ViewModel_SlotIsEnabled_I5(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[5], phase);
                        Update_ViewModel_SlotIsEnabled_I6(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[6], phase);
                        Update_ViewModel_SlotIsEnabled_I7(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[7], phase);
                        Update_ViewModel_SlotIsEnabled_I8(((global::System.Collections.ObjectModel.ObservableCollection<global::System.Boolean>)obj)[8], phase);
                    }
                }
            }
            /// <summary>
            /// Writes SlotIsEnabled[0] into button 6.
            /// </summary>
            private void Update_ViewModel_SlotIsEnabled_I0(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // Boolean is a value type, so the value is written directly with no null
                    // branch.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj6, obj);
                }
            }
            /// <summary>
            /// Hands one command instance to the nine buttons that head the runs.
            /// </summary>
            private void Update_SlotAllChangeClickCommand(Prism.Commands.DelegateCommand<global::System.String> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    // The same command object goes to all nine buttons. A null command clears
                    // Command on all of them together.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj6, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj15, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj24, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj33, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj42, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj51, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj60, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj69, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj78, (obj != null) ? ((Prism.Commands.DelegateCommand<global::System.String>)obj) : null, null);
                }
            }
            /// <summary>
            /// Writes ChText items 0 to 35 into their elements, one Update_ method per index.
            /// </summary>
            private void Update_ViewModel_ChText(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel_ChText(obj);
                if(obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        // Indexes 0 to 35 are read, so ChText needs at least 36 items, as many as
                        // there are toggle buttons in Connect. A shorter list throws
                        // ArgumentOutOfRangeException at the first missing index.
                        Update_ViewModel_ChText_I0(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[0], phase);
                        Update_ViewModel_ChText_I1(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[1], phase);
                        Update_ViewModel_ChText_I2(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[2], phase);
                        Update_ViewModel_ChText_I3(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[3], phase);
                        Update_ViewModel_ChText_I4(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[4], phase);
                        Update_ViewModel_ChText_I5(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[5], phase);
                        Update_ViewModel_ChText_I6(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[6], phase);
                        Update_ViewModel_ChText_I7(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[7], phase);
                        Update_ViewModel_ChText_I8(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[8], phase);
                        Update_ViewModel_ChText_I9(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[9], phase);
                        Update_ViewModel_ChText_I10(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[10], phase);
                        Update_ViewModel_ChText_I11(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[11], phase);
                        Update_ViewModel_ChText_I12(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[12], phase);
                        Update_ViewModel_ChText_I13(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[13], phase);
                        Update_ViewModel_ChText_I14(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[14], phase);
                        Update_ViewModel_ChText_I15(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[15], phase);
                        Update_ViewModel_ChText_I16(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[16], phase);
                        Update_ViewModel_ChText_I17(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[17], phase);
                        Update_ViewModel_ChText_I18(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[18], phase);
                        Update_ViewModel_ChText_I19(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[19], phase);
                        Update_ViewModel_ChText_I20(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[20], phase);
                        Update_ViewModel_ChText_I21(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[21], phase);
                        Update_ViewModel_ChText_I22(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[22], phase);
                        Update_ViewModel_ChText_I23(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[23], phase);
                        Update_ViewModel_ChText_I24(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[24], phase);
                        Update_ViewModel_ChText_I25(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[25], phase);
                        Update_ViewModel_ChText_I26(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[26], phase);
                        Update_ViewModel_ChText_I27(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[27], phase);
                        Update_ViewModel_ChText_I28(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[28], phase);
                        Update_ViewModel_ChText_I29(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[29], phase);
                        Update_ViewModel_ChText_I30(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[30], phase);
                        Update_ViewModel_ChText_I31(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[31], phase);
                        Update_ViewModel_ChText_I32(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[32], phase);
                        Update_ViewModel_ChText_I33(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[33], phase);
                        Update_ViewModel_ChText_I34(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[34], phase);
                        // Index 35 is the last one read; any further items never reach an element.
                        Update_ViewModel_ChText_I35(((global::System.Collections.ObjectModel.ObservableCollection<global::System.String>)obj)[35], phase);
                    }
                }
            }
            /// <summary>
            /// Writes ChText[0] into toggle 7.
            /// </summary>
            private void Update_ViewModel_ChText_I0(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // ChText[0] becomes the Content of toggle 7. The two-way listener registered
                    // in Connect stays on the same element.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(this.obj7, (obj != null) ? ((global::System.String)obj) : null, null);
                }
            }
        }
    }
}
