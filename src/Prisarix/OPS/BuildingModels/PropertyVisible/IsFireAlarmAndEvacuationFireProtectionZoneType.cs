using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.BuildingModels.PropertyVisible;

using FireProtectionZone.ViewModels;
using OPS.Module.FireProtectionZone;
using System;

/// <summary>
/// Проверяет, является ли тип зоны системой предупреждения и управления эвакуацией
/// </summary>
public sealed class IsFireAlarmAndEvacuationFireProtectionZoneType : IFilterPropertyProvider
{
    /// <summary>
    /// Held for the lifetime of the filter so visibility follows the zone's current type on every
    /// read.
    /// </summary>
    private readonly FireProtectionZonePropertyViewItem _fpzViewItem;

    /// <summary>
    /// Инициализирует <see cref="IsFireAlarmAndEvacuationFireProtectionZoneType"/>
    /// </summary>
    /// <param name="fpzViewItem">Ассоциированный объект Зоны пожаротушения</param>
    public IsFireAlarmAndEvacuationFireProtectionZoneType(FireProtectionZonePropertyViewItem fpzViewItem)
    {
        Guard.ThrowIf.Argument.IsNull(fpzViewItem);

        _fpzViewItem = fpzViewItem;
    }

    /// <inheritdoc />
    public bool Visible =>
        _fpzViewItem.ZoneType.Equals(FireProtectionZoneTypesProvider.WarningAndEvacuationSystem, StringComparison.OrdinalIgnoreCase);
}
