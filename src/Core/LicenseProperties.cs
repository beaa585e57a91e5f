/*
 * Holds the licensee name, optional expiration date and optional image that the providers copy
 * into each license they build; a null licensee is rejected here.
 */
using System;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
  public class LicenseProperties
  {
    /// <summary>
    /// Shorthand for a licensee with no expiration date and no image.
    /// </summary>
    public LicenseProperties(string licensee) : this(licensee, null, null)
    {
    }

    public LicenseProperties(string licensee, DateTimeOffset? expirationDate, byte[] licenseeImage)
    {
      Licensee = licensee ?? throw new ArgumentNullException(nameof(licensee));
      ExpirationDate = expirationDate;
      LicenseeImage = licenseeImage;
    }

    public string Licensee { get; }
    public DateTimeOffset? ExpirationDate { get; }
    public byte[] LicenseeImage { get; }
  }
}
