/*
 * A license acceptor that accepts every license it is given.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite
{
	public class AlwaysLicenseAcceptor : ILicenseAcceptor
	{
		public bool AcceptsLicense(ILicense license)
		{
			return true;
		}
	}
}
