using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // The built-in printer's used paper length (shown as the used length, reset by the 30 m/200 m dialog,
    // remote command E13 and the test print's end).
    public class RAPrinterTests
    {
        [Fact]
        public void ResetPaperLength_ZeroesUsedLengthAndKeepsStatus()
        {
            var printer = new RAPrinter();
            printer.Status = RAPrinter.PrinterFuncStatus.DeviceFound;
            printer.ResPrinter.PaperLength = 1500;

            printer.ResetPaperLength();

            Assert.Equal(0, printer.ResPrinter.PaperLength);
            Assert.Equal(0, printer.PaperUsedLength);
            Assert.Equal(RAPrinter.PrinterFuncStatus.DeviceFound, printer.Status);
        }

        // The Y-T record start (MainPageViewModel.PrintYTStartReadyMonitor/Saisei): data source, mode, resolution
        // and speed, start, then Recording, which the chart sending waits for; the start margin reaches the data
        // port.
        [Fact]
        public async Task SetYTScrollPrintReady_SendsThisPrintersStartAndReachesRecording()
        {
            using var line = new FakePrinter();
            var speed = new RAPrinter.DataSpeed { SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz };

            await line.Printer.SetYTScrollPrintReady(speed, new AnnotationInfo()).WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal(RAPrinter.PrinterFuncStatus.Recording, line.Printer.Status);
            Assert.Equal(new[] { "P05 0", "P09 1,1,0,0", "P03 3,1", "P06 1" }, line.Commands.ToArray());
            Assert.Equal(new byte[8 * 216], line.ReadData(8 * 216));
        }

        // Chart lines queued while Recording (UctlYt's PrintYTChartSendImage2Printer) reach the data port once
        // each and in order, also when more than one send chunk (1000 lines) is waiting.
        [Fact]
        public void SendData_MoreThanOneChunk_ReachesTheDataPortInOrder()
        {
            using var line = new FakePrinter();
            var chart = Enumerable.Range(0, 1200 * 216).Select(i => (byte)(i / 216 % 251)).ToArray();

            line.Printer.SendData(chart, 1200);

            Assert.Equal(chart, line.ReadData(chart.Length));
        }

        // A Y-T start still waiting for queued commands to leave already holds the sequence flag, so no other print
        // sequence can start in that wait and run alongside it.
        [Fact]
        public async Task SetYTScrollPrintReady_WhileQueuedCommandsDrain_HoldsTheSequence()
        {
            using var line = new FakePrinter();
            var speed = new RAPrinter.DataSpeed { SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz };
            line.Printer.SendList.Add(new RAPrinter.CommandInfo { id = -1 });

            var start = Task.Run(() => line.Printer.SetYTScrollPrintReady(speed, new AnnotationInfo()));
            await Task.Delay(200);
            var held = (bool)typeof(RAPrinter).GetField("seqflg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line.Printer);
            line.Printer.SendList.Clear();
            await start.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.True(held);
        }

        // This printer's two ports on loopback, joined as ConnectPrinter joins them (its retry loop reads
        // Constant, which cannot be built off Windows); every command is acknowledged, P03 with a transfer rate.
        private sealed class FakePrinter : IDisposable
        {
            public RAPrinter Printer { get; } = new RAPrinter();
            public ConcurrentQueue<string> Commands { get; } = new ConcurrentQueue<string>();
            private readonly Socket command, data;

            public FakePrinter()
            {
                data = Open("DataPortConnect");
                command = Open("CommandPortConnect");
                Printer.Status = RAPrinter.PrinterFuncStatus.DeviceFound;
                Task.Run(() =>
                {
                    var text = new StringBuilder();
                    var buffer = new byte[256];
                    int n;
                    while ((n = Receive(command, buffer)) > 0)
                    {
                        text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                        for (int end; (end = text.ToString().IndexOf("\r\n")) >= 0; text.Remove(0, end + 2))
                        {
                            var cmd = text.ToString(0, end);
                            Commands.Enqueue(cmd);
                            command.Send(Encoding.ASCII.GetBytes("ACK " + cmd.Substring(0, 3) + (cmd.StartsWith("P03") ? " 1200" : "") + "\r\n"));
                        }
                    }
                });
            }

            private Socket Open(string connect)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                typeof(RAPrinter).GetMethod(connect, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Printer, new object[] { "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port });
                var socket = listener.AcceptSocket();
                listener.Stop();
                return socket;
            }

            private static int Receive(Socket socket, byte[] buffer)
            {
                try { return socket.Receive(buffer); } catch (SocketException) { return 0; } catch (ObjectDisposedException) { return 0; }
            }

            public byte[] ReadData(int length)
            {
                data.ReceiveTimeout = 5000;
                var got = new byte[length];
                for (int n = 0; n < length; n += data.Receive(got, n, length - n, SocketFlags.None)) { }
                return got;
            }

            public void Dispose()
            {
                // The printer's ends close first, so its receive callbacks end on their own socket's close.
                foreach (var name in new[] { "commandSocket", "dataSocket" })
                {
                    ((Socket)typeof(RAPrinter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Printer)).Close();
                }
                command.Close();
                data.Close();
            }
        }
    }
}
