/*
 * Builds a new ExcludedOptionsLicence on each GetLicense call. It grants every option except those
 * passed at construction, and takes its licensee, expiration and image from the stored properties.
 */
using System.Collections.Generic;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;
using System;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders
{
  public class ExcludedOptionsLicenseProvider : ILicenseProvider
  {
    #region Fields
    public static readonly string StaticId = "ExcludedOptions";

    private readonly HashSet<string> _OptionsSet;
    private readonly LicenseProperties _Properties;
    private readonly string _LicenseSource;
    #endregion
    #region Properties
    public string Id { get; } = StaticId;
    #endregion

    #region Constructors

    public ExcludedOptionsLicenseProvider(IEnumerable<string> optionsSet, LicenseProperties properties, string licenseSource)
    {
      // The names are copied once, so later changes to the caller's sequence do not reach any
      // license; duplicates collapse, the default comparer is case-sensitive, and a null sequence
      // makes the HashSet constructor throw ArgumentNullException.
      _OptionsSet = new HashSet<string>(optionsSet);
      _Properties = properties ?? throw new ArgumentNullException(nameof(properties));
      _LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
    }
    #endregion

    public ILicense GetLicense()
    {
      var builder = new ExcludedOptionsLicenceBuilder()
      {
        LicenseSource = _LicenseSource,
        Licensee = _Properties.Licensee,
        ExpirationDate = _Properties.ExpirationDate,
        LicenseeImage = _Properties.LicenseeImage,
      };
      // The builder's set starts empty, so this fills it with exactly these names; the licence
      // then copies the set again, so each license owns its own exclusions.
      builder.ExcludedLicenseOptions.UnionWith(_OptionsSet);
      return builder.ToLicence();
    }
  }
}
