using System;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// The kind of a cabinet device row that has no catalog record, or whose record no cabinet kind owns: it takes
/// nothing and links with nothing.
/// </summary>
public sealed class OtherDeviceKind : CabinetDeviceKind
{
    private OtherDeviceKind()
    {
    }

    /// <summary>The one object of the kind.</summary>
    public static OtherDeviceKind Instance { get; } = new();

    /// <inheritdoc />
    public override Type? CatalogTable => null;

    /// <inheritdoc />
    protected override T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class => null;
}
