using System;
using System.Xml.Serialization;

namespace BinaryDataHeader
{
    #region RA30-104専用測定条件データ
    /// <summary>
    /// センサの違いを基とした測定条件データのクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TC))]
    [XmlInclude(typeof(RTD))]
    public class Sensor
    {
    }

    /// <summary>
    /// RA30-104の熱電対タイプの専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class TC : Sensor
    {
        /// <summary>
        /// 熱電対の種類を規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum TcType
        {
            /// <summary>
            /// K型熱電対を表します。
            /// </summary>
            K,
            /// <summary>
            /// J型熱電対を表します。
            /// </summary>
            J,
            /// <summary>
            /// E型熱電対を表します。
            /// </summary>
            E,
            /// <summary>
            /// T型熱電対を表します。
            /// </summary>
            T,
            /// <summary>
            /// N型熱電対を表します。
            /// </summary>
            N,
            /// <summary>
            /// R型熱電対を表します。
            /// </summary>
            R,
            /// <summary>
            /// S型熱電対を表します。
            /// </summary>
            S,
            /// <summary>
            /// B型熱電対を表します。
            /// </summary>
            B,
            /// <summary>
            /// C型熱電対を表します。
            /// </summary>
            C,
        }

        /// <summary>
        /// 熱電対の種類を保持します。
        /// </summary>
        private TcType type;

        /// <summary>
        /// 熱電対の種類を取得/設定します。
        /// </summary>
        public TcType Type { get => type; set => type = value; }

        /// <summary>
        /// 冷接点補償の設定値を保持します。
        /// </summary>
        private InEx rjc;

        /// <summary>
        /// エレメント名RJCの読み出し/書き込みができるRjcプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "RJC")]
        public InEx Rjc { get => rjc; set => rjc = value; }

        /// <summary>
        /// 断線検出の設定値を保持します。
        /// </summary>
        private OnOff lfd;

        /// <summary>
        /// エレメント名LFDの読み出し/書き込みができるLfdプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "LFD")]
        public OnOff Lfd { get => lfd; set => lfd = value; }
    }

    /// <summary>
    /// RA30-104の測温抵抗体タイプの専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class RTD: Sensor
    {
        /// <summary>
        /// 測温抵抗体の種類を規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum RtdType
        {
            /// <summary>
            /// Pt100(0.5mA)を表します。
            /// </summary>
            [XmlEnum(Name = "PT100/0.5mA")]
            PT100_0_5mA,
            /// <summary>
            /// Pt100(1mA)を表します。
            /// </summary>
            [XmlEnum(Name = "PT100/1mA")]
            PT100_1mA,
            /// <summary>
            /// Pt1000(0.1mA)を表します。
            /// </summary>
            [XmlEnum(Name = "PT1000/0.1mA")]
            PT1000_0_1mA,
        }

        /// <summary>
        /// 測温抵抗体の種類を保持します。
        /// </summary>
        private RtdType type;

        /// <summary>
        /// 測温抵抗体の種類を取得/設定します。
        /// </summary>
        public RtdType Type { get => type; set => type = value; }
    }
    #endregion

    #region RA30-108専用測定条件データ
    /// <summary>
    /// モジュール特有のサンプリング設定のクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(RA30_108ModeSpecificWithAveraging))]
    [XmlInclude(typeof(PulseCount))]
    [XmlInclude(typeof(PulseIntegration))]
    [XmlType(TypeName = "Mode-Specific")]
    public class RA30_108ModeSpecific
    {
        /// <summary>
        /// 極性規定を規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum RA30_108PulsePolarity
        {
            /// <summary>
            /// サンプリング動作を正で行うことを表します。
            /// </summary>
            [XmlEnum(Name = "Positive")]
            Positive,
            /// <summary>
            /// サンプリング動作を負で行うことを表します。
            /// </summary>
            [XmlEnum(Name = "Negative")]
            Negative
        }
    }

    /// <summary>
    /// 平均化を設定できるモジュール特有のサンプリング設定のクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Period))]
    [XmlInclude(typeof(Frequency))]
    [XmlInclude(typeof(RotationSpeed))]
    [XmlInclude(typeof(PulseWidth))]
    [XmlInclude(typeof(DutyCycle))]
    [XmlInclude(typeof(PowerFrequency))]
    [XmlInclude(typeof(FrequencyDeviation))]
    public class RA30_108ModeSpecificWithAveraging : RA30_108ModeSpecific
    {
        /// <summary>
        /// 平滑化の設定を保持します。
        /// </summary>
        private Averaging smoothing;

