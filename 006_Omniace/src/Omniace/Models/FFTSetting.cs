/*
 * Holds one FFT analysis configuration as a bindable model and keeps its dependent UI state
 * consistent. Changing Analyze cascades through the axis enable flags, X and Y axis coercion, unit
 * strings, the Ch2 flag and the averaging flags, while SamplingPoints, SamplingTimeNs and XAxis
 * recompute Resolution and the range texts. Ch1 drives the Y unit and the colour brush, and its
 * PropertyChanged events are followed so colour and unit track later channel edits. SaveFile and
 * LoadFile round-trip the settings as key=value lines under a [SettingN] section, rebinding
 * channels through a 1-based slot array, and UICommandSetting applies a positional array of coded
 * strings. Octave and one-third-octave edge tables bound the frequency bands used to size result
 * arrays.
 */
using MathNet.Numerics.IntegralTransforms;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Numerics;
using System.Text;
using Windows.UI;
using Windows.UI.Xaml.Media;
using Windows.UI.Core;

using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Windows.ApplicationModel.Resources;
using System.Linq;
using Omniace.Converters;

namespace Omniace.Models
{
    /// <summary>
    /// FFT解析の設定を保存する
    /// </summary>
    public class FFTSetting : BindableBase, ICloneable
    {
        /// <summary>
        /// Uiコンポーネントを操作するために使用するディスパッチャー
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        #region 解析設定

        /// <summary>
        /// Mode is an unvalidated int. The only value the code tests is 2, which turns off both
        /// NumAdditionsEnabled and ManualScaleLimitEnabled whatever AVG or ManualScale hold.
        /// </summary>
        private int _Mode;
        /// <summary>
        /// 解析モード
        /// </summary>
        public int Mode
        {
            get { return _Mode; }
            set
            {
                SetProperty(ref _Mode, value);
                // Both enable flags depend on Mode, so they are recomputed on every assignment,
                // even when SetProperty sees an equal value and raises nothing.
                UpdateNumAdditionsEnabled();
                UpdateManualScaleLimitEnabled();
            }
        }

        /// <summary>
        /// 1グラフ表示/2グラフ表示
        /// </summary>
        public enum NumGraphDisplayed
        {
            /// <summary>
            /// 1グラフ表示:
            /// </summary>
            One = 0,

            /// <summary>
            /// 2グラフ表示:
            /// </summary>
            Two = 1
        }

        /// <summary>
        /// UICommandSetting casts its first parameter straight to this enum, and SaveFile and
        /// LoadFile store it by member name. Renumbering or renaming members therefore changes both
        /// the command codes and the saved-file format.
        /// </summary>
        private NumGraphDisplayed _NumGraphDisplay;
        /// <summary>
        /// 表示するグラフ数
        /// </summary>
        public NumGraphDisplayed NumGraphDisplay
        {
            get { return _NumGraphDisplay; }
            set
            {
                SetProperty(ref _NumGraphDisplay, value);
            }
        }

        /// <summary>
        /// The initializer bypasses the setter, so a fresh instance has Resolution 0 and
        /// RangeValueText "0(0)" until SamplingPoints, SamplingTimeNs or XAxis is assigned through
        /// a property.
        /// </summary>
        private int _SamplingPoints = 10000;
        /// <summary>
        /// サンプリング点数
        /// </summary>
        public int SamplingPoints
        {
            get { return _SamplingPoints; }
            set
            {
                SetProperty(ref _SamplingPoints, value);
                // Resolution must be recomputed before the text, because the text multiplies
                // Resolution by SamplingPoints. For example, with SamplingTimeNs 1,000,000 on the
                // Time axis, Resolution becomes 0.001 s and the range becomes 0.001 × 9999 = 9.999
                // s. No range check applies, so zero or negative counts are stored as given.
                UpdateResolution();
                UpdateRangeValueText();
            }
        }

        /// <summary>
        /// ウィンドウ関数
        /// </summary>
        public enum WindowType
        {
            /// <summary>
            /// 矩形:
            /// </summary>
            [Description("FFTWindowType_Rectamgular_")]
            None = 0,

            /// <summary>
            /// ハニング:
            /// </summary>
            [Description("FFTWindowType_Hanning_")]
            Hanning = 1,

            /// <summary>
            /// ハミング:
            /// </summary>
            [Description("FFTWindowType_Hamming_")]
            Hamming = 2,
        }

        /// <summary>
        /// The member names are what SaveFile writes. UICommandSetting does not cast to this enum:
        /// it maps codes 0, 1 and 2 to Hanning, Hamming and None, which is a different order from
        /// the member values.
        /// </summary>
        private WindowType _Window;
        /// <summary>
        /// ウィンドウ関数
        /// </summary>
        public WindowType Window
        {
            get { return _Window; }
            set
            {
                SetProperty(ref _Window, value);
            }
        }

        /// <summary>
        /// アベレージング
        /// </summary>
        public enum AVGType
        {
            /// <summary>
            /// なし:
            /// </summary>
            [Description("FFTAVGType_None_")]
            None = 0,

            /// <summary>
            /// タイムアベレージング(単純平均):
            /// </summary>
            [Description("FFTAVGType_TASimpleAverage")]
            TASimpleAverage = 1,

            /// <summary>
            /// 周波数アベレージング(単純平均):
            /// </summary>
            [Description("FFTAVGType_FASimpleAverage")]
            FASimpleAverage = 2,

            /// <summary>
            /// 周波数アベレージング(指数する重み付け):
            /// </summary>
            [Description("FFTAVGType_FAExponentiallyWeightedAverage")]
            FAExponentiallyWeightedAverage = 3,

            /// <summary>
            /// 周波数アベレージング(ピークホールド):
            /// </summary>
            [Description("FFTAVGType_FAPeakHold")]
            FAPeakHold = 4
        }

        /// <summary>
        /// Choosing an AVG member does not consult the *Enable flags. GetIsPerformedAveraging is
        /// what returns false for combinations the flags would rule out, such as TASimpleAverage
        /// outside TimeAxis.
        /// </summary>
        private AVGType _AVG;
        /// <summary>
        /// アベレージング
        /// </summary>
        public AVGType AVG
        {
            get { return _AVG; }
            set
            {
                // The explicit comparison keeps UpdateNumAdditionsEnabled from running when the
                // value is unchanged. SetProperty on its own would only skip the notification.
                if (AVG != value)
                {
                    SetProperty(ref _AVG, value);
                    UpdateNumAdditionsEnabled();
                }
            }
        }

