/*
 * These classes implement the library's filter, acceptor, provider, option repository, handle,
 * certificate finder and evaluator interfaces as small delegating or recording classes, so tests
 * can steer the library's choices and then inspect what it did. The delegate-taking classes
 * forward each call to the function given at construction. Repository and Handle record disposal
 * and the handles handed out, and a test sets Handle.Released to mark a held option as lost.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Handles;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite;
using Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate;

namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Tests
{
  // The interfaces that the library's caller hands in, written as a caller would.

  internal sealed class ProviderFilter(Func<ILicenseProvider, bool> allow) : ILicenseProviderFilter
  {
    public bool AllowProvider(ILicenseProvider provider) => allow(provider);
  }

  internal sealed class OptionFilter(Func<string, bool> allow) : ILicenseOptionFilter
  {
    public bool AllowOption(string option) => allow(option);
  }

  internal sealed class Acceptor(Func<ILicense, bool> accept) : ILicenseAcceptor
  {
    public bool AcceptsLicense(ILicense license) => accept(license);
  }

  /// <summary>
  /// A provider of the caller's own that counts how often it is asked.
  /// </summary>
  internal sealed class CountingProvider(Func<ILicense> getLicense) : ILicenseProvider
  {
    public int Calls { get; private set; }

    public string Id => "Counting";

    public ILicense GetLicense()
    {
      // Calls is incremented before the delegate runs, so a call still counts when the delegate
      // throws.
      Calls++;
      return getLicense();
    }
  }

  /// <summary>
  /// Hands out a valid handle for each option but "denied", which gets an invalid one.
  /// </summary>
  internal sealed class Repository : ILicenseOptionRepository
  {
    public List<Handle> Handles { get; } = new List<Handle>();

    public bool IsDisposed { get; private set; }

    public ILicenseOptionHandle ConsumeLicenseOption(string option)
    {
      // Only the exact string "denied" gets an invalid handle, and it is not added to Handles, so
      // Handles lists just the valid handles in the order they were consumed.
      if (option == "denied")
        return new InvalidLicenseOptionHandle();

      var handle = new Handle();
      Handles.Add(handle);
      return handle;
    }

    public void Dispose() => IsDisposed = true;
  }

  internal sealed class Handle : ILicenseOptionHandle
  {
    public bool IsDisposed { get; private set; }

    /// <summary>
    /// This is settable so a test can mark a held handle released afterwards, while IsValid keeps
    /// answering true.
    /// </summary>
    public bool Released { get; set; }

    public bool IsValid() => true;

    public bool IsReleased() => Released;

    public void Dispose() => IsDisposed = true;
  }

  internal sealed class Finder(params CertificateSource[] sources) : ICertificateFinder
  {
    /// <summary>
    /// It returns the array as given, so a provider sees the sources in constructor order.
    /// </summary>
    public IEnumerable<CertificateSource> GetCertificateSources() => sources;
  }

  internal sealed class Evaluator(Func<CertificateSource, ILicense> evaluate) : ILicenceCertificateEvaluator
  {
    public ILicense Evaluate(CertificateSource certificateSource) => evaluate(certificateSource);
  }
}
