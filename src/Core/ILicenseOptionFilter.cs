/*
 * Decides whether a named license option may be passed on.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	public interface ILicenseOptionFilter
	{
		bool AllowOption(string option);
	}
}
