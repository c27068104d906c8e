/*
 * Keeps fixed-size ring buffers of FFTAnalyzeRange results for the live monitor, for a
 * paused-recording copy (ForKirokuPause) and for the Saisei side, each sized from the averaging
 * type of its FFTSetting. Initialize wires in the dispatcher, main control and view model,
 * subscribes to device and setting events, and builds the sampling-data descriptor from the
 * channel byte widths. It then loads the settings and, in RandD control mode, starts two periodic
 * timers. Settings can be written to GUIFFT.ini for one of three targets, and the cursor methods
 * turn pointer positions into drag state and array indexes. The cursor methods read Chart1 and
 * Chart2, and the size and setting methods read MainControl, all assigned by Initialize, so
 * Initialize has to run first.
 */
using BinaryDataHeader;
using MathNet.Numerics;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Input;

namespace Omniace.Models
{
    // FFTの描画クラス
    // グラフ描画クラスは、FftChartクラス
    // FFTの解析クラスは、FftAnalyzerクラス
    public partial class FFT : BindableBase
    {
        #region 変数
        /// <summary>
        /// Static, so one lock object is shared by every FFT instance rather than one per instance.
        /// </summary>
        private static AsyncLock updateLock = new AsyncLock();
        #endregion

        #region 処理関数

        // FFT解析の次に一件取り出す間隔を判定
        public double JudgeInterval(DateTime ct, DateTime pt, int samplingPoints, long samplingTimeNs)
        {
            // Returns how many FFT frames' worth of time lie between pt and ct. For example,
            // 1,000,000 ns sampling and 1024 points give a 1024 ms frame, so a 512 ms gap returns
            // 0.5. A sampling time of 0 makes the divisor 0, so the double result becomes
            // Infinity, or NaN when the gap is also 0.
            TimeSpan dt = ct - pt;
            // Nanoseconds divided by 1,000,000 give milliseconds per sample, and multiplying by
            // the point count gives milliseconds per frame.
            double dataInterval = ((double)samplingTimeNs / 1000000) * samplingPoints;

            double result = dt.TotalMilliseconds / dataInterval;

            return result;
        }

        // サンプリングデータのサイズを計算
        private int CalcSamplingDataSize()
        {
            // Byte length of one sampling record. It sums the byte widths of the channels that
            // take part, and Initialize stores the result as SizeOfOneSampling.
            var result = 0;

            // 2は時刻を表すdatetime用
            GetSamplingTimeNs(1);// サンプリング間隔(ナノ秒)
            for (int i = 0; i < MainControl.RA3100.Slot.Length; i++)
            {
                // The AllOn check is made for each slot. When it holds, only slots with status
                // Inserted or NewInserted count, each adding ChannelNum times the module byte
                // width. Otherwise every slot is walked and only its Active channels add their own
                // byte widths, whatever the slot status.
                if (MainControl.RA3100.RA3100Status.SSDRecordStatus.MonitorActiveChType == RA3100Status.MonitorActiveChTypeEnum.AllOn)
                {
                    if (MainControl.RA3100.Slot[i].Status == Slot.SlotStatus.Inserted || MainControl.RA3100.Slot[i].Status == Slot.SlotStatus.NewInserted)
                    {
                        // Example: two inserted modules, with 4 channels of 2 bytes and 8 channels
                        // of 2 bytes, give 8 + 16 = 24, and the method returns 26.
                        result += MainControl.RA3100.Slot[i].Module.ChannelNum * MainControl.RA3100.Slot[i].Module.ByteWidth;
                    }
                }
                else
                {
                    // This branch reads Module.ChannelNum on every slot, so each slot must have a
                    // Module here.
                    for (int j = 0; j < MainControl.RA3100.Slot[i].Module.ChannelNum; j++)
                    {
                        if (MainControl.RA3100.Slot[i].Module.Channels[j].Active)
                        {
                            result += MainControl.RA3100.Slot[i].Module.Channels[j].ByteWidth;
                        }
                    }
                }
            }

            return result + 2;
        }

        // サンプリング時間を取得
        public long GetSamplingTimeNs(int mode)
        {
            long samplingTimeNS = 0;

            // Mode 0 reads the replay side (RA3100ForSaisei) and yields a value only when a replay
            // file is set and its record parameter exists. Modes 1 and 2 read the live RA3100. Any
            // other mode returns 0.
            switch (mode)
            {
                case 0:
                    if (RecordDataFileForReplay != null && MainControl.RA3100ForSaisei.RA3100RecordParameter != null)
                    {
                        samplingTimeNS = MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs();
                    }
                    break;
                case 1:
                case 2:
                    samplingTimeNS = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs();
                    break;
            }

            return samplingTimeNS;
        }