        /// <summary>
        /// The count starts at 1, the lowest value the setter accepts.
        /// </summary>
        private int _NumAdditions = 1;
        /// <summary>
        /// 加算数
        /// </summary>
        public int NumAdditions
        {
            get { return _NumAdditions; }
            set
            {
                // Values outside 1..10 are dropped without an error, and the previous count stays
                // with no PropertyChanged raised. For example, a saved NumAddition=0 or a command
                // code of 11 leaves NumAdditions as it was.
                if (1 <= value && value <= 10)
                    SetProperty(ref _NumAdditions, value);
            }
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public enum AnalyzeType
        {
            /// <summary>
            /// タイム表示:
            /// </summary>
            [Description("FFTAnalyzeType_TimeAxis_")]
            TimeAxis = 0,

            /// <summary>
            /// 線形スペクトル:
            /// </summary>
            [Description("FFTAnalyzeType_Linear")]
            Linear = 1,

            /// <summary>
            /// 実効値スペクトル:
            /// </summary>
            [Description("FFTAnalyzeType_RMS")]
            RMS = 2,

            /// <summary>
            /// パワースペクトル:
            /// </summary>
            [Description("FFTAnalyzeType_Power")]
            Power = 3,

            /// <summary>
            /// パワースペクトル密度
            /// </summary>
            [Description("FFTAnalyzeType_PowerDensity")]
            PowerDensity = 4,

            /// <summary>
            /// 倍周期スペクトル
            /// </summary>
            [Description("FFTAnalyzeType_Octave")]
            Octave = 5,

            /// <summary>
            /// 1/3オクターブスペクトル
            /// </summary>
            [Description("FFTAnalyzeType_OneThirdOctave")]
            OneThirdOctave = 6,

            /// <summary>
            /// クロスパワースペクトル:
            /// </summary>
            [Description("FFTAnalyzeType_CrossPower")]
            CrossPower = 7,

            /// <summary>
            /// 伝達関数:
            /// </summary>
            [Description("FFTAnalyzeType_TransferFunction_")]
            TransferFunction = 8,

            /// <summary>
            /// コヒーレンス関数:
            /// </summary>
            [Description("FFTAnalyzeType_Coherence")]
            Coherence = 9,
        }

        /// <summary>
        /// Numeric values arrive by cast from UICommandSetting, and names are written by SaveFile.
        /// Analyze drives most dependent state, including axis options, axis coercion, units,
        /// Ch2Enabled and the averaging flags.
        /// </summary>
        private AnalyzeType _Analyze;
        /// <summary>
        /// 解析方法
        /// </summary>
        public AnalyzeType Analyze
        {
            get { return _Analyze; }
            set
            {
                // Reassigning the current analysis does nothing, so the coercion below runs only
                // on a real change. This is why LoadFile and InitializeData also set XAxis and
                // YAxis explicitly.
                if (_Analyze != value)
                {
                    // pre holds the outgoing analysis for UpdateYAxis, which treats leaving
                    // Coherence as a special case. It has to be read before SetProperty overwrites
                    // the field.
                    AnalyzeType pre = Analyze;
                    SetProperty(ref _Analyze, value);
                    // The order matters. The enable flags are set first, then XAxis is coerced,
                    // which recomputes resolution and range texts. The units and average flags
                    // come last, so they see the final XAxis and YAxis values. The range value
                    // text is rebuilt after the X unit, since the XAxis setter used the old unit.
                    UpdateXAxisEnabled();
                    UpdateXAxis();
                    UpdateYAxisEnabled();
                    // Passing pre lets the Y coercion tell two moves apart. Coherence to Linear
                    // turns LinAmp into LogAmp, while RMS to Linear keeps LinAmp.
                    UpdateYAxis(pre);
                    UpdateXAxisUnit();
                    UpdateRangeValueText();
                    UpdateYAxisUnit();
                    UpdateCh2Enabled();
                    // This call is needed even after UpdateYAxis, because the YAxis setter
                    // refreshes averaging flags only when YAxis actually changes. Going from Power
                    // to Coherence with YAxis already LinAmp leaves YAxis alone but must still
                    // clear FAPeakHoldEnabel.
                    UpdateAVGEnable();
                }
            }
        }

        /// <summary>
        /// X軸種別
        /// </summary>
        public enum XAxisType
        {
            /// <summary>
            /// 時間:
            /// </summary>
            Time = 0,

            /// <summary>
            /// 線形軸(Hz):
            /// </summary>
            LinearHz = 1,

            /// <summary>
            /// 対数軸(Hz):
            /// </summary>
            LogHz = 2,

            /// <summary>
            /// 倍周期:
            /// </summary>
            Oct = 3,

            /// <summary>
            /// 1/3倍周期
            /// </summary>
            OneThirdOct = 4,
        }

        /// <summary>
        /// Numeric values come from UICommandSetting by cast. The axis type decides whether
        /// Resolution is a sample period or a frequency bin width, and how many plot points
        /// GetPlotNum reports.
        /// </summary>
        private XAxisType _XAxis;
        /// <summary>
        /// X軸種別
        /// </summary>
        public XAxisType XAxis
        {
            get { return _XAxis; }
            set
            {
                if (_XAxis != value)
                {
                    SetProperty(ref _XAxis, value);
                    // Resolution switches formula with the axis, so both it and the two range
                    // texts are rebuilt on every change.
                    UpdateResolution();
                    // The range label is chosen here, and only the Time axis uses the time-length
                    // label.
                    UpdateRangeText();
                    UpdateRangeValueText();
                }
            }
        }

        /// <summary>
        /// Y軸種別
        /// </summary>
        public enum YAxisType
        {
            /// <summary>
            /// 線形絶対値:
            /// </summary>
            LinMag = 0,

            /// <summary>
            /// 線形実部:
            /// </summary>
            LinRel = 1,

            /// <summary>
            /// 線形虚部:
            /// </summary>
            LinImg = 2,

            /// <summary>
            /// 線形振幅:
            /// </summary>
            LinAmp = 3,

            /// <summary>
            /// 対数振幅:
            /// </summary>
            LogAmp = 4,

            /// <summary>
            /// 位相:
            /// </summary>
            Phase = 5
        }

        /// <summary>
        /// Numeric values come from UICommandSetting by cast. YAxis feeds the unit string, the
        /// averaging flags and GetIsPerformedAveraging.
        /// </summary>
        private YAxisType _YAxis;
        /// <summary>
        /// Y軸種別
        /// </summary>
        public YAxisType YAxis
        {
            get { return _YAxis; }
            set
            {
                if (_YAxis != value)
                {
                    SetProperty(ref _YAxis, value);
                    // UpdateYAxisUnit keeps the previous string for pairs it does not list, such
                    // as LinMag under a frequency analysis, so the unit can lag behind an unusual
                    // YAxis value.
                    UpdateYAxisUnit();
                    // Averaging availability depends mainly on YAxis. Changing it here may leave
                    // AVG holding a choice that is no longer offered.
                    UpdateAVGEnable();
                }
            }
        }

        private bool _ManualScale;
        /// <summary>
        /// 手動スケーリング
        /// </summary>
        public bool ManualScale
        {
            get { return _ManualScale; }
            set
            {
                SetProperty(ref _ManualScale, value);
                // The limit fields become editable only when manual scaling is on and Mode is not
                // 2.
                UpdateManualScaleLimitEnabled();
            }
        }

        /// <summary>
        /// No check relates the two limits. Either can be set on its own and in any order,
        /// including an upper value below the lower one.
        /// </summary>
        private float _ManualScaleUpperLimit = 1.0f;
        /// <summary>
        /// 手動スケーリングの上限値
        /// </summary>
        public float ManualScaleUpperLimit
        {
            get { return _ManualScaleUpperLimit; }
            set { SetProperty(ref _ManualScaleUpperLimit, value); }
        }

        private float _ManualScaleLowerLimit = -1.0f;
        /// <summary>
        /// 手動スケーリングの下限値
        /// </summary>
        public float ManualScaleLowerLimit
        {
            get { return _ManualScaleLowerLimit; }
            set { SetProperty(ref _ManualScaleLowerLimit, value); }
        }

        #endregion // 解析設定

        #region CH表示用変数
        /// <summary>
        /// チャンネルの色情報
        /// </summary>
        private SolidColorBrush _ChColor;
        /// <summary>
        /// チャンネルの色情報
        /// </summary>
        public SolidColorBrush ChColor
        {
            get { return _ChColor; }
            set { SetProperty(ref _ChColor, value); }
        }
        #endregion // CH表示用変数

        #region 解析設定(CH1)
        /// <summary>
        /// CH1 チャンネル番号
        /// </summary>
        public int Ch1SlotNo { get; set; }

        /// <summary>
        /// Ch1 is the reference channel: its unit feeds YAxisUnitString and its colour index feeds
        /// ChColor. While assigned, this instance listens to its PropertyChanged.
        /// </summary>
        private Channel _Ch1;
        /// <summary>
        /// チャンネル情報
        /// </summary>
        public Channel Ch1
        {
            get { return _Ch1; }
            set
            {
                if (_Ch1 != value)
                {
                    // Unsubscribing the outgoing channel first stops its later colour or unit
                    // edits from changing this setting.
                    if (_Ch1 != null) _Ch1.PropertyChanged -= _Ch1_PropertyChanged;
                    _Ch1 = value;
                    // The number text reads Ch1SlotNo, which has no setter logic. LoadFile and
                    // UICommandSetting therefore assign Ch1SlotNo before Ch1; the other order
                    // would show the old slot in the text.
                    UpdateCh1NumberText();
                    UpdateCh1NameText();
                    // With a null channel the Y unit is blanked, and otherwise it is rebuilt from
                    // the new channel's unit text.
                    UpdateYAxisUnit();
                    UpdateChColor();
                    if (_Ch1 != null)
                    {
                        // Only a non-null channel is subscribed, and the matching removal happens
                        // on the next assignment.
                        _Ch1.PropertyChanged += _Ch1_PropertyChanged;
                    }
                    // The field is written directly rather than through SetProperty, so the change
                    // is announced by hand, after the dependent texts, unit and colour are already
                    // current.
                    RaisePropertyChanged("Ch1");
                }
            }
        }

        /// <summary>
        /// The not-set constant is what UpdateCh1NumberText restores whenever Ch1 becomes null.
        /// </summary>
        private string _Ch1NumberText = Constant.FftChNumberTextNotSet;
        /// <summary>
        /// チャンネル番号
        /// </summary>
        public string Ch1NumberText
        {
            get { return _Ch1NumberText; }
            set
            {
                SetProperty(ref _Ch1NumberText, value);
            }
        }

        private string _Ch1NameText = Constant.FftChNameTextNotSet;
        /// <summary>
        /// Ch1 チャンネル名
        /// </summary>
        public string Ch1NameText
        {
            get { return _Ch1NameText; }
            set
            {
                SetProperty(ref _Ch1NameText, value);
            }
        }

        #endregion

        #region 解析設定(CH2)

        /// <summary>
        /// CH2 チャンネル番号
        /// </summary>
        public int Ch2SlotNo { get; set; }

        /// <summary>
        /// Unlike Ch1, Ch2 feeds only its number and name texts. There is no event subscription,
        /// and neither unit nor colour depends on it.
        /// </summary>
        private Channel _Ch2;
        /// <summary>
        /// チャンネル情報
        /// </summary>
        public Channel Ch2
        {
            get { return _Ch2; }
            set
            {
                // Assigning the same object does nothing, so a slot-number change alone does not
                // refresh Ch2NumberText.
                if (_Ch2 != value)
                {
                    _Ch2 = value;
                    UpdateCh2NumberText();
                    UpdateCh2NameText();
                    RaisePropertyChanged("Ch2");
                }
            }
        }

        private string _Ch2NumberText = Constant.FftChNumberTextNotSet;
        /// <summary>
        /// チャンネル番号
        /// </summary>
        public string Ch2NumberText
        {
            get { return _Ch2NumberText; }
            set
            {
                SetProperty(ref _Ch2NumberText, value);
            }
        }

        private string _Ch2NameText = Constant.FftChNameTextNotSet;
        /// <summary>
        /// Ch2 チャンネル名
        /// </summary>
        public string Ch2NameText
        {
            get { return _Ch2NameText; }
            set
            {
                SetProperty(ref _Ch2NameText, value);
            }
        }

        /// <summary>
        /// ピーク値演算
        /// </summary>
        public enum PeakType
        {
            /// <summary>
            /// グローバルマックス:
            /// </summary>
            [Description("FFTPeakType_GlobalMaximum_")]
            GlobalMaximum = 0,

            /// <summary>
            /// ローカルマックス:
            /// </summary>
            [Description("FFTPeakType_LocalMaximum_")]
            LocalMaximum = 1,
        }

        /// <summary>
        /// UICommandSetting sets Peak by casting its last parameter, and SaveFile stores it by
        /// name.
        /// </summary>
        private PeakType _Peak;
        /// <summary>
        /// ピーク値演算
        /// </summary>
        public PeakType Peak
        {
            get { return _Peak; }
            set { SetProperty(ref _Peak, value); }
        }
        #endregion // 解析設定(CH2)

        #region 解析設定(+α)

        /// <summary>
        /// The initial text is the time-length resource, matching the initial Time axis. This
        /// lookup runs for every new instance, including the ones Initialize and DeepCopy create.
        /// </summary>
        private string _RangeText = ResourceLoader.GetForViewIndependentUse().GetString("FFTRange_TimeLength");

        /// <summary>
        /// 範囲のテキスト
        /// </summary>
        public string RangeText
        {
            get { return _RangeText; }
            set { SetProperty(ref _RangeText, value); }
        }

        /// <summary>
        /// The value text has the form range(resolution). "0(0)" matches the zero Resolution of an
        /// instance whose recomputing setters have not run.
        /// </summary>
        private string _RangeValueText = "0(0)";
        /// <summary>
        /// 範囲の値のテキスト
        /// </summary>
        public string RangeValueText
        {
            get { return _RangeValueText; }
            set { SetProperty(ref _RangeValueText, value); }
        }

        /// <summary>
        /// The field is public too, and writing it directly skips the Resolution and range-text
        /// recomputation that the property performs.
        /// </summary>
        public long _SamplingTimeNs;
        /// <summary>
        /// サンプリング時間(ns)
        /// </summary>
        public long SamplingTimeNs
        {
            get { return _SamplingTimeNs; }
            set
            {
                // No PropertyChanged is raised for the sampling time itself. Bindings see the
                // change only through RangeValueText.
                _SamplingTimeNs = value;
                UpdateResolution();
                UpdateRangeValueText();
            }
        }

        /// <summary>
        /// Resolution has no change notification and is kept current only by UpdateResolution. It
        /// is in seconds per sample on the Time axis and hertz per bin otherwise, and DeepCopy and
        /// Initialize also assign it directly.
        /// </summary>
        public double Resolution { get; set; }

        /// <summary>
        /// "s" matches the initial TimeAxis analysis. UpdateXAxisUnit switches it to "Hz" for every
        /// other analysis.
        /// </summary>
        private string _XAxisUnitString = "s";

        /// <summary>
        /// FFT X軸単位
        /// </summary>
        public string XAxisUnitString
        {
            get { return _XAxisUnitString; }
            set
            {
                SetProperty(ref _XAxisUnitString, value);
            }
        }

        /// <summary>
        /// The string stays null until UpdateYAxisUnit first runs, through Ch1, Analyze or YAxis
        /// changes.
        /// </summary>
        private string _YAxisUnitString;

        /// <summary>
        /// FFT Y軸単位
        /// </summary>
        public string YAxisUnitString
        {
            get { return _YAxisUnitString; }
            set
            {
                SetProperty(ref _YAxisUnitString, value);
            }
        }

        // 以前のバージョンと合わせるため、FFTの座標軸設定に関する変数名はDataGridの記述に合わせて残しておく
        // (例：TimeEnableなど)

        private bool _NumAdditionsEnabled;
        /// <summary>
        /// NumAdditionsEnabled [bool]
        /// ConnectViewで使用。
        /// NumAdditions指定可能かの判定に使用する。
        /// </summary>
        public bool NumAdditionsEnabled
        {
            get { return _NumAdditionsEnabled; }
            set { SetProperty(ref _NumAdditionsEnabled, value); }
        }

        /// <summary>
        /// These four initial flags equal what UpdateAVGEnable gives for LinMag, the starting Y
        /// axis, so the initial averaging options are time averaging only.
        /// </summary>
        private bool _TASimpleAverageEnable = true;
        public bool TASimpleAverageEnable
        {
            get { return _TASimpleAverageEnable; }
            set { SetProperty(ref _TASimpleAverageEnable, value); }
        }

        private bool _FASimpleAverageEnable = false;
        public bool FASimpleAverageEnable
        {
            get { return _FASimpleAverageEnable; }
            set { SetProperty(ref _FASimpleAverageEnable, value); }
        }

        private bool _FAExponentiallyWeightedAverageEnable;
        public bool FAExponentiallyWeightedAverageEnable
        {
            get { return _FAExponentiallyWeightedAverageEnable; }
            set { SetProperty(ref _FAExponentiallyWeightedAverageEnable, value); }
        }

        private bool _FAPeakHoldEnabel;
        public bool FAPeakHoldEnabel
        {
            get { return _FAPeakHoldEnabel; }
            set { SetProperty(ref _FAPeakHoldEnabel, value); }
        }

        /// <summary>
        /// The X and Y option flags start with only Time and LinMag on. This is the same result
        /// UpdateXAxisEnabled and UpdateYAxisEnabled give for TimeAxis, which the initial Analyze
        /// never passes through its setter to compute.
        /// </summary>
        private bool _TimeEnable = true;

        public bool TimeEnable
        {
            get { return _TimeEnable; }
            set { SetProperty(ref _TimeEnable, value); }
        }

        private bool _LinearHzEnable;

        public bool LinearHzEnable
        {
            get { return _LinearHzEnable; }
            set { SetProperty(ref _LinearHzEnable, value); }
        }

        private bool _LogHzEnable;

        public bool LogHzEnable
        {
            get { return _LogHzEnable; }
            set { SetProperty(ref _LogHzEnable, value); }
        }

        private bool _OctEnable;

        public bool OctEnable
        {
            get { return _OctEnable; }
            set { SetProperty(ref _OctEnable, value); }
        }

        private bool _OneThirdOctEnable;
        public bool OneThirdOctEnable
        {
            get { return _OneThirdOctEnable; }
            set { SetProperty(ref _OneThirdOctEnable, value); }
        }

        private bool _LinMagEnable = true;

        public bool LinMagEnable
        {
            get { return _LinMagEnable; }
            set { SetProperty(ref _LinMagEnable, value); }
        }

        private bool _LinRelEnable;

        public bool LinRelEnable
        {
            get { return _LinRelEnable; }
            set { SetProperty(ref _LinRelEnable, value); }
        }

        private bool _LinImgEnable;

        public bool LinImgEnable
        {
            get { return _LinImgEnable; }
            set { SetProperty(ref _LinImgEnable, value); }
        }

        private bool _LinAmpEnable;

        public bool LinAmpEnable
        {
            get { return _LinAmpEnable; }
            set { SetProperty(ref _LinAmpEnable, value); }
        }

        private bool _LogAmpEnable;

        public bool LogAmpEnable
        {
            get { return _LogAmpEnable; }
            set { SetProperty(ref _LogAmpEnable, value); }
        }

        private bool _PhaseEnable;

        public bool PhaseEnable
        {
            get { return _PhaseEnable; }
            set { SetProperty(ref _PhaseEnable, value); }
        }

        /// <summary>
        /// Starts false, matching the initial ManualScale of false.
        /// </summary>
        private bool _ManualScaleLimitEnabled;
        public bool ManualScaleLimitEnabled
        {
            get { return _ManualScaleLimitEnabled; }
            set { SetProperty(ref _ManualScaleLimitEnabled, value); }
        }

        /// <summary>
        /// Starts false, as UpdateCh2Enabled would give for the initial TimeAxis analysis.
        /// </summary>
        private bool _Ch2Enabled;

        public bool Ch2Enabled
        {
            get { return _Ch2Enabled; }
            set { SetProperty(ref _Ch2Enabled, value); }
        }

        #endregion // 解析設定(+α)

        /// <summary>
        /// 実行可能かどうかを返す
        /// </summary>
        /// <returns>実行可能かどうか</returns>
        public bool SettingEnable()
        {
            // Every analysis needs a non-null, active Ch1.
            if(Ch1 == null || Ch1.Active == false) { return false; }
            // Only these three two-channel analyses require an active Ch2; they are the same ones
            // for which UpdateCh2Enabled turns Ch2Enabled on. For the others, Ch2 may be null or
            // inactive.
            if (Analyze == AnalyzeType.CrossPower || Analyze == AnalyzeType.TransferFunction || Analyze == AnalyzeType.Coherence)
            {
                if (Ch2 == null || Ch2.Active == false) { return false; }
            }
            return true;
        }

        /// <summary>
        /// SystemStateをファイルに保存するための関数
        /// </summary>
        /// <param name="sb">・・・</param>
        /// <param name="index">・・・</param>
        /// <param name="slots">・・・</param>
        public void SaveFile(StringBuilder sb, int index, Slot[] slots)
        {
            // Any exception, such as a slot number outside slots, is swallowed. Whatever was
            // appended before the failure stays in sb, so the section can end early.
            try
            {
                // Enums are written by member name and numbers through ToString. LoadFile reads
                // the same keys back, including the singular NumAddition.
                sb.Append("[Setting" + index + "]\n")
                    .Append("NumGraphDisplay=" + NumGraphDisplay.ToString() + "\n")
                    .Append("SamplingPoints=" + SamplingPoints.ToString() + "\n")
                    .Append("Window=" + Window.ToString() + "\n")
                    .Append("AVG=" + AVG.ToString() + "\n")
                    .Append("NumAddition=" + NumAdditions.ToString() + "\n")
                    .Append("Analyze=" + Analyze.ToString() + "\n")
                    .Append("XAxis=" + XAxis.ToString() + "\n")
                    .Append("YAxis=" + YAxis.ToString() + "\n")
                    .Append("ManualScale=" + ManualScale.ToString() + "\n")
                    .Append("ManualScaleUpperLimit=" + ManualScaleUpperLimit.ToString() + "\n")
                    .Append("ManualScaleLowerLimit=" + ManualScaleLowerLimit.ToString() + "\n")
                    .Append("Ch1SlotNo=" + Ch1SlotNo.ToString() + "\n");
                string chNo;
                string moduleType;
                // A missing channel is written as ChNo -1 and ModuleType 0. LoadFile's chNo >= 0
                // test turns that back into a null channel.
                if (Ch1 == null)
                {
                    chNo = "-1";
                    moduleType = "0";
                }
                else
                {
                    // Channel.No is stored unchanged, and LoadFile later uses it as a zero-based
                    // index into Module.Channels.
                    chNo = Ch1.No.ToString();
                    // Slot numbers are 1-based, so slot n lives at slots[n - 1]. A Ch1SlotNo of 0
                    // with a non-null channel throws here and ends the save.
                    moduleType = slots[Ch1SlotNo - 1].Module.Type.ToString();
                }
                sb.Append("Ch1ChNo=" + chNo + "\n")
                    .Append("Ch1ModuleType=" + moduleType + "\n")
                    .Append("Ch2SlotNo=" + Ch2SlotNo.ToString() + "\n");
                if (Ch2 == null)
                {
                    chNo = "-1";
                    moduleType = "0";
                }
                else
                {
                    chNo = Ch2.No.ToString();
                    moduleType = slots[Ch2SlotNo - 1].Module.Type.ToString();
                }
                sb.Append("Ch2ChNo=" + chNo + "\n")
                    .Append("Ch2ModuleType=" + moduleType + "\n")
                    .Append("Peak=" + Peak.ToString() + "\n");
            }
            catch
            {
            }
        }

        /// <summary>
        /// プロファイルファイルからFFT設定を読み込む
        /// </summary>
        /// <param name="file">対象のプロファイルファイル</param>
        /// <param name="index">・・・</param>
        /// <param name="slots">・・・</param>
        public void LoadFile(Profile file, int index, Slot[] slots)
        {
            // Each key goes through its property setter, so flags and texts follow. Analyze is set
            // before XAxis and YAxis, so the saved axes replace whatever its coercion chose.
            try
            {
                string section = "Setting" + index;
                // Enum.Parse throws on an unknown name. The catch then abandons the rest of the
                // section, and later keys keep their previous values.
                NumGraphDisplay = (NumGraphDisplayed)Enum.Parse(typeof(NumGraphDisplayed), file.GetProfileStringValue(section, "NumGraphDisplay", NumGraphDisplayed.One.ToString()));
                // Missing keys fall back to the literal defaults given here, which match
                // InitializeData.
                SamplingPoints = file.GetProfileIntValue(section, "SamplingPoints", 10000);
                Window = (WindowType)Enum.Parse(typeof(WindowType), file.GetProfileStringValue(section, "Window", WindowType.None.ToString()));
                AVG = (AVGType)Enum.Parse(typeof(AVGType), file.GetProfileStringValue(section, "AVG", AVGType.None.ToString()));
                NumAdditions = file.GetProfileIntValue(section, "NumAddition", 1);
                Analyze = (AnalyzeType)Enum.Parse(typeof(AnalyzeType), file.GetProfileStringValue(section, "Analyze", AnalyzeType.TimeAxis.ToString()));
                XAxis = (XAxisType)Enum.Parse(typeof(XAxisType), file.GetProfileStringValue(section, "XAxis", XAxisType.Time.ToString()));
                YAxis = (YAxisType)Enum.Parse(typeof(YAxisType), file.GetProfileStringValue(section, "YAxis", YAxisType.LinMag.ToString()));
                ManualScale = file.GetProfileBoolValue(section, "ManualScale", false);
                ManualScaleUpperLimit = file.GetProfileFloatValue(section, "ManualScaleUpperLimit", 1.0f);
                ManualScaleLowerLimit = file.GetProfileFloatValue(section, "ManualScaleLowerLimit", -1.0f);
                int moduleType = file.GetProfileIntValue(section, "Ch1ModuleType", 0);
                int slotNo = file.GetProfileIntValue(section, "Ch1SlotNo", 0);
                int chNo = file.GetProfileIntValue(section, "Ch1ChNo", -1);
                // A channel is restored only when the slot number is positive, the slot holds a
                // module of the saved type, and the module has more than chNo channels. For
                // example, Ch1SlotNo=2, Ch1ChNo=0 with a matching type gives
                // slots[1].Module.Channels[0], while a slot number beyond slots.Length throws and
                // stops loading.
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo && slots[slotNo - 1].Module.Type == moduleType)
                {
                    // The slot is set first so the Ch1 setter builds its number text from the
                    // restored slot.
                    Ch1SlotNo = slotNo;
                    Ch1 = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    // A failed match clears both values, which also resets the Ch1 texts, blanks
                    // the Y unit and makes ChColor transparent.
                    Ch1SlotNo = 0;
                    Ch1 = null;
                }
                // The same variables are reused for Ch2, with the same matching rules.
                moduleType = file.GetProfileIntValue(section, "Ch2ModuleType", 0);
                slotNo = file.GetProfileIntValue(section, "Ch2SlotNo", 0);
                chNo = file.GetProfileIntValue(section, "Ch2ChNo", -1);

                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo && slots[slotNo - 1].Module.Type == moduleType)
                {
                    Ch2SlotNo = slotNo;
                    Ch2 = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    Ch2SlotNo = 0;
                    Ch2 = null;
                }
                // Peak is read last, so any earlier parse failure also leaves Peak unchanged.
                Peak = (PeakType)Enum.Parse(typeof(PeakType), file.GetProfileStringValue(section, "Peak", PeakType.GlobalMaximum.ToString()));


            }
            catch
            {
            }
        }

