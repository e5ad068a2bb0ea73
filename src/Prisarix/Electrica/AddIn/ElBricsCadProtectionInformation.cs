/*
 * The BricsCad counterpart of the AutoCad protection class. It gives the same four constant
 * answers with its own feature name, version "11.0", call count 2 and no icon.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    [Component]
    [CadDependency(CadPlatform.BricsCad)]
    public sealed class ElBricsCadProtectionInformation : ICadProtectionInformation
    {
        public string GetFeatureName()
        {
            return "PS_ElectricaBC YOUR_FEATURE_KEY 19";
        }

        public string GetVersionName()
        {
            return "11.0";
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
