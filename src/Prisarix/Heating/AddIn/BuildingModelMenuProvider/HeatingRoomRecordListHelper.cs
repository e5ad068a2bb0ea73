/*
 * Converts room contours into heating room records, one per room and in the same order. A null
 * list throws, and an empty list yields an empty result.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.AddIn.RoomImporter;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn.BuildingModelMenuProvider
{
    public static class HeatingRoomRecordListHelper
    {
        public static IReadOnlyList<HeatingRoomRecord> GetHeatingRoomRecordList(IReadOnlyList<RoomContour> rooms)
        {
            Guard.ThrowIf.Argument.IsNull(rooms, nameof(rooms));

            var result = new List<HeatingRoomRecord>();

            foreach (var room in rooms)
                result.Add(new HeatingRoomRecord(room));

            return result;
        }
    }
}
