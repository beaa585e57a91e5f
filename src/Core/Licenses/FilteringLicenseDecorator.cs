using System.Collections.Generic;
using System;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  /// <summary>
  /// This class can be used to filter the license options of a specified license.
  /// </summary>
  public class FilteringLicenseDecorator : ILicense
  {
    #region Constructors
    /// <summary>
    /// Both arguments are required. Licensee data and flags pass through unchanged; only option
    /// queries are filtered.
    /// </summary>
    public FilteringLicenseDecorator(ILicense wrappedLicense, ILicenseOptionFilter filter)
    {
      _WrappedLicense = wrappedLicense ?? throw new ArgumentNullException(nameof(wrappedLicense));
      _Filter = filter ?? throw new ArgumentNullException(nameof(filter));
    }
    #endregion

    #region ILicense
    /// <summary>
    /// Releases resources used by the wrapped license.
    /// </summary>
    public void Dispose()
    {
      // Disposing the decorator also disposes the wrapped license, so the wrapped instance must
      // not be used afterwards.
      _WrappedLicense.Dispose();
    }
    /// <summary>
    /// The licensee for whom the assembly is targeted.
    /// </summary>
    public string Licensee => _WrappedLicense.Licensee;

    /// <summary>
    /// The name of the license file from which the license has been acquired.
    /// </summary>
    public string LicenseSource => _WrappedLicense.LicenseSource;

    /// <summary>
    /// The expiration date of the assembly.
    /// </summary>
    public DateTimeOffset? ExpirationDate => _WrappedLicense.ExpirationDate;

    /// <summary>
    /// The licensee's image which is used to generate an aesthetic user interface.
    /// </summary>
    public byte[] LicenseeImage => _WrappedLicense.LicenseeImage;

    /// <summary>
    /// Returns a collection of string, which specifies the license flags that are enabled.
    /// </summary>
    public IEnumerable<string> LicenseFlags => _WrappedLicense.LicenseFlags;

    /// <summary>
    /// Checks whether the license assembly contains the provided option.
    /// </summary>
    /// <param name="option">The option which should be queried.</param>
    /// <returns>Return true if the license contains the valid and allowed option, otherwise false.</returns>
    public bool QueryLicenseOption(string option)
    {
      // The filter runs first, so a disallowed option never reaches the wrapped license and is
      // never consumed there.
      if (!_Filter.AllowOption(option))
        return false;

      return _WrappedLicense.QueryLicenseOption(option);
    }

    /// <summary>
    /// Checks whether the license contains the provided option, without consuming it.
    /// </summary>
    /// <param name="option">The option which should be queried.</param>
    /// <returns>
    /// Return true if the license contains the valid and allowed option, otherwise false.
    /// </returns>
    public bool HasLicenseOption(string option)
    {
      // Uses the same filter as QueryLicenseOption, so both methods agree on which options are
      // hidden.
      if (!_Filter.AllowOption(option))
        return false;

      return _WrappedLicense.HasLicenseOption(option);
    }
    #endregion
    #region Fields

    private readonly ILicenseOptionFilter _Filter;

    private readonly ILicense _WrappedLicense;

    #endregion
  }
}
