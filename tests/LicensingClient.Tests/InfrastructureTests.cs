/*
 * These tests run the infrastructure providers against real inputs: a TestLicense.dll expected in
 * the test output directory, a temporary marker file and a self-signed certificate made at run
 * time. The assembly provider is expected to read the licence type's properties only when the
 * public key token matches the one passed in. The certificate provider is expected to return the
 * first non-null licence its evaluator builds.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Assembly;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.MagicFile;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  public class InfrastructureTests
  {
    // The public key token of tests/TestLicense/TestLicense.snk, the tests' own key.
    private static readonly byte[] _TestKeyToken = { 0xc1, 0x1a, 0x4a, 0xef, 0x7b, 0x23, 0x73, 0xc2 };
    private static readonly string _TestLicensePath = Path.Combine(AppContext.BaseDirectory, "TestLicense.dll");

    [Fact]
    public void LicenceAssemblyWithTheCallersTokenGivesItsLicence()
    {
      // The expected values mirror TestLicense's properties: "Excluded" is the only excluded
      // option so others are granted, and the DateTime expiry comes back as a DateTimeOffset.
      ILicense license = new AssemblyBasedLicenseProvider(_TestLicensePath, "TestLicense", _TestKeyToken).GetLicense();

      Assert.IsType<ExcludedOptionsLicence>(license);
      Assert.Equal("Test Licensee", license.Licensee);
      Assert.Equal(new byte[] { 1, 2, 3 }, license.LicenseeImage);
      Assert.Equal(new DateTimeOffset(new DateTime(2030, 1, 31)), license.ExpirationDate);
      Assert.Equal(_TestLicensePath, license.LicenseSource);
      Assert.False(license.QueryLicenseOption("Excluded"));
      Assert.True(license.QueryLicenseOption("Other"));
    }

    [Fact]
    public void LicenceAssemblyWithAnotherTokenOrNoFileGivesNull()
    {
      // A token other than the test key's, and a path with no file, both yield null rather than an
      // exception.
      Assert.Null(new AssemblyBasedLicenseProvider(_TestLicensePath, "TestLicense", new byte[8]).GetLicense());
      Assert.Null(new AssemblyBasedLicenseProvider(Path.Combine(AppContext.BaseDirectory, "Missing.dll"), "TestLicense", _TestKeyToken).GetLicense());
    }

    [Fact]
    public void MarkerFileGrantsAllOptionsWhileItExists()
    {
      // GetTempFileName creates the file, so the marker exists at first, and the same provider
      // then returns null once it is deleted, so existence is checked per call.
      string markerPath = Path.GetTempFileName();
      var provider = new MagicFileBasedLicenseProvider(markerPath, new LicenseProperties("Licensee"), "marker");

      Assert.True(provider.GetLicense().QueryLicenseOption("any"));
      File.Delete(markerPath);
      Assert.Null(provider.GetLicense());
    }

    [Fact]
    public void CertificateProviderReturnsTheFirstLicenceItsEvaluatorMakes()
    {
      using RSA key = RSA.Create(2048);
      using X509Certificate2 certificate = new CertificateRequest("CN=Certificate Licensee", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
        .CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
      // The evaluator returns null for the "unknown" source, forcing the provider past it, and
      // otherwise builds an all-options licence named from the certificate's simple name.
      var evaluator = new Evaluator(source => source.Source == "unknown" ? null : new AllOptionsLicenseBuilder
      {
        Licensee = source.Certificate.GetNameInfo(X509NameType.SimpleName, false),
        LicenseSource = source.Source,
      }.ToLicence());
      var finder = new Finder(new CertificateSource("unknown", certificate), new CertificateSource("store", certificate), new CertificateSource("file", certificate));

      ILicense license = new CertificateBasedLicenseProvider(finder, evaluator).GetLicense();

      // "store" is the first source the evaluator accepts, so "file" is never chosen, and a finder
      // offering only the rejected source yields null.
      Assert.Equal("store", license.LicenseSource);
      Assert.Equal("Certificate Licensee", license.Licensee);
      Assert.Null(new CertificateBasedLicenseProvider(new Finder(new CertificateSource("unknown", certificate)), evaluator).GetLicense());
    }
  }
}
