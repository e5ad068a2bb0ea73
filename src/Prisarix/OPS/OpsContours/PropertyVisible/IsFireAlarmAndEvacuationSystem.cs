/*
 * Shows a guarded property only while the fire protection zone extension can find a warning zone.
 * FindWarningZone is called again on each Visible read.
 */
namespace Prisarix.OPS.OpsContours.PropertyVisible;

using Kit.Reflection;

/// <summary>
/// Признак, что для зоны найдена зона оповещения
/// </summary>
public sealed class IsFireAlarmAndEvacuationSystem : IFilterPropertyProvider
{
    private readonly IOpsFireProtectionZoneExtension _extension;

    public IsFireAlarmAndEvacuationSystem(IOpsFireProtectionZoneExtension extension)
    {
        Guard.ThrowIf.Argument.IsNull(extension);

        _extension = extension;
    }

    public bool Visible => _extension.FindWarningZone() is not null;
}
