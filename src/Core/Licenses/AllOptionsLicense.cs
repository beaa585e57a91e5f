/*
 * License that grants every option: HasLicenseOption and QueryLicenseOption return true for any
 * string, null included. Its descriptive values are copied from an AllOptionsLicenseBuilder. The
 * constructor throws for a null builder, flag list, licensee or source. ToBuilder copies the
 * values back out so a changed variant can be built. Dispose does nothing, since nothing is held.
 */
using System.Collections.Generic;
using System;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class AllOptionsLicense : ILicense
  {
    public AllOptionsLicense(AllOptionsLicenseBuilder builder)
    {
      if (builder == null)
        throw new ArgumentNullException(nameof(builder));
      if (builder.LicenseFlags == null)
        throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseFlags)}' must not be null.");

      // Flags go into a new list, so later edits to the builder's list do not change this license.
      LicenseFlags = new List<string>(builder.LicenseFlags);
      this.Licensee = builder.Licensee ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.Licensee)}' must not be null.");
      this.LicenseSource = builder.LicenseSource ?? throw new InvalidOperationException($"Property '{nameof(builder)}.{nameof(builder.LicenseSource)}' must not be null.");
      this.ExpirationDate = builder.ExpirationDate;
      this.LicenseeImage = builder.LicenseeImage;
    }

    #region Methods

    public AllOptionsLicenseBuilder ToBuilder()
    {
      var builder = new AllOptionsLicenseBuilder
      {
        Licensee = this.Licensee,
        LicenseSource = this.LicenseSource,
        ExpirationDate = this.ExpirationDate,
        LicenseeImage = this.LicenseeImage
      };
      // The new builder's flag list starts empty, so this gives it exactly this license's flags;
      // the image array is passed on as the same reference.
      builder.LicenseFlags.AddRange(LicenseFlags);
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
      // Nothing is consumed for this license, so a query is the same as the check.
      return HasLicenseOption(option);
    }

    public bool HasLicenseOption(string option)
    {
      return true;
    }

    public IEnumerable<string> LicenseFlags { get; }

    #endregion
  }
}
