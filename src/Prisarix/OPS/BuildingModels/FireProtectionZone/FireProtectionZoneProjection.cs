using System.Collections.Generic;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

/// <summary>
/// Модель дерева зон пожаротушения.
/// </summary>
/// <param name="FireProtectionZoneTypes">Входные данные для типа зоны пожаротушения</param>
public sealed record FireProtectionZoneProjection(IReadOnlyList<FireProtectionZoneTypeEntry> FireProtectionZoneTypes);