        /// <summary>
        /// Resets the monitor ring buffer to empty. Averaging types keep NumAdditions results (for
        /// example FASimpleAverage with 8 additions gives 8 slots), and every other type keeps a
        /// single slot, so only the latest result survives.
        /// </summary>
        public void InitializeAnalyzeRangeRingBuffer()
        {
            analyzeRangeRingBufferBottomIndex = 0;
            analyzeRangeRingBufferTopIndex = 0;

            switch (FftSetting1Monitor.AVG)
            {
                case FFTSetting.AVGType.TASimpleAverage:
                case FFTSetting.AVGType.FASimpleAverage:
                case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                case FFTSetting.AVGType.FAPeakHold:
                    AnalyzeRangeRingBuffer = new FFTAnalyzeRange[FftSetting1Monitor.NumAdditions];
                    break;
                default:
                    AnalyzeRangeRingBuffer = new FFTAnalyzeRange[1];
                    break;
            }
        }
        /// <summary>
        /// Same sizing rule as the monitor buffer and also driven by FftSetting1Monitor, but it
        /// resets the separate ForKirokuPause buffer and its own Tmp indexes.
        /// </summary>
        public void InitializeTmpAnalyzeRangeRingBuffer()
        {
            TmpanalyzeRangeRingBufferBottomIndex = 0;
            TmpanalyzeRangeRingBufferTopIndex = 0;

            switch (FftSetting1Monitor.AVG)
            {
                case FFTSetting.AVGType.TASimpleAverage:
                case FFTSetting.AVGType.FASimpleAverage:
                case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                case FFTSetting.AVGType.FAPeakHold:
                    AnalyzeRangeRingBufferForKirokuPause = new FFTAnalyzeRange[FftSetting1Monitor.NumAdditions];
                    break;
                default:
                    AnalyzeRangeRingBufferForKirokuPause = new FFTAnalyzeRange[1];
                    break;
            }
        }
        /// <summary>
        /// Sized from FftSetting1Saisei instead of the monitor setting. The index reset and
        /// reallocation happen under lockobject so other holders of that lock never see new indexes
        /// paired with an old array.
        /// </summary>
        public void InitializeAnalyzeRangeRingBufferSaisei()
        {
            lock (lockobject)
            {
                analyzeRangeRingBufferBottomIndexSaisei = 0;
                analyzeRangeRingBufferTopIndexSaisei = 0;

                switch (FftSetting1Saisei.AVG)
                {
                    case FFTSetting.AVGType.TASimpleAverage:
                    case FFTSetting.AVGType.FASimpleAverage:
                    case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                    case FFTSetting.AVGType.FAPeakHold:
                        AnalyzeRangeRingBufferSaisei = new FFTAnalyzeRange[FftSetting1Saisei.NumAdditions];
                        break;
                    default:
                        AnalyzeRangeRingBufferSaisei = new FFTAnalyzeRange[1];
                        break;
                }
                // RunAsync only queues the IsCsvOutputPossible notification on the UI thread. It
                // is not awaited, so the notification may run after the lock is released.
                Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    RaisePropertyChanged("IsCsvOutputPossible");
                });
            }
        }
        /// <summary>
        /// Writes at the top index, then sets the bottom index to that same slot, so bottom always
        /// marks the newest entry. Top then advances and wraps. Example: with length 3 and top 2,
        /// slot 2 is written, bottom becomes 2 and top wraps to 0. Once the buffer is full the
        /// oldest entry is overwritten, and a length-1 buffer keeps top at 0.
        /// </summary>
        private void AddAnalyzeRangeRingBuffer(FFTAnalyzeRange analyzeRange)
        {
            AnalyzeRangeRingBuffer[analyzeRangeRingBufferTopIndex] = analyzeRange;
            analyzeRangeRingBufferBottomIndex = analyzeRangeRingBufferTopIndex;

            analyzeRangeRingBufferTopIndex++;
            if (analyzeRangeRingBufferTopIndex >= AnalyzeRangeRingBuffer.Length)
            {
                analyzeRangeRingBufferTopIndex = 0;
            }
        }
        /// <summary>
        /// Same write-then-wrap steps as AddAnalyzeRangeRingBuffer, applied to the ForKirokuPause
        /// buffer and the Tmp indexes.
        /// </summary>
        private void AddTmpAnalyzeRangeRingBuffer(FFTAnalyzeRange analyzeRange)
        {
            AnalyzeRangeRingBufferForKirokuPause[TmpanalyzeRangeRingBufferTopIndex] = analyzeRange;
            TmpanalyzeRangeRingBufferBottomIndex = TmpanalyzeRangeRingBufferTopIndex;

            TmpanalyzeRangeRingBufferTopIndex++;
            if (TmpanalyzeRangeRingBufferTopIndex >= AnalyzeRangeRingBufferForKirokuPause.Length)
            {
                TmpanalyzeRangeRingBufferTopIndex = 0;
            }
        }
        /// <summary>
        /// Same ring steps for the Saisei buffer, followed by a queued IsCsvOutputPossible
        /// notification because the buffered content changed. Unlike
        /// InitializeAnalyzeRangeRingBufferSaisei, it takes no lock.
        /// </summary>
        private void AddAnalyzeRangeRingBufferSaisei(FFTAnalyzeRange analyzeRange)
        {
            AnalyzeRangeRingBufferSaisei[analyzeRangeRingBufferTopIndexSaisei] = analyzeRange;
            analyzeRangeRingBufferBottomIndexSaisei = analyzeRangeRingBufferTopIndexSaisei;

            analyzeRangeRingBufferTopIndexSaisei++;
            if (analyzeRangeRingBufferTopIndexSaisei >= AnalyzeRangeRingBufferSaisei.Length)
            {
                analyzeRangeRingBufferTopIndexSaisei = 0;
            }

            Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
            () =>
            {
                RaisePropertyChanged("IsCsvOutputPossible");
            });
        }

        /// <summary>
        /// Turns the current monitor state into the Saisei state. The settings are deep-copied and
        /// forced to Mode 0, and handlers are attached to the new copies. The analyzers are pointed
        /// at the copies and every buffered range is cloned, so later monitor updates do not alter
        /// the Saisei data.
        /// </summary>
        private void CopyFromMonitorToSaisei()
        {
            MeasureActiveSaisei = MeasureActiveMonitor;

            FftSetting1Saisei = (FFTSetting)FftSetting1Monitor.DeepCopy();
            FftSetting2Saisei = (FFTSetting)FftSetting2Monitor.DeepCopy();
            FftSetting1Saisei.Mode = 0;
            FftSetting2Saisei.Mode = 0;

            //自動処理
            FftSetting1Saisei.PropertyChanged += FftSetting1Saisei_PropertyChanged;
            FftSetting2Saisei.PropertyChanged += FftSetting2Saisei_PropertyChanged;

            Analizer1Saisei.FftSetting = FftSetting1Saisei;
            Analizer2Saisei.FftSetting = FftSetting2Saisei;

            // The length comes from the monitor buffer rather than from the setting, so the copy
            // matches the source slot for slot. Null slots stay null through the ?. call.
            AnalyzeRangeRingBufferSaisei = new FFTAnalyzeRange[AnalyzeRangeRingBuffer.Length];
            for (int i = 0; i < AnalyzeRangeRingBuffer.Length; i++)
            {
                AnalyzeRangeRingBufferSaisei[i] = (FFTAnalyzeRange)AnalyzeRangeRingBuffer[i]?.Clone();
            }
            // The indexes are copied as well, so further AddAnalyzeRangeRingBufferSaisei calls
            // continue at the same ring position.
            analyzeRangeRingBufferTopIndexSaisei = analyzeRangeRingBufferTopIndex;
            analyzeRangeRingBufferBottomIndexSaisei = analyzeRangeRingBufferBottomIndex;
        }

        // モードの更新
        private void UpdateChartMode()
        {
            // Both charts always share the class-level Mode.
            Chart1.Mode = Mode;
            Chart2.Mode = Mode;
        }
        private void UpdateSettingMode()
        {
            // Only modes 1 and 2 are pushed into the monitor settings. Mode 0 and any other value
            // leave them unchanged.
            switch (Mode)
            {
                case 0:
                    break;
                case 1:// ExecMode.Monitor:
                case 2:// ExecMode.Recording:
                    FftSetting1Monitor.Mode = Mode;
                    FftSetting2Monitor.Mode = Mode;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Being async void, it hands control back to the caller at the first await, so the
        /// settings load and the timer start can finish after Initialize returns. Exceptions after
        /// that point do not reach the caller.
        /// </summary>
        public async void Initialize(Windows.UI.Core.CoreDispatcher dispatcher, MainControl mainControl, MainPageViewModel viewModel)
        {
            MainControl = mainControl;
            Dispatcher = dispatcher;
            mainVM = viewModel;
            gBMFFTBuffer = MainControl.ComRACentral.GBMbRa3100FFTSampData;   //FFTサンプリングデータ用GBM

            // Device wiring runs only when UIFMode.Mode is 0. Otherwise samplingDataSize keeps
            // whatever value it already had when it is copied into samplingData below.
            if (App.UIFMode.Mode == 0)
            {
                gBMFFTSampleDataArray = new UwpGBM.GBMSampleDataArray<byte>(gBMFFTBuffer.iNumberChannels, gBMFFTBuffer.iNumberChannelElements * 2, 1);
                MainControl.ComRACentral.ComResR02Recieved += ComRACentral_ComResR02Recieved;
                mainControl.RA3100ForSaisei.PropertyChanged += RA3100ForSaisei_PropertyChanged;
                mainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += RecordControlModeChanged;
                // The record-event handlers are attached only when the control mode is RandD at
                // this moment. A later mode change does not add them here.
                if (mainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                {
                    MainControl.RA3100.RA3100Status.RecordStadbyEvent += RecordStandbyEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingEvent += RecordFileChangeEvent;
                    MainControl.RA3100.RA3100Status.RecordEndEvent += RecordCloseCheckEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RecordFileCloseEvent;
                    MainControl.RA3100.RA3100Status.RecordClosedEvent += RecordCloseCheck;
                }
            }

            if (App.UIFMode.Mode == 0)
            {
                samplingDataSize = CalcSamplingDataSize();  // サンプリングデータのサイズ取得
            }

            // Built in every UIF mode, with its Type fixed to AllOnNormal whatever channel
            // activity CalcSamplingDataSize used.
            samplingData = new SamplingData();   //サンプリングデータ用インスタンス化
            samplingData.Type = SamplingData.ContentDataType.AllOnNormal;    //サンプリングデータの種類の指定 常に全チャンネルが能動状態であるもの
            samplingData.SizeOfOneSampling = samplingDataSize;  // サンプリングデータのサイズ（システム制約事項 #3をクリア）

            FftSetting1Monitor.Dispatcher = Dispatcher;
            FftSetting2Monitor.Dispatcher = Dispatcher;

            // Each monitor setting notifies two handlers, its own change handler and
            // MainPageModel_PropertyChanged.
            FftSetting1Monitor.PropertyChanged += FftSetting1_PropertyChanged;
            FftSetting2Monitor.PropertyChanged += FftSetting2_PropertyChanged;
            FftSetting1Monitor.PropertyChanged += MainPageModel_PropertyChanged;
            FftSetting2Monitor.PropertyChanged += MainPageModel_PropertyChanged;

            Analizer1Monitor.FftSetting = FftSetting1Monitor;
            Analizer2Monitor.FftSetting = FftSetting2Monitor;

            FftSetting1Saisei.Dispatcher = Dispatcher;
            FftSetting2Saisei.Dispatcher = Dispatcher;

            FftSetting1Saisei.PropertyChanged += FftSetting1Saisei_PropertyChanged;
            FftSetting2Saisei.PropertyChanged += FftSetting2Saisei_PropertyChanged;

            Analizer1Saisei.FftSetting = FftSetting1Saisei;
            Analizer2Saisei.FftSetting = FftSetting2Saisei;

            // Both charts are bound to the monitor analyzers.
            Chart1 = new FftChart(Analizer1Monitor, Dispatcher);
            Chart1.Mode = Mode;
            Chart2 = new FftChart(Analizer2Monitor, Dispatcher);
            Chart2.Mode = Mode;

            // Both cursor managers are initialized with the same two chart instances.
            CursorManagerMonitor.Initialize(Chart1, Chart2);
            CursorManagerSaisei.Initialize(Chart1, Chart2);

            if (App.UIFMode.Mode == 0)
            {
                // Awaited before the timer block, so the periodic updates never start before this
                // settings load has completed.
                await InitializeFFTSetting(mainVM.SettingFolder, mainVM.ParameterFolder, 1);// FFT設定のロード
            }

            // Periodic updates every 0.25 s for monitor and replay are started only in
            // RandD control mode (RecordControlModeChanged starts or cancels them when the mode
            // changes); pt marks the start time used for interval judgement.
            if (mainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
            {
                pt = DateTime.Now;
                _updateTimer = ThreadPoolTimer.CreatePeriodicTimer(this._updateTimerEvent, TimeSpan.FromSeconds(0.25));
                _updateTimerSaisei = ThreadPoolTimer.CreatePeriodicTimer(this._updateTimerSaiseiEvent, TimeSpan.FromSeconds(0.25));
            }
        }

        // FFT設定をファイルに保存
        public async Task SaveSettingFile(StorageFolder folderPath, int tartget)
        {
            // A tartget of 1 saves the monitor settings against the live RA3100 slots. A tartget
            // of 0 saves the Saisei settings against the RA3100ForSaisei slots. Any other value
            // saves the Comp settings against mainVM.RA3100Comp. Each file holds an [FFT] header,
            // a MeasureActive line, then the sections written by setting 1 and setting 2.
            StringBuilder sb = new StringBuilder(1024);

            if (tartget == 1)
            {
                sb.Append("[FFT]\n").Append("MeasureActive=" + MeasureActiveMonitor.ToString() + "\n");
                FftSetting1Monitor.SaveFile(sb, 1, MainControl.RA3100.Slot);
                FftSetting2Monitor.SaveFile(sb, 2, MainControl.RA3100.Slot);
            }
            else if (tartget == 0)
            {
                sb.Append("[FFT]\n").Append("MeasureActive=" + MeasureActiveSaisei.ToString() + "\n");
                FftSetting1Saisei.SaveFile(sb, 1, MainControl.RA3100ForSaisei.Slot);
                FftSetting2Saisei.SaveFile(sb, 2, MainControl.RA3100ForSaisei.Slot);
            }
            else
            {
                sb.Append("[FFT]\n").Append("MeasureActive=" + MeasureActiveComp.ToString() + "\n");
                FftSetting1Comp.SaveFile(sb, 1, mainVM.RA3100Comp.Slot);
                FftSetting2Comp.SaveFile(sb, 2, mainVM.RA3100Comp.Slot);
            }

            // ReplaceExisting overwrites any earlier GUIFFT.ini in the folder, so every save
            // writes the whole file again.
            StorageFile file = await Utility.CreateFileAsyncRetry(folderPath, "GUIFFT.ini", CreationCollisionOption.ReplaceExisting);
            // Registers the code-page encodings process-wide. The writer below still uses UTF-8.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            using (Stream stream = await file.OpenStreamForWriteAsync())
            {
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds one line break after the built text. Disposing the
                    // writer flushes it to the file.
                    await writer.WriteLineAsync(sb.ToString());
                }
            }
        }

        // クリックされた位置からドラッグするカーソルを選択する
        public void SelectCursorForClick(PointerPoint point, Matrix3x2 mx, FftCursorManager.CursorMoveMode mode, bool selectGraph2)
        {
            // ポイントされた位置がグラフの上端からヘッダー部まで
            if (point.Position.Y <= Constant.FftCursorHeadAreaHeight)
            {
                FftCursor cursorA;
                FftCursor cursorB;

                float xMax = 0f;
                float xMin = 0f;
                FFTSetting.XAxisType xAxis = FFTSetting.XAxisType.Time;
                // Chooses the cursor pair, the axis range and the X-axis type from the graph that
                // was clicked.
                if (selectGraph2)
                {
                    cursorA = CursorManager.CursorA2;
                    cursorB = CursorManager.CursorB2;
                    xMax = Chart2.XMax;
                    xMin = Chart2.XMin;
                    xAxis = Chart2.Setting.XAxis;
                }
                else
                {
                    cursorA = CursorManager.CursorA;
                    cursorB = CursorManager.CursorB;
                    xMax = Chart1.XMax;
                    xMin = Chart1.XMin;
                    xAxis = Chart1.Setting.XAxis;
                }
                // FFTチャート表示領域幅 × 表1、表2の倍率
                double a = cursorA.GetCursorPointForUI(Constant.FftChartWidth * mx.M11, Constant.FftChartFrameHeight, -mx.M31, xMax, xMin, xAxis);
                // M11 and M31 are the horizontal scale and translation of the view matrix. The
                // chart width is scaled by the zoom and the pan offset is passed negated, so a and
                // b come out in the same pointer coordinates as point.Position.X.
                double b = cursorB.GetCursorPointForUI(Constant.FftChartWidth * mx.M11, Constant.FftChartFrameHeight, -mx.M31, xMax, xMin, xAxis);

                // 10ピクセルの定数
                bool isClickedA = point.Position.X > a - 10 && point.Position.X <= a + 10;
                // Example: a cursor drawn at 200 is hit for X above 190 and up to 210. Both flags
                // can be true when the cursors are within 20 pixels of each other.
                bool isClickedB = point.Position.X > b - 10 && point.Position.X <= b + 10;

                // Both drag states are cleared first, so a click that hits neither cursor leaves
                // nothing dragging while MoveMode keeps its earlier value.
                cursorA.DragState = false;
                cursorB.DragState = false;

                // When both cursors are hit, the current mode decides which one wins. Mode A and
                // mode None prefer A, and mode B prefers B. In mode AB a hit on either cursor
                // drags both and keeps AB.
                switch (mode)
                {
                    case FftCursorManager.CursorMoveMode.A:
                        if (isClickedA)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.A;
                            cursorA.DragState = true;
                        }
                        else if (isClickedB)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.B;
                            cursorB.DragState = true;
                        }

                        break;
                    case FftCursorManager.CursorMoveMode.B:
                        if (isClickedB)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.B;
                            cursorB.DragState = true;
                        }
                        else if (isClickedA)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.A;
                            cursorA.DragState = true;
                        }
                        break;
                    case FftCursorManager.CursorMoveMode.AB:
                        if (isClickedA || isClickedB)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.AB;
                            cursorA.DragState = true;
                            cursorB.DragState = true;
                        }

                        break;
                    case FftCursorManager.CursorMoveMode.None:
                        if (isClickedA)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.A;
                            cursorA.DragState = true;
                        }
                        else if (isClickedB)
                        {
                            CursorManager.MoveMode = FftCursorManager.CursorMoveMode.B;
                            cursorB.DragState = true;
                        }
                        break;
                }
            }
            else
            {
                // A press below the header area clears the move mode and all drag states, so the
                // cursors cannot be picked up from the plot body.
                CursorManager.MoveMode = FftCursorManager.CursorMoveMode.None;
                ReleaseCursorDrag();
            }
        }

        // カーソルをボタンを離しUPしたら、ドラッグステートもリセット
        public void ReleaseCursorDrag()
        {
            // All four cursors are cleared, whichever graph was being dragged.
            CursorManager.CursorA.DragState = false;
            CursorManager.CursorB.DragState = false;
            CursorManager.CursorA2.DragState = false;
            CursorManager.CursorB2.DragState = false;
        }

        //　選択されたポイント（座標）値を、カーソルをセットするために必要な配列の位置情報に変換する
        public void MoveCursor(double point, UctlFftViewModel.Frame frame)
        {
            // かんたん表示
            if (FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.One)
            {
                // 指定された値から配列の位置を取得し、
                int index = GetIndexFromPositionOfChart1(point, FftMx);
                // カーソルにセットする
                SetCursorIndex(index, 0);
            }
            // チャート表示
            else
            {
                // In the two-graph display, HalfFrame1 maps through Chart1 with FftMx1 into cursor
                // set 1. Any other frame maps through Chart2 with FftMx2 into set 2. The
                // single-graph branch above uses FftMx and set 0.
                if (frame == UctlFftViewModel.Frame.HalfFrame1)
                {
                    int index = GetIndexFromPositionOfChart1(point, FftMx1);
                    SetCursorIndex(index, 1);
                }
                else
                {
                    int index = GetIndexFromPositionOfChart2(point, FftMx2);
                    SetCursorIndex(index, 2);
                }
            }
        }

        // カーソルで移動する値をラジオボタンの順番から入れ替える。
        public void UpdateMovemodeFromDisplay(FftCursorManager.CursorMoveMode mode)
        {
            // The mode is stored as given. SelectCursorForClick later uses it to decide which
            // cursor wins when both are hit.
            CursorManager.MoveMode = mode;
        }
        #endregion
    }
}
