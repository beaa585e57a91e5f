/*
 * A license option handle that never counts as valid and reports itself released once disposed.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Core.Handles
{
	public class InvalidLicenseOptionHandle : ILicenseOptionHandle
	{
		private bool _IsDisposed;

		public void Dispose()
		{
			this._IsDisposed = true;
		}

		public bool IsValid()
		{
			return false;
		}

		public bool IsReleased()
		{
			return this._IsDisposed;
		}
	}
}
