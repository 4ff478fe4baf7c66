/*
 * Holds license details as a mutable value: two licensee names, a license type code and two
 * connection limits. It supports field-by-field equality and copying. Equals compares all five
 * fields, and GetHashCode returns a constant, so instances that Equals accepts always share a hash
 * code.
 */
using System;

namespace monitor {
	public class PchkLicenseInfo: ICloneable {
		#region private fields
		private string licensee;
		private string bundleUpgradeLicensee;
		private int licenseType;
		private int maxTotalConnections;
		private int maxNativeConnections;
		#endregion

		public PchkLicenseInfo() {
			licensee = "";
			bundleUpgradeLicensee = "";
			licenseType = 0;
			maxTotalConnections = 0;
			maxNativeConnections = 0;
		}

		public PchkLicenseInfo(String licensee, String bundleUpgradeLicensee, int licenseType, 
				int maxTotalConnections, int maxNativeConnections) {

			this.licensee               = licensee;
			this.bundleUpgradeLicensee  = bundleUpgradeLicensee;
			this.licenseType            = licenseType;
			this.maxTotalConnections    = maxTotalConnections;
			this.maxNativeConnections   = maxNativeConnections;
		}

		public int LicenseType {
			get { return licenseType; }
			set { licenseType = value; }
		}

		/// <summary>
		/// License types 2 and 3 count as bundles. Every other code, including the default 0, does
		/// not.
		/// </summary>
		public bool IsBundle() {
			return (LicenseType == 2 || LicenseType == 3);
		}

		public string Licensee {
			get { return licensee; }
			set { licensee = value; }
		}

		public string BundleUpgradeLicensee {
			get { return bundleUpgradeLicensee; }
			set { bundleUpgradeLicensee = value; }
		}

		public int MaxTotalConnections {
			get { return maxTotalConnections; }
			set { maxTotalConnections = value; }
		}

		public int MaxNativeConnections {
			get { return maxNativeConnections; }
			set { maxNativeConnections = value; }
		}

		/// <summary>
		/// obj must be a PchkLicenseInfo, because it is cast without a type check. The strings
		/// compare by value through the string == operator.
		/// </summary>
		public override bool Equals(object obj) {
			return (
				Licensee                 == ((PchkLicenseInfo)obj).Licensee &&
				BundleUpgradeLicensee    == ((PchkLicenseInfo)obj).BundleUpgradeLicensee &&
				LicenseType              == ((PchkLicenseInfo)obj).LicenseType &&
				MaxTotalConnections      == ((PchkLicenseInfo)obj).MaxTotalConnections &&
				MaxNativeConnections     == ((PchkLicenseInfo)obj).MaxNativeConnections
			);
		}

		public override int GetHashCode() {
			return 0;
		}

		/// <summary>
		/// The int fields are copied. The strings are shared references, and string instances are
		/// immutable.
		/// </summary>
		public object Clone() {
			return new PchkLicenseInfo(Licensee, BundleUpgradeLicensee, LicenseType, MaxTotalConnections, MaxNativeConnections);
		}
	}
}
