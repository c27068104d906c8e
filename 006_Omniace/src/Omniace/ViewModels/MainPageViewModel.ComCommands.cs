using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RAPrinter;
using Omniace.Views;
using Prism.Events;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.Data.Xml.Dom;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
#if _UWP
using Windows.Devices.SerialCommunication;
using Windows.Storage.Streams;
#else
using System.IO.Ports;
#endif

namespace Omniace.ViewModels
{
    /// <summary>
    /// MainPage用メインビューモデル
    /// </summary>
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// データ転送設定コマンド実行
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        public static async Task<(bool, UICommandMode, UICommandErr, string, int)> ComCommandRa3100Control(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            int methodNo = 0;               // メソッド番号
            int cnt = 1000;                 // カウンタ

            var UICommandResult = await dispatcher.RunTaskAsync(async () =>
            {
                methodNo = 0;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送有効
                {
                    viewModel.DataTransferActive = Convert.ToBoolean(Convert.ToInt32(paramArray[methodNo]));

                    if (Convert.ToInt32(paramArray[methodNo]) == 0)
                    {
                        while (viewModel.SampleDataSend.Status != (int)Omniace.Models.SampleDataSend.ConnStatus.PortClose)
                        {
                            if (cnt < 0) return (false, UICommandMode.NAK, UICommandErr.FailExe, "", methodNo);
                            cnt--;
                            await Task.Delay(50);
                        }
                    }
                    else
                    {
                        while (viewModel.SampleDataSend.Status == (int)Omniace.Models.SampleDataSend.ConnStatus.PortClose)
                        {
                            if (cnt < 0) return (false, UICommandMode.NAK, UICommandErr.FailExe, "", methodNo);
                            cnt--;
                            await Task.Delay(50);
                        }
                    }
                }

                // データ転送
                methodNo = 1;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送モード
                {
                    viewModel.DataTransferMode = (DataTransferModeEnum)Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 2;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送相手
                {
                    viewModel.DataTransferTarget = (DataTransferTargetEnum)Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 3;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送プロトコル
                {
                    viewModel.DataTransferProtocol = (DataTransferProtocolEnum)Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 4;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送先IPアドレス
                {
                    viewModel.DataTransferUdpDestinationIPAddress = IPAddress.Parse(paramArray[methodNo]);
                }
                methodNo = 5;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送先ポート
                {
                    viewModel.DataTransferUdpDestinationPort = Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 6;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送転送データ
                {
                    viewModel.DataTransferTransferData = (DataTransferTransferDataEnum)Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 7;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送間引数
                {
                    viewModel.DataTransferThinningOut = Convert.ToInt32(paramArray[methodNo]);
                }
                methodNo = 8;
                if (paramArray.Length <= methodNo) return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
                if (paramArray[methodNo] != "") // データ転送タイムスタンプ付加
                {
                    viewModel.DataTransferTimeStamp = Convert.ToBoolean(Convert.ToInt32(paramArray[methodNo]));
                }

                return (true, UICommandMode.ACK, UICommandErr.None, "", methodNo);
            }, Windows.UI.Core.CoreDispatcherPriority.Normal);

            return UICommandResult;
        }

        /// <summary>
        /// SCALEおよびOFFSET値取得
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="rA3100"></param>
        public static async Task<string> ComCommandRa3100Control(string[] paramArray, RA3100Structure rA3100)
        {
            string s = "";
            int methodNo = 0;               // メソッド番号(0:SCALEおよびOFFSET値取得)
            int slotNo, chNo;
            if (!int.TryParse(paramArray[methodNo], out slotNo) || slotNo < 1 || slotNo > 9) return "";
            methodNo = 1;
            int channelNum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
            if (!int.TryParse(paramArray[methodNo], out chNo) ||
                chNo < 1 || chNo > channelNum) return "";
            s = rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.GetScale().ToString("0.################E+00") +
                "," +
                rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.GetOffset().ToString("0.################E+00") +
                ",\u0002" +
                rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.GetUnitText() +
                "\u0003";
            return s;
        }

        /// <summary>
        /// 用紙設定 コマンド実行
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        public static async Task ComCommandPaperSetting(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {

            await dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                int methodNo = 0;               // メソッド番号

                // 印刷設定
                methodNo = 0;
                if (paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PaperSize = 30000;
                            break;
                        case 1:
                            viewModel.PaperSize = 200000;
                            break;
                    }
                }
            });

            await viewModel.ResetPaperRemainingAsync();
        }

        /// <summary>
        /// 印字設定 コマンド実行
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        public static async Task ComCommandPrintSetting(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            await dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // 印字設定
                int methodNo = 0;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 3) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintHeaderTextEnableMonitor = false;
                            viewModel.PrintHeaderChannelNameEnableMonitor = false;
                            break;
                        case 1:
                            viewModel.PrintHeaderTextEnableMonitor = true;
                            viewModel.PrintHeaderChannelNameEnableMonitor = false;
                            break;
                        case 2:
                            viewModel.PrintHeaderTextEnableMonitor = false;
                            viewModel.PrintHeaderChannelNameEnableMonitor = true;
                            break;
                        case 3:
                            viewModel.PrintHeaderTextEnableMonitor = true;
                            viewModel.PrintHeaderChannelNameEnableMonitor = true;
                            break;
                    }
                }
                methodNo = 1;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintAnnotationTextEnableMonitor = false;
                            break;
                        case 1:
                            viewModel.PrintAnnotationTextEnableMonitor = true;
                            break;
                    }
                }
                methodNo = 2;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 3) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintFooterTextEnableMonitor = false;
                            viewModel.PrintFooterScaleEnableMonitor = false;
                            break;
                        case 1:
                            viewModel.PrintFooterTextEnableMonitor = true;
                            viewModel.PrintFooterScaleEnableMonitor = false;
                            break;
                        case 2:
                            viewModel.PrintFooterTextEnableMonitor = false;
                            viewModel.PrintFooterScaleEnableMonitor = true;
                            break;
                        case 3:
                            viewModel.PrintFooterTextEnableMonitor = true;
                            viewModel.PrintFooterScaleEnableMonitor = true;
                            break;
                    }
                }
                methodNo = 3;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 4) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintGridPatternMonitor = GridPatterTypeEnum.OFF;
                            break;
                        case 1:
                            viewModel.PrintGridPatternMonitor = GridPatterTypeEnum.P10mmSTD;
                            break;
                        case 2:
                            viewModel.PrintGridPatternMonitor = GridPatterTypeEnum.P10mm;
                            break;
                        case 3:
                            viewModel.PrintGridPatternMonitor = GridPatterTypeEnum.P5mmSTD;
                            break;
                        case 4:
                            viewModel.PrintGridPatternMonitor = GridPatterTypeEnum.P5mm;
                            break;
                    }
                }
                methodNo = 4;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 3) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintDateEnableMonitor = false;
                            viewModel.PrintRecordNameEnableMonitor = false;
                            break;
                        case 1:
                            viewModel.PrintDateEnableMonitor = true;
                            viewModel.PrintRecordNameEnableMonitor = false;
                            break;
                        case 2:
                            viewModel.PrintDateEnableMonitor = false;
                            viewModel.PrintRecordNameEnableMonitor = true;
                            break;
                        case 3:
                            viewModel.PrintDateEnableMonitor = true;
                            viewModel.PrintRecordNameEnableMonitor = true;
                            break;
                    }
                }
                methodNo = 5;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 1 || n > 86) return;
                    viewModel.PrintDateRecordNamePrintingLocationMonitor = n;
                }
                methodNo = 6;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    viewModel.PrintTriggerMarkEnableMonitor = Convert.ToBoolean(n);
                }
                methodNo = 7;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 1 || n > 86) return;
                    viewModel.PrintTriggerMarkPrintingLocationMonitor = n;
                }
                methodNo = 8;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    viewModel.PrintXAxsisEnableMonitor = Convert.ToBoolean(n);
                }
                methodNo = 9;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 1 || n > 86) return;
                    viewModel.PrintXAxisPrintingLocationMonitor = n;
                }
                methodNo = 10;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    switch (n)
                    {
                        case 0:
                            viewModel.PrintDataSpeedTypeMonitor = PrintDataSpeedType.OFF;
                            break;
                        case 1:
                            viewModel.PrintDataSpeedTypeMonitor = PrintDataSpeedType.ON;
                            break;
                    }
                }
                methodNo = 11;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 1 || n > 86) return;
                    viewModel.PrintDataSpeedPrintingLocationMonitor = n;
                }
                methodNo = 12;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    viewModel.PrintChNamePositionMonitor = (ChNamePrintPositionEnum)n;
                }
                methodNo = 13;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 1) return;
                    viewModel.PrintChMarkEnabledMonitor = Convert.ToBoolean(n);
                }
            });
        }

        /// <summary>
        /// 記録設定 コマンド実行
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        public static async Task ComCommandRecordSetting(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            await dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // 記録設定
                int methodNo = 0;
                if (paramArray.Length > methodNo && paramArray[methodNo + 0] != "")
                {
                    int n;
                    if (!int.TryParse(paramArray[methodNo + 0], out n) || n < 0 || n > 100) return;
                    viewModel.FeedLengthMonitor = n;
                }
            });
        }
    }
}
