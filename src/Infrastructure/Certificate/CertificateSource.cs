/*
 * Pairs an X.509 certificate with text naming where it was found; CertificateBasedLicenseProvider
 * logs Source when the certificate yields a license. Neither value is checked for null.
 */
using System.Security.Cryptography.X509Certificates;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate
{
  public class CertificateSource
  {
    public CertificateSource(string source, X509Certificate2 certificate)
    {
      this.Source = source;
      this.Certificate = certificate;
    }

    public string Source { get; }

    public X509Certificate2 Certificate { get; }
  }
}
