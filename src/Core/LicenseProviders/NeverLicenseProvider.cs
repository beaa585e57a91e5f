namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
  /// <summary>
  /// Only returns <c>null</c> on 'GetLicense'.
  /// </summary>
  public class NeverLicenseProvider : ILicenseProvider
  {
    public static readonly string StaticId = "Never";

    public ILicense GetLicense()
    {
      // Callers treat null as no license, and LicenseBundleProvider skips it.
      return null;
    }

    public string Id { get; } = StaticId;
  }
}
