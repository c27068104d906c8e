/*
 * Backs a settings panel for one ModuleRA30_105Channel, holding eight rows that each carry a
 * visibility flag, an assigned graph area and a border brush. The constructor copies the channel's
 * current values into these properties, and this view model writes to the channel again only in
 * OKBtnClick. Each row's area can be picked from a list on right-tap, or stepped with the jog dial
 * once a click has attached that row's rotation handler; LostFocus detaches it again. When the
 * channel's setting unit is 8-bit, a PropertyChanged handler keeps all eight area names equal, and
 * OKBtnClick stores just one of them.
 */
using System;
using System.Text;
using Prism.Windows.Mvvm;
using Unity;

using Windows.UI.Xaml.Controls;
using Windows.ApplicationModel.Resources;

using Omniace.Models;
using static Omniace.Models.GraphSetting;

using Windows.UI;
using Windows.UI.Xaml.Media;

using Windows.Media.SpeechRecognition;
using Microsoft.Toolkit.Uwp.UI.Controls;

using Windows.System;
using Windows.UI.Popups;
using Windows.Storage;
using System.ComponentModel;
using Omniace.UserControls;
using Windows.UI.Core;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_105GraphViewModel : ViewModelBase
    {
        /// <summary>
        /// mainVM supplies the display state, the graph setting and the jog dial event source.
        /// Dispatcher runs jog dial updates on the UI thread. Channel is read at construction and
        /// written on OK.
        /// </summary>
        private MainPageViewModel mainVM;
        private ModuleRA30_105Channel Channel;
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// Backing field for Is8bitUnit, set once in Initialize from the channel's setting unit.
        /// </summary>
        private bool _is8bitUnit;


        /// <summary>
        /// Eight per-row visibility flags, each raising PropertyChanged through SetProperty. The
        /// true defaults are replaced by the channel's values in Initialize, and OK copies them
        /// back to ChannelCh1Visibility through ChannelCh8Visibility.
        /// </summary>
        private bool _Bit1Visibility = true;
        public bool Bit1Visibility
        {
            get { return _Bit1Visibility; }
            set { SetProperty(ref _Bit1Visibility, value); }
        }

        private bool _Bit2Visibility = true;
        public bool Bit2Visibility
        {
            get { return _Bit2Visibility; }
            set { SetProperty(ref _Bit2Visibility, value); }
        }

        private bool _Bit3Visibility = true;
        public bool Bit3Visibility
        {
            get { return _Bit3Visibility; }
            set { SetProperty(ref _Bit3Visibility, value); }
        }

        private bool _Bit4Visibility = true;
        public bool Bit4Visibility
        {
            get { return _Bit4Visibility; }
            set { SetProperty(ref _Bit4Visibility, value); }
        }

        private bool _Bit5Visibility = true;
        public bool Bit5Visibility
        {
            get { return _Bit5Visibility; }
            set { SetProperty(ref _Bit5Visibility, value); }
        }

        private bool _Bit6Visibility = true;
        public bool Bit6Visibility
        {
            get { return _Bit6Visibility; }
            set { SetProperty(ref _Bit6Visibility, value); }
        }

        private bool _Bit7Visibility = true;
        public bool Bit7Visibility
        {
            get { return _Bit7Visibility; }
            set { SetProperty(ref _Bit7Visibility, value); }
        }

        private bool _Bit8Visibility = true;
        public bool Bit8Visibility
        {
            get { return _Bit8Visibility; }
            set { SetProperty(ref _Bit8Visibility, value); }
        }
        

        /// <summary>
        /// Eight per-row graph area assignments that default to G1 until Initialize loads them. In
        /// 8-bit mode, a change to any one of them is spread to the other seven by the
        /// PropertyChanged handler.
        /// </summary>
        private AreaName _Bit1AssignedAreaName = AreaName.G1;
        public AreaName Bit1AssignedAreaName
        {
            get { return _Bit1AssignedAreaName; }
            set { SetProperty(ref _Bit1AssignedAreaName, value); }
        }

        private AreaName _Bit2AssignedAreaName = AreaName.G1;
        public AreaName Bit2AssignedAreaName
        {
            get { return _Bit2AssignedAreaName; }
            set { SetProperty(ref _Bit2AssignedAreaName, value); }
        }

        private AreaName _Bit3AssignedAreaName = AreaName.G1;
        public AreaName Bit3AssignedAreaName
        {
            get { return _Bit3AssignedAreaName; }
            set { SetProperty(ref _Bit3AssignedAreaName, value); }
        }

        private AreaName _Bit4AssignedAreaName = AreaName.G1;
        public AreaName Bit4AssignedAreaName
        {
            get { return _Bit4AssignedAreaName; }
            set { SetProperty(ref _Bit4AssignedAreaName, value); }
        }

        private AreaName _Bit5AssignedAreaName = AreaName.G1;
        public AreaName Bit5AssignedAreaName
        {
            get { return _Bit5AssignedAreaName; }
            set { SetProperty(ref _Bit5AssignedAreaName, value); }
        }

        private AreaName _Bit6AssignedAreaName = AreaName.G1;
        public AreaName Bit6AssignedAreaName
        {
            get { return _Bit6AssignedAreaName; }
            set { SetProperty(ref _Bit6AssignedAreaName, value); }
        }

        private AreaName _Bit7AssignedAreaName = AreaName.G1;
        public AreaName Bit7AssignedAreaName
        {
            get { return _Bit7AssignedAreaName; }
            set { SetProperty(ref _Bit7AssignedAreaName, value); }
        }

        private AreaName _Bit8AssignedAreaName = AreaName.G1;
        public AreaName Bit8AssignedAreaName
        {
            get { return _Bit8AssignedAreaName; }
            set { SetProperty(ref _Bit8AssignedAreaName, value); }
        }


        /// <summary>
        /// Each row's border shows one of three states: the unfocused brush by default, the focus
        /// brush while the row holds the jog dial after a click, and the pointer-over brush while
        /// hovered but not focused.
        /// </summary>
        private SolidColorBrush _Bit1GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit1GraphBorderBrush
        {
            get { return _Bit1GraphBorderBrush; }
            set { SetProperty(ref _Bit1GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit2GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit2GraphBorderBrush
        {
            get { return _Bit2GraphBorderBrush; }
            set { SetProperty(ref _Bit2GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit3GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit3GraphBorderBrush
        {
            get { return _Bit3GraphBorderBrush; }
            set { SetProperty(ref _Bit3GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit4GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit4GraphBorderBrush
        {
            get { return _Bit4GraphBorderBrush; }
            set { SetProperty(ref _Bit4GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit5GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit5GraphBorderBrush
        {
            get { return _Bit5GraphBorderBrush; }
            set { SetProperty(ref _Bit5GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit6GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit6GraphBorderBrush
        {
            get { return _Bit6GraphBorderBrush; }
            set { SetProperty(ref _Bit6GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit7GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit7GraphBorderBrush
        {
            get { return _Bit7GraphBorderBrush; }
            set { SetProperty(ref _Bit7GraphBorderBrush, value); }
        }

        private SolidColorBrush _Bit8GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Bit8GraphBorderBrush
        {
            get { return _Bit8GraphBorderBrush; }
            set { SetProperty(ref _Bit8GraphBorderBrush, value); }
        }


        /// <summary>
        /// True when the channel's SettingUnit was _8bit at construction. OKBtnClick uses it to
        /// choose between writing one shared area name and writing eight per-channel ones.
        /// </summary>
        public bool Is8bitUnit
        {
            get { return _is8bitUnit; }
            set { SetProperty(ref _is8bitUnit, value); }
        }


        /// <summary>
        /// Loads the channel's values first and subscribes to its own PropertyChanged afterwards.
        /// </summary>
        public UctlChSettingRA30_105GraphViewModel(MainPageViewModel mainVM, CoreDispatcher dispatcher, ModuleRA30_105Channel channel)
        {
            this.mainVM = mainVM;
            this.Dispatcher = dispatcher;
            this.Channel = channel;

            Initialize();

            // Because the subscription comes after Initialize, the sync handler sees only changes
            // made after loading, not the loading assignments themselves.
            this.PropertyChanged += UctlChSettingRA30_105GraphViewModel_PropertyChanged;
        }

        /// <summary>
        /// Keeps the eight area names in step while the channel's setting unit is 8-bit, so one
        /// row's change becomes the whole channel's. It reads Channel.SettingUnit live rather than
        /// Is8bitUnit. SetAllAssignedAreaName re-enters this handler for each property that
        /// actually changes, but Prism's SetProperty skips equal values, so the chain stops once
        /// all eight match. Example: Bit3 is set to G5 while the others are G1. Bit1 becomes G5 and
        /// re-enters, the nested calls set Bit2 and then Bit4 to Bit8, and the outer loop finds
        /// everything already G5 and raises nothing more.
        /// </summary>
        private void UctlChSettingRA30_105GraphViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit)
            {
                // Other property names, such as visibilities, brushes and Is8bitUnit, match no
                // case and change nothing.
                switch (e.PropertyName)
                {
                    case nameof(Bit1AssignedAreaName):
                        SetAllAssignedAreaName(Bit1AssignedAreaName);
                        break;

                    case nameof(Bit2AssignedAreaName):
                        SetAllAssignedAreaName(Bit2AssignedAreaName);
                        break;

                    case nameof(Bit3AssignedAreaName):
                        SetAllAssignedAreaName(Bit3AssignedAreaName);
                        break;

                    case nameof(Bit4AssignedAreaName):
                        SetAllAssignedAreaName(Bit4AssignedAreaName);
                        break;

                    case nameof(Bit5AssignedAreaName):
                        SetAllAssignedAreaName(Bit5AssignedAreaName);
                        break;

                    case nameof(Bit6AssignedAreaName):
                        SetAllAssignedAreaName(Bit6AssignedAreaName);
                        break;

                    case nameof(Bit7AssignedAreaName):
                        SetAllAssignedAreaName(Bit7AssignedAreaName);
                        break;

                    case nameof(Bit8AssignedAreaName):
                        SetAllAssignedAreaName(Bit8AssignedAreaName);
                        break;
                }
            }
        }


        /// <summary>
        /// Commits the panel's values to the channel. Visibility is written for all eight rows.
        /// Area names go either as one shared value taken from row 1 in 8-bit mode, or per channel
        /// numbers 1 to 8 otherwise, and each call also receives mainVM.GraphSetting.
        /// </summary>
        public void OKBtnClick()
        {
            Channel.ChannelCh1Visibility = Bit1Visibility;
            Channel.ChannelCh2Visibility = Bit2Visibility;
            Channel.ChannelCh3Visibility = Bit3Visibility;
            Channel.ChannelCh4Visibility = Bit4Visibility;
            Channel.ChannelCh5Visibility = Bit5Visibility;
            Channel.ChannelCh6Visibility = Bit6Visibility;
            Channel.ChannelCh7Visibility = Bit7Visibility;
            Channel.ChannelCh8Visibility = Bit8Visibility;

            // Row 1 can stand for every row here because, in 8-bit mode, the PropertyChanged
            // handler keeps all eight equal.
            if (Is8bitUnit == true)
            {
                Channel.SetAssignedAreaName(Bit1AssignedAreaName, mainVM.GraphSetting);
            }
            else
            {
                // Channel numbers are 1-based and pair row N with channel N.
                Channel.SetChannelAssignedAreaName(1, Bit1AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(2, Bit2AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(3, Bit3AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(4, Bit4AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(5, Bit5AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(6, Bit6AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(7, Bit7AssignedAreaName, mainVM.GraphSetting);
                Channel.SetChannelAssignedAreaName(8, Bit8AssignedAreaName, mainVM.GraphSetting);
            }
        }


        /// <summary>
        /// Copies the channel's state into the row properties. It is called once from the
        /// constructor, before the PropertyChanged subscription.
        /// </summary>
        private void Initialize()
        {
            Bit1Visibility = Channel.ChannelCh1Visibility;
            Bit2Visibility = Channel.ChannelCh2Visibility;
            Bit3Visibility = Channel.ChannelCh3Visibility;
            Bit4Visibility = Channel.ChannelCh4Visibility;
            Bit5Visibility = Channel.ChannelCh5Visibility;
            Bit6Visibility = Channel.ChannelCh6Visibility;
            Bit7Visibility = Channel.ChannelCh7Visibility;
            Bit8Visibility = Channel.ChannelCh8Visibility;

            // Fixed for the life of this view model: later changes to Channel.SettingUnit are not
            // reflected here, although the sync handler reads the live value.
            Is8bitUnit = Channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit;

            if (Is8bitUnit)
            {
                // In 8-bit mode the channel holds one area name. It is loaded into row 1 and
                // copied to the other seven so all rows show the same graph.
                Bit1AssignedAreaName = Channel.AssignedAreaName;
                Bit2AssignedAreaName = Bit1AssignedAreaName;
                Bit3AssignedAreaName = Bit1AssignedAreaName;
                Bit4AssignedAreaName = Bit1AssignedAreaName;
                Bit5AssignedAreaName = Bit1AssignedAreaName;
                Bit6AssignedAreaName = Bit1AssignedAreaName;
                Bit7AssignedAreaName = Bit1AssignedAreaName;
                Bit8AssignedAreaName = Bit1AssignedAreaName;
            }
            else
            {
                // Otherwise each row takes its own channel's assignment.
                Bit1AssignedAreaName = Channel.ChannelCh1AssignedAreaName;
                Bit2AssignedAreaName = Channel.ChannelCh2AssignedAreaName;
                Bit3AssignedAreaName = Channel.ChannelCh3AssignedAreaName;
                Bit4AssignedAreaName = Channel.ChannelCh4AssignedAreaName;
                Bit5AssignedAreaName = Channel.ChannelCh5AssignedAreaName;
                Bit6AssignedAreaName = Channel.ChannelCh6AssignedAreaName;
                Bit7AssignedAreaName = Channel.ChannelCh7AssignedAreaName;
                Bit8AssignedAreaName = Channel.ChannelCh8AssignedAreaName;
            }
        }

        /// <summary>
        /// Assigns one area to all eight rows. Each assignment goes through SetProperty and may
        /// re-enter the PropertyChanged handler, and the recursion ends once no value changes.
        /// </summary>
        private void SetAllAssignedAreaName(AreaName areaName)
        {
            Bit1AssignedAreaName = areaName;
            Bit2AssignedAreaName = areaName;
            Bit3AssignedAreaName = areaName;
            Bit4AssignedAreaName = areaName;
            Bit5AssignedAreaName = areaName;
            Bit6AssignedAreaName = areaName;
            Bit7AssignedAreaName = areaName;
            Bit8AssignedAreaName = areaName;
        }


        /// <summary>
        /// Starts jog dial editing of row 1: it attaches this row's rotation handler to the device
        /// event and paints the focus border, which also stops hover from replacing that border.
        /// Bit1Graph_LostFocus undoes both.
        /// </summary>
        public void Bit1Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // While the main view is in Record state, no editing starts: neither the dial handler
            // nor the focus border is applied.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit1Graph_JogdialRotationChanged);

            Bit1GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens a selection panel that lists the GraphName entries with row 1's current graph
        /// preselected, and stores the chosen graph on OK. The Record state blocks it the same way
        /// it blocks Click. The using block disposes the panel after the awaited result returns.
        /// </summary>
        public async void Bit1Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // MaxItemCount is static and set before each panel is built, so every row's panel here
            // gets the same limit of 18.
            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                // The preselected index is the area's underlying value divided by 2 with integer
                // division; for example, a value of 4 or 5 gives index 2.
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit1AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    // The index is turned back into a name: SelectIndex 2 becomes "G3", which is
                    // parsed into AreaName. Enum.Parse throws ArgumentException when no member has
                    // that name. In 8-bit mode this assignment also moves the other seven rows.
                    Bit1AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        /// <summary>
        /// Detaches row 1's dial handler and restores the unfocused border, ending the editing that
        /// Bit1Graph_Click started. It has no Record check, so focus lost during recording still
        /// clears.
        /// </summary>
        public void Bit1Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit1Graph_JogdialRotationChanged);

            Bit1GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Applies the hover highlight only when the row is not focused, so the focus border stays
        /// visible while the pointer passes over it.
        /// </summary>
        public void Bit1Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit1GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit1GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// Restores the unfocused brush on exit but leaves the focus brush alone. The comparison is
        /// by reference against the Constant brushes.
        /// </summary>
        public void Bit1Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit1GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit1GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps row 1 through graph numbers by the dial's Delta, clamped between 1 and
        /// GraphSetting.DivisionNumberMax. It is async void and awaits Dispatcher.RunAsync, so the
        /// property change, and any 8-bit sync it triggers, runs on the UI thread.
        /// </summary>
        private async void Bit1Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // The upper bound is read once, before dispatching, so the clamp uses the maximum as
            // it stood when the event arrived.
            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // The graph number is 1-based: the underlying value divided by 2, plus 1. A value
                // of 0 or 1 gives 1, and a value of 6 gives 4.
                int graphNumber = (int)Bit1AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                // Example with a maximum of 8: number 3 with Delta -5 gives -2, clamped to 1;
                // number 7 with Delta +3 gives 10, clamped to 8. Landing exactly on the maximum
                // also takes the second branch and keeps the same value.
                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                // The clamped number becomes a name such as "G8". Enum.Parse throws
                // ArgumentException when no AreaName member has the built name.
                Bit1AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        /// <summary>
        /// Same focus start as row 1, but it attaches Bit2Graph_JogdialRotationChanged, so dial
        /// turns move row 2 while it holds focus.
        /// </summary>
        public void Bit2Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit2Graph_JogdialRotationChanged);

            Bit2GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Bit2Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                // For row 2, an area whose underlying value is 7 opens the panel on index 3.
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit2AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit2AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        /// <summary>
        /// Pairs with Bit2Graph_Click, removing the same handler that Click added and dropping the
        /// focus border.
        /// </summary>
        public void Bit2Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit2Graph_JogdialRotationChanged);

            Bit2GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit2Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit2GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit2GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit2Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit2GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit2GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Row 2's dial handler. If several rows have their handlers attached at once, each handler
        /// steps its own row on every turn.
        /// </summary>
        private async void Bit2Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // Example: an underlying value of 2 gives graph 2, and Delta +1 makes it 3, stored
                // as "G3" when 3 is within the maximum.
                int graphNumber = (int)Bit2AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                Bit2AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        /// <summary>
        /// Row 3 focus start. The border switches to the focus brush, which PointerEntered and
        /// PointerExited then leave in place.
        /// </summary>
        public void Bit3Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit3Graph_JogdialRotationChanged);

            Bit3GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Bit3Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit3AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit3AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        /// <summary>
        /// Row 3 focus end. Removing the handler here balances the add made in Bit3Graph_Click.
        /// </summary>
        public void Bit3Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit3Graph_JogdialRotationChanged);

            Bit3GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit3Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit3GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit3GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit3Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit3GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit3GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Bit3Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                int graphNumber = (int)Bit3AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                // With a maximum of 4, graph 2 and Delta +5 give 7, which the second branch pulls
                // down to 4.
                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                Bit3AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        public void Bit4Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit4Graph_JogdialRotationChanged);

            Bit4GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Row 4 selection. Any result other than OK leaves Bit4AssignedAreaName as it was.
        /// </summary>
        public async void Bit4Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit4AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit4AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        public void Bit4Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit4Graph_JogdialRotationChanged);

            Bit4GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit4Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit4GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit4GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit4Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit4GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit4GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Row 4's dial handler. The Record check and the maximum are read on the event's thread
        /// before dispatching; the arithmetic runs inside the delegate.
        /// </summary>
        private async void Bit4Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                int graphNumber = (int)Bit4AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                // A Delta of 0 leaves the number unchanged, unless it already exceeds the maximum,
                // in which case it is pulled down to the maximum.
                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                Bit4AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        /// <summary>
        /// Row 5 focus start, skipped in Record state just like the other rows.
        /// </summary>
        public void Bit5Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit5Graph_JogdialRotationChanged);

            Bit5GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Bit5Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit5AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    // SelectIndex 0 gives "G1", the lowest area the panel can produce.
                    Bit5AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        public void Bit5Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit5Graph_JogdialRotationChanged);

            Bit5GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit5Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit5GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit5GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit5Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit5GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit5GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Bit5Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // The row's current area is read inside the delegate, so each queued dial event
                // starts from the value stored when that delegate runs.
                int graphNumber = (int)Bit5AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                Bit5AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        /// <summary>
        /// Row 6 focus start. Until Bit6Graph_LostFocus runs, this row keeps responding to the
        /// dial.
        /// </summary>
        public void Bit6Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit6Graph_JogdialRotationChanged);

            Bit6GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Bit6Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit6AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit6AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        /// <summary>
        /// Row 6 focus end. It returns the border to the unfocused brush so that hover highlighting
        /// works again.
        /// </summary>
        public void Bit6Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit6Graph_JogdialRotationChanged);

            Bit6GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit6Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit6GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit6GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit6Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit6GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit6GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Bit6Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                int graphNumber = (int)Bit6AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                // In 8-bit mode, storing row 6's new area here triggers the handler that copies it
                // to all eight rows.
                Bit6AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        public void Bit7Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit7Graph_JogdialRotationChanged);

            Bit7GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Row 7 selection. It uses the same 18-item limit and the same "Graph__" resource title as
        /// every other row.
        /// </summary>
        public async void Bit7Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit7AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit7AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        public void Bit7Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit7Graph_JogdialRotationChanged);

            Bit7GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit7Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit7GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit7GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Bit7Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit7GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit7GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Row 7's dial handler. The method returns at once in Record state, so no dispatch is
        /// queued.
        /// </summary>
        private async void Bit7Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                int graphNumber = (int)Bit7AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                // Example: graph 1 with Delta -1 gives 0, which is raised back to 1, so turning
                // past the first graph stays on G1.
                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                Bit7AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }


        /// <summary>
        /// Row 8 focus start. It is the last of the eight identical handlers and attaches
        /// Bit8Graph_JogdialRotationChanged.
        /// </summary>
        public void Bit8Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Bit8Graph_JogdialRotationChanged);

            Bit8GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Bit8Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                Omniace.UserControls.UctlChSettingSelectItem.Result result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphName), (int)Bit8AssignedAreaName / 2);
                if (result.ResultType == Omniace.UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    Bit8AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{result.SelectIndex + 1}");
                }
            }
        }

        /// <summary>
        /// Row 8 focus end. It detaches the dial handler and restores the unfocused border.
        /// </summary>
        public void Bit8Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Bit8Graph_JogdialRotationChanged);

            Bit8GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Bit8Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit8GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit8GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// Row 8 pointer exit. A focused row keeps its focus border; otherwise the border reverts
        /// to the unfocused brush.
        /// </summary>
        public void Bit8Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (Bit8GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                Bit8GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Row 8's dial handler. In 8-bit mode, turning the dial here moves every row, because the
        /// stored value is spread by the sync handler.
        /// </summary>
        private async void Bit8Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            int divitionNumber = mainVM.GraphSetting.DivisionNumberMax;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                int graphNumber = (int)Bit8AssignedAreaName / 2 + 1;
                graphNumber += e.Delta;

                if (graphNumber < 1)
                {
                    graphNumber = 1;
                }
                else if (graphNumber >= divitionNumber)
                {
                    graphNumber = divitionNumber;
                }

                // With a maximum of 6, graph 5 and Delta +1 give 6, which equals the maximum and
                // is stored as "G6".
                Bit8AssignedAreaName = (AreaName)Enum.Parse(typeof(AreaName), $"G{graphNumber}");
            });
        }
    }
}
