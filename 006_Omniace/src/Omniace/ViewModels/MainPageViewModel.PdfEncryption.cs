/*
 * Sends recorder commands from the main page and encrypts the exported PDF. Most methods build a
 * comma-separated parameter string and send it through MainControl.ComRACentral.SendCmdRet. The
 * recording methods call UpdateParameterFromGBM when the unit answers NAK, so the view's settings
 * are reloaded after a refused change. EncryptPdfFile builds a qpdf command that reads the
 * temporary PDF and writes the encrypted copy into the data folder. It sends that command by E33
 * in Standalone mode or by V01 otherwise, and reports success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.Devices.Enumeration;
using Windows.Graphics.Printing;
using Windows.Networking;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Unity;
using Prism.Windows.Mvvm;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using System.Collections.ObjectModel;
using Windows.Storage.Search;
using static Omniace.Models.SamplingTime;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public async Task SendCmdAnySpeedChange(AnySpeed anySpeed)
        {
            // This index is set before the check below, so it changes even when no command is
            // sent.
            PrinterDivSecSelectedIndex = 13;

            var recordParameter = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
            // The empty branch skips the send when USER sampling is already active with the same
            // value and unit. Any other combination sends S04.
            if (recordParameter.SamplingTime.Value == SamplingTimeSelect.USER &&
                anySpeed.SpeedValue == recordParameter.SamplingTime.AnySpeed.SpeedValue &&
                anySpeed.SpeedUnit == recordParameter.SamplingTime.AnySpeed.SpeedUnit) { }
            else
            {
                var cmdResult = await MainControl.ComRACentral.SendCmdRet(
                                CommandCode.S04, 
                                ",63,,,," + 
                                "1," // Num
                                + anySpeed.SpeedValue.ToString() + "," // AnySpeedValue
                                + ((int)anySpeed.SpeedUnit).ToString() // AnySpeedUnit
                                );
            }

            // The buttons are re-enabled whether or not S04 was sent, and its result is not
            // checked. The memory button stays enabled only in RandD control mode.
            PrinterBtnIsEnabled = true;
            SsdBtnIsEnabled = true;
            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
        }

        public async Task<CmdResult> SendCmdPrinterAnySpeedActive(bool active)
        {
            // The flag becomes 1 or 0 in the sixth comma-separated field. The other fields are
            // left empty.
            return await MainControl.ComRACentral.SendCmdRet(CommandCode.S04, ",,,,," + (active ? 1 : 0) + ",,");
        }


        public async Task SsdRecordBtnClicked()
        {
            if (SelectedRecordType == RecordType.SSD)
            {
                // InputDataType is sent as its integer value in the fourth field.
                var cmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.S03, ",,," + (int)(InputDataType));
                if (cmdResult.Ret == CmdResult.Result.NAK)
                {
                    UpdateParameterFromGBM();
                }
            }
        }


        public async Task MemoryRecordBtnClicked()
        {
            if (SelectedRecordType == RecordType.Memory)
            {
                // The last field is 1 when the trigger-sync button is checked and 0 otherwise.
                // Only that field differs between the two sends.
                var cmdResult = (TrigSyncBtnChecked) ? 
                    await MainControl.ComRACentral.SendCmdRet(CommandCode.S02, ",,,,,,,1") :
                    await MainControl.ComRACentral.SendCmdRet(CommandCode.S02, ",,,,,,,0");

                if (cmdResult.Ret == CmdResult.Result.NAK)
                {
                    UpdateParameterFromGBM();
                }

            }
        }

        /// <summary>
        /// A random owner password of letters and digits (it goes into a quoted command line, so no
        /// quote or space can occur); nobody is told it, it only locks the PDF's permissions.
        /// </summary>
        private static string GeneratePassword(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var password = new System.Text.StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                // GetInt32 picks an index from 0 up to 61 across the 62 characters. A length of 8
                // therefore makes 8 independent draws.
                password.Append(chars[System.Security.Cryptography.RandomNumberGenerator.GetInt32(chars.Length)]);
            }
            return password.ToString();
        }

        public async Task<bool> EncryptPdfFile()
        {
            string cmdParam = "";
            // A null name becomes empty, and double quotes are removed so the name cannot close
            // the quoted path early. For example, a"b becomes ab.
            var pdfFileName = (PdfOutput.PdfFileName ?? string.Empty).Replace("\"", string.Empty);
            if (PDFPassword)
            {
                // The password is generated fresh on each call and is not stored. Only the
                // encrypted file carries it.
                var password = GeneratePassword(Constant.PdfPasswordLength);

                cmdParam =
                    "--encrypt " +
                    "\"" + String.Empty + "\" " + // User password
                    "\"" + password + "\" " + // Owner password
                    "256 " +
                    "--print=full --modify=form --extract=y --accessibility=y -- \"" +
                    ApplicationData.Current.TemporaryFolder.Path + "\\" + Constant.PdfTempFileName + "\" " +
                    "\"" + DataFolder.Path + "\\" + Constant.PdfFolderName + "\\" + pdfFileName + Constant.PdfExtension + "\"";

            }
            else
            {
                // Without PDFPassword both passwords are empty, and modify is set to all instead
                // of form.
                cmdParam = 
                    "--encrypt \"\" \"\" 256 --print=full --extract=y --modify=all --accessibility=y -- \"" +
                    ApplicationData.Current.TemporaryFolder.Path + "\\" + Constant.PdfTempFileName + "\" " +
                    "\"" + DataFolder.Path + "\\" + Constant.PdfFolderName + "\\" + pdfFileName + Constant.PdfExtension + "\"";          
            }

            // In Standalone mode no send status exists, so this stays 0 and only the reply decides
            // the result.
            var sendResult = 0;

            CmdResult result;
            // Standalone mode asks the recorder unit to run the tool through E33. Other modes send V01
            // to a local viewer service on the loopback address and retry while it is busy.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                cmdParam = @"C:\Vendorco\RA\PDF\qpdf.exe " + cmdParam;
                var cmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.E33, cmdParam);
                result = cmdResult;
            }
            else
            {
                cmdParam = $"\"C:\\Program Files\\Vendorco\\RA3100\\PDF\\qpdf.exe\" " + cmdParam;

                // Item1 is the send status and Item2 is the unit's reply.
                var d = await MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Constant.ViewerCmdPortNumber, 
                                new System.Net.IPAddress(new byte[] { 127, 0, 0, 1 }), CommandCode.V01, cmdParam);
                sendResult = d.Item1;
                result = d.Item2;
            }


            // An error is logged for a negative status, a non-ACK reply or a non-empty reply
            // parameter.
            if (sendResult < 0 || result.Ret    != CmdResult.Result.ACK || !string.IsNullOrEmpty(result.Param))
            {
                await Omniace.Models.UIErrorFile.OutputText(
                        "Faild encrypt a PDF File." +
                        $":{sendResult} {result.CmdCode},{result.Ret},{result.Param}");
            }

            // Success needs an ACK, a status of exactly 0 and an empty reply parameter. A positive
            // status therefore returns false without being logged.
            return (result.Ret == CmdResult.Result.ACK && sendResult == 0 && string.IsNullOrEmpty(result.Param));
        }

        public async Task UpdateRecordDataFromFolders(bool forceExe)
        {
            // The second argument is true only in Viewer mode.
            await UpdateRecordDataInfos(forceExe, App.UIFMode.Mode == UIFMode.mode.Viewer ? true : false);
        }
    }
}
