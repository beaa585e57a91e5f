using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses
{
  /// <summary>
  /// Options are consumed from the repository on first query and cached by name. The handles and
  /// the repository are disposed here. LicenseFlags is always empty.
  /// </summary>
  public class FloatingLicense : ILicense
  {
    #region Fields

    private readonly ILicenseOptionRepository _OptionRepository;

    /// <summary>
    /// Uses an ordinal comparer, so names that differ only in case are cached and consumed
    /// separately.
    /// </summary>
    private readonly Dictionary<string, ILicenseOptionHandle> _CachedOptions = new Dictionary<string, ILicenseOptionHandle>(StringComparer.Ordinal);

    #endregion

    #region Constructor

    public FloatingLicense(ILicenseOptionRepository optionRepository, LicenseProperties properties, string licenseSource)
    {
      if (optionRepository == null)
        throw new ArgumentNullException(nameof(optionRepository));
      if (properties == null)
        throw new ArgumentNullException(nameof(properties));

      _OptionRepository = optionRepository;

      // Licensee is not checked again, because LicenseProperties already rejects a null licensee.
      Licensee = properties.Licensee;
      ExpirationDate = properties.ExpirationDate;
      LicenseeImage = properties.LicenseeImage;
      LicenseSource = licenseSource ?? throw new ArgumentNullException(nameof(licenseSource));
    }

    #endregion

    #region IDisposable

    /// <summary>
    /// Releases the license resources.
    /// </summary>
    public void Dispose()
    {
      // Cached handles are disposed first, then the repository that issued them.
      foreach (var option in _CachedOptions)
        option.Value.Dispose();

      _OptionRepository.Dispose();
    }

    #endregion
    #region Properties

    /// <summary>
    /// The licensee for whom the assembly is targeted.
    /// </summary>
    public string Licensee { get; }

    /// <summary>
    /// The name of the license file from which the license has been acquired.
    /// </summary>
    public string LicenseSource { get; }

    /// <summary>
    /// The expiration date of the assembly.
    /// </summary>
    public DateTimeOffset? ExpirationDate { get; }

    /// <summary>
    /// The licensee's image which is used to generate an aesthetic user interface.
    /// </summary>
    public byte[] LicenseeImage { get; }

    public IEnumerable<string> LicenseFlags { get; } = new string[0];

    public bool QueryLicenseOption(string option)
    {
      // Consumes again when the option was never queried or its cached handle was released; the
      // new handle replaces the old one. A null option throws ArgumentNullException from the
      // dictionary.
      if (!_CachedOptions.TryGetValue(option, out ILicenseOptionHandle licenseOption) || licenseOption.IsReleased())
        licenseOption = ConsumeLicenseOptionUnchecked(option);

      // Checked again, because a freshly consumed handle may be invalid or already released.
      return licenseOption.IsValid() && !licenseOption.IsReleased();
    }

    public bool HasLicenseOption(string option)
    {
      // Looks only at the cache, so an option that was never queried reports false.
      return _CachedOptions.TryGetValue(option, out ILicenseOptionHandle licenseOption) && licenseOption.IsValid() && !licenseOption.IsReleased();
    }

    #endregion

    #region Methods

    private ILicenseOptionHandle ConsumeLicenseOptionUnchecked(string option)
    {
      ILicenseOptionHandle handle = _OptionRepository.ConsumeLicenseOption(option);

      _CachedOptions[option] = handle;

      return handle;
    }

    #endregion
  }
}
