using System;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;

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
  }
}