        /// <summary>
        /// 初期情報へ戻す
        /// </summary>
        public void InitializeData()
        {
            // Defaults are applied through the setters so the flags and texts follow. Because the
            // Analyze setter does nothing when the value is already TimeAxis, XAxis and YAxis are
            // reset explicitly too. Mode, SamplingTimeNs and Dispatcher are left as they are.
            NumGraphDisplay = NumGraphDisplayed.One;
            SamplingPoints = 10000;
            Window = WindowType.None;
            AVG = AVGType.None;
            NumAdditions = 1;
            Analyze = AnalyzeType.TimeAxis;
            XAxis = XAxisType.Time;
            YAxis = YAxisType.LinMag;
            ManualScale = false;
            ManualScaleUpperLimit = 1.0f;
            ManualScaleLowerLimit = -1.0f;
            Ch1SlotNo = 0;
            // Clearing Ch1 also detaches this setting from that channel's events.
            Ch1 = null;
            Ch2SlotNo = 0;
            Ch2 = null;
            Peak = PeakType.GlobalMaximum;
        }

        /// <summary>
        /// FFT設定を初期化する
        /// </summary>
        public void Initialize()
        {
            // A fresh instance is the source of defaults, so the values follow its field
            // initializers. Analyze, Mode, Dispatcher and XAxisUnitString are not copied from it.
            FFTSetting fft = new FFTSetting();
            AVG = fft.AVG;
            Ch1SlotNo = fft.Ch1SlotNo;
            Ch2SlotNo = fft.Ch2SlotNo;
            ManualScale = fft.ManualScale;
            ManualScaleLowerLimit = fft.ManualScaleLowerLimit;
            ManualScaleUpperLimit = fft.ManualScaleUpperLimit;
            NumAdditions = fft.NumAdditions;
            NumGraphDisplay = fft.NumGraphDisplay;
            Peak = fft.Peak;
            SamplingPoints = fft.SamplingPoints;
            Window = fft.Window;
            XAxis = fft.XAxis;
            YAxis = fft.YAxis;
            // The fresh instance has no channels, so both end up null, which resets the channel
            // texts, the Y unit and the colour.
            Ch1 = (Channel)fft.Ch1?.Clone();
            Ch2 = (Channel)fft.Ch2?.Clone();
            // This setter recomputes Resolution and the value text. The two lines after it then
            // overwrite them with the fresh instance's untouched values, 0 and "0(0)".
            SamplingTimeNs = fft.SamplingTimeNs;
            Resolution = fft.Resolution;
            RangeText = fft.RangeText;
            RangeValueText = fft.RangeValueText;
            YAxisUnitString = fft.YAxisUnitString;
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy: the channels, brush and dispatcher are the
            // same objects as the original's. The Ch1 event subscription still points at the
            // original instance, so channel edits do not update the clone's colour or unit.
            return MemberwiseClone();
        }

