using System;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// A module of a controller.
/// </summary>
public sealed class ModuleKind : CabinetDeviceKind
{
    private ModuleKind()
    {
    }

    /// <summary>The one object of the kind.</summary>
    public static ModuleKind Instance { get; } = new();

    /// <inheritdoc />
    public override Type CatalogTable => typeof(DbOpsControlAndOperationDevice);

    /// <inheritdoc />
    protected override T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class =>
        visitor.Module((DbOpsControlAndOperationDevice)device);
}
