/*
 * Revit service that reports through IsValid whether the license check passes.
 */
namespace Prisarix.RBim.RPlatform.Application {
    public interface IRevitLicenseChecker : IRevitService {
        bool IsValid();
    }
}
