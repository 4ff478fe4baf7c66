/*
 * A mutable licensee and key pair that EnterKeyForm reads to fill its boxes and then overwrites
 * with the edited values, so the caller and the dialog share one instance.
 */
namespace monitor
{
    public class EnterKeyFormParams
    {
        private string licensee;

        public string Licensee
        {
            get { return licensee; }
            set { licensee = value; }
        }

        private string key;

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public EnterKeyFormParams(string licensee, string key)
        {
            this.licensee = licensee;
            this.key = key;
        }
    }
}
