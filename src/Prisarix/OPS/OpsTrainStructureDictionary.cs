/*
 * Matches a device's child objects against the train kit items of its database record, with both
 * sides grouped by OpsBusSocketType. InitObject indexes Instance's children and InitDbObject
 * indexes DbInstance's items, so DbInstance must be set and both methods must run before
 * UpdateDevice or IsDeviceSuitable. UpdateDevice pairs objects and items per type in a fixed
 * order: it copies database data onto existing objects, deletes surplus ones, creates missing
 * slots through the static DeviceCreator, and then reorders Instance's content. IsDeviceSuitable
 * checks that connected objects have matching kit items, and it consumes the matched items from
 * _dbStruct as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Module;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS
{
    public sealed class OpsTrainStructureDictionary
    {
        /// <summary>
        /// Kit items from DbInstance per socket type, in child order; InitDbObject fills it and
        /// GetOpsTrainSocket shrinks it.
        /// </summary>
        private readonly Dictionary<OpsBusSocketType, List<DbOpsTrainKitItem>> _dbStruct = new Dictionary<OpsBusSocketType, List<DbOpsTrainKitItem>>();
        /// <summary>
        /// Instance's children per socket type, in child order; InitObject fills it and
        /// UpdateDevice drops permanent sockets from these lists.
        /// </summary>
        private readonly Dictionary<OpsBusSocketType, List<IAcadObject>> _objStruct = new Dictionary<OpsBusSocketType, List<IAcadObject>>();
        /// <summary>
        /// Target order of objects to be moved to the end of Instance's content; it is non-null
        /// only while the parameterless UpdateDevice runs.
        /// </summary>
        private List<IAcadObject> _newOrder;

        /// <summary>
        /// Called without a null check whenever UpdateDevice has to create slots, so it must be set
        /// before that happens.
        /// </summary>
        public static IOpsDeviceCreator DeviceCreator { get; set; }

        /// <summary>
        /// Only bus boxes and bus end devices are excluded; any other value, null included, counts
        /// as a bus device.
        /// </summary>
        public static bool IsBusDevice(object dbObj)
        {
            if (dbObj is IOpsBusBox)
                return false;
            if (dbObj is DbOpsBusEndDevice)
                return false;
            return true;
        }

        public OpsTrainStructureDictionary(IAcadObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            Instance = obj;
        }

        public void InitObject()
        {
            _objStruct.Clear();
            // Each child goes into exactly one list: sockets use their own socket type, and
            // children of no recognised type go under None.
            foreach (IAcadObject acadObject in Instance.GetChildren<IAcadObject>())
            {
                if (acadObject is IOpsSlotSocket opsSocket)
                    AddObjectSocket(opsSocket.GetDeviceSocketType(), opsSocket);
                else if (acadObject is CaeFider fider)
                    AddObjectSocket(OpsBusSocketType.Fider, fider);
                else if (acadObject is CaeConsumerSection consumerSection)
                    AddObjectSocket(OpsBusSocketType.ConsumerSection, consumerSection);
                else if (acadObject is ElSwitchSection switchSection)
                    AddObjectSocket(OpsBusSocketType.SwitcherSection, switchSection);
                else
                    AddObjectSocket(OpsBusSocketType.None, acadObject);
            }
        }

        public void InitDbObject()
        {
            _dbStruct.Clear();
            // Reads DbInstance, so DbInstance must be assigned before this call.
            foreach (DbOpsTrainKitItem trainItem in DbInstance.GetChildren<DbOpsTrainKitItem>())
                AddDbObjectSocket(trainItem.GetDeviceSocketType(), trainItem);
        }

        public void UpdateDevice()
        {
            // Records that are not bus devices, and records without kit items, leave the object
            // untouched.
            if (!IsBusDevice(DbInstance))
                return;
            if (_dbStruct.Count == 0)
                return;
            _newOrder = new List<IAcadObject>();
            try
            {
                // The call order fixes the final child order: switches and breakers first, then
                // the consumer switch, sections, feeders and Other. Types not named here, such as
                // None, are not visited and keep their place ahead of the reordered objects.
                UpdateDevice(OpsBusSocketType.SwitcherSwitch);
                UpdateDevice(OpsBusSocketType.CircuitBreaker);
                UpdateDevice(OpsBusSocketType.AutomaticTransferSwitch);
                UpdateDevice(OpsBusSocketType.ReverseAutomaticTransferDevice);

                UpdateDevice(OpsBusSocketType.ConsumerSwitch);

                UpdateDevice(OpsBusSocketType.ConsumerSection);
                UpdateDevice(OpsBusSocketType.Fider);
                UpdateDevice(OpsBusSocketType.SwitcherSection);
                UpdateDevice(OpsBusSocketType.Other);

                SortBus();
            }
            finally
            {
                _newOrder = null;
            }
        }

        /// <summary>
        /// Pairs the objects and kit items of one type by position, and relies on _newOrder, which
        /// only the parameterless overload sets. Example: 3 objects and 2 items copy data into the
        /// first two objects and delete the third; 1 object and 3 items copy into that object and
        /// create slots for items 2 and 3.
        /// </summary>
        public void UpdateDevice(OpsBusSocketType sType)
        {
            _dbStruct.TryGetValue(sType, out var trainItem);
            _objStruct.TryGetValue(sType, out var socketItem);
            // Permanent sockets are removed from the dictionary list itself, so they are never
            // paired, deleted or reordered.
            if (socketItem != null && socketItem.Count != 0)
                socketItem.RemoveAll(acadObject =>
                    acadObject is IOpsSlotSocket socket && socket.IsPermanent);

            if (trainItem == null)
                trainItem = new List<DbOpsTrainKitItem>();
            if (socketItem == null)
                socketItem = new List<IAcadObject>();
            if (socketItem.Count == trainItem.Count)
            {
                for (int i = 0; i < socketItem.Count; i++)
                {
                    CopyDataFromDb(trainItem[i], socketItem[i]);
                    _newOrder.Add(socketItem[i]);
                }
            }
            else if (socketItem.Count > trainItem.Count)
            {
                for (int i = 0; i < trainItem.Count; i++)
                {
                    CopyDataFromDb(trainItem[i], socketItem[i]);
                    _newOrder.Add(socketItem[i]);
                }
                // Surplus objects are deleted and left out of _newOrder.
                for (int i = trainItem.Count; i < socketItem.Count; i++)
                    socketItem[i].Delete();
            }
            else if (socketItem.Count < trainItem.Count)
            {
                for (int i = 0; i < socketItem.Count; i++)
                {
                    CopyDataFromDb(trainItem[i], socketItem[i]);
                    _newOrder.Add(socketItem[i]);
                }
                List<DbOpsTrainKitItem> newTrain = new List<DbOpsTrainKitItem>();
                for (int i = socketItem.Count; i < trainItem.Count; i++)
                    newTrain.Add(trainItem[i]);
                // Created slots follow the reused objects in _newOrder, in kit item order.
                List<IAcadObject> newSlots = DeviceCreator.CreateOpsDeviceSlots(Instance, newTrain);
                _newOrder.AddRange(newSlots);
            }
        }

        public IAcadObject Instance { get; }
        public DbContactTrainProvider DbInstance { get; set; }

        private void SortBus()
        {
            // Removing and then re-adding moves every object in _newOrder to the end of
            // ContentList in that order, while unlisted objects keep their order ahead of them.
            // Example: content [A, B, C] with _newOrder [C, A] becomes [B, C, A].
            foreach (IAcadObject acadObject in _newOrder)
                Instance.ContentList.Remove(acadObject);
            foreach (IAcadObject acadObject in _newOrder)
                Instance.ContentList.Add(acadObject);
            Instance.OnObjectStructChanged();
        }

        private void CopyDataFromDb(DbOpsTrainKitItem trainItem, IAcadObject obj)
        {
            // Slot sockets take the kit item's db id and text, and take its slot parameters only
            // if none were set from the database yet; feeders and sections only take the train
            // name as their title.
            if (obj is IOpsSlotSocket slot)
            {
                slot.DbId = trainItem.DbSlotSocket.DbId;
                slot.TitleName = trainItem.Text;
                if (!slot.HasSettedValueFromDb)
                    slot.SetSlotSocketParameters(trainItem.DbSlotSocket);
            }

            if (obj is CaeFider fider)
                fider.TitleName = trainItem.TrainName;
            if (obj is ElSwitchSection switcherSection)
                switcherSection.TitleName = trainItem.TrainName;
            if (obj is CaeConsumerSection consumerSection)
                consumerSection.TitleName = trainItem.TrainName;
        }

        private void AddObjectSocket(OpsBusSocketType sType, IAcadObject socket)
        {
            if (!_objStruct.ContainsKey(sType))
                _objStruct.Add(sType, new List<IAcadObject>());
            _objStruct[sType].Add(socket);
        }

        private void AddDbObjectSocket(OpsBusSocketType sType, DbOpsTrainKitItem socket)
        {
            if (!_dbStruct.ContainsKey(sType))
                _dbStruct.Add(sType, new List<DbOpsTrainKitItem>());
            _dbStruct[sType].Add(socket);
        }

        /// <summary>
        /// For each type, finds the last object that is a port with at least one slave. Every
        /// object from the start of the list up to and including that port must claim its own kit
        /// item of the same type; types without such a port are not checked. Example: objects [P1,
        /// P2 connected, P3] need two matching items, and P3 is not checked.
        /// </summary>
        internal bool IsDeviceSuitable()
        {
            foreach (OpsBusSocketType key in _objStruct.Keys)
            {
                IAcadObject lastObjVal = _objStruct[key]
                    .LastOrDefault(objVal => objVal is IPort IPort && IPort.Slaves?.Count > 0);
                if (lastObjVal != null)
                {
                    foreach (IAcadObject objVal in _objStruct[key])
                    {
                        if (GetOpsTrainSocket(objVal, key) == null)
                            return false;
                        if (lastObjVal == objVal)
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first kit item of the type that fits the object and removes it from
        /// _dbStruct, so two objects cannot share one item. Feeders and sections take the first
        /// item whatever it is, sockets need IsSuitableSlotSocketLink to pass, and any other object
        /// gets null.
        /// </summary>
        private DbOpsTrainKitItem GetOpsTrainSocket(IAcadObject objVal, OpsBusSocketType key)
        {
            if (!_dbStruct.TryGetValue(key, out var socket))
                return null;
            DbOpsTrainKitItem val = null;
            foreach (DbOpsTrainKitItem kitItem in socket)
            {
                if (objVal is IOpsSlotSocket device)
                {
                    if(!IsSuitableSlotSocketLink(kitItem,device))
                        continue;
                    val = kitItem;
                    break;
                }
                if (objVal is CaeFider)
                {
                    val = kitItem;
                    break;
                }
                if (objVal is ElSwitchSection)
                {
                    val = kitItem;
                    break;
                }
                if (objVal is CaeConsumerSection)
                {
                    val = kitItem;
                    break;
                }
            }
            if (val != null)
                socket.Remove(val);
            return val;
        }

        /// <summary>
        /// Link type and address type must be equal, and each device type of the socket must match
        /// an entry of the slot's list by DbId. The matched entry is removed, so repeated device
        /// types need repeated entries, while extra slot entries are allowed. Example: a socket
        /// with [T1, T1] against a slot with [T1, T2] fails on the second T1.
        /// </summary>
        private bool IsSuitableSlotSocketLink(DbOpsTrainKitItem kitItem, IOpsSlotSocket device)
        {
            if (kitItem.DbSlotSocket.LinkType != device.LinkType)
                return false;
            var devListSlot = kitItem.DbSlotSocket.GetDeviceTypes();
            if (kitItem.DbSlotSocket.AddressType != device.AddressType)
                return false;
            foreach (var devListDevice in device.GetDeviceTypes())
            {
                DbOpsDeviceType findInSlot = null;
                foreach (var devSlot in devListSlot)
                {
                    // When several entries share the DbId, the last one found is the one removed.
                    if (devSlot.DbId == devListDevice.DbId)
                        findInSlot = devSlot;
                }
                if (findInSlot == null)
                    return false;
                devListSlot.Remove(findInSlot);
            }
            return true;
        }
    }
}
