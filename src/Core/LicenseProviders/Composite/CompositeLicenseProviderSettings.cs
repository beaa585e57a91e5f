/*
 * Holds the configuration for a CompositeLicenseProvider. LicenseProviders starts as an empty
 * list, and null properties select the composite's defaults.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite
{
	using System.Collections.Generic;

	public class CompositeLicenseProviderSettings
	{
		public ILicenseOptionFilter LicenseOptionFilter { get; set; }

		public ILicenseProviderFilter LicenseProviderFilter { get; set; }

		public ILicenseAcceptor LicenseAcceptor { get; set; }

		public List<ILicenseProvider> LicenseProviders { get; set; } = new List<ILicenseProvider>();
	}
}
