/*
 * Exercises the dialogs the main window opens while connecting, changing settings and updating
 * firmware. Each dialog is answered with a scripted step through Dialogs, and the test then checks
 * the window's log, the recorded dialog texts and, through a direct RPC call, what the server
 * really stored. Connect and the Dialogs constructor take their steps in the order the dialogs
 * appear, so each step list mirrors the expected dialog sequence. Some tests start the server with
 * options, such as an older protocol or a firmware mode, to reach the paths that depend on them.
 */
using LCN.RPC;
using monitor;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class DialogTests
    {
        /// <summary>
        /// Reads the settings straight from the server with lcnpchk.getSettings, bypassing the
        /// window, so assertions see the stored state.
        /// </summary>
        static Map<string, Value> ServerSettings(int port)
        {
            return Rpc(port, "lcnpchk.getSettings").GetAsStruct();
        }

        [Fact]
        public void FirstConfigurationNeedsAUserAndStoresIt()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4226))
                {
                    MainForm form = Show();
                    // Compared with ConnectFresh, the first-user dialog is cancelled instead of
                    // filled, and an extra OK answers the following message; with no user created,
                    // the server must still report noUser.
                    Connect(form, 4226, Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok);
                    Assert.Contains("PCHK configuration was not completed.", Log(form));
                    Assert.False(IsConnected(form));
                    Assert.True(ServerSettings(4226)["noUser"].GetAsBool());

                    // Pressing OK while the fields are still empty is expected to raise a warning
                    // box. Press blocks inside that modal box's loop, where the timer answers it
                    // with the last Ok step; only then are the credentials filled and OK pressed
                    // again.
                    Dialogs dialogs = Connect(form, 4226, Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok,
                        config =>
                        {
                            Dialogs.Press(config, "OK");
                            Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", Password)(config);
                        },
                        Dialogs.Ok);
                    Assert.Contains("The PCHK is not yet configured.", dialogs.Said);
                    Assert.Contains("Please enter a username and a password.", dialogs.Said);
                    Assert.Contains("SetSettings succeeded.", Log(form));
                    Assert.True(IsConnected(form));
                    Assert.False(ServerSettings(4226)["noUser"].GetAsBool());
                    form.Close();
                }
            });
        }

        [Fact]
        public void KeysAreRefusedAndCancelGoesOnConnecting()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4227))
                {
                    MainForm form = Show();
                    // The licence dialog is filled with a licensee and key that the server is
                    // expected to reject, and this attempt ends without a connection.
                    Connect(form, 4227, Dialogs.Ok, Dialogs.Fill("&OK", "textBoxLicensee", "Someone", "textBoxKey", "ABCD-1234"));
                    Assert.Contains("Failed to set product key in PCHK: The key is not valid.", Log(form));
                    Assert.False(IsConnected(form));

                    // An ordinary connect to the same server must still succeed after the refused
                    // key.
                    ConnectFresh(form, 4227);
                    Assert.True(IsConnected(form));
                    using (new TcpClient("127.0.0.1", 4114))
                        Assert.True(WaitForLog(form, "Connected to host: 1"));
                    // Single fails on zero or on several matches, so only the client opened just
                    // above may have been logged.
                    Assert.Single(Regex.Matches(Log(form), "Host client .* connected"));
                    // The upgrade-key button opens a key dialog from inside the settings dialog;
                    // the Fill step answers it, Ok answers the refusal, and only after Press
                    // returns is the settings dialog cancelled.
                    Dialogs dialogs = new Dialogs(
                        config =>
                        {
                            Dialogs.Press(config, "Add upgrade key...");
                            Dialogs.Cancel(config);
                        },
                        Dialogs.Fill("&OK", "textBoxKey", "UPGRADE-1"),
                        Dialogs.Ok);
                    using (dialogs)
                        Click(form, "buttonSettings_Click");
                    Assert.Contains("Failed to add upgrade key in PCHK: The key is not valid.", dialogs.Said);
                    form.Close();
                }
            });
        }

        [Fact]
        public void SettingsSendOnlyWhatChanged()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4228))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4228);
                    // The sync-type combo box is set by index 3, which the server must afterwards
                    // report as SyncNtpTime together with the address typed here.
                    using (new Dialogs(Dialogs.Fill("&OK", "textBoxLcnComPort", "/dev/null", "comboBoxRtcSyncType", 3, "textBoxNtpAddress", "127.0.0.1:123")))
                        Click(form, "buttonSettings_Click");
                    Assert.Equal("/dev/null", Get<TextBox>(form, "textBoxComPort").Text);
                    Assert.Contains("SetRtcSyncSettings succeeded.", Log(form));
                    // The COM port change is expected to produce an LCN-Connected line, which is
                    // awaited before the sync settings are read back.
                    Assert.True(WaitForLog(form, "LCN-Connected"));
                    Map<string, Value> rtc = Rpc(4228, "lcnpchk.getRtcSyncSettings").GetAsStruct();
                    Assert.Equal("SyncNtpTime", rtc["type"].GetAsString());
                    Assert.Equal("127.0.0.1:123", rtc["addressWithOptPort"].GetAsString());

                    // Counts the success lines of both settings calls so far; pressing OK on the
                    // unchanged dialog must add none, which shows that only changed values are
                    // sent.
                    int sent = Regex.Matches(Log(form), "Set(Rtc)?Settings succeeded").Count;
                    using (new Dialogs(Dialogs.Ok))
                        Click(form, "buttonSettings_Click");
                    Assert.Equal(sent, Regex.Matches(Log(form), "Set(Rtc)?Settings succeeded").Count);
                    form.Close();
                }
            });
        }

        [Fact]
        public void OlderProtocolLogsInAndRefusesAWrongPassword()
        {
            WriteConfig();
            Ui(() =>
            {
                // The server runs with protocol 1.1, where changing settings is expected to need a
                // login.
                using (new Pchk(4229, "--protocol", "1.1"))
                {
                    MainForm form = Show();
                    // The first window creates the user; the second window then answers only the
                    // licence prompt, so it connects without having logged in.
                    ConnectFresh(form, 4229);
                    form.Close();

                    form = Show();
                    Connect(form, 4229, Dialogs.Ok, Dialogs.Cancel);
                    Dialogs dialogs = new Dialogs(Dialogs.Fill("&OK", "textBoxLcnComPort", "/dev/null"),
                        Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", "wrong"), Dialogs.Ok);
                    using (dialogs)
                        Click(form, "buttonSettings_Click");
                    // Seen[0] is the settings dialog, and Seen[1] must be the login form offered
                    // after it.
                    Assert.StartsWith("UserLoginForm", dialogs.Seen[1]);
                    Assert.Contains("Access denied: wrong user name or password.", Log(form));
                    // The wrong password must leave the server's COM port at COM1.
                    Assert.Equal("COM1", ServerSettings(4229)["settings"].GetAsStruct()["LCNComPort"].GetAsString());

                    // Repeating the change with the right password stores the new port, which is
                    // read back below.
                    using (new Dialogs(Dialogs.Fill("&OK", "textBoxLcnComPort", "/dev/null"),
                        Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", Password)))
                        Click(form, "buttonSettings_Click");
                    Assert.Equal("/dev/null", ServerSettings(4229)["settings"].GetAsStruct()["LCNComPort"].GetAsString());
                    form.Close();
                }
            });
        }

        [Fact]
        public void FirmwareIsSentAndTheRestartFlagDecidesTheDisconnect()
        {
            WriteConfig();
            // The file holds 1234 zero bytes, and the expected log line repeats that size to show
            // the whole file reached the server.
            string file = Path.GetFullPath("firmware.bin");
            File.WriteAllBytes(file, new byte[1234]);
            // Answers the open-file dialog by typing the full path into its first editable
            // drop-down combo box and pressing Open.
            Action<Form> open = dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Dialogs.Press(dialog, "Open");
            };
            Ui(() =>
            {
                // Both modes reuse port 4230 in turn; each Pchk is disposed, killing its process,
                // before the next one starts.
                foreach (string mode in new[] { "restart", "manual" })
                    using (new Pchk(4230, "--firmware", mode))
                    {
                        MainForm form = Show();
                        ConnectFresh(form, 4230);
                        Assert.True(Get<Button>(form, "buttonUpdateFirmware").Visible);
                        Get<OpenFileDialog>(form, "openFileDialogUpdateFirmware").InitialDirectory = Path.GetDirectoryName(file);
                        Dialogs dialogs = new Dialogs(open, Dialogs.Ok, Dialogs.Ok);
                        using (dialogs)
                            Click(form, "buttonUpdateFirmware_Click");
                        // Seen[0] is the file dialog; Seen[1] must be a confirmation naming the
                        // file, and Seen[2] the closing message, whose text depends on the mode.
                        Assert.Contains("firmware.bin", dialogs.Seen[1]);
                        Assert.True(WaitForLog(form, "Firmware update received: 1234 bytes."));
                        // In restart mode the window is expected to drop the connection after the
                        // update; in manual mode it stays connected.
                        if (mode == "restart")
                        {
                            Assert.Contains("The device will now restart.", dialogs.Seen[2]);
                            Assert.False(IsConnected(form));
                        }
                        else
                        {
                            Assert.Contains("You have to restart the device manually.", dialogs.Seen[2]);
                            Assert.True(IsConnected(form));
                        }
                        form.Close();
                    }

                // With protocol 1.1 and a wrong password, the login form is the third dialog and
                // the error message the fourth, and the connection must survive the refused
                // update.
                using (new Pchk(4230, "--protocol", "1.1", "--firmware", "manual"))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4230);
                    form.Close();

                    form = Show();
                    Connect(form, 4230, Dialogs.Ok, Dialogs.Cancel);
                    Get<OpenFileDialog>(form, "openFileDialogUpdateFirmware").InitialDirectory = Path.GetDirectoryName(file);
                    Dialogs dialogs = new Dialogs(open, Dialogs.Ok, Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", "wrong"), Dialogs.Ok);
                    using (dialogs)
                        Click(form, "buttonUpdateFirmware_Click");
                    Assert.Contains("Update firmware failed: Access denied: wrong user name or password.", Log(form));
                    Assert.Contains("Error: Update firmware failed", dialogs.Seen[3]);
                    Assert.True(IsConnected(form));
                    form.Close();
                }
            });
        }
    }
}
