/*
 * Supplies a license, identified by a provider id string.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	public interface ILicenseProvider
	{
		string Id { get; }

		ILicense GetLicense();
	}
}
