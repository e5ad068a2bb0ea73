using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// The connections of a catalog device and their connection types.
/// </summary>
public static class AsuDeviceExtensions
{
    /// <summary>
    /// The connection type of the connection <paramref name="connection"/>: the catalog link its slot socket is.
    /// </summary>
    public static DbOpsLink ConnectionType(this DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        return connection.DbSlotSocket;
    }

    /// <summary>
    /// The link type of the connection type <paramref name="type"/>; <see cref="OpsLinkTypeEnum.None"/> for no type.
    /// </summary>
    public static OpsLinkTypeEnum LinkKind(this DbOpsLink? type) => type?.LinkType ?? OpsLinkTypeEnum.None;

    /// <summary>
    /// The connections of the catalog device <paramref name="device"/> in the order of their numbers; empty for no
    /// device and for a record that carries no connections.
    /// </summary>
    public static ImmutableArray<DbOpsTrainKitItem> Connections(this IDbObject? device) =>
        device is DbContactTrainProvider trains
            ? trains.GetChildren<DbOpsTrainKitItem>().OrderBy(connection => connection.Number).ToImmutableArray()
            : ImmutableArray<DbOpsTrainKitItem>.Empty;

    /// <summary>
    /// Whether the catalog device <paramref name="device"/> has no connections, so it gives no signals.
    /// </summary>
    public static bool LacksConnections(this IDbObject? device) => device.Connections().IsEmpty;

    /// <summary>
    /// The nominal static characteristic of the catalog device <paramref name="device"/>: a temperature sensor's
    /// own; empty for any other device and for no device.
    /// </summary>
    public static string TemperatureCharacteristic(this IDbObject? device) =>
        device is DbAsuSensor { SensorKind: AsuSensorKind.Temperature } sensor
            ? sensor.TemperatureCharacteristic ?? string.Empty
            : string.Empty;
}
