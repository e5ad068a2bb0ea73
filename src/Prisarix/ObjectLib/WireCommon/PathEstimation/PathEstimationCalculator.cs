/*
 * Estimates cable length between two area objects in one building without routing along real
 * traces. Objects on the same floor contour get a plan distance plus vertical runs between each
 * object's height and its room or floor height. Objects on different floors are routed through a
 * multi-part vertical structure that spans both floors. The shortest such route is kept, and the
 * height gap between the floors is added. Results are BusSegmentItem values marked as estimated
 * and numbered from a counter owned by the caller.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.PathEstimation
{
    public static class PathEstimationCalculator
    {
        /// <summary>
        /// Returns null when either object lacks a building-model floor contour or the two contours
        /// belong to different buildings. Equal contour AcIds select the same-floor estimate. The
        /// counter advances only when a segment is actually created.
        /// </summary>
        public static BusSegmentItem GetEstimatedPathSegment(ref int segmentCounter, string controlDeviceName, IAreaObject masterAreaObject, IAreaObject slaveAreaObject)
        {
            if (!(masterAreaObject.GetContour<IScsFloorContour>() is IBuildingModelFloorContour masterFloorContour))
            {
                return null;
            }
            if (!(slaveAreaObject.GetContour<IScsFloorContour>() is IBuildingModelFloorContour slaveFloorContour))
            {
                return null;
            }
            if (masterFloorContour.BuildingIndex != slaveFloorContour.BuildingIndex)
            {
                return null;
            }

            return masterFloorContour.AcId.CompareTo(slaveFloorContour.AcId) == 0
                ? GetPathSegmentEstimation(masterAreaObject, slaveAreaObject, ref segmentCounter, controlDeviceName)
                : GetPathSegmentDifferentLevelEstimation(masterAreaObject, slaveAreaObject, ref segmentCounter, controlDeviceName);
        }

        private static BusSegmentItem GetPathSegmentEstimation(IAreaObject masterObj, IAreaObject  slaveObj,ref int segCounter, string controlDeviceName)
        {
            var result = new BusSegmentItem(masterObj.Net, segCounter++, controlDeviceName)
            {
                TraceRoutingMethod = TraceRoutingMethodEnum.Estimation
            };

            var length = GetLengthWithHeight(masterObj, slaveObj, true);
            result.Length = length;
            return result;
        }

        private static double GetLengthWithHeight(IAreaObject masterObj, IAreaObject slaveObj, bool up)
        {
            // predHeight starts as NaN and is shared by both height calls, so the second call also
            // adds the change between the two objects' reference heights.
            var predHeight = double.NaN;

            var mVertCalc = GetObjHeight(masterObj, up, ref predHeight);
            var sVertCalc = GetObjHeight(slaveObj, up, ref predHeight);

            var length = GetLength(masterObj, slaveObj);

            // Example: a master at 1000 in a room 3000 high gives 2000. A slave at 500 in a room
            // 2800 high gives 2300, plus 200 for the change in room height. Plan offsets of 4000
            // and 1500 add 5500, for a total of 10000.
            return mVertCalc + sVertCalc + length;
        }

        public static BusSegmentItem GetPathSegmentDifferentLevelEstimation(IAreaObject obj1, IAreaObject obj2,
          ref int segCounter, string controlDeviceName)
        {
            double length = GetWayLength(obj1, obj2);
            // A length within epsilon of zero yields no segment and leaves the counter unchanged.
            if (length.EqualsWithEpsilon(0.0))
                return null;

            return new BusSegmentItem(obj1.Net, segCounter++, controlDeviceName)
            {
                TraceRoutingMethod = TraceRoutingMethodEnum.Estimation,
                Length = length
            };
        }

        /// <summary>
        /// The base height is the mounting height of an owning SCS vertical cable object, otherwise
        /// 0. A vertical stand overrides it by stand type: Free uses the down height, Join the up
        /// height, and other types follow the up flag.
        /// </summary>
        private static double GetObjHeight(IAreaObject mVertObj, bool up, ref double predHeight)
        {
            var res = 0.0;

            if (mVertObj.MainAcadNodeOwner is ScsVerticalCableObject scsVertCalc)
            {
                res = scsVertCalc.MountingHeightMm;
            }
            if (mVertObj is AcadVerticalStand vertStand)
            {
                switch (vertStand.StandType)
                {
                    case VerticalStandType.Free:
                        res = vertStand.DownHeight;
                        break;
                    case VerticalStandType.Join:
                        res = vertStand.UpHeight;
                        break;
                    default
                        :
                        res = up ? vertStand.UpHeight : vertStand.DownHeight;
                        break;
                }
            }

            return GetRoomDeltaH(mVertObj, res, ref predHeight);
        }

        private static double GetLength(IAreaObject mVertObj, IAreaObject sVertObj)
        {
            var length = 0.0;

            // Only objects on the same paperId get a plan distance. That distance is |dx| + |dy|,
            // so points (0,0) and (300,400) give 700 rather than 500.
            if (mVertObj.AcId.paperId != sVertObj.AcId.paperId)
                return (0.0);

            var mPoint = mVertObj.AreaPosition;
            var sPoint = sVertObj.AreaPosition;

            var dx = Math.Abs(mPoint.X - sPoint.X);
            var dy = Math.Abs(mPoint.Y - sPoint.Y);

            length += dx;
            length += dy;
            return length;
        }

        /// <summary>
        /// Uses the first room contour, or the first floor contour when there is no room contour.
        /// The result is the gap between that height and objH, plus the change from predHeight when
        /// predHeight is set. predHeight then becomes the contour height, or objH when no contour
        /// exists.
        /// </summary>
        private static double GetRoomDeltaH(IAreaObject obj, double objH, ref double predHeight)
        {
            var delta = double.NaN;
            var hRoom = double.NaN;

            foreach (RoomContour roomContour in obj.AreaContours.OfType<RoomContour>())
            {
                delta = Math.Abs(roomContour.RoomHeightMm - objH);
                hRoom = roomContour.RoomHeightMm;

                break;
            }

            if (double.IsNaN(hRoom))
            {
                foreach (IScsFloorContour floorContour in obj.AreaContours.OfType<IScsFloorContour>())
                {
                    delta = Math.Abs(floorContour.FloorHeightMm - objH);
                    hRoom = floorContour.FloorHeightMm;

                    break;
                }
            }

            var length = 0.0;

            if (!double.IsNaN(hRoom))
            {
                if (!double.IsNaN(predHeight))
                {
                    length += Math.Abs(predHeight - hRoom);
                }

                predHeight = hRoom;
            }
            else
            {
                if (!double.IsNaN(predHeight))
                {
                    length += Math.Abs(predHeight - objH);
                }

                predHeight = objH;
            }

            if (!double.IsNaN(delta))
            {
                length += delta;
            }

            return length;
        }

        private static double GetWayLength(IAreaObject areaObj1, IAreaObject areaObj2)
        {
            var areaFloorContour1 = areaObj1.GetContour<IScsFloorContour>() as IBuildingModelFloorContour;
            var areaFloorContour2 = areaObj2.GetContour<IScsFloorContour>() as IBuildingModelFloorContour;
            if (areaFloorContour1 == null || areaFloorContour2 == null ||
                areaFloorContour1.BuildingIndex != areaFloorContour2.BuildingIndex)
            {
                return 0;
            }
            var wayLength = 0.0;
            var net = areaObj1.Net;
            var building = net.ModelVerticalStructData.VerticalStructuresBuildings
                .FirstOrDefault(building => building.BuildingIndex == areaFloorContour1.BuildingIndex);
            // Candidates are the vertical structure nodes on the first object's floor. Each is
            // matched by PostName to the building's structure, which must be multi-part and have a
            // part on the second object's floor.
            var verticalStructures = net.Nodes.OfType<IVerticalStructureObject>()
                .Where(verticalStructure => verticalStructure.FloorContour != null)
                .Where(verticalStructure => areaFloorContour1.AcId.CompareTo(verticalStructure.FloorContour.AcId) == 0)
                .ToList();
            foreach (var verticalStructure in verticalStructures)
            {
                var verticalStructureObject = building?.GetVerticalStructure(verticalStructure.PostName);
                if (verticalStructureObject == null || verticalStructureObject.SinglePart)
                {
                    continue;
                }
                var verticalStructurePart = verticalStructureObject.Parts
                    .Where(part => part.FloorContour != null)
                        .FirstOrDefault(part => areaFloorContour2.AcId
                        .CompareTo(part.FloorContour.AcId) == 0);
                if (verticalStructurePart == null)
                {
                    continue;
                }
                // Each leg measures toward the other floor: when floor 1 is at or below floor 2,
                // the first leg measures up and the second down.
                var length = GetLengthWithHeight(areaObj1, verticalStructure, areaFloorContour1.RoomFloor <= areaFloorContour2.RoomFloor);
                length += GetLengthWithHeight(areaObj2, verticalStructurePart, areaFloorContour1.RoomFloor > areaFloorContour2.RoomFloor);
                // The first candidate is taken while wayLength is still 0; after that only
                // strictly shorter candidates replace it.
                if (length >= wayLength && wayLength > 0) continue;
                wayLength = length;
            }

            var floorHeightDifference = CalcFloorAbsHeightsDifference(areaFloorContour1, areaFloorContour2);

            var result = wayLength + floorHeightDifference;

            return result;
        }

        /// <summary>
        /// Gives the gap between the floors' absolute heights minus the lower floor's own height,
        /// clamped at 0. For example, floors at 0 and 6000 with a lower floor 3000 high give 3000.
        /// </summary>
        private static double CalcFloorAbsHeightsDifference(IBuildingModelFloorContour areaFloorContour1, IBuildingModelFloorContour areaFloorContour2)
        {
            double result = Math.Abs(areaFloorContour1.FloorAbsolutHeight
                                     - areaFloorContour2.FloorAbsolutHeight);
            if (areaFloorContour1.FloorAbsolutHeight <= areaFloorContour2.FloorAbsolutHeight)
            {
                result -= areaFloorContour1.FloorHeight;
            }
            else
            {
                result -= areaFloorContour2.FloorHeight;
            }

            return result > 0 ? result : 0;
        }
    }
}
