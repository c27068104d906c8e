/*
 * Receives text commands from a UI client over a socket, one asynchronous receive at a time. It
 * parses a command code and comma-separated parameters from each delimited line and runs the
 * matching settings read, settings write or action on the view models and device model. Every
 * outcome is answered through SendUICmdAck as an ACK or a NAK. While the connection stays open,
 * each callback posts the next receive only after the current handler has finished, so commands on
 * one socket are handled one after another. U01 is the exception: it replies later from a
 * background task. State shared across callbacks is UICmdRevBuffer, UICmdBuffer,
 * UICmdbufWritePoint, U01SendTokenSource and PrintingAsyncLock.
 */
using MathNet.Numerics.LinearAlgebra.Double.Solvers;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.IO.Compression;
using UwpGBM;
using System.Net.Sockets;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Microsoft.Graphics.Canvas;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Core;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Text;
using Omniace.Modules;
using System.Threading.Tasks;
using Windows.Web.AtomPub;
using Windows.System.Threading;
using static Omniace.Models.Constant;
using static Omniace.Models.Constant.GBMStructure;
using static Omniace.Models.RA3100Structure;
using Prism.Unity.Windows;
using Unity;
using MathNet.Numerics.LinearAlgebra.Double;
using Windows.UI.StartScreen;
using Windows.Web.Http;
using static Omniace.Models.ComRACentral;
using System.Runtime.InteropServices;

