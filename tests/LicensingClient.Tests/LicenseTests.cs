/*
 * These tests check licence objects directly: builder round trips, floating licences that consume
 * handles from a repository, expiry arithmetic and the any-option extensions. Repository from
 * Callers.cs hands out valid handles for every option except "denied". That lets the tests see
 * when a floating licence consumes, reuses or re-consumes a handle, and what it disposes.
 */
using System;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  public class LicenseTests
  {
    private static readonly DateTimeOffset _Expiry = new DateTimeOffset(2030, 1, 31, 0, 0, 0, TimeSpan.Zero);
    private static readonly byte[] _Image = { 7 };
    private static readonly LicenseProperties _Properties = new LicenseProperties("Licensee");

    [Fact]
    public void ToBuilderRebuildsTheSameLicence()
    {
      SelectedOptionsLicence selected = new SelectedOptionsLicenceBuilder { Licensee = "Licensee", LicenseSource = "source", ExpirationDate = _Expiry, LicenseeImage = _Image, LicenseFlags = { WellKnownLicenseFlags.BetaFlag }, SelectedLicenseOptions = { "a" } }.ToLicence();
      ExcludedOptionsLicence excluded = new ExcludedOptionsLicenceBuilder { Licensee = "Licensee", LicenseSource = "source", ExpirationDate = _Expiry, LicenseeImage = _Image, LicenseFlags = { WellKnownLicenseFlags.BetaFlag }, ExcludedLicenseOptions = { "a" } }.ToLicence();
      AllOptionsLicense all = new AllOptionsLicenseBuilder { Licensee = "Licensee", LicenseSource = "source", ExpirationDate = _Expiry, LicenseeImage = _Image, LicenseFlags = { WellKnownLicenseFlags.BetaFlag } }.ToLicence();
      NoOptionsLicense none = new NoOptionsLicenseBuilder { Licensee = "Licensee", LicenseSource = "source", ExpirationDate = _Expiry, LicenseeImage = _Image, LicenseFlags = { WellKnownLicenseFlags.BetaFlag } }.ToLicence();
      LicenseBundle bundle = new LicenseBundleBuilder { Licensee = "Licensee", LicenseSource = "source", ExpirationDate = _Expiry, LicenseeImage = _Image, LicenseFlags = { WellKnownLicenseFlags.BetaFlag }, Licenses = { selected } }.ToLicenceBundle();

      // The copies are kept as builders so their collections can be edited later, to check that
      // ToBuilder shares no collections with the licence.
      SelectedOptionsLicenceBuilder selectedCopy = selected.ToBuilder();
      ExcludedOptionsLicenceBuilder excludedCopy = excluded.ToBuilder();
      AssertRebuilt(selected, selectedCopy.ToLicence());
      AssertRebuilt(excluded, excludedCopy.ToLicence());
      AssertRebuilt(all, all.ToBuilder().ToLicence());
      AssertRebuilt(none, none.ToBuilder().ToLicence());
      AssertRebuilt(bundle, bundle.ToBuilder().ToLicenceBundle());

      // Editing the copies must leave the originals alone: selected still lacks "b" and keeps only
      // the beta flag, and excluded still grants "b".
      selectedCopy.SelectedLicenseOptions.Add("b");
      selectedCopy.LicenseFlags.Add("changed");
      excludedCopy.ExcludedLicenseOptions.Add("b");
      Assert.False(selected.HasLicenseOption("b"));
      Assert.Equal(new[] { WellKnownLicenseFlags.BetaFlag }, selected.LicenseFlags);
      Assert.True(excluded.HasLicenseOption("b"));
    }

    private static void AssertRebuilt(ILicense original, ILicense rebuilt)
    {
      Assert.Equal(original.Licensee, rebuilt.Licensee);
      Assert.Equal(original.LicenseSource, rebuilt.LicenseSource);
      Assert.Equal(original.ExpirationDate, rebuilt.ExpirationDate);
      Assert.Equal(original.LicenseeImage, rebuilt.LicenseeImage);
      Assert.Equal(original.LicenseFlags, rebuilt.LicenseFlags);
      Assert.Equal(original.HasLicenseOption("a"), rebuilt.HasLicenseOption("a"));
      Assert.Equal(original.HasLicenseOption("b"), rebuilt.HasLicenseOption("b"));
    }

    [Fact]
    public void FloatingLicenceConsumesOnFirstQueryAndAgainWhenReleased()
    {
      var repository = new Repository();
      var license = new FloatingLicense(repository, _Properties, "floating");

      // Has reports only held handles, so it is false before the first query, and the second query
      // reuses the handle, leaving one in the repository.
      Assert.False(license.HasLicenseOption("a"));
      Assert.True(license.QueryLicenseOption("a"));
      Assert.True(license.QueryLicenseOption("a"));
      Assert.True(license.HasLicenseOption("a"));
      Assert.Single(repository.Handles);

      // Once the handle is released, Has turns false and the next query consumes a second handle,
      // so the count goes from one to two.
      repository.Handles[0].Released = true;
      Assert.False(license.HasLicenseOption("a"));
      Assert.True(license.QueryLicenseOption("a"));
      Assert.Equal(2, repository.Handles.Count);
    }

    [Fact]
    public void FloatingLicenceRefusesAnInvalidHandleAndDisposesWhatItHolds()
    {
      var repository = new Repository();
      var license = new FloatingLicense(repository, _Properties, "floating");

      // The invalid handle for "denied" is refused and is expected to leave HasLicenseOption false
      // too.
      Assert.False(license.QueryLicenseOption("denied"));
      Assert.False(license.HasLicenseOption("denied"));
      Assert.True(license.QueryLicenseOption("a"));
      Assert.True(license.QueryLicenseOption("b"));

      // Disposal should reach the repository and both handles consumed for "a" and "b".
      license.Dispose();
      Assert.True(repository.IsDisposed);
      Assert.All(repository.Handles, handle => Assert.True(handle.IsDisposed));
    }

    [Fact]
    public void ExpiryFollowsTheExpirationDate()
    {
      // Dates are relative to now: 10 days out counts as about to expire while 30 does not, so the
      // threshold lies between them.
      ILicense expired = LicenseExpiringOn(DateTimeOffset.Now.AddDays(-1));
      ILicense soon = LicenseExpiringOn(DateTimeOffset.Now.AddDays(10));
      ILicense later = LicenseExpiringOn(DateTimeOffset.Now.AddDays(30));
      ILicense never = LicenseExpiringOn(null);

      Assert.True(expired.IsExpired());
      Assert.False(soon.IsExpired());
      Assert.True(soon.IsAboutToExpire());
      Assert.False(later.IsAboutToExpire());
      // Time passes between building and asking, so 30 days ahead yields slightly under 30, hence
      // the range rather than equality.
      Assert.InRange(later.DaysToExpire(), 29, 30);
      Assert.False(never.IsExpired() || never.IsAboutToExpire());
      // A null expiry means the licence never expires: it is neither expired nor near expiry, and
      // has infinite days left.
      Assert.Equal(double.PositiveInfinity, never.DaysToExpire());
    }

    private static ILicense LicenseExpiringOn(DateTimeOffset? expirationDate)
    {
      return new NoOptionsLicenseProvider(new LicenseProperties("Licensee", expirationDate, null), "source").GetLicense();
    }

    [Fact]
    public void AnyOptionSkipsNullEntriesAndConsumesAGrantedOne()
    {
      ILicense license = new FloatingLicense(new Repository(), _Properties, "floating");

      // Null entries are skipped, and "a" has not been consumed yet, so Has is false, while a
      // query over only null and "denied" grants nothing.
      Assert.False(license.HasAnyLicenseOption(new[] { null, "a" }));
      Assert.False(license.QueryAnyLicenseOption(new[] { null, "denied" }));
      // This query consumes "a" after "denied" is refused, which is why HasAnyLicenseOption then
      // becomes true.
      Assert.True(license.QueryAnyLicenseOption(new[] { null, "denied", "a" }));
      Assert.True(license.HasAnyLicenseOption(new[] { null, "a" }));

      // Both extensions reject a null licence and a null option list.
      Assert.Throws<ArgumentNullException>(() => LicenseExtensions.QueryAnyLicenseOption(null, new[] { "a" }));
      Assert.Throws<ArgumentNullException>(() => license.QueryAnyLicenseOption(null));
      Assert.Throws<ArgumentNullException>(() => LicenseExtensions.HasAnyLicenseOption(null, new[] { "a" }));
      Assert.Throws<ArgumentNullException>(() => license.HasAnyLicenseOption(null));
    }
  }
}
