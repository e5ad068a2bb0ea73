using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

/// <summary>
/// A connector of a controller or a module: a connection that links the device with other devices of the network.
/// </summary>
/// <param name="Connection">The device's connection.</param>
/// <param name="Label">The connector's label on its device.</param>
public sealed record Connector(DbOpsTrainKitItem Connection, string Label);
