/*
 * Decides whether a default lighting object may stand in graphically for a source lighting object.
 * IsCompatible rejects nulls, then sends light signs to IsLightSignCompatible and every other
 * purpose to IsLightCompatible. Each rule set also rejects pairs where only one side is a light
 * sign.
 */
using Prisarix.Graphic.Db;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Model;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DbDefaultGraphicStrategy(typeof(DbElLighting))]
    public sealed class DbElLightingDefaultGraphicProvider: FullCompatibilityDefaultGraphicStrategy<DbElLighting>
    {
        protected override bool IsCompatible(DbElLighting srcObj, DbElLighting defObj)
        {
            if (srcObj == null || defObj == null) return false;
            if (srcObj.LightingPurpouse == ElLightingPurpouse.LT_LIGHT_SIGN)
                return IsLightSignCompatible(srcObj, defObj);
            return IsLightCompatible(srcObj, defObj);
        }

        private bool IsLightCompatible(DbElLighting srcObj, DbElLighting defObj)
        {
            if (defObj.LightingPurpouse == ElLightingPurpouse.LT_LIGHT_SIGN) return false;
            // Dimension types must match; after that only the mounting type can still reject the
            // pair.
            if (srcObj.DimensionType != defObj.DimensionType) return false;
            switch (srcObj.DimensionType)
            {
                case ElLightingDimensionType.Linear:
                case ElLightingDimensionType.Rectangle:
                    // Mounting matters only when either side is built in. For example, built-in on
                    // one side with any other mounting on the other fails, while two different
                    // non-built-in mountings pass.
                    if ((srcObj.DbInstType == InstLightingEnum.INST_BUILD_IN || defObj.DbInstType == InstLightingEnum.INST_BUILD_IN) && srcObj.DbInstType != defObj.DbInstType)
                        return false;
                    break;
                case ElLightingDimensionType.Sphere:
                    // Spheres apply the same rule with wall mounting in place of built-in;
                    // dimension types not listed in the switch fall through to true.
                    if (srcObj.DbInstType == InstLightingEnum.INST_WALL || defObj.DbInstType == InstLightingEnum.INST_WALL)
                        if(srcObj.DbInstType!=defObj.DbInstType) return false;
                    break;
            }

            return true;
        }

        private bool IsLightSignCompatible(DbElLighting srcObj, DbElLighting defObj)
        {
            if (defObj.LightingPurpouse != ElLightingPurpouse.LT_LIGHT_SIGN) return false;
            // Signs need exactly equal mounting types.
            return srcObj.DbInstType == defObj.DbInstType;
        }
    }
}
