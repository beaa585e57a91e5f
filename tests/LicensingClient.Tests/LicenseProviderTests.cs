/*
 * These tests check the fixed-option providers, their argument checks and the bundle provider.
 * Each fixed-option provider should copy licensee, source, expiry and image from its
 * LicenseProperties onto its licence. The bundle should join its providers' licences into one,
 * skipping providers that give null.
 */
using System;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  public class LicenseProviderTests
  {
    private static readonly DateTimeOffset _Expiry = new DateTimeOffset(2030, 1, 31, 0, 0, 0, TimeSpan.Zero);
    private static readonly LicenseProperties _Properties = new LicenseProperties("Licensee", _Expiry, new byte[] { 7 });

    [Fact]
    public void FixedOptionProvidersGrantTheirOptions()
    {
      ILicense all = new AllOptionsLicenseProvider(_Properties, "all").GetLicense();
      ILicense none = new NoOptionsLicenseProvider(_Properties, "none").GetLicense();
      ILicense selected = new SelectedOptionsLicenseProvider(new[] { "a" }, _Properties, "selected").GetLicense();
      ILicense excluded = new ExcludedOptionsLicenseProvider(new[] { "a" }, _Properties, "excluded").GetLicense();

      Assert.True(all.QueryLicenseOption("a") && all.QueryLicenseOption("b"));
      Assert.False(none.QueryLicenseOption("a"));
      Assert.True(selected.QueryLicenseOption("a"));
      Assert.False(selected.QueryLicenseOption("b"));
      Assert.False(excluded.QueryLicenseOption("a"));
      Assert.True(excluded.QueryLicenseOption("b"));
      Assert.Null(new NeverLicenseProvider().GetLicense());

      Assert.Equal("Licensee", selected.Licensee);
      Assert.Equal("selected", selected.LicenseSource);
      Assert.Equal(_Expiry, selected.ExpirationDate);
      Assert.Equal(new byte[] { 7 }, selected.LicenseeImage);
    }

    [Fact]
    public void MissingPropertiesSourceOrLicenseeThrow()
    {
      Assert.Throws<ArgumentNullException>(() => new AllOptionsLicenseProvider(null, "source"));
      Assert.Throws<ArgumentNullException>(() => new NoOptionsLicenseProvider(_Properties, null));
      // Builders fail only at ToLicence, where a missing licensee or source gives
      // InvalidOperationException, unlike the providers' ArgumentNullException at construction.
      Assert.Throws<InvalidOperationException>(() => new SelectedOptionsLicenceBuilder { LicenseSource = "source" }.ToLicence());
      Assert.Throws<InvalidOperationException>(() => new ExcludedOptionsLicenceBuilder { Licensee = "Licensee" }.ToLicence());
    }

    [Fact]
    public void BundleJoinsTheSubLicences()
    {
      var repository = new Repository();
      ILicense bundle = new LicenseBundleProvider(new ILicenseProvider[]
      {
        new NeverLicenseProvider(),
        new SelectedOptionsLicenseProvider(new[] { "a" }, _Properties, "selected"),
        new CountingProvider(() => new FloatingLicense(repository, _Properties, "floating")),
      }, _Properties, "bundle").GetLicense();

      // "b" is not yet held, since no floating handle exists until QueryLicenseOption consumes one
      // through the floating sub-licence, and "denied" gets an invalid handle, so it stays
      // refused.
      Assert.True(bundle.HasLicenseOption("a"));
      Assert.False(bundle.HasLicenseOption("b"));
      Assert.True(bundle.QueryLicenseOption("b"));
      Assert.False(bundle.QueryLicenseOption("denied"));

      // Disposing the bundle should reach the floating sub-licence, which disposes its repository
      // and the handle consumed for "b".
      bundle.Dispose();
      Assert.True(repository.IsDisposed);
      Assert.True(repository.Handles[0].IsDisposed);

      // A bundle whose only provider yields null gives null rather than an empty bundle.
      Assert.Null(new LicenseBundleProvider(new[] { new NeverLicenseProvider() }, _Properties, "bundle").GetLicense());
    }
  }
}
