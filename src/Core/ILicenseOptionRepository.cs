/*
 * Claims a named license option and returns a handle for it.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core
{
	using System;

	public interface ILicenseOptionRepository : IDisposable
	{
		ILicenseOptionHandle ConsumeLicenseOption(string option);
	}
}
