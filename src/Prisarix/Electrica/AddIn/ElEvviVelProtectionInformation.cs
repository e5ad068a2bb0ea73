using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    /// <summary>
    /// Licensing details used only when the host is EvviVel; it is the only platform here with a
    /// feature icon and a call count of 1.
    /// </summary>
    [Component]
    [CadDependency(CadPlatform.EvviVel)]
    public sealed class ElEvviVelProtectionInformation : ICadProtectionInformation
    {
        public string GetFeatureName()
        {
            return "WelterenELS YOUR_FEATURE_KEY 19";
        }

        public string GetVersionName()
        {
            return "26.0";
        }

        public int GetProtectionCallCount()
        {
            return 1;
        }

        public string GetFeatureIconName()
        {
            // Resource reference for the feature icon, passed to the host as it is.
            return "CwWelterenGate_csd.tx,5";
        }
    }
}
