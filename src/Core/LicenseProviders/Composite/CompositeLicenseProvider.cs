/*
 * Combines several license providers into one. GetLicense asks them in list order and returns the
 * first license the acceptor takes. Providers are skipped if the provider filter rejects them or
 * if they return null. When an option filter is set, each license is wrapped in a
 * FilteringLicenseDecorator before the acceptor sees it.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.LicenseProviders.Composite
{
	using System;
	using System.Collections.Generic;

	using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Licenses;

	public class CompositeLicenseProvider : ILicenseProvider
	{
		public static readonly string StaticId = "Composite";

		private readonly List<ILicenseProvider> _LicenseProviders;
		private readonly ILicenseOptionFilter _LicenseOptionFilter;
		private readonly ILicenseProviderFilter _LicenseProviderFilter;
		private readonly ILicenseAcceptor _LicenseAcceptor;

		public CompositeLicenseProvider(CompositeLicenseProviderSettings providerSettings)
		{
			if (providerSettings == null)
			{
				throw new ArgumentNullException(nameof(providerSettings));
			}

			// The settings list is copied, so later changes to it do not affect this provider.
			if (providerSettings.LicenseProviders != null)
			{
				this._LicenseProviders = new List<ILicenseProvider>(providerSettings.LicenseProviders);
			}
			else
			{
				this._LicenseProviders = new List<ILicenseProvider>();
			}

			this._LicenseOptionFilter = providerSettings.LicenseOptionFilter;
			this._LicenseProviderFilter = providerSettings.LicenseProviderFilter;
			// With no acceptor configured, the first non-null license wins.
			this._LicenseAcceptor = providerSettings.LicenseAcceptor ?? new AlwaysLicenseAcceptor();
		}

		public string Id { get; } = StaticId;


		public ILicense GetLicense()
		{
			foreach (ILicense license in this.EnumerateProviderLicenses())
			{
				// The enumeration is lazy, so providers after the accepted one are never called.
				if (this._LicenseAcceptor.AcceptsLicense(license))
				{
					return license;
				}

				// A rejected license is disposed here, because the caller never receives it.
				license.Dispose();
			}

			// Null means no provider yielded an accepted license, and covers an empty provider
			// list.
			return null;
		}


		private IEnumerable<ILicense> EnumerateProviderLicenses()
		{
			foreach (ILicenseProvider provider in this._LicenseProviders)
			{
				// A null provider filter lets every provider through.
				if (this._LicenseProviderFilter != null && !this._LicenseProviderFilter.AllowProvider(provider))
				{
					continue;
				}

				ILicense license = provider.GetLicense();

				if (license == null)
				{
					continue;
				}

				if (this._LicenseOptionFilter != null)
				{
					license = new FilteringLicenseDecorator(license, this._LicenseOptionFilter);
				}

				yield return license;
			}
		}
	}
}
