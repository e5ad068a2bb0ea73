using System;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// A controller: it takes modules and input-output modules on its module slots.
/// </summary>
public sealed class ControllerKind : CabinetDeviceKind
{
    private ControllerKind()
    {
    }

    /// <summary>The one object of the kind.</summary>
    public static ControllerKind Instance { get; } = new();

    /// <inheritdoc />
    public override Type CatalogTable => typeof(DbOpsController);

    /// <inheritdoc />
    public override bool Takes(CabinetDeviceKind child) => child == ModuleKind.Instance || child == IoModuleKind.Instance;

    /// <inheritdoc />
    protected override T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class =>
        visitor.Controller((DbOpsController)device);
}
