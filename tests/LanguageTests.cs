/*
 * Tests how the monitor picks and applies its interface language. It covers switching from English
 * to German through the locale context menu, translating catalogue texts that contain quotes,
 * starting untranslated when no locale folder exists, and opening the help file for the configured
 * language. Each test writes a configuration with a starting language before building forms inside
 * Ui. It then checks control texts, the log, captured dialog texts or a server setting read back
 * over Rpc.
 */
using monitor;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Clicks the locale menu entry whose text equals caption; First throws when no entry
        /// matches, so a misspelled caption fails the test instead of doing nothing.
        /// </summary>
        static void Choose(MainForm form, string caption)
        {
            Get<ContextMenuStrip>(form, "contextMenuStripLocale").Items.Cast<ToolStripItem>().First(item => item.Text == caption).PerformClick();
        }

        [Fact]
        public void GermanSwitchesLiveFromEnglishFollowsOnTheServerAndNeedsARestartBack()
        {
            // Starting from English lets the test check that the switch to German takes effect at
            // once on the open form.
            WriteConfig("en");
            Ui(() =>
            {
                using (new Pchk(4233))
                {
                    MainForm form = Show();
                    // Connecting before the switch lets the test check that the choice also
                    // reaches the server's settings, read back through lcnpchk.getSettings.
                    ConnectFresh(form, 4233);
                    Choose(form, "Deutsch");
                    Assert.Equal("Mit PCHK-Dienst verbinden", Get<Button>(form, "buttonConnect").Text);
                    Assert.Equal("  Meldungen  ", Get<TabPage>(form, "tabPage1").Text);
                    Assert.Equal("de", Rpc(4233, "lcnpchk.getSettings").GetAsStruct()["settings"].GetAsStruct()["language"].GetAsString());
                    // Cancel closes the settings dialog; the text it showed must already be
                    // German.
                    Dialogs settings = new Dialogs(Dialogs.Cancel);
                    using (settings)
                        Click(form, "buttonSettings_Click");
                    Assert.Contains("Benutzername:", settings.Said);
                    // The log message for a stopped service must come out in German too, not only
                    // control captions.
                    Click(form, "buttonUpdateService_Click");
                    Assert.Contains("PCHK-Dienst läuft nicht.", Log(form));
                    form.Close();
                }

                // A new form opened after the first one closed must still start in German, so the
                // choice outlives the form.
                MainForm german = Show();
                Assert.Equal("Mit PCHK-Dienst verbinden", Get<Button>(german, "buttonConnect").Text);
                // Switching back to English only shows a restart notice, answered with OK, and the
                // form keeps its German texts, so only this direction needs a restart.
                Dialogs dialogs = new Dialogs(Dialogs.Ok);
                using (dialogs)
                    Choose(german, "English");
                Assert.Contains("Bitte starten Sie das Programm neu, um die Sprache zu wechseln.", dialogs.Said);
                Assert.Equal("Mit PCHK-Dienst verbinden", Get<Button>(german, "buttonConnect").Text);
                german.Close();
            });
        }

        [Fact]
        public void CatalogueTextsWithQuotesAreTranslated()
        {
            Ui(() => { });
            // The key holds escaped quotes and newlines, and German is passed explicitly, so the
            // result doesn't depend on the configured language; only its start is compared.
            Assert.StartsWith("Wollen Sie die vorhandene Firmware\n\"{0}\"",
                I18N._("Do you really want to replace the existing firmware\n\"{0}\"\nwith file\n\"{1}\"?", CultureInfo.CreateSpecificCulture("de")));
        }

        [Fact]
        public void WithoutALocaleFolderTheProgramStartsUntranslated()
        {
            // A per-process temp folder gets copies of the Data files only, so no locale folder
            // sits in the working directory the form will use.
            string dir = Path.Combine(Path.GetTempPath(), "monitor-no-locale-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(Path.Combine(dir, "Data"));
            // GetFiles("Data") returns paths that start with Data, so "Data/x.xsd" is copied to
            // dir/Data/x.xsd.
            foreach (string file in Directory.GetFiles("Data"))
                File.Copy(file, Path.Combine(dir, file), true);
            // German is configured, so English texts on screen can only come from the missing
            // catalogues.
            WriteConfig("de");
            string home = Directory.GetCurrentDirectory();
            // The static instance field of I18N is cleared through reflection before and after the
            // run, so catalogues loaded by earlier tests aren't reused and the empty state doesn't
            // carry into later tests.
            FieldInfo catalogues = typeof(I18N).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            Ui(() =>
            {
                catalogues.SetValue(null, null);
                Directory.SetCurrentDirectory(dir);
                try
                {
                    MainForm form = Show();
                    Assert.Equal("Connect to PCHK Service", Get<Button>(form, "buttonConnect").Text);
                    // A second form is checked as well, so the untranslated fallback holds beyond
                    // the main form.
                    using (ChangeIpConfigForm change = new ChangeIpConfigForm(new IpConfiguration()))
                        Assert.Equal("Change IP configuration", change.Text);
                    form.Close();
                }
                finally
                {
                    // The working directory is restored even when an assertion fails, because the
                    // other tests resolve Data and config paths relative to it.
                    Directory.SetCurrentDirectory(home);
                    catalogues.SetValue(null, null);
                }
            });
        }

        [Fact]
        public void HelpOpensTheChmOfTheCurrentLanguage()
        {
            // A shell script is written that echoes its arguments into help-viewer.out, and
            // MONO_HELP_VIEWER is set to its path for the help click.
            string viewer = Path.GetFullPath("help-viewer.sh");
            string opened = Path.GetFullPath("help-viewer.out");
            // Removing old output makes the wait below see only this run's file.
            File.Delete(opened);
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > '" + opened + "'\n");
            // The script must be executable before the form can launch it.
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            WriteConfig("de");
            Ui(() =>
            {
                MainForm form = Show();
                Click(form, "buttonHelp_Click");
                // The viewer runs as a separate process, so events are pumped until its output
                // file exists and isn't empty.
                Assert.True(Pump(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0));
                form.Close();
            });
            string asked = File.ReadAllText(opened).Trim();
            // The viewer must get the relative path locale/de/lcnpchk.chm, and that file must
            // exist from the working directory.
            Assert.Equal(Path.Combine("locale", "de", "lcnpchk.chm"), asked);
            Assert.True(File.Exists(asked));
        }
    }
}
