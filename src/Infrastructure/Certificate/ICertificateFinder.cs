/*
 * Lists the sources where license certificates can be found.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate
{
	using System.Collections.Generic;

	public interface ICertificateFinder
	{
		IEnumerable<CertificateSource> GetCertificateSources();
	}
}
