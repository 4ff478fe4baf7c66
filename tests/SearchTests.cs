/*
 * Tests the search window opened from the main form. It checks that the local PCHK server appears
 * with three service nodes, that OK on a service connects the main form to it, and that the IP
 * configuration changes only after a correct login. The search window and the dialogs that follow
 * are scripted through Dialogs handlers. The machine node's tooltip is read back to see the
 * configuration the server now reports.
 */
using monitor;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static tests.Harness;

namespace tests
{
    public class SearchTests
    {
        /// <summary>
        /// Pumps until the tree holds exactly one machine with three service children, then returns
        /// that machine; the assertion fails if the search never settles in that shape.
        /// </summary>
        static TreeNode Machine(Form search)
        {
            TreeView tree = Get<TreeView>(search, "treeView");
            Assert.True(Pump(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 3));
            return tree.Nodes[0];
        }

        /// <summary>
        /// Opens Search..., clicks "Change IP configuration" and answers its two dialogs.
        /// </summary>
        static void ChangeIpConfiguration(MainForm form, Action<Form> change, string password)
        {
            // The first handler finds the Change IP configuration node, expands its machine and
            // processes events so the node gets on-screen bounds. It then clicks two pixels inside
            // those bounds through treeView_Click and cancels the search window.
            Dialogs dialogs = new Dialogs(
                search =>
                {
                    TreeNode service = Machine(search).Nodes.Cast<TreeNode>().First(node => node.Text == "Change IP configuration");
                    service.Parent.Expand();
                    Application.DoEvents();
                    TreeView tree = Get<TreeView>(search, "treeView");
                    Call(search, "treeView_Click", tree, new MouseEventArgs(MouseButtons.Left, 1, service.Bounds.X + 2, service.Bounds.Y + 2, 0));
                    Dialogs.Cancel(search);
                },
                change,
                Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", password));
            using (dialogs)
                Click(form, "buttonSearchPchks_Click");
            Assert.Equal(0, dialogs.Left);
        }

        /// <summary>
        /// Opens the search again only to read the machine node's tooltip, then cancels; null is
        /// returned if the handler never ran.
        /// </summary>
        static string Description(MainForm form)
        {
            string description = null;
            using (new Dialogs(search =>
            {
                description = Machine(search).ToolTipText;
                Dialogs.Cancel(search);
            }))
                Click(form, "buttonSearchPchks_Click");
            return description;
        }

        [Fact]
        public void SearchListsTheServerAndOkConnectsToIt()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4231))
                {
                    MainForm form = Show();
                    string[] services = null;
                    string machine = null;
                    // The search handler records the machine and service texts, selects the first
                    // service and presses OK; the remaining handlers answer the dialogs that
                    // follow, ending with the login.
                    Dialogs dialogs = new Dialogs(
                        search =>
                        {
                            TreeNode node = Machine(search);
                            machine = node.Text;
                            services = node.Nodes.Cast<TreeNode>().Select(service => service.Text).ToArray();
                            Get<TreeView>(search, "treeView").SelectedNode = node.Nodes[0];
                            Dialogs.Press(search, "OK");
                        },
                        Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok, Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", Password));
                    using (dialogs)
                        Click(form, "buttonSearchPchks_Click");
                    // The machine text carries the loopback address in parentheses.
                    Assert.Contains("(127.0.0.1)", machine);
                    Assert.Equal(new[] { "Change IP configuration", "PCHK configuration Port: 4231 (TCP)", "PCHK bus Port: 4114 (TCP)" }, services);
                    // OK copies the found address and the configuration port 4231 into the main
                    // form's server fields.
                    Assert.Equal("127.0.0.1", Get<TextBox>(form, "textBoxServerAddress").Text);
                    Assert.Equal("4231", Get<TextBox>(form, "textBoxServerPort").Text);
                    Assert.True(IsConnected(form));
                    form.Close();
                }
            });
        }

        [Fact]
        public void ChangeIpConfigurationNeedsTheStoredLogin()
        {
            WriteConfig();
            Ui(() =>
            {
                using (new Pchk(4232))
                {
                    MainForm form = Show();
                    ConnectFresh(form, 4232);

                    // With a wrong password the tooltip shows no IP configuration at all, so
                    // nothing was applied.
                    ChangeIpConfiguration(form, Dialogs.Fill("&Apply", "checkBoxDHCP", false, "textBoxIpAddress", "10.1.2.3", "textBoxSubNetMask", "255.255.255.0"), "wrong");
                    Assert.DoesNotContain("IP configuration", Description(form));

                    ChangeIpConfiguration(form, Dialogs.Fill("&Apply", "checkBoxDHCP", false, "textBoxIpAddress", "10.1.2.3", "textBoxSubNetMask", "255.255.255.0"), Password);
                    Assert.EndsWith("IP configuration: 10.1.2.3/255.255.255.0", Description(form));

                    // Checking DHCP alone, with no address fields, switches the reported
                    // configuration to DHCP.
                    ChangeIpConfiguration(form, Dialogs.Fill("&Apply", "checkBoxDHCP", true), Password);
                    Assert.EndsWith("IP configuration: DHCP", Description(form));
                    form.Close();
                }
            });
        }
    }
}
