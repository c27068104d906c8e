/*
 * A channel-list page for one slot's RA30_108 measurement module. It builds a list of row objects
 * from the slot's channels, feeds each row's input-range combo box from fixed choice lists, and
 * opens a detail dialog for the "Other" column. Edits can be sent to every selected channel of
 * that module type in all slots as retried M08 commands. Rows call back into UpdateView and
 * BatchChange through delegates set when they are built. The main view model's "all choose" and
 * "all release" events set or clear the batch flag on this slot's channels. All columns are
 * editable only while the main view model is in Monitor state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Windows.UI;
using Windows.UI.Core;
using System.ComponentModel;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Omniace.Modules;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one slot and one event pair (Saisei or Monitor). Dispose must be called
    /// so the handlers hooked on the shared main view model are removed again.
    /// </summary>
    public class UctlSettingChListRA30_108MeasureViewModel : ViewModelBase
    {

        /// <summary>
        /// Handed to every row built in MakeDataGridData; this class does not use it itself.
        /// </summary>
        CoreDispatcher Dispatcher;
        /// <summary>
        /// Source of the GUI state, the pivot index, the two button events and the MainControl that
        /// carries the command link to the device.
        /// </summary>
        public MainPageViewModel ViewModel;

        /// <summary>
        /// Indexed by SlotNo here, and by every index from 0 to Constant.SlotNum - 1 in
        /// BatchChange, so it must hold at least that many entries, each with a Module.
        /// </summary>
        Slot[] Slots;
        /// <summary>
        /// Zero-based slot index; a negative value means no slot, in which case no rows are built
        /// and most handlers return early.
        /// </summary>
        int SlotNo;
        /// <summary>
        /// Chooses which of the two event pairs is hooked in the constructor and unhooked in
        /// Dispose; the two must match.
        /// </summary>
        bool IsSaisei;

        #region Properties
        DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// Column when there is no slot (an empty grid that still shows its headers), None once
        /// rows are built.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get => _HeaderVisibility;
            set => SetProperty(ref _HeaderVisibility, value);
        }

        DataGridLength _ChHeaderWidth;
        /// <summary>
        /// Set to a fixed 60 each time MakeDataGridData runs.
        /// </summary>
        public DataGridLength ChHeaderWidth
        {
            get => _ChHeaderWidth;
            set => SetProperty(ref _ChHeaderWidth, value);
        }

        string _TitleText;
        public string TitleText
        {
            get => _TitleText;
            set => SetProperty(ref _TitleText, value);
        }

        List<ChannelRA30_108Measure> _Chs;
        /// <summary>
        /// Replaced as a whole list, so SetProperty raises one change for the grid; per-row edits
        /// go through the row objects. Stays null when SlotNo is negative. A row's index here is
        /// its grid row index, which the cell event handlers rely on.
        /// </summary>
        public List<ChannelRA30_108Measure> Chs
        {
            get => _Chs;
            set => SetProperty(ref _Chs, value);
        }

        bool _InputModeColIsReadOnly;
        /// <summary>
        /// The four read-only flags are always set together by UpdateIsReadOnly and hold the same
        /// value.
        /// </summary>
        public bool InputModeColIsReadOnly
        {
            get => _InputModeColIsReadOnly;
            set => SetProperty(ref _InputModeColIsReadOnly, value);
        }

        bool _InputRangeColIsReadOnly;
        public bool InputRangeColIsReadOnly
        {
            get => _InputRangeColIsReadOnly;
            set => SetProperty(ref _InputRangeColIsReadOnly, value);
        }

        bool _ChatteringRemovalColIsReadOnly;
        public bool ChatteringRemovalColIsReadOnly
        {
            get => _ChatteringRemovalColIsReadOnly;
            set => SetProperty(ref _ChatteringRemovalColIsReadOnly, value);
        }

        bool _OtherColIsReadOnly;
        /// <summary>
        /// Also read when a row loads, to pick the text colour of the Other column.
        /// </summary>
        public bool OtherColIsReadOnly
        {
            get => _OtherColIsReadOnly;
            set => SetProperty(ref _OtherColIsReadOnly, value);
        }

        /// <summary>
        /// Mode choices in UI order; display names come from the resource table when the instance
        /// is constructed. Each InputModeUIEnum value is one less than the model's InputMode value,
        /// as the "- 1" conversions below show.
        /// </summary>
        public List<InputModeRA30_108> InputModeItems = new List<InputModeRA30_108> {
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.Period, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("Period")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.Frequency, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("Frequency")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.RotationSpeed, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("RotationSpeed")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.PulseWidth, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("PulseWidth")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.DutyRatio, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("DutyRatio")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.PowerFrequency, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("PowerFrequency")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.FrequencyDeviation, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("FrequecncyDeviation")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.PulseCount, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("PulseCount")},
            new InputModeRA30_108{InputMode=ModuleRA30_108Channel.InputModeUIEnum.PulseIntegration, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("PulseIntegration")},
        };
        /// <summary>
        /// Shared by the Period and PulseWidth modes. For PulseWidth the stored range is matched by
        /// integer value, not by enum type. The item order is the combo order, so an unmatched
        /// stored value falls back to the first entry, 1 ms.
        /// </summary>
        public List<InputRangePeriodPulseWidthRA30_108> InputRangeItems_PeriodPulseWidth = new List<InputRangePeriodPulseWidthRA30_108>
        {
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM1ms, InputRangeText="1 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM2ms, InputRangeText="2 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM5ms, InputRangeText="5 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM10ms, InputRangeText="10 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM20ms, InputRangeText="20 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM50ms, InputRangeText="50 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM100ms, InputRangeText="100 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM200ms, InputRangeText="200 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM500ms, InputRangeText="500 ms"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM1s, InputRangeText="1 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM2s, InputRangeText="2 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM5s, InputRangeText="5 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM10s, InputRangeText="10 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM20s, InputRangeText="20 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM50s, InputRangeText="50 s"},
            new InputRangePeriodPulseWidthRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Period.PM100s, InputRangeText="100 s"},
        };
        /// <summary>
        /// Combo items for the Frequency mode; labels are fixed text, not resources.
        /// </summary>
        public List<InputRangeFrequencyRA30_108> InputRangeItems_Frequency = new List<InputRangeFrequencyRA30_108>
        {
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM2Hz, InputRangeText="2 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM5Hz, InputRangeText="5 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM10Hz, InputRangeText="10 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM20Hz, InputRangeText="20 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM50Hz, InputRangeText="50 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM100Hz, InputRangeText="100 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM200Hz, InputRangeText="200 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM500Hz, InputRangeText="500 Hz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM1kHz, InputRangeText="1 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM2kHz, InputRangeText="2 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM5kHz, InputRangeText="5 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM10kHz, InputRangeText="10 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM20kHz, InputRangeText="20 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM50kHz, InputRangeText="50 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM100kHz, InputRangeText="100 kHz"},
            new InputRangeFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_Frequency.PM200kHz, InputRangeText="200 kHz"},
        };
        /// <summary>
        /// Combo items for the RotationSpeed mode; labels switch to "krpm" only from 100 krpm up.
        /// </summary>
        public List<InputRangeRotationSpeedRA30_108> InputRangeItems_RotationSpeed = new List<InputRangeRotationSpeedRA30_108>
        {
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM10rpm, InputRangeText="10 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM20rpm, InputRangeText="20 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM50rpm, InputRangeText="50 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM100rpm, InputRangeText="100 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM200rpm, InputRangeText="200 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM500rpm, InputRangeText="500 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM1000rpm, InputRangeText="1000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM2000rpm, InputRangeText="2000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM5000rpm, InputRangeText="5000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM10krpm, InputRangeText="10000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM20krpm, InputRangeText="20000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM50krpm, InputRangeText="50000 rpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM100krpm, InputRangeText="100 krpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM200krpm, InputRangeText="200 krpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM500krpm, InputRangeText="500 krpm"},
            new InputRangeRotationSpeedRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_RotationSpeed.PM1000krpm, InputRangeText="1000 krpm"},
        };
        /// <summary>
        /// Combo items for the DutyRatio mode; this list runs from the slowest period down to the
        /// fastest, so index 0 is the 1000 ms entry.
        /// </summary>
        public List<InputRangeDutyRatioRA30_108> InputRangeItems_DutyRatio = new List<InputRangeDutyRatioRA30_108>
        {
            new InputRangeDutyRatioRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_DutyRatio.PM1000ms, InputRangeText="100% (20Hz)"},
            new InputRangeDutyRatioRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_DutyRatio.PM100ms, InputRangeText="100% (200Hz)"},
            new InputRangeDutyRatioRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_DutyRatio.PM10ms, InputRangeText="100% (2kHz)"},
            new InputRangeDutyRatioRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_DutyRatio.PM1ms, InputRangeText="100% (20kHz)"},
        };
        /// <summary>
        /// Combo items for the PowerFrequency mode.
        /// </summary>
        public List<InputRangePowerFrequencyRA30_108> InputRangeItems_PowerFrequency = new List<InputRangePowerFrequencyRA30_108>
        {
            new InputRangePowerFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PowerFrequency.PM50Hz, InputRangeText="50 Hz"},
            new InputRangePowerFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PowerFrequency.PM60Hz, InputRangeText="60 Hz"},
            new InputRangePowerFrequencyRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PowerFrequency.PM400Hz, InputRangeText="400 Hz"},
        };
        /// <summary>
        /// The FrequencyDeviation, PulseCount and PulseIntegration lists each map one mode to its
        /// combo items; the first two have a single entry, so those combos offer just one choice.
        /// </summary>
        public List<InputRangeFrequencyDeviationRA30_108> InputRangeItems_FrequencyDeviation = new List<InputRangeFrequencyDeviationRA30_108>
        {
            new InputRangeFrequencyDeviationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation.PM50percent, InputRangeText="±50 %"},
        };
        public List<InputRangePulseCountRA30_108> InputRangeItems_PulseCount = new List<InputRangePulseCountRA30_108>
        {
            new InputRangePulseCountRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseCount.PM40000, InputRangeText="40000"},
        };
        public List<InputRangePulseIntegrationRA30_108> InputRangeItems_PulseIntegration = new List<InputRangePulseIntegrationRA30_108>
        {
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM50k, InputRangeText="50 k"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM100k, InputRangeText="100 k"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM200k, InputRangeText="200 k"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM500k, InputRangeText="500 k"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM1000k, InputRangeText="1 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM2000k, InputRangeText="2 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM5000k, InputRangeText="5 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM10M, InputRangeText="10 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM20M, InputRangeText="20 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM50M, InputRangeText="50 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM100M, InputRangeText="100 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM200M, InputRangeText="200 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM500M, InputRangeText="500 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM1000M, InputRangeText="1000 M"},
            new InputRangePulseIntegrationRA30_108{InputRange=ModuleRA30_108Channel.InputRangeEnum_PulseIntegration.PM2000M, InputRangeText="2000 M"},
        };
        #endregion Properties

        /// <summary>
        /// The grid data is built before the read-only flags are set. While the rows are built no
        /// combo box exists yet, so each row gets the default range until its row is loaded.
        /// </summary>
        public UctlSettingChListRA30_108MeasureViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            // Hooked here and removed in Dispose; the instance stays reachable from the main view
            // model until then.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (isSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            MakeDataGridData();

            UpdateIsReadOnly();
        }

        /// <summary>
        /// Unhooks exactly the event pair picked by IsSaisei in the constructor, then disposes each
        /// row. A null Chs (no slot) and null rows are skipped.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                if (IsSaisei)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
            }

            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs as each grid row is created. It is the only place a row gets its input-range
        /// ComboBox, after which UpdateInputRangeItem can fill and select it. The row index is
        /// taken from the BundleCheck cell, which is column 0, and maps straight into Chs.
        /// </summary>
        public void DataGrid108Measure_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            foreach (UIElement u in e.Row.Cells[(int)ColIndex.Other].Children)
            {
                if (u is TextBlock)
                {
                    ((TextBlock)u).Foreground = OtherColIsReadOnly ? new SolidColorBrush(Color.FromArgb(102, 255, 255, 255)) : new SolidColorBrush(Colors.White);
                }
            }

            foreach (UIElement u in e.Row.Cells[(int)ColIndex.InputRange].Children)
            {
                if (u is ComboBox)
                {
                    Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].InputRangeCombo = (ComboBox)u;
                }
            }
            // Runs even if no ComboBox was found; UpdateInputRangeItem then only resets the row's
            // range to the first Period entry.
            UpdateInputRangeItem(Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex]);

        }

        /// <summary>
        /// Ignores edits outside Monitor state and while the grid has no rows. Only an input-mode
        /// change needs more work here: the range list depends on the mode, so the combo is
        /// refilled and the Other summary text rebuilt.
        /// </summary>
        public void DataGrid108Measure_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            if (((UctlDataGrid)sender).Rows == null)
            {
                return;
            }

            if (e.Cell.ColumnIndex == (int)ColIndex.InputMode)
            {
                UpdateInputRangeItem(Chs[e.Cell.RowIndex]);
                Chs[e.Cell.RowIndex].UpdateOtherText();
            }
        }

        /// <summary>
        /// A click on an Other cell opens the detail dialog for that row's channel, editable only
        /// in Monitor state. Element 0 of the result tells whether to apply. The whole array goes
        /// to BatchChange, which reads the model input mode at index 1 and five text fields at
        /// indexes 2 to 6.
        /// </summary>
        public async void DataGrid108Measure_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
            if (e.Cell.ColumnIndex == (int)ColIndex.Other)
            {
                UctlSettingChListRA30_108Other otherView = new UctlSettingChListRA30_108Other(ViewModel, (ModuleRA30_108Channel)Chs[e.Cell.RowIndex].Channel, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);
                object[] result = await otherView.OpenDialogAsync();
                if ((bool)result[0])
                {
                    BatchChange(ColIndex.Other, result);
                }
            }
        }

        #region ViewModel_PropertyChanged
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the batch flag on this slot's channels only, and only while this list's pivot
        /// page is selected. It changes the model channels; rows copy the flag from them in
        /// UpdateView.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Both button events are raised for every channel-list page, so a page ignores them
            // unless its own pivot index, which also depends on Replay state, is selected.
            if (ViewModel.SettingChListPivotSelectedIndex != Models.Constant.Get_SettingChListPivotIndex(81, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                return;
            }
            if (SlotNo == -1)
            {
                return;
            }
            Slot slot = Slots[SlotNo];
            if (slot.Module.Type == (int)Constant.ModuleType.MeasureRA30108)
            {
                foreach (var ch in slot.Module.Channels)
                {
                    // Integer division leaves out channel numbers 2 and 3 (2 / 2 = 1 and 3 / 2 =
                    // 1), while 0, 1, 4, 5 and up are changed. BatchChange skips the same
                    // channels.
                    if (ch.No / 2 != 1)
                    {
                        ch.IsBatchChange = false;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of the release handler: sets the batch flag on the same channels, under the same
        /// pivot and slot checks.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex != Models.Constant.Get_SettingChListPivotIndex(81, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                return;
            }
            if (SlotNo == -1)
            {
                return;
            }
            Slot slot = Slots[SlotNo];
            if (slot.Module.Type == (int)Constant.ModuleType.MeasureRA30108)
            {
                foreach (var ch in slot.Module.Channels)
                {
                    if (ch.No / 2 != 1)
                    {
                        ch.IsBatchChange = true;
                    }
                }
            }
        }
        #endregion ViewModel_PropertyChanged

        /// <summary>
        /// Handed to each row as a delegate and reloads every row from its model channel. Each row
        /// is held suspended while its fields are set; the Add and RemoveAt calls pair up, so the
        /// nested pair inside UpdateInputRangeItem keeps the count balanced. Example: a model
        /// InputMode of 3 becomes UI mode 2.
        /// </summary>
        void UpdateView()
        {
            if (SlotNo < 0)
            {
                return;
            }
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.MeasureRA30108)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i].Suspended.Add(true);
                    Chs[i].IsBatchChange = ((ModuleRA30_108Channel)Chs[i].Channel).IsBatchChange;
                    Chs[i].InputMode = (ModuleRA30_108Channel.InputModeUIEnum)(int)((ModuleRA30_108Channel)Chs[i].Channel).InputMode - 1;
                    UpdateInputRangeItem(Chs[i]);
                    Chs[i].ChatteringRemoval = ((ModuleRA30_108Channel)Chs[i].Channel).ChatteringRemoval;
                    Chs[i].UpdateOtherText();
                    Chs[i].Suspended.RemoveAt(0);
                }
            }
        }
        #region MakeDateGridData
        /// <summary>
        /// Builds one row per channel of the slot and publishes them with a single assignment to
        /// Chs. Channels whose model InputMode is 0 get no row, so a row's index need not equal its
        /// channel's index. Example: SlotNo 2 gives the title "Slot3 " followed by the module name.
        /// </summary>
        void MakeDataGridData()
        {
            ChHeaderWidth = new DataGridLength(60);
            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            HeadersVisibility = DataGridHeadersVisibility.None;
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;
            List<ChannelRA30_108Measure> Chs1 = new List<ChannelRA30_108Measure>();
            foreach (var ch in Slots[SlotNo].Module.Channels)
            {
                // A model mode of 0 has no UI counterpart, since the UI value is the model value
                // minus 1.
                if ((int)((ModuleRA30_108Channel)ch).InputMode == 0)
                {
                    continue;
                }
                ChannelRA30_108Measure c = new ChannelRA30_108Measure();
                // The row calls these delegates back: UpdateView to reload all rows, and
                // BatchChenge (the row's field name) to push an edit to every selected channel.
                c.UpdateView = UpdateView;
                c.BatchChenge = BatchChange;
                // Kept suspended until all fields below are set, then released with the matching
                // RemoveAt before the row joins the list.
                c.Suspended.Add(true);
                c.MainControl = ViewModel.MainControl;
                c.Dispatcher = Dispatcher;
                c.Channel = ch;

                c.SlotNoForView = (SlotNo + 1).ToString();
                c.SlotIndex = SlotNo;
                c.ChNoForView = ch.ChNoForView.ToString();
                c.ChNumberText = Channel.MakeChNumberText(c.SlotNoForView, c.ChNoForView);
                // ChIndex is the channel's No, while BatchChange addresses channels by their array
                // position plus one.
                c.ChIndex = ch.No;
                c.IsBatchChange = ch.IsBatchChange;
                c.Group = ch.Group;


                c.InputMode = (ModuleRA30_108Channel.InputModeUIEnum)(int)((ModuleRA30_108Channel)ch).InputMode - 1;
                // No ComboBox exists yet at this point, so this only sets the first Period range;
                // the real selection is made when the grid loads the row.
                UpdateInputRangeItem(c);
                c.ChatteringRemoval = ((ModuleRA30_108Channel)ch).ChatteringRemoval;
                c.UpdateOtherText();

                c.Suspended.RemoveAt(0);

                Chs1.Add(c);
            }
            Chs = Chs1;
        }
        #endregion MakeDateGridData

        /// <summary>
        /// All four columns become read-only in any GUI state other than Monitor. Only the
        /// constructor calls this, so the flags reflect the state at construction.
        /// </summary>
        void UpdateIsReadOnly()
        {
            InputModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            ChatteringRemovalColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            OtherColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// Fills the row's combo with the range list for its current UI mode and selects the entry
        /// matching the range stored in the model channel. If the stored value is not found
        /// (FindIndex gives -1), or the mode has no case, index 0 is selected. The finally block
        /// releases the suspension even on the early return.
        /// </summary>
        void UpdateInputRangeItem(ChannelRA30_108Measure channelData)
        {
            channelData.Suspended.Add(true);

            try
            {

                if (channelData.InputRangeCombo == null)
                {
                    // Without a ComboBox there is nothing to fill; the row simply gets the first
                    // Period range (1 ms) whatever its mode.
                    channelData.InputRange = InputRangeItems_PeriodPulseWidth[0].InputRange;
                    return;
                }
                int selIdx = 0;
                switch (channelData.InputMode)
                {
                    case ModuleRA30_108Channel.InputModeUIEnum.Period:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_PeriodPulseWidth;
                        selIdx = InputRangeItems_PeriodPulseWidth.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_Period);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.Frequency:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_Frequency;
                        selIdx = InputRangeItems_Frequency.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_Frequency);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.RotationSpeed:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_RotationSpeed;
                        selIdx = InputRangeItems_RotationSpeed.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_RotationSpeed);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.PulseWidth:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_PeriodPulseWidth;
                        // PulseWidth reuses the Period list, whose entries hold the Period enum,
                        // so both sides are compared as integers.
                        selIdx = InputRangeItems_PeriodPulseWidth.FindIndex(n => (int)n.InputRange == (int)((ModuleRA30_108Channel)channelData.Channel).InputRange_PulseWidth);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.DutyRatio:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_DutyRatio;
                        selIdx = InputRangeItems_DutyRatio.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_DutyRatio);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.PowerFrequency:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_PowerFrequency;
                        selIdx = InputRangeItems_PowerFrequency.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_PowerFrequency);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.FrequencyDeviation:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_FrequencyDeviation;
                        selIdx = InputRangeItems_FrequencyDeviation.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_FrequencyDeviation);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.PulseCount:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_PulseCount;
                        selIdx = InputRangeItems_PulseCount.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_PulseCount);
                        break;
                    case ModuleRA30_108Channel.InputModeUIEnum.PulseIntegration:
                        channelData.InputRangeCombo.ItemsSource = InputRangeItems_PulseIntegration;
                        selIdx = InputRangeItems_PulseIntegration.FindIndex(n => n.InputRange == ((ModuleRA30_108Channel)channelData.Channel).InputRange_PulseIntegration);
                        break;
                }

                ((Selector)channelData.InputRangeCombo).SelectedIndex = (selIdx < 0) ? 0 : selIdx;
            }
            finally
            {
                channelData.Suspended.RemoveAt(0);
            }
        }

        /// <summary>
        /// Sends one setting to every selected RA30_108 channel in every slot, not just this slot.
        /// Recording is blocked while it runs (1 before, 0 after), and a progress dialog is shown
        /// meanwhile. An exception ends the batch; the dialog is still closed and the closing write
        /// is still made.
        /// </summary>
        async void BatchChange(ColIndex target, object value)
        {
            // The flag is set through ComRACentral before anything else. The finally block below
            // always writes the matching clear, even if opening the dialog throws.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            UctlMessageDialogBox BatchProcSignal_md = null;
            try
            {
                //他への反映中ダイアログを表示させる
                BatchProcSignal_md = new UctlMessageDialogBox();
                BatchProcSignal_md.Initialize(ViewModel);
                BatchProcSignal_md.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);


                // Walks every slot and every channel, not only this page's slot. Only RA30_108
                // channels with the batch flag set are changed, and channel numbers 2 and 3 are
                // skipped, as in the choose and release handlers.
                for (var slotIndex = 0; slotIndex < Constant.SlotNum; slotIndex++)
                {
                    if (Slots[slotIndex].Module.Type == (int)Constant.ModuleType.None)
                        continue;

                    for (var chIndex = 0; chIndex < Slots[slotIndex].Module.Channels.Length; chIndex++)
                    {
                        var ch = Slots[slotIndex].Module.Channels[chIndex];
                        if (ch.Type != (int)Constant.ModuleType.MeasureRA30108 || ch.No / 2 == 1)
                        {
                            continue;
                        }
                        if (ch.IsBatchChange == false)
                        {
                            continue;
                        }

                        // Each case sends one M08 command of comma-separated fields, starting with
                        // the one-based slot and the one-based channel array position. It waits
                        // 100 ms after each send, resends only while the reply is a NAK with code
                        // BSY, and stops resending as soon as the GUI enters Record state. A null
                        // reply or any other result moves on to the next channel.
                        switch (target)
                        {
                            case ColIndex.InputMode:
                                while(ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // Here value is a plain int. Example: slot index 0, channel
                                    // index 2 and mode 3 give "1,3,,,3,,,,", so the mode is the
                                    // fifth field.
                                    var recv = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (slotIndex + 1) + "," + (chIndex + 1) + ",,," + ((int)value).ToString() + ",,,,");
                                    await Task.Delay(100);
                                    if (recv != null && recv.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (recv.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                    }
                                    break;
                                }
                                break;

                            case ColIndex.InputRange:
                                // For range and chattering edits, value is an object array: [0] is
                                // the UI mode and [1] the new setting. Only channels whose model
                                // mode minus 1 equals that UI mode are changed. Example: UI mode 2
                                // matches model mode 3.
                                if ((int)(ModuleRA30_108Channel.InputModeUIEnum)((object[])value)[0] != (int)((ModuleRA30_108Channel)ch).InputMode - 1)
                                    continue;
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // The range goes in the fourth field. Example: "1,3,,5,,,,,"
                                    // for range value 5 on slot index 0, channel index 2.
                                    var recv = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (slotIndex + 1) + "," + (chIndex + 1) + ",," + ((int)((object[])value)[1]).ToString() + ",,,,,");
                                    await Task.Delay(100);
                                    if (recv != null && recv.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (recv.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                    }
                                    break;
                                }
                                break;

                            case ColIndex.ChatteringRemoval:
                                if ((int)(ModuleRA30_108Channel.InputModeUIEnum)((object[])value)[0] != (int)((ModuleRA30_108Channel)ch).InputMode - 1)
                                    continue;
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // The chattering setting goes in the sixth field, e.g.
                                    // "1,3,,,,1,,," for value 1.
                                    var recv = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (slotIndex + 1) + "," + (chIndex + 1) + ",,,," + ((int)((object[])value)[1]).ToString() + ",,,");
                                    await Task.Delay(100);
                                    if (recv != null && recv.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (recv.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                    }
                                    break;
                                }
                                break;

                            case ColIndex.Other:
                                // Unlike the two cases above, index 1 here holds the model's
                                // InputModeEnum, so it is compared without the minus-1 offset. The
                                // five strings at indexes 2 to 6 are sent as they are in the
                                // seventh to eleventh fields.
                                if ((ModuleRA30_108Channel.InputModeEnum)((object[])value)[1] != ((ModuleRA30_108Channel)ch).InputMode)
                                    continue;
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    var recv = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (slotIndex + 1) + "," + (chIndex + 1) + ",,,,," + (string)((object[])value)[2] + "," + (string)((object[])value)[3] + "," + (string)((object[])value)[4] + "," + (string)((object[])value)[5] + "," + (string)((object[])value)[6]);
                                    await Task.Delay(100);
                                    if (recv != null && recv.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (recv.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                    }
                                    break;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whether the loop finished or an exception stopped it; the dialog may still
                // be null if its construction failed.
                BatchProcSignal_md?.CloseDialog();
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }

        /// <summary>
        /// Column positions in the grid. Cells are looked up by casting these values to int, so the
        /// order must match the grid's column layout.
        /// </summary>
        public enum ColIndex : int
        {
            BundleCheck = 0,
            Ch = 1,
            InputMode = 2,
            InputRange = 3,
            ChatteringRemoval = 4,
            Other = 5,
        }
    }
}
