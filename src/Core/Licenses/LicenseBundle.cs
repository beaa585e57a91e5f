/*
 * Merges several licenses into one: an option counts as present if any contained license has it.
 * HasLicenseOption asks each license in list order and stops at the first yes. QueryLicenseOption
 * first runs that non-consuming check, and only when no license has the option does it ask each
 * license to query it, stopping at the first success. Dispose disposes every contained license, so
 * the bundle owns them. Its licensee, expiration, image and flags come from the builder, not from
 * the contained licenses.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class LicenseBundle : ILicense
  {
    #region Fields

    private readonly List<ILicense> _Licenses;
    #endregion

    #region Constructor
    public LicenseBundle(LicenseBundleBuilder builder)
    {
      if (builder == null)
        throw new ArgumentNullException(nameof(builder));
      if (builder.Licenses == null)
        throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.Licenses)}' must not be null.");
      if (builder.LicenseFlags == null)
        throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseFlags)}' must not be null.");

      // The list is copied so later builder changes do not alter the bundle, but the license
      // objects themselves are shared with the builder.
      _Licenses = new List<ILicense>(builder.Licenses);

      LicenseFlags = new List<string>(builder.LicenseFlags);
      Licensee = builder.Licensee ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.Licensee)}' must not be null.");
      LicenseSource = builder.LicenseSource ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseSource)}' must not be null.");
      ExpirationDate = builder.ExpirationDate;
      LicenseeImage = builder.LicenseeImage;
    }
    #endregion

    #region Methods

    public LicenseBundleBuilder ToBuilder()
    {
      var builder = new LicenseBundleBuilder
      {
        Licensee = this.Licensee,
        LicenseSource = this.LicenseSource,
        ExpirationDate = this.ExpirationDate,
        LicenseeImage = this.LicenseeImage,
      };

      // The new builder holds the same license objects, so a bundle built from it disposes these
      // same licenses.
      builder.Licenses.AddRange(_Licenses);
      builder.LicenseFlags.AddRange(LicenseFlags);

      return builder;
    }

    #endregion

    #region ILicense

    public void Dispose()
    {
      foreach (ILicense license in _Licenses)
        license.Dispose();
    }

    public string Licensee { get; }

    public string LicenseSource { get; }

    public DateTimeOffset? ExpirationDate { get; }

    public byte[] LicenseeImage { get; }

    public IEnumerable<string> LicenseFlags { get; }

    public bool QueryLicenseOption(string option)
    {
      // Checking first avoids consuming an option from one license, as FloatingLicense does on a
      // query, when another license already holds it. Example: licenses [A, B] where only B
      // already has "X" return true here with no query made.
      if (HasLicenseOption(option))
        return true;

      // Reached only when no license has the option yet; the first license whose query succeeds
      // wins, and later ones are not asked.
      foreach (ILicense license in _Licenses)
      {
        if (license.QueryLicenseOption(option))
          return true;
      }

      return false;
    }

    public bool HasLicenseOption(string option)
    {
      // An empty list gives false for every option.
      foreach (ILicense license in _Licenses)
      {
        if (license.HasLicenseOption(option))
          return true;
      }

      return false;
    }

    #endregion
  }
}
