// Stand-in for the Windows service manager (System.ServiceProcess), with only the members the
// monitor uses. A service is the command in the environment variable SERVICE_CMD_<service name,
// each character other than a letter or digit written as '_'>; Start() runs it detached and
// keeps its process id in a file under the temp directory, so the state outlives the monitor.
// Only this machine is reachable: ".", this host's name or a loopback address.
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4
    }

    public class ServiceController : Component
    {
        private string serviceName = "";
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        private string machineName = ".";
        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }

        public ServiceControllerStatus Status
        {
            get { return GetProcess() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Refresh()
        {
            CheckMachine();
        }

        public void Start()
        {
            CheckMachine();
            string variable = "SERVICE_CMD_" + Regex.Replace(serviceName, "[^A-Za-z0-9]", "_");
            string command = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(command))
                throw new InvalidOperationException("Service " + serviceName + " was not found on computer '" + machineName + "' (" + variable + " is not set).");
            if (GetProcess() != null)
                throw new InvalidOperationException("An instance of the service is already running.");
            ProcessStartInfo startInfo = new ProcessStartInfo("/bin/sh", "-c 'exec " + command.Replace("'", "'\\''") + "'");
            startInfo.UseShellExecute = false;
            File.WriteAllText(GetPidFile(), Process.Start(startInfo).Id.ToString());
        }

        public void Stop()
        {
            Process process = GetProcess();
            if (process == null)
                throw new InvalidOperationException("The service has not been started.");
            process.Kill();
            process.WaitForExit();
            File.Delete(GetPidFile());
        }

        private void CheckMachine()
        {
            IPAddress address;
            if (machineName != "." && string.Compare(machineName, Dns.GetHostName(), true) != 0 &&
                !(IPAddress.TryParse(machineName, out address) && IPAddress.IsLoopback(address)))
                throw new InvalidOperationException("Cannot open Service Control Manager on computer '" + machineName + "'.");
        }

        private string GetPidFile()
        {
            return Path.Combine(Path.GetTempPath(), "service-" + Regex.Replace(serviceName, "[^A-Za-z0-9]", "_") + ".pid");
        }

        private Process GetProcess()
        {
            CheckMachine();
            try
            {
                Process process = Process.GetProcessById(int.Parse(File.ReadAllText(GetPidFile())));
                return process.HasExited ? null : process;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
