/*
 * Mirrors the device's trigger configuration as Prism bindable objects: a start trigger, a stop
 * trigger and a memory trigger with 18 channels. RA3100TriggerParameter.Update fills them from one
 * 64-bit sample array, reading the switch mode first and then the start, memory and stop sections
 * in that order. Fixed fields sit at positions named in GBMTriggerParameter, and memory-channel
 * fields at positions returned by GetMemoryTriggerChPos for a channel index and a field selector.
 * Each logic bit mask is kept twice, as an int and unpacked into eight bools. Property setters
 * raise change notifications, but writes into the bool arrays do not.
 */
using static Omniace.Models.Constant.GBMStructure;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using UwpGBM;

namespace Omniace.Models
{
    /// <summary>
    /// Update overwrites the fields of the three trigger objects in place rather than replacing the
    /// objects, so bindings to StartTrigger, StopTrigger and MemoryTrigger stay attached.
    /// </summary>
    public class RA3100TriggerParameter : BindableBase
    {
        /// <summary>
        /// Implicit values: Both is 0, StartTrigger is 1 and MemoryTrigger is 2, cast directly from
        /// the TriggerSwitchMode slot.
        /// </summary>
        public enum SwitchModeEnum { Both, StartTrigger, MemoryTrigger}

        SwitchModeEnum _SwitchMode;
        public SwitchModeEnum SwitchMode {
            get { return _SwitchMode; }
            // SetProperty stores the value and raises PropertyChanged only when it differs from
            // the current one.
            set { SetProperty(ref _SwitchMode, value); }
        
        }

        /// <summary>
        /// Created together with this object; Update dereferences these instances, so setting one
        /// to null makes the next Update throw a NullReferenceException.
        /// </summary>
        public StartTrigger StartTrigger { get; set; } = new StartTrigger();
        public StopTrigger StopTrigger { get; set; } = new StopTrigger();
        /// <summary>
        /// Its constructor pre-creates 18 channel objects, which the memory section of Update
        /// indexes by position.
        /// </summary>
        public MemoryTrigger MemoryTrigger { get; set; } = new MemoryTrigger();

