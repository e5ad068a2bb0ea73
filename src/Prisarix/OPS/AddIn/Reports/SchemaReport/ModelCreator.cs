/*
 * Builds a tree of schema items from the loaded drawing net. The levels run root, building, level,
 * device, slot socket, level and then slave device. The public CreateModel loads the net and gives
 * up if it has model errors. It then fills a FloorService that indexes floor contours by sheet, so
 * devices without their own floor contour can still be placed. Devices are grouped by building
 * index in ascending order and sorted within each building by ControlDeviceComparer. They are then
 * grouped by level with the highest level first. The floor service exists only while the public
 * CreateModel runs.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport
{
    internal sealed class ModelCreator
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly IAcadCmdService _acadCmdService;
        /// <summary>
        /// Set only inside the public CreateModel and reset to null at its end. GetLevelFromObj,
        /// GetDevicesByLevel and GetBuildingDta dereference it for any device without a floor
        /// contour, so they must run inside that window.
        /// </summary>
        private FloorService _floorSrv;

        #region Constructor

        /// <summary>
        /// Both dependencies are required, and the guards reject null here so later calls need no
        /// checks.
        /// </summary>
        public ModelCreator(IAcadNetFactory netFactory, IAcadCmdService acadCmdService)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
            Guard.ThrowIf.Argument.IsNull(acadCmdService, "acadCmdService");
            _netFactory = netFactory;
            _acadCmdService = acadCmdService;
        }

        #endregion

        /// <summary>
        /// Построить модель структур управления
        /// </summary>
        public ItemComposite CreateModel()
        {
            // The net is loaded fresh on each call, so the tree reflects the drawing at call time.
            var acadNet = _netFactory.NewNet();
            acadNet.Load();
            // On model errors the repair command is queued, with a newline so it is submitted, and
            // null is returned instead of a partial tree. Callers must handle null.
            if (acadNet.ModelErrors.HasErrors)
            {
                _acadCmdService.SendStringToExecute(CommandNames.NetRepairCommand + "\n");
                return null;
            }

            // Must come after Load, because it scans the loaded net nodes for floor contours. It
            // must also come before CollectBuildings, which falls back to it.
            _floorSrv = new FloorService();
            _floorSrv.InitService(acadNet);

            var root = new ItemComposite { Text = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Схемы) };
            foreach (var pair in CollectBuildings(acadNet))
            {
                var buildingItem = new BuildingItem { BuildingIndex = pair.Key };
                root.Children.Add(buildingItem);
                // int.MinValue is the sentinel GetBuildingDta uses for a device inside no floor
                // contour, and it gets the unknown-building caption. Because buildings are
                // iterated in ascending key order, that group comes first.
                buildingItem.Text = pair.Key == int.MinValue ? LocalizationManagerExtension.GetLocalizedString(OpsAddinLocalizationDictionary.НеизвестноеЗдание_xml) : string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ЗданиеN), pair.Key);
                CreateModel(pair.Value, buildingItem);
            }

            _floorSrv = null;
            return root;
        }

        /// <summary>
        /// Fills one building node from its already sorted device list, adding one LevelItem per
        /// level in the order returned by GetDevicesByLevel. Each device is cast to IBusDevice, so
        /// a schema object of another kind would throw InvalidCastException here.
        /// </summary>
        private void CreateModel(List<IOpsSchemaObject> list, IItemComposite buildingItem)
        {
            foreach (var levelRecord in GetDevicesByLevel(list))
            {
                var levelItem = new LevelItem(levelRecord.LevelIndex);
                buildingItem.Children.Add(levelItem);

                foreach (var device in levelRecord.DeviceList)
                {
                    var devItem = new OpsObjectWrapper((IBusDevice)device);
                    BuildDevStructure(devItem, device);
                    levelItem.Children.Add(devItem);
                }
            }
        }

        /// <summary>
        /// Построить структуру используемых слотов и шлейфов контроллера
        /// </summary>
        /// <param name="treeItem">Узел к которому добавляется список</param>
        /// <param name="device">Объект соответствующий устройству</param>
        private void BuildDevStructure(IItemComposite treeItem, IAcadObject device)
        {
            var sockets = device.GetMasterSlotSockets();
            // Ranks sockets by link kind: Slot 1, WireSigal 2, WirePower 3, Module 4 and any other
            // kind 30. For example, sockets [Module, Slot, other] become [Slot, Module, other].
            sockets.InsertionSort((socket, slotSocket) =>
            {
                int socketType;
                switch (socket.LinkType)
                {
                    case OpsLinkTypeEnum.Slot:
                        socketType = 1;
                        break;
                    case OpsLinkTypeEnum.WireSigal:
                        socketType = 2;
                        break;
                    case OpsLinkTypeEnum.WirePower:
                        socketType = 3;
                        break;
                    case OpsLinkTypeEnum.Module:
                        socketType = 4;
                        break;
                    default:
                        socketType = 30;
                        break;
                }
                int slotSocketType;
                switch (slotSocket.LinkType)
                {
                    case OpsLinkTypeEnum.Slot:
                        slotSocketType = 1;
                        break;
                    case OpsLinkTypeEnum.WireSigal:
                        slotSocketType = 2;
                        break;
                    case OpsLinkTypeEnum.WirePower:
                        slotSocketType = 3;
                        break;
                    case OpsLinkTypeEnum.Module:
                        slotSocketType = 4;
                        break;
                    default:
                        slotSocketType = 30;
                        break;
                }

                return socketType.CompareTo(slotSocketType);
            });
            // Sockets with no slaves are skipped, so unused slots and loops produce no node.
            foreach (var socket in sockets)
                if (socket.Slaves.Count != 0)
                    BuildSocketItem(treeItem, socket);
        }

        /// <summary>
        /// Создать узел слота
        /// </summary>
        /// <param name="treeItem">Узел к которому добавляется список</param>
        /// <param name="socket">Слот контроллера</param>
        private void BuildSocketItem(IItemComposite treeItem, IOpsSlotSocket socket)
        {
            var socketItem = new SocketItem(socket);
            treeItem.Children.Add(socketItem);

            // получить подчиненных по слоту
            LevelItem levelItem = null;
            // A new LevelItem starts only when a slave's level differs from the previous slave's
            // level, so grouping follows consecutive runs in the returned order. Slave levels 2,
            // 2, 3, 2 give three level nodes: 2, 3, 2.
            foreach (var slaveDevice in socket.GetSlaveDevicesByNumberDeep(true))
            {
                // May be int.MinValue when neither an own contour nor a sheet contour gives a
                // floor.
                var level = GetLevelFromObj(slaveDevice);
                if (levelItem == null || levelItem.Level != level)
                {
                    levelItem = new LevelItem(level);
                    socketItem.Children.Add(levelItem);
                }

                var devItem = new OpsObjectWrapper((IBusDevice)slaveDevice);
                levelItem.Children.Add(devItem);
            }
        }

        /// <summary>
        /// Получить этаж объекта
        /// </summary>
        /// <param name="device">Объект для которого получается этаж</param>
        private int GetLevelFromObj(IAreaObject device)
        {
            // The object's own floor contour takes priority. Otherwise the first floor contour on
            // its sheet that contains its position is used. Otherwise the result is int.MinValue.
            var acadFloor = device.GetContour<IBuildingModelFloorContour>();
            if (acadFloor != null)
                return  acadFloor.RoomFloor;

            return !_floorSrv.GetFloor(device, out var level) ? int.MinValue : level;
        }

        private List<LevelRecord> GetDevicesByLevel(List<IOpsSchemaObject> list)
        {
            // Keys are kept in ascending order by SortedDictionary. Each list keeps the input
            // order, which is the ControlDeviceComparer order from CollectBuildings.
            var dicts = new SortedDictionary<int, List<IOpsSchemaObject>>();
            foreach (var device in list)
            {
                // Devices found on no floor contour are put on level 0 here, not int.MinValue as in
                // the slave lookup, so they merge with a real floor 0.
                var level = 0;
                var floor = device.GetContour<IBuildingModelFloorContour>();
                if (floor != null)
                    level = floor.RoomFloor;
                else if (_floorSrv.GetFloor(device, out var sheetLevel))
                    level = sheetLevel;

                if (!dicts.TryGetValue(level, out var devList))
                {
                    devList = new List<IOpsSchemaObject>();
                    dicts[level] = devList;
                }

                devList.Add(device);
            }

            // The reverse puts the highest level first: levels 0, 1, 3 come out as 3, 1, 0.
            var result = dicts.Select(pair => new LevelRecord(pair.Key, pair.Value)).ToList();
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Only nodes that are IOpsSchemaObject are collected. The SortedDictionary itself is
        /// returned, so callers see buildings in ascending index with the int.MinValue group first.
        /// </summary>
        private IEnumerable<KeyValuePair<int, List<IOpsSchemaObject>>> CollectBuildings(IAcadNet acadNet)
        {
            var dicts = new SortedDictionary<int, List<IOpsSchemaObject>>();
            foreach (var node in acadNet.Nodes)
                if (node is IOpsSchemaObject device)
                {
                    GetBuildingDta(device, out var buildingIndex);
                    if (!dicts.TryGetValue(buildingIndex, out var devList))
                    {
                        devList = new List<IOpsSchemaObject>();
                        dicts[buildingIndex] = devList;
                    }

                    devList.Add(device);
                }
            // Sorting happens per building after grouping, so the comparer only ever compares
            // devices of the same building.
            dicts.Values.ForEach(list => list.InsertionSort(new ControlDeviceComparer()));
            return dicts;
        }

        /// <summary>
        /// Resolves the building the same way GetLevelFromObj resolves the level: own contour
        /// first, then the sheet lookup. The -1 that FloorService.GetBuilding leaves on failure is
        /// replaced by int.MinValue.
        /// </summary>
        private void GetBuildingDta(IAreaObject device, out int buildingIndex)
        {
            var floor = device.GetContour<IBuildingModelFloorContour>();
            if (floor != null)
            {
                buildingIndex = floor.BuildingIndex;
                return;
            }

            if (!_floorSrv.GetBuilding(device, out buildingIndex))
                buildingIndex = int.MinValue;
        }

        /// <summary>
        /// Indexes floor contours by the sheet they sit on, so a device can be matched only against
        /// contours on its own sheet.
        /// </summary>
        private sealed class FloorService
        {
            /// <summary>
            /// Each list keeps contours in net node order, and that order decides which contour
            /// wins when several contain the same point.
            /// </summary>
            private readonly IDictionary<int/* Номер листа в БД*/, List<ScsFloorContour>> _floorOnPaper = new Dictionary<int, List<ScsFloorContour>>();

            public void InitService(IAcadNet net)
            {
                // Cleared first so a second initialisation does not mix in contours from an
                // earlier net.
                _floorOnPaper.Clear();
                foreach (var schemaObject in net.Nodes)
                    if (schemaObject is ScsFloorContour floorContour)
                    {
                        var paperId = ((AcadObject)floorContour).AcId.paperId;
                        if (!_floorOnPaper.TryGetValue(paperId, out List<ScsFloorContour> contours))
                        {
                            contours = new List<ScsFloorContour>();
                            _floorOnPaper.Add(paperId, contours);
                        }

                        contours.Add(floorContour);
                    }
            }

            /// <summary>
            /// Returns the floor of the first contour on the object's sheet whose outline contains
            /// the object's position. It returns false with -1 when the sheet has no contours or
            /// none contains the point. The casts require the object to be an IAcadObject and each
            /// contour to be an AcadContour.
            /// </summary>
            public bool GetFloor(IAreaObject obj, out int floorLevel)
            {
                floorLevel = -1;
                var paperId = ((IAcadObject)obj).AcId.paperId;
                if (_floorOnPaper.TryGetValue(paperId, out List<ScsFloorContour> contours))
                    foreach (var contour in contours)
                    {
                        if (!((AcadContour)contour).IsPointInside(obj.AreaPosition))
                            continue;
                        floorLevel = contour.RoomFloor;
                        return true;
                    }

                return false;
            }

            /// <summary>
            /// Uses the same lookup as GetFloor but yields the containing contour's building index.
            /// </summary>
            internal bool GetBuilding(IAreaObject device, out int buildingIndex)
            {
                buildingIndex = -1;
                var paperId = ((IAcadObject)device).AcId.paperId;
                if (_floorOnPaper.TryGetValue(paperId, out List<ScsFloorContour> contours))
                    foreach (var contour in contours)
                    {
                        if (!((AcadContour)contour).IsPointInside(device.AreaPosition))
                            continue;
                        buildingIndex = contour.BuildingIndex;
                        return true;
                    }
                return false;
            }
        }

        /// <summary>
        /// Holds the building key used for grouping, which is int.MinValue for devices whose
        /// building could not be found.
        /// </summary>
        internal sealed class BuildingItem : ItemComposite
        {
            public int BuildingIndex { get; set; }
        }

        /// <summary>
        /// Pairs one level number with the devices placed on it, in the order GetDevicesByLevel
        /// produced.
        /// </summary>
        private sealed class LevelRecord
        {
            public LevelRecord(int levelIndex, [NotNull] IEnumerable<IOpsSchemaObject> list)
            {
                LevelIndex = levelIndex;
                DeviceList = list;
            }

            public int LevelIndex { get; }
            [NotNull]
            public IEnumerable<IOpsSchemaObject> DeviceList { get; }
        }

        /// <summary>
        /// Orders devices so that a master comes before its slaves, then siblings on one master
        /// come by train number, then controllers come before other devices. Pairs that are not
        /// both IOpsDevice, or that tie on every rule, compare as equal.
        /// </summary>
        private sealed class ControlDeviceComparer : IComparer<IOpsSchemaObject>
        {
            public int Compare(IOpsSchemaObject x, IOpsSchemaObject y)
            {
                if (!(x is IOpsDevice xOps) || !(y is IOpsDevice yOps))
                    return 0;
                // ySlave means y hangs on a socket mastered by x, so x must come first and the
                // result is -1. If each is a slave of the other, neither is preferred.
                var ySlave = SlaveOf(yOps, xOps);
                var xSlave = SlaveOf(xOps, yOps);
                if (xSlave && ySlave)
                    return 0;

                if (ySlave) return -1;
                if (xSlave) return 1;

                // Reached only when neither device is a slave of the other.
                var n = IsFirst(xOps, yOps);
                if (n != 0) return n;

                var xControl = x as IOpsControlDevice;
                var yControl = y as IOpsControlDevice;
                if (xControl != null && yControl != null)
                    return 0;
                if (xControl == null && yControl == null)
                    return 0;

                // Контроллер идет до любого другого устройства
                return xControl != null ? -1 : 1;
            }


            /// <summary>
            /// Takes the first socket with a master on each device. When both masters are the same
            /// object, the result compares those sockets' train numbers. Train numbers 2 and 5 give
            /// a negative result, so x comes first; any other case gives 0.
            /// </summary>
            private static int IsFirst(IOpsDevice xOps, IOpsDevice yOps)
            {
                IAcadObject xMaster = null;
                IAcadObject yMaster = null;
                IOpsSlotSocket x = null;
                IOpsSlotSocket y = null;
                foreach (var slotSocket in xOps.GetChildren<IOpsSlotSocket>())
                    if (slotSocket.Master != null)
                    {
                        xMaster = slotSocket.Master;
                        x = slotSocket;
                        break;
                    }

                foreach (var slotSocket in yOps.GetChildren<IOpsSlotSocket>())
                    if (slotSocket.Master != null)
                    {
                        yMaster = slotSocket.Master;
                        y = slotSocket;
                        break;
                    }


                return xMaster != null && yMaster != null && xMaster == yMaster && x != null && y != null
                    ? x.TrainNumber.CompareTo(y.TrainNumber)
                    : 0;
            }

            /// <summary>
            /// True when any of the device's sockets has a master whose main owner node is the
            /// given device. The owner is compared by reference through the object cast.
            /// </summary>
            private static bool SlaveOf(IOpsDevice obj, IOpsDevice master)
            {
                foreach (var slotSocket in obj.GetChildren<IOpsSlotSocket>())
                    if (slotSocket.Master != null && (object)slotSocket.Master.MainAcadNodeOwner == master)
                        return true;
                return false;
            }
        }
    }
}
