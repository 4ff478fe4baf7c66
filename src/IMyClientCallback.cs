/*
 * Connection callback that also receives server messages forwarded by MyClient.
 */
using System;

namespace monitor
{
    public interface IMyClientCallback : LCN.RPC.IClientCallback
    {
        void NewMessage(DateTime timeStamp, int desc, string text);
    }
}
