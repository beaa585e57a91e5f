/*
 * Decides whether a given license provider may be consulted.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	public interface ILicenseProviderFilter
	{
		bool AllowProvider(ILicenseProvider provider);
	}
}