        /// <summary>
        /// FFTSettingクラスに対しDeepCopyを実施する
        /// </summary>
        /// <returns></returns>
        public object DeepCopy()
        {
            FFTSetting setting = new FFTSetting();
            // Dispatcher is copied first, because the copy's Ch1 handler needs it whenever that
            // channel raises UnitText.
            setting.Dispatcher = this.Dispatcher;
            // Analyze goes first. Its coercion of XAxis and YAxis is replaced by the explicit
            // copies below, and its enable flags and unit strings are recomputed rather than
            // copied.
            setting.Analyze = Analyze;
            setting.AVG = AVG;
            setting.Ch1SlotNo = Ch1SlotNo;
            setting.Ch2SlotNo = Ch2SlotNo;
            setting.ManualScale = ManualScale;
            setting.ManualScaleLowerLimit = ManualScaleLowerLimit;
            setting.ManualScaleUpperLimit = ManualScaleUpperLimit;
            // NumAdditions passes through the 1..10 filter again, which any value already stored
            // here satisfies.
            setting.NumAdditions = NumAdditions;
            setting.NumGraphDisplay = NumGraphDisplay;
            setting.Peak = Peak;
            setting.SamplingPoints = SamplingPoints;
            setting.Window = Window;
            setting.XAxis = XAxis;
            setting.YAxis = YAxis;
            // Channels go through Channel.Clone, and the copy subscribes to whatever object that
            // returns rather than to the original's channel.
            setting.Ch1 = (Channel)Ch1?.Clone();
            setting.Ch2 = (Channel)Ch2?.Clone();
            // The derived values are assigned last. This makes them equal the original's even
            // though the setters above recomputed them; Mode is not carried over.
            setting.SamplingTimeNs = SamplingTimeNs;
            setting.Resolution = Resolution;
            setting.RangeText = RangeText;
            setting.RangeValueText = RangeValueText;
            setting.YAxisUnitString = YAxisUnitString;

            return setting;
        }

        /// <summary>
        /// チャートの縦方向区間設定
        /// </summary>
        /// <returns>縦方向区間</returns>
        public int GetChartHDiv()
        {
            NumGraphDisplayed ngd = NumGraphDisplay;
            // Only Two selects the half-size constant. Any other value, including an unnamed one
            // cast in by UICommandSetting, gets the full-size division.
            if (ngd == NumGraphDisplayed.Two) return Constant.FftHalfChartHDiv;
            return Constant.FftChartHDiv;
        }

        /// <summary>
        /// チャートの横方向区間設定
        /// </summary>
        /// <returns>横方向区間</returns>
        public int GetChartVDiv()
        {
            NumGraphDisplayed ngd = NumGraphDisplay;
            // The same rule as the horizontal divisions applies: Two halves and everything else is
            // full size.
            if (ngd == NumGraphDisplayed.Two) return Constant.FftHalfChartVDiv;
            return Constant.FftChartVDiv;
        }

