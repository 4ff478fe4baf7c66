/*
 * Shared test plumbing: one background STA thread that runs every test body, a configuration
 * written under a per-process temporary folder, message pumping with timeouts, reflection access
 * to the forms' private fields and handlers, and the Pchk and Dialogs helpers. Tests queue their
 * bodies through Ui, which blocks the xUnit thread until the body finishes and rethrows any
 * failure there. Every form must live on that one thread and the configuration file is shared, so
 * the assembly attribute turns off parallel test runs. Dialogs answers modal windows from a
 * WinForms timer, so it only acts while that thread is pumping messages.
 */
using LCN.RPC;
using monitor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Runs the monitor's forms on one thread of their own, with the program's files beside it and
    /// its configuration in a folder of the test run.
    /// </summary>
    static class Harness
    {
        public const string User = "admin";
        public const string Password = "secret";

        /// <summary>
        /// Bodies for the UI thread; the consuming loop started in the static constructor runs them
        /// one at a time, in the order they were added.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>
        /// Set once in the static constructor; WriteConfig overwrites this file before each test.
        /// </summary>
        public static readonly string ConfigFile;

        static Harness()
        {
            // Makes relative paths such as Data/defaultConfig.xml and pchk.exe resolve against the
            // test output folder, whatever folder the runner started in.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string home = Path.Combine(Path.GetTempPath(), "monitor-tests-" + Process.GetCurrentProcess().Id);
            // The configuration path below is built under this folder, and the process id in the
            // name keeps concurrent runs apart.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            ConfigFile = Path.Combine(home, "LCN-PCHK Monitor", "lcnpchkmonitorconfig.xml");
            // The loop never ends; as a background thread it does not keep the process alive after
            // xUnit finishes, and STA is what WinForms dialogs such as OpenFileDialog require.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Ui(Action action)
        {
            // error is written on the UI thread and read here only after done is set, so the wait
            // orders the write before the read.
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            // Waits with no timeout, so a body that never returns hangs the run.
            done.Wait();
            // ExceptionDispatchInfo rethrows with the original stack trace, so a failed assertion
            // is reported where it happened.
            if (error != null)
                error.Throw();
        }

        /// <summary>
        /// Builds the configuration from the shipped default by text replacement. Each fragment
        /// must appear exactly as written in the default file, or that setting silently keeps its
        /// default. The poll interval drops from 5000 to 200 ms so that statistics update within
        /// the tests' waits.
        /// </summary>
        public static void WriteConfig(string language = "en", string address = "localhost:4220", int clearMessagesLineCount = 5000)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.WriteAllText(ConfigFile, File.ReadAllText(Path.Combine("Data", "defaultConfig.xml"))
                .Replace("<Language></Language>", "<Language>" + language + "</Language>")
                .Replace("localhost:4220", address)
                .Replace("<StatisticsPollIntervalMs>5000", "<StatisticsPollIntervalMs>200")
                .Replace("<ClearMessagesLineCount>5000", "<ClearMessagesLineCount>" + clearMessagesLineCount));
        }

        public static MainForm Show()
        {
            MainForm form = new MainForm();
            form.Show();
            // Pumps messages until the window reports itself visible.
            Pump(() => form.Visible);
            return form;
        }

        /// <summary>
        /// Checks the condition, then processes pending window messages and sleeps 20 ms, so timers
        /// and queued BeginInvoke calls can run meanwhile. It returns false once more than
        /// timeoutMs has passed; with the default 15000 ms that is at most about 750 checks.
        /// </summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static bool Listening(int port)
        {
            try
            {
                // Any accepted connection counts as listening, while a refused one throws
                // SocketException and yields false.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static string Log(MainForm form)
        {
            return Get<RichTextBox>(form, "richTextBoxMessages").Text;
        }

        public static bool WaitForLog(MainForm form, string text)
        {
            return Pump(() => Log(form).Contains(text));
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null so the
        /// call throws, and a wrong T throws InvalidCastException.
        /// </summary>
        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Invokes a private instance method by name; exceptions thrown inside it come back wrapped
        /// in TargetInvocationException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Calls the handler directly with a null sender.
        /// </summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Acts like pressing Enter in the given box by calling the form's key-press handler with a
        /// carriage return and the box as sender.
        /// </summary>
        public static void Type(Control textBox)
        {
            Call(textBox.FindForm(), "textBoxAddress_KeyPress", textBox, new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// Connects to 127.0.0.1:port through the Connect button, answering its dialogs in order.
        /// </summary>
        public static Dialogs Connect(MainForm form, int port, params Action<Form>[] steps)
        {
            // The connect handler runs synchronously inside the using, so dialogs are answered
            // only while it runs; once it returns, the timer stops.
            Get<TextBox>(form, "textBoxServerAddress").Text = "127.0.0.1";
            Get<TextBox>(form, "textBoxServerPort").Text = port.ToString();
            Dialogs dialogs = new Dialogs(steps);
            using (dialogs)
                Click(form, "buttonConnect_Click");
            return dialogs;
        }

        /// <summary>
        /// A fresh stand-in asks for a licence (cancelled) and for the first user.
        /// </summary>
        public static Dialogs ConnectFresh(MainForm form, int port)
        {
            // User and Password stored here are the credentials that later logins in the tests
            // must match.
            return Connect(form, port, Dialogs.Ok, Dialogs.Cancel, Dialogs.Ok, Dialogs.Fill("&OK", "textBoxUser", User, "textBoxPassword", Password));
        }

        public static bool IsConnected(MainForm form)
        {
            // Treats a null client from the form as disconnected.
            return form.GetClient() != null;
        }

        /// <summary>
        /// One call to the stand-in through the RPC library, as the monitor makes it.
        /// </summary>
        public static Value Rpc(int port, string method)
        {
            // Connects with a 5-second timeout, sends one call without parameters and disconnects
            // before returning the value, so each Rpc call uses its own connection.
            Client client = new Client("127.0.0.1", port, new NoCallback());
            Assert.True(client.Connect(5000));
            MethodResponse response;
            Assert.True(client.SendCall(new Call(method, new Vector<Value>()), out response));
            client.Disconnect();
            return response.GetReturnValue();
        }

        /// <summary>
        /// A single synchronous call needs no connection notifications.
        /// </summary>
        class NoCallback : IClientCallback
        {
            public void NotifyConnectionEstablished() { }
            public void NotifyConnectionLost() { }
        }
    }

    /// <summary>
    /// The PCHK stand-in as a process of its own.
    /// </summary>
    sealed class Pchk : IDisposable
    {
        readonly Process process;

        public Pchk(int port, params string[] options)
        {
            // Runs pchk.exe under mono from the current folder, joining the extra options with
            // spaces, so an option containing a space would be split.
            process = Process.Start(new ProcessStartInfo("mono", "pchk.exe --port " + port + " " + string.Join(" ", options))
            {
                UseShellExecute = false
            });
            // Fails the test if nothing listens within Pump's 15 s; window messages keep being
            // processed while it waits.
            Assert.True(Harness.Pump(() => Harness.Listening(port)), "the stand-in does not listen");
        }

        public void Dispose()
        {
            // Kills the process only if it is still running, and waits for its exit so it is gone
            // before a later test starts one on the same port.
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// Answers each modal dialog that opens while it lives with the next step, and records what
    /// each dialog said.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A WinForms timer raises Tick on the thread that pumps messages, which includes a modal
        /// dialog's own loop, so steps run on the UI thread.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        readonly Queue<Action<Form>> steps;
        /// <summary>
        /// Dialogs already answered; a dialog whose step has not closed it yet would otherwise get
        /// a second step on the next tick.
        /// </summary>
        readonly HashSet<Form> handled = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        public Dialogs(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        public int Left { get { return steps.Count; } }

        public string Said { get { return string.Join("\n", Seen); } }

        void Tick(object sender, EventArgs e)
        {
            // Copies OpenForms before looping because a step may open or close forms; at most one
            // new dialog is handled per 100 ms tick.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || handled.Contains(form))
                    continue;
                handled.Add(form);
                Seen.Add(form.GetType().Name + ": " + string.Join(" ", Texts(form)));
                // Once the steps run out, extra dialogs are cancelled, so an unexpected dialog
                // does not leave the test waiting.
                Action<Form> step = steps.Count > 0 ? steps.Dequeue() : Cancel;
                // BeginInvoke queues the step, so Tick returns before it runs and the step then
                // runs from the dialog's message loop.
                form.BeginInvoke(step, form);
                return;
            }
        }

        static IEnumerable<string> Texts(Form form)
        {
            // The recorded text lists the dialog's private string fields first, then every
            // control's text depth-first; tests search it with Contains.
            foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(string))
                    yield return (string)field.GetValue(form);
            foreach (Control control in All(form))
                yield return control.Text;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in All(control))
                    yield return child;
            }
        }

        public static void Press(Form form, string text)
        {
            // Compares button texts with ampersands removed, so "&OK" matches "OK"; if no button
            // matches, the dialog is simply closed.
            Button button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text.Replace("&", ""));
            if (button != null)
                button.PerformClick();
            else
                form.Close();
        }

        public static void Ok(Form form)
        {
            // Message boxes that offer Yes get Yes, and all others get OK.
            Press(form, All(form).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Yes") ? "Yes" : "OK");
        }

        public static void Cancel(Form form)
        {
            Press(form, "Cancel");
        }

        /// <summary>
        /// Sets controls by name, then presses the button.
        /// </summary>
        public static Action<Form> Fill(string button, params object[] namesAndValues)
        {
            return form =>
            {
                // Names and values alternate: a CheckBox takes a bool, a ComboBox given an int
                // gets that index selected, and anything else gets a string as its text. For
                // example, Fill("&OK", "textBoxKey", "UPGRADE-1") sets one box and then presses
                // OK.
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    Control control = All(form).First(c => c.Name == (string)namesAndValues[i]);
                    if (control is CheckBox)
                        ((CheckBox)control).Checked = (bool)namesAndValues[i + 1];
                    else if (control is ComboBox && namesAndValues[i + 1] is int)
                        ((ComboBox)control).SelectedIndex = (int)namesAndValues[i + 1];
                    else
                        control.Text = (string)namesAndValues[i + 1];
                }
                Press(form, button);
            };
        }

        /// <summary>
        /// After disposal the timer no longer fires, so dialogs left open are not answered.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
