/*
 * Runs four commands on the central communication object (E01 zero cancel, E24 TEDS loading, E22
 * BAL, E23 bridge) and reports failures in a dialog. Each Execute method returns at once unless
 * MainViewModel.GUIDisplayState is 0 and no command is running. Otherwise it sets ExecFlag,
 * subscribes a response handler and sends the command with argument "F,F". Each handler removes
 * itself on the UI dispatcher. On NAK it waits 200 ms and shows the channel error text only when
 * ResultType matches that command (1 to 4). Initialize must run first, because every path uses
 * MainViewModel and Dispatcher.
 */
using System;
using System.Text;
using Windows.Foundation;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;
using System.Threading.Tasks;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    /// <summary>
    /// UctlChSettingSlotAll用のViewModel
    /// </summary>
    public class UctlChSettingSlotAllViewModel:Prism.Windows.Mvvm.ViewModelBase
    {
        #region メンバ 
        /// <summary>
        /// Source of the display state, the ComRACentral sender and the RA3100 module result status
        /// that the handlers read.
        /// </summary>
        MainPageViewModel MainViewModel;
        #endregion
        /// <summary>
        /// UI dispatcher used to remove handlers and to construct dialogs on the UI thread.
        /// </summary>
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// One flag shared by all four commands, so only one of them can be started at a time; it
        /// is cleared both after the send is awaited and at the end of the response handler.
        /// </summary>
        private bool ExecFlag;


        /// <summary>
        /// Must be called before any Execute method; no null check is made later.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            MainViewModel = mainViewModel;
            Dispatcher = dispatcer;
        }


        #region ZeroCancel
        /// <summary>
        /// Async void, so the caller is not blocked. A nonzero GUIDisplayState or a command already
        /// in progress makes the call do nothing.
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            if (MainViewModel.GUIDisplayState != 0) return;
            if (ExecFlag)return;
            // Set before the first await so a second call arriving while the command is
            // outstanding returns at the check above.
            ExecFlag = true;

            await SendCmdExecZeroCancel();

            ExecFlag = false;
        }
        /// <summary>
        /// Subscribes before sending so the E01 response is not missed; the third argument is 300 *
        /// 1000 = 300000.
        /// </summary>
        public async Task SendCmdExecZeroCancel()
        {
            MainViewModel.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;
            await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E01, "F,F", 300 * 1000);
        }
        private async void ComRACentral_ComResE01Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // The handler removes itself, so each send gets one handled response; the removal is
            // awaited before the result is examined.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                MainViewModel.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            }));


            // Only a NAK leads to a dialog; any other result just clears ExecFlag.
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // The status checked below is read from RA3100 after this delay, not from the
                // event arguments.
                await Task.Delay(200);
                //ミニダイアログで異常報知
                if (MainViewModel.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 1)
                {
                    // Reached only when ResultType is 1, the value this handler ties to zero
                    // cancel; other values show nothing.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string str = "";
                    // Fills str through the ref parameter, starting from an empty string; the text
                    // becomes the dialog's detail.
                    MainViewModel.MainControl.
                        RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref str);
                    // The dialog control is created on the UI thread; dialogBox is assigned inside
                    // the lambda and only used after this await completes.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(MainViewModel);
                    });
                    // Title and message come from the "ZeroCancel_" and "Failed" resources; the
                    // await lasts until the dialog returns, and only then is the dialog disposed.
                    await dialogBox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Failed"), str);
                    dialogBox.Dispose();
                    dialogBox = null;
                    str = null;
                }
            }

            // Cleared here as well, so the flag drops whichever of this handler or
            // ExecuteZeroCancel finishes last.
            ExecFlag = false;
        }
        #endregion

        #region Tds Loading
        /// <summary>
        /// Same guard and flag pattern as zero cancel, for command E24.
        /// </summary>
        public async void ExecuteTEDSLoading()
        {
            if (MainViewModel.GUIDisplayState != 0) return;
            if (ExecFlag) return;
            ExecFlag = true;

            await SendCmdExecTEDSLoading();

            ExecFlag = false;
        }
        public async Task SendCmdExecTEDSLoading()
        {
            // Subscribe before sending E24 with the same argument and the same third argument.
            MainViewModel.MainControl.ComRACentral.ComResE24Recieved += ComRACentral_ComResE24Recieved;
            await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E24, "F,F", 300 * 1000);
        }
        private async void ComRACentral_ComResE24Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                MainViewModel.MainControl.ComRACentral.ComResE24Recieved -= ComRACentral_ComResE24Recieved;
            }));


            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                await Task.Delay(200);
                //ミニダイアログで異常報知
                if (MainViewModel.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 2)
                {
                    // Reached only when ResultType is 2, the value matched for TEDS loading.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string str = "";
                    MainViewModel.MainControl.
                        RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref str);
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(MainViewModel);
                    });
                    // Uses the "TEDSReading" and "FailedReadTEDS" resources for title and message.
                    await dialogBox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("TEDSReading"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedReadTEDS"), str);
                    dialogBox.Dispose();
                    dialogBox = null;
                    str = null;
                }
            }

            // Clears the shared flag after a response, whether or not a dialog was shown.
            ExecFlag = false;
        }
        #endregion

        #region BAL
        /// <summary>
        /// Same guard and flag pattern, for command E22.
        /// </summary>
        public async void ExecuteBAL()
        {
            if (MainViewModel.GUIDisplayState != 0) return;
            if (ExecFlag) return;
            ExecFlag = true;

            await SendCmdExecBAL();

            ExecFlag = false;
        }
        public async Task SendCmdExecBAL()
        {
            // Handler attached before E22 is sent; it removes itself when the response arrives.
            MainViewModel.MainControl.ComRACentral.ComResE22Recieved += ComRACentral_ComResE22Recieved;
            await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E22, "F,F", 300 * 1000);
        }
        private async void ComRACentral_ComResE22Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                MainViewModel.MainControl.ComRACentral.ComResE22Recieved -= ComRACentral_ComResE22Recieved;
            }));


            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                await Task.Delay(200);
                //ミニダイアログで異常報知
                if (MainViewModel.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 3)
                {
                    // Reached only when ResultType is 3, the value matched for BAL.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string str = "";
                    MainViewModel.MainControl.
                        RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref str);
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(MainViewModel);
                    });
                    // The title is the literal "BAL" rather than a resource string; the message
                    // uses "FailedExecute".
                    await dialogBox.ShowDialogAsync("BAL",Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedExecute"), str);
                    dialogBox.Dispose();
                    dialogBox = null;
                    str = null;
                }
            }

            // Clears the shared flag after a response, whether or not a dialog was shown.
            ExecFlag = false;
        }
        #endregion

        #region Bridge
        /// <summary>
        /// Same guard and flag pattern, for command E23.
        /// </summary>
        public async void ExecuteBridge()
        {
            if (MainViewModel.GUIDisplayState != 0) return;
            if (ExecFlag) return;
            ExecFlag = true;

            await SendCmdExecBridge();

            ExecFlag = false;
        }
        public async Task SendCmdExecBridge()
        {
            // Handler attached before E23 is sent; it removes itself when the response arrives.
            MainViewModel.MainControl.ComRACentral.ComResE23Recieved += ComRACentral_ComResE23Recieved;
            await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E23, "F,F", 300 * 1000);
        }
        private async void ComRACentral_ComResE23Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                MainViewModel.MainControl.ComRACentral.ComResE23Recieved -= ComRACentral_ComResE23Recieved;
            }));


            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                await Task.Delay(200);
                //ミニダイアログで異常報知
                if (MainViewModel.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 4)
                {
                    // Reached only when ResultType is 4, the value matched for bridge.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string str = "";
                    MainViewModel.MainControl.
                        RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref str);
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(MainViewModel);
                    });
                    // Uses the "Bridge_" and "ErrorHasBeenDetected" resources for title and
                    // message.
                    await dialogBox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Bridge_"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ErrorHasBeenDetected"), str);
                    dialogBox.Dispose();
                    dialogBox = null;
                    str = null;
                }
            }

            // Clears the shared flag after a response, whether or not a dialog was shown.
            ExecFlag = false;
        }
        #endregion
    }
}