        /// <summary>
        /// チャートの横幅を取得する（レイアウト確定後にしか設定されない場合がある値）
        /// </summary>
        /// <returns>横幅</returns>
        public int GetChartWidth()
        {
            NumGraphDisplayed ngd = NumGraphDisplay;
            // The width constants follow the same Two-versus-other choice.
            if (ngd == NumGraphDisplayed.Two) return Constant.FftHalfChartWidth;
            return Constant.FftChartWidth;
        }

        /// <summary>
        /// チャートの縦幅を取得する（レイアウト確定後にしか設定されない場合がある値）
        /// </summary>
        /// <returns>縦幅</returns>
        public int GetChartHeight()
        {
            NumGraphDisplayed ngd = NumGraphDisplay;
            // The height constants follow the same Two-versus-other choice.
            if (ngd == NumGraphDisplayed.Two) return Constant.FftHalfChartHeight;
            return Constant.FftChartHeight;
        }

        /// <summary>
        /// グラフ点数を取得する
        /// FFT結果を格納するArrayのサイズ設定用
        /// </summary>
        /// <returns>グラフ点数</returns>
        public int GetPlotNum()
        {
            switch (XAxis)
            {
                case XAxisType.Time:
                    // A time plot has one point per sample.
                    return SamplingPoints;
                case XAxisType.LinearHz:
                case XAxisType.LogHz:
                    // Frequency axes cover SamplingPoints / FftFrequencyRangeCofficient bins, plus
                    // one so both end points are included. The cast truncates any fractional
                    // quotient.
                    return (int)(SamplingPoints / Constant.FftFrequencyRangeCofficient) + 1;
                case XAxisType.Oct:
                    // The band count is Item2 from GetOctaveRange. Resolution is the lower bound,
                    // so only bands wider than three bins qualify, and the upper bound is the same
                    // frequency span RangeValueText shows.
                    return (int)(GetOctaveRange(Resolution, Resolution * (SamplingPoints) / Constant.FftFrequencyRangeCofficient).Item2);
                case XAxisType.OneThirdOct:
                    return (int)(GetOneThirdOctaveRange(Resolution, Resolution * (SamplingPoints) / Constant.FftFrequencyRangeCofficient).Item2);
                default:
                    // -1 is returned for XAxis values outside the enum, such as an unchecked cast
                    // from a command.
                    return -1;
            }
        }

        /// <summary>
        /// オクターブの配列について、引数の最小周波数録と最大周波数録を含む要素番号と要素数のタプルを返却する
        /// FFT解析結果のインデックスの補正用
        /// </summary>
        /// <param name="minHz"></param>
        /// <param name="maxHz"></param>
        /// <returns></returns>
        public (int, int) GetOctaveRange(double minHz, double maxHz)
        {
            // -1 means not yet found for either index.
            int head = -1;
            int foot = -1;
            // i stops at Length - 2 so that EdgeFreq[i + 1] stays in range. Band i is the interval
            // between EdgeFreq[i] and EdgeFreq[i + 1].
            for (int i = 1; i < EdgeFreq.Length - 1; i++)
            {
                // The first edge above minHz whose band below it is wider than three times minHz
                // makes that lower band the head. With minHz 0.1 the widths 0.0887 at i 11 and
                // 0.177 at i 12 fail, and 0.353 at i 13 passes, so head becomes 12.
                if (head == -1 && minHz < EdgeFreq[i] && minHz * 3 < (EdgeFreq[i] - EdgeFreq[i - 1])) { head = i - 1; }
                // The loop ends at the first band whose upper edge exceeds maxHz. With maxHz 500,
                // EdgeFreq[23] is 707.945, so foot becomes 22.
                if (maxHz < EdgeFreq[i + 1]) { foot = i; break; }
            }
            // The count includes both ends, so the example gives (12, 11). If the loop breaks
            // before the head test has passed, head stays -1 and the count becomes foot + 2.
            int num = foot - head + 1;
            return (head, num);
        }

        /// <summary>
        /// 1/3オクターブの配列について、引数の最小周波数録と最大周波数録を含む要素番号と要素数のタプルを返却する
        /// FFT解析結果のインデックスの補正用
        /// </summary>
        /// <param name="minHz"></param>
        /// <param name="maxHz"></param>
        /// <returns></returns>
        public (int, int) GetOneThirdOctaveRange(double minHz, double maxHz)
        {
            int head = -1;
            int foot = -1;
            // The search is the same as in GetOctaveRange, over the finer table.
            for (int i = 1; i < EdgeFreq_OneThird.Length - 1; i++)
            {
                // With minHz 0.1, widths stay at or below 0.3 until i reaches 39 (1.77828 -
                // 1.41254 = 0.366), so head becomes 38.
                if (head == -1 && minHz < EdgeFreq_OneThird[i] && minHz * 3 < (EdgeFreq_OneThird[i] - EdgeFreq_OneThird[i - 1])) { head = i - 1; }
                // With maxHz 500, EdgeFreq_OneThird[64] = 562.341 is the first edge above it, so
                // foot becomes 63.
                if (maxHz < EdgeFreq_OneThird[i + 1]) { foot = i; break; }
            }
            // For the example this returns (38, 26).
            int num = foot - head + 1;
            return (head, num);
        }

        /// <summary>
        /// The table has 34 edges against 33 entries in CenterFreq, one more. Band i therefore runs
        /// from EdgeFreq[i] to EdgeFreq[i + 1] and lines up with CenterFreq[i].
        /// </summary>
        public static readonly float[] EdgeFreq = new float[] {
             8.91251e-05f, 0.000177828f, 0.000354812f, 0.000707946f, 0.00141253f, 0.00281838f, 0.00562341f, 0.0112201f,
             0.0223872f, 0.0446683f, 0.089125f, 0.177827f, 0.354813f, 0.707945f, 1.41253f, 2.81838f,
             5.62341f, 11.2201f, 22.3872f, 44.6683f, 89.125f, 177.827f, 354.813f, 707.945f,
             1412.53f, 2818.38f, 5623.41f, 11220.1f, 22387.2f, 44668.3f, 89125f, 177827f,
             354813f, 707945f,
        };

        /// <summary>
        /// 33 entries, one for each band between consecutive EdgeFreq values, in ascending order.
        /// </summary>
        public static readonly float[] CenterFreq = new float[] {
             0.000125f, 0.00025f, 0.0005f, 0.001f, 0.002f, 0.004f, 0.008f, 0.016f, 0.0315f, 0.063f,
             0.125f, 0.25f, 0.5f, 1f, 2f, 4f, 8f, 16f, 31.5f, 63f,
             125f, 250f, 500f, 1000f, 2000f, 4000f, 8000f, 16000f, 31500f, 63000f,
             125000f, 250000f, 500000f,
        };

        /// <summary>
        /// 95 ascending edges. The search in GetOneThirdOctaveRange relies on that order to stop at
        /// the first edge above maxHz.
        /// </summary>
        public static readonly float[] EdgeFreq_OneThird = new float[] {
             0.000223872f, 0.000281838f, 0.000354813f, 0.000446684f, 0.000562341f, 0.000707946f, 0.000891251f, 0.00112202f, 0.00141254f, 0.00177828f,
             0.00223872f, 0.00281838f, 0.00354813f, 0.00446684f, 0.00562341f, 0.00707946f, 0.00891251f, 0.0112202f, 0.0141254f, 0.0177828f,
             0.0223872f, 0.0281838f, 0.0354813f, 0.0446684f, 0.0562341f, 0.0707946f, 0.0891251f, 0.112202f, 0.141254f, 0.177828f,
             0.223872f, 0.281838f, 0.354813f, 0.446684f, 0.562341f, 0.707946f, 0.891251f, 1.12202f, 1.41254f, 1.77828f,
             2.23872f, 2.81838f, 3.54813f, 4.46684f, 5.62341f, 7.07946f, 8.91251f, 11.2202f, 14.1254f, 17.7828f,
             22.3872f, 28.1838f, 35.4813f, 44.6684f, 56.2341f, 70.7946f, 89.1251f, 112.202f, 141.254f, 177.828f,
             223.872f, 281.838f, 354.813f, 446.684f, 562.341f, 707.946f, 891.251f, 1122.02f, 1412.54f, 1778.28f,
             2238.72f, 2818.38f, 3548.13f, 4466.84f, 5623.41f, 7079.46f, 8912.51f, 11220.2f, 14125.4f, 17782.8f,
             22387.2f, 28183.8f, 35481.3f, 44668.4f, 56234.1f, 70794.6f, 89125.1f, 112201f, 141253f, 177827f,
             223872f, 281838f, 354813f, 446683f, 562341f,
        };

        /// <summary>
        /// 94 entries, one fewer than EdgeFreq_OneThird, so entry i matches the band between edges
        /// i and i + 1.
        /// </summary>
        public static readonly float[] CenterFreq_OneThird = new float[]
        {
             0.00025f, 0.000315f, 0.000400f, 0.000500f, 0.000630f, 0.000800f, 0.001000f, 0.001250f, 0.001600f, 0.002000f,
             0.002500f, 0.003150f,   0.004f,    0.005f,   0.0063f,    0.008f,     0.01f,   0.0125f,    0.016f,    0.02f,
             0.025f,    0.0315f,    0.04f,    0.05f,    0.063f,    0.08f,     0.1f,    0.125f,    0.16f,    0.2f,
             0.25f,    0.315f,     0.4f,    0.5f,   0.63f,    0.8f,     1.0f,    1.25f,    1.6f,    2.0f,
             2.5f,    3.15f,      4.0f,    5.0f,   6.3f,    8.0f,    10.0f,   12.5f,     16.0f,    20.0f,
             25.0f,    31.5f,      40.0f,    50.0f,   63.0f,    80.0f,    100.0f,   125.0f,     160.0f,    200.0f,
             250.0f,    315.0f,     400.0f,    500.0f,   630.0f,   800.0f,   1000.0f,   1250.0f,    1600.0f,  2000.0f,
             2500.0f,  3150.0f,    4000.0f,   5000.0f,  6300.0f,  8000.0f,  10000.0f, 12500.0f,  16000.0f, 20000.0f,
             25000.0f, 31500.0f,   40000.0f, 50000.0f, 63000.0f, 80000.0f, 100000.0f, 125000.0f, 160000.0f, 200000.0f,
             250000.0f, 315000.0f, 400000.0f, 500000.0f
        };

