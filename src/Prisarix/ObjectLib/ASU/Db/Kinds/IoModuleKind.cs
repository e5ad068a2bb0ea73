using System;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// An input-output module: it gives a controller signal ports.
/// </summary>
public sealed class IoModuleKind : CabinetDeviceKind
{
    private IoModuleKind()
    {
    }

    /// <summary>The one object of the kind.</summary>
    public static IoModuleKind Instance { get; } = new();

    /// <inheritdoc />
    public override Type CatalogTable => typeof(DbAsuIoModule);

    /// <inheritdoc />
    protected override T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class =>
        visitor.IoModule((DbAsuIoModule)device);
}
