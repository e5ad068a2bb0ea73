/*
 * Supplies fixed protection values for the BricsCAD build of SCS. The CadDependency attribute ties
 * it to that platform, and each call returns the same constants.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn {
    [Component]
    [CadDependency(CadPlatform.BricsCad)]
    public sealed class ScsBricsCadProtectionInformation : ICadProtectionInformation {
        public string GetFeatureName() {
            return "PSSCSBC FEATURE_CODE_PLACEHOLDER 19";
        }

        public string GetVersionName() {
            return "6.0";
        }

        public int GetProtectionCallCount() {
            return 2;
        }

        public string GetFeatureIconName() {
            return string.Empty;
        }
    }
}
