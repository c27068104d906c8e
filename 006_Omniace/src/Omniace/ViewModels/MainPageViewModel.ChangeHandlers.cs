/*
 * Extends the main page view model with a nested reader that starts background reads of recorded
 * data, plus handlers that recompute display properties when measurement, record-type, printer or
 * channel state changes. RecDataPointRead.Request stores the read parameters on the reader and
 * copies the caller's written-file size into the view model's shared wroteFileSize field. It then
 * starts FinalReadPointData without awaiting it and reports progress through ReadStatus and
 * RetReadLength. The handlers read MeasureState, SelectedRecordType, GUIDisplayState and the
 * device parameters under MainControl.RA3100 (or RA3100ForSaisei in replay) to set status texts,
 * division texts, channel labels and button brushes. Several handlers do nothing but call
 * UpdateParameterFromGBM.
 */
using Unity;
using Omniace.Modules;
using Omniace.Models;
using Prism.Windows.Mvvm;
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using UwpGBM;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Graphics.DirectX;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Size already written to the file being read during recording, handed by
        /// RecDataPointRead.Request to FinalReadPointData; -1 reads the file's own size.
        /// </summary>
        public long wroteFileSize = -1;

        #region Methods
        /// <summary>
        /// ピクセル指定に関する情報の記録
        /// </summary>
        public partial class RecDataPointRead
        {
            /// <summary>
            /// Created in the constructor from the view model's RecordFolder as it is at that
            /// moment, and released by DisposeFile.
            /// </summary>
            public RecordedDataFile recFile;

            //現在読み込んでいるファイル番号
            private int filePoint;

            private string fileName;
            //開始点より過去に読み込んだ量
            private ulong pastPoint;
            //開始点より未来に読み込んだ量
            private ulong futurePoint;
            //未来読み込み開始時のファイル番号
            private int startPointFileNum;
            //未来読み込み開始時のスタートポイント
            private ulong startPointFilePoint;
            private ulong totalReadSampleCount;
            private ulong readDataSize;
            private int readSampleCount;
            //過去を読んだかどうか
            private bool pastRead;
            //未来を読んだかどうか
            private bool futureRead;
            private MainPageViewModel mainVM;

            private ulong startPos;

            public ulong StartPoint { get; set; }

            public ulong ReadLengthPlus { get; private set; }

            public ulong ReadLengthMinus { get; private set; }

            /// <summary>
            /// 読み込みステータス
            /// </summary>
            public StatusEnum ReadStatus { get; set; }
            /// <summary>
            /// 読み込んだか/Index＋・Index－
            /// </summary>
            public long RetReadLength { get; private set; }
            public string RecordDirectly { get; set; }
            public string SubRecordDirectly { get; set; }
            public string FileHeader { get; set; }
            public int XCompRate { get; set; }
            public int FileNum { get; set; }
            public ulong FileSize { get; set; }
            public int DataSize { get; set; }
            public DataTypeEnum DataType { get; set; }
            public int MemoryBlockNo { get; set; }

            /// <summary>
            /// The constructor replaces this array with one of the requested buffersize, so a
            /// constructed reader's buffer length is buffersize, not 1,160,000.
            /// </summary>
            public byte[] ReadData = new byte[1160000];

            //下記のウィンドウサイズはi5-3570以上？のメインメモリ6GB以上
            //を推奨仕様とする
            //3日間リプレイ時の1段目の大きさ : 720[byte] * 140000 [Point] = 100 [MB]
            //5時間リプレイ時の2段目の大きさ : 1500[byte] * 75000 [Point] = 112.5[MB]
            //5時間リプレイ時の1段目の大きさ : 720[byte] * 2500 [Point]   = 1.8 [MB]

            public RecDataPointRead(int buffersize, MainPageViewModel mainPageViewModel)
            {
                // The buffer is sized once here; nothing shown resizes it, so buffersize sets the
                // capacity for every later read by this instance.
                ReadData = new byte[buffersize];
                mainVM = mainPageViewModel;
                // The folder is captured at construction, so a reader built before RecordFolder
                // changes keeps pointing at the old folder.
                recFile = new RecordedDataFile(mainVM.RecordFolder);
            }

            /// <summary>
            /// Short form for the common case: memory block 0, file size update on and chart view
            /// position 0, with the remaining arguments passed through unchanged.
            /// </summary>
            public bool Request(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, DataTypeEnum dataType, long wroteFileSize)
            {
                return Request(startPoint, readLengthP, directry, fileHeader, fileNum, dataSize, dataType, 0, true, 0, wroteFileSize);
            }

            /// <summary>
            /// Returns true when a read was started and false when one is already marked Reading;
            /// the result data is not part of the return value.
            /// </summary>
            public bool Request(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, DataTypeEnum dataType, int memoryBlockNo, bool fileSizeUpdate, long ytChartViewPos, long wroteFileSize)
            {
                // A second request while one is still in flight is refused rather than queued; the
                // caller gets false and must retry once ReadStatus has left Reading.
                if (ReadStatus == StatusEnum.Reading)
                {
                    return false;
                }

                // Set before any field is overwritten or the read is launched, so a call that
                // arrives once this line has run gets false instead of replacing parameters under
                // a running read.
                ReadStatus = StatusEnum.Reading;
                // The start point goes into the private startPos, not the public StartPoint
                // property, which this method leaves unchanged.
                startPos = startPoint;
                ReadLengthPlus = readLengthP;
                RecordDirectly = directry;
                FileHeader = fileHeader;
                FileNum = fileNum;
                DataSize = dataSize;
                DataType = dataType;
                MemoryBlockNo = memoryBlockNo;

                // The size is passed through the owning view model's field, not through the
                // reader, so every reader built with the same view model writes the same field and
                // the latest Request wins.
                mainVM.wroteFileSize = wroteFileSize;

                // FinalReadPointData takes the written size at once, then reads on a thread-pool
                // task, so Request returns at once; callers poll ReadStatus until it is Finished or
                // Error, and RetReadLength holds the result then.
                _ = FinalReadPointData(mainVM, fileSizeUpdate);
                return true;
            }

            /// <summary>
            /// Clears the result length and the directory and header strings, then disposes the
            /// file object if one exists; ReadStatus and the read parameters such as FileNum are
            /// left as they were.
            /// </summary>
            public void DisposeFile()
            {
                RetReadLength = 0;
                RecordDirectly = string.Empty;
                FileHeader = string.Empty;

                // The null check lets DisposeFile be called when the constructor failed before
                // recFile was assigned, or after recFile has been set to null elsewhere.
                if (recFile != null) recFile.Dispose();
            }
        }
        #endregion

        #region イベントハンドラ

        #region private void UpdateRecordStatus() // RecordStatusVisibility
        /// <summary>
        /// レコード中のステータス等表示の設定
        /// </summary>
        private void UpdateRecordStatus()
        {
            // Outside the record display state the status panel is always collapsed, whatever
            // MeasureState holds.
            if (GUIDisplayState == GUIDisplayStateEnum.Record)
            {
                switch(MeasureState)
                {
                    case MeasureStateEnum.HeaderPrinting:
                        // Each state fetches its title and message from the view-independent
                        // resource loader by key, so the texts follow the app's resource language
                        // rather than a particular window.
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("HeaderPrinting");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.RecordTriggerWait:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitStartTrigger");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseInputTrigger");
                        RecordStatusProgressRingIsActive = false;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.Saving:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("Saving");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    // Footer printing shows exactly the same title, message and spinning ring as
                    // Saving.
                    case MeasureStateEnum.FooterPrinting:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("Saving");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.Record:
                        // Memory recording shows a trigger panel only when the mode value is not 2
                        // and RecordBlock is -1; if RecordBlock holds any other value the final
                        // else collapses the panel.
                        if (SelectedRecordType == RecordType.Memory &&
                            MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive != 2 &&
                            MainControl.RA3100.RA3100MemStatus.RecordBlock == -1)
                        {
                            // Only block 0's trigger flag decides between the captured and waiting
                            // texts; the ring stays off in both cases.
                            if (MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerStatus) // ブロックレコード中＝トリガー受信後
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("CapturingOnMemory");
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("TriggerDetected");
                            }
                            else
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitMemoryTrigger");
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseInputTrigger");
                            }

                            RecordStatusProgressRingIsActive = false;
                            RecordStatusVisibility = Visibility.Visible;
                        }
                        else if (SelectedRecordType == RecordType.Memory && MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
                        {
                            RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("MemoryEndlessMode");
                            RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("UnableDisplayGraph");
                            RecordStatusProgressRingIsActive = false;
                            RecordStatusVisibility = Visibility.Visible;
                        }
                        else
                        {
                            RecordStatusVisibility = Visibility.Collapsed;
                        }

                        break;

                    case MeasureStateEnum.RecordWait:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitStartTime");
                        // The scheduled start value is turned into a string and formatted only
                        // when it is exactly 14 characters long; with any other length
                        // RecordStatusText keeps whatever the previous state left in it, while the
                        // title still changes.
                        String wkStr = MainControl.RA3100.RA3100Status.RecordStartTimeScheduleValue.ToString();
                        if (wkStr.Length == 14)
                        {
                            RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("StartTime_") + " " + DateTimeToString.GetString(wkStr, DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds);
                        }
                        RecordStatusProgressRingIsActive = false;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    // Monitoring and every state not listed above hide the panel.
                    case MeasureStateEnum.Monitor:
                        RecordStatusVisibility = Visibility.Collapsed;
                        break;

                    default:
                        RecordStatusVisibility = Visibility.Collapsed;
                        break;
                }
            }
            else
            {
                RecordStatusVisibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region private void UpdateDivText() // DivText
        /// <summary>
        /// 目盛間隔とペン記録時の目盛間隔テキストの選択
        /// </summary>
        private void UpdateDivText()
        {
            // Reads the backing field directly, so the negative value left by the reselect path is
            // seen here rather than a value the property might substitute.
            int wkIndex = _DivSecSelectedIndex;

            // A negative index is replaced by the per-record-type index; this branch applies no
            // remapping of indexes 13 or 22 and ignores the any-speed setting.
            if(wkIndex < 0)
            {
                //ReSelectDivSecの場合インデックスが-1になっているので補正する
                switch (SelectedRecordType)
                {
                    // An unknown record type leaves DivText and PenRecDivText unchanged in both
                    // branches.
                    default:
                        break;
                    // Only the printer path also sets PenRecDivText; the SSD and memory paths
                    // leave it as it was.
                    case RecordType.Printer:
                        wkIndex = PrinterDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        PenRecDivText = DivSecList[wkIndex];
                        break;
                    case RecordType.SSD:
                        wkIndex = SsdDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        break;
                    case RecordType.Memory:
                        wkIndex = MemoryDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        break;
                }
            }
            else
            {
                switch (SelectedRecordType)
                {
                    default:
                        break;
                    case RecordType.Printer:
                        // During replay the printer settings come from the replay structure, so
                        // the text matches the recording being replayed rather than the live
                        // device.
                        RA3100Structure raStruct = MainControl.RA3100;
                        if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                        {
                            raStruct = MainControl.RA3100ForSaisei;
                        }

                        // With any-speed off the text comes from DivSecList, where index 13 is
                        // redirected to entry 26: for example wkIndex 5 shows DivSecList[5], while
                        // wkIndex 13 shows DivSecList[26].
                        if (!raStruct.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                        {
                            if (wkIndex == 13)
                            {
                                DivText = DivSecList[26];
                                PenRecDivText = DivSecList[26];
                            }
                            else
                            {
                                DivText = DivSecList[wkIndex];
                                PenRecDivText = DivSecList[wkIndex];
                            }
                        }
                        else
                        {
                            // With any-speed on, index 13 takes its text from the sampling time's
                            // feed speed and other indexes from FeedSpeed; any exception, such as
                            // an index past the end of FeedSpeed, falls back to FeedSpeed[0].
                            try
                            {
                                if (wkIndex == 13)
                                {
                                    DivText = raStruct.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetFeedSpeedStringForBtn();
                                    PenRecDivText = DivText;
                                }
                                else
                                {
                                    DivText = FeedSpeed[wkIndex];
                                    PenRecDivText = DivText;
                                }
                            }
                            catch (Exception)
                            {
                                DivText = FeedSpeed[0];
                                PenRecDivText = DivText;
                            }
                        }
                        break;
                    case RecordType.SSD:
                        // For SSD, index 22 is redirected to entry 26 in the same way; every other
                        // index is used as is.
                        if (wkIndex == 22)
                        {
                            DivText = DivSecList[26];
                        }
                        else
                        {
                            DivText = DivSecList[wkIndex];
                        }
                        break;
                    case RecordType.Memory:
                        // Memory uses the index directly with no redirection.
                        DivText = DivSecList[wkIndex];
                        break;
                }
            }
        }
        #endregion

        #region private void SwitchToSaiseiMode() // MeasureBtnChecked
        /// <summary>
        /// 測定画面←→修整画面 切り替え時の設定
        /// </summary>
        private void SwitchToSaiseiMode()
        {
            // Clears the measure flag before setting the replay flag, so both are never true
            // together once this method returns.
            MeasureBtnChecked = false;
            SaiseiBtnChecked = true;
        }
        #endregion

        #region private void UpdateSelectedThumbnailTexts() // SaiseiBtnChecked
        /// <summary>
        /// Builds the footer labels for the monitor thumbnail and cursor; the slot number is
        /// zero-based and is shown plus one, so slot 0 is labelled with "1".
        /// </summary>
        private void UpdateSelectedThumbnailTexts()
        {
            if (FooterThumbnail.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                // The scale is shown as a fraction: a Scale of 4 gives "1/4".
                SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale;
                try
                {
                    // If the scale cannot be mapped to an index, the exception is swallowed and
                    // the selector falls back to index 0.
                    ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                }
                catch (Exception)
                {
                    ThumbnailSelectScaleIndex = 0;
                }
            }
            else
            {
                // With no target channel, both labels show "---" and the scale selector returns to
                // index 0.
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                ThumbnailSelectScaleIndex = 0;
            }

            // Unlike UpdateMonitorChannelTexts, this method reads the monitor cursor manager's
            // target without first checking the manager itself for null.
            if (YtCursorManagerMonitor.TargetChannel != null)
            {
                CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
            }
            else
            {
                CursorTargetChannelString = "---";
            }
        }
        #endregion

        #region private void UpdateMonitorChannelTexts() // GUIDisplayState
        /// <summary>
        /// モニター画面のサムネイル・カーソル対象チャンネル表示とパラメータの更新
        /// </summary>
        private void UpdateMonitorChannelTexts()
        {
            // Same thumbnail labelling as UpdateSelectedThumbnailTexts; the difference lies in the
            // cursor null handling below and the parameter refresh at the end.
            if (FooterThumbnail.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale;
                try
                {
                    ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                }
                catch (Exception)
                {
                    ThumbnailSelectScaleIndex = 0;
                }
            }
            else
            {
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                ThumbnailSelectScaleIndex = 0;
            }

            // A missing cursor manager and a manager with no target channel both give "---".
            if (YtCursorManagerMonitor != null)
            {
                if (YtCursorManagerMonitor.TargetChannel != null)
                {
                    CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
                }
                else
                {
                    CursorTargetChannelString = "---";
                }
            }
            else
            {
                CursorTargetChannelString = "---";
            }

            // Runs after the labels are set, so the refresh sees the already updated channel
            // texts.
            UpdateParameterFromGBM();
        }
        #endregion

        /// <summary>
        /// Replay counterpart of UpdateMonitorChannelTexts, using the replay thumbnail and cursor
        /// manager; it does not call UpdateParameterFromGBM.
        /// </summary>
        private void UpdateReplayChannelTexts() // GUIDisplayState
        {
            if (FooterThumbnailforSaisei.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(), FooterThumbnailforSaisei.TargetChannel.ChNoForView);
                // The replay scale label is "1/" followed by the localized overall text rather
                // than a number, and the replay scale index is left alone while a target exists.
                SelectedThumbnailScaleString = "1/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
            }
            else
            {
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                // With no replay target the replay scale selector is set to index 4, not 0 as on
                // the monitor side.
                ThumbnailSelectScaleIndexForSaisei = 4;
            }


            // When the replay cursor manager is null, CursorTargetChannelString keeps its previous
            // value instead of being reset to "---".
            if (YtCursorManagerReplay != null)
            {
                if (YtCursorManagerReplay.TargetChannel != null)
                {
                    CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerReplay.TargetChannelSlotNo + 1).ToString(), YtCursorManagerReplay.TargetChannel.ChNoForView);
                }
                else
                {
                    CursorTargetChannelString = "---";
                }
            }
        }

        #region private void OnAxisChanged() // MemReadEvent_AxisChanged
        /// <summary>
        /// モニター画面が表示中以外で、YTViewのプロパティ(X-Y軸)が変更直後に実行するイベント
        /// </summary>
        private void OnAxisChanged()
        {
            // This handler and those for lane count, Y unit, option information and palette height
            // all do the same refresh; they differ only in the event that calls them.
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void UpdateTrigSyncBtnChecked() // MemReadEvent_TrigSyncStatusChanged
        private void UpdateTrigSyncBtnChecked()
        {
            // Mirrors the live device's monitor trigger sync flag, even while a replay is shown.
            TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
        }
        #endregion

        #region private void OnLaneSelectBtnNoChanged() // MemReadEvent_LaneSelectBtnNoChanged
        /// <summary>
        /// レーン数変更を検出した場合
        /// </summary>
        private void OnLaneSelectBtnNoChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnYUnitChanged() // MemReadEvent_IdenUnitSetYUnit
        /// <summary>
        /// 目盛単位を変更したとき
        /// </summary>
        private void OnYUnitChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnOptionInformationFlagChanged() // MemReadEvent_OptionInformationFlagChanged
        /// <summary>
        /// グラフ情報のチェックボックスを変更した場合
        /// </summary>
        private void OnOptionInformationFlagChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnPalHeightChanged() // MemReadEvent_PalHeightChanged
        /// <summary>
        /// パレットチャンネル数を変更した場合
        /// </summary>
        private void OnPalHeightChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void UpdateRemainingStatus() // SDCardStatusTimer_Tick
        #endregion

        #region private void OnTestPrintEnd() // TestPrintDialog_TestprintEnd
        private void OnTestPrintEnd()
        {
            // Clears the stored paper-remaining value along with the printer's paper length
            // counter once a test print ends.
            prePaperRemaining = 0;
            MainControl.BuiltInPrinter.ResetPaperLength();
        }
        #endregion

        #region private void OnPrintFeedStatusOff() // TestPrintDialog_PrintFeedStatus==Off
        private void OnPrintFeedStatusOff()
        {
            // Feed status Off unchecks the test print button, marks the printer unavailable and
            // disables the start button; OnPosStop is the step that turns availability back on.
            TestPrintStartIsChecked = false;
            PrinterAviable = false;
            TestPrintStartEnable = false;
        }
        #endregion

        #region private void OnPrintFeedStatusPosStop() // TestPrintDialog_PrintFeedStatus==PosStop
        private void OnPrintFeedStatusPosStop()
        {
            // Applies the same unchecked brushes as SetFeedBtnUnChecked.
            FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
        }
        #endregion

        #region private void OnPosStop() // TestPrintDialog_PosStopEvent
        private void OnPosStop()
        {

            // Reaching the stop position makes the printer available again, but the start button
            // is enabled only when no test print is under way.
            PrinterAviable = true;

            if (testPrintStatus == TestPrintStatusEnum.OFF)
            {
                TestPrintStartEnable = true;
            }
            else
            {
                TestPrintStartEnable = false;
            }
        }
        #endregion

        #region private void SetFeedBtnChecked() // TestPrintDialog_PrintFeedStatus
        private void SetFeedBtnChecked()
        {
            // Each call creates new brush objects from the checked color constants instead of
            // reusing existing ones.
            FeedBtnBorderBrush = new SolidColorBrush(Constant.CheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.CheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.CheckedForegroundColor);
        }
        #endregion

        #region private void SetFeedBtnUnChecked() // TestPrintDialog_PrintFeedStatusUnCheck
        private void SetFeedBtnUnChecked()
        {
            // Unchecked look of the feed button, the same one UpdatePrintFeedingEnabled applies
            // when feeding becomes possible.
            FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
        }
        #endregion

        #region private void OnTestPrintStatusOn() // TestPrintDialog_TestPrintStatus==On
        private void OnTestPrintStatusOn()
        {
            // While a test print runs its button shows checked and cannot be pressed again.
            TestPrintStartIsChecked = true;
            TestPrintStartEnable = false;
        }
        #endregion

        #region private void OnTestPrintStatusOff() // TestPrintDialog_TestPrintStatus==Off
        private void OnTestPrintStatusOff()
        {
            // Only the checked state is cleared; the start button stays disabled until OnPosStop
            // enables it.
            TestPrintStartIsChecked = false;
        }
        #endregion

        #region private void UpdateSettingListBtnEnabled() // SelectedRecordType
        private void UpdateSettingListBtnEnabled()
        {
            // Enabled only outside replay and while the print key is Off or test printing: for
            // example, replay off with PrintStatus Feeding gives false.
            SettingListBtnEnabled_Maintenance = !SaiseiBtnChecked && (PrintStatus == PrintKeyStatusEnum.Off || PrintStatus == PrintKeyStatusEnum.TestPrinting);
        }
        #endregion

        #region private async Task CaptureScreenShotAsync() // CaptureScreenShot_Click
        /// <summary>
        /// スクリーンショット機能
        /// </summary>
        private async Task CaptureScreenShotAsync()
        {
        }
        #endregion

        #region private void UpdatePrintFeedingEnabled() // PrintStatus
        private void UpdatePrintFeedingEnabled()
        {
            // Feeding is blocked when the print key is not Off, when printing is prohibited, or
            // when a measurement is active (not Waiting) with printer record mode 1 and printing
            // on; all three parts are required for that last case.
            if (PrintStatus != PrintKeyStatusEnum.Off || PrintProhibit || (MeasureState != MeasureStateEnum.Waiting && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 1 && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive))
            {
                PrintFeedingEnabled = false;


                // While feeding is in progress the brushes are left unchanged, so the button keeps
                // the look it has during feeding instead of being greyed out.
                if (PrintStatus != PrintKeyStatusEnum.Feeding)
                {
                    FeedBtnBorderBrush = new SolidColorBrush(Constant.DisabledColor);
                    FeedBtnBackground = new SolidColorBrush(Constant.DisabledBackgroundColor);
                    FeedBtnForeground = new SolidColorBrush(Constant.DisabledForegroundColor);
                }

            }
            else
            {
                // When feeding is allowed the button is enabled and reset to the unchecked look,
                // replacing any disabled or checked brushes.
                PrintFeedingEnabled = true;
                FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
                FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
                FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
            }
        }
        #endregion

        #region private void UpdateTextPrintingEnabled() // PrintStatus/MeasureState/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive/PrintProhibit
        #endregion

        #region private void UpdatePrintScreenShotEnable() // MeasureState/PrintStatus/PrintProhibit/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive
        #endregion
        #endregion
    }
}
