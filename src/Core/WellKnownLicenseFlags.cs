/*
 * Holds string constants for license flags that are known by name.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	public static class WellKnownLicenseFlags
	{
		public const string BetaFlag = "beta";
	}
}
