/*
 * The RTC synchronization modes: unknown, disabled, system time or NTP time.
 */
namespace monitor
{
    public enum RtcSyncType
    {
        LCNRTCSYNC_UNKNOWN,
        LCNRTCSYNC_DISABLED,
        LCNRTCSYNC_SYSTEMTIME,
        LCNRTCSYNC_NTPTIME
    }
}
