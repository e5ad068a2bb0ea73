using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Links;

/// <summary>
/// The connections of a device as the ends of links between devices.
/// </summary>
public static class DeviceSlots
{
    /// <summary>The connections of the catalog device, in the order of their numbers.</summary>
    public static ImmutableArray<DbOpsTrainKitItem> Of(IDbObject? device) => device.Connections();

    /// <summary>
    /// Whether a link may join the connection <paramref name="first"/> with <paramref name="second"/>: both are of one
    /// connection type, or of one link type.
    /// </summary>
    public static bool Pair(DbOpsTrainKitItem first, DbOpsTrainKitItem second)
    {
        Guard.ThrowIf.Argument.IsNull(first);
        Guard.ThrowIf.Argument.IsNull(second);
        var firstType = first.ConnectionType();
        var secondType = second.ConnectionType();
        if (firstType is null || secondType is null)
            return false;
        return firstType.DbId == secondType.DbId || firstType.LinkKind() == secondType.LinkKind();
    }

    /// <summary>
    /// Whether the connection takes one link only: its connection type gives no addresses, so it is no bus that many
    /// devices hang on.
    /// </summary>
    public static bool TakesOneLink(this DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        return (connection.ConnectionType()?.AddressCount ?? 0) <= 0;
    }
}
