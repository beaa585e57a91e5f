/*
 * Builds a license that has no options from fixed properties and a source string. Both are checked
 * for null in the constructor.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
	using System;
	
	using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

	public class NoOptionsLicenseProvider : ILicenseProvider
	{
		public static readonly string StaticId = "NoOptions";

		private readonly LicenseProperties _Properties;
		private readonly string _LicenseSource;

		public NoOptionsLicenseProvider(LicenseProperties properties, string licenseSource)
		{
			this._Properties = properties ?? throw new ArgumentNullException(nameof(properties));
			this._LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
		}

		public string Id { get; } = StaticId;


		/// <summary>
		/// Each call builds a new license from the stored values.
		/// </summary>
		public ILicense GetLicense()
		{
			NoOptionsLicenseBuilder builder = new NoOptionsLicenseBuilder();

			builder.LicenseSource = this._LicenseSource;
			builder.Licensee = this._Properties.Licensee;
			builder.ExpirationDate = this._Properties.ExpirationDate;
			builder.LicenseeImage = this._Properties.LicenseeImage;

			return builder.ToLicence();
		}
	}
}
