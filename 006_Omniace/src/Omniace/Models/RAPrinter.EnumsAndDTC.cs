/*
 * Declares the printer's command codes, status and send-state enums, stop modes and print-layout
 * enums, plus DTCStart and DTCStop, which both wait on the shared seqflg busy flag before
 * starting. DTCStart drains the application buffer via P04 polls and the FPGA buffer via P11
 * polls, resetting the printer when readings stall, then sends P02 and a last P11. Each poll sends
 * a command, then blocks on that command's reply event before reading ResPrinter.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using static System.Diagnostics.Debug;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        public enum CommandCode
        {
            /// <summary>
            /// Values follow declaration order, not the digits in the names: P09 is 7, P10 is 8 and
            /// P17 is 10.
            /// </summary>
            P00 = 0,
            P01,
            P02,
            P03,
            P04,
            P05,
            P06,
            P09,
            P10,
            P11,
            P17,
        }

        public struct CommandInfo
        {
            public int id;
            public CommandCode commandCode;
            public string param;
            public bool prc;
            public int pos;
        }

        public enum PrinterFuncStatus
        {
            /// <summary>
            /// 初期
            /// </summary>
            Unconnect = 0,

            /// <summary>
            /// Device無
            /// </summary>
            NoneDevice,

            /// <summary>
            /// 装置接続
            /// </summary>
            Connect,

            /// <summary>
            /// Device検出
            /// </summary>
            DeviceFound,

            /// <summary>
            /// 記録指示待ち
            /// </summary>
            RecordStandby,

            /// <summary>
            /// 記録中
            /// </summary>
            Recording,

            /// <summary>
            /// 画像出力中
            /// </summary>
            PrintImage,

            /// <summary>
            /// 再記録待ち
            /// </summary>
            ReRecordStandby,

            /// <summary>
            /// 記録終了中
            /// </summary>
            RecordClosing,

            // A re-record start (ChangePrinterSpeed) or a record close that got no reply or a NAK.
            ReRecordStandbyError,
            RecordClosingError,
        }

        private enum SendDataStatus
        {
            DataNone = 0, // 送信データ無し
            Accumulate, // Pen1ch分のデータ蓄積
            RecStart,   // 記録開始（FPGA BufferClear）
            Sending,    // 送信中
            WaitRes,    // 送信完了受信待ち
            WaitUnderFlow,
            SendApp,    // 画像送信中 (SendPrintImage)
        }

        /// <summary>
        /// How StartPrintProcess stops the record; the values are SetPrintClose's stopMode 0 and 1
        /// (500/501 stop as Normal's plain StopRecord, without the speed change).
        /// </summary>
        public enum StopMode
        {
            Normal = 0, // 印字完了後、自動確定
            Force = 1,  // FPGAに溜まったプリントを破棄
        }

        private bool seqflg = false;
        public async Task DTCStart()
        {
            try
            {
                // Polls every 100 ms while another DTCStart or DTCStop holds seqflg; the check and
                // the set below are separate steps.
                while (seqflg)
                {
                    await Task.Delay(100);
                }
                seqflg = true;
                int checkLen = 0;
                int retryNum = 0;

                // Seeded from the last reported usage, so a first poll that returns the same value
                // already counts as a stall.
                checkLen = ResPrinter.AppBufferUsageSize;

                do
                {
                    await SendCmd(CommandCode.P04);

                    // Blocks until the P04 reply signals this event, after which ResPrinter holds
                    // the values that reply carried; Reset makes the next Wait block again.
                    WaitRevCmdP04.Wait();
                    WaitRevCmdP04.Reset();

                    // An empty buffer skips the retry bookkeeping and the delay, ending the loop
                    // at once.
                    if (ResPrinter.AppBufferUsageSize != 0)
                    {
                        if (checkLen == ResPrinter.AppBufferUsageSize)
                        {
                            retryNum++;
                        }

                        // retryNum counts unchanged readings, and a changed reading does not clear
                        // it; with RetryTimes of 3, the fourth unchanged reading calls
                        // ResetPrinter and the count restarts at zero.
                        if (retryNum > Constant.RetryTimes)
                        {
                            await ResetPrinter();
                            retryNum = 0;
                        }
                        checkLen = ResPrinter.AppBufferUsageSize;
                        await Task.Delay(100);
                    }
                } while (ResPrinter.AppBufferUsageSize != 0);

                // retryNum is not cleared here, so stalls counted in the first loop carry into
                // this one.
                checkLen = ResPrinter.FPGABufferFreeSpace;

                do
                {
                    await SendCmd(CommandCode.P11);

                    WaitRevCmdP11.Wait();
                    WaitRevCmdP11.Reset();

                    // The FPGA buffer counts as drained when free space equals total size; e.g.
                    // size 1000 with 600 free keeps polling, and a second reading of 600 counts as
                    // a stall.
                    if (ResPrinter.FPGABufferSize != ResPrinter.FPGABufferFreeSpace)
                    {
                        if (checkLen == ResPrinter.FPGABufferFreeSpace)
                        {
                            retryNum++;
                        }

                        if (retryNum > Constant.RetryTimes)
                        {
                            await ResetPrinter();
                            retryNum = 0;
                        }
                        checkLen = ResPrinter.FPGABufferFreeSpace;
                        await Task.Delay(100);
                    }
                } while (ResPrinter.FPGABufferSize != ResPrinter.FPGABufferFreeSpace);

                // With both buffers drained, P02 is sent with "1,0" and its reply awaited, then
                // one more P11 refreshes the buffer figures.
                await SendCmd(CommandCode.P02, "1,0");
                WaitRevCmdP02.Wait();
                WaitRevCmdP02.Reset();

                await SendCmd(CommandCode.P11);
                WaitRevCmdP11.Wait();
                WaitRevCmdP11.Reset();
            }
            finally
            {
                // The finally block runs even if a send or reset throws, so the flag is released,
                // both paper length counters are zeroed and Status returns to DeviceFound.
                seqflg = false;
                paperLength = 0;
                AddPaperLength = 0;
                Status = PrinterFuncStatus.DeviceFound;
            }
        }

        public async Task DTCStop()
        {
            while (seqflg)
            {
                await Task.Delay(100);
            }
            seqflg = true;
            // Status is set before StopRecord is awaited, so it changes even if StopRecord throws.
            Status = PrinterFuncStatus.DeviceFound;

            await StopRecord();
        }

        public enum DataSpeedEnum
        {
            S0_167Hz = 0,

            S0_333Hz,

            S0_833Hz,

            S1Hz,

            S2Hz,

            S5Hz,

            S10Hz,

            S20Hz,

            S50Hz,

            S100Hz,

            S200Hz,

            S500Hz,

            S1kHz,

            /// <summary>
            /// The fixed speeds run 0 to 12 (S1kHz); AnySpeed and Ext sit apart at 0x30 and 0x3F.
            /// </summary>
            AnySpeed = 0x30,

            Ext = 0x3F
        }

        public enum GridPatterTypeEnum
        {
            OFF = 0,

            P10mmSTD = 1,

            P10mm = 2,

            P5mmSTD = 3,

            P5mm = 4,

            Major = 5,
        }

        public enum PrintDataSpeedType
        {
            OFF,
            ON,
        }

        public enum PrintPageNumberType
        {
            OFF,
            Left,
            Center,
            Right,
        }

        // Default print positions (1..86 across the paper) of the printed items, as the preset
        // file reader uses them for the same keys.
        public enum PrintDateRecordNameLocation
        {
            PrintLeft = 1,
        }

        public enum PrintTriggerMarkLocation
        {
            PrintBottom = 2,
        }

        public enum PrintXAxisLocation
        {
            PrintNormalPosition = 84,
        }

        public enum PrintDataSpeedLocation
        {
            PrintNormalPosition = 86,
        }
    }
}
