using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
  /// <summary>
  /// License extensions which simplify access to <see cref="ILicense"/> options.
  /// </summary>
  public static class LicenseExtensions
  {
    /// <summary>
    /// Determines whether this license is expired.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <returns><c>True</c> if this license is expired; otherwise <c>False</c>.</returns>
    public static bool IsExpired(this ILicense license)
    {
      // A license without an expiration date never expires and is never reported as about to
      // expire.
      if (license.ExpirationDate == null)
        return false;

      // Any negative remainder counts as expired, even one second past the expiration date.
      TimeSpan timeSpace = license.ExpirationDate.Value - DateTimeOffset.Now;
      return timeSpace.TotalDays < 0;
    }

    /// <summary>
    /// Determines whether this license is about to expire soon.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <returns>
    /// <c>True</c> if this license gets invalid in up to 14 days; otherwise <c>False</c>.
    /// </returns>
    public static bool IsAboutToExpire(this ILicense license)
    {
      if (license.ExpirationDate == null)
        return false;

      TimeSpan timeSpace = license.ExpirationDate.Value - DateTimeOffset.Now;
      // Also true for licenses that have already expired, because any negative span is below 14.
      // For example, 13.5 days left gives true and 14.0 days gives false.
      return timeSpace.TotalDays < 14;
    }

    /// <summary>
    /// Returns the days to the license expire date.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <returns><see cref="double.PositiveInfinity"/> if the license does not expire; otherwise the days to the license expire date.</returns>
    public static double DaysToExpire(this ILicense license)
    {
      if (license.ExpirationDate == null)
        return double.PositiveInfinity;

      TimeSpan timeSpace = license.ExpirationDate.Value - DateTimeOffset.Now;
      // Days keeps only the whole-day part, truncated toward zero. So 2 days 23 hours gives 2, and
      // 12 hours past expiry gives 0, not -1.
      return timeSpace.Days;
    }

    /// <summary>
    /// Checks for any option from a collection whether it is contained in the license. This method consumes the option if it is present.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <param name="options">The options which should be queried.</param>
    /// <returns><c>True</c> if the license contains any valid option; otherwise <c>False</c>.</returns>
    public static bool QueryAnyLicenseOption(this ILicense license, IEnumerable<string> options)
    {
      if (license == null)
        throw new ArgumentNullException(nameof(license));

      if (options == null)
        throw new ArgumentNullException(nameof(options));

      // The caller's sequence is enumerated only once here, so both passes below see the same
      // items.
      var optionList = new List<string>(options);

      // The non-consuming check runs first, so an option that is already held satisfies the query
      // without consuming another one.
      if (license.HasAnyLicenseOption(optionList))
        return true;

      foreach (string option in optionList)
      {
        // Null entries are skipped. The loop stops at the first granted option, so later options
        // are never consumed.
        if (option != null && license.QueryLicenseOption(option))
          return true;
      }

      return false;
    }

    /// <summary>
    /// Checks for any option from a collection whether it is contained in the license. This method does not consume the option if it is present.
    /// </summary>
    /// <param name="license">The license to check.</param>
    /// <param name="options">The options which should be queried.</param>
    /// <returns><c>True</c> if the license contains any option; otherwise <c>False</c>.</returns>
    public static bool HasAnyLicenseOption(this ILicense license, IEnumerable<string> options)
    {
      if (license == null)
        throw new ArgumentNullException(nameof(license));

      if (options == null)
        throw new ArgumentNullException(nameof(options));

      foreach (string option in new List<string>(options))
      {
        if (option != null && license.HasLicenseOption(option))
          return true;
      }

      return false;
    }
  }
}
