/*
 * Contract for running the native license checkout, with a failure callback and an information
 * callback.
 */
namespace Prisarix.SelreLio;

public interface ILicensePlatformInvoke
{
    void CheckLicense(LicensePlatformInvoke.OnLicenseFailedCallback callback, LicensePlatformInvoke.OnLicenseInformationCallback informationCallback);
}
