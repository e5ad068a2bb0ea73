/*
 * Decides which node kinds may be nested. Territories and zones accept zones and buildings, so
 * zones can nest to any depth. Buildings accept only floors, and floors or any other parent accept
 * nothing.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Выполняет обязанность по вложенности территорий, зон, корпусов и этажей иерархии.
/// </summary>
internal static class NodeContainmentRules
{
    public static bool CanContain(this AreaHierarchyNode parent, AreaHierarchyNode child)
    {
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        Guard.ThrowIf.Argument.IsNull(child, nameof(child));
        return parent switch
        {
            TerritoryNode or ZoneNode => child is ZoneNode or BuildingNode,
            BuildingNode => child is FloorNode,
            _ => false
        };
    }
}
