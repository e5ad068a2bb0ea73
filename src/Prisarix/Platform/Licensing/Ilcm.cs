/*
 * Exposes one current LicenseValue and nothing else.
 */
namespace Prisarix.Platform.Licensing;

public interface ILcm
{
	LicenseValue LicenseValue { get; }



}
