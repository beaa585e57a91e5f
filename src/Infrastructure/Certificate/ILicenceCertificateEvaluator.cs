/*
 * Turns one certificate source into a license.
 */
namespace Zenlelio.WELVIREL.PiWeb.LicensingClient.Infrastructure.Certificate
{
	using Zenlelio.WELVIREL.PiWeb.LicensingClient.Core;

	public interface ILicenceCertificateEvaluator
	{
		ILicense Evaluate(CertificateSource certificateSource);
	}
}
