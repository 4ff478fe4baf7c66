/*
 * Tests the main form's service controls. A local PCHK service is started, reached again by a new
 * form, and stopped. Choosing a remote machine disables the start and stop buttons, even after the
 * server address changes.
 */
using monitor;
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class ServiceTests
    {
        [Fact]
        public void LocalServiceStartsConnectsOnStartAndStops()
        {
            WriteConfig();
            // The environment variable gives the command for LCN_PCHK_Service, running pchk.exe on
            // port 4220; its pid file is deleted first and the form must then report the service
            // as not running.
            Environment.SetEnvironmentVariable("SERVICE_CMD_LCN_PCHK_Service", "mono pchk.exe --port 4220");
            File.Delete(Path.Combine(Path.GetTempPath(), "service-LCN_PCHK_Service.pid"));
            Ui(() =>
            {
                MainForm form = Show();
                Assert.Equal("LCN-PCHK Service", Get<TextBox>(form, "textBoxServiceName").Text);
                Assert.Contains("PCHK Service is not running.", Log(form));
                Assert.True(Get<Button>(form, "buttonStartService").Enabled);

                Click(form, "buttonStartService_Click");
                Assert.Contains("PCHK Service started", Log(form));
                Assert.True(Get<Button>(form, "buttonStopService").Enabled);
                Assert.False(Get<Button>(form, "buttonStartService").Enabled);
                form.Close();
                // The service keeps running after the form closes; Pump waits until port 4220 is
                // listening.
                Assert.True(Pump(() => Listening(4220)));

                // The next form connects to the running service as it opens, so its dialogs,
                // ending with the login, must be scripted around Show.
                using (new Dialogs(Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok, Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", Password)))
                    form = Show();
                Assert.True(IsConnected(form));

                Click(form, "buttonStopService_Click");
                Assert.Contains("PCHK Service stopped", Log(form));
                Assert.True(Get<Button>(form, "buttonStartService").Enabled);
                // Port 4220 must already be free once the stop click returns, so no Pump is used.
                Assert.False(Listening(4220));
                form.Close();
            });
        }

        [Fact]
        public void RemoteMachineDisablesServiceButtonsAndEnterRetargetsTheService()
        {
            WriteConfig();
            Ui(() =>
            {
                MainForm form = Show();
                Get<RadioButton>(form, "radioButtonRemoteMachine").Checked = true;
                Assert.False(Get<Button>(form, "buttonStartService").Enabled);
                Assert.False(Get<Button>(form, "buttonStopService").Enabled);

                TextBox address = Get<TextBox>(form, "textBoxServerAddress");
                address.Text = "otherhost";
                // Changing the address makes the form query service info from otherhost; the
                // failure is logged and the start button stays disabled.
                Type(address);
                Assert.Contains("Get PCHK Service info failed: ", Log(form));
                Assert.False(Get<Button>(form, "buttonStartService").Enabled);
                form.Close();
            });
        }
    }
}
