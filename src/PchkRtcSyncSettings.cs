/*
 * Pairs an RTC sync mode with an NTP address string that may carry a port. Equals compares both
 * fields, and Clone copies them into a new instance.
 */
using System;

namespace monitor
{
    public class PchkRtcSyncSettings : ICloneable
    {
        private RtcSyncType rtcSyncType;
        public RtcSyncType RtcSyncType
        {
            get { return rtcSyncType; }
            set { rtcSyncType = value; }
        }
        
        private string rtcSyncNtpAddressWithOptPort;
        public string RtcSyncNtpAddressWithOptPort
        {
            get { return rtcSyncNtpAddressWithOptPort; }
            set { rtcSyncNtpAddressWithOptPort = value; }
        }

        public PchkRtcSyncSettings(RtcSyncType rtcSyncType, string rtcSyncNtpAddressWithOptPort)
        {
            this.rtcSyncType = rtcSyncType;
            this.rtcSyncNtpAddressWithOptPort = rtcSyncNtpAddressWithOptPort;
        }

        public override bool Equals(object obj)
        {
            // The cast requires obj to be a PchkRtcSyncSettings; null or any other type throws.
            return RtcSyncType == ((PchkRtcSyncSettings)obj).RtcSyncType &&
                RtcSyncNtpAddressWithOptPort == ((PchkRtcSyncSettings)obj).RtcSyncNtpAddressWithOptPort;
        }

        public override int GetHashCode()
        {
            // A constant keeps equal objects at equal hash codes, but it puts every instance in
            // the same hash bucket.
            return 0;
        }

        public object Clone()
        {
            return new PchkRtcSyncSettings(RtcSyncType, RtcSyncNtpAddressWithOptPort);
        }
    }
}
