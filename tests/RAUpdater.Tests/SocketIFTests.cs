/*
 * Runs each updater job through a SocketIF client against RACentralService and PrinterService
 * servers on loopback. Each server is created with 0 as its first argument and is reached through
 * the Port it reports. Every test connects, issues the job's commands in order, and checks both
 * SocketIF's results and what the server recorded, such as Log or TerminateRequests. Result
 * conventions differ by method: some return bool, some return 0 on success and -1 on failure, and
 * the module read returns 0 or -1 while filling a caller array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using RADevice;
using RAUpdater;
using Xunit;

namespace RAUpdater.Tests
{
    // Each updater job's conversation through SocketIF with the RADevice stand-in on loopback.
    public class SocketIFTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own uniquely named temp
        /// directory.
        /// </summary>
        private readonly string mDir = Directory.CreateTempSubdirectory("raupdater").FullName;

        public void Dispose()
        {
            // The delete is recursive so that files written by MakeFile are removed with the
            // directory.
            Directory.Delete(mDir, true);
        }

        /// <summary>
        /// Commands that take an image path need a real file. The name matters: the module update
        /// applies the version written in the .rbf file name.
        /// </summary>
        private string MakeFile(string name, string content)
        {
            string path = Path.Combine(mDir, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Asserting the connection here means a later failure points at the command under test
        /// rather than at connecting.
        /// </summary>
        private static SocketIF ConnectTo(CommandServer server)
        {
            SocketIF socket = new SocketIF();
            Assert.True(socket.Connect("127.0.0.1", server.Port.ToString()));
            return socket;
        }

        [Fact]
        public void StartLog_IsWrittenAndTheSameSocketReconnects()
        {
            using RACentralService central = new RACentralService(0, new uint[9]);
            SocketIF socket = ConnectTo(central);

            Assert.True(socket.WriteLog(SocketIF.enWriteLogID.enWriteLogID_System, "UPDATE 1.2.3"));
            // DisConnect followed by Connect on the same SocketIF object must work. Both log lines
            // below are sent through this one object.
            socket.DisConnect();
            Assert.False(socket.IsConnected());
            Assert.True(socket.Connect("127.0.0.1", central.Port.ToString()));
            Assert.True(socket.WriteLog(SocketIF.enWriteLogID.enWriteLogID_System, "MODULE-UPDATE 1.2.3"));

            // Each server log entry reads "ID,text", and enWriteLogID_System appears as 1.
            Assert.Equal(new[] { "1,UPDATE 1.2.3", "1,MODULE-UPDATE 1.2.3" }, central.Log);
        }

        [Fact]
        public void Connect_FailsOnMissingPortOrNoListener_AndCommandsThenFail()
        {
            // Binding to port 0 and then stopping the listener yields a loopback port with nothing
            // listening, so Connect is refused.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string closedPort = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            SocketIF socket = new SocketIF();
            MainWindow.tModuleInfoParameters[] info = new MainWindow.tModuleInfoParameters[9];
            int status = 0;

            // "***" is what the updater passes when the ini file has no port.
            Assert.False(socket.Connect("127.0.0.1", "***"));
            Assert.False(socket.Connect("127.0.0.1", closedPort));
            Assert.False(socket.IsConnected());
            // Without a connection, each command reports failure in its own convention: false, -1
            // and false.
            Assert.False(socket.TerminateRASystem(false));
            Assert.Equal(-1, socket.GetModuleInfo(ref info, 9));
            Assert.False(socket.GetFPGAUpdateStatus(ref status, 1));
        }

        [Fact]
        public void ModuleFPGAUpdate_ReadsModulesAndStatusRunsToDone()
        {
            // Slot 1: module 5 at 1.2.3; slot 2 empty; slot 3: module 240 at 2.0.1.
            uint[] words = { 0x010203u << 8 | 5, 0, 0x020001u << 8 | 240 };
            using RACentralService central = new RACentralService(0, words);
            SocketIF socket = ConnectTo(central);
            // Four slots are requested but the server holds three words, so slot 4 comes back as
            // zeros.
            MainWindow.tModuleInfoParameters[] info = new MainWindow.tModuleInfoParameters[4];
            string rbf = MakeFile("RA30-105_IO_v1.2.4.rbf", "image");
            List<int> statuses = new List<int>();
            int status = -1;

            // Each word splits into its low 8 bits as uiID and its upper 24 bits as uiVer. For
            // example, 0x010203 << 8 | 5 gives uiID 5 and uiVer 0x010203.
            Assert.Equal(0, socket.GetModuleInfo(ref info, 4));
            Assert.Equal(new uint[] { 5, 0, 240, 0 }, Array.ConvertAll(info, m => m.uiID));
            Assert.Equal(new uint[] { 0x010203, 0, 0x020001, 0 }, Array.ConvertAll(info, m => m.uiVer));

            // Slot 1 corresponds to info[0]. The count limit of 10 makes the test fail, rather
            // than hang, if the status never reaches 0.
            Assert.True(socket.DevelopFPGAUpdate(1, rbf));
            do
            {
                Assert.True(socket.GetFPGAUpdateStatus(ref status, 1));
                statuses.Add(status);
            } while (status > 0 && statuses.Count < 10);

            // Statuses 1 to 4 are in-progress values, and 0 ends the loop as done.
            Assert.Equal(new[] { 1, 2, 3, 4, 0 }, statuses);
            Assert.Equal(0, socket.GetModuleInfo(ref info, 4));
            // Slot 1's version rises from 0x010203 to 0x010204, matching "v1.2.4" in the rbf file
            // name.
            Assert.Equal(0x010204u, info[0].uiVer);
        }

        [Fact]
        public void PrinterFPGAUpdate_DetectsOpensAndCompletesTheTask()
        {
            List<KeyValuePair<string, int>> printers = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("PRT0001", 20),
                new KeyValuePair<string, int>("PRT0002", 21),
            };
            using PrinterService printer = new PrinterService(0, printers);
            SocketIF socket = ConnectTo(printer);
            SocketIF.tDetectPtrCmdAck detect = new SocketIF.tDetectPtrCmdAck(0);
            SocketIF.tDrivePrtFPGAUpdateCmdAck task = new SocketIF.tDrivePrtFPGAUpdateCmdAck(0);
            SocketIF.tReadPrtFPGAUpdateStatusCmdAck status = new SocketIF.tReadPrtFPGAUpdateStatusCmdAck(0);
            List<SocketIF.enPrtFPGAUpdateStatus> statuses = new List<SocketIF.enPrtFPGAUpdateStatus>();
            string rpd = MakeFile("Printer.rpd", "image");

            // The return value and iPrtNumber both give the printer count. Only the first two
            // serial entries are compared.
            Assert.Equal(2, socket.DetectPtrCmd(ref detect));
            Assert.Equal(2, detect.iPrtNumber);
            Assert.Equal(new[] { "PRT0001", "PRT0002" }, detect.sSerialNumber[..2]);
            // The updater matches the low byte of DEVICE_ID_INTERNAL 0x0dbc0014 in decimal.
            Assert.Equal((0x0dbc0014u & 0xff).ToString(), detect.sDevID[0]);

            // The job first closes any open session, then opens the printer by serial, then starts
            // the update; each step returns 0 on success.
            Assert.Equal(0, socket.ForcePrtCloseCmd());
            Assert.Equal(0, socket.OpenPrtCmd(true, "PRT0001"));
            // The task passed by ref receives a uiID, and every status read below must report that
            // same ID.
            Assert.Equal(0, socket.PrtFPGAUpdateCmd(rpd, ref task));
            do
            {
                Assert.Equal(0, socket.ReadPrtFPGAUpdateStatusCmd(ref status));
                Assert.Equal(task.uiID, status.uiID);
                statuses.Add((SocketIF.enPrtFPGAUpdateStatus)status.uiStatus);
            } while (status.uiStatus != (uint)SocketIF.enPrtFPGAUpdateStatus.Complete && statuses.Count < 10);

            // The service reports the stages in the order Read, Erase, Write, Complete.
            Assert.Equal(new[] { SocketIF.enPrtFPGAUpdateStatus.Read, SocketIF.enPrtFPGAUpdateStatus.Erase,
                SocketIF.enPrtFPGAUpdateStatus.Write, SocketIF.enPrtFPGAUpdateStatus.Complete }, statuses);
        }

        [Fact]
        public void PrinterFPGAStatus_ReadsErrorOnceTheServiceStops()
        {
            // The service is not wrapped in using because it is disposed partway through the test.
            PrinterService printer = new PrinterService(0, new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("PRT0001", 20) });
            SocketIF socket = ConnectTo(printer);
            SocketIF.tDrivePrtFPGAUpdateCmdAck task = new SocketIF.tDrivePrtFPGAUpdateCmdAck(0);
            SocketIF.tReadPrtFPGAUpdateStatusCmdAck status = new SocketIF.tReadPrtFPGAUpdateStatusCmdAck(0);
            Assert.Equal(0, socket.OpenPrtCmd(true, "PRT0001"));
            Assert.Equal(0, socket.PrtFPGAUpdateCmd(MakeFile("Printer.rpd", "image"), ref task));
            Assert.Equal(0, socket.ReadPrtFPGAUpdateStatusCmd(ref status));
            Assert.Equal((uint)SocketIF.enPrtFPGAUpdateStatus.Read, status.uiStatus);

            // Stopping the service while the client is still connected makes the next status read
            // fail.
            printer.Dispose();

            // MainWindow's poll loop ignores the result and ends on Error.
            Assert.Equal(-1, socket.ReadPrtFPGAUpdateStatusCmd(ref status));
            // Even though the call returns -1, it still sets uiStatus to Error, which is the value
            // the poll loop checks.
            Assert.Equal((uint)SocketIF.enPrtFPGAUpdateStatus.Error, status.uiStatus);
        }

        [Fact]
        public void NakFailsTheCommand()
        {
            using PrinterService printer = new PrinterService(0, new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("PRT0001", 20) });
            SocketIF socket = ConnectTo(printer);

            // Opening an unknown serial is answered with a NAK, which OpenPrtCmd reports as -1.
            Assert.Equal(-1, socket.OpenPrtCmd(true, "PRT9999"));
        }

        [Fact]
        public void Terminate_IsAckedWithAndWithoutShutdown()
        {
            using RACentralService central = new RACentralService(0, new uint[9]);
            SocketIF socket = ConnectTo(central);

            // Both terminate requests succeed, with and without the shutdown flag.
            Assert.True(socket.TerminateRASystem(false));
            Assert.True(socket.TerminateRASystem(true));

            // The server records each request's flag in arrival order.
            Assert.Equal(new[] { false, true }, central.TerminateRequests);
        }
    }
}
