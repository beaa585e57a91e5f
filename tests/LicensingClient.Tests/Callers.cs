using System;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  // The interfaces that the library's caller hands in, written as a caller would.

  internal sealed class ProviderFilter(Func<ILicenseProvider, bool> allow) : ILicenseProviderFilter
  {
    public bool AllowProvider(ILicenseProvider provider) => allow(provider);
  }
}
