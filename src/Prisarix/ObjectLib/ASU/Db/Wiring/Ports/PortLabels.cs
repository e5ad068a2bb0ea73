using System.Collections.Immutable;
using System.Linq;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// The labels of a device's connections, the way its ports are named.
/// </summary>
public static class PortLabels
{
    /// <summary>
    /// The label of every connection of <paramref name="connections"/>, in their order, so the label at an index is
    /// the label of the connection at that index: its name, or its number when it has none.
    /// </summary>
    public static ImmutableArray<string> Of(ImmutableArray<DbOpsTrainKitItem> connections) =>
        connections.IsDefaultOrEmpty
            ? ImmutableArray<string>.Empty
            : connections.Select(PortSlots.LabelOf).ToImmutableArray();
}
