/*
 * Rebuilds a recorder's slot, record, trigger, status and memory-status model from a saved record
 * folder, so that a recording can be played back. Setting RecordDataFolderName marks the model as
 * unloaded. Load then disposes the current slots and reads the record parameter, module parameter,
 * trigger and header files in a fixed order, because the header reader and the record-info builder
 * depend on the parameters and slots loaded before them. Load raises SaiseiLoaded only when every
 * step returns normally. SaveGUIModuleParameterFile and MakeSlotsGUIAsync write and read the same
 * INI keys for per-channel view settings and the custom unit list. Static command handlers parse
 * STX/ETX-framed parameters for the unit list and the record-name settings; each has a check
 * variant that validates without applying anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using UwpGBM;

using Prism.Mvvm;
using Windows.UI;
using Windows.Storage;
using Windows.UI.Core;
using Omniace.Modules;
using Omniace.ViewModels;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.Models
{
    /// <summary>
    /// RA3100全体の構造構成クラス
    /// </summary>
    public class RA3100Structure : BindableBase, IDisposable
    {
        /// <summary>
        /// RA3100状態格納バッファマネージャー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100Status;

        /// <summary>
        /// RA3100モジュールパラメータ格納バッファマネージャー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100ModuleParameter;

        /// <summary>
        /// RA3100記録パラメータ格納バッファマネージャー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100RecordParameter;

        /// <summary>
        /// RA3100イベント格納バッファマネージャー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100Event;

        /// <summary>
        /// RA3100記録メモリ状態格納バッファマネージャー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100MemStatus;

        /// <summary>
        /// RA3100のデータ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100MonitorFrame;

        /// <summary>
        /// RA3100のデータ格納バッファー(スクロール用データ)
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100MonitorScroll;

        /// <summary>
        /// RA3100のデータ格納バッファー(スペクトラム機能用サンプルデータ)
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100FFTSampData;

        /// <summary>
        /// RA3100のトリガー設定格納用バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100TriggerParameter;

        /// <summary>
        /// RA3100のシステム格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100System;

        /// <summary>
        /// RA3100のメモリモニターフレーム用データ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100MemoryMonitorFrame;

        /// <summary>
        /// RA3100のメモリモニター画面スクロール用データ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100MemoryMonitorScroll;

        /// <summary>
        /// RA3100のSSDモニターフレーム用データ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100SSDMonitorFrame;

        /// <summary>
        /// RA3100のSSDモニター画面スクロール用データ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100SSDMonitorScroll;

        /// <summary>
        /// RA3100のプリンターモニター画面スクロール用データ格納バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100PrinterMonitorScroll;

        /// <summary>
        /// RA3100のOS情報バッファー
        /// </summary>
        GlobalBufferManagerEx GBMbRa3100OSInfo;

        /// <summary>
        /// RA3100状態
        /// </summary>
        public RA3100Status RA3100Status { get; set; } = new RA3100Status();

        /// <summary>
        /// RA3100記録パラメータ
        /// </summary>
        public RA3100RecordParameter RA3100RecordParameter { get; set; } = new RA3100RecordParameter();

        /// <summary>
        /// RA3100イベント
        /// </summary>
        public RA3100Event RA3100Event { get; set; } = new RA3100Event();

        /// <summary>
        /// RA3100記録メモリ状態
        /// </summary>
        public RA3100MemStatus RA3100MemStatus { get; set; } = new RA3100MemStatus();

        /// <summary>
        /// RA3100モジュールパラメータ
        /// </summary>
        public Slot[] Slot { get; set; } = new Slot[Constant.SlotNum];

        /// <summary>
        /// RA3100システム情報
        /// </summary>
        public RA3100System RA3100System { get; set; } = new RA3100System();

        /// <summary>
        /// RA3100トリガー設定
        /// </summary>
        public RA3100TriggerParameter RA3100TriggerParameter { get; set; } = new RA3100TriggerParameter();

        /// <summary>
        /// 記録データ情報
        /// </summary>
        public RecordDataInfo RecordDataInfo { get; set; } = new RecordDataInfo();

        /// <summary>
        /// OS情報
        /// </summary>
        public RA3100OSInfo RA3100OSInfo { get; set; } = new RA3100OSInfo();

        /// <summary>
        /// エラー情報
        /// </summary>
        public RA3100ErrorInfo RA3100ErrorInfo { get; set; } = new RA3100ErrorInfo();

        /// <summary>
        /// UxServerからの通信情報
        /// </summary>
        public RA3100Server RA3100Server { get; set; } = new RA3100Server();

        /// <summary>
        /// 読み込み終わったか
        /// </summary>
        public bool Loaded { get; private set; } = true;

        /// <summary>
        /// スロット更新終わったか
        /// </summary>
        public event EventHandler SlotUpdated;

        /// <summary>
        /// 再生読込完了
        /// </summary>
        public event EventHandler SaiseiLoaded;

        /// <summary>
        /// プリンターサンプル点数
        /// </summary>
        public long PrinterSampleCount { get; set; }

        /// <summary>
        /// SSDサンプル点数
        /// </summary>
        public long StorageSampleCount { get; set; }

        /// <summary>
        /// メモリ最大ブロック数
        /// </summary>
        public long MemoryBlockCount { get; set; }

        /// <summary>
        /// 記録データフォルダ名
        /// </summary>
        private string _RecordDataFolderName = String.Empty;

        /// <summary>
        /// 記録データフォルダ名
        /// </summary>
        public string RecordDataFolderName
        {
            // Reads the backing field directly. The setter below compares against this getter
            // before SetProperty stores the new value, so Loaded is judged against the old name.
            get => _RecordDataFolderName;
            set
            {
                // Only a real change touches Loaded. Assigning the same name again leaves Loaded
                // exactly as it was.
                if (RecordDataFolderName != value)
                {
                    // An empty name means no record is selected, so there is nothing to wait for
                    // and Loaded becomes true at once. Load builds empty slots for this case.
                    if (value == String.Empty)
                    {
                        Loaded = true;
                    }
                    else
                    {
                        // A new non-empty name sets Loaded to false. It becomes true again only
                        // when Load reaches its end, so an exception anywhere in Load leaves it
                        // false.
                        Loaded = false;
                    }
                }
                // SetProperty runs after Loaded has been updated. Any handler of the name change
                // that reads Loaded therefore already sees the value that matches the new name.
                SetProperty(ref _RecordDataFolderName, value);
            }
        }

        /// <summary>
        /// The default custom unit table has eleven entries. The unit-list command handlers index
        /// exactly eleven positions through the list indexer, so the list must keep at least that
        /// many items. MakeSlotsGUIAsync replaces the contents with Constant.UnitCustomNum entries
        /// when the saved file has a positive count.
        /// </summary>
        List<string> _ConversionUnitsCustomList = new List<string> { "N", "Pa", "mm", "με", "m/s²", "°C", "Ω",  "kg", "kgf", "kgf/cm²", "g" };

        /// <summary>
        /// カスタム波形単位リスト
        /// </summary>
        public List<string> ConversionUnitsCustomList
        { 
            get => _ConversionUnitsCustomList; 
            set 
            {
                // Replacing the whole list raises change notification. UICommandUnitList edits
                // items in place instead, which does not pass through this setter.
                SetProperty(ref _ConversionUnitsCustomList, value);
            }
        }

        /// <summary>
        /// チャンネルカラー定義関数
        /// </summary>
        /// <param name="number">色番号0～17</param>
        /// <returns>色</returns>
        public static Color ConvertChannelColor(int number)
        {
            // A new Color starts with A, R, G and B all zero. Any number outside 0 to 17 falls
            // through the switch and returns a fully transparent colour instead of throwing.
            Color result = new Color();

            // Each case sets full opacity (A = 0xff) and a fixed RGB triple. MakeSlotsGUIAsync
            // assigns the slot index as the colour index in its fallback paths, so slots 0 to 8
            // then use the first nine entries.
            switch (number)
            {
                case 0:
                    result.A = 0xff;
                    result.R = 0x4e;
                    result.G = 0xb3;
                    result.B = 0xd2;

                    break;

                case 1:
                    result.A = 0xff;
                    result.R = 0xe9;
                    result.G = 0x7b;
                    result.B = 0xff;

                    break;

                case 2:
                    result.A = 0xff;
                    result.R = 0xf8;
                    result.G = 0xe7;
                    result.B = 0x1c;

                    break;

                case 3:
                    result.A = 0xff;
                    result.R = 0xdb;
                    result.G = 0xdb;
                    result.B = 0xdb;

                    break;

                case 4:
                    result.A = 0xff;
                    result.R = 0x0b;
                    result.G = 0xf4;
                    result.B = 0x00;

                    break;

                case 5:
                    result.A = 0xff;
                    result.R = 0xe0;
                    result.G = 0x10;
                    result.B = 0x92;

                    break;

                case 6:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0x78;
                    result.B = 0xf4;

                    break;

                case 7:
                    result.A = 0xff;
                    result.R = 0xba;
                    result.G = 0xf4;
                    result.B = 0x00;

                    break;

                case 8:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0x00;
                    result.B = 0x16;

                    break;

                case 9:
                    result.A = 0xff;
                    result.R = 0x6c;
                    result.G = 0x6c;
                    result.B = 0x6c;

                    break;

                case 10:
                    result.A = 0xff;
                    result.R = 0xc0;
                    result.G = 0x00;
                    result.B = 0x45;

                    break;

                case 11:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0xc0;
                    result.B = 0xff;

                    break;

                case 12:
                    result.A = 0xff;
                    result.R = 0x80;
                    result.G = 0x80;
                    result.B = 0x00;

                    break;

                case 13:
                    result.A = 0xff;
                    result.R = 0xd0;
                    result.G = 0xff;
                    result.B = 0xaf;

                    break;

                case 14:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0x90;
                    result.B = 0x00;

                    break;

                case 15:
                    result.A = 0xff;
                    result.R = 0xd0;
                    result.G = 0xb0;
                    result.B = 0xff;

                    break;

                case 16:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0xb0;
                    result.B = 0xb0;

                    break;

                case 17:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0x80;
                    result.B = 0x00;

                    break;
            }

            // Color is a struct, so each caller receives its own value and cannot change the
            // table.
            return result;
        }

        /// <summary>
        /// チャンネルカラー定義関数(PDF用)
        /// </summary>
        /// <param name="number">色番号0～17</param>
        /// <returns>色</returns>
        public static Color ConvertChannelColorForPDF(int number)
        {
            // Uses the same lookup rule as ConvertChannelColor, including the transparent result
            // for numbers outside 0 to 17.
            Color result = new Color();

            switch (number)
            {
                case 0:
                    result.A = 0xff;
                    result.R = 0x4e;
                    result.G = 0xb3;
                    result.B = 0xd2;

                    break;

                case 1:
                    result.A = 0xff;
                    result.R = 0xe9;
                    result.G = 0x7b;
                    result.B = 0xff;

                    break;

                case 2:
                    result.A = 0xff;
                    result.R = 0xf8;
                    result.G = 0xe7;
                    result.B = 0x1c;

                    break;

                // Number 3 is the only entry whose RGB differs from ConvertChannelColor. Every
                // other case repeats the screen table, so screen and PDF colours stay matched only
                // while both tables are edited together.
                case 3:
                    result.A = 0xff;
                    result.R = 0x24;
                    result.G = 0x24;
                    result.B = 0x24;

                    break;

                case 4:
                    result.A = 0xff;
                    result.R = 0x0b;
                    result.G = 0xf4;
                    result.B = 0x00;

                    break;

                case 5:
                    result.A = 0xff;
                    result.R = 0xe0;
                    result.G = 0x10;
                    result.B = 0x92;

                    break;

                case 6:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0x78;
                    result.B = 0xf4;

                    break;

                case 7:
                    result.A = 0xff;
                    result.R = 0xba;
                    result.G = 0xf4;
                    result.B = 0x00;

                    break;

                case 8:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0x00;
                    result.B = 0x16;

                    break;

                case 9:
                    result.A = 0xff;
                    result.R = 0x6c;
                    result.G = 0x6c;
                    result.B = 0x6c;

                    break;

                case 10:
                    result.A = 0xff;
                    result.R = 0xc0;
                    result.G = 0x00;
                    result.B = 0x45;

                    break;

                case 11:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0xc0;
                    result.B = 0xff;

                    break;

                case 12:
                    result.A = 0xff;
                    result.R = 0x80;
                    result.G = 0x80;
                    result.B = 0x00;

                    break;

                case 13:
                    result.A = 0xff;
                    result.R = 0xd0;
                    result.G = 0xff;
                    result.B = 0xaf;

                    break;

                case 14:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0x90;
                    result.B = 0x00;

                    break;

                case 15:
                    result.A = 0xff;
                    result.R = 0xd0;
                    result.G = 0xb0;
                    result.B = 0xff;

                    break;

                case 16:
                    result.A = 0xff;
                    result.R = 0xff;
                    result.G = 0xb0;
                    result.B = 0xb0;

                    break;

                case 17:
                    result.A = 0xff;
                    result.R = 0x00;
                    result.G = 0x80;
                    result.B = 0x00;

                    break;
            }

            return result;
        }

        /// <summary>
        /// GBMの割り当て
        /// </summary>
        /// <param name="raCentral"></param>
        public void SetGBM(ComRACentral raCentral) 
        {
            // Takes the sixteen buffer manager references from raCentral, one per field. Every
            // field is overwritten, so calling SetGBM again rebinds all sixteen to the new source.
            this.GBMbRa3100Status = raCentral.GBMbRa3100Status;

            this.GBMbRa3100ModuleParameter = raCentral.GBMbRa3100ModuleParameter;

            this.GBMbRa3100RecordParameter = raCentral.GBMbRa3100RecordParameter;

            this.GBMbRa3100Event = raCentral.GBMbRa3100Event;

            this.GBMbRa3100MemStatus = raCentral.GBMbRa3100MemStatus;

            this.GBMbRa3100MonitorFrame = raCentral.GBMbRa3100MonitorFrame;


            this.GBMbRa3100MonitorScroll = raCentral.GBMbRa3100MonitorScroll;

            this.GBMbRa3100FFTSampData = raCentral.GBMbRa3100FFTSampData;

            this.GBMbRa3100TriggerParameter = raCentral.GBMbRa3100TriggerParameter;

            this.GBMbRa3100System = raCentral.GBMbRa3100System;

            this.GBMbRa3100MemoryMonitorFrame = raCentral.GBMbRa3100MemoryMonitorFrame;

            this.GBMbRa3100MemoryMonitorScroll = raCentral.GBMbRa3100MemoryMonitorScroll;

            this.GBMbRa3100SSDMonitorFrame = raCentral.GBMbRa3100SSDMonitorFrame;

            this.GBMbRa3100SSDMonitorScroll = raCentral.GBMbRa3100SSDMonitorScroll;

            this.GBMbRa3100PrinterMonitorScroll = raCentral.GBMbRa3100PrinterMonitorScroll;

            this.GBMbRa3100OSInfo = raCentral.GBMbRa3100OSInfo;

            return;
        }

        /// <summary>
        /// GUIファイル書きこみ
        /// </summary>
        /// <returns></returns>
        public async Task SaveGUIModuleParameterFile(StorageFolder folderPath)
        {
            // Builds the whole INI text in memory first. The file is created only after the text
            // is complete, so an exception while formatting a channel leaves any existing file
            // untouched.
            StringBuilder text = new StringBuilder(1024);

            //スロット情報をファイルに書きこむ
            for (int i = 0; i < Slot.Length; i++)
            {
                // Only inserted or newly inserted slots get a section. Other slots are absent from
                // the file, and MakeSlotsGUIAsync likewise reads sections only for slots in these
                // two states.
                if (Slot[i].Status == Omniace.Models.Slot.SlotStatus.Inserted
                || Slot[i].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                {
                    // The section name uses the zero-based slot index, e.g. slot 0 writes [Slot0].
                    // This matches the "Slot" + i section names that MakeSlotsGUIAsync reads back.
                    text.Append($"[Slot{i}]\n");
                    // The module type is stored so the reader can compare it with the module now
                    // in the slot. Saved channel settings are restored only when the two types
                    // match.
                    text.Append($"Type={Slot[i].Module.Type}\n");
                    for (int j = 0; j < Slot[i].Module.Channels.Length; j++)
                    {
                        // The format keeps at least one decimal digit and drops trailing zeros
                        // after it, e.g. 5 becomes 5.0 and 0.125 stays 0.125. The reader parses
                        // these two keys back with GetProfileDecimalValue.
                        text.Append($"ViewMax{j}={Slot[i].Module.Channels[j].ViewMax.ToString("0.0############################")}\n");
                        text.Append($"ViewMin{j}={Slot[i].Module.Channels[j].ViewMin.ToString("0.0############################")}\n");
                        // ViewRange, ViewPosition and the keys below are written with their
                        // default ToString output. The reader parses ViewRange and ViewPosition
                        // back as floats and the colour index and sheet number as ints.
                        text.Append($"ViewRange{j}={Slot[i].Module.Channels[j].ViewRange}\n");
                        text.Append($"ViewPosition{j}={Slot[i].Module.Channels[j].ViewPosition}\n");
                        text.Append($"ChannelColorIndex{j}={Slot[i].Module.Channels[j].ChannelColorIndex}\n");

                        // Each key carries the channel index as a suffix, e.g. SheetNo2 for
                        // channel 2, so all channels of a slot share one section. A sheet number
                        // of 0 is written as-is; the loader later treats 0 as unassigned and
                        // places such channels automatically.
                        text.Append($"SheetNo{j}={Slot[i].Module.Channels[j].SheetNo}\n");
                        // The name is written verbatim. On load it is cut to
                        // Constant.ChNameMaxLength characters if longer, so a longer name saved
                        // here does not come back whole.
                        text.Append($"Name{j}={Slot[i].Module.Channels[j].Name}\n");
                        // The area name is saved as text. On load it goes through GetAreaName, so
                        // any text that does not name an area comes back as G1.
                        text.Append($"AssignedAreaName{j}={Slot[i].Module.Channels[j].AssignedAreaName}\n");
                        // The visibility flag is written as True or False. When the key is
                        // missing, the loader makes the channel visible regardless of its current
                        // state.
                        text.Append($"ChannelVisibility{j}={Slot[i].Module.Channels[j].ChannelVisibility}\n");
                        // Inversion is saved as a bool. When the key is missing on load, it falls
                        // back to false rather than to the current value.
                        text.Append($"WaveInversion{j}={Slot[i].Module.Channels[j].WaveInversion}\n");

                        // Conversion keys are written only when the channel has a
                        // ConversionSetting. The reader checks the same null condition, so
                        // channels without one never read these keys.
                        if (Slot[i].Module.Channels[j].ConversionSetting != null)
                        {
                            // ConversionType is saved as its integer value and cast straight back
                            // to the enum on load, so reordering that enum would change the
                            // meaning of existing files.
                            text.Append($"ConversionType{j}={(int)Slot[i].Module.Channels[j].ConversionSetting.ConversionType}\n");
                            // Gain and offset are always written, but the reader applies them only
                            // when the loaded type is Correnction; the two-point values are
                            // applied only for Points.
                            text.Append($"ConversionGain{j}={Slot[i].Module.Channels[j].ConversionSetting.ConversionGain}\n");
                            text.Append($"ConversionOffset{j}={Slot[i].Module.Channels[j].ConversionSetting.ConversionOffset}\n");
                            text.Append($"ConversionBeforeValue1{j}={Slot[i].Module.Channels[j].ConversionSetting.BeforeValue1}\n");
                            text.Append($"ConversionBeforeValue2{j}={Slot[i].Module.Channels[j].ConversionSetting.BeforeValue2}\n");
                            text.Append($"ConversionValue1{j}={Slot[i].Module.Channels[j].ConversionSetting.ConversionValue1}\n");
                            text.Append($"ConversionValue2{j}={Slot[i].Module.Channels[j].ConversionSetting.ConversionValue2}\n");
                            // The unit index is written as stored. On load a missing key sets it
                            // to 0 rather than keeping the current index.
                            text.Append($"ConversionUnitIndex{j}={Slot[i].Module.Channels[j].ConversionSetting.ConversionUnitIndex}\n");
                        }

                        // RA30_105 channels carry eight sub-channel visibility flags and area
                        // names. The as cast relies on every channel of such a module being a
                        // ModuleRA30_105Channel, and the reader restores these keys only when the
                        // saved type is also RA30_105.
                        if (Slot[i].Module.Type == (int)Constant.ModuleType.RA30_105)
                        {
                            var temp_channel = Slot[i].Module.Channels[j] as Omniace.Modules.ModuleRA30_105Channel;

                            // SettingUnit is written by enum name. The reader accepts it only when
                            // Enum.IsDefined finds that exact name, and otherwise falls back to
                            // _8bit.
                            text.Append($"SettingUnit{j}={temp_channel.SettingUnit.ToString()}\n");
                            // DispAmp is written with default formatting and read back as a
                            // double. A missing key loads as 0.5, not as the current value.
                            text.Append($"DispAmp{j}={temp_channel.DispAmp.ToString()}\n");
                            text.Append($"ChannelCh1Visibility{j}={temp_channel.ChannelCh1Visibility}\n");
                            text.Append($"ChannelCh2Visibility{j}={temp_channel.ChannelCh2Visibility}\n");
                            text.Append($"ChannelCh3Visibility{j}={temp_channel.ChannelCh3Visibility}\n");
                            text.Append($"ChannelCh4Visibility{j}={temp_channel.ChannelCh4Visibility}\n");
                            text.Append($"ChannelCh5Visibility{j}={temp_channel.ChannelCh5Visibility}\n");
                            text.Append($"ChannelCh6Visibility{j}={temp_channel.ChannelCh6Visibility}\n");
                            text.Append($"ChannelCh7Visibility{j}={temp_channel.ChannelCh7Visibility}\n");
                            text.Append($"ChannelCh8Visibility{j}={temp_channel.ChannelCh8Visibility}\n");
                            // Sub-channel area names are saved as text and go through GetAreaName
                            // on load, like the main channel's area name.
                            text.Append($"ChannelCh1AssignedAreaName{j}={temp_channel.ChannelCh1AssignedAreaName}\n");
                            text.Append($"ChannelCh2AssignedAreaName{j}={temp_channel.ChannelCh2AssignedAreaName}\n");
                            text.Append($"ChannelCh3AssignedAreaName{j}={temp_channel.ChannelCh3AssignedAreaName}\n");
                            text.Append($"ChannelCh4AssignedAreaName{j}={temp_channel.ChannelCh4AssignedAreaName}\n");
                            text.Append($"ChannelCh5AssignedAreaName{j}={temp_channel.ChannelCh5AssignedAreaName}\n");
                            text.Append($"ChannelCh6AssignedAreaName{j}={temp_channel.ChannelCh6AssignedAreaName}\n");
                            text.Append($"ChannelCh7AssignedAreaName{j}={temp_channel.ChannelCh7AssignedAreaName}\n");
                            text.Append($"ChannelCh8AssignedAreaName{j}={temp_channel.ChannelCh8AssignedAreaName}\n");
                        }
                    }
                }
            }

            //ユーザーセットユニット情報をファイルに書きこむ
            text.Append($"[ConversionUnitsCustom]\n");
            // Count tells the reader whether to replace its list at all. The reader then reads
            // Constant.UnitCustomNum entries whatever this count says.
            text.Append($"Count={this.ConversionUnitsCustomList.Count}\n");

            // Units are written as Unit0, Unit1 and so on in list order, so list positions survive
            // a save and load.
            for (int i = 0; i < this.ConversionUnitsCustomList.Count; i++)
            {
                text.Append($"Unit{i}={this.ConversionUnitsCustomList[i]}\n");
            }

            //ファイルに保存
            StorageFile file = await Utility.CreateFileAsyncRetry(folderPath, "GUIModuleParameterFile.ini", CreationCollisionOption.ReplaceExisting);
            // Makes code-page encodings available process-wide before the file is written. The
            // writer below uses UTF-8 either way.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            // The file was created with ReplaceExisting, so the stream starts on an empty file.
            // StreamWriter with Encoding.UTF8 writes a byte-order mark before the text.
            using (Stream s = await file.OpenStreamForWriteAsync())
            using (var writer = new StreamWriter(s, System.Text.Encoding.UTF8))  // すでにファイルが存在していたら、常に上書きする
            {
                // Every key line ends with a line feed only, and WriteLineAsync appends one more
                // line break after the last line.
                await writer.WriteLineAsync(text.ToString());

            }

            text = null;

            return;
        }
        
        /// <summary>
        /// 記録ヘッダーファイル読込（処理なし）
        /// </summary>
        /// <returns></returns>
        public async Task ReadRecordHeaderFile()
        {
            return;
        }

        /// <summary>
        /// ドライブを再生したときに自動ロードを実行する。
        /// </summary>
        /// <param name="storageFolder">再生対象のフォルダ</param>
        /// <returns></returns>
        public async Task Load(StorageFolder storageFolder)
        {
            // Disposes every current slot before anything is read. The same instance is reused for
            // each playback, so this runs on every Load, including the empty-name case.
            Dispose();

            // With no folder selected, the model is reset. Status, event, memory-status and
            // record-parameter objects become null rather than empty, so ReadRecordHeaderFile and
            // the memory branch of GetSampleCount must not run until a folder is loaded. The
            // trigger settings get a fresh default object.
            if (RecordDataFolderName == String.Empty)
            {
                RA3100Event = null;
                RA3100MemStatus = null;
                RA3100RecordParameter = null;
                RA3100Status = null;
                RA3100TriggerParameter = new RA3100TriggerParameter();

                // Nine empty slots, indices 0 to 8, each hold a ModuleNone and are marked
                // uninserted. The slot loops in this class therefore see no inserted module and
                // write or read no slot sections.
                Slot = new Slot[]
                {
                                new Slot(0, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(1, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(2, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(3, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(4, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(5, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(6, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(7, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported),
                                new Slot(8, new ModuleNone(), Omniace.Models.Slot.SlotStatus.Uninserted, Omniace.Models.Slot.FPGASupportStatus.Supported)
                };
            }
            else
            {
                // Throws if the named subfolder does not exist under storageFolder. The exception
                // leaves Loaded false and SaiseiLoaded unraised.
                StorageFolder folder = await storageFolder.GetFolderAsync(RecordDataFolderName);

                // The record parameters must be read first. ReadRecordHeaderFile checks their
                // RecordActive flags and block count, and MakeRecordDataInfo derives record
                // target, term and sampling times from them. The false return is not checked here,
                // so after a failure the previous RA3100RecordParameter stays in use.
                await MakeRacordParameterAsync(folder);

                // Slots are built before the header and the record info, because
                // RecordDataInfo.GetModule and GetModuleVersion read the modules and version
                // strings set here. A missing RAModuleParameter.txt throws out of Load.
                await MakeSlotsAsync(folder);

                // If the trigger file is missing or unreadable, this returns false and the
                // previous RA3100TriggerParameter is kept; Load continues either way.
                await MakeTriggerParameterAsync(folder);

                // Calls the overload that takes a folder, not the parameterless one. It fills
                // RA3100Status and RA3100MemStatus and needs RecordDataFolderName to parse as a
                // long.
                await ReadRecordHeaderFile(folder);

                // This is the last step. It builds RecordDataInfo from the parameters and slots
                // loaded above, and it rethrows if GUISettingKirokuFile.ini cannot be read.
                await MakeRecordDataInfo(folder);
            }

            // Reached only when every step above returned normally, whether a folder was loaded or
            // the model was reset.
            Loaded = true;

            // Subscribers run synchronously inside Load, before the returned task completes.
            if(SaiseiLoaded != null)
            {
                SaiseiLoaded(this, EventArgs.Empty);
            }

            return;
        }

        /// <summary>
        /// 記録パラメータファイルから読込
        /// </summary>
        /// <param name="Folder"></param>
        /// <returns></returns>
        public async Task<bool> MakeRacordParameterAsync(StorageFolder Folder)
        {
            // Any exception from opening, parsing or mapping the file is swallowed and reported as
            // false, leaving RA3100RecordParameter unchanged. A true result means the new object
            // replaced the old one completely.
            try
            {
                RARecordParameterFile recordParameterFile = new RARecordParameterFile();
                // The file name is fixed. A folder without RARecordParameter.txt makes this method
                // return false.
                StorageFile file = await Folder.GetFileAsync("RARecordParameter.txt");
                await recordParameterFile.Load(file);

                RA3100RecordParameter recordParameter = new RA3100RecordParameter();

                // Fills a flat int array sized by the record-parameter buffer constants, then
                // hands it to RA3100RecordParameter.Update. The file is thus decoded through the
                // same Update path that takes a GBMSampleDataArray, and each value goes to the
                // offset named in GBMStructure.GBMRecordParameter.
                UwpGBM.GBMSampleDataArray<int> _gBMRecordParameterSampleData = new UwpGBM.GBMSampleDataArray<int>(Constant.GBMbRa3100RecordParameteriNumberChannels, Constant.GBMbRa3100RecordParameteriNumberChannelElements, 1);

                // Common parameters come first: preset, record count and maximum-record mode are
                // copied one to one into their slots.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordPreset]
                    = recordParameterFile.CommomParameters.RecordPreSet;
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTimes]
                    = recordParameterFile.CommomParameters.RecordNumber;
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MaximumRecordMode]
                    = recordParameterFile.CommomParameters.RecordMaxmumMode;


                // The record term is split into two 32-bit halves because the array holds ints.
                // GetBytes gives the value's bytes in platform order, so on a little-endian
                // machine bytes 4 to 7 are the upper half. For example, a 64-bit term of
                // 0x0000000500000007 gives RecordTermH = 5 and RecordTermL = 7.
                byte[] i8RecordTerm = BitConverter.GetBytes(recordParameterFile.CommomParameters.RecordTerm);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTermH]
                    = BitConverter.ToInt32(i8RecordTerm, 4);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTermL]
                    = BitConverter.ToInt32(i8RecordTerm, 0);

                // The sample count is copied directly into its own int slot and is not split into
                // halves.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordSampleCount]
                    = recordParameterFile.CommomParameters.RecordSampleCount;


                // Packs the wait time as the decimal digits YYMMDDhhmmss, with the year stored as
                // its offset from 2000 in the ten-billions place. The L suffix makes that product
                // 64-bit, since it exceeds int range for any offset of 1 or more. For example, an
                // offset of 1 with all other fields zero packs to 10000000000, which splits below
                // into upper word 2 and lower word 1410065408.
                i8RecordTerm = BitConverter.GetBytes((
                    (recordParameterFile.CommomParameters.RecordWaitTime_year - 2000) * 10000000000L
                    + recordParameterFile.CommomParameters.RecordWaitTime_mon * 100000000
                    + recordParameterFile.CommomParameters.RecordWaitTime_day * 1000000
                    + recordParameterFile.CommomParameters.RecordWaitTime_hour * 10000
                    + recordParameterFile.CommomParameters.RecordWaitTime_min * 100
                    + recordParameterFile.CommomParameters.RecordWaitTime_sec
                    )
                );
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordStartTimerUpper32bit]
                    = BitConverter.ToInt32(i8RecordTerm, 4);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordStartTimerLower32bit]
                    = BitConverter.ToInt32(i8RecordTerm, 0);


                // Interval, start-up recording flag and control mode are copied as single values.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.IntervalTerm]
                    = recordParameterFile.CommomParameters.RecordIntervalTerm;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.StartUpRecordingActive]
                    = recordParameterFile.CommomParameters.FirstRecordActive;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.ControlMode]
                    = recordParameterFile.CommomParameters.ControlMode;


                // Printer, SSD and memory settings follow the same pattern: an active flag, a
                // sampling selection, and a user sampling cycle split into high and low 32-bit
                // words.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordActive]
                    = recordParameterFile.PrinterParameters.RecordActive;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordSamplingTime]
                    = recordParameterFile.PrinterParameters.SamplingCycleSel;

                // Reuses i8RecordTerm as a scratch buffer. Each GetBytes call replaces it, so the
                // H and L reads must stay directly after the call whose value they split.
                i8RecordTerm = BitConverter.GetBytes(recordParameterFile.PrinterParameters.UserSamplingCycle);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordUserSamplingTimeH]
                    = BitConverter.ToInt32(i8RecordTerm, 4);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordUserSamplingTimeL]
                    = BitConverter.ToInt32(i8RecordTerm, 0);

                // The printer block also carries the print flag, the sheet number and the
                // any-speed value, unit and flag, each copied as-is.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterPrintActive]
                    = recordParameterFile.PrinterParameters.PrintActive;
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterSheetNumber]
                    = recordParameterFile.PrinterParameters.SheetNumber;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedValue]
                    = recordParameterFile.PrinterParameters.AnySpeedValue;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedUnit]
                    = recordParameterFile.PrinterParameters.AnySpeedUnit;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedActive]
                    = recordParameterFile.PrinterParameters.AnySpeedActive;



                // SSD settings add a data type but have no block or trigger fields.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.SSDRecordActive]
                    = recordParameterFile.StorageParameters.RecordActive;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.SSDRecordSamplingTime]
                    = recordParameterFile.StorageParameters.SamplingCycleSel;

                i8RecordTerm = BitConverter.GetBytes(recordParameterFile.StorageParameters.UserSamplingCycle);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.SSDRecordUserSamplingTimeH]
                    = BitConverter.ToInt32(i8RecordTerm, 4);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.SSDRecordUserSamplingTimeL]
                    = BitConverter.ToInt32(i8RecordTerm, 0);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.DataType]
                    = recordParameterFile.StorageParameters.DataType;


                // The memory block carries block count, block sample size, pre-trigger position,
                // SSD save and CSV flags, besides the sampling fields.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordActive]
                    = recordParameterFile.MemoryParameters.RecordActive;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordSamplingTime]
                    = recordParameterFile.MemoryParameters.SamplingCycleSel;

                i8RecordTerm = BitConverter.GetBytes(recordParameterFile.MemoryParameters.UserSamplingCycle);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordUserSamplingTimeH]
                    = BitConverter.ToInt32(i8RecordTerm, 4);

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordUserSamplingTimeL]
                    = BitConverter.ToInt32(i8RecordTerm, 0);


                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordBlockNum]
                    = recordParameterFile.MemoryParameters.BlockNumber;

                // BlockSamlpeSize goes only into the low-word slot. No high word is written, so
                // the high word stays zero in the array.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordSamplingSizeL]
                    = recordParameterFile.MemoryParameters.BlockSamlpeSize;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.PreTriggerPosition]
                    = recordParameterFile.MemoryParameters.PreTriggerPosition;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordSSDSave]
                    = recordParameterFile.MemoryParameters.StorageSave;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemMonitorTriggerSyncctive]
                    = recordParameterFile.MemoryParameters.TriggerSyncActive;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordCSVOutput]
                    = recordParameterFile.MemoryParameters.CSVOutput;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MemRecordCSVOutputRange]
                    = recordParameterFile.MemoryParameters.CSVOutputRange;


                // The custom-function flags also come from the common section of the file. They
                // are written last, after all per-target parameters.
                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStartTrig]
                    = recordParameterFile.CommomParameters.CustomFunction_StartTrig;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStopTrig]
                    = recordParameterFile.CommomParameters.CustomFunction_StopTrig;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionRepeatRecord]
                    = recordParameterFile.CommomParameters.CustomFunction_RepeatRecord;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionInterval]
                    = recordParameterFile.CommomParameters.CustomFunction_Interval;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStartTime]
                    = recordParameterFile.CommomParameters.CustomFunction_StartTime;

                _gBMRecordParameterSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionWindowRecord]
                    = recordParameterFile.CommomParameters.CustomFunction_WindowRecord;

                // Update decodes the filled array before the object is published, so
                // RA3100RecordParameter is never replaced by a half-filled object.
                recordParameter.Update(_gBMRecordParameterSampleData);
                RA3100RecordParameter = recordParameter;

                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// モジュールパラメータファイルから読込
        /// </summary>
        /// <param name="Folder"></param>
        /// <returns></returns>
        private async Task MakeSlotsAsync(StorageFolder Folder)
        {
            // Unlike the record and trigger readers, this method has no try/catch. A missing or
            // unreadable RAModuleParameter.txt throws out to Load.
            RAModuleParameterFile moduleParameterFile = new RAModuleParameterFile();
            StorageFile file = await Folder.GetFileAsync("RAModuleParameter.txt");
            await moduleParameterFile.Load(file);

            // A fresh ComRACentral acts only as a converter here. It receives the file-built
            // parameter array, and SetModule and UpdateModuleParameter are then called on it with
            // this object and each slot index.
            ComRACentral raCentral = new ComRACentral();

            // Each slot owns a 64-element block of the flat array. Element i*64 holds the
            // module-present value and elements i*64+1 onward hold the module parameters, e.g.
            // slot 2 parameter 0 lands at 129. A slot can therefore carry at most 63 parameters
            // without reaching the next slot's block.
            UwpGBM.GBMSampleDataArray<int> _gBMModuleParameterSampleData = new UwpGBM.GBMSampleDataArray<int>(Constant.GBMbRa3100ModuleParameteriNumberChannels, Constant.GBMbRa3100ModuleParameteriNumberChannelElements, 1);
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                // Reads one section per slot for Constant.SlotNum slots, in the same order as the
                // Slot array.
                SlotSection slotSection = moduleParameterFile.Slots[i];
                
                _gBMModuleParameterSampleData.dVal[i * 64] //モジュール有無
                    = slotSection.ActiveCh;

                for (int j = 0; j < slotSection.Parameter.Length; j++)
                {
                    _gBMModuleParameterSampleData.dVal[i * 64 + 1 + j] //モジュールパラメーター
                        = slotSection.Parameter[j];
                }
            }
            // The array is filled for every slot and attached before any module is created in the
            // next loop.
            raCentral.gBMModuleParameterSampleData = _gBMModuleParameterSampleData;

            for (int i = 0; i < Constant.SlotNum; i++)
            {
                // The second pass reads the same sections again, this time for the module ID and
                // version numbers.
                SlotSection slotSection = moduleParameterFile.Slots[i];

                //ここでモジュールタイプからモジュールクラスのインスタンス作成まで一括で行う
                raCentral.SetModule(this, i, slotSection.ID, Convert.ToInt32(slotSection.ID != 0) * 2);

                //記録パラメーターからモジュールパラメータークラスに変換
                raCentral.UpdateModuleParameter(this, i, slotSection.ID);
                // The version text joins the three numbers with dots, e.g. 1, 2 and 3 give
                // "1.2.3". It is written through Slot[i], so SetModule must have left a module in
                // that slot.
                Slot[i].Module.Version = "" + slotSection.Major + "." + slotSection.Minor + "." + slotSection.Revision;
            }

            // Calls the three-argument overload, which passes this object's custom unit list on to
            // RecordData.MakeSlotsGUIAsync with mode 2.
            await MakeSlotsGUIAsync(Folder, Slot, ConversionUnitsCustomList);

            // SlotUpdated fires only after modules, versions and saved GUI settings have all been
            // applied, so handlers see the finished slots. It fires before the trigger and header
            // files are read.
            if (SlotUpdated != null)
            {
                SlotUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// GUIファイル読み込み
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="slots"></param>
        /// <param name="unitCustomList"></param>
        /// <returns></returns>
        public static async Task MakeSlotsGUIAsync(StorageFolder folderPath, Slot[] slots, List<string> unitCustomList)
        {
            // Forwards to RecordData.MakeSlotsGUIAsync, not to the four-argument overload in this
            // class, with mode fixed at 2.
            await RecordData.MakeSlotsGUIAsync(folderPath, slots, 2, unitCustomList);
        }

        /// <summary>
        /// GUIファイル読み込み
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="slots"></param>
        /// <param name="mode"></param>
        /// <param name="unitCustomList"></param>
        /// <returns></returns>
        public static async Task MakeSlotsGUIAsync(StorageFolder folderPath, Slot[] slots, int mode, List<string> unitCustomList)
        {
            // The mode argument changes three things. In mode 0 the colour index is reset when the
            // saved module type differs. In mode 2 channel views are refreshed after loading. On
            // failure, every mode except 2 falls back to default colour indices.
            try
            {
                Profile profile = new Profile();

                //ファイル名はリテラル"GUIModuleParameterFile.ini"で確定している
                StorageFile file = await folderPath.GetFileAsync("GUIModuleParameterFile.ini");

                // Opens the same INI file that SaveGUIModuleParameterFile writes. If the file is
                // missing, GetFileAsync throws and control goes straight to the catch block,
                // skipping the unit list and sheet assignment.
                await profile.Open(file);

                //スロット情報をファイルから読みこむ
                if (profile.GetProfileIntValue("ConversionUnitsCustom", "Count", 0) > 0)
                {
                    // The stored list replaces the current one only when Count is positive. With
                    // Count 0 or no section, the caller's list is kept as it is.
                    unitCustomList.Clear();

                    // Exactly Constant.UnitCustomNum entries are added, whatever Count says. A
                    // missing UnitN key adds an empty string, so list positions stay aligned with
                    // their indices.
                    for (int k = 0; k < Constant.UnitCustomNum; k++)
                    {
                        var tmp = profile.GetProfileStringValue("ConversionUnitsCustom", "Unit" + k, string.Empty);

                        // An overlong unit is cut to Constant.UnitMaxLength characters rather than
                        // rejected, e.g. with a limit of 10, a 12-character entry keeps its first
                        // 10 characters.
                        if (tmp.Length > Constant.UnitMaxLength)
                        {
                            tmp = tmp.Substring(0, Constant.UnitMaxLength);
                        }

                        // The list is changed in place. Callers holding the same list instance,
                        // such as ConversionUnitsCustomList, see the new units without a setter
                        // call.
                        unitCustomList.Add(tmp);
                    }
                }

                // Runs for Constant.SlotNum slots, so slots must hold at least that many entries.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    if (slots[i].Status == Omniace.Models.Slot.SlotStatus.Inserted
                    || slots[i].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                    {
                        // Type defaults to -1 when the section or key is absent. That matches no
                        // module type, so such slots keep their current settings.
                        int tmpModuleType = profile.GetProfileIntValue("Slot" + i, "Type", -1);

                        //記録情報から復元
                        for (int j = 0; j < slots[i].Module.Channels.Length; j++)
                        {
                            // The unit list is refreshed for every channel of an inserted slot,
                            // even when the saved type differs and nothing else is restored.
                            slots[i].Module.Channels[j].ConversionSetting?.UpdateUnitList(unitCustomList);

                            // Each channel has one of three outcomes. If the type changed and mode
                            // is 0, the colour index becomes the slot index (slot 4 gets colour
                            // 4). If the type is the same, all saved keys are restored. If the
                            // type changed in any other mode, the channel is left untouched.
                            if (slots[i].Module.Type != tmpModuleType && mode == 0)
                            {
                                slots[i].Module.Channels[j].ChannelColorIndex = i;
                            }
                            else if (slots[i].Module.Type == tmpModuleType)
                            {
                                // Set to true before the saved ViewMax and ViewMin are applied one
                                // after the other below.
                                slots[i].Module.Channels[j].PreventSwapViewMaxMin = true;
                                // WaveInversion falls back to false when missing, not to the
                                // current value.
                                slots[i].Module.Channels[j].WaveInversion = profile.GetProfileBoolValue("Slot" + i, "WaveInversion" + j, false);
                                // Most keys fall back to the channel's current value, so a missing
                                // key leaves that setting unchanged.
                                slots[i].Module.Channels[j].ViewMax = profile.GetProfileDecimalValue("Slot" + i, "ViewMax" + j, slots[i].Module.Channels[j].ViewMax);
                                slots[i].Module.Channels[j].ViewMin = profile.GetProfileDecimalValue("Slot" + i, "ViewMin" + j, slots[i].Module.Channels[j].ViewMin);
                                slots[i].Module.Channels[j].ViewRange = profile.GetProfileFloatValue("Slot" + i, "ViewRange" + j, slots[i].Module.Channels[j].ViewRange);
                                slots[i].Module.Channels[j].ViewPosition = profile.GetProfileFloatValue("Slot" + i, "ViewPosition" + j, slots[i].Module.Channels[j].ViewPosition);

                                //保存された波形位置情報
                                slots[i].Module.Channels[j].ChannelColorIndex = profile.GetProfileIntValue("Slot" + i, "ChannelColorIndex" + j, slots[i].Module.Channels[j].ChannelColorIndex);


                                // A saved sheet number outside 1 to Constant.SheetCount is not
                                // checked here. Values above the count reach the sheet-usage array
                                // below, and 0 leaves the channel for automatic placement.
                                slots[i].Module.Channels[j].SheetNo = profile.GetProfileIntValue("Slot" + i, "SheetNo" + j, slots[i].Module.Channels[j].SheetNo);

                                // A name longer than Constant.ChNameMaxLength is truncated to that
                                // length, not rejected.
                                var loadedName = profile.GetProfileStringValue("Slot" + i, "Name" + j, slots[i].Module.Channels[j].Name);

                                if (Constant.ChNameMaxLength < loadedName.Length)
                                {
                                    slots[i].Module.Channels[j].Name = loadedName.Substring(0, Constant.ChNameMaxLength);
                                }
                                else
                                {
                                    slots[i].Module.Channels[j].Name = loadedName;
                                }

                                // An unknown or missing area name becomes G1 through GetAreaName.
                                slots[i].Module.Channels[j].AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                // A missing visibility key makes the channel visible, regardless
                                // of its current visibility.
                                slots[i].Module.Channels[j].ChannelVisibility = profile.GetProfileBoolValue("Slot" + i, "ChannelVisibility" + j, true);

                                if (slots[i].Module.Channels[j].ConversionSetting != null)
                                {
                                    // The stored integer is cast without a range check, so a value
                                    // outside the enum is kept as an unnamed enum value.
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionType = (Omniace.Modules.ConversionSetting.ConversionTypeEnum)(profile.GetProfileIntValue("Slot" + i, "ConversionType" + j, (int)slots[i].Module.Channels[j].ConversionSetting.ConversionType));

                                    // Gain and offset are read only for Correnction. The two-point
                                    // values are read only for Points. Keys for the other type
                                    // stay in the file but are ignored.
                                    if (slots[i].Module.Channels[j].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                    {
                                        // Gain and offset are read only for the Correnction type.
                                        // Points-type files still contain these keys, but they are
                                        // ignored here.
                                        slots[i].Module.Channels[j].ConversionSetting.ConversionGain = profile.GetProfileFloatValue("Slot" + i, "ConversionGain" + j, slots[i].Module.Channels[j].ConversionSetting.ConversionGain);
                                        slots[i].Module.Channels[j].ConversionSetting.ConversionOffset = profile.GetProfileFloatValue("Slot" + i, "ConversionOffset" + j, slots[i].Module.Channels[j].ConversionSetting.ConversionOffset);
                                    }

                                    if (slots[i].Module.Channels[j].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                    {
                                        // The four two-point values are read only for the Points
                                        // type, each falling back to its current value.
                                        slots[i].Module.Channels[j].ConversionSetting.BeforeValue1 = profile.GetProfileFloatValue("Slot" + i, "ConversionBeforeValue1" + j, slots[i].Module.Channels[j].ConversionSetting.BeforeValue1);
                                        slots[i].Module.Channels[j].ConversionSetting.BeforeValue2 = profile.GetProfileFloatValue("Slot" + i, "ConversionBeforeValue2" + j, slots[i].Module.Channels[j].ConversionSetting.BeforeValue2);
                                        slots[i].Module.Channels[j].ConversionSetting.ConversionValue1 = profile.GetProfileFloatValue("Slot" + i, "ConversionValue1" + j, slots[i].Module.Channels[j].ConversionSetting.ConversionValue1);
                                        slots[i].Module.Channels[j].ConversionSetting.ConversionValue2 = profile.GetProfileFloatValue("Slot" + i, "ConversionValue2" + j, slots[i].Module.Channels[j].ConversionSetting.ConversionValue2);
                                    }

                                    // The unit index defaults to 0 when missing, not to the
                                    // current index. After it is set, the conversion's unit text,
                                    // the channel's conversion scale and offset, and the channel's
                                    // unit text are refreshed in that order.
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionUnitIndex = profile.GetProfileIntValue("Slot" + i, "ConversionUnitIndex" + j, 0);
                                    //カスタム波形単位対応
                                    slots[i].Module.Channels[j].ConversionSetting.UpdateUnitText();
                                    slots[i].Module.Channels[j].UpdateConversionScaleOffset();
                                    slots[i].Module.Channels[j].UpdateUnitText();
                                    if (mode == 2) { slots[i].Module.Channels[j].UpdateView(); }

                                }

                                // This tests the saved type, which equals the current type in this
                                // branch, so the cast targets a channel of an RA30_105 module.
                                if (tmpModuleType == (int)Constant.ModuleType.RA30_105)
                                {
                                    Omniace.Modules.ModuleRA30_105Channel temp_channel = slots[i].Module.Channels[j] as Omniace.Modules.ModuleRA30_105Channel;

                                    string _SettingUnit = string.Empty;
                                    Omniace.Modules.ModuleRA30_105Channel.SettingUnitEnum _SettingUnitE = Omniace.Modules.ModuleRA30_105Channel.SettingUnitEnum._8bit;
                                    // The name is read as text and parsed only after
                                    // Enum.IsDefined confirms an exact, case-sensitive member
                                    // name. Anything else, including a numeric string, keeps
                                    // _8bit.
                                    _SettingUnit = profile.GetProfileStringValue("Slot" + i, "SettingUnit" + j, _SettingUnitE.ToString());
                                    if (Enum.IsDefined(typeof(Omniace.Modules.ModuleRA30_105Channel.SettingUnitEnum), _SettingUnit))
                                    {
                                        _ = Enum.TryParse(_SettingUnit, out _SettingUnitE);
                                    }
                                    

                                    // The setting is always assigned, so a bad or missing name
                                    // resets the channel to _8bit.
                                    temp_channel.SettingUnit = _SettingUnitE;
                                    // DispAmp falls back to 0.5 when missing, while the eight
                                    // visibility flags below fall back to their current values.
                                    temp_channel.DispAmp = profile.GetProfileDoubleValue("Slot" + i, "DispAmp" + j,0.5);
                                    temp_channel.ChannelCh1Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh1Visibility" + j, temp_channel.ChannelCh1Visibility);
                                    temp_channel.ChannelCh2Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh2Visibility" + j, temp_channel.ChannelCh2Visibility);
                                    temp_channel.ChannelCh3Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh3Visibility" + j, temp_channel.ChannelCh3Visibility);
                                    temp_channel.ChannelCh4Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh4Visibility" + j, temp_channel.ChannelCh4Visibility);
                                    temp_channel.ChannelCh5Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh5Visibility" + j, temp_channel.ChannelCh5Visibility);
                                    temp_channel.ChannelCh6Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh6Visibility" + j, temp_channel.ChannelCh6Visibility);
                                    temp_channel.ChannelCh7Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh7Visibility" + j, temp_channel.ChannelCh7Visibility);
                                    temp_channel.ChannelCh8Visibility = profile.GetProfileBoolValue("Slot" + i, "ChannelCh8Visibility" + j, temp_channel.ChannelCh8Visibility);
                                    // Sub-channel area names go through GetAreaName like the main
                                    // channel's, so unknown names become G1.
                                    temp_channel.ChannelCh1AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh1AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh2AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh2AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh3AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh3AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh4AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh4AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh5AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh5AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh6AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh6AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh7AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh7AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                    temp_channel.ChannelCh8AssignedAreaName = GetAreaName(profile.GetProfileStringValue("Slot" + i, "ChannelCh8AssignedAreaName" + j, GraphSetting.AreaName.G1.ToString()));
                                }
                                // In mode 2, each restored channel's view is refreshed after all
                                // its keys are loaded. Channels with a ConversionSetting were
                                // already refreshed once above.
                                if (mode == 2) { slots[i].Module.Channels[j].UpdateView(); }
                            }
                        }
                    }
                }


                //チャンネルのシートNo
                int[] sheetNoUsedcount = new int[Constant.SheetCount];
                // Counts how many chart waves each sheet already holds, with index k standing for
                // sheet k+1. Sheet numbers start at 1, and 0 means unassigned.
                for (int i = 0; i < sheetNoUsedcount.Length; i++)
                {
                    sheetNoUsedcount[i] = 0;
                }
                // First pass: usage is counted from inserted slots only, so waves of removed
                // modules never block a sheet.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    if (slots[i].Status == Omniace.Models.Slot.SlotStatus.Inserted
                    || slots[i].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                    {
                        Omniace.Modules.Module m = slots[i].Module;

                        for (int j = 0; j < m.ChannelNum; j++)
                        {
                            Omniace.Modules.Channel c = m.Channels[j];

                            // Only active channels with a sheet count towards usage. Inactive
                            // channels keep their sheet number but take no room.
                            if (c.Active)
                            {
                                if (0 < c.SheetNo)
                                {
                                    // An RA30_105 channel occupies eight waves and every other
                                    // channel one. This pass tests the channel's Type, while the
                                    // assignment pass below tests the module's Type.
                                    if (c.Type == (int)Constant.ModuleType.RA30_105)
                                    {
                                        // SheetNo - 1 must be below Constant.SheetCount. A larger
                                        // saved number indexes past the array and sends control to
                                        // the catch block.
                                        sheetNoUsedcount[c.SheetNo - 1] += 8;

                                    }
                                    else
                                    {
                                        sheetNoUsedcount[c.SheetNo - 1]++;
                                    }
                                }
                            }
                        }
                    }
                }

                // Second pass: sheet numbers are assigned after all saved usage has been counted,
                // so automatic placement never overfills a sheet that restored channels already
                // use.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    if (slots[i].Status == Omniace.Models.Slot.SlotStatus.Inserted
                    || slots[i].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                    {
                        Omniace.Modules.Module m = slots[i].Module;

                        for (int j = 0; j < m.ChannelNum; j++)
                        {
                            Omniace.Modules.Channel c = m.Channels[j];

                            // Every channel still on sheet 0, active or not, goes on the first
                            // sheet with room, scanning from sheet 1 upward. If no sheet has room,
                            // it stays at 0.
                            if (c.SheetNo == 0)
                            {
                                for (int k = 0; k < sheetNoUsedcount.Length; k++)
                                {
                                    if (m.Type == (int)Constant.ModuleType.RA30_105)
                                    {
                                        // A multi-wave channel needs eight free waves. With a
                                        // limit of 16 and 10 waves already used, sheet 1 is
                                        // skipped (10 + 8 > 16) and the channel goes to the next
                                        // sheet that still has eight free.
                                        if (sheetNoUsedcount[k] + 8 <= Constant.YTChartWaveNum)
                                        {
                                            // The stored sheet number is one-based, so index k
                                            // becomes sheet k + 1, and the count is raised at once
                                            // so the next channel sees the new usage.
                                            c.SheetNo = k + 1;
                                            sheetNoUsedcount[k] += 8;

                                            //多チャンネルは最初非表示にしておく。 
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh1Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh2Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh3Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh4Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh5Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh6Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh7Visibility = false;
                                            ((Omniace.Modules.ModuleRA30_105Channel)c).ChannelCh8Visibility = false;

                                            // Stops at the first sheet that fits, so later sheets
                                            // are filled only when earlier ones are full.
                                            break;

                                        }
                                    }
                                    else
                                    {
                                        // A single-wave channel fits whenever the sheet is below
                                        // the limit, e.g. a sheet holding 15 of 16 still takes one
                                        // more.
                                        if (sheetNoUsedcount[k] < Constant.YTChartWaveNum)
                                        {
                                            c.SheetNo = k + 1;
                                            sheetNoUsedcount[k]++;

                                            // Channels placed automatically start hidden, the
                                            // single-wave kind through ChannelVisibility and the
                                            // RA30_105 kind through all eight sub-channel flags.
                                            c.ChannelVisibility = false;
                                            break;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                profile = null;
                file = null;

            }
            catch
            {
                // On any failure outside mode 2, channel settings keep their current values,
                // except the colour index, which is reset to the slot index; unit texts and the
                // conversion scale are then recomputed. In mode 2 the failure is ignored entirely.
                if (mode != 2)
                {
                    for (int i = 0; i < Constant.SlotNum; i++)
                    {
                        if (slots[i].Status == Omniace.Models.Slot.SlotStatus.Inserted
                        || slots[i].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                        {
                            for (int j = 0; j < slots[i].Module.Channels.Length; j++)
                            {
                                // Each property is assigned its own current value, so its setter
                                // runs with an unchanged value. Only ChannelColorIndex actually
                                // changes in this block.
                                slots[i].Module.Channels[j].ViewMax = slots[i].Module.Channels[j].ViewMax;
                                slots[i].Module.Channels[j].ViewMin = slots[i].Module.Channels[j].ViewMin;
                                slots[i].Module.Channels[j].ViewRange = slots[i].Module.Channels[j].ViewRange;
                                slots[i].Module.Channels[j].ViewPosition = slots[i].Module.Channels[j].ViewPosition;
                                slots[i].Module.Channels[j].ChannelColorIndex = i;
                                slots[i].Module.Channels[j].SheetNo = slots[i].Module.Channels[j].SheetNo;
                                if (slots[i].Module.Channels[j].ConversionSetting != null)
                                {
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionType = slots[i].Module.Channels[j].ConversionSetting.ConversionType;
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionGain = slots[i].Module.Channels[j].ConversionSetting.ConversionGain;
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionOffset = slots[i].Module.Channels[j].ConversionSetting.ConversionOffset;
                                    slots[i].Module.Channels[j].ConversionSetting.BeforeValue1 = slots[i].Module.Channels[j].ConversionSetting.BeforeValue1;
                                    slots[i].Module.Channels[j].ConversionSetting.BeforeValue2 = slots[i].Module.Channels[j].ConversionSetting.BeforeValue2;
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionValue1 = slots[i].Module.Channels[j].ConversionSetting.ConversionValue1;
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionValue2 = slots[i].Module.Channels[j].ConversionSetting.ConversionValue2;
                                    slots[i].Module.Channels[j].ConversionSetting.ConversionUnitIndex = slots[i].Module.Channels[j].ConversionSetting.ConversionUnitIndex;
                                    //カスタム波形単位対応
                                    slots[i].Module.Channels[j].ConversionSetting.UpdateUnitText();
                                    slots[i].Module.Channels[j].UpdateConversionScaleOffset();
                                    slots[i].Module.Channels[j].UpdateUnitText();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自動保存される記録トリガーファイルから読込
        /// </summary>
        /// <param name="Folder"></param>
        /// <returns></returns>
        public async Task<bool> MakeTriggerParameterAsync(StorageFolder Folder)
        {
            // Like the record-parameter reader, any exception yields false and keeps the previous
            // RA3100TriggerParameter. Only a complete decode replaces it.
            try
            {
                RATriggerParameterFile triggerParameterFile = new RATriggerParameterFile();
                StorageFile file = await Folder.GetFileAsync("RATriggerParameter.txt");
                // RATriggerParameterFile parses the fixed-name file in the record folder; a
                // missing file throws into the catch below.
                await triggerParameterFile.Load(file);

                RA3100TriggerParameter triggerParameter = new RA3100TriggerParameter();

                // Uses a long array, unlike the int arrays used for the record and module
                // parameters, and the values go to offsets named in
                // GBMStructure.GBMTriggerParameter.
                UwpGBM.GBMSampleDataArray<long> _gBMTriggerParameterSampleData = new UwpGBM.GBMSampleDataArray<long>(Constant.GBMbRa3100TriggerParameteriNumberChannels, Constant.GBMbRa3100TriggerParameteriNumberChannelElements, 1);

                // The trigger output switch mode comes first. The start, memory and stop groups
                // that follow each copy the same set of analog and logic fields.
                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.TriggerSwitchMode]
                    = triggerParameterFile.TriggerOutputParameters.SwitchMode;


                //スタートトリガー系ロードのコード ここから
                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerAnalogSlot]
                    = triggerParameterFile.StartTriggerParameters.Slot;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerFilterTime]
                    = triggerParameterFile.StartTriggerParameters.FilterTime;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerActive]
                    = triggerParameterFile.StartTriggerParameters.ChTriggerActive;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerAnalogChannel]
                    = triggerParameterFile.StartTriggerParameters.Analog_Ch;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerAnalogUpperThreshold]
                    = triggerParameterFile.StartTriggerParameters.Analog_UpperThreshold;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerAnalogLowerThreshold]
                    = triggerParameterFile.StartTriggerParameters.Analog_LowerThreshold;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerAnalogType]
                    = triggerParameterFile.StartTriggerParameters.Analog_TriggerType;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerLogicChannel]
                    = triggerParameterFile.StartTriggerParameters.Logic_Ch;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerLogicBitActive]
                    = triggerParameterFile.StartTriggerParameters.Logic_BitActive;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerLogicPattern]
                    = triggerParameterFile.StartTriggerParameters.Logic_BitHighLow;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StratTriggerLogicMode]
                    = triggerParameterFile.StartTriggerParameters.Logic_Mode;
                //スタートトリガー系ロードのコード ここまで


                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerMode]
                    = triggerParameterFile.MemoryTriggerCommonParameters.Mode;


                //メモリートリガー系ロードのコード ここから
                //18個ある
                for (int i = 0; i < 18; i++)
                {
                    // GetMemoryTriggerChPos maps a trigger index and a parameter kind to the flat
                    // offset. The loop covers 18 indices, so MemoryTriggerChParameters must hold
                    // at least 18 entries, otherwise the read throws and the method returns false.
                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogSlot)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Slot;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChFilterTime)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].FilterTime;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChActive)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].ChTriggerActive;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogChannel)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Analog_Ch;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogUpperThreshold)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Analog_UpperThreshold;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogLowerThreshold)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Analog_LowerThreshold;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChAnalogType)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Analog_TriggerType;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicChannel)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Logic_Ch;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicBitActive)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Logic_BitActive;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicPattern)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Logic_BitHighLow;

                    _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.GetMemoryTriggerChPos(i, Constant.GBMStructure.GBMTriggerParameter.MemoryTriggerParamEnum.MemoryTriggerChLogicMode)]
                        = triggerParameterFile.MemoryTriggerChParameters[i].Logic_Mode;
                }
                //メモリートリガー系ロードのコード ここまで


                //ストップトリガー系ロードのコード ここから
                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerAnalogSlot]
                    = triggerParameterFile.StopTriggerParameters.Slot;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerFilterTime]
                    = triggerParameterFile.StopTriggerParameters.FilterTime;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerActive]
                    = triggerParameterFile.StopTriggerParameters.ChTriggerActive;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerAnalogChannel]
                    = triggerParameterFile.StopTriggerParameters.Analog_Ch;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerAnalogUpperThreshold]
                    = triggerParameterFile.StopTriggerParameters.Analog_UpperThreshold;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerAnalogLowerThreshold]
                    = triggerParameterFile.StopTriggerParameters.Analog_LowerThreshold;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerAnalogType]
                    = triggerParameterFile.StopTriggerParameters.Analog_TriggerType;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerLogicChannel]
                    = triggerParameterFile.StopTriggerParameters.Logic_Ch;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerLogicBitActive]
                    = triggerParameterFile.StopTriggerParameters.Logic_BitActive;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerLogicPattern]
                    = triggerParameterFile.StopTriggerParameters.Logic_BitHighLow;

                _gBMTriggerParameterSampleData.dVal[Constant.GBMStructure.GBMTriggerParameter.StopTriggerLogicMode]
                    = triggerParameterFile.StopTriggerParameters.Logic_Mode;
                //ストップトリガー系ロードのコード ここまで

                triggerParameter.Update(_gBMTriggerParameterSampleData);

                // Published only after Update has decoded every value.
                RA3100TriggerParameter = triggerParameter;

                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// 記録とは直接的に関係のないパラメーターがUIで変更されていた場合
        /// Global.csにキャッシュしている記録ファイルの内容も変更する
        /// </summary>
        public async Task MakeRecordDataInfo(MainPageViewModel mainPageViewModel)
        {

            // Looks up the folder named by the current RecordDataFolderName inside the view
            // model's RecordFolder and rebuilds RecordDataInfo from it. Throws if that folder is
            // missing.
            StorageFolder folder = await mainPageViewModel.RecordFolder.GetFolderAsync(this.RecordDataFolderName);
            await MakeRecordDataInfo(folder);

            return;
        }

        /// <summary>
        /// 記録データ情報をファイルから作成する
        /// </summary>
        /// <param name="folder">開く対象記録データ情報ファイルが格納されているフォルダー</param>
        /// <returns></returns>
        public async Task MakeRecordDataInfo(StorageFolder folder)
        {
            // Builds a new RecordDataInfo and publishes it only at the end, so a failure in the
            // last block keeps the old info. The four try blocks handle errors differently: header
            // errors are ignored, a missing GUISettingOther.ini picks a default, a missing
            // GUISettingKirokuFile.ini is rethrown, and derivation errors are ignored.
            RecordDataInfo recordDataInfo = new RecordDataInfo();
            Profile profile = new Profile();

            try
            {
                //記録データ情報を作成
                recordDataInfo.Path = folder.Path;
                recordDataInfo.FolderName = folder.Name;

                // A missing RecordHeader.txt ends this block early. Version, start time, computer
                // name, serial number and window-record flag then stay at their defaults, while
                // Path and FolderName are already set.
                StorageFile recordHeaderFile = await folder.GetFileAsync("RecordHeader.txt");
                await profile.Open(recordHeaderFile);

                // When RASystem.txt exists, the version fields come from it and RecordVersion
                // comes from the record header. Otherwise both come from the header and
                // RecordVersion equals Version.
                if (await folder.TryGetItemAsync("RASystem.txt") is StorageFile RASystemFile)
                {
                    Profile systemProfile = new Profile();
                    await systemProfile.Open(RASystemFile);

                    var version = RecordDataInfo.GetVersion(systemProfile);
                    recordDataInfo.Major = version.Item1; 
                    recordDataInfo.Minor = version.Item2;
                    recordDataInfo.Revision = version.Item3;
                    recordDataInfo.Beta = version.Item4;
                    recordDataInfo.Version = version.Item5;

                    recordDataInfo.RecordVersion = RecordDataInfo.GetRecordVersion(profile);
                }
                else
                {
                    var version = RecordDataInfo.GetVersion(profile);
                    recordDataInfo.Major = version.Item1;
                    recordDataInfo.Minor = version.Item2;
                    recordDataInfo.Revision = version.Item3;
                    recordDataInfo.Beta = version.Item4;
                    recordDataInfo.Version = version.Item5;

                    recordDataInfo.RecordVersion = recordDataInfo.Version;
                }
                // Start time, computer name, serial number and the window-record flag are always
                // read from RecordHeader.txt, whichever file supplied the version.
                recordDataInfo.DateTime = Omniace.Models.RecordDataInfo.GetRecStartTime(profile);

                recordDataInfo.ComputerName = RecordDataInfo.GetComputerName(profile);
                recordDataInfo.SerialNumber = RecordDataInfo.GetSerialNumber(profile);
                recordDataInfo.IsWindowRec = RecordDataInfo.GetIsWindowRec(profile);
            }
            catch
            {

            }

            try
            {
                profile = new Profile();
                // Each of the next two blocks opens a new Profile, so no values carry over from
                // the record header.
                StorageFile GUISettingOtherfile = await folder.GetFileAsync("GUISettingOther.ini"); //GUI設定

                await profile.Open(GUISettingOtherfile);
                // The helper's result is cast to the enum. The mode chosen here feeds the
                // sampling-time texts built in the last block.
                recordDataInfo.SamplingDisplayMode = (MainPageViewModel.SamplingDisplayModeEnum)RecordDataInfo.GetSamplingDisplayMode(profile);
            }
            catch
            {
                // Defaults to Frequency when the file cannot be opened or read, so the later
                // sampling-time texts still have a mode.
                recordDataInfo.SamplingDisplayMode = MainPageViewModel.SamplingDisplayModeEnum.Frequency;
            }

            try
            {
                profile = new Profile();
                // This block rethrows. Without GUISettingKirokuFile.ini, the exception leaves
                // MakeRecordDataInfo, RecordDataInfo keeps its old value, and when called from
                // Load, Loaded stays false.
                StorageFile GUISettingKirokufile = await folder.GetFileAsync("GUISettingKirokuFile.ini"); //GUI記録ファイル名設定

                await profile.Open(GUISettingKirokufile);

                // GetRecordName returns the base name, the auto-numbering flag and the number as a
                // tuple. These are the values the record-name command handlers later read and
                // change.
                var temp_Prof = RecordDataInfo.GetRecordName(profile);

                recordDataInfo.BaseName = temp_Prof.Item1;
                recordDataInfo.IsAutoNumbering = temp_Prof.Item2;
                recordDataInfo.AutoNumberingNo = temp_Prof.Item3;

                // The endless-mode flag for the memory UI comes from the same record-name settings
                // file.
                recordDataInfo.MemoryIsEndlessModeUI = RecordDataInfo.GetMemoryIsEndlessModeUI(profile);
            }
            catch (Exception) { throw; }

            try
            {
                // The derivations below read this object, so they reflect whatever record
                // parameters and slots are loaded now. Load calls this only after those have been
                // read.
                recordDataInfo.ControlMode = RecordDataInfo.GetControlMode(this);
                recordDataInfo.RecordTarget = RecordDataInfo.GetRecordTarget(this);
                // The record term depends on the record target just computed, so these two lines
                // must keep their order.
                recordDataInfo.RecordTerm = RecordDataInfo.GetRecordTerm(recordDataInfo.RecordTarget, this);


                // Each sampling helper formats its time using the display mode chosen above. The
                // printer helper also returns data type, real-time flag and sheet number.
                var temp_PrinterSampling = RecordDataInfo.GetPrinterSamplingTime(this, recordDataInfo.SamplingDisplayMode);
                recordDataInfo.PrinterSamplingTime = temp_PrinterSampling.Item1;
                recordDataInfo.PrinterDataType = temp_PrinterSampling.Item2;
                recordDataInfo.PrinterRealTimeRec = temp_PrinterSampling.Item3;
                recordDataInfo.PrinterSheetNo = temp_PrinterSampling.Item4;

                var temp_SSDSampling = RecordDataInfo.GetSSDSamplingTime(this, recordDataInfo.SamplingDisplayMode);
                recordDataInfo.SSDSamplingTime = temp_SSDSampling.Item1;
                recordDataInfo.SSDDataType = temp_SSDSampling.Item2;

                // The memory helper returns six values: sampling time, data type, size, block
                // count, pre-trigger and recorded block count.
                var temp_MemorySampling = RecordDataInfo.GetMemorySamplingTime(this, recordDataInfo.SamplingDisplayMode);
                recordDataInfo.MemorySamplingTime = temp_MemorySampling.Item1;
                recordDataInfo.MemoryDataType = temp_MemorySampling.Item2;
                recordDataInfo.MemorySize = temp_MemorySampling.Item3;
                recordDataInfo.MemoryBlockCount = temp_MemorySampling.Item4;
                recordDataInfo.MemoryPreTrigger = temp_MemorySampling.Item5;
                recordDataInfo.MemoryRecordBlockCount = temp_MemorySampling.Item6;

                // GetModule and GetModuleVersion return one entry per slot, and indices 0 to 8 map
                // to Slot1 to Slot9. An array shorter than nine throws into the catch, and the
                // whole info object is dropped.
                var temp_RecordDatainfoStringArray = RecordDataInfo.GetModule(this);
                recordDataInfo.Slot1Module = temp_RecordDatainfoStringArray[0];
                recordDataInfo.Slot2Module = temp_RecordDatainfoStringArray[1];
                recordDataInfo.Slot3Module = temp_RecordDatainfoStringArray[2];
                recordDataInfo.Slot4Module = temp_RecordDatainfoStringArray[3];
                recordDataInfo.Slot5Module = temp_RecordDatainfoStringArray[4];
                recordDataInfo.Slot6Module = temp_RecordDatainfoStringArray[5];
                recordDataInfo.Slot7Module = temp_RecordDatainfoStringArray[6];
                recordDataInfo.Slot8Module = temp_RecordDatainfoStringArray[7];
                recordDataInfo.Slot9Module = temp_RecordDatainfoStringArray[8];

                temp_RecordDatainfoStringArray = RecordDataInfo.GetModuleVersion(this);
                recordDataInfo.Slot1ModuleVersion = temp_RecordDatainfoStringArray[0];
                recordDataInfo.Slot2ModuleVersion = temp_RecordDatainfoStringArray[1];
                recordDataInfo.Slot3ModuleVersion = temp_RecordDatainfoStringArray[2];
                recordDataInfo.Slot4ModuleVersion = temp_RecordDatainfoStringArray[3];
                recordDataInfo.Slot5ModuleVersion = temp_RecordDatainfoStringArray[4];
                recordDataInfo.Slot6ModuleVersion = temp_RecordDatainfoStringArray[5];
                recordDataInfo.Slot7ModuleVersion = temp_RecordDatainfoStringArray[6];
                recordDataInfo.Slot8ModuleVersion = temp_RecordDatainfoStringArray[7];
                recordDataInfo.Slot9ModuleVersion = temp_RecordDatainfoStringArray[8];


                // Published only here, after every field is set.
                RecordDataInfo = recordDataInfo;
            }
            catch
            {

            }

            return;
        }

        /// <summary>
        /// チャンネル情報UIで変更された記録系の情報をGlobal.csにキャッシュしている記録情報にも変更する
        /// </summary>
        /// <param name="graph"></param>
        public void MakeChannelGraphSetting(GraphSetting graph)
        {
            // Resolves each channel's stored area name into the graph's area object. Slot[i] and
            // its module must be non-null here, whereas SetViewModelGraphSetting2Channel skips
            // null slots.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                for (int j = 0; j < Slot[i].Module.ChannelNum; j++)
                {
                    Omniace.Modules.Module m = Slot[i].Module;
                    Omniace.Modules.Channel c = m.Channels[j];

                    if (c != null)
                    {
                        // The name-to-area lookup is left to graph.GetArea, so the area object
                        // follows whatever graph is passed in.
                        c.AssignedArea = graph.GetArea(c.AssignedAreaName);

                        // RA30_105 channels also resolve the area of each of their eight
                        // sub-channels.
                        if (m.Type == (int)Constant.ModuleType.RA30_105)
                        {
                            Omniace.Modules.ModuleRA30_105Channel c2 = c as Omniace.Modules.ModuleRA30_105Channel;

                            c2.ChannelCh1AssignedArea = graph.GetArea(c2.ChannelCh1AssignedAreaName);
                            c2.ChannelCh2AssignedArea = graph.GetArea(c2.ChannelCh2AssignedAreaName);
                            c2.ChannelCh3AssignedArea = graph.GetArea(c2.ChannelCh3AssignedAreaName);
                            c2.ChannelCh4AssignedArea = graph.GetArea(c2.ChannelCh4AssignedAreaName);
                            c2.ChannelCh5AssignedArea = graph.GetArea(c2.ChannelCh5AssignedAreaName);
                            c2.ChannelCh6AssignedArea = graph.GetArea(c2.ChannelCh6AssignedAreaName);
                            c2.ChannelCh7AssignedArea = graph.GetArea(c2.ChannelCh7AssignedAreaName);
                            c2.ChannelCh8AssignedArea = graph.GetArea(c2.ChannelCh8AssignedAreaName);
                        }
                    }
                }
            }

            return;

        }

        /// <summary>
        /// Areaを列挙定数にして返す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static GraphSetting.AreaName GetAreaName(string str)
        {
            // Passes G1 as the second argument of GraphSetting.GetAreaName, the same G1 the
            // loaders use as their default area text.
            return GraphSetting.GetAreaName(str, GraphSetting.AreaName.G1);
        }

        /// <summary>
        /// 記録ヘッダーファイルから記録状態を読込
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public async Task ReadRecordHeaderFile(StorageFolder folder)
        {
            // Builds new status objects from the record folder, not from the device. Values for a
            // disabled or unreadable target stay zero in the arrays. PrinterSampleCount and
            // StorageSampleCount are reset to 0 first, while MemoryBlockCount changes only when
            // the memory folder is read.
            RA3100Status status = new RA3100Status();
            RA3100MemStatus memStatus = new RA3100MemStatus();
            UwpGBM.GBMSampleDataArray<int> statusData = new UwpGBM.GBMSampleDataArray<int>(Constant.GBMbRa3100StatusiNumberChannels, Constant.GBMbRa3100StatusiNumberChannelElements, 1);
            UwpGBM.GBMSampleDataArray<long> memStatusData = new UwpGBM.GBMSampleDataArray<long>(Constant.GBMbRa3100MemStatusiNumberChannels, Constant.GBMbRa3100MemStatusiNumberChannelElements, 1);

            PrinterSampleCount = 0L;

            // Depends on RA3100RecordParameter loaded by MakeRacordParameterAsync. With a null
            // parameter object, as after Load with an empty folder name, this line throws.
            if (RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0)
            {
                try
                {
                    Profile profile = new Profile();

                    // The relative path reaches Header.txt inside the Printer subfolder. Any error
                    // in this block is ignored and leaves the printer counts at zero.
                    StorageFile file = await folder.GetFileAsync("Printer\\Header.txt");
                    await profile.Open(file);

                    PrinterRecordHeader printerRecordHeader = new PrinterRecordHeader();
                    printerRecordHeader = profile.Get<PrinterRecordHeader>();

                    StorageFolder printerFolder = await folder.GetFolderAsync("Printer");
                    // Lists only the direct contents of the Printer folder. Subfolders are not
                    // searched for .bin files.
                    IReadOnlyList<StorageFile> printerBinFileList = await printerFolder.GetFilesAsync();

                    // -1 marks a size not read yet. Only the first .bin file in listing order is
                    // measured, and its size stands for every file. The size stays -1 when there
                    // are no .bin files.
                    int printerBinFileSize = -1;
                    int printerBinFileNum = 0;
                    foreach (var temp in printerBinFileList)
                    {
                        // The FileType comparison is exact, so only the lowercase .bin extension
                        // is counted.
                        if (temp.FileType == ".bin")
                        {
                            printerBinFileNum++;

                            if (printerBinFileSize < 0)
                            {
                                // The 64-bit file size is cast to int to fit the status array.
                                printerBinFileSize = (int)(await temp.GetBasicPropertiesAsync()).Size;
                            }
                        }
                    }

                    // One-sample size, file count and file size go into the status array, and the
                    // sample count goes to PrinterSampleCount, which GetSampleCount returns for
                    // printer data.
                    statusData.dVal[Constant.GBMStructure.GBMStatus.PrinterOneSampleDataSize] = printerRecordHeader.OneSampleSize;
                    statusData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordFileTotalNum] = printerBinFileNum;
                    statusData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordFileSize] = printerBinFileSize;
                    PrinterSampleCount = printerRecordHeader.SampleCount;

                    profile = null;
                    printerRecordHeader = null;
                    printerBinFileList = null;
                }
                catch
                {

                }
            }

            StorageSampleCount = 0L;

            // SSD data goes through the same steps as the printer block, using the Storage
            // subfolder and StorageSampleCount.
            if (RA3100RecordParameter.SSDRecordParameter.RecordActive > 0)
            {
                try
                {
                    Profile profile = new Profile();

                    StorageFile file = await folder.GetFileAsync("Storage\\Header.txt");
                    await profile.Open(file);

                    StorageRecordHeader storageRecordHeader = new StorageRecordHeader();
                    storageRecordHeader = profile.Get<StorageRecordHeader>();

                    StorageFolder storageFolder = await folder.GetFolderAsync("Storage");
                    IReadOnlyList<StorageFile> storageBinFileList = await storageFolder.GetFilesAsync();

                    int storageBinFileSize = -1;
                    int storageBinFileNum = 0;
                    foreach (var temp in storageBinFileList)
                    {
                        if (temp.FileType == ".bin")
                        {
                            storageBinFileNum++;

                            if (storageBinFileSize < 0)
                            {
                                storageBinFileSize = (int)(await temp.GetBasicPropertiesAsync()).Size;
                            }
                        }
                    }

                    statusData.dVal[Constant.GBMStructure.GBMStatus.SSDOneSampleDataSize] = storageRecordHeader.OneSampleSize;
                    statusData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordFileTotalNum] = storageBinFileNum;
                    statusData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordFileSize] = storageBinFileSize;
                    StorageSampleCount = storageRecordHeader.SampleCount;

                    profile = null;
                    storageRecordHeader = null;
                    storageBinFileList = null;
                }
                catch
                {
                }

            }


            // Both values stay 0 unless the memory block below succeeds.
            int memoryOneSmaplDataSize = 0;
            int memoryStartBlockNum = 0;


            // Memory blocks are counted as .bin files, and that count becomes MemoryBlockCount
            // directly, before the header is read.
            if(RA3100RecordParameter.MemRecordParameter.RecordActive > 0)
            {
                try
                {
                    StorageFolder memoryFolder = await folder.GetFolderAsync("Memory");
                    IReadOnlyList<StorageFile> memoryBinFileList = await memoryFolder.GetFilesAsync();

                    int memoryBinFileNum = 0;
                    foreach (var temp in memoryBinFileList)
                    {
                        if (temp.FileType == ".bin")
                        {
                            memoryBinFileNum++;
                        }
                    }
                    MemoryBlockCount = memoryBinFileNum;


                    Profile profile = new Profile();

                    memoryFolder = await folder.GetFolderAsync("Memory");
                    StorageFile file = await memoryFolder.GetFileAsync("Header.txt");

                    await profile.Open(file);

                    MemoryRecordHeader memoryRecordHeader = new MemoryRecordHeader();
                    // The block table is parsed by MemoryRecordHeader.Load from the same
                    // Header.txt.
                    await memoryRecordHeader.Load(file);

                    //記録ブロックの番号を開始ブロックからの位置に変換してメモリ状態に設定する
                    for (int i = 0; i < memoryRecordHeader.RecordBlockNumber; i++)
                    {
                        // Entries with a negative block number are skipped.
                        if (0 <= memoryRecordHeader.MemoryRecordBlockInfos[i].No)
                        {
                            // Converts a block number into its distance from StartBlockNumber,
                            // wrapping around BlockNum. With 8 blocks, start block 6 and block 2,
                            // the position is 2 - 6 + 8 = 4.
                            int position = memoryRecordHeader.MemoryRecordBlockInfos[i].No - memoryRecordHeader.StartBlockNumber;

                            if (position < 0)
                            {
                                position += RA3100RecordParameter.MemRecordParameter.BlockNum;
                            }

                            // Each block's fields sit in row position + 1 of the memory-status
                            // array, so row 0 is not written here. The block gets status code 3
                            // together with its trigger point, sample count and trigger position
                            // from record start.
                            memStatusData.dVal[(position + 1) * memStatusData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] = 3L;
                            memStatusData.dVal[(position + 1) * memStatusData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPoint] = memoryRecordHeader.MemoryRecordBlockInfos[i].TriggerPoint;
                            memStatusData.dVal[(position + 1) * memStatusData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TotalSampleNum] = memoryRecordHeader.MemoryRecordBlockInfos[i].SamplingCount;
                            memStatusData.dVal[(position + 1) * memStatusData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPointFromRecordStart] = memoryRecordHeader.MemoryRecordBlockInfos[i].TotalSampleCountAtTriggerPoint;

                        }
                    }


                    //1サンプルのデータサイズは先頭ブロックのものを使う
                    if (0 < memoryRecordHeader.RecordBlockNumber)
                    {
                        // The first block's sample size stands for all blocks. With no blocks, or
                        // when memory recording is off or this block fails, the size is 0.
                        memoryOneSmaplDataSize = memoryRecordHeader.MemoryRecordBlockInfos[0].OneSampleSize;
                    }
                    else
                    {
                        memoryOneSmaplDataSize = 0;
                    }
                    // The start block number is passed to UpdateFromFile below together with the
                    // array, so that the converted positions can be interpreted there.
                    memoryStartBlockNum = memoryRecordHeader.StartBlockNumber;

                    profile = null;
                    file = null;
                    memoryRecordHeader = null;
                }
                catch
                {
                }

            }
            // Written even when memory recording is off, so the status always carries a memory
            // sample size, possibly 0.
            statusData.dVal[Constant.GBMStructure.GBMStatus.MemoryOneSampleDataSize] = memoryOneSmaplDataSize;

            // The record folder name must parse as a long. A non-numeric name throws out of this
            // method and out of Load.
            long folderNoYYYYMMDDHHMMSSmmm = long.Parse(this.RecordDataFolderName);

            // Splits the number into two 32-bit words, e.g. 4294967297 gives upper 1 and lower 1.
            // In the default unchecked context the int casts keep the bit pattern, so a lower half
            // of 0x80000000 or more is stored as a negative int.
            statusData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderNameUpper32bit] = (int)(folderNoYYYYMMDDHHMMSSmmm / 0x100000000);
            statusData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderNameLower32bit] = (int)((folderNoYYYYMMDDHHMMSSmmm) & 0xffffffff);

            // Both status objects are decoded before being published, and each replaces the
            // previous one even when every target above failed.
            status.Update(statusData);
            RA3100Status = status;

            memStatus.UpdateFromFile(memStatusData, memoryStartBlockNum);
            RA3100MemStatus = memStatus;

            return;
        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// ユニットテーブルの追加・変更
        /// 外部文字列からフィールドRA3100への変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static (ComRACentral.UICommandMode result, ComRACentral.UICommandErr err, string addParam, int itemPosition)
            UIGetCommandUnitList(string[] paramArray, RA3100Structure rA3100)
        {
            string addParam = string.Join(',', rA3100.ConversionUnitsCustomList.Select(s => "\u0002" + s + "\u0003"));

            return (ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, addParam, -1);
        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// ユニットテーブルの追加・変更
        /// 外部文字列からフィールドRA3100への変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static (bool checkresult, ComRACentral.UICommandMode result, ComRACentral.UICommandErr err, string addParam, int itemPosition)
            UICommandUnitListCheck(string[] paramArray, RA3100Structure rA3100)
        {
            // Validates up to eleven positional units without changing anything. Each non-empty
            // parameter must start with STX and end with ETX, possibly several comma-separated
            // parameters later. An empty parameter leaves that unit unchanged.
            string[] newConversionUnitsCustom = new string[11];

            int i;

            // k counts the extra array elements consumed by units that contained commas, so unit j
            // is read at element j + k.
            int k = 0;
            for (int j = 0; j < 11; j++)
            {
                i = j;
                // Running out of parameters is not an error. The remaining units are simply not
                // given, and the check succeeds.
                if (paramArray.Length <= i + k)
                {
                    return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);
                }

                if (paramArray[i + k] != string.Empty)
                {
                    string strTemp = string.Empty;

                    if (paramArray[i + k][0] != '\u0002')
                    {
                        // The returned position is the unit index, not the array element index,
                        // e.g. a bad third unit reports 2.
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                    }

                    bool IsFoundETX = false;

                    int idx;
                    for (idx = i + k; idx < paramArray.Length; idx++)
                    {
                        for (int j2 = 0; j2 < paramArray[idx].Length; j2++)
                        {
                            if (paramArray[idx][j2] == '\u0003')
                            {
                                strTemp = strTemp + paramArray[idx][j2].ToString();

                                IsFoundETX = true;
                                break;
                            }
                            else
                            {
                                strTemp = strTemp + paramArray[idx][j2].ToString();
                            }
                        }

                        if (IsFoundETX)
                        {
                            break;
                        }
                        else
                        {
                            // The unit continues in the next element, so a comma is inserted
                            // between the joined pieces.
                            strTemp = strTemp + ",";
                        }
                    }

                    // A frame that never closes, even after the last element, is rejected for this
                    // unit index.
                    if (!IsFoundETX)
                    {
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                    }

                    //0x02と0x03を含めた文字長
                    const int MAX_LEN = 12;

                    // MAX_LEN 12 includes STX and ETX, so a unit may have at most 10 characters,
                    // commas included.
                    if (strTemp.Length > MAX_LEN)
                    {
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                    }

                    // After a unit spanning two elements, idx - i is 1, so the next unit starts
                    // one element later.
                    k = idx - i;

                    newConversionUnitsCustom[i] = strTemp;
                }
            }

            // Reached after all eleven positions pass. Elements beyond those eleven units are not
            // inspected.
            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);

        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// ユニットテーブルの追加・変更
        /// 外部文字列からフィールドRA3100への変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static async Task UICommandUnitList(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            // Runs on the UI thread through the dispatcher and applies each valid unit as soon as
            // it is parsed. A malformed unit returns early, keeping the units already written and
            // skipping the channel refresh below. UICommandUnitListCheck runs the same validation
            // without making changes.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                string[] newConversionUnitsCustom = new string[11];

                int i;

                int k = 0;
                for (int j = 0; j < 11; j++)
                {
                    i = j;
                    if (paramArray.Length > i + k)
                    {
                        if (paramArray[i + k] != string.Empty)
                        {
                            string strTemp = string.Empty;

                            if (paramArray[i + k][0] != '\u0002')
                            {
                                return;
                            }

                            bool IsFoundETX = false;

                            int idx;
                            for (idx = i + k; idx < paramArray.Length; idx++)
                            {
                                for (int j2 = 0; j2 < paramArray[idx].Length; j2++)
                                {
                                    if (paramArray[idx][j2] == '\u0003')
                                    {
                                        strTemp = strTemp + paramArray[idx][j2].ToString();

                                        IsFoundETX = true;
                                        break;
                                    }
                                    else
                                    {
                                        strTemp = strTemp + paramArray[idx][j2].ToString();
                                    }
                                }


                                if (IsFoundETX)
                                {
                                    break;
                                }
                                else
                                {
                                    strTemp = strTemp + ",";
                                }
                            }


                            if (!IsFoundETX)
                            {
                                return;
                            }


                            //0x02と0x03を含めた文字長
                            const int MAX_LEN = 12;

                            if (strTemp.Length > MAX_LEN)
                            {
                                return;
                            }

                            // Advances k exactly as the check does, so both methods read the same
                            // elements for each unit.
                            k = idx - i;

                            //0x02と0x03を取り除く
                            strTemp = strTemp.Substring(1, strTemp.Length - 2);

                            newConversionUnitsCustom[i] = strTemp;
                            // Writes through the list indexer, so positions 0 to 10 must exist,
                            // and the property setter's change notification is not raised.
                            rA3100.ConversionUnitsCustomList[i] = strTemp;
                        }
                    }
                }

                // Once all units are processed, every inserted or newly inserted slot refreshes
                // its channels' unit list and unit texts.
                for (int idx = 0; idx < Constant.SlotNum; idx++)
                {
                    if (rA3100.Slot[idx].Status == Omniace.Models.Slot.SlotStatus.Inserted
                        || rA3100.Slot[idx].Status == Omniace.Models.Slot.SlotStatus.NewInserted)
                    {
                        // RA30_105 modules do not take the custom unit list. Other channels get
                        // the new list and refreshed unit texts. Each channel's exceptions are
                        // caught so one channel cannot stop the rest.
                        if (rA3100.Slot[idx].Module.Type != (int)Constant.ModuleType.RA30_105)
                        {
                            for (int j = 0; j < rA3100.Slot[idx].Module.ChannelNum; j++)
                            {
                                try
                                {
                                    // Expects ConversionSetting to be non-null. A channel without
                                    // one throws here and is skipped by the catch.
                                    rA3100.Slot[idx].Module.Channels[j].ConversionSetting.UpdateUnitList(rA3100.ConversionUnitsCustomList);
                                    rA3100.Slot[idx].Module.Channels[j].ConversionSetting.UpdateUnitText();
                                    rA3100.Slot[idx].Module.Channels[j].UpdateUnitText();
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                }


                return;
            });
        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// 記録情報-記録名設定の追加・変更
        /// 記録情報-記録名設定の取得
        /// 外部文字列からフィールドRecordDataInfoへの変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static (ComRACentral.UICommandMode result, ComRACentral.UICommandErr err, string addParam, int itemPosition)
            UIGetCommandRecordNameSetting(string[] paramArray, RA3100Structure rA3100)
        {
            string addParam = "\u0002" + rA3100.RecordDataInfo.BaseName + "\u0003"
                                + "," + Convert.ToInt32(rA3100.RecordDataInfo.IsAutoNumbering)
                                + "," + rA3100.RecordDataInfo.AutoNumberingNo;


            return (ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, addParam, -1);

        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// 記録情報-記録名設定の追加・変更
        /// 外部文字列からフィールドRecordDataInfoへの変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static (bool checkresult, ComRACentral.UICommandMode result, ComRACentral.UICommandErr err, string addParam, int itemPosition)
            UICommandRecordNameSettingCheck(string[] paramArray, RA3100Structure rA3100)
        {
            // Validates three positional fields without changing anything: the framed base name,
            // the auto-numbering flag and the start number. As in the unit check, missing trailing
            // fields succeed and empty fields are skipped.
            int i;

            int k = 0;

            i = 0;
            if (paramArray.Length <= i + k)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[i + k] != string.Empty)
            {
                string strTemp = string.Empty;

                // A non-empty name field must start with STX. The error reports field index 0.
                if (paramArray[i + k][0] != '\u0002')
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                }

                bool IsFoundETX = false;

                int idx;
                for (idx = i + k; idx < paramArray.Length; idx++)
                {
                    for (int j2 = 0; j2 < paramArray[idx].Length; j2++)
                    {
                        if (paramArray[idx][j2] == '\u0003')
                        {
                            strTemp = strTemp + paramArray[idx][j2].ToString();

                            IsFoundETX = true;
                            break;
                        }
                        else
                        {
                            strTemp = strTemp + paramArray[idx][j2].ToString();
                        }
                    }

                    if (IsFoundETX)
                    {
                        break;
                    }
                    else
                    {
                        strTemp = strTemp + ",";
                    }
                }

                if (!IsFoundETX)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                }

                //0x02と0x03を含めた文字長
                const int MAX_LEN = 42;

                // 42 includes STX and ETX, leaving up to 40 characters, commas included, for the
                // base name.
                if (strTemp.Length > MAX_LEN)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, string.Empty, i);
                }

                k = idx - i;
            }


            i = 1;
            int valueI;
            if (paramArray.Length <= i + k)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[i + k] != string.Empty)
            {
                // Only 0 or 1 is accepted for the flag, and the error reports field index 1.
                if ((int.TryParse(paramArray[i + k], out valueI) == false)
                    || (valueI < 0)
                    || (valueI > 1))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, string.Empty, i);
                }
            }


            i = 2;
            int valueN;
            if (paramArray.Length <= i + k)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[i + k] != string.Empty)
            {
                // The number must be 1 to 9999, so the later cast to uint never sees a negative
                // value.
                if ((int.TryParse(paramArray[i + k], out valueN) == false)
                    || (valueN < 1)
                    || (valueN > 9999))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, string.Empty, i);
                }
            }
            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, string.Empty, 0);

        }

        /// <summary>
        /// COM通信の制御文から呼ばれる関数
        /// 記録情報-記録名設定の追加・変更
        /// 外部文字列からフィールドRecordDataInfoへの変更
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        /// <returns></returns>
        public static async Task UICommandRecordNameSetting(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel, UctlSettingKirokuViewModel uctlSettingKirokuViewModel)
        {
            // Applies the same fields in order on the UI thread. An invalid later field returns
            // after earlier fields are already stored, and the settings view is refreshed only
            // when the whole command succeeds.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int i;

                int k = 0;

                i = 0;
                if (paramArray.Length > i + k)
                {
                    if (paramArray[i + k] != string.Empty)
                    {
                        string strTemp = string.Empty;

                        if (paramArray[i + k][0] != '\u0002')
                        {
                            return;
                        }

                        bool IsFoundETX = false;

                        int idx;
                        for (idx = i + k; idx < paramArray.Length; idx++)
                        {
                            for (int j2 = 0; j2 < paramArray[idx].Length; j2++)
                            {
                                if (paramArray[idx][j2] == '\u0003')
                                {
                                    strTemp = strTemp + paramArray[idx][j2].ToString();

                                    IsFoundETX = true;
                                    break;
                                }
                                else
                                {
                                    strTemp = strTemp + paramArray[idx][j2].ToString();
                                }
                            }


                            if (IsFoundETX)
                            {
                                break;
                            }
                            else
                            {
                                strTemp = strTemp + ",";
                            }
                        }


                        if (!IsFoundETX)
                        {
                            return;
                        }


                        //0x02と0x03を含めた文字長
                        const int MAX_LEN = 42;

                        if (strTemp.Length > MAX_LEN)
                        {
                            return;
                        }

                        // Advances k past a name that spans several elements, so the flag and
                        // number are read from the right elements.
                        k = idx - i;

                        //0x02と0x03を取り除く
                        strTemp = strTemp.Substring(1, strTemp.Length - 2);

                        rA3100.RecordDataInfo.BaseName = strTemp;
                    }
                }


                i = 1;
                int valueI;
                if (paramArray.Length > i + k)
                {
                    if (paramArray[i + k] != string.Empty)
                    {
                        if ((int.TryParse(paramArray[i + k], out valueI) == false) 
                            || (valueI < 0) 
                            || (valueI > 1))
                        {
                            return;
                        }

                        // Convert.ToBoolean maps 1 to true and 0 to false.
                        rA3100.RecordDataInfo.IsAutoNumbering = Convert.ToBoolean(valueI);
                    }
                }


                i = 2;
                int valueN;
                if (paramArray.Length > i + k)
                {
                    if (paramArray[i + k] != string.Empty)
                    {
                        if ((int.TryParse(paramArray[i + k], out valueN) == false) 
                            || (valueN < 1) 
                            || (valueN > 9999))
                        {
                            return;
                        }

                        // Stored as uint; the range check above guarantees 1 to 9999.
                        rA3100.RecordDataInfo.AutoNumberingNo = (uint)valueN;
                    }
                }


                // Refreshes the record-name settings view so it shows the values just stored.
                uctlSettingKirokuViewModel.UpdateView();
                return;
            });
        }

        /// <summary>
        /// GUIの値をViewModelにセットする簡便法
        /// Channel要素に限定
        /// グラフ表示範囲情報が必要
        /// </summary>
        /// <param name="mainPageView"></param>
        /// <param name="graphSetting"></param>
        public void SetViewModelGraphSetting2Channel(MainPageViewModel mainPageView, GraphSetting graphSetting)
        {
            // Hands every existing channel the main view model and the graph settings. Null slots
            // and null channels are skipped.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                Slot slot = this.Slot[i];

                if (slot != null)
                {
                    for (int j = 0; j < slot.Module.ChannelNum; j++)
                    {
                        var temp_channel = slot.Module.Channels[j];

                        if (temp_channel != null)
                        {
                            temp_channel.MainViewModel = mainPageView;
                            temp_channel.Graph = graphSetting;
                        }
                    }
                }
            }

            return;

        }

        /// <summary>
        /// Active なチャンネル数が通信可能かの判定
        /// </summary>
        /// <returns></returns>
        public bool CheckActiveChannelCountForBandwidthLimit()
        {
            int activeChannelCount = 0;

            // Stops scanning as soon as 19 is reached, since the result cannot change after that.
            for (int i = 0; i < Constant.SlotNum && activeChannelCount < 19; i++)
            {
                Slot slot = this.Slot[i];

                if (slot != null)
                {
                    int moduleType = slot.Module.Type;

                    // An RA30_105 module counts once if any of its channels is active, however
                    // many are.
                    if (moduleType == (int)Constant.ModuleType.RA30_105)
                    {
                        for (int j = 0; j < slot.Module.ChannelNum; j++)
                        {
                            var channel = slot.Module.Channels[j];

                            if (channel != null)
                            {
                                if (channel.Active)
                                {
                                    activeChannelCount++;

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other module adds one per active channel.
                        for (int j = 0; j < slot.Module.ChannelNum; j++)
                        {
                            var channel = slot.Module.Channels[j];

                            if (channel != null)
                            {
                                if (channel.Active)
                                {
                                    activeChannelCount++;
                                }
                            }
                        }
                    }
                }
            }

            // Returns true when at least 19 channels count as active, e.g. one RA30_105 with all
            // channels on plus 18 active single channels gives 19 and true.
            return activeChannelCount >= 19;  //true : activeChannelCount >= 19
        }


        /// <summary>
        /// サンプル点数取得
        /// </summary>
        /// <param name="recordType"></param>
        /// <param name="memoryBlockNo"></param>
        /// <returns></returns>
        public long GetSampleCount(RecordType recordType, int memoryBlockNo = 0)
        {
            // Returns 0 whenever the stored count is not positive or the record type has no case
            // below.
            long SampleCount = 0;

            switch (recordType)
            {
                case RecordType.Printer:
                    if(PrinterSampleCount> 0)
                    {
                        SampleCount = PrinterSampleCount;
                    }
                    break;

                case RecordType.SSD:
                    if (StorageSampleCount > 0)
                    {
                        SampleCount = StorageSampleCount;
                    }
                    break;

                case RecordType.Memory:
                    // memoryBlockNo is 1-based, so block 3 reads MemoryRecordBlocks[2], and the
                    // default 0 yields 0. RA3100MemStatus must be loaded, and a number beyond the
                    // block table throws.
                    if((memoryBlockNo > 0) && (this.RA3100MemStatus.MemoryRecordBlocks[memoryBlockNo - 1].RecordDataSampleNum > 0))
                    {
                        SampleCount = this.RA3100MemStatus.MemoryRecordBlocks[memoryBlockNo - 1].RecordDataSampleNum;
                    }
                    break;
            }

            return SampleCount;
        }

        /// <summary>
        /// Disposes each slot and leaves the array in place. Load calls this before rebuilding, so
        /// the object stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
            // Nothing is released when the slot array is null.
            if (Slot == null)
            {
                return;
            }

            foreach(var slot in Slot)
            {
                // Null entries are skipped, so a partly filled array can be disposed.
                slot?.Dispose();
            }
        }
    }
}
