/*
 * Main-form services: application names, the current MyClient, and handling of an added upgrade
 * key.
 */
namespace monitor
{
    public interface IMainFormCallback
    {
        string GetAppName();
        string GetAppMonitorName();
        MyClient GetClient();
        PchkLicenseInfo NotifyUpgradeKeyAdded(string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient);
    }
}
