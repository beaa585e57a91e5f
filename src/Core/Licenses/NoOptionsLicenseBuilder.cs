/*
 * Mutable holder for the values of a NoOptionsLicense: set the properties, then call ToLicence,
 * which throws InvalidOperationException if Licensee, LicenseSource or LicenseFlags is null.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class NoOptionsLicenseBuilder
  {
    #region Properties

    public string Licensee { get; set; }

    public string LicenseSource { get; set; }

    public DateTimeOffset? ExpirationDate { get; set; }

    public byte[] LicenseeImage { get; set; }

    #endregion

    #region Methods

    public NoOptionsLicense ToLicence()
    {
      return new NoOptionsLicense(this);
    }

    #endregion

    public List<string> LicenseFlags { get; set; } = new List<string>();
  }
}
