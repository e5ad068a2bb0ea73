/*
 * Treats two DbElSwitch objects as compatible only when neither is null and both have the same
 * KeyCount and DbInstType; every other property is ignored.
 */
using Prisarix.Graphic.Db;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[DbDefaultGraphicStrategy(typeof(DbElSwitch))]
public sealed class DbElSwitchDefaultGraphicProvider : FullCompatibilityDefaultGraphicStrategy<DbElSwitch>
{
    protected override bool IsCompatible(DbElSwitch srcObj, DbElSwitch defObj)
    {
        if (srcObj is null || defObj is null)
        {
            return false;
        }

        return srcObj.KeyCount == defObj.KeyCount && srcObj.DbInstType == defObj.DbInstType;
    }
}
