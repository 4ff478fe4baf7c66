/*
 * Dialog that edits the licensee and key of a caller's EnterKeyFormParams, copying the box
 * contents back into that object in buttonOK_Click.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
    public partial class EnterKeyForm : Form
    {
        EnterKeyFormParams parms;

        /// <summary>
        /// Without askLicensee, the licensee in parms is only shown.
        /// </summary>
        public EnterKeyForm(EnterKeyFormParams parms, bool askLicensee)
        {
            InitializeComponent();
            GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
            this.parms = parms;
            textBoxLicensee.Text = parms.Licensee;
            textBoxLicensee.ReadOnly = !askLicensee;
            textBoxKey.Text = parms.Key;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            // A read-only licensee is copied back unchanged, except that a null one comes back as
            // an empty string.
            parms.Licensee = textBoxLicensee.Text;
            parms.Key = textBoxKey.Text;
        }
    }
}