namespace Omniace.Models
{
    public partial class ComRACentral
    {
        /// <summary>
        /// Completes one asynchronous receive on the UI command socket. It then either handles the
        /// first delimited command in the received chunk or, when no delimiter arrived, only posts
        /// the next receive. Every handler is awaited before the finally block below posts
        /// BeginReceive again, so a second command from the same client is not read until the first
        /// one has been answered. The method is async void, so nothing it throws returns to a
        /// caller; all work after EndReceive sits inside try blocks.
        /// </summary>
        async void UICmdReceiveCallback(IAsyncResult asyncResult)
        {
            // -1 is only an initial value. EndReceive overwrites it, and the early return on
            // failure means the -1 itself is never read.
            int byteLen = -1;
            string cmdStr;
            int pos;

            // The socket travels in AsyncState. Every BeginReceive below passes the same socket as
            // its state, so the chain of callbacks keeps serving one connection.
            Socket socket = asyncResult.AsyncState as Socket;

            try
            {
                // EndReceive returns 0 when the peer has closed the connection. In that case
                // the socket is released and the receive is not re-armed.
                byteLen = socket.EndReceive(asyncResult);
            }
            catch (Exception)
            {
                // A failed EndReceive, for example after the socket was closed or reset, ends the
                // receive loop for this connection. No new BeginReceive is posted, and the socket
                // is not disposed here.
                return;
            }
            if (byteLen == 0)
            {
                socket.Dispose();
                return;
            }

            // Only the bytes of this receive are decoded. The parser below works on this string
            // alone, so a command is recognised only when its delimiter lies in the same chunk as
            // the command text.
            cmdStr = Encoding.UTF8.GetString(UICmdRevBuffer, 0, byteLen);

            // The raw bytes are also appended to UICmdBuffer at UICmdbufWritePoint. If the write
            // point is negative or the chunk would run past the end, writing restarts at 0.
            // Example: buffer length 1024, write point 1000, 50 new bytes. Since 50 > 24, the
            // point resets and the bytes land at 0..49.
            if (UICmdbufWritePoint < 0 || byteLen > UICmdBuffer.Length - UICmdbufWritePoint)
            {
                UICmdbufWritePoint = 0;
            }
            // copyLen caps the copy at the buffer length, so a single receive larger than
            // UICmdBuffer cannot make Array.Copy run past its end; after the reset above, 0 +
            // copyLen always fits. The write point advances by the bytes copied. It keeps growing
            // across chunks that contain no delimiter, because only the finally below clears it.
            int copyLen = Math.Min(byteLen, UICmdBuffer.Length);
            Array.Copy(UICmdRevBuffer, 0, UICmdBuffer, UICmdbufWritePoint, copyLen);
            UICmdbufWritePoint += copyLen;

            // The delimiter position in the decoded chunk picks the path. If it is found, one
            // command is parsed and run, then the finally re-arms the socket. If it is not found,
            // control skips straight to the BeginReceive at the end of the method.
            pos = cmdStr.IndexOf(Delimiter);
            if (pos >= 0)
            {
                try
                {
                    UICommandCode uiCmdCode;
                    string cmdField;

                    // When pos is below 3, nothing is parsed and no reply is sent. The finally
                    // still re-arms the socket and clears the write point, so a line that short is
                    // dropped without an answer. Every code handled in the switch is three
                    // characters long, for example S30, I09 or E13.
                    if (pos >= 3)//[cmdcode][delimiter]が最低限必要
                    {
                        // Only the text before the first delimiter is kept, then trimmed. Any
                        // bytes after that delimiter in the same chunk are discarded. Example: if
                        // one chunk holds "S30 1,2", the delimiter and then "S31 ...", only "S30
                        // 1,2" is handled.
                        cmdStr = cmdStr.Substring(0, pos).Trim();

                        // The command field is the text up to the first space. With no space, the
                        // whole trimmed line is the field, for example "E30" or "S44?".
                        if (cmdStr.IndexOf(' ') >= 0)
                        {
                            cmdField = cmdStr.Substring(0, cmdStr.IndexOf(' '));
                        }
                        else
                        {
                            cmdField = cmdStr;
                        }
                        // Query forms arrive with "?" and map to enum members ending in Q, so
                        // "S30?" becomes "S30Q". Every "?" in the field is replaced, not only a
                        // trailing one.
                        cmdField = cmdField.Replace("?", "Q");
                        // This Enum.Parse overload is case-sensitive, so "s30" throws and ends in
                        // the HAD/UnknownCmd NAK of the outermost catch. A purely numeric field is
                        // accepted by Enum.Parse as an underlying value; if it matches no case
                        // below, it gets the default NAK.
                        uiCmdCode = (UICommandCode)Enum.Parse(typeof(UICommandCode), cmdField);

                        // Parameters are everything after the first space, trimmed, or empty when
                        // the line has no space. Example: "S32 1, 2" gives cmdParam "1, 2". Set
                        // handlers split that on commas without trimming and receive "1" and " 2",
                        // while the Q handlers trim each piece. Splitting an empty cmdParam yields
                        // one empty string, so index 0 of the array always exists.
                        var cmdParam = "";
                        // After the Trim above, a space can never sit at index 0, so this test
                        // only asks whether the line contains a space at all.
                        if (cmdStr.IndexOf(' ') >= 1)
                        {
                            cmdParam = cmdStr.Substring(cmdStr.IndexOf(' '), cmdStr.Length - cmdStr.IndexOf(' ')).Trim();
                        }

                        // The GBM check handler is invoked directly with a null sender and null
                        // arguments, then the measure-state transition and the print-enable state
                        // are awaited. All of this happens before any check method runs. These
                        // calls run only for codes that Enum.Parse accepted. Their exceptions
                        // bypass the inner catch and reach the HAD NAK handler.
                        GBMCheckTimer_Elapsed(null, null);
                        await MainPageViewModel.ProcTransitionMeasureState();
                        await MainPageViewModel.UpdatePrintEnable();

                        // This is the inner guard. Anything thrown by a check method, a query
                        // getter or a call outside the per-case try blocks lands in its catch,
                        // which sends a NAK with -2 and writes an error-file entry. uiCmdCode is
                        // already known at that point, so the NAK names the real command.
                        try
                        {
                            switch (uiCmdCode)
                            {
                                // Set commands share one shape. A check returns (isOK, mode, err,
                                // text, channel id). On success the setter is awaited, then an ACK
                                // with empty text and 0 follows. If the setter throws, a NAK with
                                // FailExe and -1 is sent. If the check fails, its own mode, error,
                                // text and id are sent back unchanged.
                                case UICommandCode.S30: //Set Channel Display Setting
                                    var paraS30 = cmdParam.Split(',');
                                    (var isOK, var cmdMode, var cmdErr, var cmdStr2, var cmdErrChId) = Channel.UICommandChDisplaySettingCheck(paraS30, rA3100, MainPageViewModel);
                                    if (isOK)
                                    {
                                        try
                                        {
                                            await Channel.UICommandChDisplaySetting(paraS30, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            // Breaking inside the catch leaves the switch before
                                            // the ACK line, so exactly one reply goes out for the
                                            // command.
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode, uiCmdCode, cmdErr, cmdStr2, cmdErrChId);
                                    }
                                    break;
                                // Query shape: the parameters are split and trimmed, the getter
                                // builds the whole reply as (mode, err, text, channel id), and
                                // that tuple is forwarded to SendUICmdAck as it is. A getter
                                // exception is not caught in the case itself and becomes the -2
                                // NAK of the inner guard.
                                case UICommandCode.S30Q: //Get  Channel Display Setting
                                    var paraS30Q = cmdParam.Split(',');
                                    paraS30Q = paraS30Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode30Q, var cmdErr30Q, var cmdStr30Q, var cmdErrChId30Q) = Channel.UIGetCommandChDisplaySetting(paraS30Q, rA3100);
                                    SendUICmdAck(socket, cmdMode30Q, uiCmdCode, cmdErr30Q, cmdStr30Q, cmdErrChId30Q);
                                    break;
                                case UICommandCode.S31: //Set Module RA30-105 Channel Setting
                                    var paraS31 = cmdParam.Split(',');
                                    (var isOK31, var cmdMode31, var cmdErr31, var cmdStr31, var cmdErrChId31) = ModuleRA30_105Channel.UICommandSettingCheck(paraS31, rA3100, MainPageViewModel);
                                    if (isOK31)
                                    {
                                        try
                                        {
                                            await ModuleRA30_105Channel.UICommandSettingRA30_105(paraS31, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode31, uiCmdCode, cmdErr31, cmdStr31, cmdErrChId31);
                                    }
                                    break;
                                case UICommandCode.S31Q: //Get  Module RA30-105 Channel Setting
                                    var paraS31Q = cmdParam.Split(',');
                                    paraS31Q = paraS31Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode31Q, var cmdErr31Q, var cmdStr31Q, var cmdErrChId31Q) = ModuleRA30_105Channel.UIGetCommandSetting(paraS31Q, rA3100);
                                    SendUICmdAck(socket, cmdMode31Q, uiCmdCode, cmdErr31Q, cmdStr31Q, cmdErrChId31Q);
                                    break;
                                // Unlike S30, the conversion check receives only the parameters
                                // and rA3100, not MainPageViewModel. The apply step still receives
                                // the dispatcher and the view model.
                                case UICommandCode.S32: //Set Channel Conversion Setting
                                    var paraS32 = cmdParam.Split(',');
                                    (var isOK32, var cmdMode32, var cmdErr32, var cmdStr32, var cmdErrChId32) = Channel.UICommandChConversionSettingCheck(paraS32, rA3100);
                                    if (isOK32)
                                    {
                                        try
                                        {
                                            await Channel.UICommandChConversionSetting(paraS32, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode32, uiCmdCode, cmdErr32, cmdStr32, cmdErrChId32);
                                    }
                                    break;
                                case UICommandCode.S32Q: //Get  Channel Conversion Setting
                                    var paraS32Q = cmdParam.Split(',');
                                    paraS32Q = paraS32Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode32Q, var cmdErr32Q, var cmdStr32Q, var cmdErrChId32Q) = Channel.UIGetCommandChConversionSetting(paraS32Q, rA3100);
                                    SendUICmdAck(socket, cmdMode32Q, uiCmdCode, cmdErr32Q, cmdStr32Q, cmdErrChId32Q);
                                    break;
                                // The unit-list check, setter and getter are called unqualified,
                                // so they resolve to members reachable from ComRACentral itself
                                // rather than through Channel or the view model.
                                case UICommandCode.S33: //Set Unit List
                                    var paraS33 = cmdParam.Split(',');
                                    (var isOK33, var cmdMode33, var cmdErr33, var cmdStr33, var cmdErrChId33) = UICommandUnitListCheck(paraS33, rA3100);
                                    if (isOK33)
                                    {
                                        try
                                        {
                                            await UICommandUnitList(paraS33, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode33, uiCmdCode, cmdErr33, cmdStr33, cmdErrChId33);
                                    }
                                    break;
                                case UICommandCode.S33Q: //Get  Unit List
                                    var paraS33Q = cmdParam.Split(',');
                                    paraS33Q = paraS33Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode33Q, var cmdErr33Q, var cmdStr33Q, var cmdErrChId33Q) = UIGetCommandUnitList(paraS33Q, rA3100);
                                    SendUICmdAck(socket, cmdMode33Q, uiCmdCode, cmdErr33Q, cmdStr33Q, cmdErrChId33Q);
                                    break;
                                case UICommandCode.S34: //Set Record Name
                                    var paraS34 = cmdParam.Split(',');
                                    (var isOK34, var cmdMode34, var cmdErr34, var cmdStr34, var cmdErrChId34) = UICommandRecordNameSettingCheck(paraS34, rA3100);
                                    if (isOK34)
                                    {
                                        try
                                        {
                                            // The record-name setter also receives
                                            // UctlSettingKirokuViewModel. It is the only case in
                                            // this switch that passes that second view model.
                                            await UICommandRecordNameSetting(paraS34, rA3100, Dispatcher, MainPageViewModel, UctlSettingKirokuViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode34, uiCmdCode, cmdErr34, cmdStr34, cmdErrChId34);
                                    }
                                    break;
                                case UICommandCode.S34Q: //Get  Record Name
                                    var paraS34Q = cmdParam.Split(',');
                                    paraS34Q = paraS34Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode34Q, var cmdErr34Q, var cmdStr34Q, var cmdErrChId34Q) = UIGetCommandRecordNameSetting(paraS34Q, rA3100);
                                    SendUICmdAck(socket, cmdMode34Q, uiCmdCode, cmdErr34Q, cmdStr34Q, cmdErrChId34Q);
                                    break;
                                case UICommandCode.S35: // Set Thumbnail Display Start Position
                                    var paraS35 = cmdParam.Split(',');
                                    (var isOK35, var cmdMode35, var cmdErr35, var cmdStr35, var cmdErrChId35) = MainPageViewModel.UICommandThumbnailSettingCheck(paraS35);
                                    if (isOK35)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UIFThumbnailTask(paraS35);
                                        }
                                        catch
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode35, uiCmdCode, cmdErr35, cmdStr35, cmdErrChId35);
                                    }
                                    break;
                                case UICommandCode.S35Q: //Get  Thumbnail Display Start Position
                                    var paraS35Q = cmdParam.Split(',');
                                    paraS35Q = paraS35Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode35Q, var cmdErr35Q, var cmdStr35Q, var cmdErrChId35Q) = MainPageViewModel.UIGetCommandThumbnailSetting(paraS35Q);
                                    SendUICmdAck(socket, cmdMode35Q, uiCmdCode, cmdErr35Q, cmdStr35Q, cmdErrChId35Q);
                                    break;
                                case UICommandCode.S36: // Set Print Setting
                                    var paraS36 = cmdParam.Split(',');
                                    (var isOK36, var cmdMode36, var cmdErr36, var cmdStr36, var cmdErrChId36) = MainPageViewModel.UICommandPrintSettingCheck(paraS36, rA3100);
                                    if (isOK36)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UICommandPrintSetting(paraS36, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode36, uiCmdCode, cmdErr36, cmdStr36, cmdErrChId36);
                                    }
                                    break;
                                case UICommandCode.S36Q: //Get  Print Setting
                                    var paraS36Q = cmdParam.Split(',');
                                    paraS36Q = paraS36Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode36Q, var cmdErr36Q, var cmdStr36Q, var cmdErrChId36Q) = MainPageViewModel.UIGetCommandPrintSetting(paraS36Q, rA3100, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode36Q, uiCmdCode, cmdErr36Q, cmdStr36Q, cmdErrChId36Q);
                                    break;
                                case UICommandCode.S37: // Set Annotation Text
                                    var paraS37 = cmdParam.Split(',');
                                    (var isOK37, var cmdMode37, var cmdErr37, var cmdStr37, var cmdErrChId37) = MainPageViewModel.UICommandAnnotationTextSettingCheck(paraS37, rA3100);
                                    if (isOK37)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UIFMsgThumbnailTask(paraS37, MainPageViewModel, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode37, uiCmdCode, cmdErr37, cmdStr37, cmdErrChId37);
                                    }
                                    break;
                                case UICommandCode.S37Q: //Get  Annotation Text
                                    var paraS37Q = cmdParam.Split(',');
                                    paraS37Q = paraS37Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode37Q, var cmdErr37Q, var cmdStr37Q, var cmdErrChId37Q) = MainPageViewModel.UIGetCommandAnnotationTextSetting(paraS37Q, rA3100, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode37Q, uiCmdCode, cmdErr37Q, cmdStr37Q, cmdErrChId37Q);
                                    break;
                                case UICommandCode.S39: // Set YT Display
                                    var paraS39 = cmdParam.Split(',');
                                    (var isOK39, var cmdMode39, var cmdErr39, var cmdStr39, var cmdErrChId39) = MainPageViewModel.UICommandYtDisplaySettingCheck(paraS39, rA3100);
                                    if (isOK39)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UICommandYtDisplaySetting(paraS39, rA3100, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode39, uiCmdCode, cmdErr39, cmdStr39, cmdErrChId39);
                                    }
                                    break;
                                case UICommandCode.S39Q: //Get  YT Display
                                    var paraS39Q = cmdParam.Split(',');
                                    paraS39Q = paraS39Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode39Q, var cmdErr39Q, var cmdStr39Q, var cmdErrChId39Q) = MainPageViewModel.UIGetCommandYtDisplaySetting(paraS39Q, rA3100, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode39Q, uiCmdCode, cmdErr39Q, cmdStr39Q, cmdErrChId39Q);
                                    break;
                                case UICommandCode.S40: //Set XYRecordingSpeedSet
                                    var paraS40 = cmdParam.Split(',');
                                    (var isOK40, var cmdMode40, var cmdErr40, var cmdStr40, var cmdErrChId40) = MainPageViewModel.XyBase.UICommandSettingCheck(paraS40);
                                    if (isOK40)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.XyBase.UICommandSetting(paraS40);
                                        }
                                        catch
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode40, uiCmdCode, cmdErr40, cmdStr40, cmdErrChId40);
                                    }
                                    break;
                                case UICommandCode.S40Q: //Get  XYRecordingSpeedSet
                                    var paraS40Q = cmdParam.Split(',');
                                    paraS40Q = paraS40Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode40Q, var cmdErr40Q, var cmdStr40Q, var cmdErrChId40Q) = MainPageViewModel.XyBase.UIGetCommandSetting(paraS40Q);
                                    SendUICmdAck(socket, cmdMode40Q, uiCmdCode, cmdErr40Q, cmdStr40Q, cmdErrChId40Q);
                                    break;
                                case UICommandCode.S41: //Set XYChannelSet
                                    var paraS41 = cmdParam.Split(',');
                                    (var isOK41, var cmdMode41, var cmdErr41, var cmdStr41, var cmdErrChId41) = MainPageViewModel.XyBase.UICommandChannelSettingCheck(paraS41);
                                    if (isOK41)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.XyBase.UICommandChannelSetting(paraS41);
                                        }
                                        catch
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode41, uiCmdCode, cmdErr41, cmdStr41, cmdErrChId41);
                                    }
                                    break;
                                case UICommandCode.S41Q: //Get XYChannelSet
                                    var paraS41Q = cmdParam.Split(',');
                                    paraS41Q = paraS41Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode41Q, var cmdErr41Q, var cmdStr41Q, var cmdErrChId41Q) = MainPageViewModel.XyBase.UIGetCommandChannelSetting(paraS41Q);
                                    SendUICmdAck(socket, cmdMode41Q, uiCmdCode, cmdErr41Q, cmdStr41Q, cmdErrChId41Q);
                                    break;
                                case UICommandCode.S42: //Set FFT Setting
                                    var paraS42 = cmdParam.Split(',');
                                    (var isOK42, var cmdMode42, var cmdErr42, var cmdStr42, var cmdErrChId42) = MainPageViewModel.FFT.UICommandSettingCheck(paraS42);
                                    if (isOK42)
                                    {
                                        try
                                        {
                                            // After a passing check, S42 runs
                                            // FFT.GetSamplingDataMonitor with the parameters.
                                            // Whether that call completes or throws alone decides
                                            // between ACK and NAK.
                                            await MainPageViewModel.FFT.GetSamplingDataMonitor(paraS42);
                                        }
                                        catch
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode42, uiCmdCode, cmdErr42, cmdStr42, cmdErrChId42);
                                    }
                                    break;
                                case UICommandCode.S42Q: //Get FFT Setting
                                    var paraS42Q = cmdParam.Split(',');
                                    paraS42Q = paraS42Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode42Q, var cmdErr42Q, var cmdStr42Q, var cmdErrChId42Q) = MainPageViewModel.FFT.UIGetCommandSetting(paraS42Q);
                                    SendUICmdAck(socket, cmdMode42Q, uiCmdCode, cmdErr42Q, cmdStr42Q, cmdErrChId42Q);
                                    break;
                                case UICommandCode.S43: //Set Graph Setting
                                    var paraS43 = cmdParam.Split(',');
                                    (var isOK43, var cmdMode43, var cmdErr43, var cmdStr43, var cmdErrChId43) = MainPageViewModel.GraphSetting_Monitor.UICommandGraphSettingCheck(paraS43);
                                    if (isOK43)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.GraphSetting_Monitor.UICommandGraphSetting(paraS43, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode43, uiCmdCode, cmdErr43, cmdStr43, cmdErrChId43);
                                    }
                                    break;
                                case UICommandCode.S43Q: //Get Graph Setting
                                    var paraS43Q = cmdParam.Split(',');
                                    paraS43Q = paraS43Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode43Q, var cmdErr43Q, var cmdStr43Q, var cmdErrChId43Q) = MainPageViewModel.GraphSetting_Monitor.UIGetCommandGraphSetting(paraS43Q);
                                    SendUICmdAck(socket, cmdMode43Q, uiCmdCode, cmdErr43Q, cmdStr43Q, cmdErrChId43Q);
                                    break;
                                case UICommandCode.S44: //Set Feed Setting
                                    var paraS44 = cmdParam.Split(',');
                                    (var isOK44, var cmdMode44, var cmdErr44, var cmdStr44, var cmdErrChId44) = MainPageViewModel.UICommandFeedSettingCheck(paraS44);
                                    if (isOK44)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UICommandFeedSetting(paraS44, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode44, uiCmdCode, cmdErr44, cmdStr44, cmdErrChId44);
                                    }
                                    break;
                                case UICommandCode.S44Q: //Get Feed Setting
                                    // S44Q reads no parameters. Whenever the getter returns, its
                                    // feed-setting string is sent as an ACK with -1 as the last
                                    // value, instead of the 0 that other ACKs use.
                                    var cmdStr44Q = MainPageViewModel.UIGetCommandFeedSetting(MainPageViewModel);
                                    SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, cmdStr44Q, -1);
                                    break;
                                case UICommandCode.S45: //Set RecordInfo.XmlFile Setting
                                    var paraS45 = cmdParam.Split(',');
                                    (var isOK45, var cmdMode45, var cmdErr45, var cmdStr45, var cmdErrChId45) = MainPageViewModel.UICommandRecordInfoXmlFileSettingCheck(paraS45);
                                    if (isOK45)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UICommandRecordInfoXmlFileSetting(paraS45, Dispatcher, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode45, uiCmdCode, cmdErr45, cmdStr45, cmdErrChId45);
                                    }
                                    break;
                                case UICommandCode.S45Q: //Get RecordInfo.XmlFile Setting
                                    var paraS45Q = cmdParam.Split(',');
                                    paraS45Q = paraS45Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode45Q, var cmdErr45Q, var cmdStr45Q, var cmdErrChId45Q) = MainPageViewModel.UIGetCommandRecordInfoXmlFileSetting(paraS45Q, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode45Q, uiCmdCode, cmdErr45Q, cmdStr45Q, cmdErrChId45Q);
                                    break;
                                case UICommandCode.S46: //Set Division Number
                                    var paraS46 = cmdParam.Split(',');
                                    (var isOK46, var cmdMode46, var cmdErr46, var cmdStr46, var cmdErrChId46) = MainPageViewModel.GraphSetting_Monitor.UICommandDivisionNumberSettingCheck(paraS46);
                                    if (isOK46)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.GraphSetting_Monitor.UICommandDivisionNumberSetting(paraS46, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode46, uiCmdCode, cmdErr46, cmdStr46, cmdErrChId46);
                                    }
                                    break;
                                case UICommandCode.S46Q: //Get Division Number
                                    var paraS46Q = cmdParam.Split(',');
                                    paraS46Q = paraS46Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode46Q, var cmdErr46Q, var cmdStr46Q, var cmdErrChId46Q) = MainPageViewModel.GraphSetting_Monitor.UIGetCommandDivisionNumberSetting(paraS46Q);
                                    SendUICmdAck(socket, cmdMode46Q, uiCmdCode, cmdErr46Q, cmdStr46Q, cmdErrChId46Q);
                                    break;
                                case UICommandCode.S48: //Set Control Mode
                                    var paraS48 = cmdParam.Split(',');
                                    (var isOK48, var cmdMode48, var cmdErr48, var cmdStr48, var cmdErrChId48) = MainPageViewModel.UICommandControlModeCheck(paraS48, MainPageViewModel);
                                    if (isOK48)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.UIFCommandControlModeTask(paraS48, MainPageViewModel);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode48, uiCmdCode, cmdErr48, cmdStr48, cmdErrChId48);
                                    }
                                    break;
                                case UICommandCode.S50: //Set Data Transfer Setting
                                    var paraS50 = cmdParam.Split(',');
                                    (var isOK50, var cmdMode50, var cmdErr50, var cmdStr50, var cmdErrChId50) = MainPageViewModel.UICommandDataTransferSettingCheck(paraS50, MainPageViewModel);
                                    if (isOK50)
                                    {
                                        try
                                        {
                                            (isOK50, cmdMode50, cmdErr50, cmdStr50, cmdErrChId50) = await MainPageViewModel.UICommandDataTransferSetting(paraS50, MainPageViewModel, Dispatcher);
                                            // The data-transfer setter reports its own result. A
                                            // false isOK sends that tuple instead of the ACK,
                                            // which gives three outcomes: check failure, failure
                                            // reported by the setter, or success.
                                            if (!isOK50)
                                            {
                                                SendUICmdAck(socket, cmdMode50, uiCmdCode, cmdErr50, cmdStr50, cmdErrChId50);
                                                break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode50, uiCmdCode, cmdErr50, cmdStr50, cmdErrChId50);
                                    }
                                    break;
                                case UICommandCode.S50Q: //Get Data Transfer Setting
                                    var paraS50Q = cmdParam.Split(',');
                                    paraS50Q = paraS50Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode50Q, var cmdErr50Q, var cmdStr50Q, var cmdErrChId50Q) = MainPageViewModel.UIGetCommandDataTransferSetting(paraS50Q, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode50Q, uiCmdCode, cmdErr50Q, cmdStr50Q, cmdErrChId50Q);
                                    break;
                                case UICommandCode.S52: //Set CSV Format
                                    var paraS52 = cmdParam.Split(',');
                                    (var isOK52, var cmdMode52, var cmdErr52, var cmdStr52, var cmdErrChId52) = CsvOutput.UICommandFormatSettingCheck(paraS52, MainPageViewModel);
                                    if (isOK52)
                                    {
                                        try
                                        {
                                            (isOK52, cmdMode52, cmdErr52, cmdStr52, cmdErrChId52) = await CsvOutput.UICommandFormatSetting(paraS52, MainPageViewModel, Dispatcher);
                                            // The CSV size parameter is rewritten from the new
                                            // format before the setter's result is inspected. It
                                            // is therefore updated even when the setter reports
                                            // failure. An exception from the size calculation
                                            // takes the FailExe NAK path.
                                            WriteUIFParameter(GBMUIFParameter.CSVSize, (long)MainPageViewModel.CsvOutput.GetCsvFileSizeForAfterRecord());
                                            if (!isOK52)
                                            {
                                                SendUICmdAck(socket, cmdMode52, uiCmdCode, cmdErr52, cmdStr52, cmdErrChId52);
                                                break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode52, uiCmdCode, cmdErr52, cmdStr52, cmdErrChId52);
                                    }
                                    break;
                                case UICommandCode.S52Q: //Get CSV Format
                                    var paraS52Q = cmdParam.Split(',');
                                    paraS52Q = paraS52Q.Select(i => i.Trim()).ToArray();
                                    (var cmdMode52Q, var cmdErr52Q, var cmdStr52Q, var cmdErrChId52Q) = CsvOutput.UIGetCommandFormatSetting(paraS52Q, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode52Q, uiCmdCode, cmdErr52Q, cmdStr52Q, cmdErrChId52Q);
                                    break;
                                case UICommandCode.S56: //Set FTP Server
                                    int resultIcf75FtpUpload = 0;

                                    var paraS56 = cmdParam.Split(',');
                                    (var isOK56, var cmdMode56, var cmdErr56, var cmdStr56, var cmdErrChId56) = MainPageViewModel.UICommandFtpServerSettingCheck(paraS56);
                                    if (isOK56)
                                    {
                                        try
                                        {
                                            resultIcf75FtpUpload = await MainPageViewModel.CommandSettingFtpServerProcess(paraS56, MainPageViewModel, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        // The FTP setter returns an integer status. 0 gives an
                                        // ACK. Any other value gives the same FailExe NAK with -1
                                        // that an exception would.
                                        if (resultIcf75FtpUpload == 0)
                                        {
                                            SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                        }
                                        else
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                        }
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode56, uiCmdCode, cmdErr56, cmdStr56, cmdErrChId56);
                                    }
                                    break;
                                case UICommandCode.S56Q: //Get FTP Server Setting
                                    // Unlike the other queries, S56Q passes the split parameters
                                    // to its getter without trimming them.
                                    var paraS56Q = cmdParam.Split(',');
                                    (var cmdMode56Q, var cmdErr56Q, var cmdStr56Q, var cmdErrChId56Q) = MainPageViewModel.UICommandGetFtpServerSetting(paraS56Q, MainPageViewModel);
                                    SendUICmdAck(socket, cmdMode56Q, uiCmdCode, cmdErr56Q, cmdStr56Q, cmdErrChId56Q);
                                    break;
                                case UICommandCode.I09: //Get Coefficient To Physical
                                    var paraI09 = cmdParam.Split(',');
                                    (var isOKI09, var cmdModeI09, var cmdErrI09, var cmdStrI09, var cmdErrChIdI09) = MainPageViewModel.UICommandGetCoefficientToPhysicalCheck(paraI09, rA3100, MainPageViewModel);
                                    // I09 uses the check-then-run shape. The successful run
                                    // returns text, and that text is sent inside the ACK instead
                                    // of an empty string.
                                    if (isOKI09)
                                    {
                                        string cmdStr09;
                                        try
                                        {
                                            cmdStr09 = await MainPageViewModel.UICommandGetCoefficientToPhysical(paraI09, rA3100);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, cmdStr09, 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdModeI09, uiCmdCode, cmdErrI09, cmdStrI09, cmdErrChIdI09);
                                    }
                                    break;
                                case UICommandCode.I10: // Get current Record Folder Count, CSV Items
                                    // Two cached values are read without a check step: the record
                                    // folder count from the status sample and the CSV item count
                                    // from the UIF parameter sample. They are joined by a comma,
                                    // so 12 and 5 give "12,5". Any parameters after the code are
                                    // ignored.
                                    SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None,
                                                  $"{gBMStatusSampleData.dVal[GBMStructure.GBMStatus.RecordFolderCount]},{gBMRAUIFsParameterSampleData.dVal[GBMStructure.GBMUIFParameter.CSVItems]}", 0);
                                    break;
                                case UICommandCode.I11: // Get Sample Data Send Status
                                    // No parameters are read. The reply text is whatever the send
                                    // status's ToString() returns.
                                    SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, MainPageViewModel.SampleDataSend.Status.ToString(), 0);
                                    break;
                                case UICommandCode.E13: //Excution Reset Remaining amount of paper
                                    var paraE13Q = cmdParam.Split(',');
                                    (var isOK13Q, var cmdMode13Q, var cmdErr13Q, var cmdStr13Q, var cmdErrChId13Q) = MainPageViewModel.UICommandResetPaperRemainingCheck(paraE13Q, rA3100);
                                    if (isOK13Q)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.ComCommandPaperSetting(paraE13Q, MainPageViewModel, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode13Q, uiCmdCode, cmdErr13Q, cmdStr13Q, cmdErrChId13Q);
                                    }
                                    break;
                                case UICommandCode.E15: //Execution Feed
                                    int resultE15 = 0;
                                    // The whole E15 sequence runs while PrintingAsyncLock is held:
                                    // check, feed and reply. It cannot overlap other holders of
                                    // that lock. Disposing the object returned by LockAsync at the
                                    // end of the using releases the lock, and this also happens on
                                    // the early return below.
                                    using (await PrintingAsyncLock.LockAsync())
                                    {
                                        var paraE15 = cmdParam.Split(',');
                                        (var isOK15, var cmdMode15, var cmdErr15, var cmdStr15, var cmdErrChId15) = MainPageViewModel.UICommandFeedCheck(paraE15, MainPageViewModel);
                                        if (isOK15)
                                        {
                                            try
                                            {
                                                // MakeTextFeedingTask returns a length. A positive
                                                // value is echoed in the ACK text; 0 or less gives
                                                // an ACK with empty text.
                                                resultE15 = await MainPageViewModel.MakeTextFeedingTask(MainPageViewModel, paraE15, Dispatcher);
                                            }
                                            catch (Exception)
                                            {
                                                SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                                // This uses return instead of break. The using still
                                                // releases the lock and the outer finally still
                                                // re-arms the receive, so the effect is the same as
                                                // break.
                                                return;
                                            }
                                            if (resultE15 > 0)
                                            {
                                                // Example: resultE15 = 25 gives the ACK text
                                                // ";3,FEED 25mm CMD". Both {3} and {"mm CMD"} are
                                                // constant interpolations.
                                                string cmdStr15Int = $";{3},FEED {resultE15}{"mm CMD"}";
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, cmdStr15Int, 0);
                                            }
                                            else
                                            {
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, string.Empty, 0);
                                            }
                                        }
                                        else
                                        {
                                            SendUICmdAck(socket, cmdMode15, uiCmdCode, cmdErr15, cmdStr15, cmdErrChId15);
                                        }
                                    }
                                    break;
                                case UICommandCode.E16: //Execution Text Printing
                                    var paraE16 = cmdParam.Split(',');
                                    (var isOK16, var cmdMode16, var cmdErr16, var cmdStr16, var cmdErrChId16) = MainPageViewModel.UICommandTextPrintingCheck(paraE16, MainPageViewModel);
                                    // Text printing follows the plain Set shape. Unlike E15, it
                                    // does not take PrintingAsyncLock in this method.
                                    if (isOK16)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.TextPrintingEnabledMonitorProcess(paraE16, MainPageViewModel, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode16, uiCmdCode, cmdErr16, cmdStr16, cmdErrChId16);
                                    }
                                    break;
                                case UICommandCode.E19: //Excution Print Control
                                    int resultE19 = 0;
                                    var paraE19 = cmdParam.Split(',');
                                    (var isOK19, var cmdMode19, var cmdErr19, var cmdStr19, var cmdErrChId19) = MainPageViewModel.UICommandPrintControlCheck(paraE19, MainPageViewModel);
                                    if (isOK19)
                                    {
                                        try
                                        {
                                            // paraE19[0] always exists because Split returns at
                                            // least one element. Mode "3" is acknowledged before
                                            // it runs: the ACK goes out, 200 ms pass, and then the
                                            // print-control action executes. The result-based
                                            // reply further down is skipped for this mode.
                                            if (paraE19[0] == "3")
                                            {
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                                await Task.Delay(200);
                                            }
                                            // The action returns 1 or 2 for the start and stop
                                            // texts below. Any other value gives a plain ACK with
                                            // empty text.
                                            resultE19 = await MainPageViewModel.OnPrintingKeyShortPressed_exec(MainPageViewModel, paraE19, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            // If the action throws in mode "3", this NAK follows
                                            // the ACK that was already sent. Here too, return has
                                            // the same effect as break, because the outer finally
                                            // still re-arms the socket.
                                            return;
                                        }
                                        if (paraE19[0] != "3")
                                        {
                                            if (resultE19 == 1)
                                            {
                                                // The reply texts are ";3,PENREC START CMD" for
                                                // result 1 and ";3,PENREC STOP CMD" for result 2.
                                                string cmdStr19Int = $";{3},{"PENREC START"}{" CMD"}";
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, cmdStr19Int, 0);
                                            }
                                            else if (resultE19 == 2)
                                            {
                                                string cmdStr19Int = $";{3},{"PENREC STOP"}{" CMD"}";
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, cmdStr19Int, 0);
                                            }
                                            else
                                            {
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, string.Empty, 0);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode19, uiCmdCode, cmdErr19, cmdStr19, cmdErrChId19);
                                    }
                                    break;
                                case UICommandCode.E27: //Excution Delete Record Data
                                    // The record-deletion check is asynchronous and awaited. An
                                    // exception thrown from it reaches the -2 NAK of the inner
                                    // guard.
                                    var paraE27 = cmdParam.Split(',');
                                    (var isOK27, var cmdMode27, var cmdErr27, var cmdStr27, var cmdErrChId27) = await MainPageViewModel.UICommandDeleteRecordDataCheck(paraE27, MainPageViewModel);
                                    if (isOK27)
                                    {
                                        try
                                        {
                                            // Deletion runs in this order: raise the file target
                                            // of RecordProhibitedActive using the value
                                            // UpdateRecordProhibitedActive returns for 1, wait 200
                                            // ms, send the ACK, wait 200 ms, then delete. The
                                            // client has its ACK before deletion starts, so a
                                            // deletion failure is only written to the error file
                                            // and no NAK follows.
                                            WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
                                            await Task.Delay(200);
                                            SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                            await Task.Delay(200);
                                            await MainPageViewModel.ThreadRecDel(MainPageViewModel, paraE27);
                                        }
                                        catch (Exception ex)
                                        {
                                            await UIErrorFile.OutputText("Failed to delete record data" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                                        }
                                        finally
                                        {
                                            // The finally lowers the file target again on every
                                            // exit from the try, whether deletion succeeded,
                                            // failed, or the ACK send threw.
                                            WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
                                        }
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode27, uiCmdCode, cmdErr27, cmdStr27, cmdErrChId27);
                                    }
                                    break;
                                case UICommandCode.E29: //Excution Data Transfer Manual Control
                                    var paraE29 = cmdParam.Split(',');
                                    (var isOK29, var cmdMode29, var cmdErr29, var cmdStr29, var cmdErrChId29) = MainPageViewModel.UICommandDataTransferManualControlCheck(paraE29, MainPageViewModel);
                                    if (isOK29)
                                    {
                                        try
                                        {
                                            await MainPageViewModel.ThreadDataTransferManualControl(paraE29, MainPageViewModel, Dispatcher);
                                        }
                                        catch (Exception)
                                        {
                                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            break;
                                        }
                                        SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode29, uiCmdCode, cmdErr29, cmdStr29, cmdErrChId29);
                                    }
                                    break;
                                case UICommandCode.E30: //Excution Save User Folder
                                    try
                                    {
                                        // E30 has no check step and reads no parameters. Whether
                                        // the save completes or throws alone decides between ACK
                                        // and NAK.
                                        await MainPageViewModel.ThreadSaveFileToSettingFolder(MainPageViewModel);
                                    }
                                    catch (Exception)
                                    {
                                        SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                        break;
                                    }
                                    SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    break;
                                case UICommandCode.E32: //Excution Delete Data
                                    var paraE32 = cmdParam.Split(',');
                                    (var isOK32E32, var cmdMode32E32, var cmdErr32E32, var cmdStr32E32, var cmdErrChId32E32) = await MainPageViewModel.UICommandDeleteDataCheck(paraE32, MainPageViewModel);
                                    if (isOK32E32)
                                    {
                                        try
                                        {
                                            WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
                                            await Task.Delay(200);
                                            SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                            await Task.Delay(200);
                                            await MainPageViewModel.UICommandDeleteData(paraE32, MainPageViewModel);
                                        }
                                        catch (Exception ex)
                                        {
                                            await UIErrorFile.OutputText("Failed to delete CSV data" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                                        }
                                        finally
                                        {
                                            WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
                                        }
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdMode32E32, uiCmdCode, cmdErr32E32, cmdStr32E32, cmdErrChId32E32);
                                    }
                                    break;
                                case UICommandCode.U01: //Excution Changed Data Format
                                    var paraU01 = cmdParam.Split(',');
                                    (var isOKU01, var cmdModeU01, var cmdErrU01, var cmdStrU01, var cmdErrChIdU01) = MainPageViewModel.UICommandChangedDataFormatCheck(paraU01);
                                    // Once the check passes, no reply is sent from the switch
                                    // itself. The case breaks at once, the finally re-arms the
                                    // receive, and the reply comes from the background task.
                                    if (isOKU01)
                                    {
                                        // Runs in the background: the new format is taken, then the
                                        // ACK waits up to 10 s until the monitor poll (UctlYT)
                                        // cancels U01SendTokenSource.
                                        _ = Task.Run(() =>
                                        {
                                            try
                                            {
                                                // This runs on a thread-pool thread, not through the
                                                // dispatcher. The result of the format change is
                                                // stored on the view model before the wait begins.
                                                MainPageViewModel.DataFormatChangedStatus = MainPageViewModel.UICommandChangedDataFormat(paraU01, MainPageViewModel);
                                                // The cancellation source is held in the shared
                                                // U01SendTokenSource field for the duration of the
                                                // wait. The using disposes it, and the field is set
                                                // to null immediately afterwards, so outside this
                                                // window the field holds null.
                                                using (U01SendTokenSource = new System.Threading.CancellationTokenSource())
                                                {
                                                    // WaitOne returns on cancellation or after 10 000
                                                    // ms. The ACK is sent in both cases, so a timeout is
                                                    // not reported as a failure.
                                                    U01SendTokenSource.Token.WaitHandle.WaitOne(10 * 1000);
                                                }
                                                U01SendTokenSource = null;
                                                SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                            }
                                            catch (Exception)
                                            {
                                                // Only an exception from the format change or the
                                                // wait produces this NAK. Because the receive was
                                                // already re-armed, this reply can arrive after
                                                // replies to commands received later.
                                                SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -1);
                                            }
                                        });
                                    }
                                    else
                                    {
                                        SendUICmdAck(socket, cmdModeU01, uiCmdCode, cmdErrU01, cmdStrU01, cmdErrChIdU01);
                                    }
                                    break;
                                case UICommandCode.U02: //Excution Get CSV File Size For After Record
                                    // U02 recomputes the CSV file size and publishes it only
                                    // through WriteUIFParameter. The ACK carries no size.
                                    var cmdParamU02 = MainPageViewModel.CsvOutput.GetCsvFileSizeForAfterRecord();
                                    WriteUIFParameter(GBMUIFParameter.CSVSize, (long)cmdParamU02);
                                    SendUICmdAck(socket, UICommandMode.ACK, uiCmdCode, UICommandErr.None, "", 0);
                                    break;
                                default:
                                    // Reached by any parsed code that has no case here. The NAK
                                    // uses -1, like an execution failure, but with UnknownCmd.
                                    SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.UnknownCmd, "", -1);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // -2 separates failures caught at this level from the -1 of per-case
                            // failures. The reply is sent first, and the message and stack trace
                            // are written to the error file afterwards.
                            SendUICmdAck(socket, UICommandMode.NAK, uiCmdCode, UICommandErr.FailExe, "", -2);
                            await UIErrorFile.OutputText(ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
                catch
                {
                    // Catches failures from before the switch: Enum.Parse rejecting the field, and
                    // exceptions from the state refresh or from the logging above. The command
                    // code may not be known at this point, so the fixed HAD code is reported with
                    // UnknownCmd and -2, even when the real cause was the refresh.
                    SendUICmdAck(socket, UICommandMode.NAK, UICommandCode.HAD, UICommandErr.UnknownCmd, "", -2);
                }
                finally
                {
                    // Because the re-arm sits in finally, the next receive is posted after every
                    // delimited chunk whatever the outcome. It is posted only once the awaited
                    // handler has finished, apart from the U01 background work.
                    socket.BeginReceive(UICmdRevBuffer, 0, UICmdRevBuffer.Length, SocketFlags.None,
                    new AsyncCallback(UICmdReceiveCallback), socket);
                    // Once the write point is cleared, the bytes of the next chunk are stored from
                    // index 0 of UICmdBuffer.
                    UICmdbufWritePoint = 0;
                }
                // This leaves before the BeginReceive below, which would otherwise post a second
                // receive on the same socket. Each chunk therefore yields at most one command.
                return; //For to get only one command
            }
            // No delimiter was in this chunk. The receive is re-armed but the write point is kept,
            // so UICmdBuffer keeps accumulating, and nothing is parsed or answered.
            socket.BeginReceive(UICmdRevBuffer, 0, UICmdRevBuffer.Length, SocketFlags.None,
            new AsyncCallback(UICmdReceiveCallback), socket);
        }
    }
}
