/*
 * Monitors and configures a PCHK service through an RPC client. On start it loads the monitor's
 * settings from an XML file, builds the language menu, and picks the local or a remote machine for
 * the service. Connect runs the start-up RPC calls on a new client (version, settings, license,
 * RTC sync) and only then installs it as myClient, starts a message thread and arms a one-shot
 * statistics timer. Callback messages are queued by AddMessageAsync in a bounded list counted by a
 * semaphore; MessageThreadMain drains them onto the UI thread through AddMessage. Disconnect stops
 * the timer and signals the thread, which then resets the GUI; closing the form disconnects and
 * writes the settings back to XML.
 */
using LCN.RPC;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace monitor
{
	public partial class MainForm : Form, IMainFormCallback, IMyClientCallback, LCN.RPC.IClientCallback
	{
		/**
	     * Clear messages after n lines.
	     */
        private int clearMessagesLineCount = 0;

        /**
         * Indicates whether a LCN bus is attached at the PCHK server.
         */
        private bool lcnConnected = false;

        /**
         * Indicates how many hosts are connected to PCHK server.
         */
        private int numHostConnections = 0;

    /**
     * Version
     */
        private const string version = "v3.2.1";

        /// <summary>
        /// Set true by UpdateService when refreshing the service controller succeeds, and false
        /// when that fails or when the remote-machine radio button is chosen; MainForm_Shown
        /// auto-connects only when it is true.
        /// </summary>
        private bool serviceFound;
        /// <summary>
        /// The installed connection, or null when disconnected. Connect assigns it only after every
        /// start-up call has succeeded, so code such as the timer re-arm and the language switch
        /// treats non-null as connected; RPC calls lock on this object so the timer thread and the
        /// UI thread never send at the same time.
        /// </summary>
        private MyClient myClient;
        /// <summary>
        /// Reported by the transport during Connect; together with supportsLocalMethods it selects
        /// the "...Local" RPC variants, which carry no user argument, and lets LoginIntoPchk skip
        /// the login dialog.
        /// </summary>
        private bool isLocalConnection;
        /// <summary>
        /// True when the server's protocol version is 1.2 or later; Disconnect clears it together
        /// with isLocalConnection.
        /// </summary>
        private bool supportsLocalMethods;


		/// <summary>
		/// One queued log line carried from a callback thread to the message thread; it holds
		/// exactly the four arguments AddMessage takes.
		/// </summary>
		private class TextMessage
		{
			public DateTime timeStamp;
			public String header;
			public Color color;
			public String message;

			public TextMessage( DateTime timeStamp, String header, Color color, String message ) {
				this.timeStamp = timeStamp;
				this.header = header;
				this.color = color;
				this.message = message;
			}
		}
		
		/// <summary>
		/// Shared limit for the queue length and the semaphore's maximum count, so both stay equal
		/// while AddMessageAsync evicts the oldest entry on overflow.
		/// </summary>
		private const int MAXMESSAGEQUEUELENGTH = 128;

		/// <summary>
		/// Created afresh by each successful Connect; it blocks on messagesSem and
		/// messageThreadTermEv and ends when the event is set.
		/// </summary>
		private Thread messageThread;
		/// <summary>
		/// Manual-reset, so once Disconnect or NotifyConnectionLost sets it, it stays set for the
		/// thread's next wait; Connect resets it before starting a new thread, otherwise that
		/// thread would exit at once.
		/// </summary>
		private ManualResetEvent messageThreadTermEv = new ManualResetEvent( false );
		/// <summary>
		/// Counts queued messages; it starts at zero so the message thread blocks until the first
		/// Release.
		/// </summary>
		private Semaphore messagesSem = new Semaphore( 0, MAXMESSAGEQUEUELENGTH );
		/// <summary>
		/// Filled by AddMessageAsync and emptied by MessageThreadMain and Connect; every access
		/// locks the list itself.
		/// </summary>
		private LinkedList<TextMessage> messages = new LinkedList<TextMessage>();

		private MonSettings sets = new MonSettings(
			"LCN-PCHK ",
			"lcn_pchk.ico",
			"Copyright (C) 2006-2017 FENDEMEX KG",
			"localhost",
			4220, // ConfigServer::SERVER_TCP_PORT
			60000, // ConfigServer::SERVER_SESSION_TIMEOUT_MS
			1000, // no read timeout anymore
			5000,
			5000,
			CultureInfo.CurrentUICulture );

		/// <summary>
		/// Shown until Connect fetches the real values. The user value ":" is the marker that
		/// LoginIntoPchk and SetPchkSettings treat as "no credentials entered yet".
		/// </summary>
		private PchkSettings pchkSettings = new PchkSettings(
			":",
			"COM1",
			"TCP/IP",
			4114, // ConfigServer::SERVER_COM4_TCP_PORT
			4, // LCNCONF_HOSTID_DEFAULT
			1800, // ConfigServer::STD_INACTIVITY_TIMEOUT_SEC
			"Unknown OS",
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
			false,
			"Unknown" );

		/// <summary>
		/// Starts as auto-detect with an empty NTP address; replaced during Connect and after each
		/// successful SetPchkRtcSyncSettings.
		/// </summary>
		private PchkRtcSyncSettings pchkRtcSyncSettings = new PchkRtcSyncSettings(
			RtcSyncType.LCNRTCSYNC_UNKNOWN,
			"" );

        /// <summary>
        /// Filled by ReadLicenseInfo during Connect and by the two key notifications; handed to
        /// ConfigForm for display.
        /// </summary>
        private PchkLicenseInfo pchkLicenseInfo = new PchkLicenseInfo();

		/// <summary>
		/// The constructor turns AutoReset off, so each Elapsed fires once and the handler re-arms
		/// it, which keeps polls from overlapping. Elapsed runs on a thread-pool thread, which is
		/// why the UI updates it triggers marshal through Invoke.
		/// </summary>
		private System.Timers.Timer statisticsPoller = new System.Timers.Timer();

		
		/// <summary>
		/// Order matters: designer init, settings load, language setup, control translation, then
		/// the server fields and the local/remote choice, whose CheckedChanged handler may query
		/// the service controller.
		/// </summary>
		public MainForm()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			this.InitializeComponent();
            this.labelVersion.Text = version;
			
			// Any exception while locating, copying or parsing the config leaves the field
			// defaults in place; the flag only triggers a red notice further down.
			bool settingsDefaulted = false;
			try {
				// GetConfigPath picks the working directory when a config file already exists
				// there, otherwise a folder under the user's application data.
				String filename = GetConfigPath() + Path.DirectorySeparatorChar + "lcnpchkmonitorconfig.xml";

				// On first run the default config shipped under Data is copied into place,
				// creating the folder first; a failed copy lands in the catch and the defaults are
				// used.
				if( !File.Exists( filename ) ) {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
					File.Copy( "Data" + Path.DirectorySeparatorChar + "defaultConfig.xml", filename );
				}
			
				// ReadSettings throws when a required node is missing or a number does not parse,
				// which also ends up in the catch.
				this.sets = this.ReadSettings( filename );
			} catch( Exception ) {
				settingsDefaulted = true;
			}			
			
			// Must run before TranslateControl and before any I18N lookup, since it sets the
			// static ApplicationCultureInfo they all use.
			this.InitLanguages( sets.CultureInfo );
			
            {
                string AUTHOR_FORCE_UTF8_TEST = I18N._("Author: Jörg Beispiel", ApplicationCultureInfo);
            }

			// Translates the control texts set by the designer into the chosen language.
			GNUGettextFormTranslator.TranslateControl( this, ApplicationCultureInfo, true );
			
			// The icon is looked up by the resource name from the settings.
			this.Icon = ( Icon )monitor.Properties.Resources.ResourceManager.GetObject( this.sets.AppIconResName );
			this.Text = GetAppMonitorName();
			this.statisticsPoller.Elapsed += new ElapsedEventHandler( this.OnStatisticsPollerTimerElapsed );
			this.statisticsPoller.AutoReset = false;
			
			// Replaces the whole log text, so the defaulted-settings notice below is appended
			// after it rather than being overwritten.
			this.richTextBoxMessages.Text = string.Format( I18N._( "{0} Monitor has started", ApplicationCultureInfo), sets.AppName);
			this.labelCopyright.Text = this.sets.AppCopyright;
			
			if( settingsDefaulted ) {
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					I18N._( "Error while loading Monitor settings. Defaults are used.", ApplicationCultureInfo ) );
			}
			
			// Now everything is inited BUT the connection to the server.
			this.textBoxServerAddress.Text = this.sets.ServerAddress;
			// The port text is later parsed by Connect with Int32.Parse; text that does not parse
			// makes Connect fail and log the error.
			this.textBoxServerPort.Text = this.sets.ServerPort.ToString();
            // Must run before the radio-button check below, which reads the machine name it sets.
            SetServiceMachineName(this.sets.ServerAddress);
            this.clearMessagesLineCount = this.sets.ClearMessagesLineCount;
            // Setting Checked raises radioButtonMachine_CheckedChanged: the local branch resets
            // the address to localhost:4220 and calls UpdateService, which sets serviceFound; the
            // remote branch clears serviceFound.
            if (this.serviceController.MachineName == ".")
                this.radioButtonLocalMachine.Checked = true;
            else
                this.radioButtonRemoteMachine.Checked = true;
            // When no local service could be found, switching to remote shows the address fields,
            // so the user can enter a PCHK elsewhere.
            if(!this.serviceFound && this.radioButtonLocalMachine.Checked)
                this.radioButtonRemoteMachine.Checked = true;
		}


		/// <summary>
		/// Runs once the form is visible. It connects automatically only when the service
		/// controller found the service and it is running or starting; at start-up a remote choice
		/// leaves serviceFound false, so those setups need the Connect button.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
            if (this.serviceFound && this.IsServiceRunning())
				this.Connect();
		}


		/// <summary>
		/// Disconnects before saving; SaveSettings' result is ignored, so a failed save is not
		/// reported.
		/// </summary>
		private void MainForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			// When we close this window, we want to disconnect.
			this.Disconnect();
			
			// Save the settings into the xml config file.
			this.SaveSettings( this.GetConfigPath(), "lcnpchkmonitorconfig.xml" );
		}


		/// <summary>
		/// A config file in the working directory takes precedence; otherwise the per-user
		/// application data path with a "LCN-PCHK Monitor" subfolder is used.
		/// </summary>
		private string GetConfigPath() {
			if( File.Exists( "lcnpchkmonitorconfig.xml" ) )
				return ".";
			else
				return Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) +
					Path.DirectorySeparatorChar + "LCN-PCHK Monitor";
		}


		/// <summary>
		/// Loads the file, validates it against the XSD, then reads the values. Validation problems
		/// are only logged through ValidationEventHandler. General values fall back to defaults
		/// when their nodes are missing, but the Connection, Language and ClearMessagesLineCount
		/// nodes are required: a missing one throws a NullReferenceException, and the constructor
		/// then keeps the defaults.
		/// </summary>
		private MonSettings ReadSettings( String path ) {
		    // Load config from file.
			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources referenced by the document are not fetched
			// while loading.
			doc.XmlResolver = null;
			doc.Load( path );
			doc.Schemas.Add( null, "Data" + Path.DirectorySeparatorChar + "lcnpchkmonitorconfig.xsd" );
			ValidationEventHandler eventHandler = new ValidationEventHandler( this.ValidationEventHandler );
			doc.Validate( eventHandler );
			
            XmlNode node = doc.SelectSingleNode("//LcnPchkMonitorConfiguration/General/AppName");
			String appName = ( node != null ) ? node.InnerText : "LCN-PCHK";
			
			node = doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/General/AppIconResName" );
			String appIconResName = ( node != null ) ? node.InnerText : "lcn_pchk.ico";
			
			node = doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/General/AppCopyright" );
			String appCopyright = ( node != null ) ? node.InnerText : "Copyright (C) 2006-2017 FENDEMEX KG";
            // set year to 2017
            int yearStartIndex = appCopyright.IndexOf("2006-");
            if (yearStartIndex != -1)
                appCopyright = appCopyright.Substring(0, yearStartIndex + "2006-".Length) + "2017" + appCopyright.Substring(yearStartIndex + "2006-xxxx".Length);
			
			Uri uri = new Uri(doc.SelectSingleNode("//LcnPchkMonitorConfiguration/Connection/ServerAddress").InnerText);
			int sessionTimeoutMs = int.Parse( doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/Connection/SessionTimeoutMs" ).InnerText );
			
			int messagePollIntervalMs = int.Parse( doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/Connection/MessagesPollIntervalMs" ).InnerText );
				
			int statisticsPollIntervalMs = int.Parse( doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/Connection/StatisticsPollIntervalMs" ).InnerText );
				
			String language = doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/General/Language" ).InnerText;
			CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
            // When the location string of the assembly holding int equals exactly "mscorlib.dll",
            // German is preselected; a non-empty Language element overrides either default.
            if (typeof(int).Assembly.Location == "mscorlib.dll" ) {
                cultureInfo = CultureInfo.CreateSpecificCulture("de"); 
            }
            // An empty Language element keeps the current UI culture; otherwise a code such as
            // "de" is turned into a specific culture.
            if (language != String.Empty) {
				cultureInfo = CultureInfo.CreateSpecificCulture( language );
			}
			
			// A value of -1 turns off the log clearing that AddMessage performs.
			int clearMessagesLineCount = XmlConvert.ToInt32( doc.SelectSingleNode( "//LcnPchkMonitorConfiguration/General/ClearMessagesLineCount" ).InnerText );
		
			return new MonSettings( appName, appIconResName, appCopyright,
                uri.Host, uri.Port, sessionTimeoutMs, 
                messagePollIntervalMs, statisticsPollIntervalMs,
                clearMessagesLineCount,
				cultureInfo );
		}


		private bool SaveSettings( String dir, String filename ) {
			try {
                // Make sure to create dir-structure.
                Directory.CreateDirectory(dir);
				
				// Create config file.
				XmlDocument doc = new XmlDocument();
				doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "UTF-8", String.Empty ) );
				doc.AppendChild( doc.CreateComment( "\r\n"+
					"LCN-PCHK Monitor configuration\r\n" +
					"Compatible with LCN-PCHK Monitor config XML-Schema 1.1\r\n" ));
				
				XmlNode rootNode = doc.CreateElement( "LcnPchkMonitorConfiguration" );
				
				// First define schema-locations.
				XmlAttribute attr = doc.CreateAttribute( "xmlns:xsi" );
				attr.Value = "http://www.w3.org/2001/XMLSchema-instance";
				rootNode.Attributes.Append( attr );
				attr = doc.CreateAttribute( "xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance" );
				attr.Value = "lcnpchkmonitorconfig.xsd";
				rootNode.Attributes.Append( attr );
				
				doc.AppendChild( rootNode );
				
				// Insert header.
				XmlElement headerElement = doc.CreateElement( "Header" );
				XmlElement versionElement = doc.CreateElement( "Version" );
				attr = doc.CreateAttribute( "major" );
				attr.Value = "1";
				versionElement.Attributes.Append( attr );
				attr = doc.CreateAttribute( "minor" );
				attr.Value = "1";
				versionElement.Attributes.Append( attr );
				headerElement.AppendChild( versionElement );
				XmlElement generatorElement = doc.CreateElement( "Generator" );
				generatorElement.InnerText = "LCN-PCHK Monitor 1.1";
				headerElement.AppendChild( generatorElement );
				rootNode.AppendChild( headerElement );
				
				// Insert general settings.
				XmlElement generalElement = doc.CreateElement( "General" );
				XmlElement appNameElement = doc.CreateElement( "AppName" );
				appNameElement.InnerText = this.sets.AppName;
				generalElement.AppendChild( appNameElement );
				XmlElement appIconElement = doc.CreateElement( "AppIconResName" );
				appIconElement.InnerText = this.sets.AppIconResName;
				generalElement.AppendChild( appIconElement );
				XmlElement appCopyrightElement = doc.CreateElement( "AppCopyright" );
				appCopyrightElement.InnerText = this.sets.AppCopyright;
				generalElement.AppendChild( appCopyrightElement );
				XmlElement languageElement = doc.CreateElement( "Language" );
				// Only the two-letter code is written; on reload CreateSpecificCulture expands it
				// again, so a region-specific choice may come back as a different specific culture
				// for the same language.
				languageElement.InnerText = this.sets.CultureInfo.TwoLetterISOLanguageName;
				generalElement.AppendChild( languageElement );
				XmlElement clearMessagesLineCountElement = doc.CreateElement( "ClearMessagesLineCount" );
				// Writes the field, which the constructor copied from the settings, so the loaded
				// limit is kept.
				clearMessagesLineCountElement.InnerText = this.clearMessagesLineCount.ToString();
				generalElement.AppendChild( clearMessagesLineCountElement );
				rootNode.AppendChild( generalElement );
				
				// Insert connect settings.
				XmlElement connectionElement = doc.CreateElement( "Connection" );
				XmlElement uriElement = doc.CreateElement("ServerAddress");
				// Taken from the text boxes, not from the settings, so edits made without
				// connecting are saved too.
				uriElement.InnerText = "http://" + this.textBoxServerAddress.Text + ":" + this.textBoxServerPort.Text;
				connectionElement.AppendChild( uriElement );
				XmlElement sessionTimeoutElement = doc.CreateElement( "SessionTimeoutMs" );
				sessionTimeoutElement.InnerText = this.sets.SessionTimeoutMs.ToString();
				connectionElement.AppendChild( sessionTimeoutElement );
				XmlElement messagePollIntervalElement = doc.CreateElement( "MessagesPollIntervalMs" );
				messagePollIntervalElement.InnerText = this.sets.MessagesPollIntervalMs.ToString();
				connectionElement.AppendChild( messagePollIntervalElement );
				XmlElement statisticsPollIntervalElement = doc.CreateElement( "StatisticsPollIntervalMs" );
				statisticsPollIntervalElement.InnerText = this.sets.StatisticsPollIntervalMs.ToString();
				connectionElement.AppendChild( statisticsPollIntervalElement );
				rootNode.AppendChild( connectionElement );
				
				// Validate the config file.
				doc.Schemas.Add( null, "Data" + Path.DirectorySeparatorChar + "lcnpchkmonitorconfig.xsd" );
				ValidationEventHandler eventHandler = new ValidationEventHandler( this.ValidationEventHandler );
				doc.Validate( eventHandler );
				
				// Ready to save:
				doc.Save( dir + Path.DirectorySeparatorChar + filename );
			} catch( Exception ) {
				return false;
			}
			
			return true;
		}


		/// <summary>
		/// Both severities are logged in red, told apart by their prefix; nothing is thrown, so
		/// loading and saving carry on after validation problems.
		/// </summary>
		private void ValidationEventHandler( object sender, ValidationEventArgs e ) {
			switch( e.Severity ) {
				case XmlSeverityType.Error:
					this.AddMessage( 
						I18N._("[Monitor]", ApplicationCultureInfo), 
						Color.Red, 
						I18N._( "Configuration validation error:", ApplicationCultureInfo) + " " + e.Message );
					break;
				case XmlSeverityType.Warning:
					this.AddMessage( 
						I18N._("[Monitor]", ApplicationCultureInfo), 
						Color.Red, 
						I18N._( "Configuration validation warning:", ApplicationCultureInfo ) + " " + e.Message );
					break;
			}
		}


		/// <summary>
		/// StartPending counts as running, so a service that was just started is not reported as
		/// stopped. UpdateService calls Refresh before asking.
		/// </summary>
		private bool IsServiceRunning() {
			return serviceController.Status.Equals( ServiceControllerStatus.Running ) ||
				serviceController.Status.Equals( ServiceControllerStatus.StartPending );
		}


		/// <summary>
		/// "." is the ServiceController notation for the local computer; any other text is used as
		/// the remote machine name.
		/// </summary>
		private void SetServiceMachineName( string address ) {
		    if ( address == "localhost" )
				this.serviceController.MachineName = ".";
			else
				this.serviceController.MachineName = address;
		}


		/// <summary>
		/// Shows the service name, refreshes the controller's state and enables exactly one of
		/// Start/Stop. When the service name does not contain the app name, the "LCN-" prefix is
		/// dropped for display: "LCN-PCHK Service" with app name "LCN-PCHK " stays unchanged, with
		/// another app name it shows "PCHK Service".
		/// </summary>
		private void UpdateService() {
			String serviceName = this.serviceController.ServiceName;
			if( !serviceName.Contains( this.sets.AppName ) ) {
				serviceName = serviceName.Replace( "LCN-", "" );
			}
			this.textBoxServiceName.Text = serviceName;			
			
			try {
				serviceController.Refresh();
				
				if( this.IsServiceRunning() ) {
					this.buttonStartService.Enabled = false;
					this.buttonStopService.Enabled = true;
				} else {
					this.buttonStartService.Enabled = true;
					this.buttonStopService.Enabled = false;
					this.AddMessage( 
						I18N._("[Monitor]", ApplicationCultureInfo), 
						Color.Red, 
						I18N._( "PCHK Service is not running.", ApplicationCultureInfo ) );
				}
			} catch( Exception e ) {
				// Reached when Refresh or the status query throws, for example when the machine or
				// the service cannot be reached; both service buttons are disabled and
				// auto-connect is ruled out.
				this.serviceFound = false;
				this.buttonStartService.Enabled = false;
				this.buttonStopService.Enabled = false;
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					I18N._( "Get PCHK Service info failed:", ApplicationCultureInfo) + " " + e.Message );
				return;
			}
			
			this.serviceFound = true;
			this.AddMessage( 
				I18N._("[Monitor]", ApplicationCultureInfo), 
				Color.Green, 
				I18N._( "Get PCHK Service info succeeded.", ApplicationCultureInfo ) );
		}


		/// <summary>
		/// Each subdirectory of "locale" whose name is a culture code and which holds language.bmp
		/// and language.ini becomes an entry in the language menu. A directory that fails at any
		/// step is skipped. ApplicationCultureInfo is set even when no directory matches, in which
		/// case ApplicationLanguagePath keeps its previous value.
		/// </summary>
		private void InitLanguages( CultureInfo currCultureInfo) {
			// Iterate all translations (directories). They all have a
			// language.bmp and a language.ini file inside.
			String[] translDirs = Directory.Exists( "locale" ) ? Directory.GetDirectories( "locale" ) : new String[ 0 ];
			
			foreach( String transdir in translDirs ) {
				Image img = null;
				try {
					img = Image.FromFile( transdir + Path.DirectorySeparatorChar + "language.bmp" );
					
					String filename = transdir + Path.DirectorySeparatorChar + "language.ini";
					IniFile cfgFile = IniFile.Load( filename );
					String menuCaption = cfgFile.GetValue( "Menu", "Caption" );
					
					// The directory name is the culture code: "locale\de" yields "de".
					String langCode = transdir.Substring( transdir.LastIndexOf( Path.DirectorySeparatorChar ) + 1 );
					CultureInfo menuCultureInfoLang = CultureInfo.CreateSpecificCulture( langCode );
					
					this.imageListLocale.Images.Add( img );
					// The image was just added, so its index is the last one; the menu item and
					// the locale button refer to the flag by this index.
					int imageIndex = this.imageListLocale.Images.Count - 1;
					MyToolStripItem toolStripItem = new MyToolStripItem( menuCaption, img, new EventHandler( this.ToolStripLocaleElementClick ), menuCultureInfoLang, transdir, imageIndex );
					
					this.contextMenuStripLocale.Items.Add( toolStripItem );
					
					// The matching language also decides where the help file is looked up.
					if( menuCultureInfoLang.Equals( currCultureInfo ) ) {
						this.buttonLocale.ImageIndex = imageIndex;
						MainForm.ApplicationLanguagePath = transdir;
					}
				} catch ( Exception ) {
					// The bitmap is only disposed on failure; on success it stays in use by the
					// image list and the menu item.
					if( img != null )
						img.Dispose();
				}
			}
			
			MainForm.ApplicationCultureInfo = currCultureInfo;
		}
		
		
		/// <summary>
		/// Shows the bus and host ports; the TCP port and its label appear only when the host port
		/// is exactly "TCP/IP". The firmware button follows the server's support flag. The object
		/// passed in becomes the current settings, so callers must not modify it afterwards.
		/// </summary>
		private void ApplyPchkSettings( PchkSettings pchkSettings ) {
            this.textBoxComPort.Text = pchkSettings.LcnComPort;

            this.textBoxHostPort.Text = pchkSettings.HostComPort;
            if (pchkSettings.HostComPort == "TCP/IP")
            {
                this.textBoxHostTCPPort.Text = pchkSettings.HostTCPPort.ToString();
                this.textBoxHostTCPPort.Visible = true;
                this.labelHostTCPPort.Visible = true;
            }
            else
            {
                this.textBoxHostTCPPort.Visible = false;
                this.labelHostTCPPort.Visible = false;
            }
			
			this.buttonUpdateFirmware.Visible = pchkSettings.SupportsFirmwareUpdate;

			// When finished, store the new settings.
			this.pchkSettings = pchkSettings;
		}
		
		
		private void ApplyPchkRtcSyncSettings( PchkRtcSyncSettings pchkRtcSyncSettings ) {
			this.pchkRtcSyncSettings = pchkRtcSyncSettings;
		}
		

		/// <summary>
		/// Always disconnects first. The new client runs getProtocolVersion, getSettings,
		/// getLicenseInfo and getRtcSyncSettings before it becomes myClient. An exception response
		/// to the version or RTC-sync call is tolerated (local methods off, RTC auto-detect); one
		/// to getSettings aborts. When the server reports no user, the configuration dialog is
		/// forced. Only then are the message thread and the statistics timer started and the
		/// connected-state buttons enabled. Any failure is logged and both clients are
		/// disconnected.
		/// </summary>
		private void Connect() {
		    MyClient newClient = null;
		    try {
			    this.Disconnect();
			
			    newClient = new MyClient( this.textBoxServerAddress.Text, Int32.Parse( this.textBoxServerPort.Text ), this );
			    if( !newClient.Connect( 10000 ) ) {
				    throw new Exception( I18N._( "Cannot connect PCHK configuration.", ApplicationCultureInfo ) );
			    }
				
                // Must be known before the forced configuration below, because SetPchkSettings
                // picks the Local call variant from it.
                this.isLocalConnection = newClient.GetTransport().IsLocalConnection();
				
                { // Get version and decide whether there are local methods implemented
					MethodResponse resp;
					if( !newClient.SendCall(new Call("lcnpchk.getProtocolVersion", new Vector<Value>()), out resp) ) 
						throw new Exception( string.Format( I18N._("Get version from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
					
					if(!resp.IsException()) {
						int majorVersion = resp.GetReturnValue().GetAsStruct()["majorVersion"].GetAsInt();
    					int minorVersion = resp.GetReturnValue().GetAsStruct()["minorVersion"].GetAsInt();
                        // Version 1.2 or 2.0 enables the local methods; 1.1 does not.
                        this.supportsLocalMethods = majorVersion > 1 || (majorVersion == 1 && minorVersion >= 2);
					}
                }
				
				MethodResponse settingsResp;
                { // Get general configuration from RPC server.
					if( !newClient.SendCall(new Call("lcnpchk.getSettings", new Vector<Value>()), out settingsResp) ) 
						throw new Exception( string.Format( I18N._("Get settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
					
					if( settingsResp.IsException() )
						throw new Exception( string.Format( I18N._("Get settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._( settingsResp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
					
                    // May show a license-key dialog and set the product key over the same new
                    // client before Connect continues.
                    this.pchkLicenseInfo = this.ReadLicenseInfo(newClient);
                }
				
				{ // Get RTC settings separately
					// Starts as auto-detect with an empty address, which is what remains when the
					// server answers the RTC call with an exception.
					PchkRtcSyncSettings pchkRtcSyncSettings = new PchkRtcSyncSettings( RtcSyncType.LCNRTCSYNC_UNKNOWN, "" );
					
					MethodResponse resp;
					if( !newClient.SendCall( new Call( "lcnpchk.getRtcSyncSettings", new Vector<Value>() ), out resp ) ) {
						throw new Exception( string.Format( I18N._("Get RTC-Sync settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
					}
					
					if( !resp.IsException() ) {
						string typeStr = resp.GetReturnValue().GetAsStruct()["type"].GetAsString();
						// The inverse of the mapping in SetPchkRtcSyncSettings; an unknown type
						// string aborts the whole connect.
						switch( typeStr ) {
							case "SyncAutoDetect":
								pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_UNKNOWN;
								break;
							case "SyncDisabled":
								pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_DISABLED;
								break;
							case "SyncSystemTime":
								pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_SYSTEMTIME;
								break;
							case "SyncNtpTime":
								pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_NTPTIME;
								break;
							default:
								throw new Exception( string.Format( I18N._("Get RTC-Sync settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._( "Unknown synchronization-type.", ApplicationCultureInfo ) ) );
						}
						
						pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort = resp.GetReturnValue().GetAsStruct()["addressWithOptPort"].GetAsString();
					}
					
					// The user is carried over from the current settings. OS,
					// supportsFirmwareUpdate and serverString are read at the top level of the
					// getSettings result, the other values inside its "settings" struct.
					this.ApplyPchkSettings( new PchkSettings(
						this.pchkSettings.User,
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["LCNComPort"].GetAsString(),
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostComPort"].GetAsString(),
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostTCPPort"].GetAsInt(),
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostId"].GetAsInt(),
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["inactivityTimeoutSec"].GetAsInt(),
						settingsResp.GetReturnValue().GetAsStruct()["OS"].GetAsString(),
						settingsResp.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["language"].GetAsString(),
						settingsResp.GetReturnValue().GetAsStruct()["supportsFirmwareUpdate"].GetAsBool(),
						settingsResp.GetReturnValue().GetAsStruct()["serverString"].GetAsString()
					) );

					this.ApplyPchkRtcSyncSettings( pchkRtcSyncSettings );
					
                    this.AddMessage( 
                        I18N._("[Monitor]", ApplicationCultureInfo), 
                        Color.Green, 
                        I18N._( "Get PCHK settings succeeded", ApplicationCultureInfo));
                    this.AddMessage( 
                        I18N._("[Monitor]", ApplicationCultureInfo), 
                        Color.Green, 
                        I18N._( "Connected to ", ApplicationCultureInfo) + this.pchkSettings.ServerString );

					// If PCHK is not configured yet, we have to request
					// username and password combination for client-auth
					// from the user.
					if( settingsResp.GetReturnValue().GetAsStruct()["noUser"].GetAsBool() ) {
						// The server reported no user. The user must enter credentials in the
						// configuration dialog before the connection is used; cancelling throws
						// and disconnects.
						MessageBox.Show(this, I18N._("The PCHK is not yet configured.\nPlease enter a username/password combination for client authentification.", ApplicationCultureInfo ), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

						// Create a copy of the current settings for editing.
						PchkSettings editPchkSettings = this.pchkSettings.Clone();
						// The dialog edits clones, so cancelling leaves the current settings
						// untouched.
						PchkRtcSyncSettings editPchkRtcSyncSettings = ( PchkRtcSyncSettings )this.pchkRtcSyncSettings.Clone();		

						// We do not want to change the language at that time, init with current setting:
						editPchkSettings.Language = this.sets.CultureInfo.TwoLetterISOLanguageName;
			
			            // The last argument marks this as the forced first-time configuration.
			            ConfigForm form = new ConfigForm( this, editPchkSettings, editPchkRtcSyncSettings, this.pchkLicenseInfo, true );
			            DialogResult result = form.ShowDialog( this );
			            if( result != DialogResult.OK ) {
					        MessageBox.Show(this, I18N._("The PCHK cannot start if you do not enter a username/password combination for client authentification.", ApplicationCultureInfo ), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
				
					        // Do not use this connection but disconnect to
					        // ensure everything to be fine.
					        throw new Exception( I18N._("PCHK configuration was not completed.", ApplicationCultureInfo ) );
				        }
				
				        // Store the new settings.
				        this.SetPchkSettings( editPchkSettings, newClient );
						// Both setters take newClient because myClient is not assigned yet. Their
						// boolean results are not checked, so a rejected setting is shown to the
						// user but the connection still goes ahead.
						this.SetPchkRtcSyncSettings( editPchkRtcSyncSettings, newClient );
					}
				}
				
				// From here on the client counts as connected for every other method.
				this.myClient = newClient;
				
				this.messageThread = new Thread( new ThreadStart( this.MessageThreadMain ) );
				
				// Drains leftover semaphore counts and clears the queue while holding the lock, so
				// the new thread does not wake for messages from an earlier connection; WaitOne(0)
				// returns false once the count is zero.
				lock( this.messages ) {
					// Flush semaphore.
					while( this.messagesSem.WaitOne( 0, false ) );
					this.messages.Clear();
				}
				
				// Reset only after the flush and before Start, otherwise the new thread would see
				// the event still set and exit at once.
				this.messageThreadTermEv.Reset();
				this.messageThread.Start();
				
				// Interval from the settings; the timer is one-shot and is re-armed by its own
				// handler.
				this.statisticsPoller.Interval = this.sets.StatisticsPollIntervalMs;
				this.statisticsPoller.Start();

				this.buttonConnect.Enabled = false;
				this.buttonSettings.Enabled = true;
				this.textBoxMessage.Enabled = true;
				this.buttonSend.Enabled = true;
            }
	        catch( Exception e ) 
	        {
		        // The earlier Disconnect already cleared any old client, so this call only acts
		        // when newClient had been installed; the check below closes a half-built client
		        // and avoids disconnecting an installed one twice.
		        this.AddMessage( 
			        I18N._("[Monitor]", ApplicationCultureInfo), 
			        Color.Red, 
			        e.Message );
			    this.Disconnect();
			    if( newClient != null && newClient != this.myClient )
				    newClient.Disconnect();
	        }
		}

        /// <summary>
        /// Called by the message thread when it ends; it re-invokes itself on the UI thread.
        /// Resetting lcnConnected and numHostConnections means the first poll after a reconnect
        /// reports the current state as a change.
        /// </summary>
        private void DisconnectResetGui()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(DisconnectResetGui));
                return;
            }
            
            this.buttonConnect.Enabled = true;
			this.buttonSettings.Enabled = false;
			this.textBoxMessage.Enabled = false;
			this.buttonSend.Enabled = false;
			
			this.lcnConnected = false;
			this.textBoxComPort.Text = I18N._( "-", ApplicationCultureInfo );
            this.labelLCNConnState.Text = I18N._( "-", ApplicationCultureInfo );
			this.numHostConnections = 0;
			this.textBoxHostPort.Text = I18N._( "-", ApplicationCultureInfo );
            this.labelHostConnState.Text = I18N._( "-", ApplicationCultureInfo );
            this.textBoxHostTCPPort.Text = I18N._("-", ApplicationCultureInfo);
            this.textBoxHostTCPPort.Visible = true;
            this.labelHostTCPPort.Visible = true;
            this.buttonUpdateFirmware.Visible = false;
        }

		/// <summary>
		/// Does nothing when not connected. It stops the timer before disconnecting so no poll runs
		/// on a closing client. When the client's Disconnect returns false, the error is logged and
		/// myClient stays set, and the message thread is not signalled.
		/// </summary>
		private void Disconnect() {
			try {
				if( this.myClient != null ) {
					this.statisticsPoller.Stop();

					if( this.myClient.Disconnect() ) {
						this.AddMessage( 
							I18N._("[Monitor]", ApplicationCultureInfo), 
							Color.Green, 
							I18N._("Disconnected from PCHK configuration", ApplicationCultureInfo));
					} else {
						throw new Exception( I18N._("Disconnecting from PCHK configuration failed.", ApplicationCultureInfo) );
					}
				
					// Ends MessageThreadMain, which then calls DisconnectResetGui; the GUI reset
					// therefore happens after any messages still queued are shown.
					this.messageThreadTermEv.Set();
					this.myClient = null;

                    this.isLocalConnection = false;
                    this.supportsLocalMethods = false;
				}
			} catch ( Exception e ) {
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					e.Message );
			}
		}


        /// <summary>
        /// Reads the license with getLicenseInfo on the given client. An exception response with
        /// code 2102 shows the key-entry dialog and, when it is confirmed, sets the product key
        /// through NotifySetProductKey; cancelling leaves an empty PchkLicenseInfo. Any other
        /// exception code throws and aborts Connect.
        /// </summary>
        private PchkLicenseInfo ReadLicenseInfo(MyClient myClient)
        {
            PchkLicenseInfo pchkLicenseInfo_ = new PchkLicenseInfo();


            // Get license information from RPC server.
            MethodResponse resp;
            // Locks the client like every other RPC caller, so calls from the statistics timer and
            // the UI thread do not interleave.
            lock (myClient)
            {
            if (!myClient.SendCall(new Call("lcnpchk.getLicenseInfo", new Vector<Value>()), out resp))
                throw new Exception(string.Format(I18N._("Get license information from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
            }

            // The code is read from the "c" member and the text from the "t" member of the error
            // struct.
            if (resp.IsException())
            {
                if (resp.GetReturnValue().GetAsStruct()["c"].GetAsInt() == 2102)
                {
                    MessageBox.Show(this, I18N._("PCHK has currently no licensed connection(s).\nPlease enter your license information.", ApplicationCultureInfo), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    EnterKeyFormParams parms = new EnterKeyFormParams("", "");

                    EnterKeyForm form = new EnterKeyForm(parms, true);
                    DialogResult result = form.ShowDialog(this);
                    if (result == DialogResult.OK)
                        pchkLicenseInfo_ = this.NotifySetProductKey(parms.Licensee, parms.Key, pchkLicenseInfo_, myClient);
                }
                else 
                    throw new Exception(string.Format(I18N._("Get license information from PCHK failed: {0}", ApplicationCultureInfo), I18N._(resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
            }
            else
            {
                pchkLicenseInfo_ = new PchkLicenseInfo(
                    resp.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
                    resp.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
                    resp.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
                    resp.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
                    resp.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
            }
            
            AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Get PCHK license information succeeded.", ApplicationCultureInfo));

            return pchkLicenseInfo_;
        }


		/// <summary>
		/// Returns false only when credentials are needed and the login dialog is cancelled or
		/// returns nothing. A local connection to a server with local methods needs no credentials.
		/// Otherwise, once a user has been stored, it is reused without asking.
		/// </summary>
		private bool LoginIntoPchk() {
		    // No login required for local de-admin.
            if (this.isLocalConnection && this.supportsLocalMethods)
                return true;
            
            // ":" marks missing credentials, as set by the initial settings and by a failed
            // SetPchkSettings.
            if( this.pchkSettings.User == ":" ) {
				String user = this.ShowPchkLoginDialog( this.pchkSettings.User );
				if( user == "" )
					return false;
				else
					this.pchkSettings.User = user;
			}
            
            return true;
		}


		/// <summary>
		/// Builds the settings map and sends it as setSettingsLocal (map only) or setSettings
		/// (current user first, then map). Any failure resets the stored user to ":" so the next
		/// change asks for a login again, and is shown both in the log and in a message box. On
		/// success the given object becomes the current settings.
		/// </summary>
		private bool SetPchkSettings( PchkSettings pchkSettings, MyClient myClient ) {
            try
            {
				Map<string, LCN.RPC.Value> settings = new Map<string, LCN.RPC.Value>();
				settings.Add( "LCNComPort", pchkSettings.LcnComPort );
				settings.Add( "hostComPort", pchkSettings.HostComPort );
				settings.Add( "hostTCPPort", pchkSettings.HostTCPPort );
				settings.Add( "hostId", pchkSettings.HostId );
				settings.Add( "inactivityTimeoutSec", pchkSettings.InactivityTimeoutSec );
				
				settings.Add( "language", pchkSettings.Language );

				Map<string, LCN.RPC.Value> map = new Map<string, LCN.RPC.Value>();
				map.Add( "newUser", pchkSettings.User );
				// The request also carries the edited user as "newUser"; the stored user in the
				// first argument is the credential for the call itself.
				map.Add( "clientString", "LCN-PCHK Monitor 1.1" );
				map.Add( "settings", settings );
				LCN.RPC.Value val = map;
				
                lock( myClient )
                {
					  MethodResponse resp;
                    // Local variant: no credential argument, matching the check in LoginIntoPchk.
                    if(this.isLocalConnection && this.supportsLocalMethods) {
						if( !myClient.SendCall(new Call("lcnpchk.setSettingsLocal", ( new ValuesCreator() |
							val ).Get()), out resp) ) 
							throw new Exception( string.Format( I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
                    } else {
						if( !myClient.SendCall(new Call("lcnpchk.setSettings", ( new ValuesCreator() |
							( LCN.RPC.Value )this.pchkSettings.User |
							val ).Get()), out resp) ) 
							throw new Exception( string.Format( I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
                    }
					
					if( resp.IsException() )
						throw new Exception( string.Format( I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
				}
			} catch( Exception e ) {
				this.pchkSettings.User = ":";
				this.AddMessage( 
					I18N._("[PCHK]", ApplicationCultureInfo), 
					Color.Red, 
					e.Message );
				
				MessageBox.Show( this, I18N._("Error:", ApplicationCultureInfo) + " " + e.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
				return false;				
			}
			
			// When the edited copy still holds ":", the user left the credentials unchanged, so
			// the ones in use are kept.
			if( pchkSettings.User == ":" ) {
				// Not set in PCHK config form, we do not want to send the
				// credentials -> keep the current one:
				pchkSettings.User = this.pchkSettings.User;
			}
			ApplyPchkSettings( pchkSettings );
			
			this.AddMessage( 
				I18N._("[PCHK]", ApplicationCultureInfo), 
				Color.Green, 
				I18N._("SetSettings succeeded.", ApplicationCultureInfo ) );
			
			return true;
		}


		/// <summary>
		/// Maps the sync type back to the strings Connect reads and sends the map with the NTP
		/// address, choosing the Local or user-carrying call the same way as SetPchkSettings. A
		/// failure leaves the stored user untouched and is reported in the log and a message box.
		/// </summary>
		private bool SetPchkRtcSyncSettings( PchkRtcSyncSettings pchkRtcSyncSettings, MyClient myClient ) {
            try
            {
				Map<string, LCN.RPC.Value> map = new Map<string, LCN.RPC.Value>();
				// Any other enum value sends only the address, without a type.
				switch( pchkRtcSyncSettings.RtcSyncType ) {
					case RtcSyncType.LCNRTCSYNC_UNKNOWN:
						map.Add( "type", "SyncAutoDetect" );
						break;
					case RtcSyncType.LCNRTCSYNC_DISABLED:
						map.Add( "type", "SyncDisabled" );
						break;
					case RtcSyncType.LCNRTCSYNC_SYSTEMTIME:
						map.Add( "type", "SyncSystemTime" );
						break;
					case RtcSyncType.LCNRTCSYNC_NTPTIME:
						map.Add( "type", "SyncNtpTime" );
						break;
				}
				map.Add( "addressWithOptPort", pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort );
                LCN.RPC.Value val = map;

                lock (myClient)
                {
					MethodResponse resp;
                    if(this.isLocalConnection && this.supportsLocalMethods) {
						if( !myClient.SendCall(new Call("lcnpchk.setRtcSyncSettingsLocal", ( new ValuesCreator() |
							val ).Get()), out resp) ) 
							throw new Exception( string.Format( I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
                    } else {
						if( !myClient.SendCall(new Call("lcnpchk.setRtcSyncSettings", ( new ValuesCreator() |
							( LCN.RPC.Value )this.pchkSettings.User |
							val ).Get()), out resp) ) 
							throw new Exception( string.Format( I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
                    }
					
					if( resp.IsException() )
						throw new Exception( string.Format( I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
				}
			} catch( Exception e ) {
				this.AddMessage( 
					I18N._("[PCHK]", ApplicationCultureInfo), 
					Color.Red, 
					e.Message );
				
				MessageBox.Show( this, I18N._("Error:", ApplicationCultureInfo) + " " + e.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
				return false;				
			}
			
			ApplyPchkRtcSyncSettings( pchkRtcSyncSettings );
			
			this.AddMessage( 
				I18N._("[PCHK]", ApplicationCultureInfo), 
				Color.Green, 
				I18N._("SetRtcSyncSettings succeeded.", ApplicationCultureInfo ) );
			
			return true;
		}


		private void SendMessageToHost( String message ) {
			// Text starting with "$", "!" or "#" is refused before anything is sent; empty text is
			// sent as is.
			if( message.StartsWith( "$" ) || message.StartsWith( "!" ) || message.StartsWith( "#" ) ) {
				MessageBox.Show(this, I18N._("The message to client(s) should not start with '$', '!' or '#'.\nPlease enter another message.", ApplicationCultureInfo ), GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
			} else {
                MethodResponse resp;

				// Failures are thrown to the caller, which logs them; the text box regains focus
				// and selection either way, so the next message can be typed straight over the old
				// one.
				lock( this.myClient ) {
						if( !this.myClient.SendCall(new Call("lcnpchk.sendMessage",
							( new ValuesCreator() |
							( LCN.RPC.Value )message ).Get()), out resp) ) 
						throw new Exception( string.Format( I18N._("Send message to PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
					
					if( resp.IsException() )
						throw new Exception( string.Format( I18N._("Send message to PCHK failed: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
				}
			}
			this.textBoxMessage.Focus();
			this.textBoxMessage.SelectAll();
		}

        // these delegates are required to store status variables from another (GUI) thread
        delegate void UpdateLCNConnectionStateDelegate(bool lcnConnected);
        /// <summary>
        /// Needed because these updates are called from the statistics timer thread.
        /// </summary>
        delegate void UpdateNumHostConnectionsDelegate(int numHostConnections);
        
		/// <summary>
		/// When called off the UI thread it re-invokes itself through Invoke and waits; the stored
		/// flag is only changed on the UI thread, after the label.
		/// </summary>
		private void UpdateLCNConnectionState( bool lcnConnected ) {
            if (this.labelLCNConnState.InvokeRequired)
            {
                UpdateLCNConnectionStateDelegate UpdateLCNConnectionStateDelegateInstance = new UpdateLCNConnectionStateDelegate(UpdateLCNConnectionState);
                this.Invoke(UpdateLCNConnectionStateDelegateInstance, new object[] { lcnConnected });
            }
            else
            {
			    this.labelLCNConnState.Text = lcnConnected ? 
				    I18N._("Connected", ApplicationCultureInfo) : 
				    I18N._("(not connected)", ApplicationCultureInfo);
				
			    this.lcnConnected = lcnConnected;
            }
		}
		
		private void UpdateNumHostConnections( int numHostConnections ) {
            if (this.labelHostConnState.InvokeRequired)
            {
                UpdateNumHostConnectionsDelegate UpdateNumHostConnectionsDelegateInstance = new UpdateNumHostConnectionsDelegate(UpdateNumHostConnections);
                this.Invoke(UpdateNumHostConnectionsDelegateInstance, new object[] { numHostConnections });
            }
            else
            {
                // For example 0 shows "(not connected)", 1 shows "Ready (1 client)" and 3 shows
                // "Ready (3 clients)".
                if (numHostConnections == 0)
                    this.labelHostConnState.Text = I18N._("(not connected)", ApplicationCultureInfo);
                else if (numHostConnections == 1)
                    this.labelHostConnState.Text = I18N._("Ready (1 client)", ApplicationCultureInfo);
                else
                    this.labelHostConnState.Text = string.Format(I18N._("Ready ({0} clients)", ApplicationCultureInfo), numHostConnections);

                this.numHostConnections = numHostConnections;
            }
		}

        // the delegate is required to update the statistics variables from another (GUI) thread
        delegate void UpdateStatisticsDelegate(Map<string, RpcStatisticsValue> values);
        
		/// <summary>
		/// Rebuilds the whole list on the UI thread for each poll. The value column follows the
		/// entry's type; an unknown type leaves that column empty.
		/// </summary>
		public void UpdateStatistics( Map<string, RpcStatisticsValue> values ) {
            if (this.listViewStats.InvokeRequired)
            {
                UpdateStatisticsDelegate UpdateStatisticsDelegateInstance = new UpdateStatisticsDelegate(UpdateStatistics);
                this.Invoke(UpdateStatisticsDelegateInstance, new object[] { values });
            }
            else
            {
                this.listViewStats.Items.Clear();

                foreach (RpcStatisticsValue srv in values.Values)
                {
                    ListViewItem lvi = new ListViewItem(srv.name);
                    lvi.SubItems.Add(srv.type);
                    switch (srv.type)
                    {
                        case "bool":
                            lvi.SubItems.Add(srv.valueBool.ToString());
                            break;
                        case "int":
                            lvi.SubItems.Add(srv.valueInt.ToString());
                            break;
                        case "double":
                            lvi.SubItems.Add(srv.valueDouble.ToString());
                            break;
                        case "string":
                            lvi.SubItems.Add(srv.valueString);
                            break;
                    }

                    this.listViewStats.Items.Add(lvi);
                }
            }
		}

		/// <summary>
		/// Returns "" when the dialog is not confirmed, which LoginIntoPchk treats as a refused
		/// login.
		/// </summary>
		private string ShowPchkLoginDialog( String user ) {
			UserLoginFormParams parms = new UserLoginFormParams( user );

			UserLoginForm form = new UserLoginForm( this, parms );
			DialogResult result = form.ShowDialog( this );
			if( result != DialogResult.OK )
				return "";

			return parms.User;
		}
		

		private void buttonConnect_Click( object sender, EventArgs e ) {
			this.Connect();
		}
		
		/// <summary>
		/// Enter applies the service name and machine from the fields, drops the current connection
		/// and refreshes the service info; it does not reconnect. A failure setting the controller
		/// is logged and the refresh still runs.
		/// </summary>
		private void textBoxAddress_KeyPress( object sender, KeyPressEventArgs e ) {
			if( e.KeyChar == '\r' ) {
				try {
					this.serviceController.ServiceName = this.textBoxServiceName.Text;
					this.SetServiceMachineName( this.textBoxServerAddress.Text );
				} catch( Exception ex ) {
					this.AddMessage( 
						I18N._("[Monitor]", ApplicationCultureInfo), 
						Color.Red, 
						I18N._( "Set service-controller properties failed:", ApplicationCultureInfo) + " " + ex.Message );
				}
				this.Disconnect();
				this.UpdateService();
			}
		}

		/// <summary>
		/// The dialog works on clones, so cancelling changes nothing. After OK, only the parts that
		/// differ from the current ones are sent, and only when LoginIntoPchk succeeds.
		/// </summary>
		private void buttonSettings_Click( object sender, EventArgs e ) {
			// Create a copy of the current settings for editing.
			PchkSettings editPchkSettings = this.pchkSettings.Clone();
			PchkRtcSyncSettings editPchkRtcSyncSettings = ( PchkRtcSyncSettings )this.pchkRtcSyncSettings.Clone();			
			
			ConfigForm form = new ConfigForm( this, editPchkSettings, editPchkRtcSyncSettings, this.pchkLicenseInfo, false );
			DialogResult result = form.ShowDialog( this );
			// With an unchanged dialog nothing is sent and no login is requested.
			if( result == DialogResult.OK ) {
			    // Only send new settings if changed.
			    if( !editPchkSettings.Equals( this.pchkSettings ) ||
				    !editPchkRtcSyncSettings.Equals( this.pchkRtcSyncSettings ) ) {
				    try {
					    if( LoginIntoPchk() ) {
						    if( !editPchkSettings.Equals( this.pchkSettings ) )
                                this.SetPchkSettings( editPchkSettings, this.myClient );
						
						    if( !editPchkRtcSyncSettings.Equals( this.pchkRtcSyncSettings ) )
                                this.SetPchkRtcSyncSettings( editPchkRtcSyncSettings, this.myClient );
					    }
				    } catch( Exception ex ) {
					    this.AddMessage( 
						    I18N._("[PCHK]", ApplicationCultureInfo), 
						    Color.Red, 
						    ex.Message );
					    MessageBox.Show( this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
				    }
			    }
			}
		}
		
		/// <summary>
		/// Whether the start succeeds or throws, UpdateService refreshes the buttons from the real
		/// state.
		/// </summary>
		private void buttonStartService_Click( object sender, EventArgs e ) {
			try {
				this.serviceController.Start();
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Green, 
					 I18N._( "PCHK Service started", ApplicationCultureInfo ) );
			} catch( Exception ex ) {
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					I18N._( "Cannot start PCHK Service:", ApplicationCultureInfo) + " " + ex.Message );
			}
			this.UpdateService();
		}
		
		/// <summary>
		/// Disconnects first so the client is not left on a stopping service.
		/// </summary>
		private void buttonStopService_Click( object sender, EventArgs e ) {
			try {
				this.Disconnect();
				this.serviceController.Stop();
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Green, 
					I18N._( "PCHK Service stopped", ApplicationCultureInfo ) );
			} catch( Exception ex ) {
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					I18N._( "Cannot stop PCHK Service:", ApplicationCultureInfo) + " " + ex.Message );
			}
			this.UpdateService();
		}
		
		private void buttonSend_Click( object sender, EventArgs e ) {
			try {
				this.SendMessageToHost( this.textBoxMessage.Text );
			} catch( Exception ex ) {
				this.AddMessage( 
					I18N._("[Monitor]", ApplicationCultureInfo), 
					Color.Red, 
					ex.Message );
			}
		}
		
		/// <summary>
		/// Enter sends the text; other keys are handled as normal input.
		/// </summary>
		private void textBoxMessage_KeyPress( object sender, KeyPressEventArgs e ) {
			if( e.KeyChar == '\r' ) {
				try {
					this.SendMessageToHost( ( ( TextBox )sender ).Text );
				} catch( Exception ex ) {
					this.AddMessage( 
						I18N._("[Monitor]", ApplicationCultureInfo), 
						Color.Red, 
						ex.Message );
				}
			}
		}

		/// <summary>
		/// Runs on a timer thread. It fetches getStatistics under the client lock, parses the
		/// entries, logs changes in the bus state and in the number of hosts, then refreshes the
		/// list. Every failure is swallowed so one bad poll does not stop polling.
		/// </summary>
		private void OnStatisticsPollerTimerElapsed( object source, ElapsedEventArgs e ) {
			try {
                MethodResponse resp;
                lock (this.myClient)
                {
					if( !this.myClient.SendCall(new Call("lcnpchk.getStatistics", new Vector<Value>()), out resp) ) 
						throw new Exception( string.Format( I18N._("Get statistics from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
					
					if( resp.IsException() )
						throw new Exception( string.Format( I18N._("Get statistics from PCHK failed: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
				}
				
				// Parse the received values.
				Vector<Value> srvVector = resp.GetReturnValue().GetAsArray();
				Map<string, RpcStatisticsValue> values = new Map<string, RpcStatisticsValue>();
				
				// An entry that fails to parse ends the loop; entries parsed before it are kept
				// and shown.
				try { // Ignore if something is wrong.
					for( int i = 0; i < srvVector.Count; i++ ) {
						RpcStatisticsValue srv = new RpcStatisticsValue();
						srv.valueBool = false;
						srv.valueInt = 0;
						srv.valueDouble = 0.0;
						srv.valueString = "";

						Map<string, Value> srvMap = srvVector[ i ].GetAsStruct();
						srv.name = srvMap[ "name" ].GetAsString();
						srv.type = srvMap[ "type" ].GetAsString();

						switch( srv.type ) {
							case "bool":
								srv.valueBool = srvMap[ "value" ].GetAsBool();
								break;
							case "int":
								srv.valueInt = srvMap[ "value" ].GetAsInt();
								break;
							case "double":
								srv.valueDouble = srvMap[ "value" ].GetAsFloat();
								break;
							case "string":
								srv.valueString = srvMap[ "value" ].GetAsString();
								break;
						}
						
						values.Add( srv.name, srv );
					}
				} catch ( Exception ) {
				}
				
				// A message is logged only when the reported state differs from the stored one; a
				// missing or non-bool entry jumps to the empty catch and changes nothing.
				try { // Do not reset statistics on GUI error.
					if( values.ContainsKey( "lcnConnected" ) &&
						values[ "lcnConnected" ].type == "bool") {
						bool isConnected = values[ "lcnConnected" ].valueBool;
						if( isConnected != this.lcnConnected) {
							this.AddMessage( 
								I18N._("[PCHK]", ApplicationCultureInfo), 
								isConnected ? Color.Green : Color.Red, 
								isConnected ? 
									I18N._( "LCN-Connected", ApplicationCultureInfo ) : 
									I18N._( "LCN-Disconnected", ApplicationCultureInfo ) );
							this.UpdateLCNConnectionState( isConnected );
						}
					} else {
						throw new Exception();
					}
				} catch ( Exception ) {
				}
				
				try { // Do not reset statistics on GUI error.
					if( values.ContainsKey( "numHostConnections" ) &&
						values[ "numHostConnections" ].type == "int") {
						int numHostConnections = values[ "numHostConnections" ].valueInt;
						// For example, going from 1 to 2 hosts logs "Connected to host: 2" and
						// relabels the state; an unchanged count logs nothing.
						if( numHostConnections != this.numHostConnections ) {
							this.AddMessage( 
								I18N._("[PCHK]", ApplicationCultureInfo), 
								Color.Green, 
								string.Format( 
									I18N._("Connected to host: {0}", ApplicationCultureInfo), 
									numHostConnections ) );
							this.UpdateNumHostConnections( numHostConnections );
						}
					} else {
						throw new Exception();
					}
				} catch ( Exception ) {
				}
				
				// Runs even when the lookups above failed, so the list always shows what was
				// parsed.
				this.UpdateStatistics( values );
			} catch ( Exception ) {
			}
			// Re-arm after every poll while connected, failed or not. The interval is measured from
			// the end of the previous poll, not from its start.
			if( this.myClient != null )
				this.statisticsPoller.Start();
		}


		public String GetAppName() {
			return this.sets.AppName;
		}
		
		/// <summary>
		/// Used as the window title and as the caption of every message box.
		/// </summary>
		public String GetAppMonitorName() {
			return string.Format( I18N._("{0} Monitor", ApplicationCultureInfo), this.sets.AppName);
		}


        /// <summary>
        /// Public so a key dialog can also call it. It sends licensee and key to setProductKey,
        /// then builds the license info from the response, stores it on the form and returns it;
        /// the passed-in license info is replaced.
        /// </summary>
        public PchkLicenseInfo NotifySetProductKey(string licensee, string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient)
        {
            // Add product key to PCHK
            MethodResponse resp;

            lock (myClient)
            {
				if( !myClient.SendCall(new Call("lcnpchk.setProductKey", ( new ValuesCreator() |
					(LCN.RPC.Value)licensee | (LCN.RPC.Value)key ).Get()), out resp) )
                        throw new Exception(string.Format(I18N._("Failed to set product key in PCHK: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
					
					if( resp.IsException() )
						throw new Exception( string.Format( I18N._("Failed to set product key in PCHK: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
                }

            AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK was successfully licensed", ApplicationCultureInfo));

            pchkLicenseInfo = new PchkLicenseInfo(
                resp.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
                resp.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
                resp.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
                resp.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
                resp.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
            this.pchkLicenseInfo = pchkLicenseInfo;
            return pchkLicenseInfo;
        }

        /// <summary>
        /// Sends an upgrade key to addUpgradeKey and takes the new license info from the response,
        /// as NotifySetProductKey does.
        /// </summary>
        public PchkLicenseInfo NotifyUpgradeKeyAdded(string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient)
        {
            // Add upgrade key to PCHK
            MethodResponse resp;

            // A bundle license uses the bundle-upgrade licensee, any other the main licensee.
            string licensee = pchkLicenseInfo.IsBundle() ? pchkLicenseInfo.BundleUpgradeLicensee : pchkLicenseInfo.Licensee;

            lock (myClient)
            {
				if( !myClient.SendCall(new Call("lcnpchk.addUpgradeKey", ( new ValuesCreator() |
					(LCN.RPC.Value)licensee | (LCN.RPC.Value)key ).Get()), out resp) )
					throw new Exception( string.Format( I18N._("Failed to add upgrade key in PCHK: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );

				if( resp.IsException() )
					throw new Exception( string.Format( I18N._("Failed to add upgrade key in PCHK: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
            }

            this.AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK was successfully licensed", ApplicationCultureInfo));

            pchkLicenseInfo = new PchkLicenseInfo(
                resp.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
                resp.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
                resp.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
                resp.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
                resp.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
            this.pchkLicenseInfo = pchkLicenseInfo;
            return pchkLicenseInfo;
        }

		private delegate void AddMessageDelegate( DateTime timeStamp, String header, Color color, String message );

		/// <summary>
		/// Stamps the message with the current local time.
		/// </summary>
		public void AddMessage( String header, Color color, String message ) {
			this.AddMessage( DateTime.Now, header, color, message );
		}

		public void AddMessage( DateTime timeStamp, String header, Color color, String message ) {
            if (this.InvokeRequired)
            {
                AddMessageDelegate AddMessageDelegateInstance = new AddMessageDelegate(AddMessage);
                this.Invoke(AddMessageDelegateInstance, new object[] {timeStamp, header, color, message});
            }
            else
            {
                if (this.clearMessagesLineCount != -1 && this.richTextBoxMessages.Lines.Length > this.clearMessagesLineCount)
                    this.richTextBoxMessages.Clear();

                this.richTextBoxMessages.AppendText("\n");
                this.richTextBoxMessages.AppendText(timeStamp.ToLongTimeString()+" "+header+" ");
                // Start of the message text; only this range is given the color, not the time and
                // header in front of it.
                int idxStart = this.richTextBoxMessages.TextLength;
                this.richTextBoxMessages.AppendText(message);
                this.richTextBoxMessages.Select(idxStart, this.richTextBoxMessages.TextLength - idxStart);
                this.richTextBoxMessages.SelectionColor = color;

                // With "Halt display" checked the text still grows but the view does not scroll.
                if (!this.checkBoxHaltDisplay.Checked) this.richTextBoxMessages.ScrollToCaret();
            }
		}

		public void AddMessageAsync( String header, System.Drawing.Color color, String message ) {
			this.AddMessageAsync( DateTime.Now, header, color, message );
		}
		
		/// <summary>
		/// Non-blocking producer for callback threads. When 128 messages are waiting, the oldest is
		/// dropped, so the list never grows past the limit.
		/// </summary>
		public void AddMessageAsync( DateTime timeStamp, String header, System.Drawing.Color color, String message ) {
			lock( this.messages ) {
				if( this.messages.Count == MAXMESSAGEQUEUELENGTH )
					this.messages.RemoveFirst();
				this.messages.AddLast( new TextMessage( timeStamp, header, color, message ) );
		
				// After an eviction the semaphore is already at its maximum and Release throws;
				// the count then still equals the list length, so the exception is ignored.
				try {
					this.messagesSem.Release();
				} catch( SemaphoreFullException ) {
				}		
			}
		}
		
		public CultureInfo GetCultureInfo() {
			return ApplicationCultureInfo;
		}
		
		
		/// <summary>
		/// Returns null when not connected.
		/// </summary>
		public MyClient GetClient() {
			return this.myClient;
		}

        public void NotifyConnectionEstablished()
        {
        }
		/// <summary>
		/// Called when the client loses its connection. The notice goes through the queue because
		/// this may run off the UI thread. It stops the timer, ends the message thread, which
		/// resets the GUI, and drops the client without calling Disconnect on it.
		/// </summary>
		public void NotifyConnectionLost() {
	        this.AddMessageAsync( 
		        I18N._("[Monitor]", ApplicationCultureInfo), 
		        System.Drawing.Color.Red, 
		        I18N._( "Connection to PCHK configuration was lost.", ApplicationCultureInfo) );
			this.statisticsPoller.Stop();
			this.messageThreadTermEv.Set();
			
			this.myClient = null;
		}

		/// <summary>
		/// Code 0 is shown in green, 1 in blue, any other value in red.
		/// </summary>
		public void NewMessage( DateTime timeStamp, int desc, string text ) {
			System.Drawing.Color color;
			switch( desc ) {
				case 0:
					color = System.Drawing.Color.Green;
					break;
				case 1:
					color = System.Drawing.Color.Blue;
					break;
				default:
					color = System.Drawing.Color.Red;
					break;
			}
			this.AddMessageAsync( timeStamp, I18N._("[PCHK]", ApplicationCultureInfo), color, text );
		}

		// Message thread:
		private void MessageThreadMain() {
            try
            {
                // WaitAny reports the lowest index when both are signalled, so queued messages
                // (index 0) are all shown before the termination event (index 1) ends the loop.
                WaitHandle[] waitPrimitives = { this.messagesSem, this.messageThreadTermEv };
                // Each wake-up on the semaphore consumes one count and exactly one message.
                while (WaitHandle.WaitAny(waitPrimitives) != 1) {
					TextMessage m;
					lock( this.messages ) {
						m = this.messages.First.Value;
						this.messages.RemoveFirst();
					}
					// AddMessage invokes onto the UI thread, so this thread waits until each line
					// is shown.
					this.AddMessage( m.timeStamp, m.header, m.color, m.message );
				}
				
				// Ensure to reset GUI elements to unconnected state
    	        this.DisconnectResetGui();
            }
            catch( ObjectDisposedException )
            {
            }
		}


		/// <summary>
		/// Opens the language menu at the button's top-left corner; left-clicking does not open a
		/// context menu on its own.
		/// </summary>
		private void buttonLocale_Click( object sender, EventArgs e ) {
			ContextMenuStrip contextMenu = ((Button) sender).ContextMenuStrip;
			
			Point p = new Point( 0, 0 );
			contextMenu.Show( (Button) sender, p );
			
		}

		/// <summary>
		/// Static so other forms can reach them; ApplicationCultureInfo is the culture every I18N
		/// lookup in this form uses.
		/// </summary>
		static public String ApplicationLanguagePath;
		static public CultureInfo ApplicationCultureInfo;

		/// <summary>
		/// When no locale directory matched, the language path is null and the help path is just
		/// the separator followed by the file name.
		/// </summary>
		private void buttonHelp_Click( object sender, EventArgs e ) {
			Help.ShowHelp( this, MainForm.ApplicationLanguagePath + Path.DirectorySeparatorChar + "lcnpchk.chm" );
		}

		/// <summary>
		/// When connected and logged in, the PCHK's language is switched too. The choice is stored
		/// in the settings and saved on close. Only an English UI is retranslated at once; from any
		/// other language the user is asked to restart.
		/// </summary>
		private void ToolStripLocaleElementClick(object sender, EventArgs e) {
			MyToolStripItem menuItem = (MyToolStripItem) sender;
			
			// Also switch the PCHK's language.
			if( this.myClient != null ) {
				if( this.LoginIntoPchk() ) {
					this.pchkSettings.Language = menuItem.CultureInfo.TwoLetterISOLanguageName;
					this.SetPchkSettings( this.pchkSettings, this.myClient );
				}
			}
			
			sets.CultureInfo = menuItem.CultureInfo;
			
			// Cannot live-switch language easily.
			if( MainForm.ApplicationCultureInfo.TwoLetterISOLanguageName != "en" ) {
				// The language from the menu is still saved, so it takes effect at the next start.
				MessageBox.Show(this, I18N._("Please restart the program to switch the language.", ApplicationCultureInfo), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			} else {
				// Switch live from English.
				MainForm.ApplicationCultureInfo = menuItem.CultureInfo;
				// Also points help at the new language directory and the button at its flag.
				MainForm.ApplicationLanguagePath = menuItem.Dir;
				this.buttonLocale.ImageIndex = menuItem.MyImageIndex;

                GNUGettextFormTranslator.TranslateControl(this, ApplicationCultureInfo, true);
			}
		}

		/// <summary>
		/// Raised for both radio buttons on each change; only the newly checked one acts. Local
		/// forces localhost:4220 and refreshes the service; remote disables the service buttons and
		/// clears serviceFound. Either way the current connection is dropped.
		/// </summary>
		private void radioButtonMachine_CheckedChanged( object sender, EventArgs e )
		{
            if (((RadioButton) sender).Checked)
			{
                // The address box is only shown for a remote machine.
                this.groupBoxMonitorConfiguration.Visible = this.radioButtonRemoteMachine.Checked;
				if( this.radioButtonLocalMachine.Checked )
				{
					this.textBoxServerAddress.Text = "localhost";
					this.textBoxServerPort.Text = "4220";
                    this.SetServiceMachineName( this.textBoxServerAddress.Text );
					this.UpdateService();
				}
				else
				{
					this.buttonStartService.Enabled = false;
					this.buttonStopService.Enabled = false;
                    this.serviceFound = false;
				}
				this.Disconnect();
			}
		}

        private void buttonUpdateService_Click( object sender, EventArgs e )
		{
            this.UpdateService();
		}

        private void buttonSearchPchks_Click(object sender, EventArgs e)
        {
            // Used when the port text does not parse.
            int port = 4220;
            try {
                port = Int32.Parse( this.textBoxServerPort.Text );
            } catch( Exception ) {
            }

            SearchPchksForm form;
            try {
                // Constructing the search form can throw; that is reported in a message box and
                // nothing else happens.
                form = new SearchPchksForm( this, port );
            } catch( Exception ex ) {
                MessageBox.Show( this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
                return;
            }
            DialogResult result = form.ShowDialog( this );
            // Confirming a result fills the address and port from it and connects right away.
            if( result == DialogResult.OK )
            {
                this.textBoxServerAddress.Text = form.PchkIP;
                this.textBoxServerPort.Text = form.PchkPort.ToString();
                this.Connect();
            }
        }
		
		/// <summary>
		/// Asks for a firmware file and a confirmation, reads it completely, and after
		/// LoginIntoPchk sends the user and the bytes to updateFirmware. An error at any step is
		/// logged and shown in a message box. The button is visible only while the server reports
		/// firmware-update support.
		/// </summary>
		private void buttonUpdateFirmware_Click( object sender, EventArgs e )
		{
			if( this.openFileDialogUpdateFirmware.ShowDialog() == DialogResult.OK )
			{
                if( MessageBox.Show( this, string.Format( I18N._("Do you really want to replace the existing firmware\n\"{0}\"\nwith file\n\"{1}\"?", ApplicationCultureInfo), this.pchkSettings.ServerString, Path.GetFileName( this.openFileDialogUpdateFirmware.FileName ) ), this.GetAppMonitorName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
                {
					try {
						Byte[] binFile = File.ReadAllBytes( this.openFileDialogUpdateFirmware.FileName );

                        if( this.LoginIntoPchk() ) {
                            MethodResponse resp;

                            lock( this.myClient ) {
								if( !this.myClient.SendCall(new Call("lcnpchk.updateFirmware", ( new ValuesCreator() |
									(LCN.RPC.Value)this.pchkSettings.User | (LCN.RPC.Value)binFile ).Get()), out resp) )
									throw new Exception( string.Format( I18N._("Update firmware failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo) ) );
							
								if( resp.IsException() )
									throw new Exception( string.Format( I18N._("Update firmware failed: {0}", ApplicationCultureInfo), I18N._( resp.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo ) ) );
							
								// True means the device restarts by itself, so the monitor
								// disconnects first; false means it must be restarted by hand and
								// the connection stays.
								if( resp.GetReturnValue().GetAsBool() )
								{
									this.Disconnect();

                                    MessageBox.Show(this, I18N._("Firmware was replaced. The device will now restart.\nPlease wait and then reconnect.", ApplicationCultureInfo), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
									MessageBox.Show( this, I18N._("Firmware was replaced. You have to restart the device manually.", ApplicationCultureInfo), this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
							}
                        }
					} catch( Exception ex ) {
						this.AddMessage( 
							I18N._("[PCHK]", ApplicationCultureInfo), 
							Color.Red, 
							ex.Message );
						MessageBox.Show( this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Hand );
					}
				}
			}
		}
	}
}
