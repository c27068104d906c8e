/*
 * Keeps the main page's buttons, panels and frame colour in step with the measurement state and
 * display mode, and reads recorded printer and SSD samples out of ring buffers.
 * UpdateGUIDisplayState derives GUIDisplayState from MeasureBtnChecked, SaiseiBtnChecked and
 * MeasureState, and most enable and check methods branch on it. TransitionMeasureState awaits
 * stateChanged before deriving that mode. Under one lock per buffer, the forward read methods copy
 * whole samples from the read index toward the data index, wrapping at the buffer end, and then
 * advance the read index and a running byte total. The back-read methods copy the span just behind
 * the read index and move neither value. The preread stop methods act on a per-device status
 * field.
 */
namespace Omniace.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Omniace.Modules;
    using Omniace.Models;
    using System.Diagnostics;
    using Windows.Storage;
    using Windows.Foundation;
    using System.Threading;
    using Windows.ApplicationModel.Background;
    using Windows.UI.Core;
    using System.Runtime.InteropServices.WindowsRuntime;
    using Windows.Storage.Streams;
    using Prism.Windows.Mvvm;
    using Windows.UI.Input.Inking;
    using Windows.System;
    using Windows.UI.Input.Inking.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Shapes;
    using System.Timers;

    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// 記録ボタン系のコントロール処理
        /// </summary>
        private void RecordTypeBtnControl()
        {
            // Each display mode sets both the IsEnabled and the Checked flag of the printer, SSD
            // and memory record-type buttons. Live Record uses the RA3100 record parameters, while
            // Replay uses the RA3100ForSaisei copy.
            switch (this.GUIDisplayState)
            {
                // In Monitor, printer and SSD are always selectable, and memory is selectable only
                // in RandD control mode.
                case GUIDisplayStateEnum.Monitor:
                    this.PrinterBtnIsEnabled = true;
                    this.SsdBtnIsEnabled = true;
                    if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                        this.MemoryBtnIsEnabled = true;
                    else
                        this.MemoryBtnIsEnabled = false;

                    // Monitor only sets the Checked flag of the selected type to true. This switch
                    // clears no other Checked flag.
                    switch (this.SelectedRecordType)
                    {
                        case RecordType.Printer:
                            this.PrinterBtnChecked = true;
                            break;
                        case RecordType.SSD:
                            this.SsdBtnChecked = true;
                            break;
                        case RecordType.Memory:
                            this.MemoryBtnChecked = true;
                            break;
                        default:
                            break;
                    }
                    break;
                // While recording, each button is enabled unless its device's RecordActive is
                // Disable.
                case GUIDisplayStateEnum.Record:
                    if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.PrinterBtnIsEnabled = false;
                    else
                        this.PrinterBtnIsEnabled = true;
                    if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.SsdBtnIsEnabled = false;
                    else
                        this.SsdBtnIsEnabled = true;
                    if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.MemoryBtnIsEnabled = false;
                    else
                        this.MemoryBtnIsEnabled = true;

                    // If the selected type is disabled, another button is checked instead. Printer
                    // falls back to SSD, or to memory when SSD is also disabled. SSD falls back to
                    // printer, or to memory. Memory falls back to printer, or to SSD. For example,
                    // with SSD selected and both SSD and printer disabled, MemoryBtnChecked
                    // becomes true.
                    switch (this.SelectedRecordType)
                    {
                        case RecordType.Printer:
                            if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            {
                                if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                    this.MemoryBtnChecked = true;
                                else
                                    this.SsdBtnChecked = true;
                            }
                            else
                                this.PrinterBtnChecked = true;
                            break;
                        case RecordType.SSD:
                            if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            {
                                if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                    this.MemoryBtnChecked = true;
                                else
                                    this.PrinterBtnChecked = true;
                            }
                            else
                                this.SsdBtnChecked = true;
                            break;
                        case RecordType.Memory:
                            if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            {
                                if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                    this.SsdBtnChecked = true;
                                else
                                    this.PrinterBtnChecked = true;
                            }
                            else
                                this.MemoryBtnChecked = true;
                            break;
                        default:
                            break;
                    }

                    if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.PrinterBtnChecked = false;
                    if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.SsdBtnChecked = false;
                    if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                        this.MemoryBtnChecked = false;
                    break;
                // Replay applies the same enable, fallback and clear steps as Record, against the
                // replay instance's parameters, but only when a record data folder name is set.
                case GUIDisplayStateEnum.Replay:
                    if (MainControl.RA3100ForSaisei.RecordDataFolderName != null && MainControl.RA3100ForSaisei.RecordDataFolderName != string.Empty)
                    {
                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.PrinterBtnIsEnabled = false;
                        else
                            this.PrinterBtnIsEnabled = true;
                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.SsdBtnIsEnabled = false;
                        else
                            this.SsdBtnIsEnabled = true;
                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.MemoryBtnIsEnabled = false;
                        else
                            this.MemoryBtnIsEnabled = true;

                        switch (this.SelectedRecordType)
                        {
                            case RecordType.Printer:
                                if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                {
                                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                        this.MemoryBtnChecked = true;
                                    else
                                        this.SsdBtnChecked = true;
                                }
                                else
                                    this.PrinterBtnChecked = true;
                                break;
                            case RecordType.SSD:
                                if (MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                {
                                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                        this.MemoryBtnChecked = true;
                                    else
                                        this.PrinterBtnChecked = true;
                                }
                                else
                                    this.SsdBtnChecked = true;
                                break;
                            case RecordType.Memory:
                                if (MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                {
                                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                                        this.SsdBtnChecked = true;
                                    else
                                        this.PrinterBtnChecked = true;
                                }
                                else
                                    this.MemoryBtnChecked = true;
                                break;
                            default:
                                break;
                        }

                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.PrinterBtnChecked = false;
                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.SsdBtnChecked = false;
                        if (MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.Disable)
                            this.MemoryBtnChecked = false;
                    }
                    else
                    {
                        // With no replay folder, all three buttons are unchecked and disabled.
                        this.PrinterBtnChecked = false;
                        this.PrinterBtnIsEnabled = false;
                        this.SsdBtnChecked = false;
                        this.SsdBtnIsEnabled = false;
                        this.MemoryBtnChecked = false;
                        this.MemoryBtnIsEnabled = false;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// NORMAL,PPボタン系のコントロール処理
        /// </summary>
        private void NormalPPBtnEnableControl()
        {
            // While recording with SSD checked, only the button matching the SSD DataType is
            // enabled. If DataType is neither PP nor Normal, both are disabled.
            if (this.GUIDisplayState == GUIDisplayStateEnum.Record && this.SsdBtnChecked)
            {
                this.PpBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP;
                this.NormarBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal;
            }
            else if (this.GUIDisplayState == GUIDisplayStateEnum.Replay
                && (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty))
            {
                // In Replay with no selected folder, neither data type can be chosen.
                this.PpBtnIsEnabled = false;
                this.NormarBtnIsEnabled = false;
            }
            else
            {
                // The PP rules are checked in this order. First, YT with SSD at
                // DivSecSelectedIndex 21 disables PP. Second, YT with SSD enables PP when not
                // paused, or when paused with PP input. Third, YT with printer enables PP whatever
                // the pause state. Anything else disables PP.
                if (this.VisibilityYT == Visibility.Visible && this.SelectedRecordType == RecordType.SSD
                    && this.DivSecSelectedIndex == 21)
                {
                    this.PpBtnIsEnabled = false;
                }
                else if (this.VisibilityYT == Visibility.Visible && this.SelectedRecordType == RecordType.SSD
                    && (!this.PauseChecked || (this.PauseChecked && this.InputDataType == DataType.PP)))
                {
                    // PPは、測定中、計測起動中の停止中は設定可能
                    this.PpBtnIsEnabled = true;
                }
                else if (this.VisibilityYT == Visibility.Visible && this.SelectedRecordType == RecordType.Printer)
                {
                    // A printer selection in YT enables PP without looking at the pause state or
                    // the div/sec index.
                    this.PpBtnIsEnabled = true;
                }
                else
                {
                    this.PpBtnIsEnabled = false;
                }

                // NORMAL follows a separate chain. YT with SSD enables it when not paused, or when
                // paused with Normal input. YT with memory enables it. Any XY or FFT view enables
                // it whatever the record type. For example, with YT, SSD, paused and InputDataType
                // PP, NORMAL is disabled, and PP stays enabled unless the index is 21.
                if (this.VisibilityYT == Visibility.Visible && this.SelectedRecordType == RecordType.SSD
                    && (!this.PauseChecked || (this.PauseChecked && this.InputDataType == DataType.Normal)))
                {
                    // NORMALは、測定中、計測起動中の停止中は設定可能
                    this.NormarBtnIsEnabled = true;
                }
                else if (this.VisibilityYT == Visibility.Visible && this.SelectedRecordType == RecordType.Memory)
                {
                    // NORMALは、測定中、計測起動中の停止中は変更不可
                    // 解析モード時のみ
                    this.NormarBtnIsEnabled = true;
                }
                else if (this.VisibilityXYBase == Visibility.Visible || this.VisibilityFFT == Visibility.Visible)
                {
                    // PPは解析のみ、YTの場合は進捗バーの上にあるので選択肢になし
                    this.NormarBtnIsEnabled = true;
                }
                else
                {
                    this.NormarBtnIsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Sets the trigger-sync button's Checked and Enabled flags from the display mode, the
        /// measurement state and the selected record type.
        /// </summary>
        private void TrgSyncBtnControl()
        {
            // In Replay, trigger sync is always off and cannot be changed.
            if (this.GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                this.TrigSyncBtnChecked = false;
                this.TrigSyncBtnEnabled = false;
            }
            else if (MeasureState != MeasureStateEnum.Monitor)
            {
                // Outside Monitor, trigger sync is shown as on only for memory recording, and the
                // button is disabled for every type. A record type not listed here leaves Checked
                // as it was.
                switch (this.SelectedRecordType)
                {
                    case RecordType.Printer:
                    case RecordType.SSD:
                        this.TrigSyncBtnChecked = false;
                        break;
                    case RecordType.Memory:
                        this.TrigSyncBtnChecked = true;
                        break;
                }

                TrigSyncBtnEnabled = false;
            }
            else
            {
                // In Monitor, only memory offers trigger sync. Its Checked state comes from
                // MonitorTriggerSyncActive.
                switch (this.SelectedRecordType)
                {
                    case RecordType.Printer:
                    case RecordType.SSD:
                        this.TrigSyncBtnChecked = false;
                        this.TrigSyncBtnEnabled = false;
                        break;
                    case RecordType.Memory:
                        this.TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
                        this.TrigSyncBtnEnabled = true;
                        break;
                }
            }
        }
        /// <summary>
        /// The div/sec preset buttons apply only when the printer button is checked. Replay shows
        /// the replay index and live mode shows the live index.
        /// </summary>
        private void DivSecPresetBtnControl()
        {
            if (this.PrinterBtnChecked)
            {
                if (this.GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    // Replay selects the stored replay preset and locks the buttons. The early
                    // return skips the live-mode enable test below.
                    this.SetDivsecPresetBtnFromNo(this.DivsecPresetOnBtnIndexSaisei);
                    this.DivsecPresetBtnEnable = false;
                    return;
                }
                this.SetDivsecPresetBtnFromNo(this.DivsecPresetOnBtnIndex);
                // Live presets are changeable only when running unpaused in Monitor with the
                // printer's AnySpeedActive set. Recording or pausing locks them at the current
                // index.
                if (!this.PauseChecked && this.MeasureState == MeasureStateEnum.Monitor &&
                     MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)//プリンタprarameter設定画面にあるコンガレントスライダー設定
                    this.DivsecPresetBtnEnable = true;
                else
                    this.DivsecPresetBtnEnable = false;
            }
            else
            {
                // Without the printer checked, the preset selection is reset and the buttons are
                // locked.
                this.ResetDivsecPresetBtn(false);
                this.DivsecPresetBtnEnable = false;
            }
        }

        /// <summary>
        /// The five setting-list buttons always share one value. It is false only in Replay when no
        /// record data folder is selected.
        /// </summary>
        private void RecordSettingBtnEnableControl()
        {
            if (this.GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    this.SettingListBtnEnabled_Record = false;
                    this.SettingListBtnEnabled_ChList = false;
                    this.SettingListBtnEnabled_Sheet = false;
                    this.SettingListBtnEnabled_Printer = false;
                    this.SettingListBtnEnabled_OtherRecording = false;
                }
                else
                {
                    this.SettingListBtnEnabled_Record = true;
                    this.SettingListBtnEnabled_ChList = true;
                    this.SettingListBtnEnabled_Sheet = true;
                    this.SettingListBtnEnabled_Printer = true;
                    this.SettingListBtnEnabled_OtherRecording = true;
                }
            }
            else
            {
                this.SettingListBtnEnabled_Record = true;
                this.SettingListBtnEnabled_ChList = true;
                this.SettingListBtnEnabled_Sheet = true;
                this.SettingListBtnEnabled_Printer = true;
                this.SettingListBtnEnabled_OtherRecording = true;
            }
        }

        /// <summary>
        /// The state moves back to Monitor before the record data file is closed, because
        /// RecordDataCloseFile runs only after the awaited transition returns. If the state is
        /// already Monitor, the transition returns at once and the file is still closed.
        /// </summary>
        public async void RA3100Status_RecordClosingEvent(object sender, EventArgs e)
        {
            await this.TransitionMeasureState(MeasureStateEnum.Monitor);
            this.RecordDataCloseFile();
        }



        /// <summary>
        /// プリンタのレコードデータ（バイナリ）をRecordDataInfo.PrtDataCntの数だけバッファに読み込み、
        /// 読み出したデータのインデックスをRecordDataInfo.PrtYTReadSizeバイト進ませます。
        /// </summary>
        /// <param name="buffer">データを受け取るarray</param>
        /// <param name="startIndex">arrayに指定する開始インデックス</param>
        /// <param name="cnt">読み出すデータ数</param>
        /// <returns>読み込んだデータ数</returns>
        public int PrinterRecordDataRead(byte[] buffer, int startIndex, long cnt)
        {
            // A zero or negative count reads nothing and leaves both indexes unchanged.
            if (cnt <= 0)
                return 0;

            // pc is the requested size in bytes, computed in long. A zero or negative prtDataSize
            // makes pc non-positive, and the next check then returns 0.
            var pc = cnt * prtDataSize;
            long allocate = pc;

            if (pc <= 0)
                return 0;

            // The copy, the read index step and the byte total update all happen under
            // prtRecordDataBufferlock, so they change together.
            lock (prtRecordDataBufferlock)
            {
                // When the data index is not behind the read index, the readable bytes lie between
                // the two. A larger request is trimmed to whole samples. For example, with size 4,
                // read 100, data 110 and cnt 5: pc is 20, 120 exceeds 110, 10 bytes trim to 8, and
                // 2 samples are returned.
                if (prtRecDataIndex >= prtRecReadIndex)
                {
                    if (allocate + prtRecReadIndex > prtRecDataIndex)
                    {
                        allocate = prtRecDataIndex - prtRecReadIndex;
                        allocate = (allocate / prtDataSize) * prtDataSize;
                    }
                    Array.Copy(this.PrinterRecordDataBuffer, prtRecReadIndex, buffer, startIndex, allocate);
                }
                else
                {
                    // The data index has wrapped behind the read index. If the request ends before
                    // the buffer's end, it is copied in one piece at full length.
                    if (prtRecReadIndex + pc <= this.PrinterRecordDataBuffer.Length)
                    {
                        //一周しているけれど、読み込み間隔がさほど開いていないため、循環せずに読み込みます。
                        Array.Copy(this.PrinterRecordDataBuffer, prtRecReadIndex, buffer, startIndex, allocate);
                    }
                    else
                    {
                        //循環するデータを読み込むに当たって、良い感じの丸めが必要。
                        //最終ポインタ位置が元々の半周から決まる必要があるので、半周したよ＊＊byteという情報が必要になるけど、
                        //そんな大事なタイミングでは基本的に高頻度取得をしていないので、ループ毎に書き換えるとかでなく、特別にとってくる体制とする。
                        //RecordDataInfoでやることではないかも。

                        //読み込んで終端に達するまでを丸みず
                        allocate = this.PrinterRecordDataBuffer.Length - prtRecReadIndex;
                        // The tail from the read index to the buffer end is copied untrimmed, and
                        // may end partway through a sample. The rest is then taken from the buffer
                        // start.
                        Array.Copy(this.PrinterRecordDataBuffer, prtRecReadIndex, buffer, startIndex, allocate);
                        long add = 0;
                        // If the remaining bytes fit before the data index, they are taken in
                        // full.
                        if (pc - allocate <= prtRecDataIndex)
                        {
                            add = pc - allocate;
                        }
                        else
                        {
                            // Otherwise m is the partial-sample byte count left by the tail, and
                            // add completes that sample plus a whole samples ending by data index
                            // + 1. For example, with length 1002, size 4, read 996, data 9 and cnt
                            // 5: the tail is 6, m is 2, a = (9 + 1 - 2) / 4 = 2, add = 2 + 8 = 10,
                            // and 16 bytes give 4 samples.
                            var m = allocate % prtDataSize;
                            var a = (prtRecDataIndex + 1 - (prtDataSize - m)) / prtDataSize;
                            // A negative a (the data index is too close to the start) is raised to
                            // zero, so only the completing bytes are added.
                            if (a < 0)
                                a = 0;
                            add = prtDataSize - m + a * prtDataSize;
                        }

                        Array.Copy(this.PrinterRecordDataBuffer, 0, buffer, startIndex + allocate, add);
                        allocate += add;
                    }
                }

                // The read index advances by the bytes copied and wraps at most once by
                // subtracting the buffer length.
                prtRecReadIndex += (int)allocate;
                if (prtRecReadIndex >= this.PrinterRecordDataBuffer.Length)
                    prtRecReadIndex -= this.PrinterRecordDataBuffer.Length;//１周したら戻してあげる。

                // PrinterRecordYTReadSize is a running byte total that never wraps. The back-read
                // method uses it to tell whether enough has been read to step back.
                this.PrinterRecordYTReadSize += allocate;
            }

            // allocate is cast to int before dividing, and the quotient is the whole-sample count
            // copied.
            return (int)allocate / prtDataSize;
        }

        /// <summary>
        /// プリンタのレコードデータ（バイナリ）をRecordDataInfo.PrtDataCntの数だけ逆方向にバッファに読み込み、
        /// 読み出したデータのインデックスを戻します。
        /// </summary>
        /// <param name="buffer">データを受け取るarray</param>
        /// <param name="startIndex">arrayデータ受取の開始インデックス</param>
        /// <param name="cnt">読み出すデータ数、逆読み、つまり事前読み込みに使用した分などをそのまま逃がすところ</param>
        /// <returns>読み込んだデータ数</returns>
        public int PrinterRecordDataReadBackData(byte[] buffer, int startIndex, int backCnt)
        {
            // backCnt samples are re-read from just behind the current read index. Neither the
            // read index nor PrinterRecordYTReadSize changes.
            int pc = backCnt * prtDataSize;
            int allocate = pc;

            if (pc <= 0)
                return 0;

            var r = 0;
            // If the total bytes read so far are fewer than the back span, the copy starts at
            // absolute index 0 rather than wrapping to the buffer's end.
            if (PrinterRecordYTReadSize - backCnt * prtDataSize < 0)
                r = 0;
            else
            {
                // Otherwise r steps back from the read index. A negative result wraps by adding
                // the buffer length, so r stays in range.
                r = prtRecReadIndex - backCnt * prtDataSize;

                if (r < 0)
                    r += this.PrinterRecordDataBuffer.Length;//１周しなおしてから読むよ。

            }

            lock (prtRecordDataBufferlock)
            {
                // When r is at or before the read index, the copy ends at the read index and is
                // trimmed to whole samples. For example, with size 4, read 40 and backCnt 3: r is
                // 28, 12 bytes are copied and 3 is returned. With r clamped to 0 and read 8: 12
                // trims to 8 and 2 is returned.
                if (prtRecReadIndex >= r)
                {
                    //先頭もってきて丸くしている分があるので丸く
                    if (allocate + r > prtRecReadIndex)
                    {
                        allocate = prtRecReadIndex - r;
                        allocate = (allocate / prtDataSize) * prtDataSize;
                    }
                    Array.Copy(this.PrinterRecordDataBuffer, r, buffer, startIndex, allocate);
                }
                else
                {
                    // When r has wrapped ahead of the read index, the same split copy as the
                    // forward read is used, with the read index taking the place of the data index
                    // as the limit.
                    if (r + pc <= this.PrinterRecordDataBuffer.Length)
                    {
                        //一周しているけれど、読み込み間隔がさほど開いていないため、循環せずに読み込みます。
                        Array.Copy(this.PrinterRecordDataBuffer, r, buffer, startIndex, allocate);
                    }
                    else
                    {
                        //循環するデータを読み込むに当たって、良い感じの丸めが必要。
                        //最終ポインタ位置が元々の半周から決まる必要があるので、半周したよ＊＊byteという情報が必要になるけど、
                        //そんな大事なタイミングでは基本的に高頻度取得をしていないので、ループ毎に書き換えるとかでなく、特別にとってくる体制とする。
                        //RecordDataInfoでやることではないかも。

                        //読み込んで終端に達するまでを丸みず
                        allocate = this.PrinterRecordDataBuffer.Length - r;
                        Array.Copy(this.PrinterRecordDataBuffer, r, buffer, startIndex, allocate);
                        int add = 0;
                        if (pc - allocate <= prtRecReadIndex)
                        {
                            add = pc - allocate;
                        }
                        else
                        {
                            // The completing-sample arithmetic matches the forward read. It uses
                            // prtRecReadIndex + 1 as the end of the region that can be filled from
                            // the buffer start.
                            var m = allocate % prtDataSize;
                            var a = (prtRecReadIndex + 1 - (prtDataSize - m)) / prtDataSize;
                            if (a < 0)
                                a = 0;
                            add = prtDataSize - m + a * prtDataSize;
                        }

                        Array.Copy(this.PrinterRecordDataBuffer, 0, buffer, startIndex + allocate, add);
                        allocate += add;
                    }
                }

            }

            return allocate / prtDataSize;
        }

        /// <summary>
        /// SSDのレコードデータ（バイナリ）をRecordDataInfo.PrtDataCntの数だけバッファに読み込み、
        /// 読み出したデータのインデックスをRecordDataInfo.PrtYTReadSizeバイト進ませます。
        /// </summary>
        /// <param name="buffer">データを受け取るarray</param>
        /// <param name="startIndex">arrayに指定する開始インデックス</param>
        /// <param name="cnt">読み出すデータ数</param>
        /// <returns>読み込んだデータ数</returns>
        public int SSDRecordDataRead(byte[] buffer, int startIndex, int cnt, bool framemode)
        {
            // The SSD read uses int arithmetic throughout. A non-positive byte request returns 0
            // before the lock is taken.
            int pc = cnt * ssdDataSize;
            int allocate = pc;

            if (pc <= 0)
                return 0;

            lock (ssdRecordDataBufferlock)
            {

                // With framemode off, the read matches the printer forward read on the SSD buffer,
                // its indexes and its lock.
                if (!framemode)
                {
                    if (ssdRecDataIndex >= ssdRecReadIndex)
                    {
                        //今は一時停止しているので、このような形になるのは普通のはず。
                        if (allocate + ssdRecReadIndex > ssdRecDataIndex)
                        {
                            // For example, with size 8, read 64, data 80 and cnt 3: pc is 24, 88
                            // exceeds 80, 16 bytes stay whole, and 2 samples are returned.
                            allocate = ssdRecDataIndex - ssdRecReadIndex;
                            allocate = (allocate / ssdDataSize) * ssdDataSize;
                        }
                        Array.Copy(this.SSDRecordDataBuffer, ssdRecReadIndex, buffer, startIndex, allocate);
                    }
                    else
                    {
                        if (ssdRecReadIndex + pc <= this.SSDRecordDataBuffer.Length)
                        {
                            //一周しているけれど、読み込み間隔がさほど開いていないため、循環せずに読み込みます。
                            Array.Copy(this.SSDRecordDataBuffer, ssdRecReadIndex, buffer, startIndex, allocate);
                        }
                        else
                        {
                            //循環するデータを読み込むに当たって、良い感じの丸めが必要。
                            //最終ポインタ位置が元々の半周から決まる必要があるので、半周したよ＊＊byteという情報が必要になるけど、
                            //そんな大事なタイミングでは基本的に高頻度取得をしていないので、ループ毎に書き換えるとかでなく、特別にとってくる体制とする。
                            //RecordDataInfoでやることではないかも。

                            //読み込んで終端に達するまでを丸みず
                            allocate = this.SSDRecordDataBuffer.Length - ssdRecReadIndex;
                            Array.Copy(this.SSDRecordDataBuffer, ssdRecReadIndex, buffer, startIndex, allocate);
                            int add = 0;
                            if (pc - allocate <= ssdRecDataIndex)
                            {
                                add = pc - allocate;
                            }
                            else
                            {
                                var m = allocate % ssdDataSize;
                                var a = (ssdRecDataIndex + 1 - (ssdDataSize - m)) / ssdDataSize;
                                if (a < 0)
                                    a = 0;
                                add = ssdDataSize - m + a * ssdDataSize;
                            }

                            Array.Copy(this.SSDRecordDataBuffer, 0, buffer, startIndex + allocate, add);
                            allocate += add;
                        }
                    }

                    // The read index advances and wraps once at the buffer end.
                    // SSDRecordYTReadSize grows by the same byte count.
                    ssdRecReadIndex += allocate;
                    if (ssdRecReadIndex >= this.SSDRecordDataBuffer.Length)
                        ssdRecReadIndex -= this.SSDRecordDataBuffer.Length;//１周したら戻してあげる。

                    this.SSDRecordYTReadSize += allocate;
                }
                else
                {

                    // Frame mode returns the newest samples, ending exactly at the data index, and
                    // moves neither the read index nor the byte total. The request is capped at
                    // the bytes before the data index, so it never wraps. For example, with size
                    // 8, data 20 and cnt 4: 32 caps to 16, bytes 4 to 19 are copied, and 2 is
                    // returned.
                    if (allocate > ssdRecDataIndex)
                    {
                        allocate = ssdRecDataIndex;
                        allocate = (allocate / ssdDataSize) * ssdDataSize;

                    }

                    Array.Copy(this.SSDRecordDataBuffer, ssdRecDataIndex - allocate, buffer, startIndex, allocate);

                }
            }
            return allocate / ssdDataSize;
        }
        /// <summary>
        /// SSDのレコードデータ（バイナリ）をRecordDataInfo.PrtDataCntの数だけ逆方向にバッファに読み込み、
        /// 読み出したデータのインデックスを戻します。
        /// </summary>
        /// <param name="buffer">データを受け取るarray</param>
        /// <param name="startIndex">arrayデータ受取の開始インデックス</param>
        /// <param name="cnt">読み出すデータ数、逆読み、つまり事前読み込みに使用した分などをそのまま逃がすところ</param>
        /// <returns>読み込んだデータ数</returns>
        public int SSDRecordDataReadBackData(byte[] buffer, int startIndex, int backCnt)
        {
            // This mirrors the printer back-read on the SSD buffer. It re-reads backCnt samples
            // behind ssdRecReadIndex and leaves the read index and SSDRecordYTReadSize unchanged.
            int pc = backCnt * ssdDataSize;
            int allocate = pc;

            if (pc <= 0)
                return 0;

            var r = 0;
            // If fewer bytes have been read than the back span, the copy starts at index 0.
            // Otherwise r steps back and wraps once.
            if (SSDRecordYTReadSize - backCnt * ssdDataSize < 0)
                r = 0;
            else
            {
                r = ssdRecReadIndex - backCnt * ssdDataSize;

                if (r < 0)
                    r += this.SSDRecordDataBuffer.Length;//１周しなおしてから読むよ。
            }


            lock (ssdRecordDataBufferlock)
            {
                // If the start is at or before the read index, the copy is trimmed to end there in
                // whole samples.
                if (ssdRecReadIndex >= r)
                {
                    //先頭もってきて丸くしている分があるので丸く
                    if (allocate + r > ssdRecReadIndex)
                    {
                        allocate = ssdRecReadIndex - r;
                        allocate = (allocate / ssdDataSize) * ssdDataSize;
                    }
                    Array.Copy(this.SSDRecordDataBuffer, r, buffer, startIndex, allocate);
                }
                else
                {
                    if (r + pc <= this.SSDRecordDataBuffer.Length)
                    {
                        //一周しているけれど、読み込み間隔がさほど開いていないため、循環せずに読み込みます。
                        Array.Copy(this.SSDRecordDataBuffer, r, buffer, startIndex, allocate);
                    }
                    else
                    {
                        //循環するデータを読み込むに当たって、良い感じの丸めが必要。
                        //最終ポインタ位置が元々の半周から決まる必要があるので、半周したよ＊＊byteという情報が必要になるけど、
                        //そんな大事なタイミングでは基本的に高頻度取得をしていないので、ループ毎に書き換えるとかでなく、特別にとってくる体制とする。
                        //RecordDataInfoでやることではないかも。

                        //読み込んで終端に達するまでを丸みず
                        allocate = this.SSDRecordDataBuffer.Length - r;
                        // If the start has wrapped, the tail is copied first. The head portion is
                        // then limited by ssdRecReadIndex using the completing-sample rule of the
                        // forward read.
                        Array.Copy(this.SSDRecordDataBuffer, r, buffer, startIndex, allocate);
                        int add = 0;
                        if (pc - allocate <= ssdRecReadIndex)
                        {
                            add = pc - allocate;
                        }
                        else
                        {
                            var m = allocate % ssdDataSize;
                            var a = (ssdRecReadIndex + 1 - (ssdDataSize - m)) / ssdDataSize;
                            if (a < 0)
                                a = 0;
                            add = ssdDataSize - m + a * ssdDataSize;
                        }

                        Array.Copy(this.SSDRecordDataBuffer, 0, buffer, startIndex + allocate, add);
                        allocate += add;
                    }
                }

            }
            return allocate / ssdDataSize;
        }

        /// <summary>
        /// A RecordDataInfo is created only when none exists, so an existing one is kept across
        /// repeated wait events.
        /// </summary>
        private void RA3100Status_RecordWaitEvent(object sender, EventArgs e)
        {
            if (MainControl.RA3100.RecordDataInfo == null)
                MainControl.RA3100.RecordDataInfo = new RecordDataInfo();
        }

        /// <summary>
        /// How the printer preread is stopped depends on PrtPreReadStatus. StopedRead and
        /// StopingProcessing need nothing.
        /// </summary>
        public void StopPrtPreReadTimer()
        {
            switch (this.PrtPreReadStatus)
            {
                case RecodDataPreReadStatus.StopedRead:
                    //うごいてないので無視
                    break;
                // In WaitingRead, and in StopeRequest (UpdateMeasurState has stopped the timer), no
                // pass is running, so the timer is stopped here and the status moves at once to
                // StopingRead.
                case RecodDataPreReadStatus.StopeRequest:
                case RecodDataPreReadStatus.WaitingRead:
                    this.PrinterRecordDataPreReadTimer_Stop = true;
                    this.ReqPrtPreReadStop = true;
                    this.PrinterRecordDataPreReadTimer.Stop();
                    PrtPreReadStatus = RecodDataPreReadStatus.StopingRead;
                    break;
                // During Reading, only the two stop flags are set. The timer keeps running and the
                // status is left unchanged here.
                case RecodDataPreReadStatus.Reading:
                    this.PrinterRecordDataPreReadTimer_Stop = true;
                    this.ReqPrtPreReadStop = true;
                    break;
                // In StopingRead, only the timer stop flag is set again. The status does not
                // change.
                case RecodDataPreReadStatus.StopingRead:
                    this.PrinterRecordDataPreReadTimer_Stop = true;
                    break;
                case RecodDataPreReadStatus.StopingProcessing:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Handles the SSD preread with the same status transitions as StopPrtPreReadTimer, using
        /// the SSD timer, flags and status.
        /// </summary>
        public void StopSsdPreReadTimer()
        {
            switch (this.SsdPreReadStatus)
            {
                case RecodDataPreReadStatus.StopedRead:
                    //うごいてないので無視
                    break;
                case RecodDataPreReadStatus.StopeRequest:
                case RecodDataPreReadStatus.WaitingRead:
                    this.SSDRecordDataPreReadTimer_Stop = true;
                    this.ReqSsdPreReadStop = true;
                    this.SSDRecordDataPreReadTimer.Stop();
                    SsdPreReadStatus = RecodDataPreReadStatus.StopingRead;
                    break;
                // During an SSD Reading pass, only the stop flags are set. The timer and status
                // are left unchanged here.
                case RecodDataPreReadStatus.Reading:
                    this.SSDRecordDataPreReadTimer_Stop = true;
                    this.ReqSsdPreReadStop = true;
                    break;
                case RecodDataPreReadStatus.StopingRead:
                    this.SSDRecordDataPreReadTimer_Stop = true;
                    break;
                case RecodDataPreReadStatus.StopingProcessing:
                    break;
                default:
                    break;
            }
        }

        // Forward read indexes of the printer and SSD record data; UpdateMeasurState resets them.
        int playFowardIndexPrinter;
        int playFowardIndexSSD;

        /// <summary>
        /// Both channel-setting flags are cleared on every standby event. The display is refreshed
        /// only when the state is Record.
        /// </summary>
        public async Task RA3100Status_RecordStadbyEvent(object sender, EventArgs e)
        {
            MainControl.SettingPrinterChannel = false;
            MainControl.SettingSsdChannel = false;

            switch (MeasureState)
            {
                case MeasureStateEnum.Record:
                    await this.UpdateDisplayState(MeasureState);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// MeasureBtnChecked is checked first, so it wins if both buttons are checked. If neither
        /// is checked, GUIDisplayState keeps its previous value.
        /// </summary>
        private void UpdateGUIDisplayState()
        {
            // 状態遷移に伴い、UI表示モードを更新
            if (this.MeasureBtnChecked)
            {
                if (this.MeasureState == MeasureStateEnum.Monitor)
                    this.GUIDisplayState = GUIDisplayStateEnum.Monitor;
                else
                    this.GUIDisplayState = GUIDisplayStateEnum.Record;
            }
            else if (this.SaiseiBtnChecked)
            {
                this.GUIDisplayState = GUIDisplayStateEnum.Replay;
            }
        }

        public async Task TransitionMeasureState(MeasureStateEnum next)
        {
            // The current state is captured before anything is awaited. The display mode is
            // derived only after the awaited stateChanged returns.
            MeasureStateEnum prev = MeasureState;

            // A transition to the current state is a no-op. No UI refresh runs.
            if (prev == next)
                return;

            // 計測状態を更新 (stateChanged: UpdateMeasurState, and RecordPreProc when a recording starts)
            await stateChanged(next);

            // UI更新
            UpdateGUIDisplayState();
        }

        /// <summary>
        /// 測定状態モードによるUIの更新を行います。
        /// </summary>
        private async Task UpdateMeasurState()
        {
            // Refreshes the display for the measurement state. Monitor and Record also adjust
            // trigger sync, the preread statuses, the pause flag and the plot buffers.
            switch (MeasureState)
            {
                case MeasureStateEnum.Monitor:
                    await this.UpdateDisplayState(MeasureState);
                    // Enabled is dropped while Checked is assigned from MonitorTriggerSyncActive
                    // and then raised again. In Monitor this leaves the button enabled whatever
                    // the record type.
                    this.TrigSyncBtnEnabled = false;
                    this.TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
                    this.TrigSyncBtnEnabled = true;
                    if (this.VisibilityYT == Visibility.Visible)
                    {
                        // In YT, the preread statuses become StopeRequest. StopPrtPreReadTimer and
                        // StopSsdPreReadTimer handle that status by stopping the timer.
                        this.PrtPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                        this.SsdPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                    }
                    // Entering Monitor always clears pause.
                    this.PauseChecked = false;
                    break;
                case MeasureStateEnum.Record:
                    await this.UpdateDisplayState(MeasureState);

                    if (this.VisibilityYT == Visibility.Visible)      // YTモードのRecord
                    {
                        // PrinterもしくはSSD記録開始中なら、会費用モードへ
                        if (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive != RA3100RecordParameter.RecordActiveType.Disable
                            || MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != RA3100RecordParameter.RecordActiveType.Disable)
                        {
                            // When printer or SSD recording is active in YT, both preread statuses
                            // are set to StopeRequest, any existing timers are stopped, and both
                            // forward indexes go back to zero.
                            this.PrtPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                            this.SsdPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                            // ポインタのリセット
                            if (this.SSDRecordDataPreReadTimer != null)
                            {
                                this.SSDRecordDataPreReadTimer.Stop();
                                this.SsdPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                            }
                            if (this.PrinterRecordDataPreReadTimer != null)
                            {
                                this.PrinterRecordDataPreReadTimer.Stop();
                                this.PrtPreReadStatus = RecodDataPreReadStatus.StopeRequest;
                            }
                            this.playFowardIndexPrinter = 0;
                            this.playFowardIndexSSD = 0;
                        }
                        // A pause in Record is cleared at once when FFT is collapsed.
                        if (this.PauseChecked)
                        {
                            if (this.VisibilityFFT == Visibility.Collapsed)
                            {
                                PauseChecked = false;
                            }
                            else
                            {
                                // With FFT visible, the user is asked with the Message51 resource
                                // string in an OK/Cancel dialog, and OK clears the pause. The
                                // dialog is disposed when the using block ends.
                                using (UserControls.UctlDialogBox dialog = new UserControls.UctlDialogBox(this))
                                {
                                    var res = await dialog.ShowDialogAsync("", Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Message51"), UserControls.UctlDialogBox.Buttons.OKCancel);
                                    if (res == UserControls.UctlDialogBox.DialogResult.OK)
                                    {
                                        PauseChecked = false;
                                    }
                                }
                            }
                        }
                        if (this.VisibilityFFT == Visibility.Visible)
                        {
                            PauseChecked = false;
                        }
                    }
                    else if (this.VisibilityXYBase == Visibility.Visible)      // XYモードのRecord
                    {
                        // リングバッファ リセット
                        XyBase.AllClear(2);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 測定状態モードによるフレームの色の更新（YTレコーダのみ）を行います。
        /// </summary>
        private void UpdateStateFrameColor()
        {
            // A new brush is created on each call. States other than Monitor and Record keep the
            // previous brush.
            switch (MeasureState)
            {
                case MeasureStateEnum.Monitor:
                    // 緑
                    StateFrameBrush = new SolidColorBrush(Windows.UI.ColorHelper.FromArgb(255, 77, 231, 112));
                    break;
                case MeasureStateEnum.Record:
                    // 赤
                    StateFrameBrush = new SolidColorBrush(Windows.UI.ColorHelper.FromArgb(255, 237, 28, 36));
                    break;
            }
        }

        /// <summary>
        /// SettingBtnの活性/非活性を更新します。
        /// </summary>
        private void UpdateSettingBtnEnabled()
        {
            // A null DataFolder disables the button in every display mode. The check runs before
            // the mode switch.
            if (DataFolder == null)
            {
                // 未読込の間は非活性とする
                this.SettingBtnEnabled = false;
                return;
            }

            // Settings can be opened in Monitor and Replay but not while recording.
            switch (this.GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                    this.SettingBtnEnabled = true;
                    break;
                case GUIDisplayStateEnum.Record:
                    this.SettingBtnEnabled = false;
                    break;
                case GUIDisplayStateEnum.Replay:
                    this.SettingBtnEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// SaiseiBtnIsEnableを更新
        /// </summary>
        private void UpdateSaiseiBtnEnabled()
        {
            // Replay is offered only in RandD mode. Other control modes leave the flag unchanged.
            switch (MainControl.RA3100.RA3100RecordParameter.ControlMode)
            {
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    this.SaiseiBtnIsEnable = true;
                    break;
                case RA3100RecordParameter.ControlModeEnum.MFG:
                    this.SaiseiBtnIsEnable = false;
                    break;
            }
        }


        /// <summary>
        /// PauseBtnIsEnableを更新
        /// </summary>
        private void UpdatePauseBtnEnabled()
        {
            // In live modes, pause follows the control mode, allowed in RandD and not in MFG. In
            // Replay, it needs a selected record data folder.
            switch (this.GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                case GUIDisplayStateEnum.Record:

                    switch (MainControl.RA3100.RA3100RecordParameter.ControlMode)
                    {
                        case RA3100RecordParameter.ControlModeEnum.RandD:
                            this.PauseIsEnable = true;
                            break;
                        case RA3100RecordParameter.ControlModeEnum.MFG:
                            this.PauseIsEnable = false;
                            break;
                    }
                    break;

                case GUIDisplayStateEnum.Replay:
                    if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                    {
                        this.PauseIsEnable = false;
                    }
                    else
                    {
                        this.PauseIsEnable = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// CursorBtnIsEnableを更新
        /// </summary>
        private void UpdateCursorBtnEnabled()
        {
            // The cursor button is enabled only in the YT view with a record data folder selected.
            if (this.YtBtnChecked)
            {
                if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                {
                    this.CursorBtnEnabled = false;
                }
                else
                {
                    this.CursorBtnEnabled = true;
                }
            }
            else
            {
                this.CursorBtnEnabled = false;
            }
        }

        /// <summary>
        /// 画面上のコンガレントプリセットモジュールの表示/非表示切り替え
        /// </summary>
        private void UpdateDivsecPresetVisibility()
        {
            // In Monitor and Record, only the live preset module is visible. In Replay, the live
            // module is hidden and the replay module appears only once a folder is selected.
            switch (this.GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                case GUIDisplayStateEnum.Record:
                    this.DivsecPresetVisibilityMonitor = Visibility.Visible;
                    this.DivsecPresetVisibilitySaisei = Visibility.Collapsed;
                    break;

                case GUIDisplayStateEnum.Replay:
                    this.DivsecPresetVisibilityMonitor = Visibility.Collapsed;
                    if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                    {
                        this.DivsecPresetVisibilitySaisei = Visibility.Collapsed;
                    }
                    else
                    {
                        this.DivsecPresetVisibilitySaisei = Visibility.Visible;
                    }
                    break;
            }
        }

        /// <summary>
        /// ノーデータリプレイ無効ボタン
        /// </summary>
        private void UpdateNoReplayDisableBtn()
        {
            // The no-data replay disable button is always available live. In Replay, it needs a
            // selected folder.
            switch (this.GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                case GUIDisplayStateEnum.Record:
                    this.NoDataReplayDisableBtnIsEnable = true;
                    break;

                case GUIDisplayStateEnum.Replay:
                    if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
                    {
                        this.NoDataReplayDisableBtnIsEnable = false;
                    }
                    else
                    {
                        this.NoDataReplayDisableBtnIsEnable = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// The replay target channel is cleared first, so the footer refresh shows the placeholder
        /// in replay mode. The CursorTargetUpdate event is raised afterward, and only if it has
        /// subscribers.
        /// </summary>
        private void ResetReplayYTCursorManager()
        {
            this.YtCursorManagerReplay.TargetChannel = null;
            UpdateFooterCursorChString();
            CursorTargetUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// フッタ部分のカーソルチャンネル表示を更新
        /// </summary>
        private void UpdateFooterCursorChString()
        {
            // The cursor manager is chosen by SaiseiBtnChecked. Slot numbers are shown one-based,
            // so slot 0 is passed as "1" to MakeChNumberText, and "---" is shown when no channel
            // is targeted.
            if (this.SaiseiBtnChecked)
            {
                if (this.YtCursorManagerReplay.TargetChannel != null)
                    this.CursorTargetChannelString =
                        Channel.MakeChNumberText((YtCursorManagerReplay.TargetChannelSlotNo + 1).ToString(), YtCursorManagerReplay.TargetChannel.ChNoForView);
                else
                    this.CursorTargetChannelString = "---";
            }
            else
            {
                if (YtCursorManagerMonitor.TargetChannel != null)
                    this.CursorTargetChannelString =
                        Channel.MakeChNumberText((YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
                else
                    this.CursorTargetChannelString = "---";
            }
        }
        public void Crsel1_GotFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Each focus event passes Jogdail_RotationChanged to AddJogdialRotationChanged, so the
            // dial rotation reaches the cursor handler while this control has focus.
            MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Jogdail_RotationChanged);
        }
    }
}
