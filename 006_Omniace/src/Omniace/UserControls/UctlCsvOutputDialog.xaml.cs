/*
 * Runs the CSV export, statistical and FFT jobs from a dialog control that the main view hosts.
 * The constructor stores the shared cancellation source and progress view, sets which job the
 * shared CsvOutput model will run, and subscribes to two events that close the dialog when the
 * display switches to Record or the device control mode changes. The interactive ShowDialogAsync
 * variants check free space and either start at once or move CsvOutput.Sequence to manual naming
 * or lack of space. They then poll closeFlag, which the OK and Cancel handlers set. The
 * after-record and command variants run the job and close in one pass. Close ends the poll loops,
 * cancels the token, unsubscribes and removes the control on the UI thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.Storage;
using Windows.ApplicationModel.Resources;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.CsvOutput;
using Omniace.ViewModels;
using RA3100FileConverterWPF;


namespace Omniace.UserControls
{
    public sealed partial class UctlCsvOutputDialog : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlCsvOutputDialogViewModel ViewModel;
        /// <summary>
        /// Polled every 100 ms by the interactive ShowDialogAsync variants. It is set by Cancel
        /// while naming, by OK outside the naming sequences, and by Close.
        /// </summary>
        private bool closeFlag = false;
        /// <summary>
        /// Supplied by the caller and shared with the running job. Cancel and Close both cancel it,
        /// and every CsvOutput_* method except CsvOutput_AfterRecord skips its job if it is already
        /// cancelled.
        /// </summary>
        private CancellationTokenSource CTokenSource;
        /// <summary>
        /// Progress state handed to each CsvOutput.Execute* call; the Cancel button sets its
        /// Suspnded flag.
        /// </summary>
        private ProgressBarValView ValView;


        public UctlCsvOutputDialog(MainPageViewModel viewModel, ProgressBarValView valView, CancellationTokenSource cTokenSource, FunctionEnum function)
        {
            this.InitializeComponent();

            this.MainViewModel = viewModel;
            this.ValView = valView;
            this.CTokenSource = cTokenSource;

            // SwitchExecution_CsvOutput later uses this value to choose which job runs after a
            // manual name is accepted.
            this.MainViewModel.CsvOutput.Function = function;  //　CsvOutput / Statistical / FFT

            this.ViewModel = new UctlCsvOutputDialogViewModel(viewModel, this.Dispatcher, valView);
            // The folder-name handler runs once with null sender and arguments before the user
            // types anything, so it must accept nulls.
            this.ViewModel.FolderNameTextBox_TextChanged(null, null);

            // View Model のPropertyChanged設定
            this.MainViewModel.PropertyChanged += this.MainViewModel_PropertyChanged;
            // RA3100 ControlMode 変更時のイベント設定
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
        }


        /// <summary>
        /// An async void handler, so any exception from Close is raised on the synchronisation
        /// context and is not returned to the event source.
        /// </summary>
        private async void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.GUIDisplayState):
                    // Entering Record display state tears the dialog down even while a job is
                    // running; Close cancels the shared token.
                    if (this.MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        await this.Close();
                    }
                    break;
            }
        }


        //// ooooooooooooo   Controll mode 変更イベント（外部コマンド対応用）　ooooooooooooooooooooooooo
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Close is marshalled to the UI dispatcher. RunAsync takes a void delegate, so this
            // task completes once the lambda starts, not when Close finishes.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                await this.Close();
            });
        }


        //// ooooooooooooo   キャンセルボタン押下時の処理　oooooooooooooooooooooooooooooooooooooooooo
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel depends on the stage. While naming, it cancels and releases the wait loop,
            // which then calls Close. On the overwrite prompt, it only goes back to naming. During
            // a run, it marks progress suspended and shows the suspended label, but it leaves
            // closeFlag unset, so the dialog stays open.
            switch (this.MainViewModel.CsvOutput.Sequence)
            {
                case SequenceEnum.ManualNaming:
                    this.CTokenSource.Cancel();
                    this.closeFlag = true;
                    break;
                case SequenceEnum.ManualNaming_Overwrite:
                    this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.ManualNaming);
                    break;
                default:
                    this.ValView.Suspnded = true;
                    this.CTokenSource.Cancel();
                    this.CancelButton.IsEnabled = false;
                    this.ProgressBar.Visibility = Visibility.Collapsed;
                    this.ViewModel.ProgressRingVisibility = Visibility.Visible;
                    this.Label.Text = ResourceLoader.GetForViewIndependentUse().GetString("SuspendedProcessing");
                    break;
            }
        }


        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Disabled first so a second click cannot start another job while the awaits below
            // run; this method never re-enables it.
            this.ViewModel.OKBtnIsEnabled = false;

            switch (this.MainViewModel.CsvOutput.Sequence)
            {
                // The overwrite is confirmed. The existing folder with the entered name is
                // cleared, either through the device command in standalone mode or by deleting the
                // local folder. The count is then reduced and the job runs under that name.
                case SequenceEnum.ManualNaming_Overwrite:
                    // 手動命名 > 保存前フォルダ検索　＞　上書き確定
                    // UI 前面   ＝＝＞   強制再生状態をＯＦＦ　　＊対PC単独動作対応
                    if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                    {
                        int ImpCnt = 0;
                        RA3100Status gbms = this.MainViewModel.MainControl.RA3100.RA3100Status;

                        // UI 前面表示と処理の競合防止ループ　＊１秒経過でエラー注意
                        while ((gbms.FileControlStatus == 1) ||
                               (gbms.FileControlStatus == 2) ||
                               (gbms.FileControlStatus == 3) ||
                               (gbms.FileControlStatus == 4))
                        {
                            await Task.Delay(30);
                            if (++ImpCnt > 200)
                            {
                                ImpCnt = 0;
                                await UIErrorFile.OutputText("CSV Output DeleteTimeOut_1");
                            }
                        }

                        // 「CSV」ファイルサーチ＆リスト表示
                        await this.MainViewModel.MainControl.ComRACentral.SendCmdRetRetry(CommandCode.F04,
                              Constant.CsvFolder + this.ViewModel.FolderNameString, 60000, 10, 100);

                        // A short pause between sending the command and polling the status again.
                        await Task.Delay(200);

                        // ファイル表示完了待ち
                        ImpCnt = 0;
                        // Same wait with the same 6 s logging cycle, under a different log label
                        // so the two stages can be told apart.
                        while ((gbms.FileControlStatus == 1) ||
                               (gbms.FileControlStatus == 2) ||
                               (gbms.FileControlStatus == 3) ||
                               (gbms.FileControlStatus == 4))
                        {
                            await Task.Delay(30);
                            if (++ImpCnt > 200)
                            {
                                ImpCnt = 0;
                                await UIErrorFile.OutputText("CSV Output DeleteTimeOut_2");
                            }
                        }
                        gbms = null;
                    }
                    else
                    {
                        // Path is DataFolder\<CSV folder name>\<entered name>. Every exception is
                        // swallowed, so a missing folder or a failed delete still goes on to the
                        // export.
                        try
                        {
                            StorageFolder delFolder = await StorageFolder.GetFolderFromPathAsync(this.MainViewModel.DataFolder.Path + "\\" +
                                                                                                 Constant.CsvFolderName + "\\" +
                                                                                                 this.ViewModel.FolderNameString);
                            await delFolder.DeleteAsync();
                        }
                        catch { }
                    }

                    // Decremented once per confirmed overwrite, whether or not the deletion above
                    // succeeded.
                    this.MainViewModel.CsvFileManage.CsvCount--;

                    this.MainViewModel.CsvOutput.ManualFolderName = this.ViewModel.FolderNameString;
                    await this.SwitchExecution_CsvOutput();
                    break;
                // The first OK on a name. An existing folder only switches to the overwrite
                // prompt, and a second OK is needed; otherwise the job starts at once.
                case SequenceEnum.ManualNaming:
                    if (await this.MainViewModel.CsvOutput.ExistSameFolder(this.ViewModel.FolderNameString) == true)
                    {
                        this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.ManualNaming_Overwrite);
                    }
                    else
                    {
                        this.MainViewModel.CsvOutput.ManualFolderName = this.ViewModel.FolderNameString;
                        await this.SwitchExecution_CsvOutput();
                    }
                    break;
                // Any other sequence, for example LackOfSpace, only releases the wait loop so the
                // dialog closes.
                default:
                    this.closeFlag = true;
                    break;
            }
        }


        // テキストボックスフォーカス取得時
        private void ManualNamingBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Places the caret at the end with no selection so the end of a long name stays
            // visible.
            this.ManualNamingBox.Select(this.ManualNamingBox.Text.Length, 0);  // 右寄せ表示
        }

        // テキストボックスフォーカス喪失時
        private void ManualNamingBox_LosingFocus(UIElement sender, Windows.UI.Xaml.Input.LosingFocusEventArgs args)
        {
            this.ManualNamingBox.Select(0, 0);  // 左寄せ表示
        }


        /// <summary>
        /// Interactive CSV export. RunAsync returns before its async lambda finishes, so the
        /// polling loop below can start while the capacity check or the export is still running.
        /// </summary>
        public async Task ShowDialogAsync()
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                this.ViewModel.AutoClose = false;   // AutoCloseをfalseにしておき、処理終了後にウィンドウを閉じる

                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                this.closeFlag = false;

                // CSVファイル自動命名可能（１分割）か？
                if (await this.MainViewModel.CsvOutput.Check_RemainingCapacitySSD() == true)
                {
                    if (this.MainViewModel.CsvOutput.AutoNaming == true)           //　自動命名可能
                        await this.CsvOutput_Saisei();
                    else
                    {                                                              //　自動命名不可
                        this.ManualNamingBox.IsEnabled = true;
                        this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.ManualNaming);
                    }
                }
                else
                {
                    this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.LackOfSpace);  //　容量不足
                }
            });

            // The poll runs on the thread pool so the UI thread stays free for the buttons. It
            // ends only when closeFlag becomes true.
            await Task.Run(async () =>
            {
                while (this.closeFlag == false)
                {
                    await Task.Delay(100);
                }
            });
            await Close();
        }


        /// <summary>
        /// The post-record path. The job and Close both run inside the dispatched lambda, so
        /// closeFlag is not used, and AutoClose is true.
        /// </summary>
        public async Task ShowDialogAsync(string recordFolderName, int memoryTriggerPointCriteria)
        {
            await this.Dispatcher.RunTaskAsync(async () =>
            {
                this.ViewModel.AutoClose = true;   // AutoCloseをtrueにしておき、処理終了後にウィンドウを自動クローズ

                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);

                await this.CsvOutput_AfterRecord(recordFolderName, memoryTriggerPointCriteria);
                await this.Close();
            });
        }


        /// <summary>
        /// The external-command path. The point flag and the start and end points pass unchanged to
        /// CsvOutput_Command.
        /// </summary>
        public async Task ShowDialogAsyncForCommand(bool pointSpesified, long startPoint, long endPoint)
        {
            await this.Dispatcher.RunTaskAsync(async () =>
            {
                this.ViewModel.AutoClose = true;   // AutoCloseをtrueにしておき、処理終了後にウィンドウを自動クローズ

                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);

                await this.CsvOutput_Command(pointSpesified, startPoint, endPoint);
                await this.Close();
            });
        }


        /// <summary>
        /// Same flow as the CSV variant, but it uses the statistical capacity check and
        /// AutoNamingForStatistical.
        /// </summary>
        public async Task ShowDialogAsync_Statistical()
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                this.ViewModel.AutoClose = false;   // AutoCloseをfalseにしておき、処理終了後にウィンドウを閉じる

                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                this.closeFlag = false;

                // CSVファイル自動命名可能（１分割）か？
                if (await this.MainViewModel.CsvOutput.Check_RemainingCapacitySSD_Statistical() == true)
                {
                    if (this.MainViewModel.CsvOutput.AutoNamingForStatistical == true)           //　自動命名可能
                        await this.CsvOutput_Statistical();
                    else
                    {                                                                            //　自動命名不可
                        this.ManualNamingBox.IsEnabled = true;
                        this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.ManualNaming);
                    }
                }
                else
                {
                    this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.LackOfSpace);  //　容量不足
                }
            });

            await Task.Run(async () =>
            {
                while (this.closeFlag == false)
                {
                    await Task.Delay(100);
                }
            });
            await Close();
        }


        /// <summary>
        /// Same flow as the CSV variant, but it uses the FFT capacity check. It still reads
        /// AutoNaming, not the statistical flag.
        /// </summary>
        public async Task ShowDialogAsync_Fft()
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                this.ViewModel.AutoClose = false;   // AutoCloseをfalseにしておき、処理終了後にウィンドウを閉じる

                this.MainViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                this.closeFlag = false;

                // CSVファイル自動命名可能（１分割）か？
                if (await this.MainViewModel.CsvOutput.Check_RemainingCapacitySSD_Fft() == true)
                {
                    if (this.MainViewModel.CsvOutput.AutoNaming == true)           //　自動命名可能
                        await this.CsvOutput_Fft();
                    else
                    {                                                              //　自動命名不可
                        this.ManualNamingBox.IsEnabled = true;
                        this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.ManualNaming);
                    }
                }
                else
                {
                    this.MainViewModel.CsvOutput.Set_Sequence(SequenceEnum.LackOfSpace);  //　容量不足
                }
            });

            await Task.Run(async () =>
            {
                while (this.closeFlag == false)
                {
                    await Task.Delay(100);
                }
            });
            await Close();
        }


        /// <summary>
        /// Order matters. Setting closeFlag ends any poll loop, cancelling stops the running job,
        /// and unsubscribing stops the two events from calling Close again. RemoveControl is then
        /// dispatched to the UI thread.
        /// </summary>
        private async Task Close()
        {
            this.closeFlag = true;
            this.CTokenSource.Cancel();        // 一時停止されていたら稼働状態に戻すとともに、Cancelできる状態にする
            this.ViewModel.Dispose();
            this.MainViewModel.PropertyChanged -= this.MainViewModel_PropertyChanged;
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.MainViewModel.RemoveControl(this);
            });
        }


        /// <summary>
        /// Returns 1 unless Memory record type is selected. In that case it adds the viewed block
        /// number to the playback start block and wraps once by BlockNum. For example, with view 4,
        /// start 6 and BlockNum 8, the sum of 10 gives 10 − 8 = 2. Only one subtraction is done, so
        /// the result stays within 1..BlockNum only while the sum is below 2 × BlockNum.
        /// </summary>
        private int GetMemoryFileNo()
        {
            int MemoryFileNo = 1;
            if (this.MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
            {
                MemoryFileNo = this.MainViewModel.MemoryBlockViewNo + this.MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
                if (MemoryFileNo > this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                {
                    MemoryFileNo -= this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                }
            }
            return MemoryFileNo;
        }


        /// <summary>
        /// Dispatches on the Function set in the constructor. There is no default case, so any
        /// other value runs nothing.
        /// </summary>
        private async Task SwitchExecution_CsvOutput()
        {
            switch (this.MainViewModel.CsvOutput.Function)
            {
                case FunctionEnum.CsvOutput:
                    await this.CsvOutput_Saisei();
                    break;
                case FunctionEnum.Statistical:
                    await this.CsvOutput_Statistical();
                    break;
                case FunctionEnum.Fft:
                    await this.CsvOutput_Fft();
                    break;
            }
        }


        /// <summary>
        /// CSV出力　[ コマンドによるCSV出力　＊手動命名を前提とした関数]
        /// </summary>
        private async Task CsvOutput_Command(bool pointSpesified, long startPoint, long endPoint)
        {
            // Unlike the other job methods, this one writes the CSV-active flag in every UIF mode,
            // not only in standalone.
            if (this.CTokenSource.IsCancellationRequested == false)
            {
                // ＣＳＶ出力中フラグ ON
                this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                    this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 1));

                // The memory file number is computed at call time from the currently viewed block.
                await this.MainViewModel.CsvOutput.ExecuteForCommand(this.GetMemoryFileNo(), this.CTokenSource.Token, this.ValView,
                                                                     pointSpesified, startPoint, endPoint);

                // ＣＳＶ出力中フラグ OFF
                this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                    this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 0));
            }
        }

        /// <summary>
        /// CSV出力　[ 済生で実行 ＊コマンドによる動作予定なし（非保存時の済生動作を除く）]
        /// </summary>
        private async Task CsvOutput_Saisei()
        {
            // Skipped entirely if the token is already cancelled, for example after Cancel during
            // naming. In that case the flag writes are skipped too.
            if (this.CTokenSource.IsCancellationRequested == false)
            {
                // ＣＳＶ出力中フラグ ON
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 1));
                }

                // The CSV-active flag is cleared only after this await returns, so the flag stays
                // on for the whole export.
                await this.MainViewModel.CsvOutput.ExecuteForSaisei(this.GetMemoryFileNo(), this.CTokenSource.Token, this.ValView);

                // ＣＳＶ出力中フラグ OFF
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 0));
                }

            }
        }

        /// <summary>
        /// CSV出力　[ 保存後に実行 ＊済生動作 と コマンドによる動作予定あり ]
        /// </summary>
        private async Task CsvOutput_AfterRecord(string recordFolderName, int memoryTriggerPointCriteria)
        {
            // The only job method with no cancellation pre-check and no flag writes. It passes the
            // dispatcher and the record folder straight to the model.
            await this.MainViewModel.CsvOutput.ExecuteForAfterRecord(recordFolderName, memoryTriggerPointCriteria,
                                                                     this.Dispatcher, this.CTokenSource.Token, this.ValView);
        }

        /// <summary>
        /// 統計演算　[ 済生で実行 ＊コマンドによる動作予定あり ]
        /// </summary>
        private async Task CsvOutput_Statistical()
        {
            // Runs the statistical job with the same standalone-only flag bracketing as
            // CsvOutput_Saisei.
            if (this.CTokenSource.IsCancellationRequested == false)
            {
                // ＣＳＶ出力中フラグ ON
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 1));
                }

                // Unlike the CSV paths, no memory file number is passed.
                await this.MainViewModel.CsvOutput.ExecuteForStatistical(this.CTokenSource.Token, this.ValView);

                // ＣＳＶ出力中フラグ OFF
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 0));
                }

            }
        }

        /// <summary>
        /// 周波数解析　[ 済生で実行 ＊コマンドによる動作予定あり ]
        /// </summary>
        private async Task CsvOutput_Fft()
        {
            // Runs the FFT job with the same standalone-only flag bracketing and cancellation
            // pre-check as the statistical method.
            if (this.CTokenSource.IsCancellationRequested == false)
            {
                // ＣＳＶ出力中フラグ ON
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 1));
                }

                // Like the statistical job, it takes only the token and the progress view.
                await this.MainViewModel.CsvOutput.ExecuteForFft(this.CTokenSource.Token, this.ValView);

                // ＣＳＶ出力中フラグ OFF
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)  //　＊対PC単独動作対応
                {
                    this.MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                        this.MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.CSV, 0));
                }

            }
        }

    }
}
