using System;
using System.Net;
using System.Net.Sockets;

namespace monitor
{
    public class MyUdpClient : UdpClient
    {
        /// <summary>
        /// Returning true keeps the receive loop running for further datagrams.
        /// </summary>
        public delegate bool AsyncReceiveCallback(byte[] bytes, string lastRequestId, IPEndPoint remoteEP);

        private IPEndPoint remoteIpEndPoint;
        private AsyncReceiveCallback callback;
        private string lastRequestId;

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                MyUdpClient udpClient = (MyUdpClient)ar.AsyncState;
                // Only seeds the ref argument; EndReceive replaces it with the sender's endpoint.
                IPEndPoint longRemoteEP = (IPEndPoint)udpClient.Client.LocalEndPoint;
                byte[] bytes = udpClient.EndReceive(ar, ref longRemoteEP);
                if (callback(bytes, lastRequestId, longRemoteEP) == true)
                {
                    // Passes the same state object on, so the next callback casts it again.
                    BeginReceive(new AsyncCallback(ReceiveCallback), ar.AsyncState);
                }
            }
            catch (Exception)
            {
                // if the socket is dead - stop the async operation
            }
        }

        public MyUdpClient(IPEndPoint remoteIpEndPoint, AsyncReceiveCallback callback)
            : base(0)
        {
            this.remoteIpEndPoint = remoteIpEndPoint;
            this.callback = callback;
            // The endpoint's address is joined as a multicast group with a time-to-live of 255.
            JoinMulticastGroup(remoteIpEndPoint.Address, 255);
        }

        public void Send(byte[] bytes, string requestId)
        {
            // The id is read when a reply arrives, so a newer Send made before then tags later
            // replies with the newer id.
            lastRequestId = requestId;
            Send(bytes, bytes.Length, remoteIpEndPoint);
            BeginReceive(new AsyncCallback(ReceiveCallback), this);
        }
    }
}
