/*
 * Decides whether a gadget type may be placed in a fider, judged only by the fider's filling mode.
 * Each mode maps to one or two allowed device types, compared by exact Type equality, so a
 * subclass of an allowed type is rejected.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

using System;

/// <summary>
/// Marked Obsolete, so every use of this class produces a compiler warning.
/// </summary>
[Obsolete]
public class ElFiderFillingResolver
{
    public static bool IsFiderGadgetSupported(DbElFiderKitItem fider, Type gadgetType)
    {
        switch (fider.FiderFilling)
        {
            // NONE allows nothing, and any value not listed below falls through to the default,
            // which also returns false.
            case ElFiderFillingEnum.NONE:
                return false;
            case ElFiderFillingEnum.AUTOMAT:
                return gadgetType == typeof(DbElAutomat);
            case ElFiderFillingEnum.AUTOMAT_UZO:
                return gadgetType == typeof(DbElAutomat) || gadgetType == typeof(DbElUzo);
            case ElFiderFillingEnum.AUTOMAT_STARTER:
                return gadgetType == typeof(DbElAutomat) || gadgetType == typeof(DbElStarter);
            case ElFiderFillingEnum.KNIFE:
                return gadgetType == typeof(DbElKnifeSwitch);
            case ElFiderFillingEnum.KNIFE_UZO:
                return gadgetType == typeof(DbElKnifeSwitch) || gadgetType == typeof(DbElUzo);
            case ElFiderFillingEnum.KNIFE_FUSE:
                return gadgetType == typeof(DbElKnifeSwitch) || gadgetType == typeof(DbElSafeDevice);
            case ElFiderFillingEnum.FUSE:
                return gadgetType == typeof(DbElSafeDevice);
            case ElFiderFillingEnum.STARTER:
                return gadgetType == typeof(DbElStarter);
            case ElFiderFillingEnum.FREQUENCY_TRANSFORMER:
                return gadgetType == typeof(DbElFrequenceTransformer);
            case ElFiderFillingEnum.UZO:
                return gadgetType == typeof(DbElUzo);
            case ElFiderFillingEnum.KNIFE_STARTER:
                return gadgetType == typeof(DbElKnifeSwitch) || gadgetType == typeof(DbElStarter);
            case ElFiderFillingEnum.KNIFE_AUTOMAT:
                return gadgetType == typeof(DbElKnifeSwitch) || gadgetType == typeof(DbElAutomat);
            // Allows the same set as KNIFE_AUTOMAT: a device named twice in the mode adds no type,
            // because the check is membership only, not count.
            case ElFiderFillingEnum.KNIFE_AUTOMAT_KNIFE:
                return gadgetType == typeof(DbElKnifeSwitch) || gadgetType == typeof(DbElAutomat);
            default:
                return false;
        }
    }
}
