/*
 * Decides whether the composite provider should return a candidate license.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite
{
	public interface ILicenseAcceptor
	{
		bool AcceptsLicense(ILicense license);
	}
}