        /// <summary>
        /// エレメント名Smoothingの読み出し/書き込みができるSmoothingプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Smoothing")]
        public Averaging Smoothing { get => smoothing; set => smoothing = value; }

        /// <summary>
        /// PULSE-AVGの平均化の設定を保持します。
        /// </summary>
        private Averaging pulseAVG;

        /// <summary>
        /// エレメント名PulseAVGの読み出し/書き込みができるPulseAVGプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulseAVG")]
        public Averaging PulseAVG { get => pulseAVG; set => pulseAVG = value; }
    }

    /// <summary>
    /// 平均化機能の設定値のクラスです。
    /// </summary>
    [Serializable]
    public class Averaging
    {
        /// <summary>
        /// 平均化機能の動作切り替えの設定値を保持します。
        /// </summary>
        private OnOff active;

        /// <summary>
        /// 属性名Activeの読み出し/書き込みができるActiveプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName ="Active")]
        public OnOff Active { get => active; set => active = value; }

        /// <summary>
        /// 平均化数の設定値を保持します。
        /// </summary>
        private int num;

        /// <summary>
        /// エレメント名Numの読み出し/書き込みができるNumプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Num")]
        public int Num { get => num; set => num = value; }
    }

    /// <summary>
    /// 周期計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class Period : RA30_108ModeSpecificWithAveraging
    {
    }

    /// <summary>
    /// 周波数計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class Frequency : RA30_108ModeSpecificWithAveraging
    {
    }

    /// <summary>
    /// 回転数計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class RotationSpeed : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// 検知係数容量を保持します。
        /// </summary>
        private int pulsePerRev;

