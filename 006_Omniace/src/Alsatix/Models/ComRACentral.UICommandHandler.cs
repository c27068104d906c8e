/*
 * Handles one UI command that completes through an asynchronous callback, decodes it into a mode,
 * a sub-code, parameters and a command code, and replies on the socket with ACK or NAK. Only CMD
 * mode is acted on, with the sub-code choosing among four handlers; other modes or sub-codes get
 * no reply. ChangeDataFormat and DataProcessing share U01SendTokenSource: the first waits on it
 * for up to 10 s, and a failing DataProcessing cancels it to end that wait early.
 */
using Omniace.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Omniace.Models
{
    public partial class ComRACentral
    {
        #region delegate functions definition ////////////////////////////

        private async void OnCmdHandler(IAsyncResult asyncResult)
        {
            // Holds success, reply mode, error, text and number, in that order, as returned by
            // UiCmdHandleDataProcessing.
            var result = (false, UICommandMode.ACK, UICommandErr.None, "", 0);
            string[] paramArray = Array.Empty<string>();
            // Starts at 0, so a NAK sent because decoding threw carries command code 0.
            int CmdCode = 0;

            try
            {
                GetUiCommandResponse(asyncResult, out UICommandMode cmdMode, out UICommandErr errCode, out paramArray, out CmdCode);

                switch (cmdMode)
                {
                    case UICommandMode.CMD:
                        switch (errCode)
                        {
                            case UICommandErr.DataProcessing:
                                result = await UiCmdHandleDataProcessing(paramArray);
                                // On success the reply uses the mode chosen by the handler rather
                                // than a fixed ACK.
                                if (result.Item1)
                                {
                                    SendUICmdAck(socket, result.Item2, CmdCode, result.Item3, result.Item4, result.Item5);
                                }
                                else
                                {
                                    SendUICmdAck(socket, UICommandMode.NAK, CmdCode, result.Item3, result.Item4, result.Item5);

                                    // Cancelling releases a pending ChangeDataFormat wait, which
                                    // then sends its ACK at once instead of after the full 10 s.
                                    if (U01SendTokenSource != null)
                                    {
                                        U01SendTokenSource.Cancel();
                                    }
                                }
                                break;
                            case UICommandErr.ClearData:
                                UiCmdHandleClearData(paramArray);
                                SendUICmdAck(socket, UICommandMode.ACK, CmdCode, UICommandErr.None, "", 0);
                                break;
                            case UICommandErr.CalSipm:
                                await UiCmdHandleSipmOptimizeAsync(paramArray);
                                SendUICmdAck(socket, UICommandMode.ACK, CmdCode, UICommandErr.None, "", 0);
                                break;
                            case UICommandErr.ChangeDataFormat:
                                // Runs in the background so the callback returns without blocking;
                                // its exceptions are caught inside, since the outer catch cannot
                                // see them.
                                _ = Task.Run(async () =>
                                {
                                    try
                                    {
                                        MainPageViewModel.DataFormatChangedStatus = MainPageViewModel.UICommandChangedDataFormat(paramArray, MainPageViewModel);

                                        U01SendTokenSource = new CancellationTokenSource();
                                        using (CancellationTokenSource DoSubscribeFutureCts = U01SendTokenSource)
                                        {
                                            // Wait 10 s for Data Process task completed...
                                            CancellationToken barrier = U01SendTokenSource.Token;
                                            // Returns on cancellation or after 10000 ms; either
                                            // way the ACK below is sent.
                                            barrier.WaitHandle.WaitOne(10 * 1000);
                                        };

                                        // Cleared so a later DataProcessing failure finds null and
                                        // skips cancelling.
                                        U01SendTokenSource = null;
                                        SendUICmdAck(socket, UICommandMode.ACK, CmdCode, UICommandErr.None, "", 0);
                                    }
                                    catch (Exception)
                                    {
                                        SendUICmdAck(socket, UICommandMode.NAK, CmdCode, UICommandErr.FailExe, "", -1);
                                    }
                                });
                                break;
                        }
                        break;
                };
            }
            catch (Exception)
            {
                SendUICmdAck(socket, UICommandMode.NAK, CmdCode, UICommandErr.FailExe, "", -1);
            }
        }

        #endregion
    }
}
