/*
 * Holds the bindable state of a recording settings panel: the record name and auto-numbering, the
 * record duration and start time, interval recording, per-destination options for printer, SSD and
 * memory, and the brushes and enabled flags the view binds to for colouring and disabling
 * controls. Every property stores its value through SetProperty so bound controls get change
 * notifications. A few setters also pass the change on: the name and auto-numbering setters call
 * their Update methods, the SSD data type setter refreshes its display text, and the thumbnail
 * scale index is written back into the MainPageViewModel. RA3100 and the thumbnail forwarding both
 * read ViewModel, so it must be assigned before either is used.
 */
using Omniace.Converters;
using Omniace.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Unity.Windows;
using Prism.Windows.Mvvm;
using Prism.Windows.Validation;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using static Omniace.ViewModels.MainPageViewModel;
using static Omniace.Models.RA3100RecordParameter;
using Windows.UI.Popups;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Owning main page view model, assigned from outside as a plain field with no change
        /// notification. RA3100 dereferences it without a null check, so reading RA3100 before it
        /// is set throws NullReferenceException.
        /// </summary>
        public MainPageViewModel ViewModel;
        public CoreDispatcher Dispatcher;
        Visibility _Visible;
        MainPageViewModel.PresetType _SettingKirokuPreset = MainPageViewModel.PresetType.Normal;
        /// <summary>
        /// Loaded once per instance from the view-independent resource loader, so no UI thread or
        /// window is needed at construction. It matches the PresetType.Normal default above. The
        /// SettingKirokuPreset setter does not rewrite this text, so whoever changes the preset
        /// must also update this text.
        /// </summary>
        string _SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_");
        string _SettingKirokuName = string.Empty;
        bool _SettingKirokuAutoNumbering = true;
        /// <summary>
        /// Starts at 1. The property setter turns 0 into 1, so this field never holds 0 when
        /// written through SettingKirokuAutoNumberingNo.
        /// </summary>
        uint _SettingKirokuAutoNumberingNo = 1;
        /// <summary>
        /// The six custom-function flags are exposed through properties with private setters, so
        /// only code inside this class can change them.
        /// </summary>
        bool _SettingCustomFunctionStartTrig;
        bool _SettingCustomFunctionStopTrig;
        bool _SettingCustomFunctionRepeatRecord;
        bool _SettingCustomFunctionInterval;
        bool _SettingCustomFunctionStartTime;
        bool _SettingCustomFunctionWindowRecord;
        /// <summary>
        /// Record duration kept as separate components. The setters store each one as given, with
        /// no range check and no carrying between units.
        /// </summary>
        int _SettingKirokuTimeDay;
        int _SettingKirokuTimeHour;
        int _SettingKirokuTimeMinute;
        int _SettingKirokuTimeSecond;
        int _SettingKirokuTimeMillisecond;
        RecordSampleCountEnum _SettingKirokuSamplingCount;
        bool _SettingKirokuTimeIsMaxMode;
        DateTimeOffset _SettingKirokuStartDate;
        TimeSpan _SettingKirokuStartTime;
        string _StartTimeText = string.Empty;
        int _SettingKirokuIntervalTimeDay;
        int _SettingKirokuIntervalTimeHour;
        int _SettingKirokuIntervalTimeMinute;
        int _SettingKirokuIntervalTimeSecond;
        /// <summary>
        /// Interval repeat count starts at 1. Unlike the auto-numbering number, its setter does not
        /// raise 0 to 1.
        /// </summary>
        uint _SettingKirokuIntervalNum = 1;
        bool _SettingKirokuPrinterIsActive = true;
        SheetEnum _SettingKirokuPrinterSheetNo;
        bool _SettingKirokuPrinterRealTime = true;
        SamplingTime _SettingKirokuPrinterSamplingFreq;
        /// <summary>
        /// The three sampling-frequency text fields have no initializer and stay null until
        /// assigned, so bound text is empty at first.
        /// </summary>
        string _SettingKirokuPrinterSamplingFreqText;
        bool _SettingKirokuSsdIsActive = true;
        SamplingTime _SettingKirokuSsdSamplingFreq;
        string _SettingKirokuSsdSamplingFreqText;
        /// <summary>
        /// Initial SSD data type text from resources. Once SettingKirokuSsdDataType is assigned, it
        /// is replaced by the enum description of the new value.
        /// </summary>
        string _SettingKirokuSsdDataTypeText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SampleDataType_Normal_");
        SampleDataType _SettingKirokuSsdDataType;
        bool _SettingKirokuMemoryIsActive = true;
        int preSettingKirokuMemoryIsActive;
        SamplingTime _SettingKirokuMemorySamplingFreq;
        string _SettingKirokuMemorySamplingFreqText;
        MemRecordSampleSizeEnum _SettingKirokuMemorySize;
        int _SettingKirokuMemoryBlockNum = 1;
        bool memoryIsActiveChangedByUI;
        bool _SettingKirokuMemoryIsEndlessMode = false;
        /// <summary>
        /// Public backing field. Writing it directly skips SetProperty, so bound controls are not
        /// notified. Use SettingKirokuMemoryIsCsvOutput when the view must refresh.
        /// </summary>
        public bool _SettingKirokuMemoryIsCsvOutput;
        int _SettingKirokuPreTrigger = 1;
        int _SettingKirokuTriggerPointCriteriaValue = 100;
        string _MemoryRecordTerm;
        bool _IsExtMode;
        List<ThumbnailScaleItem> _ThumbnailScaleItems;
        DelegateCommand<string> _ChangeSetting;
        int _ThumbnailSelectScaleIndex;
        string _SystemErrorText = string.Empty;

        /// <summary>
        /// Brushes with no initializer, here and below, are null until assigned, and bindings
        /// receive null until then.
        /// </summary>
        Windows.UI.Xaml.Media.SolidColorBrush _RecordModeTextColor;
        Windows.UI.Xaml.Media.SolidColorBrush _RecordModeBorderColor;
        bool _RecordTermError;
        /// <summary>
        /// Each of these initialized brushes gets its own new SolidColorBrush around a shared
        /// Constant colour, so recolouring one field's brush object does not affect another.
        /// </summary>
        Windows.UI.Xaml.Media.SolidColorBrush _SampleCountTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _StartTimeTextColor;
        Windows.UI.Xaml.Media.SolidColorBrush _StartTimeBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _SampleCountBorderColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.HilightTextColor);
        bool _IntervalTermError;
        bool _IntervalNumError;
        Windows.UI.Xaml.Media.SolidColorBrush _PrinterActiveBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _PrinterActiveTextColor;
        /// <summary>
        /// These sampling-frequency brushes take Constant.DisableColor as is, instead of wrapping a
        /// colour in a new brush as the text-colour fields do.
        /// </summary>
        Windows.UI.Xaml.Media.SolidColorBrush _PrinterSamplingFreqBorderColor = Constant.DisableColor;
        Windows.UI.Xaml.Media.SolidColorBrush _PrinterSamplingFreqTextColor = Constant.DisableColor;
        bool _PrinterSamplingFreqIsEnabled = true;
        Windows.UI.Xaml.Media.SolidColorBrush _SSDActiveBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _SSDActiveTextColor;
        Windows.UI.Xaml.Media.SolidColorBrush _SSDSamplingFreqBorderColor = Constant.DisableColor;
        Windows.UI.Xaml.Media.SolidColorBrush _SSDSamplingFreqTextColor = Constant.DisableColor;
        bool _SSDSamplingFreqIsEnabled = true;
        bool _SSDDataTypeNormalIsEnabled = true;
        bool _SSDDataTypePpIsEnabled = true;     
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryActiveBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryActiveTextColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemorySamplingFreqBorderColor = Constant.DisableColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemorySamplingFreqTextColor = Constant.DisableColor;
        bool _MemorySamplingFreqIsEnabled = true;
        Windows.UI.Xaml.Media.SolidColorBrush _MemorySizeBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemorySizeTextColor;
        /// <summary>
        /// Defaults for the enabled flags: hit testing, record time, max mode, printer and memory
        /// start enabled, while start time and interval recording start disabled.
        /// </summary>
        bool _IsHitTestVisible = true;
        bool _StartTimeEnabled;
        bool _IntervalRecordEnabled;
        bool _RecordTimeEnabled = true;
        bool _MaxModeEnabled = true;
        bool _PrinterRecordEnabled = true;
        bool _MemoryRecordEnabled = true;
        bool _MemoryBlockNumError;
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryRecordTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryRecordCsvTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        bool _SettingKirokuMemoryCsvOutputEnabled = true;
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryCsvOutputBorderColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryCsvOutputTextColor;
        Windows.UI.Xaml.Media.SolidColorBrush _MemoryCsvOutputBackgroundColor;
        bool _ThumbnailEnabled = true;
        Windows.UI.Xaml.Media.SolidColorBrush _ThumbnailTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _KirokuTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.HilightTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _ChannelListTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _SheetTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _PrintTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        Windows.UI.Xaml.Media.SolidColorBrush _OtherTextColor = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
        /// <summary>
        /// Three fixed sheet choices, in display order, wrapped in item objects so a selector can
        /// bind to them. The selected value itself lives in SettingKirokuPrinterSheetNo.
        /// </summary>
        public List<SettingKirokuPrinterSheetNoItem> SettingKirokuPrinterSheetNoItems { get; set; } = new List<SettingKirokuPrinterSheetNoItem>
        {
            new SettingKirokuPrinterSheetNoItem{ Sheet = SheetEnum.Sheet1},
            new SettingKirokuPrinterSheetNoItem{ Sheet = SheetEnum.Sheet2},
            new SettingKirokuPrinterSheetNoItem{ Sheet = SheetEnum.Sheet3},
        };
        /// <summary>
        /// The 17 record sample count choices, from S2k up to S500M in ascending order, for the
        /// duration selector bound to SettingKirokuSamplingCount.
        /// </summary>
        public List<RecordSampleCountItem> RecordSampleCountItems { get; set; } = new List<RecordSampleCountItem>
        {
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S2k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S5k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S10k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S20k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S50k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S100k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S200k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S500k },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S1M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S2M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S5M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S10M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S20M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S50M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S100M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S200M },
            new RecordSampleCountItem { RecordSampleCount = RecordSampleCountEnum.S500M },
        };
        /// <summary>
        /// The 19 memory size choices. They are the same steps as the sample counts plus S1G and
        /// S2G, bound against SettingKirokuMemorySize.
        /// </summary>
        public List<MemRecordSampleSizeItem> MemRecordSampleSizeItems { get; set; } = new List<MemRecordSampleSizeItem>
        {
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S2k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S5k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S10k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S20k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S50k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S100k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S200k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S500k },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S1M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S2M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S5M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S10M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S20M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S50M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S100M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S200M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S500M },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S1G },
            new MemRecordSampleSizeItem { MemRecordSampleSize = MemRecordSampleSizeEnum.S2G },
        };
        /// <summary>
        /// Evaluated on every read. In Replay state it returns MainControl.RA3100ForSaisei; in any
        /// other state it returns MainControl.RA3100. No change notification is raised for this
        /// property, so a switch into Replay is only seen by code that reads it again afterwards.
        /// </summary>
        public RA3100Structure RA3100 => ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? ViewModel.MainControl.RA3100ForSaisei : ViewModel.MainControl.RA3100;

        /// <summary>
        /// Visibility of the panel, set from outside and bound by the view.
        /// </summary>
        public Visibility Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                SetProperty(ref _Visible, value);
            }
        }
        /// <summary>
        /// Setting the preset does not change SettingKirokuPresetText. Keep the two in step from
        /// the caller.
        /// </summary>
        public MainPageViewModel.PresetType SettingKirokuPreset
        {
            get
            {
                return _SettingKirokuPreset;
            }
            set
            {
                SetProperty(ref _SettingKirokuPreset, value);
            }
        }
        public string SettingKirokuPresetText
        {
            get
            {
                return _SettingKirokuPresetText;
            }
            set
            {
                SetProperty(ref _SettingKirokuPresetText, value);
            }
        }
        /// <summary>
        /// Read-only to the view, because the setter is private. It changes only from code inside
        /// this class.
        /// </summary>
        public bool SettingCustomFunctionStartTrig
        {
            get
            {
                return _SettingCustomFunctionStartTrig;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionStartTrig, value);
            }
        }
        public bool SettingCustomFunctionStopTrig
        {
            get
            {
                return _SettingCustomFunctionStopTrig;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionStopTrig, value);
            }
        }
        public bool SettingCustomFunctionRepeatRecord
        {
            get
            {
                return _SettingCustomFunctionRepeatRecord;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionRepeatRecord, value);
            }
        }
        public bool SettingCustomFunctionInterval
        {
            get
            {
                return _SettingCustomFunctionInterval;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionInterval, value);
            }
        }
        public bool SettingCustomFunctionStartTime
        {
            get
            {
                return _SettingCustomFunctionStartTime;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionStartTime, value);
            }
        }
        public bool SettingCustomFunctionWindowRecord
        {
            get
            {
                return _SettingCustomFunctionWindowRecord;
            }
            private set
            {
                SetProperty(ref _SettingCustomFunctionWindowRecord, value);
            }
        }
        /// <summary>
        /// The setter calls UpdateName even when SetProperty finds the value unchanged and raises
        /// nothing, because its return value is ignored. UpdateName therefore runs on every
        /// assignment.
        /// </summary>
        public string SettingKirokuName
        {
            get
            {
                return _SettingKirokuName;
            }
            set
            {
                SetProperty(ref _SettingKirokuName, value);
                UpdateName();
            }
        }
        /// <summary>
        /// UpdateAutoNumbering runs after the new value is stored, on every assignment, including
        /// one that repeats the current value.
        /// </summary>
        public bool SettingKirokuAutoNumbering
        {
            get
            {
                return _SettingKirokuAutoNumbering;
            }
            set
            {
                SetProperty(ref _SettingKirokuAutoNumbering, value);
                UpdateAutoNumbering();
            }
        }
        /// <summary>
        /// Zero is replaced before storing. Assigning 0 stores 1, and UpdateAutoNumberingNo then
        /// sees 1. Assigning 5 stores 5 unchanged.
        /// </summary>
        public uint SettingKirokuAutoNumberingNo
        {
            get
            {
                return _SettingKirokuAutoNumberingNo;
            }
            set
            {
                if(value == 0)
                {
                    value = 1;
                }
                SetProperty(ref _SettingKirokuAutoNumberingNo, value);
                UpdateAutoNumberingNo();
            }
        }
        /// <summary>
        /// Stored as given. For example, 90 minutes stays 90 in this property and is not carried
        /// into the hour.
        /// </summary>
        public int SettingKirokuTimeDay
        {
            get
            {
                return _SettingKirokuTimeDay;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeDay, value);
            }
        }
        public int SettingKirokuTimeHour
        {
            get
            {
                return _SettingKirokuTimeHour;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeHour, value);
            }
        }
        public int SettingKirokuTimeMinute
        {
            get
            {
                return _SettingKirokuTimeMinute;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeMinute, value);
            }
        }
        public int SettingKirokuTimeSecond
        {
            get
            {
                return _SettingKirokuTimeSecond;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeSecond, value);
            }
        }
        public int SettingKirokuTimeMillisecond
        {
            get
            {
                return _SettingKirokuTimeMillisecond;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeMillisecond, value);
            }
        }
        /// <summary>
        /// Selected record sample count. It is one of the RecordSampleCountItems values when set
        /// from the selector.
        /// </summary>
        public RecordSampleCountEnum SettingKirokuSamplingCount
        {
            get
            {
                return _SettingKirokuSamplingCount;
            }
            set
            {
                SetProperty(ref _SettingKirokuSamplingCount, value);
            }
        }
        public bool SettingKirokuTimeIsMaxMode
        {
            get
            {
                return _SettingKirokuTimeIsMaxMode;
            }
            set
            {
                SetProperty(ref _SettingKirokuTimeIsMaxMode, value);
            }
        }
        /// <summary>
        /// The start date and the time of day are kept in separate properties, and neither setter
        /// updates StartTimeText. Any combined display must be built by the caller.
        /// </summary>
        public DateTimeOffset SettingKirokuStartDate
        {
            get
            {
                return _SettingKirokuStartDate;
            }
            set
            {
                SetProperty(ref _SettingKirokuStartDate, value);
            }
        }
        public TimeSpan SettingKirokuStartTime
        {
            get
            {
                return _SettingKirokuStartTime;
            }
            set
            {
                SetProperty(ref _SettingKirokuStartTime, value);
            }
        }
        public string StartTimeText
        {
            get
            {
                return _StartTimeText;
            }
            set
            {
                SetProperty(ref _StartTimeText, value);
            }
        }
        public int SettingKirokuIntervalTimeDay
        {
            get
            {
                return _SettingKirokuIntervalTimeDay;
            }
            set
            {
                SetProperty(ref _SettingKirokuIntervalTimeDay, value);
            }
        }
        public int SettingKirokuIntervalTimeHour
        {
            get
            {
                return _SettingKirokuIntervalTimeHour;
            }
            set
            {
                SetProperty(ref _SettingKirokuIntervalTimeHour, value);
            }
        }
        public int SettingKirokuIntervalTimeMinute
        {
            get
            {
                return _SettingKirokuIntervalTimeMinute;
            }
            set
            {
                SetProperty(ref _SettingKirokuIntervalTimeMinute, value);
            }
        }
        public int SettingKirokuIntervalTimeSecond
        {
            get
            {
                return _SettingKirokuIntervalTimeSecond;
            }
            set
            {
                SetProperty(ref _SettingKirokuIntervalTimeSecond, value);
            }
        }
        /// <summary>
        /// The count is accepted as given, including 0. Only SettingKirokuAutoNumberingNo applies a
        /// floor of 1.
        /// </summary>
        public uint SettingKirokuIntervalNum
        {
            get
            {
                return _SettingKirokuIntervalNum;
            }
            set
            {
                SetProperty(ref _SettingKirokuIntervalNum, value);
            }
        }
        public bool SettingKirokuPrinterIsActive
        {
            get
            {
                return _SettingKirokuPrinterIsActive;
            }
            set
            {
                SetProperty(ref _SettingKirokuPrinterIsActive, value);
            }
        }
        public SheetEnum SettingKirokuPrinterSheetNo
        {
            get
            {
                return _SettingKirokuPrinterSheetNo;
            }
            set
            {
                SetProperty(ref _SettingKirokuPrinterSheetNo, value);
            }
        }
        public bool SettingKirokuPrinterRealTime
        {
            get
            {
                return _SettingKirokuPrinterRealTime;
            }
            set
            {
                SetProperty(ref _SettingKirokuPrinterRealTime, value);
            }
        }
        public SamplingTime SettingKirokuPrinterSamplingFreq
        {
            get
            {
                return _SettingKirokuPrinterSamplingFreq;
            }
            set
            {
                SetProperty(ref _SettingKirokuPrinterSamplingFreq, value);
            }
        }
        public string SettingKirokuPrinterSamplingFreqText
        {
            get
            {
                return _SettingKirokuPrinterSamplingFreqText;
            }
            set
            {
                SetProperty(ref _SettingKirokuPrinterSamplingFreqText, value);
            }
        }
        public bool SettingKirokuSsdIsActive
        {
            get
            {
                return _SettingKirokuSsdIsActive;
            }
            set
            {
                SetProperty(ref _SettingKirokuSsdIsActive, value);
            }
        }
        public SamplingTime SettingKirokuSsdSamplingFreq
        {
            get
            {
                return _SettingKirokuSsdSamplingFreq;
            }
            set
            {
                SetProperty(ref _SettingKirokuSsdSamplingFreq, value);
            }
        }
        public string SettingKirokuSsdSamplingFreqText
        {
            get
            {
                return _SettingKirokuSsdSamplingFreqText;
            }
            set
            {
                SetProperty(ref _SettingKirokuSsdSamplingFreqText, value);
            }
        }
        /// <summary>
        /// After storing the type, the display text is rebuilt from the enum's description. Bound
        /// controls therefore see the type change first and the text change second. Reassigning the
        /// same type does not notify for either property, because both SetProperty calls find equal
        /// values.
        /// </summary>
        public SampleDataType SettingKirokuSsdDataType
        {
            get
            {
                return _SettingKirokuSsdDataType;
            }
            set
            {
                SetProperty(ref _SettingKirokuSsdDataType, value);
                SettingKirokuSsdDataTypeText = Enum2TextConverter.GetEnumDescription(value);
            }
        }
        public string SettingKirokuSsdDataTypeText
        {
            get
            {
                return _SettingKirokuSsdDataTypeText;
            }
            set
            {
                SetProperty(ref _SettingKirokuSsdDataTypeText, value);
            }
        }
        /// <summary>
        /// Plain stored flag. The setter itself does no further work when memory recording is
        /// switched on or off.
        /// </summary>
        public bool SettingKirokuMemoryIsActive
        {
            get
            {
                return _SettingKirokuMemoryIsActive;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemoryIsActive, value);
            }
        }
        public SamplingTime SettingKirokuMemorySamplingFreq
        {
            get
            {
                return _SettingKirokuMemorySamplingFreq;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemorySamplingFreq, value);
            }
        }
        public string SettingKirokuMemorySamplingFreqText
        {
            get
            {
                return _SettingKirokuMemorySamplingFreqText;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemorySamplingFreqText, value);
            }
        }
        public MemRecordSampleSizeEnum SettingKirokuMemorySize
        {
            get
            {
                return _SettingKirokuMemorySize;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemorySize, value);
            }
        }
        public bool SettingKirokuMemoryIsEndlessMode
        {
            get
            {
                return _SettingKirokuMemoryIsEndlessMode;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemoryIsEndlessMode, value);
            }
        }
        /// <summary>
        /// Memory block count, starting at 1 from its field initializer. It is stored without a
        /// range check.
        /// </summary>
        public int SettingKirokuMemoryBlockNum
        {
            get
            {
                return _SettingKirokuMemoryBlockNum;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemoryBlockNum, value);
            }
        }
        /// <summary>
        /// Pre-trigger value, starting at 1. The setter does not validate it.
        /// </summary>
        public int SettingKirokuPreTrigger
        {
            get
            {
                return _SettingKirokuPreTrigger;
            }
            set
            {
                SetProperty(ref _SettingKirokuPreTrigger, value);
            }
        }
        /// <summary>
        /// Notifying wrapper over the public field _SettingKirokuMemoryIsCsvOutput.
        /// </summary>
        public bool SettingKirokuMemoryIsCsvOutput
        {
            get
            {
                return _SettingKirokuMemoryIsCsvOutput;
            }
            set
            {
                SetProperty(ref _SettingKirokuMemoryIsCsvOutput, value);
            }
        }
        /// <summary>
        /// Starts at 100 from its field initializer and is stored as given.
        /// </summary>
        public int SettingKirokuTriggerPointCriteriaValue
        {
            get
            {
                return _SettingKirokuTriggerPointCriteriaValue;
            }
            set
            {
                SetProperty(ref _SettingKirokuTriggerPointCriteriaValue, value);
            }
        }
        /// <summary>
        /// Text shown for the memory record term. It is set from outside and not computed by this
        /// class.
        /// </summary>
        public string MemoryRecordTerm
        {
            get
            {
                return _MemoryRecordTerm;
            }
            set
            {
                SetProperty(ref _MemoryRecordTerm, value);
            }
        }
        public bool IsExtMode
        {
            get
            {
                return _IsExtMode;
            }
            set
            {
                SetProperty(ref _IsExtMode, value);
            }
        }

        /// <summary>
        /// When ViewModel is set and the value is not negative, the index is copied into the main
        /// view model first. In Replay state it goes to ThumbnailSelectScaleIndexForSaisei,
        /// otherwise to ThumbnailSelectScaleIndex, and only when the value differs. For example, in
        /// Replay with the main index at 2, assigning 3 sets ThumbnailSelectScaleIndexForSaisei to
        /// 3 and leaves the live index alone. A negative value such as -1 skips the copy but is
        /// still stored locally.
        /// </summary>
        public int ThumbnailSelectScaleIndex
        {
            get
            {
                return _ThumbnailSelectScaleIndex;
            }
            set
            {
                if (ViewModel != null && value >= 0)
                {
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        if (ViewModel.ThumbnailSelectScaleIndexForSaisei != value)
                        {
                            ViewModel.ThumbnailSelectScaleIndexForSaisei = value;
                        }
                    }
                    else
                    {
                        if (ViewModel.ThumbnailSelectScaleIndex != value)
                        {
                            ViewModel.ThumbnailSelectScaleIndex = value;
                        }
                    }
                }
                // Stored after the forwarding, so the main view model already holds the new index
                // when this property's change notification fires.
                SetProperty(ref _ThumbnailSelectScaleIndex, value);
            }
        }
        /// <summary>
        /// Error text shown by the view. It starts as an empty string rather than null.
        /// </summary>
        public string SystemErrorText
        {
            get
            {
                return _SystemErrorText;
            }
            set
            {
                SetProperty(ref _SystemErrorText, value);
            }
        }
        /// <summary>
        /// Record-mode brushes are null until a caller assigns them, and they are not derived from
        /// any validation flag here.
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush RecordModeTextColor
        {
            get
            {
                return _RecordModeTextColor;
            }
            set
            {
                SetProperty(ref _RecordModeTextColor, value);
            }
        }
        public Windows.UI.Xaml.Media.SolidColorBrush RecordModeBorderColor
        {
            get
            {
                return _RecordModeBorderColor;
            }
            set
            {
                SetProperty(ref _RecordModeBorderColor, value);
            }
        }
        /// <summary>
        /// Plain flag set by the caller. This class does not recompute it from the duration fields.
        /// </summary>
        public bool RecordTermError
        {
            get
            {
                return _RecordTermError;
            }
            set
            {
                SetProperty(ref _RecordTermError, value);
            }
        }
        /// <summary>
        /// Start-time brushes have no initializer and stay null until assigned.
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush StartTimeTextColor
        {
            get
            {
                return _StartTimeTextColor;
            }
            set
            {
                SetProperty(ref _StartTimeTextColor, value);
            }
        }
        public Windows.UI.Xaml.Media.SolidColorBrush StartTimeBorderColor
        {
            get
            {
                return _StartTimeBorderColor;
            }
            set
            {
                SetProperty(ref _StartTimeBorderColor, value);
            }
        }

        /// <summary>
        /// Starts as a new brush around Constant.CommonTextColor. Replacing it raises a change
        /// notification so the sample count text recolours.
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush SampleCountTextColor
        {
            get
            {
                return _SampleCountTextColor;
            }
            set
            {
                SetProperty(ref _SampleCountTextColor, value);
            }
        }
    }    
}
