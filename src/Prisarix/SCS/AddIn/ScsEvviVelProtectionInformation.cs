using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn {
    /// <summary>
    /// Protection details used only when the CAD platform is evviVel. Unlike the others, it
    /// supplies a feature icon.
    /// </summary>
    [Component]
    [CadDependency(CadPlatform.EvviVel)]
    public sealed class ScsEvviVelProtectionInformation : ICadProtectionInformation {
        public string GetFeatureName() {
            return "WelterenSCS FEATURE_CODE_PLACEHOLDER 19";
        }

        public string GetVersionName() {
            return "26.0";
        }

        public int GetProtectionCallCount() {
            return 1;
        }

        public string GetFeatureIconName() {
            return "CwWelterenGate_csd.tx,7";
        }
    }
}