        #region ConnectView表示処理
        #endregion //ConnectView表示処理

        #region ResultView表示処理

        #region ColorCodeList関係

        /// <summary>
        /// チャンネルに対応する色情報をFFT設定に割当てる
        /// </summary>
        /// <param name="slots"></param>
        public void UpdateCh(Slot[] slots)
        {
            // Rebinds the channel to the object now at the same slot and zero-based index, for
            // instance after slots are rebuilt. Ch1SlotNo 3 with Ch1.No 1 becomes
            // slots[2].Module.Channels[1]. Any failed check clears the channel but leaves
            // Ch1SlotNo unchanged.
            if (slots == null || Ch1 == null || Ch1SlotNo < 1 || slots[Ch1SlotNo - 1] == null || Ch1.No < 0 || slots[Ch1SlotNo - 1].Module.ChannelNum <= Ch1.No)
            {
                Ch1 = null;
            }
            else
            {
                // Ch1.No is read from the old object before the setter swaps references. If the
                // slot still holds the same object, the setter does nothing.
                Ch1 = slots[Ch1SlotNo - 1].Module.Channels[Ch1.No];
            }
            // The same rebinding rules apply to Ch2, using Ch2SlotNo and the old Ch2.No.
            if (slots == null || Ch2 == null || Ch2SlotNo < 1 || slots[Ch2SlotNo - 1] == null || Ch2.No < 0 || slots[Ch2SlotNo - 1].Module.ChannelNum <= Ch2.No)
            {
                Ch2 = null;
            }
            else
            {
                Ch2 = slots[Ch2SlotNo - 1].Module.Channels[Ch2.No];
            }
        }

        #region UI-UICommandSetting

        /// <summary>
        /// FFT解析設定を変更する
        /// </summary>
        /// <param name="paramArray">FFT解析設定</param>
        /// <param name="slots">スロット番号</param>
        public void UICommandSetting(string[] paramArray, Slot[] slots)
        {
            // グラフ表示数
            if (Int32.TryParse(paramArray[0], out int numGraphDisplayState))
            {
                // paramArray needs at least 16 entries. Each entry is parsed on its own, and one
                // that does not parse leaves its setting unchanged. The graph count is cast
                // without a range check, and any value other than 1 is treated as one graph by the
                // GetChart methods.
                NumGraphDisplay = (NumGraphDisplayed)numGraphDisplayState;
            }
            // 解析ポイント数
            if (Int32.TryParse(paramArray[1], out int pointsState))
            {
                // Codes 0 to 3 select 1000, 2000, 5000 or 10000 points. Other codes leave
                // SamplingPoints and the derived texts unchanged.
                switch (pointsState)
                {
                    case 0: SamplingPoints = 1000; break;
                    case 1: SamplingPoints = 2000; break;
                    case 2: SamplingPoints = 5000; break;
                    case 3: SamplingPoints = 10000; break;
                    default: break;
                }
            }
            // 窓関数
            if (Int32.TryParse(paramArray[2], out int windowState))
            {
                // These codes do not follow the enum's numbering: code 0 is Hanning, while
                // WindowType.None has value 0.
                switch (windowState)
                {
                    case 0: Window = WindowType.Hanning; break;
                    case 1: Window = WindowType.Hamming; break;
                    case 2: Window = WindowType.None; break;
                    default: break;
                }
            }
            // アベレージ
            if (Int32.TryParse(paramArray[3], out int avgState))
            {
                // The cast is unchecked. An unnamed number makes GetIsPerformedAveraging return
                // false and still enables NumAdditions.
                AVG = (AVGType)avgState;
            }
            // 総取込数
            if (Int32.TryParse(paramArray[4], out int addNumState))
            {
                // The setter's 1..10 filter applies, so other counts are ignored.
                NumAdditions = addNumState;
            }
            // 解析スタイル
            if (Int32.TryParse(paramArray[5], out int analyzeState))
            {
                // The analysis is applied before the axis codes, so axes given in the same command
                // replace the coercion this change performs.
                Analyze = (AnalyzeType)analyzeState;
            }
            // X軸境界値
            if (Int32.TryParse(paramArray[6], out int xAxisState))
            {
                XAxis = (XAxisType)xAxisState;
            }
            // Y軸境界値
            if (Int32.TryParse(paramArray[7], out int yAxisState))
            {
                YAxis = (YAxisType)yAxisState;
            }
            // 手動スケーリング
            if (Int32.TryParse(paramArray[8], out int manualScaleState))
            {
                // Only the code 1 turns manual scaling on; any other integer turns it off.
                ManualScale = manualScaleState == 1;
            }
            // 上限値
            if (Single.TryParse(paramArray[9], out float upperLimit))
            {
                // Single.TryParse uses the current culture's number format, so the decimal
                // separator follows system settings.
                ManualScaleUpperLimit = upperLimit;
            }
            // 下限値
            if (Single.TryParse(paramArray[10], out float lowerLimit))
            {
                ManualScaleLowerLimit = lowerLimit;
            }
            // CH1 スロット番号
            if (Int32.TryParse(paramArray[11], out int ch1Slot) == false)
            {
                // -1 marks the slot as not given.
                ch1Slot = -1;
            }
            // CH1 番号
            int ch1No;
            if (paramArray[12] == "A")
            {
                // Channel numbers here are 1-based. The letters A to D stand for 1 to 4, digits
                // are taken as written, and anything else counts as not given.
                ch1No = 1;
            }
            else
            if (paramArray[12] == "B")
            {
                ch1No = 2;
            }
            else
            if (paramArray[12] == "C")
            {
                ch1No = 3;
            }
            else
            if (paramArray[12] == "D")
            {
                ch1No = 4;
            }
            else
            if (Int32.TryParse(paramArray[12], out ch1No) == false)
            {
                ch1No = -1;
            }
            // If either the slot or the number is given, the missing one falls back to the current
            // value. "2" with "B" selects slots[1].Module.Channels[1]. A fallback number needs Ch1
            // to be set already, and the slot must lie within slots.
            if (ch1Slot != -1 || ch1No != -1)
            {
                if (ch1Slot == -1) { ch1Slot = Ch1SlotNo; }
                // Ch1.No is zero-based, so adding one converts it to the 1-based form that is
                // reduced again below.
                if (ch1No == -1) { ch1No = Ch1.No + 1; }
                // The slot is assigned before the channel so the number text uses the new slot.
                Ch1SlotNo = ch1Slot;
                Ch1 = slots[ch1Slot - 1].Module.Channels[ch1No - 1];
            }
            // CH2 スロット番号
            if (Int32.TryParse(paramArray[13], out int ch2Slot) == false)
            {
                ch2Slot = -1;
            }
            // CH2 番号
            int ch2No;
            if (paramArray[14] == "A")
            {
                ch2No = 1;
            }
            else
            if (paramArray[14] == "B")
            {
                ch2No = 2;
            }
            else
            if (paramArray[14] == "C")
            {
                ch2No = 3;
            }
            else
            if (paramArray[14] == "D")
            {
                ch2No = 4;
            }
            else
            if (Int32.TryParse(paramArray[14], out ch2No) == false)
            {
                ch2No = -1;
            }
            // Ch2 follows the same rules, including the need for Ch2 to be set when only the slot
            // is given.
            if (ch2Slot != -1 || ch2No != -1)
            {
                if (ch2Slot == -1) { ch2Slot = Ch2SlotNo; }
                if (ch2No == -1) { ch2No = Ch2.No + 1; }
                Ch2SlotNo = ch2Slot;
                Ch2 = slots[ch2Slot - 1].Module.Channels[ch2No - 1];
            }
            // ピーク値演算
            if (Int32.TryParse(paramArray[15], out int peakState))
            {
                // The cast is unchecked, and SaveFile would write an unnamed value as its number,
                // which LoadFile's Enum.Parse also accepts.
                Peak = (PeakType)peakState;
            }
        }
        #endregion // ■ UI-UICommand命令

