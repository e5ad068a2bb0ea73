/*
 * Sorts the nodes of a net into a building → floor → room hierarchy for a report. BuildData splits
 * the nodes into plain devices, room contours and floor contours. Each room contour then claims
 * the devices inside its area, and after that the floor contours claim what is left.
 * GetInnerObjects removes every claimed device from the shared list, so each device lands in at
 * most one place, and rooms take precedence. Devices no contour claims go to WithoutAreaContour.
 * Buildings and floors are sorted dictionaries keyed by index, so reading them goes in ascending
 * index order.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Studio;

namespace Prisarix.OPS.Reports.GuardAnnuciatorReport
{
    #region Расчет для Ведомости по зданиям/этажам/помещениям
    /// <summary>
    /// Реализует расчет заполнения для Ведомости по зданиям/этажам/помещениям
    /// </summary>
    public sealed class BuildingsEquipmentUtil
    {
        /// <summary>
        /// Напольное оборудование для последующего расчета кабелей
        /// Ключ: Индекс Здания
        /// </summary>
        public IDictionary<int, BuildingData> Buildings { get; set; } = new SortedDictionary<int,BuildingData>();
        
        /// <summary>
        /// Буфер для объектов без контуров
        /// </summary>
        public List<IAcadObject> WithoutAreaContour { get; } = new List<IAcadObject>();

        /// <summary>
        /// Создает коллекцию содержимого для ведомости
        /// </summary>
        public void BuildData(IAcadNet net)
        {
            // Both outputs are cleared, so a second call rebuilds the data instead of appending to
            // it.
            Buildings.Clear();
            WithoutAreaContour.Clear();
            var nodeList = new List<IAcadNode>();
            var roomContours = new List<RoomContour>();
            var floorContours = new List<ScsFloorContour>();
            foreach (var node in net.Nodes)
            {
                // Area contours stay out of the device list, so a contour is never counted as a
                // device of another contour.
                if (node is IAcadNode && !(node is IAreaContour))
                    nodeList.Add(node as IAcadNode);
                else if (node is AcadContour)
                {
                    // Contours that are neither room nor floor contours are ignored.
                    if (node is RoomContour)
                        roomContours.Add(node as RoomContour);
                    else if (node is ScsFloorContour)
                        floorContours.Add(node as ScsFloorContour);
                }
            }
            // Rooms are sorted first. When rooms overlap, the one that comes earlier in
            // ContourComparer order takes the devices they share.
            CollectionUtills.InsertionSort(roomContours, ContourComparer.Comparison);
            // Sorted by floor index. When floor contours overlap, the lower floor index claims the
            // shared devices.
            CollectionUtills.InsertionSort(floorContours, (p1, p2) => p1.RoomFloor.CompareTo(p2.RoomFloor));
            foreach (var roomContour in roomContours)
            {
                // Created only when the first device is found. A room with no devices never
                // appears, and a building or floor is added only once a device lands in it.
                RoomData roomData = null;
                foreach (var node in GetInnerObjects(nodeList, roomContour))
                {
                    if (node == null)
                        continue;
                    // The building and floor entries are looked up by the contour's BuildingIndex
                    // and RoomFloor, so rooms on the same floor share one FloorData.
                    if (!Buildings.TryGetValue(roomContour.BuildingIndex, out var buildingData))
                    {
                        buildingData = new BuildingData { BuildingIndex = roomContour.BuildingIndex };
                        Buildings.Add(roomContour.BuildingIndex, buildingData);
                    }
                    if (!buildingData.Floors.TryGetValue(roomContour.RoomFloor, out var floorData))
                    {
                        floorData = new FloorData { FloorIndex = roomContour.RoomFloor };
                        buildingData.Floors.Add(roomContour.RoomFloor, floorData);
                    }
                    if (roomData == null)
                    {
                        roomData = new RoomData(roomContour);
                        // Within a floor, rooms keep the sorted contour order.
                        floorData.Rooms.Add(roomData);
                    }
                    roomData.RoomDevices.Add(node);
                }
            }

            // Runs after all rooms, so floor contours see only the devices no room claimed.
            // FloorObjects therefore holds devices that are on the floor but outside every room.
            foreach (var floorContour in floorContours)
            {
                foreach (var node in GetInnerObjects(nodeList, floorContour))
                {
                    if (node == null)
                        continue;
                    if (!Buildings.TryGetValue(floorContour.BuildingIndex, out var buildingData))
                    {
                        buildingData = new BuildingData { BuildingIndex = floorContour.BuildingIndex };
                        Buildings.Add(floorContour.BuildingIndex, buildingData);
                    }
                    if (!buildingData.Floors.TryGetValue(floorContour.RoomFloor, out var floorData))
                    {
                        floorData = new FloorData { FloorIndex = floorContour.RoomFloor };
                        buildingData.Floors.Add(floorContour.RoomFloor, floorData);
                    }
                    floorData.FloorObjects.Add(node);
                }
            }
            // nodeList now holds only devices outside every room and floor contour.
            foreach (var node in nodeList)
            {
                WithoutAreaContour.Add(node);
            }
        }

        /// <summary>
        /// Returns the contour's devices that are still unclaimed and removes them from nodeList.
        /// If a device appears twice in AreaObjects, it is taken once, because the second Contains
        /// check fails.
        /// </summary>
        private List<IAcadNode> GetInnerObjects(List<IAcadNode> nodeList, IAreaContour contour)
        {
            var roomDevices = new List<IAcadNode>();
            foreach(var node in contour.AreaObjects)
            {
                if (node is IAcadNode acadNode && nodeList.Contains(acadNode))
                {
                    roomDevices.Add(acadNode);
                    nodeList.Remove(acadNode);
                }
            }
            return roomDevices;
        }

        /// <summary>
        /// Works like the IAreaContour overload. Overload resolution picks it for RoomContour
        /// arguments, and it reads AreaObjects through the interface.
        /// </summary>
        private List<IAcadNode> GetInnerObjects(List<IAcadNode> nodeList, RoomContour contour)
        {
            var roomDevices = new List<IAcadNode>();
            foreach (var node in ((IAreaContour)contour).AreaObjects)
            {
                if (node is IAcadNode acadNode && nodeList.Contains(acadNode))
                {
                    roomDevices.Add(acadNode);
                    nodeList.Remove(acadNode);
                }
            }
            return roomDevices;
        }
        #region Для ведомости Охранно-пожарной сигнализации
        /// <summary>
        /// Реализует хранение Индекса Здания и связанных с ним этажей
        /// </summary>
        public sealed class BuildingData
        {
            /// <summary>
            /// Индекс Здания
            /// </summary>
            public int BuildingIndex { get; set; }

            /// <summary>
            /// Коллекция Этажей 
            /// </summary>
            public IDictionary<int, FloorData> Floors { get; } = new SortedDictionary<int, FloorData>();
        }

        /// <summary>
        /// Реализует хранение Индекса Этажа и связанных с ним помещений
        /// </summary>
        public sealed class FloorData
        {
            /// <summary>
            /// Индекс Этажа
            /// </summary>
            public int FloorIndex { get; set; }

            /// <summary>
            /// Коллекция Помещений 
            /// </summary>
            public List<RoomData> Rooms { get; } = new List<RoomData>();
            /// <summary>
            /// Коллекция объектов, расположенных на этаже
            /// </summary>
            public List<IAcadObject> FloorObjects { get; } = new List<IAcadObject>();
        }

        /// <summary>
        /// Реализует хранение Контура помещения и устройств
        /// </summary>
        public sealed class RoomData
        {
            /// <summary>
            /// Создает экземпляр
            /// </summary>
            /// <param name="roomContour">Контур помещения</param>
            public RoomData(RoomContour roomContour)
            {
                // Set only here, because the setter is private.
                RoomContour = roomContour;
            }
            /// <summary>
            /// Контур помещения
            /// </summary>
            public RoomContour RoomContour { get; private set; }

            /// <summary>
            /// Коллекция устройств, расположенных в помещении
            /// </summary>
            public List<IAcadObject> RoomDevices { get; } = new List<IAcadObject>();
        }
        #endregion
    }
    #endregion
}
