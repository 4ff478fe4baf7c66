// Stand-in for the LCN.RPC client library (not served by any registry): one TCP connection that
// carries XML-RPC documents, each followed by one zero byte. The peer's own method calls are
// handed to OnServerCall; a connection that closes without Disconnect() is reported once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LCN.RPC
{
    public interface IClientCallback
    {
        void NotifyConnectionEstablished();
        void NotifyConnectionLost();
    }

    public class Transport
    {
        private readonly TcpClient tcpClient;
        private readonly Stream input;
        private readonly Stream output;

        public Transport(TcpClient tcpClient)
        {
            this.tcpClient = tcpClient;
            output = tcpClient.GetStream();
            input = new BufferedStream(output);
        }

        public bool IsLocalConnection()
        {
            return IPAddress.IsLoopback(((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address);
        }

        public void Send(XElement document)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting) + "\0");
            lock (output)
                output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The next document, or null when the connection has closed.
        /// </summary>
        public XElement Receive()
        {
            MemoryStream document = new MemoryStream();
            int b;
            while ((b = input.ReadByte()) > 0)
                document.WriteByte((byte)b);
            if (b < 0)
                return null;
            return XElement.Parse(Encoding.UTF8.GetString(document.ToArray()));
        }

        public void Close()
        {
            tcpClient.Close();
        }
    }

    public class Client
    {
        private const int CallTimeoutMs = 30000;

        private readonly string address;
        private readonly int port;
        private readonly IClientCallback callback;
        private readonly Queue<MethodResponse> responses = new Queue<MethodResponse>();
        private readonly object sendLock = new object();
        private Transport transport;
        private bool closed = true;
        private bool disconnecting;

        public Client(string address, int port, IClientCallback callback)
        {
            this.address = address;
            this.port = port;
            this.callback = callback;
        }

        public Transport GetTransport()
        {
            return transport;
        }

        public bool Connect(int timeoutMs)
        {
            TcpClient tcpClient = new TcpClient();
            try
            {
                if (!tcpClient.ConnectAsync(address, port).Wait(timeoutMs))
                {
                    tcpClient.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                tcpClient.Close();
                return false;
            }
            transport = new Transport(tcpClient);
            closed = false;
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            callback.NotifyConnectionEstablished();
            return true;
        }

        public bool Disconnect()
        {
            disconnecting = true;
            if (transport != null)
                transport.Close();
            return true;
        }

        public bool SendCall(Call call, out MethodResponse response)
        {
            response = null;
            lock (sendLock)
            {
                try
                {
                    transport.Send(call.ToXml());
                }
                catch (Exception)
                {
                    return false;
                }
                lock (responses)
                {
                    DateTime deadline = DateTime.UtcNow.AddMilliseconds(CallTimeoutMs);
                    while (responses.Count == 0 && !closed)
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            return false;
                        Monitor.Wait(responses, left);
                    }
                    if (responses.Count == 0)
                        return false;
                    response = responses.Dequeue();
                    return true;
                }
            }
        }

        /// <summary>
        /// The peer's own calls are never answered.
        /// </summary>
        protected virtual void OnServerCall(Call call)
        {
        }

        private void ReadLoop()
        {
            try
            {
                XElement document;
                while ((document = transport.Receive()) != null)
                {
                    if (document.Name.LocalName == "methodCall")
                    {
                        OnServerCall(Call.FromXml(document));
                        continue;
                    }
                    lock (responses)
                    {
                        responses.Enqueue(MethodResponse.FromXml(document));
                        Monitor.PulseAll(responses);
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (responses)
            {
                closed = true;
                Monitor.PulseAll(responses);
            }
            transport.Close();
            if (!disconnecting)
                callback.NotifyConnectionLost();
        }
    }
}
