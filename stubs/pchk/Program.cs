// Stand-in for the PCHK server, for running and testing the monitor on one machine. Every answer
// is computed from the state below, which lives in memory for the run. Nothing is ever licensed.
//   --port N            configuration port on 127.0.0.1 (default 4220)
//   --protocol 1.1      report protocol 1.1 instead of 1.2, so the monitor logs in
//   --firmware restart|manual   support firmware updates; the device restarts by itself or not
// The host interface listens on 127.0.0.1:hostTCPPort while hostComPort is "TCP/IP"; the bus
// counts as connected while LCNComPort names an existing file. Discovery answers on UDP 4220,
// group 234.5.6.7, and records IP configuration changes without touching the network.
using LCN.RPC;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace pchk
{
    class Program
    {
        const int DiscoveryPort = 4220;
        const int FaultAccessDenied = 2001;
        const int FaultNoLicense = 2102;
        const int FaultInvalidKey = 2103;

        static readonly object stateLock = new object();
        static readonly DateTime startTime = DateTime.Now;
        static readonly string serverString = "PCHK server stand-in 1.0";
        static readonly List<Transport> monitors = new List<Transport>();
        static readonly List<TcpClient> hostClients = new List<TcpClient>();

        static int configPort = 4220;
        static int minorVersion = 2;
        static string firmwareMode;
        static string user;
        static Map<string, Value> settings = new Map<string, Value>();
        static string rtcSyncType = "SyncAutoDetect";
        static string rtcSyncAddress = "";
        static string ipConfiguration;
        static TcpListener hostListener;
        static int hostListenerPort;

        static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    configPort = int.Parse(args[i + 1]);
                else if (args[i] == "--protocol")
                    minorVersion = int.Parse(args[i + 1].Substring(args[i + 1].IndexOf('.') + 1));
                else if (args[i] == "--firmware")
                    firmwareMode = args[i + 1];
            }
            settings["LCNComPort"] = "COM1";
            settings["hostComPort"] = "TCP/IP";
            settings["hostTCPPort"] = 4114;
            settings["hostId"] = 4;
            settings["inactivityTimeoutSec"] = 1800;
            settings["language"] = "en";
            UpdateHostInterface();
            Start(Discovery);
            TcpListener listener = new TcpListener(IPAddress.Loopback, configPort);
            listener.Start();
            Log("configuration port 127.0.0.1:" + configPort);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Start(() => ServeMonitor(client));
            }
        }

        static void Log(string text)
        {
            Console.WriteLine("pchk: " + text);
        }

        static void Start(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        static void ServeMonitor(TcpClient client)
        {
            Transport transport = new Transport(client);
            lock (monitors)
                monitors.Add(transport);
            try
            {
                System.Xml.Linq.XElement document;
                while ((document = transport.Receive()) != null)
                {
                    Call call = Call.FromXml(document);
                    MethodResponse response;
                    lock (stateLock)
                        response = Handle(call.GetMethodName(), call.GetParams(), transport.IsLocalConnection());
                    transport.Send(response.ToXml());
                }
            }
            catch (Exception e)
            {
                Log("monitor connection: " + e.Message);
            }
            lock (monitors)
                monitors.Remove(transport);
            transport.Close();
        }

        static void NewMessage(int desc, string text)
        {
            Log(text);
            Call call = new Call("lcnpchk.newMessage", (new ValuesCreator() | DateTime.Now | desc | text).Get());
            lock (monitors)
                foreach (Transport monitor in monitors)
                    try
                    {
                        monitor.Send(call.ToXml());
                    }
                    catch (Exception)
                    {
                    }
        }

        static bool IsUserAccepted(string givenUser)
        {
            return user == null || givenUser == user;
        }

        static MethodResponse Handle(string method, Vector<Value> parameters, bool isLocal)
        {
            switch (method)
            {
                case "lcnpchk.getProtocolVersion":
                    Map<string, Value> version = new Map<string, Value>();
                    version["majorVersion"] = 1;
                    version["minorVersion"] = minorVersion;
                    return new MethodResponse(version);
                case "lcnpchk.getSettings":
                    Map<string, Value> result = new Map<string, Value>();
                    Map<string, Value> copy = new Map<string, Value>();
                    foreach (KeyValuePair<string, Value> setting in settings)
                        copy[setting.Key] = setting.Value;
                    result["settings"] = copy;
                    result["OS"] = Environment.OSVersion.ToString();
                    result["supportsFirmwareUpdate"] = firmwareMode != null;
                    result["serverString"] = serverString;
                    result["noUser"] = user == null;
                    return new MethodResponse(result);
                case "lcnpchk.getLicenseInfo":
                    return MethodResponse.Fault(FaultNoLicense, "No license installed.");
                case "lcnpchk.setProductKey":
                case "lcnpchk.addUpgradeKey":
                    return MethodResponse.Fault(FaultInvalidKey, "The key is not valid.");
                case "lcnpchk.getRtcSyncSettings":
                    Map<string, Value> rtc = new Map<string, Value>();
                    rtc["type"] = rtcSyncType;
                    rtc["addressWithOptPort"] = rtcSyncAddress;
                    return new MethodResponse(rtc);
                case "lcnpchk.setSettings":
                case "lcnpchk.setRtcSyncSettings":
                case "lcnpchk.updateFirmware":
                    if (!IsUserAccepted(parameters[0].GetAsString()))
                        return MethodResponse.Fault(FaultAccessDenied, "Access denied: wrong user name or password.");
                    return HandleAccepted(method, parameters[1]);
                case "lcnpchk.setSettingsLocal":
                case "lcnpchk.setRtcSyncSettingsLocal":
                    if (!isLocal)
                        return MethodResponse.Fault(FaultAccessDenied, "Access denied: local methods need a local connection.");
                    return HandleAccepted(method.Replace("Local", ""), parameters[0]);
                case "lcnpchk.sendMessage":
                    byte[] line = Encoding.UTF8.GetBytes(parameters[0].GetAsString() + "\r\n");
                    lock (hostClients)
                        foreach (TcpClient hostClient in hostClients)
                            try
                            {
                                hostClient.GetStream().Write(line, 0, line.Length);
                            }
                            catch (Exception)
                            {
                            }
                    return new MethodResponse(true);
                case "lcnpchk.getStatistics":
                    Vector<Value> statistics = new Vector<Value>();
                    statistics.Add(Statistic("lcnConnected", "bool", File.Exists(settings["LCNComPort"].GetAsString())));
                    lock (hostClients)
                        statistics.Add(Statistic("numHostConnections", "int", hostClients.Count));
                    statistics.Add(Statistic("uptimeSec", "int", (int)(DateTime.Now - startTime).TotalSeconds));
                    statistics.Add(Statistic("cpuTimeSec", "double", Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds));
                    statistics.Add(Statistic("serverString", "string", serverString));
                    return new MethodResponse(statistics);
                default:
                    return MethodResponse.Fault(1, "Unknown method " + method + ".");
            }
        }

        static MethodResponse HandleAccepted(string method, Value argument)
        {
            switch (method)
            {
                case "lcnpchk.setSettings":
                    Map<string, Value> map = argument.GetAsStruct();
                    if (map["newUser"].GetAsString() != ":")
                        user = map["newUser"].GetAsString();
                    foreach (KeyValuePair<string, Value> setting in map["settings"].GetAsStruct())
                        settings[setting.Key] = setting.Value;
                    UpdateHostInterface();
                    NewMessage(1, "Settings changed by " + map["clientString"].GetAsString() + ".");
                    return new MethodResponse(true);
                case "lcnpchk.setRtcSyncSettings":
                    rtcSyncType = argument.GetAsStruct()["type"].GetAsString();
                    rtcSyncAddress = argument.GetAsStruct()["addressWithOptPort"].GetAsString();
                    NewMessage(1, "RTC synchronization set to " + rtcSyncType + " " + rtcSyncAddress + ".");
                    return new MethodResponse(true);
                default:
                    NewMessage(1, "Firmware update received: " + argument.GetAsBinary().Length + " bytes.");
                    return new MethodResponse(firmwareMode == "restart");
            }
        }

        static Value Statistic(string name, string type, Value value)
        {
            Map<string, Value> statistic = new Map<string, Value>();
            statistic["name"] = name;
            statistic["type"] = type;
            statistic["value"] = value;
            return statistic;
        }

        static void UpdateHostInterface()
        {
            int port = settings["hostComPort"].GetAsString() == "TCP/IP" ? settings["hostTCPPort"].GetAsInt() : 0;
            if (port == hostListenerPort)
                return;
            if (hostListener != null)
                hostListener.Stop();
            hostListener = null;
            hostListenerPort = port;
            if (port == 0)
                return;
            try
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                hostListener = listener;
                Log("host interface 127.0.0.1:" + port);
                Start(() => AcceptHostClients(listener));
            }
            catch (SocketException e)
            {
                NewMessage(2, "Host interface port " + port + " cannot be opened: " + e.Message);
            }
        }

        static void AcceptHostClients(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Start(() => ServeHostClient(client));
                }
            }
            catch (Exception)
            {
            }
        }

        static void ServeHostClient(TcpClient client)
        {
            string name = client.Client.RemoteEndPoint.ToString();
            lock (hostClients)
                hostClients.Add(client);
            NewMessage(0, "Host client " + name + " connected.");
            try
            {
                byte[] buffer = new byte[1024];
                while (client.GetStream().Read(buffer, 0, buffer.Length) > 0)
                {
                }
            }
            catch (Exception)
            {
            }
            lock (hostClients)
                hostClients.Remove(client);
            client.Close();
            NewMessage(0, "Host client " + name + " disconnected.");
        }

        static void Discovery()
        {
            UdpClient udp = new UdpClient();
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, DiscoveryPort));
            udp.JoinMulticastGroup(IPAddress.Parse("234.5.6.7"));
            while (true)
            {
                IPEndPoint sender = null;
                byte[] request = udp.Receive(ref sender);
                try
                {
                    byte[] answer;
                    lock (stateLock)
                        answer = AnswerDiscovery(request);
                    if (answer != null)
                        udp.Send(answer, answer.Length, sender);
                }
                catch (Exception e)
                {
                    Log("discovery: " + e.Message);
                }
            }
        }

        static byte[] AnswerDiscovery(byte[] request)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(new MemoryStream(request));
            string requestId = doc.SelectSingleNode("//ServicesRequest/Requester").Attributes["requestId"].Value;
            bool enumerate = false;
            foreach (XmlElement r in doc.SelectNodes("//ServicesRequest/Requests/Request"))
            {
                string type = r.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
                if (type == "EnumServices")
                    enumerate = true;
                else if (type == "ChangeIpConfig" && r.GetAttribute("machineId") == MachineId())
                {
                    if (!IsUserAccepted(r.GetAttribute("user")))
                        NewMessage(2, "IP configuration change refused: wrong user name or password.");
                    else
                    {
                        ipConfiguration = r.GetAttribute("dhcp") == "true" ? "DHCP" : r.GetAttribute("ip") + "/" + r.GetAttribute("mask");
                        NewMessage(1, "IP configuration recorded: " + ipConfiguration + ".");
                    }
                }
            }
            if (!enumerate)
                return null;
            StringBuilder answer = new StringBuilder();
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(answer, writerSettings))
            {
                w.WriteStartElement("ServicesResponse");
                w.WriteStartElement("Server");
                w.WriteAttributeString("requestId", requestId);
                w.WriteAttributeString("machineId", MachineId());
                w.WriteAttributeString("machineName", Dns.GetHostName());
                w.WriteAttributeString("osShort", Environment.OSVersion.Platform.ToString());
                w.WriteAttributeString("osLong", Environment.OSVersion.ToString());
                w.WriteString(serverString + (ipConfiguration == null ? "" : ", IP configuration: " + ipConfiguration));
                w.WriteEndElement();
                w.WriteStartElement("Services");
                WriteService(w, "Service", "ChangeIpConfig", "Change IP configuration", 0);
                w.WriteEndElement();
                w.WriteStartElement("ExtServices");
                WriteService(w, "ExtService", "LcnPchkXmlRpcConfig", "PCHK configuration", configPort);
                WriteService(w, "ExtService", "LcnPchkBus", "PCHK bus", hostListenerPort);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return Encoding.UTF8.GetBytes(answer.ToString());
        }

        static void WriteService(XmlWriter w, string element, string name, string description, int localPort)
        {
            w.WriteStartElement(element);
            w.WriteAttributeString("name", name);
            w.WriteAttributeString("major", "1");
            w.WriteAttributeString("minor", "0");
            if (element == "ExtService")
            {
                w.WriteAttributeString("prot", "TCP");
                w.WriteAttributeString("localPort", localPort.ToString());
            }
            w.WriteString(description);
            w.WriteEndElement();
        }

        static string MachineId()
        {
            return Dns.GetHostName() + ":" + configPort;
        }
    }
}
