using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  public class CompositeLicenseProviderTests
  {
    private static readonly LicenseProperties _Properties = new LicenseProperties("Licensee");

    [Fact]
    public void ProviderFilterPicksProvidersById()
    {
      var settings = new CompositeLicenseProviderSettings
      {
        LicenseProviderFilter = new ProviderFilter(provider => provider.Id == SelectedOptionsLicenseProvider.StaticId),
        LicenseProviders =
        {
          new ExcludedOptionsLicenseProvider(new[] { "a" }, _Properties, "excluded"),
          new SelectedOptionsLicenseProvider(new[] { "a" }, _Properties, "selected"),
        },
      };

      ILicense license = new CompositeLicenseProvider(settings).GetLicense();

      Assert.True(license.QueryLicenseOption("a"));
      Assert.False(license.QueryLicenseOption("b"));
    }
  }
}
