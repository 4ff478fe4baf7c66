/*
 * Dialog that edits an IpConfiguration object in place. The constructor copies the object's DHCP
 * flag, address and mask into the controls, and Apply writes the control values back into that
 * same object. Cancel leaves the object unchanged. Ticking the DHCP box disables the address and
 * mask fields.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
    public partial class ChangeIpConfigForm : Form
    {
        IpConfiguration config;

        public ChangeIpConfigForm(IpConfiguration config)
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the controls it walks already exist.
            GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
            this.config = config;
            // CheckedChanged fires only when the value differs from the designer's unchecked
            // default. A true flag therefore disables the fields, and a false one leaves them
            // enabled as designed.
            checkBoxDHCP.Checked = config.Dhcp;
            textBoxIpAddress.Text = config.IpAddress;
            textBoxSubNetMask.Text = config.SubNetMask;
        }

        void buttonApply_Click(object sender, EventArgs e)
        {
            config.Dhcp = checkBoxDHCP.Checked;
            config.IpAddress = textBoxIpAddress.Text;
            config.SubNetMask = textBoxSubNetMask.Text;
        }

        void checkBoxDHCP_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            labelIpAddress.Enabled = !checkBox.Checked;
            textBoxIpAddress.Enabled = !checkBox.Checked;
            labelSubNetMask.Enabled = !checkBox.Checked;
            textBoxSubNetMask.Enabled = !checkBox.Checked;
        }
    }
}
