using System.Collections.Generic;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

/// <summary>
/// Входные данные для типа зоны пожаротушения
/// </summary>
/// <param name="ZoneType">Тип зоны</param>
/// <param name="Buildings">Входные данные зон пожаротушения, которые содержат помещения, попадают в контура корпусов и к этажам, 
/// которые попадают в эти корпуса</param>
/// <param name="Territories">Зоны на этажах, которые находятся в ЧТДО</param>
/// <param name="ZonesOutsideTerritories">Зоны, которые находятся полностью вне ЧТДО и не на каком-либо этаже</param>
/// <param name="UndefinedZones">Зоны, у которых нет привязки к помещениям или контурам корпусов, и где не стоит
/// ручной выбор этажа</param>
public sealed record FireProtectionZoneTypeEntry(
    string ZoneType,
    IReadOnlyList<BuildingEntry> Buildings,
    IReadOnlyList<TerritoryEntry> Territories,
    IReadOnlyList<FireProtectionZoneAreaEntry> ZonesOutsideTerritories,
    IReadOnlyList<FireProtectionZoneNameEntry> UndefinedZones);
