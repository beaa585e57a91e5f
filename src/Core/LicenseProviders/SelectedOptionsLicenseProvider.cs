/*
 * Builds a license whose selected options are a fixed set given at construction. A null option
 * sequence makes the HashSet constructor throw.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
	using System;
	using System.Collections.Generic;
	
	using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

	public class SelectedOptionsLicenseProvider : ILicenseProvider
	{
		public static readonly string StaticId = "SelectedOptions";

		private readonly HashSet<string> _OptionsSet;
		private readonly LicenseProperties _Properties;
		private readonly string _LicenseSource;

		public SelectedOptionsLicenseProvider(IEnumerable<string> optionsSet, LicenseProperties properties, string licenseSource)
		{
			// Copying into a HashSet removes duplicates, so ["a","a","b"] becomes {a,b}.
			this._OptionsSet = new HashSet<string>(optionsSet);
			this._Properties = properties ?? throw new ArgumentNullException(nameof(properties));
			this._LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
		}

		public string Id { get; } = StaticId;


		/// <summary>
		/// Each call builds a new license.
		/// </summary>
		public ILicense GetLicense()
		{
			SelectedOptionsLicenceBuilder builder = new SelectedOptionsLicenceBuilder();
			
			builder.LicenseSource = this._LicenseSource;
			builder.Licensee = this._Properties.Licensee;
			builder.ExpirationDate = this._Properties.ExpirationDate;
			builder.LicenseeImage = this._Properties.LicenseeImage;
			
			// The options are merged into the builder's own set.
			builder.SelectedLicenseOptions.UnionWith(this._OptionsSet);

			return builder.ToLicence();
		}
	}
}
