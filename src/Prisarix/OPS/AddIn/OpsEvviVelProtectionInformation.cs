using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn;

/// <summary>
/// Licence details used only when the add-in runs on EvviVel, the only host with a feature icon.
/// </summary>
[Component]
[CadDependency (CadPlatform.EvviVel)]
public sealed class OpsEvviVelProtectionInformation : ICadProtectionInformation
{
    public string GetFeatureName ()
    {
        return "WelterenOPS FEATURE_KEY_PLACEHOLDER 19";
    }

    public string GetVersionName ()
    {
        return "26.0";
    }

    public int GetProtectionCallCount()
    {
        return 1;
    }

    public string GetFeatureIconName()
    {
        // The icon is given as a resource file name and an index, separated by a comma.
        return "CwWelterenGate_csd.tx,6";
    }
}
