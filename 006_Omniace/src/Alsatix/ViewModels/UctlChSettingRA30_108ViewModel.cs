using Windows.UI.Popups;
#if WPF
using System.Windows;
using System.Windows.Media;
#else
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;
#endif
using Omniace.Models;
using Omniace.Modules;
using System;
using System.Collections.Generic;
using System.Text;
using Windows.UI.Xaml.Controls;
using Windows.UI.Popups;
using System.Timers;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    //--inherit base viewmodel class
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        #region プロパティ
        private ModuleRA30_108Channel.InputEnum _Input;
        public ModuleRA30_108Channel.InputEnum Input
        {
            get { return _Input; }
            set
            {
                SetProperty(ref _Input, value);
            }
        }

        private ModuleRA30_108Channel.InputVoltEnum _InputVolt;
        public ModuleRA30_108Channel.InputVoltEnum InputVolt
        {
            get { return _InputVolt; }
            set
            {
                SetProperty(ref _InputVolt, value);
            }
        }

        private int _Threshold;
        public int Threshold
        {
            get { return _Threshold; }
            set
            {
                SetProperty(ref _Threshold, value);
            }
        }

        private double _ThresholdForView;
        public double ThresholdForView
        {
            get { return _ThresholdForView; }
            set
            {
                DisplayThresholdForView = Utility.GetDisplayNumText(value, Constant.MeasuredValueDisplayFormat);
                SetProperty(ref _ThresholdForView, value);
            }
        }

        private string _DisplayThresholdForView;
        public string DisplayThresholdForView
        {
            get { return _DisplayThresholdForView; }
            set { SetProperty(ref _DisplayThresholdForView, value); }
        }


        private int _Hysteresis;
        public int Hysteresis
        {
            get { return _Hysteresis; }
            set
            {
                SetProperty(ref _Hysteresis, value);
            }
        }

        private ModuleRA30_108Channel.LowpassFilterEnum _LowpassFilter;
        public ModuleRA30_108Channel.LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                if (value == _LowpassFilter) return;

                _LowpassFilter = value;
                RaisePropertyChanged();
            }
        }

        private SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputBorderBrush
        {
            get { return _InputBorderBrush; }
            set
            {
                SetProperty(ref _InputBorderBrush, value);
            }
        }

        private SolidColorBrush _InputVoltBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputVoltBorderBrush
        {
            get { return _InputVoltBorderBrush; }
            set
            {
                SetProperty(ref _InputVoltBorderBrush, value);
            }
        }

        private SolidColorBrush _ThresholdBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush ThresholdBorderBrush
        {
            get { return _ThresholdBorderBrush; }
            set
            {
                SetProperty(ref _ThresholdBorderBrush, value);
            }
        }

        private SolidColorBrush _HysteresisBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush HysteresisBorderBrush
        {
            get { return _HysteresisBorderBrush; }
            set
            {
                SetProperty(ref _HysteresisBorderBrush, value);
            }
        }

        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush FilterBorderBrush
        {
            get { return _FilterBorderBrush; }
            set
            {
                SetProperty(ref _FilterBorderBrush, value);
            }
        }

        private ModuleRA30_108Channel.InputModeEnum _InputMode;
        public ModuleRA30_108Channel.InputModeEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                SetProperty(ref _InputMode, value);
            }
        }

        
        private int _ChatteringRemoval;
        public int ChatteringRemoval
        {
            get { return _ChatteringRemoval; }
            set
            {
                SetProperty(ref _ChatteringRemoval, value);
            }
        }

        private SolidColorBrush _InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputModeBorderBrush
        {
            get { return _InputModeBorderBrush; }
            set
            {
                SetProperty(ref _InputModeBorderBrush, value);
            }
        }

        private SolidColorBrush _ChatteringRemovalBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush ChatteringRemovalBorderBrush
        {
            get { return _ChatteringRemovalBorderBrush; }
            set
            {
                SetProperty(ref _ChatteringRemovalBorderBrush, value);
            }
        }

        private ModuleRA30_108Channel.AveragingEnum _Smoothing;
        public ModuleRA30_108Channel.AveragingEnum Smoothing
        {
            get { return _Smoothing; }
            set
            {
                SetProperty(ref _Smoothing, value);
            }
        }

        private int _NumberOfSmoothing;
        public int NumberOfSmoothing
        {
            get { return _NumberOfSmoothing; }
            set
            {
                SetProperty(ref _NumberOfSmoothing, value);
            }
        }

        private string _SmoothingForDisp;
        public string SmoothingForDisp
        {
            get { return _SmoothingForDisp; }
            set
            {
                SetProperty(ref _SmoothingForDisp, value);
            }
        }

        private ModuleRA30_108Channel.AveragingEnum _PulseAverages;
        public ModuleRA30_108Channel.AveragingEnum PulseAverages
        {
            get { return _PulseAverages; }
            set
            {
                SetProperty(ref _PulseAverages, value);
            }
        }

        private int _NumberOfPulseAverages;
        public int NumberOfPulseAverages
        {
            get { return _NumberOfPulseAverages; }
            set
            {
                SetProperty(ref _NumberOfPulseAverages, value);
            }
        }

        private string _PulseAveragesForDisp;
        public string PulseAveragesForDisp
        {
            get { return _PulseAveragesForDisp; }
            set
            {
                SetProperty(ref _PulseAveragesForDisp, value);
            }
        }

        private ModuleRA30_108Channel.PulsePolarityEnum _PolarityPulseWidth;
        public ModuleRA30_108Channel.PulsePolarityEnum PolarityPulseWidth
        {
            get { return _PolarityPulseWidth; }
            set
            {
                SetProperty(ref _PolarityPulseWidth, value);
            }
        }

        private ModuleRA30_108Channel.PulsePolarityEnum _PolarityDutyRatio;
        public ModuleRA30_108Channel.PulsePolarityEnum PolarityDutyRatio
        {
            get { return _PolarityDutyRatio; }
            set
            {
                SetProperty(ref _PolarityDutyRatio, value);
            }
        }

        private ModuleRA30_108Channel.PulsePolarityEnum _PolarityPulseCount;
        public ModuleRA30_108Channel.PulsePolarityEnum PolarityPulseCount
        {
            get { return _PolarityPulseCount; }
            set
            {
                SetProperty(ref _PolarityPulseCount, value);
            }
        }

        private ModuleRA30_108Channel.PulsePolarityEnum _PolarityPulseIntegration;
        public ModuleRA30_108Channel.PulsePolarityEnum PolarityPulseIntegration
        {
            get { return _PolarityPulseIntegration; }
            set
            {
                SetProperty(ref _PolarityPulseIntegration, value);
            }
        }

        private SolidColorBrush _AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush AveragingBorderBrush
        {
            get { return _AveragingBorderBrush; }
            set
            {
                SetProperty(ref _AveragingBorderBrush, value);
            }
        }

        private SolidColorBrush _NumberOfAveragesBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush NumberOfAveragesBorderBrush
        {
            get { return _NumberOfAveragesBorderBrush; }
            set
            {
                SetProperty(ref _NumberOfAveragesBorderBrush, value);
            }
        }

        private SolidColorBrush _PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush PulsePolarityBorderBrush
        {
            get { return _PulsePolarityBorderBrush; }
            set
            {
                SetProperty(ref _PulsePolarityBorderBrush, value);
            }
        }

        private SolidColorBrush _SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SlopeBorderBrush
        {
            get { return _SlopeBorderBrush; }
            set
            {
                SetProperty(ref _SlopeBorderBrush, value);
            }
        }

        private SolidColorBrush _NumberOfAveragesTitleForeground = Constant.DisabledTitleTextColor;
        public SolidColorBrush NumberOfAveragesTitleForeground
        {
            get { return _NumberOfAveragesTitleForeground; }
            set { SetProperty(ref _NumberOfAveragesTitleForeground, value); }
        }

        private SolidColorBrush _NumberOfAveragesForeground = Constant.DisabledTextColor;
        public SolidColorBrush NumberOfAveragesForeground
        {
            get { return _NumberOfAveragesForeground; }
            set { SetProperty(ref _NumberOfAveragesForeground, value); }
        }

        private ModuleRA30_108Channel.InputRangeEnum_Period _InputRangePeriod;
        public ModuleRA30_108Channel.InputRangeEnum_Period InputRangePeriod
        {
            get { return _InputRangePeriod; }
            set
            {
                if (value == _InputRangePeriod) return;

                _InputRangePeriod = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_Frequency _InputRangeFrequency;
        public ModuleRA30_108Channel.InputRangeEnum_Frequency InputRangeFrequency
        {
            get { return _InputRangeFrequency; }
            set
            {
                if (value == _InputRangeFrequency) return;

                _InputRangeFrequency = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_RotationSpeed _InputRangeRotationSpeed;
        public ModuleRA30_108Channel.InputRangeEnum_RotationSpeed InputRangeRotationSpeed
        {
            get { return _InputRangeRotationSpeed; }
            set
            {
                if (value == _InputRangeRotationSpeed) return;

                _InputRangeRotationSpeed = value;
                RaisePropertyChanged();
            }
        }

        private int _PulsePerRevolution;
        public int PulsePerRevolution
        {
            get { return _PulsePerRevolution; }
            set
            {
                SetProperty(ref _PulsePerRevolution, value);
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_PulseWidth _InputRangePulseWidth;
        public ModuleRA30_108Channel.InputRangeEnum_PulseWidth InputRangePulseWidth
        {
            get { return _InputRangePulseWidth; }
            set
            {
                if (value == _InputRangePulseWidth) return;

                _InputRangePulseWidth = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_DutyRatio _InputRangeDutyRatio;
        public ModuleRA30_108Channel.InputRangeEnum_DutyRatio InputRangeDutyRatio
        {
            get { return _InputRangeDutyRatio; }
            set
            {
                if (value == _InputRangeDutyRatio) return;

                _InputRangeDutyRatio = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_PowerFrequency _InputRangePowerFrequency;
        public ModuleRA30_108Channel.InputRangeEnum_PowerFrequency InputRangePowerFrequency
        {
            get { return _InputRangePowerFrequency; }
            set
            {
                if (value == _InputRangePowerFrequency) return;

                _InputRangePowerFrequency = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation _InputRangeFrequencyDdeviation;
        public ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation InputRangeFrequencyDeviation
        {
            get { return _InputRangeFrequencyDdeviation; }
            set
            {
                if (value == _InputRangeFrequencyDdeviation) return;

                _InputRangeFrequencyDdeviation = value;
                RaisePropertyChanged();
            }
        }

        private double _CenterFrequency;
        public double CenterFrequency
        {
            get { return _CenterFrequency; }
            set
            {
                DisplayCenterFrequency = Utility.GetDisplayNumText(value, Constant.CenterFrequencyFormat);
                SetProperty(ref _CenterFrequency, value);
            }
        }

        private string _DisplayCenterFrequency;
        public string DisplayCenterFrequency
        {
            get { return _DisplayCenterFrequency; }
            set { SetProperty(ref _DisplayCenterFrequency, value); }
        }

        private ModuleRA30_108Channel.InputRangeEnum_PulseCount _InputRangePulseCount;
        public ModuleRA30_108Channel.InputRangeEnum_PulseCount InputRangePulseCount
        {
            get { return _InputRangePulseCount; }
            set
            {
                if (value == _InputRangePulseCount) return;

                _InputRangePulseCount = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.GateTimeEnum _GateTime;
        public ModuleRA30_108Channel.GateTimeEnum GateTime
        {
            get { return _GateTime; }
            set
            {
                SetProperty(ref _GateTime, value);
            }
        }

        private ModuleRA30_108Channel.InputRangeEnum_PulseIntegration _InputRangePulseIntegration;
        public ModuleRA30_108Channel.InputRangeEnum_PulseIntegration InputRangePulseIntegration
        {
            get { return _InputRangePulseIntegration; }
            set
            {
                if (value == _InputRangePulseIntegration) return;

                _InputRangePulseIntegration = value;
                RaisePropertyChanged();
            }
        }

        private ModuleRA30_108Channel.AutoResetEnum _AutoReset;
        public ModuleRA30_108Channel.AutoResetEnum AutoReset
        {
            get { return _AutoReset; }
            set
            {
                SetProperty(ref _AutoReset, value);
            }
        }

        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputRangeBorderBrush
        {
            get { return _InputRangeBorderBrush; }
            set
            {
                SetProperty(ref _InputRangeBorderBrush, value);
            }
        }

        private SolidColorBrush _PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush PulsePerRevolutionBorderBrush
        {
            get { return _PulsePerRevolutionBorderBrush; }
            set
            {
                SetProperty(ref _PulsePerRevolutionBorderBrush, value);
            }
        }

        private SolidColorBrush _CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CenterFrequencyBorderBrush
        {
            get { return _CenterFrequencyBorderBrush; }
            set
            {
                SetProperty(ref _CenterFrequencyBorderBrush, value);
            }
        }

        private SolidColorBrush _GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush GateTimeBorderBrush
        {
            get { return _GateTimeBorderBrush; }
            set
            {
                SetProperty(ref _GateTimeBorderBrush, value);
            }
        }

        private SolidColorBrush _AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush AutoResetBorderBrush
        {
            get { return _AutoResetBorderBrush; }
            set
            {
                SetProperty(ref _AutoResetBorderBrush, value);
            }
        }

        private VisibilitySwitchEnum _VisibilitySwitch;
        public VisibilitySwitchEnum VisibilitySwitch
        {
            get { return _VisibilitySwitch; }
            set
            {
                SetProperty(ref _VisibilitySwitch, value);
            }
        }
        #endregion

        #region 定義
        private Timer updateTimer = new Timer((double)Constant.YTFrameUpdateInterval);
        #endregion

        #region コンストラクター
        public UctlChSettingRA30_108ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            //--チャンネルNo描画（コントロール起動時の初回のみ必要）
            SelectedChNo = 0;
        }
        #endregion

        #region 外部メソッド
        protected override void ChangeDisplayCh()
        {

            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;
            var channel = ch.Channels[SelectedChNo] as ModuleRA30_108Channel;

            InputVolt = channel.InputVolt;
            Input = channel.Input;
            LowpassFilter = channel.LowpassFilter;
            ChatteringRemoval = channel.ChatteringRemoval;

            InputRangePeriod = channel.InputRange_Period;
            InputRangeFrequency = channel.InputRange_Frequency;
            InputRangeRotationSpeed = channel.InputRange_RotationSpeed;
            InputRangePulseWidth = channel.InputRange_PulseWidth;
            InputRangeDutyRatio = channel.InputRange_DutyRatio;
            InputRangePowerFrequency = channel.InputRange_PowerFrequency;
            InputRangeFrequencyDeviation = channel.InputRange_FrequencyDeviation;
            InputRangePulseCount = channel.InputRange_PulseCount;
            InputRangePulseIntegration = channel.InputRange_PulseIntegration;
            PulsePerRevolution = channel.PulsePerRevolution;
            PolarityPulseWidth = channel.Polarity_PulseWidth;
            PolarityDutyRatio = channel.Polarity_DutyRatio;
            PolarityPulseCount = channel.Polarity_PulseCount;
            PolarityPulseIntegration = channel.Polarity_PulseIntegration;
            AutoReset = channel.AutoReset;
            Smoothing = channel.Smoothing;
            NumberOfSmoothing = channel.NumberOfSmoothing;
            if (Smoothing == ModuleRA30_108Channel.AveragingEnum.OFF)
            {
                SmoothingForDisp = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            else
            {
                SmoothingForDisp = NumberOfSmoothing.ToString();
            }
            PulseAverages = channel.PulseAverages;
            NumberOfPulseAverages = channel.NumberOfPulseAverages;
            if (PulseAverages == ModuleRA30_108Channel.AveragingEnum.OFF)
            {
                PulseAveragesForDisp = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            else
            {
                PulseAveragesForDisp = NumberOfPulseAverages.ToString();
            }
            Threshold = channel.Threshold;
            ThresholdForView = (double)((decimal)channel.Max * (decimal)channel.ConversionScale * (decimal)Threshold / 100 + (decimal)channel.ConversionOffset);
            Hysteresis = channel.Hysteresis;
            InputMode = channel.InputMode;
            GateTime = channel.GateTime;
            CenterFrequency = channel.CenterFrequency;
            UpdateEnabled_Uniqe();

            UpdateVisibility();

            //--モードチェンジ用のイベントが発行

            base.ChangeDisplayCh();


        }

        /// <summary>
        /// 入力 (GND/DC/AC) を M08 の 5 番目の欄で送る。値が変わらないときは送らない。
        /// 表示はモジュールのパラメータ変更通知 (ChangeDisplayCh) で更新される。
        /// </summary>
        public async void SendCmdInput(ModuleRA30_108Channel.InputEnum input)
        {
            if (Input == input) return;
            await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,{(int)input},,,,");
        }

        /// <summary>
        /// 入力電圧レンジを M08 の 4 番目の欄で送る。値が変わらないときは送らない。
        /// </summary>
        public async void SendCmdInputVolt(ModuleRA30_108Channel.InputVoltEnum inputVolt)
        {
            if (InputVolt == inputVolt) return;
            await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputVolt},,,,,");
        }
        #endregion

    }
}
