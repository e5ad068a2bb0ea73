using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog table for a field device kind.
/// </summary>
/// <typeparam name="TDevice">The device record kind.</typeparam>
public sealed class FieldDeviceTable<TDevice> : DeviceTable<TDevice>
    where TDevice : DbOpsDevice
    {
    /// <summary>
    /// Ties the table to its name, the kind its rows take, and the place their subtype reads from.
    /// </summary>
    public FieldDeviceTable(string name, string kind, System.Func<TDevice, System.Enum?>? subtype)
        : base(name, kind, subtype)
        {
        // These checks run after the base constructor, which checks the same arguments first.
        System.ArgumentNullException.ThrowIfNull(name);
        System.ArgumentNullException.ThrowIfNull(kind);
        }

    /// <summary>
    /// The kind a field device's connection asks for.
    /// </summary>
    protected override PortKind KindOf(DbOpsLink connectionType) => PortKind.NeededBy(connectionType);
    }
