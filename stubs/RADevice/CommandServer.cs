// Stand-in for the device's command services: the TCP side shared by RACentral and the printer
// application. Not the device's code; written from the updater's SocketIF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace RADevice
{
    /// <summary>
    /// Serves one command port on loopback. Each line "CODE params\r\n" gets "ACK CODE[ data]\r\n"
    /// or "NAK CODE[ data]\r\n". Connections may come one after another or side by side; the
    /// state is shared and one command is answered at a time.
    /// </summary>
    public abstract class CommandServer : IDisposable
    {
        private readonly TcpListener mListener;
        private readonly string mName;
        private readonly List<TcpClient> mClients = new List<TcpClient>();

        protected CommandServer(string name, int port)
        {
            mName = name;
            mListener = new TcpListener(IPAddress.Loopback, port);
            mListener.Start();
            _ = AcceptLoop();
        }

        /// <summary>The port listened on; a port of 0 in the constructor picks a free one.</summary>
        public int Port => ((IPEndPoint)mListener.LocalEndpoint).Port;

        /// <summary>Answers one command: true for ACK; data is what follows the code.</summary>
        protected abstract bool Answer(string code, string param, out string data);

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await mListener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                lock (mClients)
                {
                    mClients.Add(client);
                }
                _ = Serve(client);
            }
        }

        private async Task Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        int space = line.IndexOf(' ');
                        string code = space < 0 ? line : line.Substring(0, space);
                        string param = space < 0 ? "" : line.Substring(space + 1);
                        string data;
                        bool ack;
                        lock (this)
                        {
                            ack = Answer(code, param, out data);
                        }
                        string reply = (ack ? "ACK " : "NAK ") + code + (string.IsNullOrEmpty(data) ? "" : " " + data);
                        Console.WriteLine(mName + " <<< " + line + "   >>> " + reply);
                        byte[] bytes = Encoding.UTF8.GetBytes(reply + "\r\n");
                        await stream.WriteAsync(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception)
            {
                // The caller closed or reset the connection.
            }
        }

        /// <summary>Stops the service: no new connections, and the open ones are closed.</summary>
        public void Dispose()
        {
            mListener.Stop();
            lock (mClients)
            {
                mClients.ForEach(client => client.Close());
            }
        }
    }
}
