// Out of the build: the D22 case of ComRACentral.UICommandReceive's UI command switch (load replay data and CSV output),
// moved unchanged. Its handlers (MainPageViewModel.UICommands.Unsubscribed.cs) drive another product's sweep
// measurement, which exists nowhere here; without the case D22 is answered as an unknown command.
                                case UICommandCode.D22: //Execution Load Playback Data And CSV Output
                                    var paraD22 = cmdParam.Split(',');
                                    (var isOKD22, var cmdModeD22, var cmdErrD22, var cmdStrD22, var cmdErrChIdD22) = await MainPageViewModel.UICommandLoadSaiseiAndCsvOutputCheck(paraD22, MainPageViewModel);
                                    if (isOKD22)
                                    {
                                        try
                                        {
                                            (isOKD22, cmdModeD22, cmdErrD22, cmdStrD22, cmdErrChIdD22) = await MainPageViewModel.UICommandLoadSaiseiAndCsvOutput(paraD22, MainPageViewModel, Dispatcher);
                                            if (isOKD22)
                                            {
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                            }
                                            else
                                            {
                                                SendUICmdAck(socket, cmdModeD22, uiCmdCode, cmdErrD22, cmdStrD22, cmdErrChIdD22);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The NAK is sent first and then the error is logged,
                                            // so the reply does not wait on the file write.
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            await UIErrorFile.OutputText(ex.Message + Environment.NewLine + ex.StackTrace);
                                        }
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdModeD22, uiCmdCode, cmdErrD22, cmdStrD22, cmdErrChIdD22);
                                    }
                                    break;
