/*
 * These tests check how CompositeLicenseProvider picks a licence from its settings. It is expected
 * to take the first non-null licence that passes the acceptor and dispose the licences it rejects.
 * It must also skip providers refused by the provider filter without asking them, and wrap the
 * result when an option filter is set.
 */
using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  public class CompositeLicenseProviderTests
  {
    private static readonly LicenseProperties _Properties = new LicenseProperties("Licensee");

    [Fact]
    public void FirstAcceptedLicenceWinsAndRejectedOnesAreDisposed()
    {
      var repository = new Repository();
      var settings = new CompositeLicenseProviderSettings
      {
        LicenseProviders =
        {
          new NeverLicenseProvider(),
          new CountingProvider(() => new FloatingLicense(repository, _Properties, "floating")),
          new AllOptionsLicenseProvider(_Properties, "all"),
        },
      };

      // With no acceptor, the null from NeverLicenseProvider is passed over and the floating
      // licence, second in the list, is chosen; its repository stays open.
      Assert.Equal("floating", new CompositeLicenseProvider(settings).GetLicense().LicenseSource);
      Assert.False(repository.IsDisposed);

      // The same settings are reused with an acceptor, so a new floating licence is now rejected,
      // and its repository ending up disposed shows the rejected licence was disposed.
      settings.LicenseAcceptor = new Acceptor(license => license.LicenseSource == "all");
      Assert.Equal("all", new CompositeLicenseProvider(settings).GetLicense().LicenseSource);
      Assert.True(repository.IsDisposed);
    }

    [Fact]
    public void ProviderFilterPicksProvidersById()
    {
      // This provider would grant every option, so Calls staying at zero is the only sign that the
      // filter kept it from being asked at all.
      var skipped = new CountingProvider(() => new AllOptionsLicenseProvider(_Properties, "all").GetLicense());
      var settings = new CompositeLicenseProviderSettings
      {
        LicenseProviderFilter = new ProviderFilter(provider => provider.Id == SelectedOptionsLicenseProvider.StaticId),
        LicenseProviders =
        {
          skipped,
          new ExcludedOptionsLicenseProvider(new[] { "a" }, _Properties, "excluded"),
          new SelectedOptionsLicenseProvider(new[] { "a" }, _Properties, "selected"),
        },
      };

      ILicense license = new CompositeLicenseProvider(settings).GetLicense();

      Assert.True(license.QueryLicenseOption("a"));
      Assert.False(license.QueryLicenseOption("b"));
      Assert.Equal(0, skipped.Calls);
    }

    [Fact]
    public void OptionFilterRefusesFilteredOptions()
    {
      var settings = new CompositeLicenseProviderSettings
      {
        LicenseOptionFilter = new OptionFilter(option => option != "b"),
        LicenseProviders = { new AllOptionsLicenseProvider(_Properties, "all") },
      };

      ILicense license = new CompositeLicenseProvider(settings).GetLicense();

      // Only the option filter's answer differs here, because the wrapped all-options licence
      // would otherwise grant "b".
      Assert.IsType<FilteringLicenseDecorator>(license);
      Assert.True(license.QueryLicenseOption("a"));
      Assert.False(license.QueryLicenseOption("b"));
      Assert.False(license.HasLicenseOption("b"));
    }

    [Fact]
    public void NoQualifyingLicenceGivesNullAndLaterProvidersAreNotSeen()
    {
      var settings = new CompositeLicenseProviderSettings { LicenseProviders = { new NeverLicenseProvider() } };
      var provider = new CompositeLicenseProvider(settings);

      // The test expects this provider, added after construction, to be ignored, so the result is
      // null from the sole provider known when the composite was built.
      settings.LicenseProviders.Add(new AllOptionsLicenseProvider(_Properties, "all"));

      Assert.Null(provider.GetLicense());
    }
  }
}
