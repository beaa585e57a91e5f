using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Runtime.Hosting.Interop;
using Zenlelio.WELVIREL.PiWeb.Common.Comparer;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Assembly
{
  /// <summary>
  /// Implements <see cref="ILicenseProvider"/> because license information is read from an assembly file.
  /// </summary>
  public class AssemblyBasedLicenseProvider : ILicenseProvider
  {
    #region Fields

    public const string StaticId = "AssemblyBased";

    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(nameof(AssemblyBasedLicenseProvider));
    private readonly string _AssemblyPath;
    private readonly string _AssemblyName;
    private readonly byte[] _ValidationToken;

    #endregion

    #region Properties

    /// <summary>
    /// The unique id of the license provider to query the provider again.
    /// </summary>
    public string Id { get; } = StaticId;

    #endregion

    #region Contructors

    public AssemblyBasedLicenseProvider(string assemblyPath, string assemblyName, byte[] validationToken)
    {
      _AssemblyPath = assemblyPath ?? throw new ArgumentNullException(nameof(assemblyPath));
      _AssemblyName = assemblyName ?? throw new ArgumentNullException(nameof(assemblyName));
      // Optional. When it is null, the public key token comparison is skipped and only the
      // strong-name check applies.
      _ValidationToken = validationToken;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Loads license information from the license assembly; if the assembly file cannot be found
    /// or no license can be read from it, <c>null</c> is returned.
    /// </summary>
    /// <returns>The loaded <see cref="ILicense"/> or <c>null</c>.</returns>
    public ILicense GetLicense()
    {
      Stopwatch watch = Stopwatch.StartNew();

      try
      {
        // A missing file means no license rather than an error, and nothing is logged.
        if (System.IO.File.Exists(_AssemblyPath) == false)
          return null;

        // The assembly is loaded by name, not from _AssemblyPath; the path only decides whether
        // loading is attempted. LicenseSource later reports the location the loader resolved.
        System.Reflection.Assembly licenseAssembly = AppDomain.CurrentDomain.Load(_AssemblyName);

        // The strong-name result must hold, and when a token is given the public key token must
        // match it byte for byte. Otherwise null is returned without a log entry.
        bool succeeded = Helper.VerifyStrongName(licenseAssembly.Location, true);
        bool tokenValid = true;
        if (_ValidationToken != null)
        {
          var assemblyToken = licenseAssembly.GetName().GetPublicKeyToken();
          tokenValid = ByteArrayEqualityComparer.StaticEquals(_ValidationToken, assemblyToken);
        }

        if (succeeded && tokenValid)
        {
          // The first type that exposes all four readable properties with exactly these names and
          // types wins. If GetTypes itself throws, the outer catch logs the error and null is
          // returned.
          foreach (Type type in licenseAssembly.GetTypes())
          {
            try
            {
              // Do not let this throw. Some Types of the Assembly might have dependencies to other assemblies
              // without binding redirects, which could cause an exception. For example the 
              // System.Security.Cryptography.Csp.RSACryptoServiceProviderProxy type:
              // System.TypeLoadException: Could not load type 'System.Security.Cryptography.Csp.RSACryptoServiceProviderProxy' from assembly 'System.Core, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'
              // Observation showed, that it worked without binding redirects in the past.
              if (type.GetProperty("Licensee", typeof(string)) is PropertyInfo licenseeProperty && licenseeProperty.CanRead &&
                  type.GetProperty("RawLicenseeImage", typeof(byte[])) is PropertyInfo licenseeImageProperty && licenseeImageProperty.CanRead &&
                  type.GetProperty("ExpirationDate", typeof(DateTime?)) is PropertyInfo expirationDateProperty && expirationDateProperty.CanRead &&
                  type.GetProperty("ExcludedLicenses", typeof(string[])) is PropertyInfo excludedLicensesProperty && excludedLicensesProperty.CanRead)
              {
                // Requires a public parameterless constructor; otherwise this throws and the next
                // type is tried.
                object instance = Activator.CreateInstance(type);

                var excludedLicenses = (string[])excludedLicensesProperty.GetGetMethod().Invoke(instance, null);
                var dateTime = (DateTime?)expirationDateProperty.GetGetMethod().Invoke(instance, null);
                // The implicit conversion gives a Utc value offset zero, while a Local or
                // Unspecified value takes the local offset.
                var expirationDate = dateTime.HasValue ? (DateTimeOffset?)dateTime : null;

                // A null licensee becomes an empty string, because the license constructor rejects
                // null.
                var builder = new ExcludedOptionsLicenceBuilder
                {
                  Licensee = (string)licenseeProperty.GetGetMethod().Invoke(instance, null) ?? "",
                  LicenseSource = licenseAssembly.Location,
                  ExpirationDate = expirationDate,
                  LicenseeImage = (byte[])licenseeImageProperty.GetGetMethod().Invoke(instance, null)
                };
                // A null exclusion list means nothing is excluded, so every option is granted.
                builder.ExcludedLicenseOptions.UnionWith(excludedLicenses ?? new string[0]);
                return builder.ToLicence();
              }
            }
            catch
            {
              // Try the next type of the assembly...
            }
          }

          // Reached only when verification passed but no type matched, because a match returns
          // earlier.
          Log.InfoFormat($"Licensing initialized using license assembly in {watch.ElapsedMilliseconds} ms.");
        }
      }
      catch (Exception ex)
      {
        // Load, verification and type enumeration failures end here. Only the message is logged,
        // and null is returned.
        Log.ErrorFormat("Initialization of licensing based on license assembly failed in {0} ms with error '{1}'.", watch.ElapsedMilliseconds, ex.Message);
      }
      return null;
    }
    #endregion
  } 
}
