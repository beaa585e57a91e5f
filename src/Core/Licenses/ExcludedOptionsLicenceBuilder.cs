/*
 * Mutable holder for an ExcludedOptionsLicence: set licensee, source, optional expiration and
 * image, add names to ExcludedLicenseOptions, then call ToLicence, which copies everything and
 * rejects a null licensee, source or flag list.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class ExcludedOptionsLicenceBuilder
  {
    #region Properties

    public string Licensee { get; set; }

    public string LicenseSource { get; set; }

    public DateTimeOffset? ExpirationDate { get; set; }

    public byte[] LicenseeImage { get; set; }

    #endregion

    #region Methods

    public ExcludedOptionsLicence ToLicence()
    {
      return new ExcludedOptionsLicence(this);
    }

    #endregion

    /// <summary>
    /// Uses the default case-sensitive comparer; assign a set with another comparer to change
    /// matching, and the licence keeps that comparer.
    /// </summary>
    public HashSet<string> ExcludedLicenseOptions { get; set; } = new HashSet<string>();

    public List<string> LicenseFlags { get; set; } = new List<string>();
  }
}
