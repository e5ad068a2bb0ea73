using System;
using Prisarix.CAE.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// One fire protection zone a room or zone contour belongs to: the type of the zone (its category, such
/// as the warning and evacuation system) and the number of the zone within that type. A contour holds at
/// most one zone of each type; the list is stored with the contour's extension.
/// </summary>
[Serializable]
public sealed class FireProtectionZone
{
    /// <summary>
    /// Type (category) of the zone.
    /// </summary>
    [Property(Text = CaeProjectLocalizationDictionary.FireZoneType, ReadOnly = true)]
    public string ZoneType { get; set; } = string.Empty;

    /// <summary>
    /// Number (name) of the zone within its type.
    /// </summary>
    [Property(Text = CaeProjectLocalizationDictionary.FireProtectionZone, ReadOnly = true)]
    public string ZoneName { get; set; } = string.Empty;

    public override string ToString() => string.IsNullOrEmpty(ZoneType) ? ZoneName : $"{ZoneType}: {ZoneName}";
}
