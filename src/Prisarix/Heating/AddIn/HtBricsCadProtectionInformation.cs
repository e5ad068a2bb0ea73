/*
 * Supplies the BricsCAD protection values, marked with CadDependency for that platform. Compared
 * with the AutoCAD class it differs only in its feature name and in reporting version "4.0", which
 * HtApplicationInformation exposes as Version.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Heating.AddIn
{
    [Component]
    [CadDependency(CadPlatform.BricsCad)]
    public sealed class HtBricsCadProtectionInformation : ICadProtectionInformation
    {
        public string GetFeatureName()
        {
            return "PSHeatingCSBC FEATURE_CODE_PLACEHOLDER 19";
        }

        public string GetVersionName()
        {
            return "4.0";
        }

        public int GetProtectionCallCount()
        {
            return 2;
        }

        public string GetFeatureIconName()
        {
            return string.Empty;
        }
    }
}
