/*
 * Shows a modal dialog that loads the caller's PCHK settings, RTC sync settings and license info
 * into its controls. It writes the edited values back into those same objects only when OK passes
 * its check; Cancel closes it without writing anything. The upgrade-key button runs a key-entry
 * dialog, hands the key to the main-form callback, and replaces the license info shown here with
 * the one the callback returns.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Supplies the message box title, the client passed along with an upgrade key, and the
        /// handling of that key.
        /// </summary>
        IMainFormCallback callback;
        PchkSettings pchkSettings;
        PchkRtcSyncSettings pchkRtcSyncSettings;
        /// <summary>
        /// Replaced after each successful upgrade-key notification, so later redisplays show the
        /// upgraded license.
        /// </summary>
        PchkLicenseInfo pchkLicenseInfo;
        bool firstConfiguration;

        /// <summary>
        /// Edits the given settings in place on OK. The combo box's order follows RtcSyncType.
        /// </summary>
        public ConfigForm(IMainFormCallback callback, PchkSettings pchkSettings, PchkRtcSyncSettings pchkRtcSyncSettings,
            PchkLicenseInfo pchkLicenseInfo, bool firstConfiguration)
        {
            InitializeComponent();
            GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
            this.callback = callback;
            this.pchkSettings = pchkSettings;
            this.pchkRtcSyncSettings = pchkRtcSyncSettings;
            this.pchkLicenseInfo = pchkLicenseInfo;
            this.firstConfiguration = firstConfiguration;
            textBoxLcnComPort.Text = pchkSettings.LcnComPort;
            comboBoxHostComPort.Text = pchkSettings.HostComPort;
            // NumericUpDown throws if the stored value lies outside 0 to the designer's maximum,
            // for example a TCP port above 65535 or a host id above 255.
            numericUpDownHostTCPPort.Value = pchkSettings.HostTCPPort;
            numericUpDownHostId.Value = pchkSettings.HostId;
            numericUpDownInactivityTimeout.Value = pchkSettings.InactivityTimeoutSec;
            // The list has only indexes 0 to 3, so any other enum value makes this throw.
            comboBoxRtcSyncType.SelectedIndex = (int)pchkRtcSyncSettings.RtcSyncType;
            textBoxNtpAddress.Text = pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort;
            // The connection is not handed to the main window before the first configuration ends.
            buttonAddUpgradeKey.Enabled = !firstConfiguration;
            ShowLicenseInfo();
        }

        void ShowLicenseInfo()
        {
            labelLicensee.Text = pchkLicenseInfo.Licensee;
            labelLicenseType.Text = pchkLicenseInfo.LicenseType.ToString();
            // With 10 total and 2 native connections, the untranslated pattern gives "10 (2
            // native)".
            labelConnections.Text = string.Format(I18N._("{0} ({1} native)", MainForm.ApplicationCultureInfo),
                pchkLicenseInfo.MaxTotalConnections, pchkLicenseInfo.MaxNativeConnections);
        }

        /// <summary>
        /// The user changes only when a name is entered; the first configuration requires one.
        /// </summary>
        void buttonOK_Click(object sender, EventArgs e)
        {
            if (firstConfiguration && (textBoxUser.Text.Length == 0 || textBoxPassword.Text.Length == 0))
            {
                MessageBox.Show(this, I18N._("Please enter a username and a password.", MainForm.ApplicationCultureInfo),
                    callback.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (textBoxUser.Text.Length > 0)
                pchkSettings.User = PchkSettings.GenerateUserString(textBoxUser.Text, textBoxPassword.Text);
            pchkSettings.LcnComPort = textBoxLcnComPort.Text;
            // The host combo box is editable, so any typed text is stored, not only the listed
            // entries.
            pchkSettings.HostComPort = comboBoxHostComPort.Text;
            pchkSettings.HostTCPPort = (int)numericUpDownHostTCPPort.Value;
            pchkSettings.HostId = (int)numericUpDownHostId.Value;
            pchkSettings.InactivityTimeoutSec = (int)numericUpDownInactivityTimeout.Value;
            pchkRtcSyncSettings.RtcSyncType = (RtcSyncType)comboBoxRtcSyncType.SelectedIndex;
            pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort = textBoxNtpAddress.Text;
            // Setting DialogResult closes the modal dialog. The early return above keeps the
            // dialog open because buttonOK sets no DialogResult of its own.
            DialogResult = DialogResult.OK;
        }

        void buttonAddUpgradeKey_Click(object sender, EventArgs e)
        {
            EnterKeyFormParams parms = new EnterKeyFormParams(pchkLicenseInfo.Licensee, "");
            // parms.Key is read only after the key dialog returns OK; a cancel leaves the license
            // as it was.
            if (new EnterKeyForm(parms, false).ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                pchkLicenseInfo = callback.NotifyUpgradeKeyAdded(parms.Key, pchkLicenseInfo, callback.GetClient());
                ShowLicenseInfo();
            }
            catch (Exception ex)
            {
                // On failure, the previous license info stays in place and is still the one shown.
                MessageBox.Show(this, I18N._("Error:", MainForm.ApplicationCultureInfo) + " " + ex.Message,
                    callback.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