        /// <summary>
        /// 検知係数容量を取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulsePerRev")]
        public int PulsePerRev { get => pulsePerRev; set => pulsePerRev = value; }
    }

    /// <summary>
    /// パルス幅計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class PulseWidth : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// サンプリング動作の規定を保持します。
        /// </summary>
        private RA30_108ModeSpecific.RA30_108PulsePolarity pulsePolarity;

        /// <summary>
        /// エレメント名PulsePolarityの読み出し/書き込みができるPulsePolarityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulsePolarity")]
        public RA30_108ModeSpecific.RA30_108PulsePolarity PulsePolarity { get => pulsePolarity; set => pulsePolarity = value; }
    }

    /// <summary>
    /// デューティ計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class DutyCycle : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// サンプリング動作の規定を保持します。
        /// </summary>
        private RA30_108ModeSpecific.RA30_108PulsePolarity pulsePolarity;

        /// <summary>
        /// エレメント名PulsePolarityの読み出し/書き込みができるPulsePolarityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulsePolarity")]
        public RA30_108ModeSpecific.RA30_108PulsePolarity PulsePolarity { get => pulsePolarity; set => pulsePolarity = value; }
    }

    /// <summary>
    /// 電源周波数計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class PowerFrequency : RA30_108ModeSpecificWithAveraging
    {
    }

    /// <summary>
    /// 周波数偏差計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class FrequencyDeviation : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// 中心周波数の設定値を保持します。
        /// </summary>
        private ValueType centerFrequency;

        /// <summary>
        /// エレメント名CenterFrequencyの読み出し/書き込みができるCenterFrequencyプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "CenterFrequency")]
        public ValueType CenterFrequency { get => centerFrequency; set => centerFrequency = value; }
    }

    /// <summary>
    /// パルスカウント計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class PulseCount : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// 計測ゲートタイムの規定を規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum RA30_108GateTime
        {
            /// <summary>
            /// 計測ゲートタイム200mSを表します。
            /// </summary>
            [XmlEnum(Name = "200ms")]
            PM200ms,
            /// <summary>
            /// 計測ゲートタイム500mSを表します。
            /// </summary>
            [XmlEnum(Name = "500ms")]
            PM500ms,
            /// <summary>
            /// 計測ゲートタイム1Sを表します。
            /// </summary>
            [XmlEnum(Name = "1s")]
            PM1s,
            /// <summary>
            /// 計測ゲートタイム2Sを表します。
            /// </summary>
            [XmlEnum(Name = "2s")]
            PM2s,
            /// <summary>
            /// 計測ゲートタイム5Sを表します。
            /// </summary>
            [XmlEnum(Name = "5s")]
            PM5s,
            /// <summary>
            /// 計測ゲートタイム10Sを表します。
            /// </summary>
            [XmlEnum(Name = "10s")]
            PM10s,
            /// <summary>
            /// 計測ゲートタイム20Sを表します。
            /// </summary>
            [XmlEnum(Name = "20s")]
            PM20s,
            /// <summary>
            /// 計測ゲートタイム30Sを表します。
            /// </summary>
            [XmlEnum(Name = "30s")]
            PM30s,
            /// <summary>
            /// 計測ゲートタイム60Sを表します。
            /// </summary>
            [XmlEnum(Name = "60s")]
            PM60s,
        }

        /// <summary>
        /// サンプリング動作の規定を保持します。
        /// </summary>
        private RA30_108ModeSpecific.RA30_108PulsePolarity pulsePolarity;

        /// <summary>
        /// エレメント名PulsePolarityの読み出し/書き込みができるPulsePolarityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulsePolarity")]
        public RA30_108ModeSpecific.RA30_108PulsePolarity PulsePolarity { get => pulsePolarity; set => pulsePolarity = value; }

        /// <summary>
        /// 計測ゲートタイムのを保持します。
        /// </summary>
        private RA30_108GateTime gateTime;

        /// <summary>
        /// エレメント名GateTimeの読み出し/書き込みができるGateTimeプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "GateTime")]
        public RA30_108GateTime GateTime { get => gateTime; set => gateTime = value; }
    }

    /// <summary>
    /// パルス積算計測の専用設定のクラスです。
    /// </summary>
    [Serializable]
    public class PulseIntegration : RA30_108ModeSpecificWithAveraging
    {
        /// <summary>
        /// オートリセットの規定を規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum RA30_108AutoReset
        {
            /// <summary>
            /// オートリセットしないことを表します。
            /// </summary>
            OFF,
            /// <summary>
            /// 計測開始時タイムです。
            /// </summary>
            Start,
            /// <summary>
            /// 計測上限値到達時タイムです。
            /// </summary>
            Over,
            /// <summary>
            /// 計測開始時と計測上限値到達時タイムです。
            /// </summary>
            [XmlEnum(Name = "Start&Over")]
            StartAndOver
        }

        /// <summary>
        /// サンプリング動作の規定を保持します。
        /// </summary>
        private RA30_108ModeSpecific.RA30_108PulsePolarity pulsePolarity;

        /// <summary>
        /// エレメント名PulsePolarityの読み出し/書き込みができるPulsePolarityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "PulsePolarity")]
        public RA30_108ModeSpecific.RA30_108PulsePolarity PulsePolarity { get => pulsePolarity; set => pulsePolarity = value; }

        /// <summary>
        /// オートリセットの規定を保持します。
        /// </summary>
        private RA30_108AutoReset autoReset;

        /// <summary>
        /// エレメント名AutoResetの読み出し/書き込みができるAutoResetプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "AutoReset")]
        public RA30_108AutoReset AutoReset { get => autoReset; set => autoReset = value; }
    }
    #endregion

    #region RA30-109専用測定条件データ
    /// <summary>
    /// センサ種別を基とした測定条件データのクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Preamp))]
    [XmlInclude(typeof(ChargeConv))]
    public class RA30_109Sensor
    {
        /// <summary>
        /// センサ感度の設定値を保持します。
        /// </summary>
        private ValueType sensitivity;

        /// <summary>
        /// エレメント名Sensitivityの読み出し/書き込みができるSensitivityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Sensitivity")]
        public ValueType Sensitivity { get => sensitivity; set => sensitivity = value; }
    }

    /// <summary>
    /// プリアンプ内蔵型の測定条件データのクラスです。
    /// </summary>
    [Serializable]
    public class Preamp : RA30_109Sensor
    {
    }

    /// <summary>
    /// チャージアンプ型の測定条件データのクラスです。
    /// </summary>
    [Serializable]
    public class ChargeConv : RA30_109Sensor
    {
        /// <summary>
        /// 変換ゲインを規定する列挙型です。
        /// </summary>
        [Serializable]
        public enum GainType
        {
            /// <summary>
            /// 0.1mV/pCです。
            /// </summary>
            [XmlEnum(Name = "0.1 mV/pC")]
            G0_1mVpC,
            /// <summary>
            /// 1mV/pCです。
            /// </summary>
            [XmlEnum(Name = "1 mV/pC")]
            G1mVpC,
            /// <summary>
            /// 10mV/pCです。
            /// </summary>
            [XmlEnum(Name = "10 mV/pC")]
            G10mVpC
        }

        /// <summary>
        /// 変換ゲインの設定値を保持します。
        /// </summary>
        private GainType gain;

        /// <summary>
        /// エレメント名Gainの読み出し/書き込みができるGainプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Gain")]
        public GainType Gain { get => gain; set => gain = value; }
    }
    #endregion
}
