/*
 * Snapshots the floor contour nodes of a net when constructed and lists their floor numbers.
 * GetFloor looks up the floor contour of a single object.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Piping.Common.Base;

namespace Prisarix.Piping.Common.Module
{
    public sealed class FloorContourResolver
    {
        public FloorContourResolver(IAcadNet net)
        {
            // Nodes are read once here, so floor contours added to the net later are not seen by
            // this instance.
            Floors = net.GetNodes<TbFloorContour>();
        }

        public IReadOnlyList<TbFloorContour> Floors { get; }

        public List<int> FloorsIndices()
        {
            return Floors.Select(fc => fc.RoomFloor).ToList();
        }

        public static TbFloorContour GetFloor(IAcadObject obj)
        {
            var areaObject = obj as IAreaObject;
            // Objects that do not implement IAreaObject give null.
            return areaObject != null ? areaObject.GetContour<TbFloorContour>() : null;
        }
    }
}
