namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A license of a piweb server instance
	/// </summary>
	public interface ILicense : IDisposable
	{
		/// <summary>
		/// Gets the licensee.
		/// </summary>
		/// <value>
		/// The licensee.
		/// </value>
		string Licensee { get; }

		/// <summary>
		/// Gets an identifier of the source of the license
		/// </summary>
		string LicenseSource { get; }

		/// <summary>
		/// Gets the expiration date of the license
		/// </summary>
		DateTimeOffset? ExpirationDate { get; }

		/// <summary>
		/// Gets the licensee image.
		/// </summary>
		/// <value>
		/// The licensee image.
		/// </value>
		byte[] LicenseeImage { get; }

		/// <summary>
		/// Gets the license flags.
		/// </summary>
		/// <value>
		/// The loaded license flags.
		/// </value>
		IEnumerable<string> LicenseFlags { get; }

		/// <summary>
		/// Queries a license option from the repository.
		/// </summary>
		/// <param name="option">The option to query.</param>
		/// <returns>If <c>true</c> the option is available otherwise <c>false</c>.</returns>
		bool QueryLicenseOption(string option);

		/// <summary>
		/// Tests for a license option.
		/// </summary>
		/// <param name="option">The option to test for.</param>
		/// <returns>If <c>true</c> the license option is hold by this repository.</returns>
		bool HasLicenseOption(string option);
	}
}
