/*
 * Builds a composite provider that tries a marker-file licence for the path given as the first
 * argument, and otherwise falls back to a licence granting only "report" and "print" that expires
 * ten days from now. It then prints the chosen licence's licensee, source and expiry, and queries
 * each further argument as an option.
 */
using System;
using System.Linq;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.MagicFile;

// The library used as a caller uses it: a marker-file licence when the file exists, else a few selected options.
if (args.Length == 0)
{
  Console.Error.WriteLine("usage: Example <marker file> [option ...]");
  return 1;
}

// Provider order matters, because the marker-file provider is listed first and so wins whenever
// its file exists.
var settings = new CompositeLicenseProviderSettings
{
  LicenseProviders =
  {
    new MagicFileBasedLicenseProvider(args[0], new LicenseProperties("Marker file user"), args[0]),
    new SelectedOptionsLicenseProvider(new[] { "report", "print" }, new LicenseProperties("Example user", DateTimeOffset.Now.AddDays(10), null), "built-in"),
  },
};

// The using block disposes the licence after every requested option has been queried.
using (ILicense license = new CompositeLicenseProvider(settings).GetLicense())
{
  Console.WriteLine($"licensee: {license.Licensee}, source: {license.LicenseSource}");
  Console.WriteLine($"days to expire: {license.DaysToExpire()}, about to expire: {license.IsAboutToExpire()}");
  foreach (string option in args.Skip(1))
    Console.WriteLine($"{option}: {license.QueryLicenseOption(option)}");
}

return 0;
