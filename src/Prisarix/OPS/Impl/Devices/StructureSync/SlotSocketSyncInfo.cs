/*
 * Holds three collections that can be filled in place, since only their getters are public: slot
 * sockets to remove, train kit items to add, and item-to-socket pairs.
 */
using System.Collections.Generic;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Impl.Devices.StructureSync
{
    sealed class SlotSocketSyncInfo
    {
        public List<IOpsSlotSocket> SlotSocketsToRemove { get; } = new List<IOpsSlotSocket>();

        public List<DbOpsTrainKitItem> TrainsToAdd { get; } = new List<DbOpsTrainKitItem>();

        public Dictionary<DbOpsTrainKitItem, IOpsSlotSocket> SyncSlotSockets { get; } = new Dictionary<DbOpsTrainKitItem, IOpsSlotSocket>();
    }
}
