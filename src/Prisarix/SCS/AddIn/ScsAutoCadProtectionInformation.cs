/*
 * Supplies fixed protection values for the AutoCAD build of SCS. The CadDependency attribute ties
 * this component to that platform. Its version name is the kind of value ScsApplicationInformation
 * reads as Version.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn {
    [Component]
    [CadDependency(CadPlatform.AutoCad)]
    public sealed class ScsAutoCadProtectionInformation : ICadProtectionInformation {
        public string GetFeatureName() {
            return "PSSCS1 FEATURE_CODE_PLACEHOLDER 19";
        }

        public string GetVersionName() {
            return "22.0";
        }

        public int GetProtectionCallCount() {
            // A fixed count returned to the protection system; evviVel returns 1 instead.
            return 2;
        }

        /// <summary>
        /// An empty string means this platform supplies no feature icon.
        /// </summary>
        public string GetFeatureIconName() {
            return string.Empty;
        }
    }
}
