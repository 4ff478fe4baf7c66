/*
 * Holds an addressing mode with optional static values. The parameterless constructor means DHCP
 * with no address or mask. The two-argument constructor means a static address and mask. All three
 * properties stay settable afterwards, which is how ChangeIpConfigForm stores edits.
 */
namespace monitor
{
    public class IpConfiguration
    {
        private bool dhcp;

        public bool Dhcp
        {
            get { return dhcp; }
            set { dhcp = value; }
        }

        private string ipAddress;

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        private string subNetMask;

        public string SubNetMask
        {
            get { return subNetMask; }
            set { subNetMask = value; }
        }

        public IpConfiguration()
        {
            dhcp = true;
        }

        public IpConfiguration(string ipAddress, string subNetMask)
        {
            this.dhcp = false;
            this.ipAddress = ipAddress;
            this.subNetMask = subNetMask;
        }
    }
}
