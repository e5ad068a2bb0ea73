using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// Пожарный контур, привязанный к объекту-зоны
/// </summary>
/// <param name="Zone">Зона</param>
/// <param name="Contour">Контур зоны</param>
public sealed record OpsZoneFireProtectionZone(
    FireProtectionZone Zone, 
    IBimZoneAreaContour Contour);
