/*
 * Mutable holder for a SelectedOptionsLicence: set licensee, source, optional expiration and
 * image, add names to SelectedLicenseOptions, then call ToLicence, which copies everything and
 * rejects a null licensee, source or flag list.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  public class SelectedOptionsLicenceBuilder
  {
    #region Properties

    public string Licensee { get; set; }

    public string LicenseSource { get; set; }

    public DateTimeOffset? ExpirationDate { get; set; }

    public byte[] LicenseeImage { get; set; }

    #endregion

    #region Methods

    public SelectedOptionsLicence ToLicence()
    {
      return new SelectedOptionsLicence(this);
    }

    #endregion

    /// <summary>
    /// Uses the default case-sensitive comparer; assign a set with another comparer to change
    /// matching, and the licence keeps that comparer.
    /// </summary>
    public HashSet<string> SelectedLicenseOptions { get; set; } = new HashSet<string>();

    public List<string> LicenseFlags { get; set; } = new List<string>();
  }
}
