/*
 * Contract for a check that returns license validity together with a descriptive message.
 */
using Prisarix.Platform.Licensing;

namespace Prisarix.SelreLio;

public interface ICSoftLicenseChecker
{
    LicenseStatusResult CheckLicense();
}
