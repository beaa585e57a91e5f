/*
 * Combines the licenses of several providers into one LicenseBundle. Each GetLicense call asks
 * every sub-provider in order, keeps the non-null results, and wraps them with this provider's own
 * licensee, expiration, image and source. If no sub-provider yields a license, the caller gets
 * null rather than an empty bundle.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
  public class LicenseBundleProvider : ILicenseProvider
  {
    #region Fields
    public static readonly string StaticId = "Bundle";

    /// <summary>
    /// Stored without copying, so the sequence is enumerated again on each GetLicense call.
    /// </summary>
    private readonly IEnumerable<ILicenseProvider> _SubProviders;
    private readonly LicenseProperties _Properties;
    private readonly string _LicenseSource;
    #endregion

    #region Properties
    public string Id { get; } = StaticId;
    #endregion


    public LicenseBundleProvider(IEnumerable<ILicenseProvider> subProviders, LicenseProperties properties, string licenseSource)
    {
      _SubProviders = subProviders ?? throw new ArgumentNullException(nameof(subProviders));
      _Properties = properties ?? throw new ArgumentNullException(nameof(properties));
      _LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
    }


    public ILicense GetLicense()
    {
      var builder = new LicenseBundleBuilder();
      builder.LicenseSource = _LicenseSource;
      builder.Licensee = _Properties.Licensee;
      builder.ExpirationDate = _Properties.ExpirationDate;
      builder.LicenseeImage = _Properties.LicenseeImage;

      foreach (ILicenseProvider subProvider in _SubProviders)
      {
        var license = subProvider.GetLicense();
        if (license != null)
          builder.Licenses.Add(license);
      }

      // Example: two sub-providers that both return null leave the list empty, so null is
      // returned.
      if (builder.Licenses.Count == 0)
        return null;

      return builder.ToLicenceBundle();
    }
  }
}
