using System.Globalization;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A unit of a node template: an item of the template's kit that one device of the node stands for.
/// </summary>
public abstract class DbAsuNodeTemplateUnit : DbKitItem
{
    /// <summary>The unit's id within its template.</summary>
    public int UnitId { get; set; }

    /// <summary>The device's position within the node ("место"); empty when not given.</summary>
    public string Position { get; set; } = string.Empty;

    /// <summary>The catalog device of the unit, or null.</summary>
    public IDbObject? CatalogDevice { get; set; }

    /// <summary>
    /// The unit's position, or, when none is given, its place in the node counted from 1 (<paramref name="index"/> is
    /// the unit's index among the node's units).
    /// </summary>
    public string PositionOrPlace(int index) =>
        string.IsNullOrWhiteSpace(Position) ? (index + 1).ToString(CultureInfo.CurrentCulture) : Position;

    /// <summary>
    /// Where the unit's device is installed, as a tag of the unit: "field", "cabinet" or "sensing" for a field device;
    /// empty for a unit of a cabinet.
    /// </summary>
    public virtual string InstanceTag => string.Empty;

    /// <summary>Whether a unit of the catalog device <paramref name="device"/> is a module (<see cref="For"/>).</summary>
    public static bool IsModule(IDbObject? device) => CabinetDeviceKind.For(device) is ModuleKind or IoModuleKind;

    /// <summary>Whether a unit of the catalog device <paramref name="device"/> is a field device (<see cref="For"/>).</summary>
    public static bool IsFieldDevice(IDbObject? device) =>
        CabinetDeviceKind.For(device) is not (ControllerKind or ModuleKind or IoModuleKind);

    /// <summary>
    /// A new unit for the catalog device <paramref name="device"/>: a controller, a module, or else a field device.
    /// </summary>
    public static DbAsuNodeTemplateUnit For(IDbObject? device)
    {
        DbAsuNodeTemplateUnit unit = CabinetDeviceKind.For(device) switch
        {
            ControllerKind => new DbAsuNodeTemplateController(),
            ModuleKind or IoModuleKind => new DbAsuNodeTemplateModule(),
            _ => new DbAsuNodeTemplateFieldDevice(),
        };
        unit.CatalogDevice = device;
        return unit;
    }
}
