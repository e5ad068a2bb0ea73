/*
 * Orders remote start device rows by RoomNumber through StringNumberCompareHelper. A null row
 * sorts before any non-null row, and the same reference compares equal.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    public sealed class RemoteStartDeviceTableRecordByRoomComparer : IComparer<RemoteStartDeviceTableRecord>
    {
        public int Compare(RemoteStartDeviceTableRecord x, RemoteStartDeviceTableRecord y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (ReferenceEquals(y, null))
                return 1;
            if (ReferenceEquals(x, null))
                return -1;
            return StringNumberCompareHelper.Compare(x.RoomNumber, y.RoomNumber);
        }
    }
}
