namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Assembly
{
  /// <summary>
  /// Must be implemented by all license assemblies, which customize the license properties.
  /// </summary>
  public interface ILicenseProperties
  {
    #region Properties
    /// <summary>
    /// The licensee for whom the assembly is targeted.
    /// </summary>
    string Licensee { get; } 

    /// <summary>
    /// The licensee's image which is used to generate an aesthetic user interface.
    /// </summary>
    byte[] RawLicenseeImage { get; } 
    #endregion
  }

  /// <summary>
  /// Must be implemented by all license assemblies, which should not provide every option.
  /// </summary>
  public interface ILicenseOptions
  {
    #region Properties
    /// <summary>
    /// Returns a collection of string, which specifies the license options that are excluded.
    /// </summary>
    string[] ExcludedLicenses { get; }
    #endregion
  }
}
