/*
 * Mutable holder for a LicenseBundle: add licenses to Licenses, set the descriptive values, then
 * call ToLicenceBundle; an empty Licenses list is accepted here.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class LicenseBundleBuilder
  {
    #region Properties

    public string Licensee { get; set; }

    public string LicenseSource { get; set; }

    public DateTimeOffset? ExpirationDate { get; set; }

    public byte[] LicenseeImage { get; set; }

    #endregion

    #region Methods

    public LicenseBundle ToLicenceBundle()
    {
      return new LicenseBundle(this);
    }

    #endregion

    public List<ILicense> Licenses { get; set; } = new List<ILicense>();

    public List<string> LicenseFlags { get; set; } = new List<string>();
  }
}
