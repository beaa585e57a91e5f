namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	using System;

	/// <summary>
	/// Handle that claimed a license option from a license repository
	/// </summary>
	public interface ILicenseOptionHandle : IDisposable
	{
		/// <summary>
		/// Determines whether the handle is valid.
		/// </summary>
		/// <returns><c>true</c> if the handle is valid, <c>false</c> otherwise.</returns>
		bool IsValid();

		/// <summary>
		/// Determines whether the handle is released.
		/// </summary>
		/// <returns><c>true</c> if the handle is released, <c>false</c> otherwise.</returns>
		bool IsReleased();
	}
}
