/*
 * Dialog that finds PCHK servers by multicasting an XML ServicesRequest over UDP and listing each
 * replying machine with its services in a two-level tree. Search builds the request through
 * CreateXmlRequest, serializes it and sends it with a random id. ProcessAnswer, the UDP receive
 * callback, drops replies whose id differs from the lastRequestId it is given and hands the rest
 * to UpdateList, which merges them into the tree on the UI thread. Clicking a ChangeIpConfig node
 * sends a reconfiguration request. OK stores the chosen machine's IP and port for the caller.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace monitor
{
	public class SearchPchksForm : Form
	{
		/// <summary>
		/// Supplies the application names used in the title and error boxes, and is passed on to
		/// the login dialog.
		/// </summary>
		private IMainFormCallback callback;
		/// <summary>
		/// Bold and underlined variants of the tree font, built in the constructor. machineFont
		/// marks level-0 nodes and clickableFont marks ChangeIpConfig entries.
		/// </summary>
		private Font machineFont;
		private Font clickableFont;
		/// <summary>
		/// Created in the constructor with ProcessAnswer as its receive callback and closed in
		/// FormClosing. Every request goes out through it.
		/// </summary>
		private MyUdpClient udpClient;
		/// <summary>
		/// Results read by the caller after OK. They stay null and 0 unless buttonOK_Click runs
		/// with a node selected.
		/// </summary>
		private string pchkIP;
		private int pchkPort;

		private IContainer components = null;
		private Label labelUDPPort;
		private Label label1;
		private TreeView treeView;
		private Button buttonSearch;
		private Button buttonOK;
		private Button buttonCancel;

		public string PchkIP 
		{
			get { return pchkIP; }
		}
		
		public int PchkPort 
		{
			get { return pchkPort; }
		}

		/// <summary>
		/// Tag of each level-0 tree node. machineId is the key UpdateList uses to merge repeated
		/// replies, and machineIP is what OK returns.
		/// </summary>
		private class MachineDef
		{
			public string machineId;
			public string machineIP;
			public MachineDef(string machineId, string machineIP)
			{
				this.machineId = machineId;
				this.machineIP = machineIP;
			}
		}

		/// <summary>
		/// Tag of each level-1 tree node. serviceName is the key for merging replies under one
		/// machine, and IsExt tells plain entries from extended ones.
		/// </summary>
		private class ServiceDef
		{
			public string serviceName;
			public string serviceDesc;
			public int majorVersion;
			public int minorVersion;
			public ServiceDef(string serviceName, string serviceDesc, int majorVersion, int minorVersion)
			{
				this.serviceName = serviceName;
				this.serviceDesc = serviceDesc;
				this.majorVersion = majorVersion;
				this.minorVersion = minorVersion;
			}
			public virtual bool IsExt() { return false; }
		}
		/// <summary>
		/// Extended service entry that also carries a protocol and a local port. Both are shown in
		/// the node text, and buttonOK_Click reads the port.
		/// </summary>
		private class ExtServiceDef : ServiceDef
		{
			public string protocol;
			public int localPort;
			public ExtServiceDef(string serviceName, string serviceDesc, int majorVersion, int minorVersion,
								string protocol, int localPort) : base(serviceName, serviceDesc, majorVersion, minorVersion)
			{
				this.protocol = protocol;
				this.localPort = localPort;
			}
			public override bool IsExt() { return true; }
		}

		/// <summary>
		/// Parses one UDP reply. The Server element gives the request id and machine data, and each
		/// Service and ExtService element becomes a definition. A parse failure, a missing
		/// attribute or a non-numeric version or port throws and is caught, so that reply is
		/// dropped. The method returns true in every case.
		/// </summary>
		private bool ProcessAnswer(byte[] receiveBytes, string lastRequestId, IPEndPoint remoteEP)
		{
			try {
				MemoryStream responseStream = new MemoryStream(receiveBytes);
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities named in the
				// reply.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(responseStream);
				XmlNode xmlnode = xmlDoc.SelectSingleNode("//ServicesResponse/Server");
				string requestId = xmlnode.Attributes["requestId"].Value;
				// Replies that carry a different id are ignored.
				if (requestId == lastRequestId) {
					string machineId = xmlnode.Attributes["machineId"].Value;
					string machineName = xmlnode.Attributes["machineName"].Value;
					string osShortString = xmlnode.Attributes["osShort"].Value;
					string osLongString = xmlnode.Attributes["osLong"].Value;
					string description = xmlnode.InnerText;
					LinkedList<ServiceDef> services = new LinkedList<ServiceDef>();
					XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//ServicesResponse/Services/Service");
					foreach (XmlNode xmlns in xmlNodeList) {
						services.AddLast(
									new ServiceDef(xmlns.Attributes["name"].Value,
									xmlns.InnerText, int.Parse(xmlns.Attributes["major"].Value),
									int.Parse(xmlns.Attributes["minor"].Value)));
					}
					LinkedList<ExtServiceDef> extServices = new LinkedList<ExtServiceDef>();
					xmlNodeList = xmlDoc.SelectNodes("//ServicesResponse/ExtServices/ExtService");
					foreach (XmlNode xmlns in xmlNodeList) {
						extServices.AddLast(
									new ExtServiceDef(xmlns.Attributes["name"].Value,
									xmlns.InnerText, int.Parse(xmlns.Attributes["major"].Value),
									int.Parse(xmlns.Attributes["minor"].Value),
									xmlns.Attributes["prot"].Value, int.Parse(xmlns.Attributes["localPort"].Value)));
					}
					if (services.Count > 0 || extServices.Count > 0) {
						UpdateList(machineId, machineName, remoteEP.Address.ToString(),
									osShortString, osLongString, description, services, extServices);
					}
				}
			} catch(Exception) {
			}
			return true;
		}

		private delegate void UpdateListDelegate(string machineId, string machineName, string machineIP,
					string osShortString, string osLongString, string desc,
					LinkedList<ServiceDef> services, LinkedList<ExtServiceDef> extServices);
		/// <summary>
		/// Merges one machine into the tree. It finds the machine node by machineId and each
		/// service node by serviceName, so repeated replies update text instead of adding
		/// duplicates. Plain and extended services share one name space under a machine.
		/// </summary>
		private void UpdateList(string machineId, string machineName, string machineIP,
					string osShortString, string osLongString, string desc,
					LinkedList<ServiceDef> services, LinkedList<ExtServiceDef> extServices)
		{
			// When called off the thread that owns treeView, it re-enters itself through Invoke,
			// which waits until the UI thread has applied the update.
			if (treeView.InvokeRequired) {
				UpdateListDelegate uld = new UpdateListDelegate(UpdateList);
				treeView.Invoke(uld, machineId, machineName, machineIP, osShortString, osLongString, desc, services, extServices);
			} else {
				string text = machineName + " (" + machineIP + ") " + osLongString;
				TreeNode machineNode = null;
				var e1 = treeView.Nodes.GetEnumerator();
				while (machineNode == null && e1.MoveNext()) {
					if (((MachineDef)((TreeNode)e1.Current).Tag).machineId == machineId) {
						machineNode = (TreeNode)e1.Current;
					}
				}
				if (machineNode == null) {
					machineNode = new TreeNode();
					machineNode.Tag = new MachineDef(machineId, machineIP);
					// The tooltip and stored IP are set only when the node is first created. Later
					// replies refresh just the text and font.
					machineNode.ToolTipText = desc;
					treeView.Nodes.Add(machineNode);
				}
				machineNode.Text = text;
				machineNode.NodeFont = machineFont;
				foreach (ServiceDef sd in services) {
					text = sd.serviceDesc;
					TreeNode serviceNode = null;
					e1 = machineNode.Nodes.GetEnumerator();
					while (serviceNode == null && e1.MoveNext()) {
						if (((ServiceDef)((TreeNode)e1.Current).Tag).serviceName == sd.serviceName) {
							serviceNode = (TreeNode)e1.Current;
						}
					}
					if (serviceNode == null) {
						serviceNode = new TreeNode();
						serviceNode.Tag = sd;
						machineNode.Nodes.Add(serviceNode);
					}
					// Plain service descriptions go through I18N. ChangeIpConfig nodes get the
					// blue underlined look, and treeView_Click acts on them.
					serviceNode.Text = I18N._(text, MainForm.ApplicationCultureInfo);
					if (sd.serviceName == "ChangeIpConfig") {
						serviceNode.ForeColor = Color.Blue;
						serviceNode.NodeFont = clickableFont;
					}
				}
				foreach (ExtServiceDef sd in extServices) {
					// Example: description D with port 4220 over protocol P gives "D Port: 4220
					// (P)", and only the label is translated.
					text = sd.serviceDesc + " " + I18N._("Port:", MainForm.ApplicationCultureInfo)
						+ " " + sd.localPort + " (" + sd.protocol + ")";
					TreeNode serviceNode = null;
					e1 = machineNode.Nodes.GetEnumerator();
					while (serviceNode == null && e1.MoveNext()) {
						if (((ServiceDef)((TreeNode)e1.Current).Tag).serviceName == sd.serviceName) {
							serviceNode = (TreeNode)e1.Current;
						}
					}
					if (serviceNode == null) {
						serviceNode = new TreeNode();
						serviceNode.Tag = sd;
						machineNode.Nodes.Add(serviceNode);
					}
					serviceNode.Text = text;
				}
			}
		}

		/// <summary>
		/// Builds the request skeleton: a ServicesRequest root with the xsi namespace, Version 1.0,
		/// a Requester element carrying requestId, and an empty Requests element. Callers find
		/// Requests by XPath and fill it with Request elements.
		/// </summary>
		private XmlDocument CreateXmlRequest(string requestId)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", String.Empty));
			XmlElement root = doc.CreateElement("ServicesRequest");
			XmlAttribute atr = doc.CreateAttribute("xmlns:xsi");
			atr.Value = "http://www.w3.org/2001/XMLSchema-instance";
			root.Attributes.Append(atr);
			atr = doc.CreateAttribute("xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
			atr.Value = "servicesrequest.xsd";
			root.Attributes.Append(atr);
			doc.AppendChild(root);
			XmlElement doc_version = doc.CreateElement("Version");
			atr = doc.CreateAttribute("major");
			atr.Value = "1";
			doc_version.Attributes.Append(atr);
			atr = doc.CreateAttribute("minor");
			atr.Value = "0";
			doc_version.Attributes.Append(atr);
			root.AppendChild(doc_version);
			XmlElement doc_requester = doc.CreateElement("Requester");
			atr = doc.CreateAttribute("requestId");
			atr.Value = requestId;			
			doc_requester.Attributes.Append(atr);
			atr = doc.CreateAttribute("xsi:type");
			atr.Value = "LcnPchkMonitor";			
			doc_requester.Attributes.Append(atr);
			atr = doc.CreateAttribute("major");
			atr.Value = "3";			
			doc_requester.Attributes.Append(atr);
			atr = doc.CreateAttribute("minor");
			atr.Value = "1";			
			doc_requester.Attributes.Append(atr);
			doc_requester.InnerText = "LCN-PCHK Monitor 3.1";
			root.AppendChild(doc_requester);
			XmlElement doc_requests = doc.CreateElement("Requests");
			root.AppendChild(doc_requests);
			return doc;
		}

		/// <summary>
		/// Serializes doc as UTF-8 into a new stream. Flush pushes the writer's buffered output
		/// into mem before callers take ToArray.
		/// </summary>
		private MemoryStream XmlRequestValidateAndToMemoryStream(XmlDocument doc)
		{
			MemoryStream mem = new MemoryStream();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(mem, Encoding.UTF8); 
			doc.WriteTo(xmlTextWriter);
			xmlTextWriter.Flush();
			return mem;
		}

		/// <summary>
		/// Sends one request that asks for three services by name, each as an EnumServices Request
		/// element. A failure while building or sending is shown in a message box and not rethrown.
		/// </summary>
		private void Search()
		{
			try {
				// The id ranges from 0 to 9998. The same string is embedded as the Requester
				// requestId and passed to Send.
				int requestId = new Random().Next(9999);
				string requestIdString = requestId.ToString();
				XmlDocument requestDoc = CreateXmlRequest(requestIdString);
				foreach (string sn in new string[] {"LcnPchkBus", "LcnPchkXmlRpcConfig", "ChangeIpConfig"}) {
					XmlElement requestService = requestDoc.CreateElement("Request");
					XmlAttribute requestServiceAttr = requestDoc.CreateAttribute("xsi:type", "http://www.w3.org/2001/XMLSchema-instance");
					requestServiceAttr.Value = "EnumServices";
					requestService.Attributes.Append(requestServiceAttr);
					requestServiceAttr = requestDoc.CreateAttribute("major");
					requestServiceAttr.Value = "1";
					requestService.Attributes.Append(requestServiceAttr);
					requestServiceAttr = requestDoc.CreateAttribute("minor");
					requestServiceAttr.Value = "0";
					requestService.Attributes.Append(requestServiceAttr);
					requestServiceAttr = requestDoc.CreateAttribute("name");
					requestServiceAttr.Value = sn;
					requestService.Attributes.Append(requestServiceAttr);
					requestDoc.SelectSingleNode("//ServicesRequest/Requests").AppendChild(requestService);
				}
				MemoryStream request = XmlRequestValidateAndToMemoryStream(requestDoc);
				udpClient.Send(request.ToArray(), requestIdString);
			} catch(Exception ex) {
				MessageBox.Show(this, I18N._("Error:", MainForm.ApplicationCultureInfo) + " " + ex.Message,
					callback.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The designer texts are translated first, then the title and port label are overwritten.
		/// The first Search runs only after udpClient exists, because Search sends through it.
		/// </summary>
		public SearchPchksForm(IMainFormCallback callback, int port)
		{
			InitializeComponent();
			GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
			I18N._("Enumerate services", MainForm.ApplicationCultureInfo);
			I18N._("Change IP configuration", MainForm.ApplicationCultureInfo);
			this.callback = callback;
			this.Text = String.Format(I18N._("Search for {0}s on network", MainForm.ApplicationCultureInfo), callback.GetAppName());
			labelUDPPort.Text = port.ToString();
			machineFont = new Font(treeView.Font.FontFamily, treeView.Font.Size, FontStyle.Bold, treeView.Font.Unit);
			clickableFont = new Font(treeView.Font.FontFamily, treeView.Font.Size, FontStyle.Underline, treeView.Font.Unit);
			udpClient = new MyUdpClient(new IPEndPoint(IPAddress.Parse("234.5.6.7"), 4220), new MyUdpClient.AsyncReceiveCallback(ProcessAnswer));
			Search();
		}
		
		private void buttonSearch_Click(object sender, EventArgs e)
		{
			Search();
		}

		private void SearchPchksForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			udpClient.Close();
		}

		/// <summary>
		/// Acts only on a left click on a level-1 ChangeIpConfig node. It opens ChangeIpConfigForm
		/// to fill ipConf and then a login dialog. Only if both return OK does it send a
		/// ChangeIpConfig request addressed by machineId with the user, DHCP flag, IP and mask.
		/// </summary>
		private void treeView_Click(object sender, EventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			MouseEventArgs args = (MouseEventArgs)e;
			TreeNode selected = treeView.GetNodeAt(args.X, args.Y);
			if (selected != null && selected.Level == 1) {
				string machineId = ((MachineDef)selected.Parent.Tag).machineId;
				ServiceDef sd = (ServiceDef)selected.Tag;
				if (args.Button == MouseButtons.Left) {
					IpConfiguration ipConf = new IpConfiguration();
					if (sd.serviceName == "ChangeIpConfig") {
						if (new ChangeIpConfigForm(ipConf).ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
							UserLoginFormParams userLogin = new UserLoginFormParams(":");
							if (new UserLoginForm(callback, userLogin).ShowDialog() == System.Windows.Forms.DialogResult.OK) {
								int requestId = new Random().Next(9999);
								string requestIdString = requestId.ToString();
								XmlDocument requestDoc = CreateXmlRequest(requestIdString);
								XmlElement requestService = requestDoc.CreateElement("Request");
								XmlAttribute requestServiceAttr = requestDoc.CreateAttribute("xsi:type", "http://www.w3.org/2001/XMLSchema-instance");
								requestServiceAttr.Value = "ChangeIpConfig";
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("major");
								requestServiceAttr.Value = "1";
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("minor");
								requestServiceAttr.Value = "0";
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("machineId");
								requestServiceAttr.Value = machineId;
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("user");
								requestServiceAttr.Value = userLogin.User;
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("dhcp");
								requestServiceAttr.Value = ipConf.Dhcp ? "true" : "false";
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("ip");
								requestServiceAttr.Value = ipConf.IpAddress;
								requestService.Attributes.Append(requestServiceAttr);
								requestServiceAttr = requestDoc.CreateAttribute("mask");
								requestServiceAttr.Value = ipConf.SubNetMask;
								requestService.Attributes.Append(requestServiceAttr);
								requestDoc.SelectSingleNode("//ServicesRequest/Requests").AppendChild(requestService);
								MemoryStream request = XmlRequestValidateAndToMemoryStream(requestDoc);
								udpClient.Send(request.ToArray(), requestIdString);
								// The 7000 ms pause runs on the UI thread, so the dialog does not
								// respond until the follow-up Search has been sent.
								Thread.Sleep(7000);
								Search();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs before the dialog closes with OK. It climbs from any selected node to its root
		/// machine, takes that machine's IP, and uses port 4220. If the machine lists an
		/// LcnPchkXmlRpcConfig service with major version 1, that entry's local port is used
		/// instead.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (treeView.SelectedNode != null) {
				TreeNode machineNode = treeView.SelectedNode;
				while (machineNode.Parent != null) {
					machineNode = machineNode.Parent;
				}
				if (machineNode.Level == 0) {
					pchkIP = ((MachineDef)machineNode.Tag).machineIP;
					pchkPort = 4220;
					TreeNode lcnPchkXmlRpcNode = null;
					var e1 = machineNode.Nodes.GetEnumerator();
					while (lcnPchkXmlRpcNode == null && e1.MoveNext()) {
						if (((ServiceDef)((TreeNode)e1.Current).Tag).serviceName == "LcnPchkXmlRpcConfig") {
							lcnPchkXmlRpcNode = (TreeNode)e1.Current;
						}
					}
					// e1.Current still points at the matched node, because the loop stops right
					// after finding it.
					if (lcnPchkXmlRpcNode != null) {
						// Take MonitorClient with major version 1 (if present - otherwise take default port)
						ExtServiceDef extSd = (ExtServiceDef)((TreeNode)e1.Current).Tag;
						if (extSd.majorVersion == 1) {
							pchkPort = extSd.localPort;
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OK and Cancel carry DialogResult values and are the Accept and Cancel buttons, so Enter
		/// and Esc close the dialog. The tree shows node tooltips, and Click and FormClosing are
		/// wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelUDPPort = new Label();
			this.label1 = new Label();
			this.treeView = new TreeView();
			this.buttonSearch = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// labelUDPPort
			// 
			this.labelUDPPort.AutoSize = true;
			this.labelUDPPort.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelUDPPort.Location = new Point(191, 10);
			this.labelUDPPort.Name = "labelUDPPort";
			this.labelUDPPort.Size = new Size(35, 13);
			this.labelUDPPort.TabIndex = 17;
			this.labelUDPPort.Text = "4220";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 10);
			this.label1.Name = "label1";
			this.label1.Size = new Size(173, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "Searching for PCHKs on UDP Port:";
			// 
			// treeView
			// 
			this.treeView.Location = new Point(12, 32);
			this.treeView.Name = "treeView";
			this.treeView.ShowNodeToolTips = true;
			this.treeView.Size = new Size(522, 309);
			this.treeView.TabIndex = 15;
			this.treeView.Click += new EventHandler(this.treeView_Click);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Location = new Point(415, 347);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new Size(119, 23);
			this.buttonSearch.TabIndex = 14;
			this.buttonSearch.Text = "Search again";
			this.buttonSearch.UseVisualStyleBackColor = true;
			this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new Point(186, 347);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new Point(278, 347);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 12;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// SearchPchksForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(546, 381);
			this.Controls.Add(this.labelUDPPort);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchPchksForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.FormClosing += new FormClosingEventHandler(this.SearchPchksForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
