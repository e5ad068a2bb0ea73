/*
 * Decides which lighting objects carry emergency-mode data for export. Both checks return false
 * for anything that is not a DbElLighting, including null.
 */
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Model;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    internal sealed class NeedExportDbElLightningPropertyChecker
    {
        /// <summary>
        /// Returns true for every emergency light, and for a light sign only when it has no lamp
        /// (LampExistance.UNEXIST). All other purposes give false.
        /// </summary>
        public static bool CheckEmergencyOperatingTimeLightingFixture(object obj)
        {
            var lightingFixture = obj as DbElLighting;
            if (lightingFixture is null)
            {
                return false;
            }

            if (lightingFixture.LightingPurpouse == ElLightingPurpouse.LT_EMERGENCY_LIGHT)
            {
                return true;
            }

            if (lightingFixture.LightingPurpouse == ElLightingPurpouse.LT_LIGHT_SIGN &&
                lightingFixture.LampExistance == LampExistance.UNEXIST)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This check is narrower than the operating-time check: light signs never qualify here,
        /// whatever their lamp state.
        /// </summary>
        public static bool CheckEmergencyLuminousFluxLightingFixture(object obj)
        {
            var lightingFixture = obj as DbElLighting;
            if (lightingFixture != null && lightingFixture.LightingPurpouse == ElLightingPurpouse.LT_EMERGENCY_LIGHT)
            {
                return true;
            }

            return false;
        }
    }
}
