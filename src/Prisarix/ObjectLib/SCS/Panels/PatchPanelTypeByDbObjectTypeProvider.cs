/*
 * Maps each patch panel kind to the database object type that stores it, and maps back the other
 * way: PreAssembled pairs with DbScsSwitchUtpPanel and Assembled with DbSwitchPanelKit.
 */
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;
using Prisarix.ObjectLib.SCS.Db.Enums;
using System;

namespace Prisarix.ObjectLib.SCS.Panels;

internal static class PatchPanelTypeByDbObjectTypeProvider
{
    /// <summary>
    /// Only PreAssembled and Assembled are mapped; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static Type GetDbObjectTypeByPanelType(PatchPanelType panelType)
    {
        return panelType switch
        {
            PatchPanelType.PreAssembled => typeof(DbScsSwitchUtpPanel),
            PatchPanelType.Assembled => typeof(DbSwitchPanelKit),
            _ => throw new ArgumentOutOfRangeException(nameof(panelType), panelType, null)
        };
    }

    /// <summary>
    /// The checks compare types for exact equality, so a subclass of either database type is not
    /// matched and reaches the throw. A null argument matches neither check and throws as well.
    /// </summary>
    public static PatchPanelType GetPanelTypeByDbObjectType(Type panelType)
    {
        if (panelType == typeof(DbScsSwitchUtpPanel))
        {
            return PatchPanelType.PreAssembled;
        }

        if (panelType == typeof(DbSwitchPanelKit))
        {
            return PatchPanelType.Assembled;
        }

        throw new ArgumentOutOfRangeException(nameof(panelType), panelType, null);
    }
}
