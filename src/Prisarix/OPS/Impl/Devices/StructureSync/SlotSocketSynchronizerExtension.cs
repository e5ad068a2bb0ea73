/*
 * Keeps a device's slot sockets on the plan in step with the train kit items stored in the
 * database under the device's contact train provider. Synchronize converts a device once on its
 * first call; on later calls it pairs sockets with kit items by TrainId. BindToDb pairs them by
 * link type instead. Both paths go through SyncSlotSocketsForDevice. It pairs each kit item with
 * at most one socket, updates each pair, creates sockets for unpaired items and deletes leftover
 * sockets. It then reorders the device's content list by link type name and saves the device.
 * Synchronization is skipped when the device has an empty DbRef, no provider or no kit items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.OpsLinkSystem;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices.StructureSync
{
    public static class SlotSocketSynchronizerExtension
    {
        public static void Synchronize(this ISynchronizedDevice device)
        {
            // The first call only converts: it marks the device converted and returns, so TrainId
            // matching below runs from the second call on.
            if (!device.IsSlotSocketsConverted)
            {
                Convert(device);

                return;
            }

            if (!device.IsObjectSynchronizing())
                return;

            // After conversion each socket carries the TrainId of its kit item, so pairing relies
            // on that id alone.
            SyncSlotSocketsForDevice(device, (s, t) => s.TrainId == t.TrainId);
        }

        public static void BindToDb(this ISynchronizedDevice device, bool isNumberSlotSockets)
        {
            if (!device.IsObjectSynchronizing())
                return;

            // Unlike Synchronize this does not check IsSlotSocketsConverted and pairs by
            // IsSuitedSlotSocket; isNumberSlotSockets makes each socket's train name the kit item
            // number.
            SyncSlotSocketsForDevice(device, IsSuitedSlotSocket, isNumberSlotSockets);
        }

        /// <summary>
        /// Sockets of type Other are told apart only by their DB socket id. For every other type,
        /// any socket with the same link type and electrical link type fits, and
        /// GetSynchronizationInfo takes the first one still free.
        /// </summary>
        private static bool IsSuitedSlotSocket(IOpsSlotSocket s, DbOpsTrainKitItem t)
        {
            if (s.LinkType == OpsLinkTypeEnum.Other)
                return s.DbId == t.DbSlotSocket.DbId;

            return s.LinkType == t.DbSlotSocket.LinkType && s.ElLinkType == t.DbSlotSocket.ElLinkType;
        }

        public static bool IsObjectSynchronizing(this ISynchronizedDevice device)
        {
            if (device.IsEmptyDbRef())
                return false;

            var train = device.GetDbContactTrainProvider();

            if (train == null)
                return false;

            // True only when the device has a non-empty DbRef, a contact train provider and at
            // least one kit item under it.
            return train.GetChildren<DbOpsTrainKitItem>().Any();
        }

        private static void Convert(ISynchronizedDevice device)
        {
            // The converted flag is set and saved even when ConvertDevice leaves early, so
            // conversion is attempted only once per device.
            ConvertDevice(device);
            device.IsSlotSocketsConverted = true;
            device.Save();
        }

        private static void ConvertDevice(ISynchronizedDevice device)
        {
            if (device.IsEmptyDbRef())
                return;

            var train = device.GetDbContactTrainProvider();

            if (train == null)
                return;

            var trainsKit = train.GetChildren<DbOpsTrainKitItem>();

            // When the socket count or the per-DbId counts differ, the device's DbId becomes -1
            // and no socket is touched; otherwise sockets are re-paired by link type and
            // electrical link type.
            if (!AreEqualDbLinks(device.GetSlotSockets(), trainsKit))
            {
                //не совпадает кол-во и разъемы в центральной схеме
                device.DbId = -1;
                return;
            }
            //совпадает но в разном порядке
            SyncSlotSocketsForDevice(device, (s, t) => s.LinkType == t.DbSlotSocket.LinkType && s.ElLinkType == t.DbSlotSocket.ElLinkType);
        }

        private static void SyncSlotSocketsForDevice(ISynchronizedDevice device, Func<IOpsSlotSocket, DbOpsTrainKitItem, bool> isSuitedSlotSocket, bool isNumberSlotSockets = false)
        {
            var syncInfo = GetSynchronizationInfo(device, isSuitedSlotSocket);

            // первый цикл здесь оставил, вдруг будет каскадное синхронизирование дочерних объектов устройства
            SyncExistingSlotSockets(syncInfo.SyncSlotSockets, isNumberSlotSockets);
            // Order matters here. Existing pairs get their TrainId first and new sockets are
            // created with theirs, because SortSlotSockets finds sockets by TrainId. Deleting
            // before sorting keeps removed sockets out of the new order.
            AddSlotSocketsFromDb(device, syncInfo.TrainsToAdd, isNumberSlotSockets);
            DeleteSlotSocketsFromPlan(device, syncInfo.SlotSocketsToRemove);
            SortSlotSockets(device);
            device.Save();
        }

        private static void AddSlotSocketsFromDb(IAcadObject device, IEnumerable<DbOpsTrainKitItem> dbOpsTrainKitItems, bool isNumberSlotSockets)
        {
            //добавим новые из БД
            foreach (var train in dbOpsTrainKitItems)
            {
                AddSlotSocket(device, train, isNumberSlotSockets);
            }
        }

        private static void SyncExistingSlotSockets(Dictionary<DbOpsTrainKitItem, IOpsSlotSocket> syncSlotSockets, bool isNumberSlotSockets)
        {
            foreach (var item in syncSlotSockets)
            {
                SyncSlotSocket(item.Value, item.Key, isNumberSlotSockets);
            }
        }

        private static void SyncSlotSocket(IOpsSlotSocket slotSocket, DbOpsTrainKitItem train, bool isNumberSlotSockets)
        {
            // Name comes from the kit item's TrainName, and TrainName changes only when numbering
            // is on. For example, Number 3 with TrainName Input gives TitleName "3: Input".
            slotSocket.Name = train.TrainName;

            if (isNumberSlotSockets)
                slotSocket.TrainName = train.Number.ToString();

            slotSocket.TitleName = slotSocket.TrainName + ": " + slotSocket.Name;

            // Runs before DbId and TrainId are overwritten and compares the socket's current
            // LinkType with the kit item's.
            DisconnectDevicesIfDifferentLinkType(slotSocket, train);

            slotSocket.DbId =  train.DbSlotSocket.DbId;
            slotSocket.TrainId = train.TrainId;

            slotSocket.SaveMe();
        }

        //разрывает все связи если разъем поменял тип после синхронизации. например был G9 стал Триаксиальный (или обратно)
        private static void DisconnectDevicesIfDifferentLinkType(IOpsSlotSocket slotSocket, DbOpsTrainKitItem train)
        {
            //после первой синхронизации перед созданием DbRef'ов не надо отсоединять
            if (slotSocket.DbRef is not null && slotSocket.LinkType != train.DbSlotSocket.LinkType)
                slotSocket.RemoveAll();
        }

        /// <summary>
        /// Kit items are visited in order of their link type's string value. Each takes the first
        /// fitting socket from a working list, and that socket is removed from the list, so a
        /// socket is paired at most once. Sockets still in the list at the end are queued for
        /// removal.
        /// </summary>
        private static SlotSocketSyncInfo GetSynchronizationInfo(ISynchronizedDevice device, Func<IOpsSlotSocket, DbOpsTrainKitItem, bool> isSuitedSlotSocket)
        {
            var info = new SlotSocketSyncInfo();

            var slotSockets = device.GetSlotSockets(); 
            //задача: найти каждому трейну соответствующий ему соке на плане
            foreach (var train in device.GetDbContactTrainProvider().GetChildren<DbOpsTrainKitItem>().OrderBy(t => t.DbSlotSocket.LinkType.GetStringValue()))
            {
                var slotSocket = slotSockets.FirstOrDefault(s => isSuitedSlotSocket(s, train));

                if (slotSocket != null)
                    info.SyncSlotSockets[train] = slotSocket;
                else
                    //добавим в новые если для трейна не нашлось совпадающего соке на плане
                    info.TrainsToAdd.Add(train);

                slotSockets.Remove(slotSocket);
            }

            //удалим с плана лишние
            info.SlotSocketsToRemove.AddRange(slotSockets);
            return info;
        }

        private static void DeleteSlotSocketsFromPlan(IAcadObject device, List<IOpsSlotSocket> slotSockets)
        {
            // Sockets leave the device's content list before each one is deleted.
            device.ContentList.RemoveRange(slotSockets);
            slotSockets.ForEach(s => s.Delete());
        }

        //нужно потому что когда добавляем новые из бд они вставляются в начало и выглядит странно когда новый раньше созданного на плане
        //в акаде если выбрать сразу все соке то они будут располагаться по порядку в коллекции а в схеме будут наоборот (последний первым)
        //видимо акад запоем помнит порядок выбора в группе
        private static void SortSlotSockets(ISynchronizedDevice device)
        {
            var slotSockets = device.GetSlotSockets();

            var train = device.GetDbContactTrainProvider();
            var trainsKit = train.GetChildren<DbOpsTrainKitItem>();

            // index counts sockets already placed. Kit items are walked by link type name, then in
            // kit order within a type, and each item's socket (found by TrainId) is moved to
            // position index. Matched sockets thus form the head of the content list in that
            // order, with unmatched ones after them.
            var index = 0;

            //сортируем по разъему прибора на ц. схеме
            foreach (var type in LinkTypesSortedByNames())
            {
                var sameTypeTrains = trainsKit.Where(t => t.DbSlotSocket.LinkType == type);

                foreach (var dbOpsRackDbOpsTrainKitItem in sameTypeTrains)
                {
                    var syncSlotSocket = slotSockets.FirstOrDefault(s => s.TrainId == dbOpsRackDbOpsTrainKitItem.TrainId);

                    if (syncSlotSocket == null)
                        continue;

                    device.ContentList.RemoveItemWithoutEvents(syncSlotSocket);
                    device.ContentList.Insert(index++, syncSlotSocket);
                    // Dropping the placed socket stops a later kit item with the same TrainId from
                    // moving it again.
                    slotSockets.Remove(syncSlotSocket);
                }
            }
        }

        private static void AddSlotSocket(IAcadObject device, DbOpsTrainKitItem train, bool isNumberSlotSockets)
        {
            // The new socket is created on the device's paper, filled from the kit item and its DB
            // socket, and only then attached to the device as a child.
            var slotSocket = device.Net.ObjectFactory.CreateDo<OpsSlotSocket>(device.AcId.paperId);
            SyncSlotSocket(slotSocket, train, isNumberSlotSockets);
            SlotSocketExtension.SetSlotSocketParameters(slotSocket, train.DbSlotSocket);
            device.AddChild(slotSocket);
        }

        private static IEnumerable<OpsLinkTypeEnum> LinkTypesSortedByNames()
        {
            // Uses the same ordering key as GetSynchronizationInfo, so link types come in the same
            // sequence in both.
            return Enum.GetValues(typeof(OpsLinkTypeEnum)).OfType<OpsLinkTypeEnum>().OrderBy(EnumManager.GetStringValue);
        }

        /// <summary>
        /// True when both sides have the same size and each socket DbId occurs equally often among
        /// the kit items' DB socket ids; with equal totals the two id sets then match exactly. For
        /// example, sockets {5,5,7} and items {5,7,7} fail on id 5 (2 against 1).
        /// </summary>
        private static bool AreEqualDbLinks(IReadOnlyCollection<IOpsSlotSocket> slotSockets, IReadOnlyCollection<DbOpsTrainKitItem> trains)
        {
            if (slotSockets.Count != trains.Count)
                return false;

            var groupedSlotSockets = slotSockets.GroupBy(s => s.DbId).ToDictionary(s => s.Key, s => s.ToList());
            var groupedTrains = trains.GroupBy(t => t.DbSlotSocket.DbId).ToDictionary(s => s.Key, s => s.ToList());

            foreach (var id in groupedSlotSockets.Keys)
            {
                if (!groupedTrains.TryGetValue(id, out var trainsById))
                    return false;

                if (trainsById.Count != groupedSlotSockets[id].Count)
                    return false;
            }

            return true;
        }
    }
}
