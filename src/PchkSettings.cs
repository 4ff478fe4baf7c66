/*
 * Holds a set of PCHK settings: user string, two COM port names, TCP port, host id, inactivity
 * timeout, OS and language. It also carries two values that only the constructor sets. Equals
 * compares the settable values, so callers can hold a Clone snapshot and detect edits. The static
 * GenerateUserString builds a "name:hash" user string from a name and a password.
 */
using System.Security.Cryptography;
using System.Text;

namespace monitor
{
	public class PchkSettings
	{

		#region private fields
		private string user;
		private string lcnComPort;
		private string hostComPort;
		private int hostTCPPort;
		private int hostId;
		private int inactivityTimeoutSec;
		private string os;
		private string language;
		private bool supportsFirmwareUpdate;
		private string serverString;
		#endregion

		public PchkSettings(string user, string lcnComPort, string hostComPort, int hostTCPPort, int hostId, 
			int inactivityTimeoutSec, string os, string language, bool supportsFirmwareUpdate,
			string serverString)
		{
			this.user					= user;
			this.lcnComPort				= lcnComPort;
			this.hostComPort			= hostComPort;
			this.hostTCPPort			= hostTCPPort;
			this.hostId					= hostId;
			this.inactivityTimeoutSec	= inactivityTimeoutSec;
			this.os						= os;
			this.language				= language;
			this.supportsFirmwareUpdate	= supportsFirmwareUpdate;
			this.serverString			= serverString;
		}

		public string User
		{
			get { return user; }
			set { user = value; }
		}

		public string LcnComPort 
		{
			get { return lcnComPort; }
			set { lcnComPort = value; }
		}

		public string HostComPort
		{
			get { return hostComPort; }
			set { hostComPort = value; }
		}

		public int HostTCPPort
		{
			get { return hostTCPPort; }
			set { hostTCPPort = value; }
		}

		public int HostId 
		{
			get { return hostId; }
			set { hostId = value; }
		}

		public int InactivityTimeoutSec
		{
			get { return inactivityTimeoutSec; }
			set { inactivityTimeoutSec = value; }
		}

		public string OS 
		{
			get { return os; }
			set { os = value; }
		}

		public string Language
		{
			get { return language; }
			set { language = value; }
		}

		/// <summary>
		/// Read-only, like ServerString, so it can change only through the constructor, which Clone
		/// also uses.
		/// </summary>
		public bool SupportsFirmwareUpdate 
		{
			get { return supportsFirmwareUpdate; }
		}

		public string ServerString
		{
			get { return serverString; }
		}

		/// <summary>
		/// Compares the eight settable properties. SupportsFirmwareUpdate and ServerString take no
		/// part, so two objects that differ only there are equal. obj must be a PchkSettings.
		/// </summary>
		public override bool Equals(object obj)
		{
			return (
				User					== ((PchkSettings)obj).User &&
				LcnComPort				== ((PchkSettings)obj).LcnComPort && 
				HostComPort				== ((PchkSettings)obj).HostComPort && 
				HostTCPPort				== ((PchkSettings)obj).HostTCPPort &&
				HostId					== ((PchkSettings)obj).HostId &&
				InactivityTimeoutSec	== ((PchkSettings)obj).InactivityTimeoutSec &&
				OS						== ((PchkSettings)obj).OS &&
				Language				== ((PchkSettings)obj).Language
			);
		}
		
		/// <summary>
		/// The constant hash puts every pair that Equals accepts on the same hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public PchkSettings Clone()
		{
			return new PchkSettings(User, LcnComPort, HostComPort, HostTCPPort, HostId,
				InactivityTimeoutSec, OS, Language, SupportsFirmwareUpdate, ServerString);
		}


		/// <summary>
		/// Hashes the UTF-8 bytes of the password with MD5 and appends the digest as lowercase hex,
		/// two digits per byte. This gives 32 characters after "username:", and an empty password
		/// still yields 32 hex digits.
		/// </summary>
		public static string GenerateUserString(string username, string password) 
		{
				UTF8Encoding enc = new UTF8Encoding();
				byte[] passwordBytes = enc.GetBytes(password);
	
				MD5 md5 = new MD5CryptoServiceProvider();
				byte[] hashBytes = md5.ComputeHash(passwordBytes);
				string passwordEncodedBase16 = "";
				foreach(byte b in hashBytes) 
					passwordEncodedBase16 += b.ToString("x2");

				return username + ":" + passwordEncodedBase16;
		}
	}
}
