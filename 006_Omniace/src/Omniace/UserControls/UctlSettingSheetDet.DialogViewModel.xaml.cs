/*
 * Holds the state of a dialog that picks which measurement channels go onto one sheet, and writes
 * those picks back into the shared sheet-slot model. The nested view model keeps parallel per-slot
 * and per-channel collections; channel entries use the flat index slot * Constant.MaxChNum + ch.
 * UpdateSheetSlotViewModel walks every active channel, gives this dialog's sheet number to the
 * channels marked for it while keeping the shared selected count within Constant.YTChartWaveNum,
 * and reassigns graph areas where the shown text differs from the stored area name. The walk sits
 * between SetMakeSheetEnable(false) and SetMakeSheetEnable(true), and SetMakeSheetSetting runs
 * only after that.
 */
using Prism.Windows.Mvvm;
using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Omniace.Modules;
using Omniace.Models;
using Omniace.ViewModels;

// ユーザーコントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        /// <summary>
        /// Bound state for the dialog; each channel collection must hold at least Constant.SlotNum
        /// * Constant.MaxChNum entries, because UpdateSheetSlotViewModel reads them by flat index
        /// with no bounds check.
        /// </summary>
        public class UctlSettingSheetDetViewModel : ViewModelBase
        {
            private string _Title;
            /// <summary>
            /// Starts at zero selected out of Constant.YTChartWaveNum, the same limit
            /// UpdateSheetSlotViewModel enforces when it adds channels to a sheet.
            /// </summary>
            private string _SelectedChCountDisp = "0/"+ Constant.YTChartWaveNum;
            private ObservableCollection<string> _SlotText = new ObservableCollection<string>();
            private ObservableCollection<bool> _SlotIsEnable = new ObservableCollection<bool>();
            private ObservableCollection<string> _ChText = new ObservableCollection<string>();
            private ObservableCollection<bool> _ChIsChecked = new ObservableCollection<bool>();
            private ObservableCollection<bool> _ChIsEnabled = new ObservableCollection<bool>(); // chkbox
            private ObservableCollection<Visibility> _ChIsVisibility = new ObservableCollection<Visibility>(); // Gridレイアウト用
            /// <summary>
            /// One BitItem per channel at the flat channel index; for RA30-105 modules its eight
            /// texts are compared one by one with the module's sub-channel area names.
            /// </summary>
            private ObservableCollection<BitItem> _BitItem = new ObservableCollection<BitItem>();

            public string Title { get => _Title; set => SetProperty(ref _Title, value); }
            public string SelectedChCountDisp { get => _SelectedChCountDisp; set => SetProperty(ref _SelectedChCountDisp, value); }
            public ObservableCollection<string> SlotText { get => _SlotText; set => SetProperty(ref _SlotText, value); }
            public ObservableCollection<bool> SlotIsEnabled { get => _SlotIsEnable; set => SetProperty(ref _SlotIsEnable, value); }
            public ObservableCollection<string> ChText { get => _ChText; set => SetProperty(ref _ChText, value); }
            public ObservableCollection<bool> ChIsChecked { get => _ChIsChecked; set => SetProperty(ref _ChIsChecked, value); }
            public ObservableCollection<bool> ChIsEnabled { get => _ChIsEnabled; set => SetProperty(ref _ChIsEnabled, value); }
            public ObservableCollection<Visibility> ChIsVisibility { get => _ChIsVisibility; set => SetProperty(ref _ChIsVisibility, value); }

            public ObservableCollection<BitItem> BitItem { get => _BitItem; set => SetProperty(ref _BitItem, value); }

            /// <summary>
            /// These five members are plain fields, not properties, so replacing one raises no
            /// change notice through SetProperty.
            /// </summary>
            public ObservableCollection<int> SlotModuleType = new ObservableCollection<int>(); // 実体はページビューモデルのSheetSlotViewModelから引き継きました selectedModuleType
            public ObservableCollection<int> SlotModuleChNum = new ObservableCollection<int>(); // 実体はページビューモデルのSheetSlotViewModelから引き継きました selectedModuleChNum
            public ObservableCollection<bool> ChActive = new ObservableCollection<bool>(); // 実体はページビューモデルのSheetSlotViewModelから引き継きました
            public ObservableCollection<int> ChSheetNo = new ObservableCollection<int>(); // 実体はページビューモデルのSheetSlotViewModelから引き継きました
            public ObservableCollection<ModuleRA30_105Channel.SettingUnitEnum> ChUnit = new ObservableCollection<ModuleRA30_105Channel.SettingUnitEnum>(); // 実体はページビューモデルのSheetSlotViewModelから引き継きました
            /// <summary>
            /// The sheet this dialog edits; channels whose ChSheetNo equals it are the ones moved
            /// onto this sheet.
            /// </summary>
            public int SheetNumber;
            /// <summary>
            /// Zero-based; UpdateSheetSlotViewModel passes GraphIndex + 1, so 0 yields the G area
            /// numbered 1.
            /// </summary>
            public int GraphIndex;
            public int SelectedChCount;
        }
        /// <summary>
        /// Eight fixed text and check pairs; the texts start empty rather than null, so the
        /// ToString comparisons in UpdateSheetSlotViewModel always have a string to compare
        /// against.
        /// </summary>
        public class BitItem : ViewModelBase
        {
            // Bindingの関係でItemTemplateを持つリスト型のCSで扱うbool値は別クラスで定義する必要あり
            // そのクラスは表示項目型クラスのItemTemplateで生成するので、別クラスにしておく。

            private string _Bit1Text="";
            private string _Bit2Text="";
            private string _Bit3Text="";
            private string _Bit4Text="";
            private string _Bit5Text="";
            private string _Bit6Text="";
            private string _Bit7Text="";
            private string _Bit8Text="";
            private bool _Bit1IsChecked;
            private bool _Bit2IsChecked;
            private bool _Bit3IsChecked;
            private bool _Bit4IsChecked;
            private bool _Bit5IsChecked;
            private bool _Bit6IsChecked;
            private bool _Bit7IsChecked;
            private bool _Bit8IsChecked;

            public string Bit1Text { get => _Bit1Text; set => SetProperty(ref _Bit1Text, value); }
            public string Bit2Text { get => _Bit2Text; set => SetProperty(ref _Bit2Text, value); }
            public string Bit3Text { get => _Bit3Text; set => SetProperty(ref _Bit3Text, value); }
            public string Bit4Text { get => _Bit4Text; set => SetProperty(ref _Bit4Text, value); }
            public string Bit5Text { get => _Bit5Text; set => SetProperty(ref _Bit5Text, value); }
            public string Bit6Text { get => _Bit6Text; set => SetProperty(ref _Bit6Text, value); }
            public string Bit7Text { get => _Bit7Text; set => SetProperty(ref _Bit7Text, value); }
            public string Bit8Text { get => _Bit8Text; set => SetProperty(ref _Bit8Text, value); }
            public bool Bit1IsChecked { get => _Bit1IsChecked; set => SetProperty(ref _Bit1IsChecked, value); }
            public bool Bit2IsChecked { get => _Bit2IsChecked; set => SetProperty(ref _Bit2IsChecked, value); }
            public bool Bit3IsChecked { get => _Bit3IsChecked; set => SetProperty(ref _Bit3IsChecked, value); }
            public bool Bit4IsChecked { get => _Bit4IsChecked; set => SetProperty(ref _Bit4IsChecked, value); }
            public bool Bit5IsChecked { get => _Bit5IsChecked; set => SetProperty(ref _Bit5IsChecked, value); }
            public bool Bit6IsChecked { get => _Bit6IsChecked; set => SetProperty(ref _Bit6IsChecked, value); }
            public bool Bit7IsChecked { get => _Bit7IsChecked; set => SetProperty(ref _Bit7IsChecked, value); }
            public bool Bit8IsChecked { get => _Bit8IsChecked; set => SetProperty(ref _Bit8IsChecked, value); }
        }

        /// <summary>
        /// Copies the dialog's choices into SheetSlotViewModel and RA3100. It reads ChSheetNo,
        /// ChUnit, ChText and BitItem from ViewModel, and it writes ChSelectedSheet,
        /// SelectedChCount and channel area names into the shared model.
        /// </summary>
        private void UpdateSheetSlotViewModel()
        {
            // Turned off before any shared state changes and back on only after the loop ends.
            SheetSlotViewModel.SetMakeSheetEnable(false);
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                for (int ch = 0; ch < Constant.MaxChNum; ch++)
                {
                    // Entries past a module's ChannelNum are skipped, so Channels[ch] is read only
                    // for indexes the module has.
                    if (ch >= SheetSlotViewModel.RA3100.Slot[slot].Module.ChannelNum) { continue; }
                    if (SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].Active == false) { continue; }

                    // CPU_ModuleType.ModuleTypeYgContec16：CH数は 8ch扱い
                    int ModuleChNum = 1;
                    // Weight of this channel against the limit. For example, with SelectedChCount
                    // three below the limit, a type 5 channel needing 8 is skipped while an
                    // ordinary channel needing 1 is added.
                    if (SheetSlotViewModel.RA3100.Slot[slot].Module.Type == 5)
                    {
                        ModuleChNum = 8;
                    }

                    // ダイアログ側のシート選択
                    if ((ViewModel.ChSheetNo[slot * Constant.MaxChNum + ch] == ViewModel.SheetNumber) && (SheetSlotViewModel.ChSelectedSheet[slot * Constant.MaxChNum + ch] != ViewModel.SheetNumber))
                    {
                        // 枚数オーバーのチェック
                        if (SheetSlotViewModel.SelectedChCount + ModuleChNum > Constant.YTChartWaveNum) { continue; }

                        // Reached only when the dialog puts the channel on this sheet and the
                        // shared model does not already have it there, so running the method again
                        // does not count the same channel twice.
                        SheetSlotViewModel.SelectedChCount += ModuleChNum;
                        // A channel that would pass the limit hits the continue above, which also
                        // skips its area reassignment below.
                        SheetSlotViewModel.ChSelectedSheet[slot * Constant.MaxChNum + ch] = ViewModel.SheetNumber; // シート設定
                    }


                    GraphSetting.AreaName assignedArea;

                    // グラフindex
                    {
                        // Depends only on GraphIndex, so every channel handled in one call gets
                        // the same target area. This runs for every active channel, on this sheet
                        // or not.
                        assignedArea = GraphSetting.GetAreaName(GraphSetting.AreaType.G, ViewModel.GraphIndex + 1);
                    }

                    // ch名がGで始まってる場合はグラフ割当変更あり GRAPHSETTING表示名を渡す
                    if (ViewModel.ChUnit[slot * Constant.MaxChNum + ch] == Modules.ModuleRA30_105Channel.SettingUnitEnum._8bit)
                    {
                        // Only 8-bit channels whose shown name starts with G are reassigned. They
                        // move to the dialog's area only when the stored area name, as text,
                        // differs from the shown name.
                        if (ViewModel.ChText[slot * Constant.MaxChNum + ch].StartsWith("G"))
                        {
                            if (SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].AssignedAreaName.ToString() != ViewModel.ChText[slot * Constant.MaxChNum + ch])
                            {
                                SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].SetAssignedAreaName(assignedArea, MainViewModel.GraphSetting);
                            }
                        }
                    }
                    else  if (SheetSlotViewModel.RA3100.Slot[slot].Module.Name == "RA30-105")
                    {
                        // RA30-105 channels have eight sub-channels. Each one is compared with the
                        // matching BitNText and reassigned on its own, using sub-channel numbers 1
                        // to 8.
                        ModuleRA30_105Channel ch105 = SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch] as ModuleRA30_105Channel;
                        if (ch105.ChannelCh1AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1Text)
                        {
                            ch105.SetChannelAssignedAreaName(1, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh2AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2Text)
                        {
                            ch105.SetChannelAssignedAreaName(2, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh3AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3Text)
                        {
                            ch105.SetChannelAssignedAreaName(3, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh4AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4Text)
                        {
                            ch105.SetChannelAssignedAreaName(4, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh5AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5Text)
                        {
                            ch105.SetChannelAssignedAreaName(5, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh6AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6Text)
                        {
                            ch105.SetChannelAssignedAreaName(6, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh7AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7Text)
                        {
                            ch105.SetChannelAssignedAreaName(7, assignedArea, MainViewModel.GraphSetting);
                        }
                        if (ch105.ChannelCh8AssignedAreaName.ToString() != ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8Text)
                        {
                            ch105.SetChannelAssignedAreaName(8, assignedArea, MainViewModel.GraphSetting);
                        }
                    }

                }
            }


            // Re-enabled only after every slot and channel has been processed.
            SheetSlotViewModel.SetMakeSheetEnable(true);

            // Runs last, so it sees the final sheet numbers, count and area names set above.
            SheetSlotViewModel.SetMakeSheetSetting();

        }

        /// <summary>
        /// Only closes the dialog; it does not call UpdateSheetSlotViewModel, so closing this way
        /// writes nothing back.
        /// </summary>
        private void OnCloseRequested()
        {
            CloseDialog();
        }
    }
}
