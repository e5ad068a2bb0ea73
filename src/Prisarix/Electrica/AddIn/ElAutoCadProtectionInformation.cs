/*
 * Gives fixed licensing details for the AutoCad host: a feature name, a version name, a protection
 * call count and an empty icon name. Each is a constant, and the class keeps no state.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    [Component]
    [CadDependency(CadPlatform.AutoCad)]
    public sealed class ElAutoCadProtectionInformation : ICadProtectionInformation
    {
        [NotNull]
        public string GetFeatureName()
        {
            return "PS_Electrica YOUR_FEATURE_KEY 19";
        }

        [NotNull]
        public string GetVersionName()
        {
            return "22.0";
        }

        /// <summary>
        /// The AutoCad and BricsCad variants return 2 here, while the EvviVel variant returns 1.
        /// </summary>
        public int GetProtectionCallCount()
        {
            return 2;
        }

        [NotNull]
        public string GetFeatureIconName()
        {
            // Returning an empty string rather than null keeps the NotNull contract while giving
            // no icon.
            return string.Empty;
        }
    }
}