        /// <summary>
        /// Overwrites every field on each call and returns nothing. Unlike the system-settings
        /// Update, it keeps no changed flag, so change reporting is left to each property's
        /// SetProperty.
        /// </summary>
        public void Update(GBMSampleDataArray<Int64> gBMSampleData)
        {

            // The 64-bit slot is cast straight to the enum without a range check.
            SwitchMode = (SwitchModeEnum)gBMSampleData.dVal[GBMTriggerParameter.TriggerSwitchMode];

            //
            // Start Trigger
            //
            {
                // Each 64-bit slot is narrowed to int with an explicit cast before it is stored.
                StartTrigger.AnalogSolot = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerAnalogSlot];
                StartTrigger.FilterTime = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerFilterTime];
                // Active is true only when the slot holds exactly 1; any other value, including 2
                // or -1, reads as false.
                StartTrigger.Active = gBMSampleData.dVal[GBMTriggerParameter.StratTriggerActive] == 1 ? true : false;
                StartTrigger.AnalogChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerAnalogChannel];
                StartTrigger.AnalogUpperThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerAnalogUpperThreshold];
                StartTrigger.AnalogLowerThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerAnalogLowerThreshold];
                // Double cast: the 64-bit value is narrowed to int and then converted to the enum,
                // whose values 0 to 3 are Up, Down, WindowIn and WindouwOut.
                StartTrigger.AnalogType = (StartTrigger.AnalogTypeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerAnalogType];
                StartTrigger.LogicChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicChannel];

                // Unpacks the low eight bits of the active and pattern masks, bit i going to index
                // i; higher bits do not reach the arrays.
                for (int i = 0; i < StartTrigger.LogicBitActive.Length; i++)
                {
                    // Example: a mask of 0x05 sets indices 0 and 2 to true and the other six to
                    // false. These element writes raise no PropertyChanged.
                    StartTrigger.LogicBitActive[i] = ((gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicBitActive] & (1 << i)) == 0) ? false : true;
                    StartTrigger.LogicBitPattern[i] = ((gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicPattern] & (1 << i)) == 0) ? false : true;
                }

                // The same masks are also stored whole, so the int and bool forms agree after
                // Update; the int form also keeps bits 8 and up that the arrays drop.
                StartTrigger.LogicBitActiveInt = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicBitActive];
                StartTrigger.LogicBitPatternInt = (int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicPattern];
                StartTrigger.LogicMode = (StartTrigger.LogicModeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.StratTriggerLogicMode];                
            }


            //
            // Memory Trigger
            //
            {
                // Mode values 0, 1 and 2 map to OFF, OR and AND.
                MemoryTrigger.Mode = (MemoryTrigger.ModeEnum) (int)gBMSampleData.dVal[GBMTriggerParameter.MemoryTriggerMode];

                // Covers all 18 channels created in the MemoryTrigger constructor. Index i is
                // zero-based, while each channel's TriggerCh stays at i + 1, which Update never
                // rewrites.
                for (int i = 0; i < MemoryTrigger.MemoryTriggerChes.Length; i++)
                {
                    GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogSlot);
                    GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChFilterTime);

                    // Every per-channel slot is located by GetMemoryTriggerChPos with the channel
                    // index and a field selector, so that method alone defines the channel layout
                    // in the array.
                    MemoryTrigger.MemoryTriggerChes[i].AnalogSolot = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogSlot)];
                    MemoryTrigger.MemoryTriggerChes[i].FilterTime = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChFilterTime)];
                    // Same exactly-1 rule as the start trigger's Active.
                    MemoryTrigger.MemoryTriggerChes[i].Active = gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChActive)] == 1 ? true : false;
                    MemoryTrigger.MemoryTriggerChes[i].AnalogChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogChannel)];
                    MemoryTrigger.MemoryTriggerChes[i].AnalogUpperThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogUpperThreshold)];
                    MemoryTrigger.MemoryTriggerChes[i].AnalogLowerThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogLowerThreshold)];
                    MemoryTrigger.MemoryTriggerChes[i].AnalogType = (MemoryTriggerCh.AnalogTypeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogType)];
                    MemoryTrigger.MemoryTriggerChes[i].LogicChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicChannel)];
                    GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicBitActive);

                    // Same unpacking as the start trigger, applied per channel: bit k of the
                    // channel's mask goes to index k of its eight-element arrays.
                    for (int bit = 0; bit < MemoryTrigger.MemoryTriggerChes[i].LogicBitActive.Length; bit++)
                    {
                        MemoryTrigger.MemoryTriggerChes[i].LogicBitActive[bit] = ((gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicBitActive)] & (1 << bit)) == 0) ? false : true;
                        MemoryTrigger.MemoryTriggerChes[i].LogicBitPattern[bit] = ((gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicPattern)] & (1 << bit)) == 0) ? false : true;
                    }
                    // The whole masks are stored after the arrays, as in the start-trigger
                    // section.
                    MemoryTrigger.MemoryTriggerChes[i].LogicBitActiveInt = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicBitActive)];
                    MemoryTrigger.MemoryTriggerChes[i].LogicBitPatternInt = (int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicPattern)];
                    // Converted to MemoryTriggerCh.LogicModeEnum, where OR is 0 and AND is 1.
                    MemoryTrigger.MemoryTriggerChes[i].LogicMode = (MemoryTriggerCh.LogicModeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.GetMemoryTriggerChPos(i, GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicMode)];

                }
            }

            //
            // Stop Trigger
            //
            {
                // Uses the stop trigger's own slot constants but the same conversions as the start
                // trigger: ints narrowed, Active true only on exactly 1, and enums double-cast.
                StopTrigger.AnalogSolot = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerAnalogSlot];
                StopTrigger.FilterTime = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerFilterTime];
                StopTrigger.Active = gBMSampleData.dVal[GBMTriggerParameter.StopTriggerActive] == 1 ? true : false;
                StopTrigger.AnalogChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerAnalogChannel];
                StopTrigger.AnalogUpperThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerAnalogUpperThreshold];
                StopTrigger.AnalogLowerThreshold = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerAnalogLowerThreshold];
                StopTrigger.AnalogType = (StopTrigger.AnalogTypeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerAnalogType];
                StopTrigger.LogicChannel = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicChannel];

                // Unpacks bits 0 to 7 of the stop trigger's masks in the same way; a pattern mask
                // of 0x80 sets only LogicBitPattern[7].
                for (int i = 0; i < StopTrigger.LogicBitActive.Length; i++)
                {
                    StopTrigger.LogicBitActive[i] = ((gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicBitActive] & (1 << i)) == 0) ? false : true;
                    StopTrigger.LogicBitPattern[i] = ((gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicPattern] & (1 << i)) == 0) ? false : true;
                }

                StopTrigger.LogicBitActiveInt = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicBitActive];
                StopTrigger.LogicBitPatternInt = (int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicPattern];
                StopTrigger.LogicMode = (StopTrigger.LogicModeEnum)(int)gBMSampleData.dVal[GBMTriggerParameter.StopTriggerLogicMode];
            }

        }
    }



    /// <summary>
    /// Start Trigger
    /// </summary>
    public class StartTrigger : BindableBase
    {
        /// <summary>
        /// Explicit values fix how the device integer maps to each member: 0 Up, 1 Down, 2
        /// WindowIn, 3 WindouwOut.
        /// </summary>
        public enum AnalogTypeEnum { Up = 0, Down = 1, WindowIn = 2, WindouwOut = 3};
        /// <summary>
        /// Implicit values: OR is 0 and AND is 1.
        /// </summary>
        public enum LogicModeEnum { OR, AND  } 

        /// <summary>
        /// Backing fields for the bindable properties; SetProperty compares against and writes
        /// these.
        /// </summary>
        int _TriggerCh;
        int _AnalogSolot;
        int _FilterTime;
        bool _Active;
        int _AnalogChannel;
        int _AnalogUpperThreshold;
        int _AnalogLowerThreshold;
        AnalogTypeEnum _AnalogType;
        int _LogicChannel;
        int _LogicBitActiveInt;
        int _LogicBitPatternInt;
        LogicModeEnum _LogicMode;

        /// <summary>
        /// トリガーCh
        /// </summary>
        public int TriggerCh
        {
            // Update never sets this for the start trigger, so it keeps its default of 0 unless
            // assigned through this setter.
            get { return _TriggerCh; }
            set { SetProperty(ref _TriggerCh, value); }
        }

        /// <summary>
        /// アナログのスロット
        /// </summary>
        public int AnalogSolot
        {
            get { return _AnalogSolot; }
            set { SetProperty(ref _AnalogSolot, value); }
        }

        /// <summary>
        /// フィルタ時間　1LSB=10ms
        /// </summary>
        public int FilterTime
        {
            get { return _FilterTime; }
            set { SetProperty(ref _FilterTime, value); }
        }

        /// <summary>
        /// トリガ動作として、アナログ、ロジックの有/無
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { SetProperty(ref _Active, value); }
        }

        //
        // アナログトリガ
        //

        /// <summary>
        /// アナログのChannel
        /// </summary>
        public int AnalogChannel
        {
            get { return _AnalogChannel; }
            set { SetProperty(ref _AnalogChannel, value); }
        }

        /// <summary>
        /// 上限のしきい値
        /// </summary>
        public int AnalogUpperThreshold
        {
            get { return _AnalogUpperThreshold; }
            set { SetProperty(ref _AnalogUpperThreshold, value); }
        }

        /// <summary>
        /// 下限のしきい値
        /// </summary>
        public int AnalogLowerThreshold
        {
            get { return _AnalogLowerThreshold; }
            set { SetProperty(ref _AnalogLowerThreshold, value); }
        }

        /// <summary>
        /// アナログトリガ種別
        /// </summary>
        public AnalogTypeEnum AnalogType
        {
            get { return _AnalogType; }
            set { SetProperty(ref _AnalogType, value); }
        }

        //
        // ロジック―トリガ
        //

        /// <summary>
        /// ロジックチャンネル番号
        /// </summary>
        public int LogicChannel
        {
            get { return _LogicChannel; }
            set { SetProperty(ref _LogicChannel, value); }
        }

        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// int version
        /// </summary>
        public int LogicBitActiveInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitActiveInt; }
            // Nothing links this setter to the LogicBitActive array; the two agree only because
            // Update writes both.
            set { SetProperty(ref _LogicBitActiveInt, value); }
        }

        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitActive = new bool[8];

        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// int version
        /// </summary>
        public int LogicBitPatternInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitPatternInt; }
            // Like LogicBitActiveInt, this is independent of the LogicBitPattern array it mirrors;
            // only Update writes the two together.
            set { SetProperty(ref _LogicBitPatternInt, value); }
        }


        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitPattern { get; set; } = new bool[8];

        /// <summary>
        /// ロジックトリガ動作として、OR.ANDモード
        /// </summary>
        public LogicModeEnum LogicMode
        {
            // ビットが全てActiveの時に真、ゼロまたは不活性なビットがひとつでもあったら偽
            get { return _LogicMode; }
            // Only stored here from the device integer; no code in these classes evaluates the
            // mode.
            set { SetProperty(ref _LogicMode, value); }
        }
    }

    /// <summary>
    /// Stop Trigger
    /// </summary>
    public class StopTrigger : BindableBase
    {
        /// <summary>
        /// Same value mapping as StartTrigger's enums, but declared separately, so the types are
        /// distinct and converting between them needs a cast.
        /// </summary>
        public enum AnalogTypeEnum { Up = 0, Down = 1, WindowIn = 2, WindouwOut = 3 };
        public enum LogicModeEnum { OR, AND }

        int _TriggerCh;
        int _AnalogSolot;
        int _FilterTime;
        bool _Active;
        int _AnalogChannel;
        int _AnalogUpperThreshold;
        int _AnalogLowerThreshold;
        AnalogTypeEnum _AnalogType;
        int _LogicChannel;
        int _LogicBitActiveInt;
        int _LogicBitPatternInt;
        LogicModeEnum _LogicMode;

        /// <summary>
        /// トリガーCh
        /// </summary>
        public int TriggerCh
        {
            // Update does not assign the stop trigger's TriggerCh either, so it stays 0 unless set
            // through this setter.
            get { return _TriggerCh; }
            set { SetProperty(ref _TriggerCh, value); }
        }

        /// <summary>
        /// アナログのスロット
        /// </summary>
        public int AnalogSolot
        {
            get { return _AnalogSolot; }
            set { SetProperty(ref _AnalogSolot, value); }
        }

        /// <summary>
        /// フィルタ時間　1LSB=10ms
        /// </summary>
        public int FilterTime
        {
            get { return _FilterTime; }
            set { SetProperty(ref _FilterTime, value); }
        }

        /// <summary>
        /// Written from the StopTriggerActive slot; true only when that slot is exactly 1.
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { SetProperty(ref _Active, value); }
        }

        //
        // アナログトリガ
        //

        /// <summary>
        /// アナログのChannel
        /// </summary>
        public int AnalogChannel
        {
            get { return _AnalogChannel; }
            set { SetProperty(ref _AnalogChannel, value); }
        }

        /// <summary>
        /// 上限のしきい値
        /// </summary>
        public int AnalogUpperThreshold
        {
            get { return _AnalogUpperThreshold; }
            set { SetProperty(ref _AnalogUpperThreshold, value); }
        }

        /// <summary>
        /// 下限のしきい値
        /// </summary>
        public int AnalogLowerThreshold
        {
            get { return _AnalogLowerThreshold; }
            set { SetProperty(ref _AnalogLowerThreshold, value); }
        }

        /// <summary>
        /// アナログトリガ種別
        /// </summary>
        public AnalogTypeEnum AnalogType
        {
            get { return _AnalogType; }
            set { SetProperty(ref _AnalogType, value); }
        }

        //
        // ロジック―トリガ
        //

        /// <summary>
        /// ロジックチャンネル番号
        /// </summary>
        public int LogicChannel
        {
            get { return _LogicChannel; }
            set { SetProperty(ref _LogicChannel, value); }
        }

        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// int version
        /// </summary>
        public int LogicBitActiveInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitActiveInt; }
            set { SetProperty(ref _LogicBitActiveInt, value); }
        }

        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitActive = new bool[8];

        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// int version
        /// </summary>
        public int LogicBitPatternInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitPatternInt; }
            set { SetProperty(ref _LogicBitPatternInt, value); }
        }


        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitPattern { get; set; } = new bool[8];


        /// <summary>
        /// ロジックトリガ動作として、OR.ANDモード
        /// </summary>
        public LogicModeEnum LogicMode
        {
            // ビットが全てActiveの時に真、ゼロまたは不活性なビットがひとつでもあったら偽
            get { return _LogicMode; }
            set { SetProperty(ref _LogicMode, value); }
        }
    }


    /// <summary>
    /// Memory Trigger
    /// </summary>
    public class MemoryTrigger : BindableBase
    {
        /// <summary>
        /// Explicit values 0 OFF, 1 OR and 2 AND match the integer that Update casts from the
        /// MemoryTriggerMode slot.
        /// </summary>
        public enum ModeEnum { OFF = 0, OR = 1, AND = 2 };

        ModeEnum _Mode;

        /// <summary>
        /// メモリトリガ動作 0:OFF 1:OR 2:AND
        /// </summary>
        public ModeEnum Mode
        {
            get { return _Mode; }
            set { SetProperty(ref _Mode, value); }
        }

        /// <summary>
        /// メモリトリガch(1～18ch)
        /// </summary>
        public MemoryTriggerCh[] MemoryTriggerChes { get; set; } = new MemoryTriggerCh[18];

        /// <summary>
        /// Fills all 18 slots at construction so that Update can write into every channel without
        /// null checks.
        /// </summary>
        public MemoryTrigger()
        {
            for(int i = 0; i < MemoryTriggerChes.Length;i++)
            {
                // TriggerCh is one-based: index 0 becomes channel 1 and index 17 becomes channel
                // 18.
                MemoryTriggerChes[i] = new MemoryTriggerCh() { TriggerCh = i + 1 };
            }
        }
    }


    /// <summary>
    /// メモリトリガch(1～18ch)
    /// </summary>
    public class MemoryTriggerCh : BindableBase
    {
        /// <summary>
        /// Same fields as StartTrigger, but the enums used here are nested in this class and carry
        /// Description attributes, so MemoryTriggerCh.AnalogTypeEnum is a different type from
        /// StartTrigger.AnalogTypeEnum.
        /// </summary>
        private int _TriggerCh;
        private int _AnalogSolot;
        private int _FilterTime;
        private bool _Active;
        private int _AnalogChannel;
        private int _AnalogUpperThreshold;
        private int _AnalogLowerThreshold;
        private AnalogTypeEnum _AnalogType;
        private int _LogicChannel;
        private int _LogicBitActiveInt;
        private int _LogicBitPatternInt;
        private LogicModeEnum _LogicMode;

        /// <summary>
        /// トリガーCh
        /// </summary>
        public int TriggerCh
        {
            get { return _TriggerCh; }
            set { SetProperty(ref _TriggerCh, value); }
        }

        /// <summary>
        /// アナログのスロット
        /// </summary>
        public int AnalogSolot
        {
            get { return _AnalogSolot; }
            set { SetProperty(ref _AnalogSolot, value); }
        }

        /// <summary>
        /// フィルタ時間　1LSB=10ms
        /// </summary>
        public int FilterTime
        {
            get { return _FilterTime; }
            set { SetProperty(ref _FilterTime, value); }
        }

        /// <summary>
        /// Set by Update from the channel's Active slot; true only when that slot equals 1.
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { SetProperty(ref _Active, value); }
        }

        //
        // アナログトリガ
        //

        public enum AnalogTypeEnum
        {
            /// <summary>
            /// The numeric values 0 to 3 must stay fixed because Update casts the device integer
            /// directly to this type.
            /// </summary>
            [Description("AnalogTypeEnum_Up")]
            Up = 0,
            [Description("AnalogTypeEnum_Down")]
            Down = 1,
            [Description("AnalogTypeEnum_WinIn")]
            WindowIn = 2,
            [Description("AnalogTypeEnum_WinOut")]
            WindouwOut = 3
        };
        /// <summary>
        /// アナログのChannel
        /// </summary>
        public int AnalogChannel
        {
            get { return _AnalogChannel; }
            set { SetProperty(ref _AnalogChannel, value); }
        }

        /// <summary>
        /// 上限のしきい値
        /// </summary>
        public int AnalogUpperThreshold
        {
            get { return _AnalogUpperThreshold; }
            set { SetProperty(ref _AnalogUpperThreshold, value); }
        }

        /// <summary>
        /// 下限のしきい値
        /// </summary>
        public int AnalogLowerThreshold
        {
            get { return _AnalogLowerThreshold; }
            set { SetProperty(ref _AnalogLowerThreshold, value); }
        }

        /// <summary>
        /// アナログトリガ種別
        /// </summary>
        public AnalogTypeEnum AnalogType
        {
            get { return _AnalogType; }
            set { SetProperty(ref _AnalogType, value); }
        }

        // 
        // ロジック―トリガ
        //

        /// <summary>
        /// ロジックチャンネル番号
        /// </summary>
        public int LogicChannel
        {
            get { return _LogicChannel; }
            set { SetProperty(ref _LogicChannel, value); }
        }

        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// int version
        /// </summary>
        public int LogicBitActiveInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitActiveInt; }
            // Holds the whole mask, including any bits above 7 that the eight-element
            // LogicBitActive array cannot show.
            set { SetProperty(ref _LogicBitActiveInt, value); }
        }

        /// <summary>
        /// OR is 0 and AND is 1; Update casts the channel's LogicMode slot directly to this type.
        /// </summary>
        public enum LogicModeEnum
        {
            [Description("LogicModeEnum_OR")]
            OR,
            [Description("LogicModeEnum_AND")]
            AND
        }
        /// <summary>
        /// ビットトリガ型として、ビット毎に[OFF] [Pass] [Active] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitActive = new bool[8];


        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// int version
        /// </summary>
        public int LogicBitPatternInt
        {
            // ビットの長さはLogicBitActive.Lengthは8まで
            get { return _LogicBitPatternInt; }
            set { SetProperty(ref _LogicBitPatternInt, value); }
        }


        /// <summary>
        /// ビットトリガ型として、ビット毎に[Falling] [Rising] 設定
        /// bool version
        /// </summary>
        public bool[] LogicBitPattern = new bool[8];

        /// <summary>
        /// ロジックトリガ動作として、OR.ANDモード
        /// </summary>
        public LogicModeEnum LogicMode
        {
            // ビットが全てActiveの時に真、ゼロまたは不活性なビットがひとつでもあったら偽
            get { return _LogicMode; }
            set { SetProperty(ref _LogicMode, value); }
        }
    }

}
