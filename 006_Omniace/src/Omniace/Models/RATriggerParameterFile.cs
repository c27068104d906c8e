/*
 * Loads trigger settings from a parameter file: the trigger output switch, the start trigger, the
 * stop trigger, the common memory-trigger mode and 18 memory-trigger channels. Load opens the file
 * with a Profile and builds the four single groups through Profile.Get<T>. It then creates one
 * section per channel from 1 to 18, and each section reads its own keys from
 * "MemoryTriggerCh{n}Parameters". Start, stop and channel triggers share the same twelve fields,
 * but only the channel sections name their keys explicitly in this code.
 */
using System;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    /// <summary>
    /// The group properties and the channel array elements are null until Load has run.
    /// </summary>
    public class RATriggerParameterFile
    {
        // [トリガ出力設定]
        public TriggerParameters TriggerOutputParameters { get; set; }

        // [スタートトリガ]
        public StartTriggerParameters StartTriggerParameters { get; set; }

        // [ストップトリガ]
        public StopTriggerParameters StopTriggerParameters { get; set; }

        // [メモリトリガ]
        public MemoryTriggerCommonParameters MemoryTriggerCommonParameters { get; set; }

        // [メモリトリガチャンネル パラメータ ]
        public MemoryTriggerChParametersSection[] MemoryTriggerChParameters
        {
            get
            {
                return _MemoryTriggerChParameters;
            }
            // Load writes 18 elements by a fixed count, so an array assigned here must hold at
            // least 18.
            set
            {
                _MemoryTriggerChParameters = value;
            }
        }

        // 各メモリトリガチャンネル用
        private MemoryTriggerChParametersSection[] _MemoryTriggerChParameters = new MemoryTriggerChParametersSection[18];


        public async Task Load(StorageFile filePath)
        {
            Profile Pf = new Profile();
            // Open has to complete before the Get calls and the channel reads below, because they
            // all use the text it loads.
            await Pf.Open(filePath);

            // 各項目を読み込む
            TriggerOutputParameters = Pf.Get<TriggerParameters>();
            StartTriggerParameters = Pf.Get<StartTriggerParameters>();
            StopTriggerParameters = Pf.Get<StopTriggerParameters>();
            // Assigning these replaces earlier groups, so objects a caller already holds keep the
            // values from the previous file.
            MemoryTriggerCommonParameters = Pf.Get<MemoryTriggerCommonParameters>();
            // The bound is the fixed 18, not the array length, which is why the array size
            // matters.
            for (int i = 0; i < 18; i++)
            {
                MemoryTriggerChParameters[i] = new MemoryTriggerChParametersSection();
                // Channel sections are numbered from 1: i = 0 reads "MemoryTriggerCh1Parameters".
                MemoryTriggerChParameters[i].Read(Pf, i + 1);
            }
        }
    }

    // トリガ出力設定
    public class TriggerParameters
    {
        // トリガ出力の切り替え
        public int SwitchMode { get; set; }
    }

   
    /// <summary>
    /// Same twelve fields as StopTriggerParameters and MemoryTriggerChParametersSection, but filled
    /// by Profile.Get rather than by an explicit Read.
    /// </summary>
    public class StartTriggerParameters
    {
        // ID
        public int ID { get; set; }
        // スロット番号
        public int Slot { get; set; }
        // フィルタ時間
        public int FilterTime { get; set; }
        // チャネルトリガ
        public int ChTriggerActive { get; set; }

        // アナログトリガ使用CH
        public int Analog_Ch { get; set; }
        // アナログ上限スレッショルド
        public int Analog_UpperThreshold { get; set; }
        // アナログ下限スレッショルド
        public int Analog_LowerThreshold { get; set; }
        // アナログトリガ動作
        public int Analog_TriggerType { get; set; }

        // ロジックトリガ使用CH
        public int Logic_Ch { get; set; }
        // ビット切り替え有効
        public int Logic_BitActive { get; set; }
        // Hi/Lo
        public int Logic_BitHighLow { get; set; }
        // 動作
        public int Logic_Mode { get; set; }
    }

    public class StopTriggerParameters
    {
        // ID
        public int ID { get; set; }
        // スロット番号
        public int Slot { get; set; }
        // フィルタ時間
        public int FilterTime { get; set; }
        // チャネルトリガ
        public int ChTriggerActive { get; set; }

        // アナログトリガ使用CH
        public int Analog_Ch { get; set; }
        // アナログ上限スレッショルド
        public int Analog_UpperThreshold { get; set; }
        // アナログ下限スレッショルド
        public int Analog_LowerThreshold { get; set; }
        // アナログトリガ動作
        public int Analog_TriggerType { get; set; }

        // ロジックトリガ使用CH
        public int Logic_Ch { get; set; }
        // ビット切り替え有効
        public int Logic_BitActive { get; set; }
        // Hi/Lo
        public int Logic_BitHighLow { get; set; }
        // 動作
        public int Logic_Mode { get; set; }
    }
    /// <summary>
    /// Holds the single trigger mode shared by every memory-trigger channel.
    /// </summary>
    public class MemoryTriggerCommonParameters
    {
        //メモリトリガ共通パラメータ トリガ動作モード
        public int Mode { get; set; }
    }

    /// <summary>
    /// Settings for one memory-trigger channel, filled by Read from its own numbered section.
    /// </summary>
    public class MemoryTriggerChParametersSection
    {
        // ID
        public int ID { get; set; }
        // スロット番号
        public int Slot { get; set; }
        // フィルタ時間
        public int FilterTime { get; set; }
        // チャネルトリガ
        public int ChTriggerActive { get; set; }

        // アナログトリガ使用CH
        public int Analog_Ch { get; set; }
        // アナログ上限スレッショルド
        public int Analog_UpperThreshold { get; set; }
        // アナログ下限スレッショルド
        public int Analog_LowerThreshold { get; set; }
        // アナログトリガ動作
        public int Analog_TriggerType { get; set; }

        // ロジックトリガ使用CH
        public int Logic_Ch { get; set; }
        // ビット切り替え有効
        public int Logic_BitActive { get; set; }
        // Hi/Lo
        public int Logic_BitHighLow { get; set; }
        // 動作
        public int Logic_Mode { get; set; }

        // メモリトリガチャンネルのパラメータ値を読み込む
        public void Read(Profile pf, int index)
        {
            // For index 5 the section name is "MemoryTriggerCh5Parameters"; every call below
            // passes 0 as the default value.
            string strKey = "MemoryTriggerCh" + index + "Parameters";
            this.ID = pf.GetProfileIntValue(strKey, "ID", 0);
            this.Slot = pf.GetProfileIntValue(strKey, "Slot", 0);
            this.FilterTime = pf.GetProfileIntValue(strKey, "FilterTime", 0);
            this.ChTriggerActive = pf.GetProfileIntValue(strKey, "ChTriggerActive", 0);

            // The four analog keys: the channel used, the upper and lower thresholds, and the
            // trigger type.
            this.Analog_Ch = pf.GetProfileIntValue(strKey, "Analog_Ch", 0);
            this.Analog_UpperThreshold = pf.GetProfileIntValue(strKey, "Analog_UpperThreshold", 0);
            this.Analog_LowerThreshold = pf.GetProfileIntValue(strKey, "Analog_LowerThreshold", 0);
            this.Analog_TriggerType = pf.GetProfileIntValue(strKey, "Analog_TriggerType", 0);

            // The four logic keys: the channel used, the bit-switch flag, the high/low level and
            // the operating mode.
            this.Logic_Ch = pf.GetProfileIntValue(strKey, "Logic_Ch", 0);
            this.Logic_BitActive = pf.GetProfileIntValue(strKey, "Logic_BitActive", 0);
            this.Logic_BitHighLow = pf.GetProfileIntValue(strKey, "Logic_BitHighLow", 0);
            this.Logic_Mode = pf.GetProfileIntValue(strKey, "Logic_Mode", 0);
        }
    }
}
