/*
 * Shows a PDF output dialog over the main page and drives one output run from it. ShowDialogAsync
 * adds the control and checks SSD capacity. It then either starts output at once (auto naming) or
 * waits for a manual name. After that it polls closeFlag every 100 ms and calls Close once the
 * flag turns true. OK, Cancel, a switch of the GUI to Record and a control-mode change all act by
 * setting closeFlag or moving the PdfOutput sequence, and the CancellationTokenSource passed in is
 * shared with the output run.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.ViewModels;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Data.Json;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.RA3100RecordParameter;

// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    /// <summary>
    /// アプリケーション独自のロジックを提供するユーザー コントロール。
    /// </summary>
    public sealed partial class UctlPdfOutputDialog : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlPdfOutputDialogViewModel ViewModel;
        /// <summary>
        /// The only signal the wait loop in ShowDialogAsync watches; anything that sets it true
        /// ends the dialog within about 100 ms.
        /// </summary>
        private bool closeFlag = false;
        /// <summary>
        /// Owned by the caller; Close and the Cancel button cancel it, and after that
        /// PdfOutput_Saisei skips its work.
        /// </summary>
        private CancellationTokenSource CTokenSource;

        public UctlPdfOutputDialog(MainPageViewModel viewModel, CancellationTokenSource cTokenSource)
        {
            this.InitializeComponent();
            MainViewModel = viewModel;
            CTokenSource = cTokenSource;
            ViewModel = new UctlPdfOutputDialogViewModel(viewModel, Dispatcher);
            // Runs the view model's text-changed handler once, with null sender and args, before
            // the user has typed anything.
            ViewModel.FolderNameTextBox_TextChanged(null, null);
            // Both subscriptions are removed again in Close; until Close runs, this control stays
            // attached to the main view model and the record parameter.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        private async void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    // Entering Record state ends the dialog; any other GUIDisplayState change is
                    // ignored here.
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        closeFlag = true;
                    }
                    break;
            }
        }

        private async Task ControlModeChange(ControlModeEnum controlMode)
        {
            // Hands over to the dispatcher so the dialog is closed from the UI thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                closeFlag = true;
            });
        }

        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Disabled first so a second click cannot start another pass through this handler
            // while it awaits.
            ViewModel.OKBtnIsEnabled = false;

            // Overwrite branch: the user confirmed reuse of an existing name, so the old PDF is
            // removed before output runs again.
            if (MainViewModel.PdfOutput.Sequence == PDFOutput.SequenceEnum.ManualNaming_Overwrite)
            {

                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    //一度削除しようとしたフォルダが消えているかチェック
                    int deleteTimeOut = 0;
                    RA3100Status rA3100Status = MainViewModel.MainControl.RA3100.RA3100Status;
                    // Waits while FileControlStatus is 1 to 4. The local reference is the shared
                    // status object, so the loop sees its property change. Exit happens only when
                    // the status leaves that range.
                    while (rA3100Status.FileControlStatus == 1 ||
                        rA3100Status.FileControlStatus == 2 ||
                        rA3100Status.FileControlStatus == 3 ||
                        rA3100Status.FileControlStatus == 4)
                    {
                        await Task.Delay(30);
                        deleteTimeOut++;
                        // 200 polls of 30 ms is about 6 s; on reaching it the counter is reset and
                        // a line is logged, but waiting continues.
                        if (deleteTimeOut > 200)
                        {
                            deleteTimeOut = 0;
                            await UIErrorFile.OutputText("PDF Output DeleteTimeOut_1");
                        }
                    }

                    // Sends command F03 with the full path of the existing PDF (folder + name +
                    // extension) through the retrying send.
                    await MainViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                        CommandCode.F03,
                        Constant.PdfFolder + ViewModel.FileNameString + Constant.PdfExtension,
                        5000,
                         10, 100);
                    // Short pause before the second status wait, which repeats the first loop with
                    // its own log text.
                    await Task.Delay(200);

                    //フォルダが削除されているかチェック
                    deleteTimeOut = 0;
                    while (rA3100Status.FileControlStatus == 1 ||
                        rA3100Status.FileControlStatus == 2 ||
                        rA3100Status.FileControlStatus == 3 ||
                        rA3100Status.FileControlStatus == 4)
                    {
                        await Task.Delay(30);
                        deleteTimeOut++;
                        if (deleteTimeOut > 200)
                        {
                            deleteTimeOut = 0;
                            await UIErrorFile.OutputText("PDF Output DeleteTimeOut_2");
                        }
                    }
                    rA3100Status = null;
                }
                else
                {
                    //SSD or localstateでのみサブフォルダを削除可能
                    try
                    {
                        // Non-standalone path: deletes the file directly under
                        // DataFolder\PdfFolderName; the empty catch lets output proceed even if
                        // the file is absent or the delete fails.
                        var folder = await Windows.Storage.StorageFile.GetFileFromPathAsync(
                       MainViewModel.DataFolder.Path +
                       @"\" +
                       Constant.PdfFolderName +
                       @"\" +
                       ViewModel.FileNameString +
                       Constant.PdfExtension);
                        await folder.DeleteAsync();
                    }
                    catch
                    { }

                }

                // The old file is gone, so the count drops by one before the new output with the
                // same name.
                MainViewModel.PdfFileManage.PdfCount--;
                MainViewModel.PdfOutput.ManualFolderName = ViewModel.FileNameString;
                await SwitchExecution_PdfOutput();
            }
            else if (MainViewModel.PdfOutput.Sequence == PDFOutput.SequenceEnum.ManualNaming)
            {
                // A name clash does not output anything yet; it moves to the overwrite sequence,
                // and the next OK press takes the first branch.
                if (await MainViewModel.PdfOutput.ExistSameFile(ViewModel.FileNameString + Constant.PdfExtension) == true)
                {
                    MainViewModel.PdfOutput.Set_Sequence(PDFOutput.SequenceEnum.ManualNaming_Overwrite);
                }
                else
                {
                    MainViewModel.PdfOutput.ManualFolderName = ViewModel.FileNameString;
                    await SwitchExecution_PdfOutput();
                }
            }
            else
            {
                // In any other sequence, such as LackOfSpace, OK only closes the dialog.
                closeFlag = true;
            }
        }

        /// <summary>
        /// 手動命名に必要
        /// </summary>
        /// <returns></returns>
        private int GetMemoryFileNo()
        {
            // Defaults to 1 for any record type other than Memory.
            int fileNo = 1;
            if (MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
            {
                // Maps the viewed block to an absolute block number with a single wrap. Example:
                // BlockNum 10, start 8, view 5 gives 13, then 3. The single subtraction keeps the
                // result in range only while the sum is at most twice BlockNum.
                fileNo = MainViewModel.MemoryBlockViewNo + MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;

                if (fileNo > MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                {
                    fileNo -= MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                }
            }
            return fileNo;
        }

        private async Task SwitchExecution_PdfOutput()
        {
            await PdfOutput_Saisei();
        }

        private async Task PdfOutput_Saisei()
        {
            // Skips the run entirely once the shared token is cancelled, e.g. after Cancel in
            // ManualNaming.
            if (CTokenSource.IsCancellationRequested == false)
            {
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    // In Standalone mode the PDF bit of RecordProhibitedActive is set to 1 before
                    // output and back to 0 after ExecuteForSaisei returns.
                    MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.PDF, 1));
                }
                await MainViewModel.PdfOutput.ExecuteForSaisei(GetMemoryFileNo(), CTokenSource.Token, ViewModel);
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.PDF, 0));
                }
            }
        }

        /// <summary>
        /// コンテンツ ダイアログ を表示します
        /// </summary>
        /// <returns></returns>
        public async Task ShowDialogAsync()
        {
            // Setup runs on the UI thread because it adds the control and touches ManualNamingBox.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                ViewModel.AutoClose = false;
                MainViewModel.AddControl(this);
                Focus(FocusState.Programmatic);
                closeFlag = false;

                // Capacity is checked before any naming; if it is short the sequence becomes
                // LackOfSpace, and OK then just closes.
                if (await MainViewModel.PdfOutput.Check_RemainingCapacitySSD() == true)
                {
                    if (MainViewModel.PdfOutput.AutoNaming == true)
                    {
                        await SwitchExecution_PdfOutput();
                    }
                    else
                    {
                        ManualNamingBox.IsEnabled = true;
                        MainViewModel.PdfOutput.Set_Sequence(PDFOutput.SequenceEnum.ManualNaming);
                    }
                }
                else
                {
                    MainViewModel.PdfOutput.Set_Sequence(PDFOutput.SequenceEnum.LackOfSpace);
                }
            });

            // Polls on a pool thread so the caller's await ends only after closeFlag turns true.
            await Task.Run(async () =>
            {
                while (closeFlag == false)
                {
                    await Task.Delay(100);
                }
            });
            await Close();
        }

        private async Task Close()
        {
            // Close runs when the wait in ShowDialogAsync ends, whether from OK, a record-state
            // change or a control-mode change. It cancels the token and unhooks both handlers.
            CTokenSource.Cancel();
            // Cancels the shared token, disposes the view model and detaches both handlers before
            // removing the control on the UI thread.
            ViewModel.Dispose();
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                MainViewModel.RemoveControl(this);
            });
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            switch (MainViewModel.PdfOutput.Sequence)
            {
                // Cancelling while naming ends the dialog at once.
                case PDFOutput.SequenceEnum.ManualNaming:
                    CTokenSource.Cancel();
                    closeFlag = true;
                    break;
                case PDFOutput.SequenceEnum.ManualNaming_Overwrite:
                    // Cancelling the overwrite prompt goes back to naming instead of closing, so
                    // another name can be entered.
                    MainViewModel.PdfOutput.Set_Sequence(PDFOutput.SequenceEnum.ManualNaming);
                    break;
                // During output, Cancel only requests cancellation and shows the suspended state;
                // it does not set closeFlag itself.
                default:
                    CTokenSource.Cancel();
                    CancelButton.IsEnabled = false;
                    ProgressBar.Visibility = Visibility.Collapsed;
                    ViewModel.ProgressRingVisibility = Visibility.Visible;
                    Label.Text = ResourceLoader.GetForViewIndependentUse().GetString("SuspendedProcessing");
                    break;
            }
        }


        private void ManualNamingBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Places the caret after the last character with nothing selected.
            ManualNamingBox.Select(ManualNamingBox.Text.Length, 0);
        }

        private void ManualNamingBox_LosingFocus(UIElement sender, Windows.UI.Xaml.Input.LosingFocusEventArgs args)
        {
            // Clears any selection by moving the caret to the start.
            ManualNamingBox.Select(0, 0);
        }
    }
}
