/*
 * Tests how the monitor handles its configuration file at start and close. A first start creates
 * the file, and a file that can't be parsed gives the default settings. On close the form saves a
 * file that passes the schema, and the next start restores the address, port, remote choice and
 * language from it.
 */
using monitor;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCopiesDefaultConfigAndListsLanguages()
        {
            // Without a config file this is a first start; the form must create the file and list
            // Deutsch before English in the locale menu.
            if (File.Exists(ConfigFile))
                File.Delete(ConfigFile);
            Ui(() =>
            {
                MainForm form = Show();
                Assert.True(File.Exists(ConfigFile));
                Assert.Equal("LCN-PCHK Monitor", form.Text);
                Assert.StartsWith("LCN-PCHK Monitor has started", Log(form));
                Assert.DoesNotContain("Error while loading Monitor settings", Log(form));
                ToolStripItemCollection languages = Get<ContextMenuStrip>(form, "contextMenuStripLocale").Items;
                Assert.Equal(new[] { "Deutsch", "English" }, new[] { languages[0].Text, languages[1].Text });
                form.Close();
            });
        }

        [Fact]
        public void BrokenConfigGivesDefaults()
        {
            WriteConfig();
            // An unclosed root element makes the file unparsable, which must log the error and
            // fall back to defaults.
            File.WriteAllText(ConfigFile, "<LcnPchkMonitorConfiguration>");
            Ui(() =>
            {
                MainForm form = Show();
                Assert.Contains("Error while loading Monitor settings. Defaults are used.", Log(form));
                // localhost is the default server address after a failed load.
                Assert.Equal("localhost", Get<TextBox>(form, "textBoxServerAddress").Text);
                form.Close();
            });
        }

        [Fact]
        public void CloseSavesAValidConfigThatTheNextStartReads()
        {
            // German is configured up front so the saved Language element can be checked to keep
            // it.
            WriteConfig("de");
            Ui(() =>
            {
                MainForm form = Show();
                Get<RadioButton>(form, "radioButtonRemoteMachine").Checked = true;
                Get<TextBox>(form, "textBoxServerAddress").Text = "127.0.0.1";
                Get<TextBox>(form, "textBoxServerPort").Text = "4299";
                form.Close();

                XmlDocument saved = new XmlDocument();
                saved.Load(ConfigFile);
                // The saved file is validated against the schema in Data; any validation message
                // fails the test.
                saved.Schemas.Add(null, Path.Combine("Data", "lcnpchkmonitorconfig.xsd"));
                saved.Validate((sender, e) => Assert.Fail(e.Message));
                Assert.Equal("de", saved.SelectSingleNode("//General/Language").InnerText);

                form = Show();
                Assert.Equal("127.0.0.1", Get<TextBox>(form, "textBoxServerAddress").Text);
                Assert.Equal("4299", Get<TextBox>(form, "textBoxServerPort").Text);
                Assert.True(Get<RadioButton>(form, "radioButtonRemoteMachine").Checked);
                // The reloaded culture must be German, and the log must show no configuration
                // validation message.
                Assert.Equal("de", MainForm.ApplicationCultureInfo.TwoLetterISOLanguageName);
                Assert.DoesNotContain("Configuration validation", Log(form));
                form.Close();
            });
        }
    }
}
