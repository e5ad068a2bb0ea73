/*
 * Supplies fixed licence-check values for the AutoCad platform, chosen through the CadDependency
 * attribute: a feature string, a version name, a protection call count and an empty icon name.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn;



[Component]
[CadDependency (CadPlatform.AutoCad)]
public sealed class OpsAutoCadProtectionInformation : ICadProtectionInformation
{
    public string GetFeatureName ()
    {
        return "PSOPS FEATURE_KEY_PLACEHOLDER 19";
    }

    public string GetVersionName ()
    {
        return "22.0";
    }

    /// <summary>
    /// Returns 2; the EvviVel variant returns 1.
    /// </summary>
    public int GetProtectionCallCount()
    {
        return 2;
    }

    public string GetFeatureIconName()
    {
        return string.Empty;
    }
}
