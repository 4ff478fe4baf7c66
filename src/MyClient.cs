using LCN.RPC;

namespace monitor
{
    /// <summary>
    /// Connection to the PCHK configuration port. The server's lcnpchk.newMessage calls go to the
    /// callback.
    /// </summary>
    public class MyClient : Client
    {
        private IMyClientCallback callback;

        public MyClient(string address, int port, IMyClientCallback callback)
            : base(address, port, callback)
        {
            this.callback = callback;
        }

        protected override void OnServerCall(Call call)
        {
            if (call.GetMethodName() == "lcnpchk.newMessage")
                callback.NewMessage(call.GetParams()[0].GetAsDateTime(), call.GetParams()[1].GetAsInt(), call.GetParams()[2].GetAsString());
        }
    }
}
