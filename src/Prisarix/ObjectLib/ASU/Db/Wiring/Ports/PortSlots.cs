using System.Collections.Immutable;
using System.Globalization;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// What the connections of a device are to the wiring, told by the link type of their connection type: signal
/// ports that field devices' signals are put on, module slots that modules hang on, and connectors that link devices
/// with each other.
/// </summary>
public static class PortSlots
{
    /// <summary>The link types of signal ports.</summary>
    private static readonly ImmutableHashSet<OpsLinkTypeEnum> SignalLinks = ImmutableHashSet.Create(
        OpsLinkTypeEnum.Signal,
        OpsLinkTypeEnum.Analog,
        OpsLinkTypeEnum.SignalInterface,
        OpsLinkTypeEnum.KIP_INPUT,
        OpsLinkTypeEnum.KIP_LOOP_INPUT,
        OpsLinkTypeEnum.Input,
        OpsLinkTypeEnum.WireSigal);

    /// <summary>The link types of module slots.</summary>
    private static readonly ImmutableHashSet<OpsLinkTypeEnum> ModuleLinks = ImmutableHashSet.Create(
        OpsLinkTypeEnum.Module,
        OpsLinkTypeEnum.Slot);

    /// <summary>Whether the connection is a port that takes signals.</summary>
    public static bool IsSignalPort(DbOpsTrainKitItem connection) => SignalLinks.Contains(LinkOf(connection));

    /// <summary>Whether the connection is a slot that a module hangs on.</summary>
    public static bool IsModuleSlot(DbOpsTrainKitItem connection) => ModuleLinks.Contains(LinkOf(connection));

    /// <summary>Whether the connection is a port of the device's fill: a signal port or a module slot.</summary>
    public static bool IsPort(DbOpsTrainKitItem connection) => IsSignalPort(connection) || IsModuleSlot(connection);

    /// <summary>Whether the connection is a connector: it links the device with other devices.</summary>
    public static bool IsConnector(DbOpsTrainKitItem connection) => !IsPort(connection);

    /// <summary>The label of the connection on its device: its train name, or its number when it has none.</summary>
    public static string LabelOf(DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        return string.IsNullOrWhiteSpace(connection.TrainName)
            ? connection.Number.ToString(CultureInfo.InvariantCulture)
            : connection.TrainName;
    }

    private static OpsLinkTypeEnum LinkOf(DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        return connection.ConnectionType().LinkKind();
    }
}
