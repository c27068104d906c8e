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
            if (Smoothing == ModuleRA30_108Channel.AveragingEnum.Off)
            {
                SmoothingForDisp = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            else
            {
                SmoothingForDisp = NumberOfSmoothing.ToString();
            }
            PulseAverages = channel.PulseAverages;
            NumberOfPulseAverages = channel.NumberOfPulseAverages;
            if (PulseAverages == ModuleRA30_108Channel.AveragingEnum.Off)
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

        public override async void SendCmdActiveChange()
        {
            if (Active)
            {
                if (Smoothing == ModuleRA30_108Channel.AveragingEnum.Off)
                {
                    var result = await mainVM.MainControl.ShowDialog(ResourceLoader.GetForViewIndependentUse().GetString("SmoothingIsOFFChangeIsDisabled"), ResourceLoader.GetForViewIndependentUse().GetString("ControlSelect"), CustomMessageIcon.Warning);
                    if (result == CustomMessageBoxResult.Cancel)
                    {
                        ActiveVisibility = Visibility.Collapsed;
                        return;
                    }
                }
            }
            base.SendCmdActiveChange();
        }

        public async void SendCmdInput(ModuleRA30_108Channel.InputEnum input)
        {
            //--変更前の値保持
            var prevInput = Input;


            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            cmdBufferList.Add($":INPUT#{chNo}:SENS {(int)input}");
            cmdBufferList.Add($":INPUT#{chNo}:SENS?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputEnum i = Input;
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            Input = i;
            SetCmdOpeEvent();
            updatable = true;


            //--アベレージセット処理を行うかどうか
            if (Input == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                Input == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                Input == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                Input == ModuleRA30_108Channel.InputEnum.Frequency ||
                Input == ModuleRA30_108Channel.InputEnum.PowerFrequency
                )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数のいずれだったかをチェック
                if (prevInput == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                    prevInput == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                    prevInput == ModuleRA30_108Channel.InputEnum.Frequency ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PowerFrequency
                    )
                {
                    //--パルス幅、間隔、Duty、周波数、電源周波数の変更であれば処理不要
                }
                else
                {
                    //--それ以外からの変更であればアベレージセット
                    await SendCmdSmoothingSet(Smoothing);
                }
            }

            //--回転数、回転速度、周波数偏差、積算であれば、プレアベレージセット
            if (Input == ModuleRA30_108Channel.InputEnum.RotationSpeed ||
                    Input == ModuleRA30_108Channel.InputEnum.RotationCount ||
                    Input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation ||
                    Input == ModuleRA30_108Channel.InputEnum.PulseCount
                    )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数及び回転数、回転速度、周波数偏差、積算以外かチェック
                if (prevInput != ModuleRA30_108Channel.InputEnum.PulseWidth &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseInterval &&
                    prevInput != ModuleRA30_108Channel.InputEnum.DutyRatio &&
                    prevInput != ModuleRA30_108Channel.InputEnum.Frequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PowerFrequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationSpeed &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationCount &&
                    prevInput != ModuleRA30_108Channel.InputEnum.FrequencyDeviation &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseCount
                    )
                {
                    await SendCmdPulseAveragesSet(PulseAverages);
                }
            }
        }

        public void Input_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の設定
            InputBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]).Replace(" ","").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }

        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            //--外部イベントの解除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の解除
            InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //--枠線色設定
                InputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //枠線色設定
                InputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (Enabled[(int)UpdatedItemEnum.Input])
            {
                //--切り替わるセクション
                ModuleRA30_108Channel.InputEnum input;
                if (e.JogDialRotation == JogdialRotationEnum.CounterClockwise)
                {
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }
                else
                {
                    input = Input + 1;
                    if (input > ModuleRA30_108Channel.InputEnum.FrequencyDeviation) input = ModuleRA30_108Channel.InputEnum.Frequency;
                }

                if(input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation && CenterFrequency == 0) {
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }

                //--測定入力コマンド送信
                SendCmdInput(input);

            }
            else
            {
                //--他のモジュールが使用中であれば、アラートを鳴らす
                RA3100.RA3100AlertSoundPlay();
            }


        }

        public async void SendCmdInputVolt(ModuleRA30_108Channel.InputVoltEnum inputVolt)
        {
            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL {(int)inputVolt + 1}");
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputVoltEnum i = (ModuleRA30_108Channel.InputVoltEnum)inputVolt;
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            InputVolt = i;
            SetCmdOpeEvent();
            updatable = true;


        }

        public void InputVolt_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の設定
            InputVoltBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public async void InputVolt_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]).Replace(" ", "").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }

        public void InputVolt_LostFocus(object sender, RoutedEventArgs e)
        {
            //--外部イベントの解除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の解除
            InputVoltBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void InputVolt_PointerEntered(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputVoltBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //--枠線色設定
                InputVoltBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void InputVolt_PointerExited(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputVoltBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //枠線色設定
                InputVoltBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        #endregion

    }
}
