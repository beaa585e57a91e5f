/*
 * Builds a new AllOptionsLicense on every GetLicense call from the stored properties and source.
 * The result answers true for any option.
 */
using System;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
  public class AllOptionsLicenseProvider : ILicenseProvider
  {
    public static readonly string StaticId = "AllOptions";

    private readonly LicenseProperties _Properties;
    private readonly string _LicenseSource;

    public string Id { get; } = StaticId;

    public AllOptionsLicenseProvider(LicenseProperties properties, string licenseSource)
    {
      _Properties = properties ?? throw new ArgumentNullException(nameof(properties));
      _LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
    }

    public ILicense GetLicense()
    {
      // LicenseFlags is left at the builder's empty list, so the license carries no flags;
      // licensee and source were already checked for null, so the license constructor's checks
      // pass.
      return new AllOptionsLicenseBuilder()
      {
        LicenseSource = _LicenseSource,
        Licensee = _Properties.Licensee,
        ExpirationDate = _Properties.ExpirationDate,
        LicenseeImage = _Properties.LicenseeImage,
      }.ToLicence();
    }
  }
}
