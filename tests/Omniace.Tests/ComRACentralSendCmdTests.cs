using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // SendCmd on the open connection: the command is queued, its id comes back at once, and the
    // reply event carries that id (the RA30-240…243 wave-type setters match their reply by it).
    public class ComRACentralSendCmdTests
    {
        [Fact]
        public async Task SendCmd_OnOpenConnection_ReturnsIdAtOnce_ReplyEventCarriesIt()
        {
            var com = new ComRACentral();
            var replies = new BlockingCollection<ComRACentral.RecieveCmdResponseEventArgs>();
            com.ComResM99Recieved += (s, e) => replies.Add(e);
            using var device = Open(com, out var client);
            using var clientSocket = client;

            var first = com.SendCmd(ComRACentral.CommandCode.M99, "1,2,240,,1,,,,,,");
            var second = com.SendCmd(ComRACentral.CommandCode.M99, "1,2,240,,0,,,,,,");
            Assert.True(first.IsCompleted && second.IsCompleted);
            Assert.Equal(await first + 1, await second);

            // One command on the wire at a time: the second goes out after the first's reply.
            Assert.Equal("M99 1,2,240,,1,,,,,,\r\n", ReadLine(device));
            device.Send(Encoding.ASCII.GetBytes("NAK M99\r\n"));
            Assert.Equal("M99 1,2,240,,0,,,,,,\r\n", ReadLine(device));
            device.Send(Encoding.ASCII.GetBytes("ACK M99\r\n"));

            Assert.True(replies.TryTake(out var r1, 5000));
            Assert.True(replies.TryTake(out var r2, 5000));
            Assert.Equal((await first, ComRACentral.RecieveCmdResponseEventArgs.Result.NAK), (r1.ID, r1.Ret));
            Assert.Equal((await second, ComRACentral.RecieveCmdResponseEventArgs.Result.ACK), (r2.ID, r2.Ret));
            Assert.Empty(com.SendList);
        }

        // A shorter reply after a longer one: a first chunk without the delimiter waits for the rest,
        // and the I00 payload holds only this reply's bytes.
        [Fact]
        public void ReceiveCallback_ShorterReplyAfterLongerOne_WaitsForTheRestAndPassesOnlyItsOwnContent()
        {
            var com = new ComRACentral();
            var replies = new BlockingCollection<ComRACentral.RecieveCmdResponseEventArgs>();
            com.ComResM99Recieved += (s, e) => replies.Add(e);
            com.ComResI00Recieved += (s, e) => replies.Add(e);
            using var device = Open(com, out var client);
            using var clientSocket = client;

            com.SendCmd(ComRACentral.CommandCode.M99, "1,2,240,,1,,,,,,");
            com.SendCmd(ComRACentral.CommandCode.I00, "");
            ReadLine(device);
            device.Send(Encoding.ASCII.GetBytes("NAK M99 1234567890\r\n"));
            Assert.True(replies.TryTake(out _, 5000));
            ReadLine(device);

            // The second reply arrives in two chunks; the first holds no delimiter.
            device.Send(Encoding.ASCII.GetBytes("A"));
            Task.Delay(300).Wait();
            Assert.Single(com.SendList);
            device.Send(Encoding.ASCII.GetBytes("CK I00 AB\r\n"));
            Assert.True(replies.TryTake(out var r2, 5000));
            Assert.Equal((ComRACentral.RecieveCmdResponseEventArgs.Result.ACK, "AB\r\n"), (r2.Ret, r2.Param));
        }

        // The open connection as MainUnitSocketConnect joins it (socket, receive into RevBuffer
        // through ReceiveCallback); its WinRT HostName cannot be made off Windows.
        private static Socket Open(ComRACentral com, out Socket client)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var device = listener.AcceptSocket();
            listener.Stop();
            const BindingFlags np = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(ComRACentral).GetField("socket", np).SetValue(com, client);
            var revBuffer = (byte[])typeof(ComRACentral).GetProperty("RevBuffer", np).GetValue(com);
            var callback = typeof(ComRACentral).GetMethod("ReceiveCallback", np).CreateDelegate<AsyncCallback>(com);
            client.BeginReceive(revBuffer, 0, revBuffer.Length, SocketFlags.None, callback, client);
            return device;
        }

        private static string ReadLine(Socket device)
        {
            device.ReceiveTimeout = 5000;
            var line = new StringBuilder();
            var one = new byte[1];
            while (!line.ToString().EndsWith("\r\n") && device.Receive(one) == 1)
            {
                line.Append((char)one[0]);
            }
            return line.ToString();
        }
    }
}
