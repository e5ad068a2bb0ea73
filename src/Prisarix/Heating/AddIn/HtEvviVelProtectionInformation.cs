/*
 * Returns fixed protection values for the CAD platform selected by the CadDependency attribute: a
 * feature name, a version name, a protection call count of one and a feature icon name. Each
 * getter returns a constant and keeps no state, so repeated calls give the same results.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Предоставляет информацию о защите данной версии приложения.
    /// </summary>
    [Component]
    [CadDependency(CadPlatform.EvviVel)]
    public sealed class HtEvviVelProtectionInformation : ICadProtectionInformation
    {
        /// <inheritdoc />
        public string GetFeatureName()
        {
            return "WelterenHeating 249332189223380759838579309897649899919695455877827 19"; 
        }

        /// <inheritdoc />
        public string GetVersionName()
        {
            return "26.0"; 
        }

        /// <inheritdoc />
        public int GetProtectionCallCount()
        {
            return 1;
        }

        /// <inheritdoc />
        public string GetFeatureIconName()
        {
            return "CwWelterenGate_csd.tx,9";
        }
    }
}
