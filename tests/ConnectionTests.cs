/*
 * Drives the main monitor window against a separate Pchk server process, one per test and each on
 * its own port. The tests check connecting, losing the connection, statistics polling, host-client
 * counting, message colours, log clearing and sending messages. Each test writes a fresh
 * configuration and then runs its whole body through Ui, so every form is created and pumped on
 * the harness's single STA thread. Pchk instances sit in using blocks, so the process is killed
 * even when an assertion fails. Most tests first call ConnectFresh, which answers the licence and
 * first-user dialogs, before checking anything else.
 */
using monitor;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ConnectShowsTheServersSettings()
        {
            WriteConfig();
            Ui(() =>
            {
                // The using block kills the server process after the form closes, and port 4221 is
                // used by no other test.
                using (new Pchk(4221))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4221);
                    // The expected values are the settings the freshly started server reports:
                    // COM1, a TCP/IP host port and TCP port 4114.
                    Assert.Equal("COM1", Get<TextBox>(form, "textBoxComPort").Text);
                    Assert.Equal("TCP/IP", Get<TextBox>(form, "textBoxHostPort").Text);
                    Assert.Equal("4114", Get<TextBox>(form, "textBoxHostTCPPort").Text);
                    Assert.Contains("Get PCHK settings succeeded", Log(form));
                    Assert.Contains("Connected to PCHK server stand-in 1.0", Log(form));
                    form.Close();
                }
            });
        }

        [Fact]
        public void NoServerAndLostServerLeaveTheWindowDisconnected()
        {
            WriteConfig();
            Ui(() =>
            {
                MainForm form = Show();
                // Nothing listens on 4222 yet, so no dialog is expected; the window should log the
                // failure and stay disconnected.
                Connect(form, 4222);
                Assert.Contains("Cannot connect PCHK configuration.", Log(form));
                Assert.False(IsConnected(form));

                // The using ends right after connecting, which kills the process, so the window
                // must notice the loss by itself; the log wait pumps messages until it does.
                using (new Pchk(4222))
                    ConnectFresh(form, 4222);
                Assert.True(WaitForLog(form, "Connection to PCHK configuration was lost."));
                // This is checked through Pump rather than directly, since the button state is
                // only expected to settle after the window has handled the loss.
                Assert.True(Pump(() => Get<Button>(form, "buttonConnect").Enabled));
                Assert.False(IsConnected(form));
                // "-" is what the COM port box is expected to show once disconnected.
                Assert.Equal("-", Get<TextBox>(form, "textBoxComPort").Text);
                form.Close();
            });
        }

        [Fact]
        public void PollsFillStatisticsAndCountHostClients()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4223))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4223);
                    ListView statistics = Get<ListView>(form, "listViewStats");
                    // Five rows are expected, and WriteConfig shortens the poll interval to 200 ms
                    // so they fill quickly.
                    Assert.True(Pump(() => statistics.Items.Count == 5));
                    Assert.Equal(new[] { "bool", "double", "int", "string" },
                        statistics.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).Distinct().OrderBy(type => type));
                    // Row 2 serves as a value that changes between polls; the next wait passes
                    // only once a later poll has replaced its text while the row count stays at 5.
                    string uptime = statistics.Items[2].SubItems[2].Text;
                    Assert.True(Pump(() => statistics.Items.Count == 5 && statistics.Items[2].SubItems[2].Text != uptime));

                    // A plain TCP client on port 4114, the host port reported above, should raise
                    // the logged host-client count to 1, and disposing it should bring the count
                    // back to 0.
                    using (new TcpClient("127.0.0.1", 4114))
                    {
                        Assert.True(WaitForLog(form, "Connected to host: 1"));
                        Assert.True(Pump(() => Get<Label>(form, "labelHostConnState").Text == "Ready (1 client)"));
                    }
                    Assert.True(WaitForLog(form, "Connected to host: 0"));
                    form.Close();
                }
            });
        }

        [Fact]
        public void ServerMessagesAreColouredByDescAndTheLogClears()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4224))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4224);
                    using (new TcpClient("127.0.0.1", 4114))
                        Assert.True(WaitForLog(form, "Connected to host: 1"));
                    // Waiting for the disconnect line puts both host-client entries in the log
                    // before the settings change.
                    Assert.True(WaitForLog(form, "disconnected."));
                    // Changing the COM port in the settings dialog makes the server report a
                    // settings change, which gives a second kind of message whose colour can be
                    // checked.
                    using (new Dialogs(Dialogs.Fill("&OK", "textBoxLcnComPort", "/dev/null")))
                        Click(form, "buttonSettings_Click");
                    Assert.True(WaitForLog(form, "Settings changed by"));

                    RichTextBox log = Get<RichTextBox>(form, "richTextBoxMessages");
                    // Selecting four characters, starting five past the start of each message,
                    // lands inside its text, so SelectionColor gives that message's colour: green
                    // for the host-client entry and blue for the settings change.
                    log.Select(log.Text.IndexOf("Host client") + 5, 4);
                    Assert.Equal(Color.Green, log.SelectionColor);
                    log.Select(log.Text.IndexOf("Settings changed by") + 5, 4);
                    Assert.Equal(Color.Blue, log.SelectionColor);
                    form.Close();
                }

                // A second window is opened with a clear count of 1; its log must no longer hold
                // the start-up line but must still hold the service-info line.
                WriteConfig(clearMessagesLineCount: 1);
                MainForm cleared = Show();
                Assert.DoesNotContain("Monitor has started", Log(cleared));
                Assert.Contains("Get PCHK Service info succeeded.", Log(cleared));
                cleared.Close();
            });
        }

        [Fact]
        public void MessagesReachHostClientsUnlessTheyStartWithACommandCharacter()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4225))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4225);
                    using (TcpClient host = new TcpClient("127.0.0.1", 4114))
                    {
                        // The timeout makes the final ReadLine fail after 5 s instead of blocking
                        // the UI thread forever if the message never arrives.
                        host.ReceiveTimeout = 5000;
                        Assert.True(WaitForLog(form, "Connected to host: 1"));
                        TextBox message = Get<TextBox>(form, "textBoxMessage");
                        message.Text = "$refused";
                        // The refusal appears as a modal dialog, so Dialogs answers it with OK and
                        // records its text for the assertion below.
                        Dialogs dialogs = new Dialogs(Dialogs.Ok);
                        using (dialogs)
                            Click(form, "buttonSend_Click");
                        Assert.Contains("should not start with '$', '!' or '#'", dialogs.Said);

                        message.Text = "hello clients";
                        // No Dialogs is set up here, because sending a valid message is expected
                        // to open no dialog; the host client then reads the message back as one
                        // line.
                        Click(form, "buttonSend_Click");
                        Assert.Equal("hello clients", new StreamReader(host.GetStream()).ReadLine());
                    }
                    form.Close();
                }
            });
        }
    }
}
