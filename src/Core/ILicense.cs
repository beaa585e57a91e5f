using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
  /// <summary>
  /// This interface provides a basic contact to obtain license information.
  /// </summary>
  public interface ILicense : IDisposable
  {
    #region Properties
    /// <summary>
    /// The licensee for whom the assembly is targeted.
    /// </summary>
    string Licensee { get; }

    /// <summary>
    /// The name of the license file from which the license has been acquired.
    /// </summary>
    string LicenseSource { get; }

    /// <summary>
    /// The expiration date of the assembly.
    /// </summary>
    DateTimeOffset? ExpirationDate { get; }

    /// <summary>
    /// The licensee's image which is used to generate an aesthetic user interface.
    /// </summary>
    byte[] LicenseeImage { get; }

    /// <summary>
    /// Returns a collection of string, which specifies the license flags that are enabled.
    /// </summary>
    IEnumerable<string> LicenseFlags { get; }
    #endregion

    #region Methods
    /// <summary>
    /// Checks whether the license assembly contains the provided option.
    /// </summary>
    /// <param name="option">The option which should be queried.</param>
    /// <returns>Return true if the license contains the valid option, otherwise false.</returns>
    bool QueryLicenseOption(string option);

    /// <summary>
    /// Checks whether the license contains the provided option, without consuming it.
    /// </summary>
    /// <param name="option">The option which should be queried.</param>
    /// <returns>Return true if the license contains the option, otherwise false.</returns>
    bool HasLicenseOption(string option);
    #endregion
  }
}
