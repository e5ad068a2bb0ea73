using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// Ключ строки сигнала <see cref="SignalRow"/> — в одном месте.
public static class SignalRowKeys
{
    /// <see cref="TreeRowKey"/> строки соединения — узел, блок и элемент поезда.
    public static TreeRowKey Of(DeviceConnection connection)
    {
        // The key is made of node, unit and train kit item id; rows for the same connection
        // therefore get equal keys across rebuilds, which lets the tree match them.
        return new TreeRowKey(
            connection.Node.Key(),
            connection.Unit.UnitId,
            new ProjectRowKey(typeof(DbOpsTrainKitItem), connection.Connection.TrainId));
    }
}
