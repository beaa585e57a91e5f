/*
 * License that grants every option except those in an exclusion set. HasLicenseOption is true when
 * the option is absent from the set, and QueryLicenseOption gives the same answer since nothing is
 * consumed. The constructor copies flags and exclusions out of an ExcludedOptionsLicenceBuilder.
 * It throws for a null builder, flag list, licensee or source. ToBuilder copies the values back
 * into a new builder.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class ExcludedOptionsLicence : ILicense
  {
    public ExcludedOptionsLicence(ExcludedOptionsLicenceBuilder builder)
    {
      if (builder == null)
        throw new ArgumentNullException(nameof(builder));
      if (builder.LicenseFlags == null)
        throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseFlags)}' must not be null.");

      // A new list, so later edits to the builder's flags leave this licence unchanged.
      LicenseFlags = new List<string>(builder.LicenseFlags);
      this.Licensee = builder.Licensee ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.Licensee)}' must not be null.");
      this.LicenseSource = builder.LicenseSource ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseSource)}' must not be null.");
      this.ExpirationDate = builder.ExpirationDate;
      this.LicenseeImage = builder.LicenseeImage;

      // The copy keeps the builder's comparer, so a set the caller created as case-insensitive
      // stays case-insensitive here, and later edits to the builder's set do not leak in.
      _ExcludedLicenseOptions = new HashSet<string>(builder.ExcludedLicenseOptions,builder.ExcludedLicenseOptions.Comparer);
    }

    #region Methods

    public ExcludedOptionsLicenceBuilder ToBuilder()
    {
      var builder = new ExcludedOptionsLicenceBuilder
      {
        Licensee = this.Licensee,
        LicenseSource = this.LicenseSource,
        ExpirationDate = this.ExpirationDate,
        LicenseeImage = this.LicenseeImage
      };
      builder.LicenseFlags.AddRange(LicenseFlags);
      // A fresh set with the same comparer is handed out, so editing the returned builder cannot
      // alter this licence's exclusions.
      builder.ExcludedLicenseOptions = new HashSet<string>(this._ExcludedLicenseOptions, _ExcludedLicenseOptions.Comparer);
      return builder;
    }

    #endregion

    #region ILicense
    public void Dispose()
    {
    }

    public string Licensee { get; }

    public string LicenseSource { get; }

    public DateTimeOffset? ExpirationDate { get; }

    public byte[] LicenseeImage { get; }

    public bool QueryLicenseOption(string option)
    {
      return HasLicenseOption(option);
    }

    public bool HasLicenseOption(string option)
    {
      // Example: with exclusions {"A"}, "A" gives false and "B" gives true; an empty set grants
      // everything, and null is granted unless null itself was added.
      return !_ExcludedLicenseOptions.Contains(option);
    }
    #endregion

    #region Fields
    private readonly HashSet<string> _ExcludedLicenseOptions;
    #endregion

    public IEnumerable<string> LicenseFlags { get; }
  }
}
