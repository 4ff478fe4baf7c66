/*
 * Login dialog titled with the monitor's name. On OK it combines the user name and password
 * through PchkSettings.GenerateUserString and stores the result in the caller's
 * UserLoginFormParams.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
    public partial class UserLoginForm : Form
    {
        UserLoginFormParams parms;

        public UserLoginForm(IMainFormCallback callback, UserLoginFormParams parms)
        {
            InitializeComponent();
            GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
            this.Text = callback.GetAppMonitorName();
            this.parms = parms;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            parms.User = PchkSettings.GenerateUserString(textBoxUser.Text, textBoxPassword.Text);
        }
    }
}
