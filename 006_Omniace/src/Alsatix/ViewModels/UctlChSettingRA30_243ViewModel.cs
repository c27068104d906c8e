/*
 * View model for one slot's RA30_243 module settings, showing one channel at a time. The
 * constructor picks the live or RA3100ForSaisei model, decides from the slot status whether
 * settings are available, and loads channel 1 into the bound properties. Events from
 * MainPageViewModel and ComRACentral are marshalled onto Dispatcher to refresh enabled state or
 * reload the channel. Dispose detaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Prism.Windows.Navigation;
using Prism.Windows.Mvvm;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Core;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Windows.UI.Xaml.Media;
using Windows.ApplicationModel.Resources;
using Omniace.Modules;
using Windows.UI.Popups;
using Windows.UI;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_243ViewModel : ViewModelBase
    {
        private MainPageViewModel mainVM;
        private RA3100Structure RA3100;
        private int slotNo;

        // 値保持用ワーク
        private int preDCValue;
        private int preStep;
        private int preAmp;
        private int preMax;
        private int preMin;

        // コマンドID保持用ワーク
        private int cmdWaveTypeID;

        // 選択可能なシート番号
        private List<int> SelectableSheets;

        /// <summary>
        /// Must be assigned before any event from mainVM or ComRACentral arrives, since the
        /// handlers call Dispatcher.RunAsync.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        public UctlChSettingRA30_243ViewModel(MainPageViewModel mainPageViewModel, int slotNo)
        {
            mainVM = mainPageViewModel;
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;

            this.slotNo = slotNo;
            // With SaiseiBtnChecked the view reads and writes RA3100ForSaisei. The command methods
            // still send through mainVM.MainControl.ComRACentral.
            if (mainVM.SaiseiBtnChecked) { RA3100 = mainVM.MainControl.RA3100ForSaisei; }
            else { RA3100 = mainVM.MainControl.RA3100; }

            // Settings are available only for an Inserted or NewInserted slot. Any other status
            // disables them, and the resource message is chosen by whether the FPGA status is
            // MajorVerOld or MinorVerOld.
            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {
                SettingEnable = true;
            }
            else
            {
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld || RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                SettingEnable = false;
            }

            // 選択chを初期化
            SelectedChNo = SelectedCh.Ch1;
            // Needed because _SelectedChNo already defaults to Ch1, so the assignment above
            // returns at the setter's equality check without loading the channel.
            ChangeDisplayCh();
        }

        /// <summary>
        /// Detaches the two handlers added in the constructor. Each removal is skipped when the
        /// object it is attached to is null.
        /// </summary>
        public void Dispose()
        {
            if (mainVM != null)
            {
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
            }
            if ((mainVM != null) && (mainVM.MainControl != null) && (mainVM.MainControl.ComRACentral != null))
            {
                mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            }
        }

        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(mainVM.GUIDisplayState):
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, 
                                            () => { UpdateEnabled(); });
                    break;
            }
        }

        /// <summary>
        /// Any module parameter change reloads the selected channel on the UI thread, which also
        /// resets the pre restore points to the model's values.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { ChangeDisplayCh(); });
        }

        // Ch設定内容が変更された
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An Active change only refreshes enabled state, while a SheetNo change reloads the
            // whole channel display.
            switch (e.PropertyName)
            {
                case nameof(Channel.Active):
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                                            () => { UpdateEnabled(); });
                    break;
                case nameof(Channel.SheetNo):
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                                            () => { ChangeDisplayCh(); });
                    break;
            }
        }

        // 選択chの設定内容を表示に反映
        private void ChangeDisplayCh()
        {
            // Expects the slot to hold a ModuleRA30_243 whose channels are ModuleRA30_243Channel;
            // otherwise the as casts give null.
            ModuleRA30_243Channel channel = (RA3100.Slot[slotNo].Module as ModuleRA30_243).Channels[(int)SelectedChNo] as ModuleRA30_243Channel;

            if (channel.Active)
            {
                ActiveSwitch = true;
            }
            else
            {
                ActiveSwitch = false;
            }

            // Only DC turns the wave type switch on. Saw and any other value show as Saw.
            switch (channel.WaveType)
            {
                case ModuleRA30_240Channel.WaveTypeEnum.DC:
                    WaveTypeSwitch = true;
                    break;
                case ModuleRA30_240Channel.WaveTypeEnum.Saw:
                    WaveTypeSwitch = false;
                    break;
                default:
                    WaveTypeSwitch = false;
                    break;
            }

            // Each value is copied together with its pre snapshot, so a later NAK restores what
            // the module currently holds rather than an earlier edit.
            DCValue = channel.DcValue;
            preDCValue = DCValue;
            Step = channel.Step;
            preStep = Step;
            Amp = channel.Amp;
            preAmp = Amp;
            Max = channel.Max;
            preMax = Max;
            Min = channel.Min;
            preMin = Min;
            SheetNo = (MainPageViewModel.SheetEnum)channel.SheetNo;
        }
    }
}
