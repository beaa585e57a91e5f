using System;
using System.Diagnostics;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate
{
  /// <summary>
  /// Implements <see cref="ILicenseProvider"/> because license information is read from X.509 certificates.
  /// </summary>
  public class CertificateBasedLicenseProvider : ILicenseProvider
  {
    #region Fields

    public const string StaticId = "CertificateBased";

    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(nameof(CertificateBasedLicenseProvider));
    private readonly ICertificateFinder _CertificateFinder;
    private readonly ILicenceCertificateEvaluator _CertificateEvaluator;

    #endregion

    #region Properties

    /// <summary>
    /// The unique id of the license provider to query the provider again.
    /// </summary>
    public string Id { get; } = StaticId;

    #endregion

    #region Contructors

    public CertificateBasedLicenseProvider(ICertificateFinder certificateFinder, ILicenceCertificateEvaluator certificateEvaluator)
    {
      _CertificateFinder = certificateFinder ?? throw new ArgumentNullException(nameof(certificateFinder));
      _CertificateEvaluator = certificateEvaluator ?? throw new ArgumentNullException(nameof(certificateEvaluator));
    }

    #endregion

    #region Methods

    /// <summary>
    /// Loads the first processable certificate license, or <c>null</c> if none can be found.
    /// </summary>
    public ILicense GetLicense()
    {
      Stopwatch watch = Stopwatch.StartNew();

      // Sources are tried in the finder's order. The first non-null result wins, and later sources
      // are not evaluated.
      foreach (CertificateSource source in _CertificateFinder.GetCertificateSources())
      {
        // Exceptions from the evaluator are not caught here and propagate to the caller.
        ILicense license = _CertificateEvaluator.Evaluate(source);
        if (license != null)
        {
          Log.InfoFormat($"Licensing initialized using beta certificate from '{source.Source}' in {watch.ElapsedMilliseconds} ms.");

          return license;
        }
      }

      // Nothing is logged when no certificate yields a license.
      return null;
    }
    #endregion
  }
}
