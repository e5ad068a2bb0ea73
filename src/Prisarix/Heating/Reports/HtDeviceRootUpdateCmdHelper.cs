/*
 * Turns DeviceItemOnFloor nodes into report data. It collects the distinct floors, sums each
 * device's count over a chosen set of floors, and flattens the nodes into one row per device and
 * floor. Floors are compared with FloorContourEqualityComparer throughout. GetRecords also writes
 * radiator node names back into their database objects as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Project;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Geometry;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Nets.Module;
using Prisarix.Kit;
using Prisarix.Piping.Common.Module;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Heating.Reports
{
    class HtDeviceRootUpdateCmdHelper
    {
        /// <summary>
        /// Keeps floors in order of first appearance, with duplicates dropped by the comparer. For
        /// example, nodes with floors {1,2} and {2,3} give [1,2,3].
        /// </summary>
        internal static List<IBuildingModelFloorContour> GetFloors(ICollection<DeviceItemOnFloor> nodes)
        {
            var result = new List<IBuildingModelFloorContour>();
            foreach (var floors in nodes.Select(t => t.Floors))
            {
                foreach (var floor in floors)
                {
                    if (!result.Contains(floor, new FloorContourEqualityComparer()))
                    {
                        result.Add(floor);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only devices with at least one count on the given floors produce a record, and its Count
        /// is replaced by the sum over those floors. For example, counts 3 on floor 1, 2 on floor 2
        /// and 4 on floor 5 with floors {1,2} give Count 5. An empty floor set gives an empty list.
        /// </summary>
        internal static List<HtDeviceRecordBase> GetDeviceRecords(ICollection<IBuildingModelFloorContour> floors, ICollection<DeviceItemOnFloor> nodes)
        {
            var deviceRecords = new List<HtDeviceRecordBase>();
            foreach (var device in nodes)
            {
                var floorDeviceCounts = device.FloorDeviceCounts.Where(t => floors.Contains(t.FloorContour, new FloorContourEqualityComparer())).ToList();
                if (floorDeviceCounts.Any())
                {
                    var deviceRecord = device.Device.GetRecord();
                    deviceRecord.Count = 0;
                    foreach (var floorDeviceCount in floorDeviceCounts)
                    {
                        deviceRecord.Count += floorDeviceCount.DeviceCount;
                    }
                    deviceRecords.Add(deviceRecord);
                }
            }
            return deviceRecords;
        }

        /// <summary>
        /// A device without floor counts adds no rows. SetDbNames sits inside the inner loop, so a
        /// radiator node with three floor entries has its names written three times.
        /// </summary>
        internal static List<HtDeviceNodeListRecord> GetRecords(ICollection<DeviceItemOnFloor> nodes)
        {
            var result = new List<HtDeviceNodeListRecord>();
            foreach (var device in nodes)
            {
                foreach (var floorDeviceCount in device.FloorDeviceCounts)
                {
                    var radiatorNode = device.Device as HtRadiatorNodeItem;
                    if (radiatorNode != null)
                    {
                        SetDbNames(radiatorNode);
                    }
                    result.Add(new HtDeviceNodeListRecord
                    {
                        Count = floorDeviceCount.DeviceCount,
                        FloorNumber = floorDeviceCount.FloorContour.RoomFloor,
                        HtDeviceNodeName = device.Device.ProjectName,
                        BuildingIndex = floorDeviceCount.FloorContour.BuildingIndex,

                    });
                }
            }

            return result;
        }

        /// <summary>
        /// When the node has no DbObject, its first radiator is exported through the device node
        /// service and the names are written into that exported object.
        /// </summary>
        private static void SetDbNames(HtRadiatorNodeItem radiatorNode)
        {
            if (radiatorNode.DbObject != null)
            {
                SetDbNames(radiatorNode.DbObject, radiatorNode);
            }
            else
            {
                SetDbNames(CwPlatform.ResolveNotNull<IHtDeviceNodeService>().ExportRadiator(radiatorNode.Radiators.FirstOrDefault(), false, null),radiatorNode);
            }
        }

        /// <summary>
        /// Copies both names onto the database object and saves it only when it has a DataSource.
        /// </summary>
        private static void SetDbNames(DbHtDeviceNode dbObject, IHtDeviceNodeItemBase item)
        {
            dbObject.DbName = item.DbName;
            dbObject.ProjectName = item.ProjectName;
            dbObject.DataSource?.SaveObject(dbObject, dbObject.DbId, false);
        }
    }
}