        private async void _Ch1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only colour and unit changes of the current Ch1 matter here; other property names
            // are ignored.
            switch (e.PropertyName)
            {
                case "ChannelColorIndex":
                    // The brush is rebuilt on whatever thread raised the event, with no
                    // dispatching.
                    UpdateChColor();
                    break;
                case "UnitText":
                    // The unit update is marshalled to the UI thread through Dispatcher, which
                    // must be set before Ch1 raises UnitText.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                    {
                        UpdateYAxisUnit();
                    }));
                    break;
            }
        }
        #endregion // #1ColorCodeList関係

        #region Update系
        /// <summary>
        /// ChannelのNotation表記を更新する
        /// </summary>
        private void UpdateCh1NumberText()
        {
            if (Ch1 == null)
            {
                Ch1NumberText = Constant.FftChNumberTextNotSet;
            }
            else
            {
                // The text is "S", the slot, "-CH" and the channel's view number, so slot 2 gives
                // "S2-CH" followed by ChNoForView. It reads Ch1SlotNo at the moment of the call.
                Ch1NumberText = "S" + Ch1SlotNo + "-CH" + Ch1.ChNoForView;
            }
        }

        /// <summary>
        /// ChannelのNotation表記を更新する
        /// </summary>
        private void UpdateCh2NumberText()
        {
            if (Ch2 == null)
            {
                Ch2NumberText = Constant.FftChNumberTextNotSet;
            }
            else
            {
                // Ch2 uses the same format, built from Ch2SlotNo.
                Ch2NumberText = "S" + Ch2SlotNo + "-CH" + Ch2.ChNoForView;
            }
        }

        /// <summary>
        /// ChannelのName表記を更新する
        /// </summary>
        private void UpdateCh1NameText()
        {
            if (Ch1 == null)
            {
                Ch1NameText = Constant.FftChNameTextNotSet;
            }
            else
            {
                // The name is copied once. Later renames of the channel are not followed, because
                // no event handler covers Name.
                Ch1NameText = Ch1.Name;
            }
        }

        /// <summary>
        /// ChannelのName表記を更新する
        /// </summary>
        private void UpdateCh2NameText()
        {
            if (Ch2 == null)
            {
                Ch2NameText = Constant.FftChNameTextNotSet;
            }
            else
            {
                Ch2NameText = Ch2.Name;
            }
        }

        /// <summary>
        /// 範囲のテキストを更新する
        /// </summary>
        private void UpdateRangeText()
        {
            // Only Time uses the time-length label. Every frequency axis, including Oct and
            // OneThirdOct, shares the frequency-range label.
            switch (XAxis)
            {
                case XAxisType.Time:
                    RangeText = ResourceLoader.GetForViewIndependentUse().GetString("FFTRange_TimeLength");
                    break;
                default:
                    RangeText = ResourceLoader.GetForViewIndependentUse().GetString("FFTRange_FrequencyRange");
                    break;
            }
        }

        /// <summary>
        /// 範囲の値のテキストを更新する
        /// </summary>
        private void UpdateRangeValueText()
        {
            switch (XAxis)
            {
                case XAxisType.Time:
                    // On the Time axis the span runs from the first to the last sample, Resolution
                    // × (SamplingPoints - 1). For example, 0.001 s × 9999 = 9.999 s, followed by
                    // the unit and then the sample period in parentheses.
                    RangeValueText = ValueToStringWithMetricPrefixConverter.Convert((float)(Resolution * (SamplingPoints - 1))) + XAxisUnitString + "(" + ValueToStringWithMetricPrefixConverter.Convert((float)(Resolution)) + ")";
                    break;
                default:
                    // For frequency axes, Resolution × SamplingPoints equals 1e9 / SamplingTimeNs,
                    // the sample rate, so the range is that rate divided by
                    // FftFrequencyRangeCofficient. The unit is whatever XAxisUnitString holds at
                    // this moment.
                    RangeValueText = ValueToStringWithMetricPrefixConverter.Convert((float)(Resolution * SamplingPoints / Constant.FftFrequencyRangeCofficient)) + XAxisUnitString + "(" + ValueToStringWithMetricPrefixConverter.Convert((float)(Resolution)) + ")";
                    break;
            }
        }

        /// <summary>
        /// 解析サンプリング数とサンプリング回数をもとに分解能を計算する
        /// </summary>
        private void UpdateResolution()
        {
            switch (XAxis)
            {
                case XAxisType.Time:
                    // On the Time axis the resolution is the sample period: 1,000,000 ns gives
                    // 0.001 s.
                    Resolution = SamplingTimeNs / 1E9;
                    break;
                default:
                    // Otherwise it is the bin width, the sample rate over the point count: 1e9 /
                    // 1,000,000 / 10000 = 0.1 Hz. The division is done in double, so a
                    // SamplingTimeNs of 0 yields infinity instead of throwing.
                    Resolution = 1E9 / SamplingTimeNs / SamplingPoints;
                    break;
            }
        }

        /// <summary>
        /// FFT解析Xチャートの単位文字列を更新する
        /// </summary>
        private void UpdateXAxisUnit()
        {
            // The unit follows Analyze, not XAxis. After the Analyze setter runs, UpdateXAxis has
            // pinned XAxis to Time for TimeAxis and moved it off Time for every other named
            // analysis, so the two agree.
            switch (Analyze)
            {
                case AnalyzeType.TimeAxis:
                    XAxisUnitString = "s";
                    break;
                default:
                    XAxisUnitString = "Hz";
                    break;
            }
        }

        /// <summary>
        /// FFT解析Yチャートの単位文字列を更新する
        /// 解析方法(Analyze)、CHの単位文字列(Ch1.UnitText)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateYAxisUnit()
        {
            if (Ch1 == null)
            {
                // Without Ch1 the unit is blanked and the Y-axis type is ignored.
                YAxisUnitString = "";
                return;
            }
            // Pairs not listed, such as Linear with LinMag or Power with Phase, reach a default
            // that leaves the previous string in place.
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                    YAxisUnitString = GetChUnitText(Ch1);
                    break;
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                    switch (YAxis)
                    {
                        default:
                            break;
                        case YAxisType.LinRel:
                        case YAxisType.LinImg:
                        case YAxisType.LinAmp:
                            // Linear and RMS spectra show the channel's own unit for the real,
                            // imaginary and amplitude views.
                            YAxisUnitString = GetChUnitText(Ch1);
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                        case YAxisType.Phase:
                            YAxisUnitString = "deg";
                            break;
                    }
                    break;
                case AnalyzeType.Power:
                    switch (YAxis)
                    {
                        default:
                            break;
                        case YAxisType.LinAmp:
                            YAxisUnitString = GetChUnitText(Ch1);
                            // Squared units wrap multi-character units in parentheses before
                            // adding the square. "mV" becomes "(mV)²", while "V" and "Pa" become
                            // "V²" and "Pa²".
                            if (NeedsAddSquareBrackets(YAxisUnitString)) { YAxisUnitString = "(" + YAxisUnitString + ")"; }
                            YAxisUnitString += "²";
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                    }
                    break;
                case AnalyzeType.PowerDensity:
                    switch (YAxis)
                    {
                        default:
                            break;
                        case YAxisType.LinAmp:
                            YAxisUnitString = GetChUnitText(Ch1);
                            if (NeedsAddSquareBrackets(YAxisUnitString)) { YAxisUnitString = "(" + YAxisUnitString + ")"; }
                            // Density adds per hertz after squaring, so "mV" becomes "(mV)²/Hz".
                            YAxisUnitString += "²/Hz";
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                    }
                    break;
                case AnalyzeType.CrossPower:
                    switch (YAxis)
                    {
                        default:
                            break;
                        case YAxisType.LinRel:
                        case YAxisType.LinImg:
                        case YAxisType.LinAmp:
                            YAxisUnitString = GetChUnitText(Ch1);
                            // Cross power also squares the unit, here for the real and imaginary
                            // views as well as amplitude.
                            if (NeedsAddSquareBrackets(YAxisUnitString)) { YAxisUnitString = "(" + YAxisUnitString + ")"; }
                            YAxisUnitString += "²";
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                        case YAxisType.Phase:
                            YAxisUnitString = "deg";
                            break;
                    }
                    break;
                case AnalyzeType.TransferFunction:
                    switch (YAxis)
                    {
                        default:
                            break;
                        case YAxisType.LinRel:
                        case YAxisType.LinImg:
                        case YAxisType.LinAmp:
                            // Linear transfer-function views get an empty unit.
                            YAxisUnitString = "";
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                        case YAxisType.Phase:
                            YAxisUnitString = "deg";
                            break;
                    }
                    break;
                case AnalyzeType.Coherence:
                    // Coherence is unitless whatever YAxis holds.
                    YAxisUnitString = "";
                    break;
                case AnalyzeType.Octave:
                case AnalyzeType.OneThirdOctave:
                    switch (YAxis)
                    {
                        default:
                            break;

                        case YAxisType.LinAmp:
                            // Octave and one-third-octave amplitudes use the same squared unit as
                            // Power.
                            YAxisUnitString = GetChUnitText(Ch1);
                            if (NeedsAddSquareBrackets(YAxisUnitString)) { YAxisUnitString = "(" + YAxisUnitString + ")"; }
                            YAxisUnitString += "²";
                            break;
                        case YAxisType.LogAmp:
                            YAxisUnitString = "db";
                            break;
                    }
                    break;
            }
        }

        private bool NeedsAddSquareBrackets(string unit)
        {
            // Returns false for units shorter than two characters and for the four listed
            // exceptions. For example, "mV" gives true, while "V" and "rpm" give false.
            if (unit.Length < 2) { return false; }
            if (unit == "Pa") { return false; }
            if (unit == "°C") { return false; }
            if (unit == "Hz") { return false; }
            if (unit == "rpm") { return false; }
            return true;
        }

        /// <summary>
        /// スケーリング表示方法を考慮した単位文字列を取得する
        /// </summary>
        /// <param name="ch">チャンネル</param>
        /// <returns>スケーリング表示方法を考慮した単位文字列</returns>
        private string GetChUnitText(Channel ch)
        {
            // ch must be non-null; UpdateYAxisUnit calls this only after its Ch1 null check.
            string unitString;
            // With no conversion set, the channel's raw default unit is shown instead of
            // its converted unit text.
            if (ch.ConversionSetting.ConversionType == Modules.ConversionSetting.ConversionTypeEnum.None)
            {
                unitString = ch.ConversionSetting.DefaultUnitText;
            }
            else
            {
                unitString = ch.UnitText;
            }
            return unitString;
        }

        /// <summary>
        /// チャンネルに対応する色情報をAppColorに対応するものに更新する
        /// </summary>
        private void UpdateChColor()
        {
            if (Ch1 != null)
            {
                // A new brush object replaces the old one on every call, built from the colour
                // mapped from the channel's colour index.
                ChColor = new SolidColorBrush(RA3100Structure.ConvertChannelColor(Ch1.ChannelColorIndex));
            }
            else
            {
                // With no channel the brush is fully transparent (alpha 0), so nothing coloured
                // shows.
                ChColor = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
        }

        /// <summary>
        /// アベレージングを実施するか判定する
        /// </summary>
        /// <returns>アベレージング可否</returns>
        public bool GetIsPerformedAveraging()
        {
            // Follows the enable flags: an averaging choice counts only in views where
            // UpdateAVGEnable would offer it.
            switch (AVG)
            {
                case AVGType.None:
                    return false;
                case AVGType.TASimpleAverage:
                    // Time averaging applies only to the time-axis display.
                    return (Analyze == AnalyzeType.TimeAxis);
                case AVGType.FASimpleAverage:
                case AVGType.FAExponentiallyWeightedAverage:
                    // Frequency averaging needs an amplitude view. For example, Power with LogAmp
                    // gives true, and Linear with Phase gives false.
                    return (YAxis == YAxisType.LinAmp || YAxis == YAxisType.LogAmp);
                case AVGType.FAPeakHold:
                    // Peak hold is the one choice Coherence excludes, even with LinAmp.
                    if (Analyze == AnalyzeType.Coherence) { return false; }
                    return (YAxis == YAxisType.LinAmp || YAxis == YAxisType.LogAmp);
            }
            // Reached only for unnamed AVG values, which never count as averaging.
            return false;
        }
        #endregion // //#□Update系
        #endregion // ResultView

        #region ResultView(1ch Edit)
        /// <summary>
        /// グラフのY軸種類有効/無効を更新する
        /// 解析方法(Analyze)が更新された時に呼ぶ
        /// </summary>
        private void UpdateYAxisEnabled()
        {
            // Each case sets all six Y flags, so no flag carries over from the previous analysis.
            // Unnamed Analyze values leave them untouched.
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                    LinMagEnable = true;
                    LinRelEnable = false;
                    LinImgEnable = false;
                    LinAmpEnable = false;
                    LogAmpEnable = false;
                    PhaseEnable = false;
                    break;
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                case AnalyzeType.CrossPower:
                case AnalyzeType.TransferFunction:
                    // Complex-valued analyses offer every Y view except LinMag.
                    LinMagEnable = false;
                    LinRelEnable = true;
                    LinImgEnable = true;
                    LinAmpEnable = true;
                    LogAmpEnable = true;
                    PhaseEnable = true;
                    break;
                case AnalyzeType.Power:
                case AnalyzeType.PowerDensity:
                case AnalyzeType.Octave:
                case AnalyzeType.OneThirdOctave:
                    // Power-type and octave analyses offer only the two amplitude views.
                    LinMagEnable = false;
                    LinRelEnable = false;
                    LinImgEnable = false;
                    LinAmpEnable = true;
                    LogAmpEnable = true;
                    PhaseEnable = false;
                    break;
                case AnalyzeType.Coherence:
                    // Coherence offers LinAmp alone, which is why UpdateYAxis forces LinAmp for
                    // it.
                    LinMagEnable = false;
                    LinRelEnable = false;
                    LinImgEnable = false;
                    LinAmpEnable = true;
                    LogAmpEnable = false;
                    PhaseEnable = false;
                    break;
            }
        }

        /// <summary>
        /// グラフのX軸種類有効/無効を更新する
        /// 解析方法(Analyze)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateXAxisEnabled()
        {
            // Each case sets all five X flags. UpdateXAxis then moves XAxis onto one of the
            // enabled choices.
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                    TimeEnable = true;
                    LinearHzEnable = false;
                    LogHzEnable = false;
                    OctEnable = false;
                    OneThirdOctEnable = false;
                    break;
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                case AnalyzeType.Power:
                case AnalyzeType.PowerDensity:
                case AnalyzeType.CrossPower:
                case AnalyzeType.TransferFunction:
                case AnalyzeType.Coherence:
                    // Ordinary frequency analyses allow the linear or log frequency axis, but not
                    // the band axes.
                    TimeEnable = false;
                    LinearHzEnable = true;
                    LogHzEnable = true;
                    OctEnable = false;
                    OneThirdOctEnable = false;
                    break;
                case AnalyzeType.Octave:
                    TimeEnable = false;
                    LinearHzEnable = false;
                    LogHzEnable = false;
                    OctEnable = true;
                    OneThirdOctEnable = false;
                    break;
                case AnalyzeType.OneThirdOctave:
                    TimeEnable = false;
                    LinearHzEnable = false;
                    LogHzEnable = false;
                    OctEnable = false;
                    OneThirdOctEnable = true;
                    break;
            }
        }

        /// <summary>
        /// X軸を適正値に更新する
        /// 解析方法(Analyze)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateXAxis()
        {
            // Each assignment below goes through the XAxis setter, which recomputes Resolution and
            // the range texts.
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                    if (XAxis != XAxisType.Time)
                    {
                        XAxis = XAxisType.Time;
                    }
                    break;
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                case AnalyzeType.Power:
                case AnalyzeType.PowerDensity:
                case AnalyzeType.CrossPower:
                case AnalyzeType.TransferFunction:
                case AnalyzeType.Coherence:
                    // LogHz survives moves between frequency analyses. Only axes that are now
                    // disabled are replaced, so Octave to Power turns Oct into LinearHz.
                    if (XAxis == XAxisType.Time || XAxis == XAxisType.Oct || XAxis == XAxisType.OneThirdOct)
                    {
                        XAxis = XAxisType.LinearHz;
                    }
                    break;
                case AnalyzeType.Octave:
                    // The band analyses each allow exactly one axis, so any other value is
                    // replaced.
                    if (XAxis != XAxisType.Oct)
                    {
                        XAxis = XAxisType.Oct;
                    }
                    break;
                case AnalyzeType.OneThirdOctave:
                    if (XAxis != XAxisType.OneThirdOct)
                    {
                        XAxis = XAxisType.OneThirdOct;
                    }
                    break;
            }
        }

        /// <summary>
        /// Y軸を適正値に更新する
        /// 解析方法(Analyze)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateYAxis(AnalyzeType pre)
        {
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                    // This assigns unconditionally; the YAxis setter itself skips work when the
                    // value is already LinMag.
                    YAxis = YAxisType.LinMag;
                    break;
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                case AnalyzeType.CrossPower:
                case AnalyzeType.TransferFunction:
                    // LinMag is valid only for TimeAxis, so it becomes LogAmp. Leaving Coherence
                    // also forces LogAmp, even though LinAmp, the only Coherence choice, would be
                    // allowed.
                    if (YAxis == YAxisType.LinMag || pre == AnalyzeType.Coherence)
                    {
                        YAxis = YAxisType.LogAmp;
                    }
                    break;
                case AnalyzeType.Power:
                case AnalyzeType.PowerDensity:
                case AnalyzeType.Octave:
                case AnalyzeType.OneThirdOctave:
                    // && binds tighter than ||, so YAxis is reset when it is neither LinAmp nor
                    // LogAmp, or when the old analysis was Coherence. For example, Linear with
                    // Phase moving to Power gives LogAmp.
                    if (YAxis != YAxisType.LinAmp && YAxis != YAxisType.LogAmp || pre == AnalyzeType.Coherence)
                    {
                        YAxis = YAxisType.LogAmp;
                    }
                    break;
                case AnalyzeType.Coherence:
                    // Coherence allows LinAmp only, matching UpdateYAxisEnabled.
                    if (YAxis != YAxisType.LinAmp)
                    {
                        YAxis = YAxisType.LinAmp;
                    }
                    break;
            }
        }

        /// <summary>
        /// アベレージング有効/無効を更新する
        /// Y軸種類(YAxis)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateAVGEnable()
        {
            // Only the availability flags change here. AVG itself is not reset, so a selection can
            // remain that is no longer offered, and GetIsPerformedAveraging then reports it as not
            // performed.
            switch (YAxis)
            {
                default: break;
                case YAxisType.LinMag:
                    //TimeAxisの時は有効
                    TASimpleAverageEnable = true;
                    FASimpleAverageEnable = false;
                    FAExponentiallyWeightedAverageEnable = false;
                    FAPeakHoldEnabel = false;
                    break;
                case YAxisType.LinRel:
                case YAxisType.LinImg:
                case YAxisType.Phase:
                    // Real, imaginary and phase views offer no averaging at all.
                    TASimpleAverageEnable = false;
                    FASimpleAverageEnable = false;
                    FAExponentiallyWeightedAverageEnable = false;
                    FAPeakHoldEnabel = false;
                    break;
                case YAxisType.LinAmp:
                case YAxisType.LogAmp:
                    TASimpleAverageEnable = false;
                    FASimpleAverageEnable = true;
                    FAExponentiallyWeightedAverageEnable = true;
                    // Peak hold is withheld for Coherence, and the same exclusion appears in
                    // GetIsPerformedAveraging.
                    if (Analyze == AnalyzeType.Coherence)
                    {
                        FAPeakHoldEnabel = false;
                    }
                    else
                    {
                        FAPeakHoldEnabel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// 手動スケーリング上下限値の有効/無効を更新する
        /// </summary>
        private void UpdateManualScaleLimitEnabled()
        {
            // Mode 2 disables the limit fields even when ManualScale is on.
            if (Mode == 2)
            {
                ManualScaleLimitEnabled = false;
            }
            else
            {
                ManualScaleLimitEnabled = ManualScale;
            }
        }
        #endregion //ResultView(1ch Edit)

        #region ResultView(2ch Edit)

        /// <summary>
        /// CH2有効/無効を更新する.<br/>
        /// 解析方法(Analyze)が変更された時に呼ぶ.
        /// </summary>
        private void UpdateCh2Enabled()
        {
            // Two-channel analyses enable Ch2, the same set that SettingEnable checks for an
            // active Ch2.
            switch (Analyze)
            {
                default:
                    break;
                case AnalyzeType.TimeAxis:
                case AnalyzeType.Linear:
                case AnalyzeType.RMS:
                case AnalyzeType.Power:
                case AnalyzeType.PowerDensity:
                case AnalyzeType.Octave:
                case AnalyzeType.OneThirdOctave:
                    Ch2Enabled = false;
                    break;
                case AnalyzeType.CrossPower:
                case AnalyzeType.TransferFunction:
                case AnalyzeType.Coherence:
                    Ch2Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// 計算に有効/無効を更新する
        /// 有効数表示単位/制限時間単位(Mode)が更新されたときに呼ぶ
        /// </summary>
        private void UpdateNumAdditionsEnabled()
        {
            // Mode 2 overrides AVG and disables the additions count.
            if (Mode == 2)
            {
                NumAdditionsEnabled = false;
            }
            else
            {
                // Any AVG other than None, including unnamed values, enables the additions count.
                switch (AVG)
                {
                    default:
                        NumAdditionsEnabled = true;
                        break;
                    case AVGType.None:
                        NumAdditionsEnabled = false;
                        break;
                }
            }
        }

        #endregion // ResultView(2ch Edit)

    }
}
