/*
 * Grants every option when a marker file exists. Each GetLicense call checks the path and, if a
 * file is there, builds a new AllOptionsLicense from the stored properties and source; otherwise
 * it returns null, so a LicenseBundleProvider leaves it out of the bundle. The file's contents are
 * never read, only its presence matters.
 */
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;
using System;
using System.IO;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.MagicFile
{
  /// <summary>
  /// Implements <see cref="ILicenseProvider"/> by granting all options when a marker file exists.
  /// </summary>
  public class MagicFileBasedLicenseProvider : ILicenseProvider
  {
    #region Fields

    public const string StaticId = "MagicFileBased";

    private readonly string _LicenseSource;
    private readonly string _FilePath;
    private readonly LicenseProperties _Properties;

    #endregion

    #region Properties

    /// <summary>
    /// The unique id of the license provider to query the provider again.
    /// </summary>
    public string Id { get; } = StaticId;

    #endregion

    #region Contructors

    public MagicFileBasedLicenseProvider(string filePath, LicenseProperties properties, string licenseSource)
    {
      // All three values are required; a null for any of them throws before the provider can be
      // used.
      _LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
      _FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
      _Properties = properties ?? throw new ArgumentNullException(nameof(properties));
    }

    #endregion

    #region Methods

    public ILicense GetLicense()
    {
      // The check runs on every call, so creating or deleting the file changes the result without
      // a new provider; File.Exists also returns false for a directory path or an inaccessible
      // location, which likewise means no license.
      if (!File.Exists(_FilePath))
        return null;

      // LicenseFlags is left empty, so the license has no flags.
      return new AllOptionsLicenseBuilder
      {
        LicenseSource = _LicenseSource,
        Licensee = _Properties.Licensee,
        ExpirationDate = _Properties.ExpirationDate,
        LicenseeImage = _Properties.LicenseeImage,
      }.ToLicence();
    }
    #endregion
  }
}
