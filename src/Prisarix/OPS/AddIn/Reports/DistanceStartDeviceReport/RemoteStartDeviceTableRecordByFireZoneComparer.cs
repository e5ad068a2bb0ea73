/*
 * Orders remote start device rows by FireZoneType and then by FireZone, comparing both with
 * StringNumberCompareHelper. A null row sorts before any non-null row, and the same reference
 * compares equal.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    public sealed class RemoteStartDeviceTableRecordByFireZoneComparer : IComparer<RemoteStartDeviceTableRecord>
    {
        public int Compare(RemoteStartDeviceTableRecord x, RemoteStartDeviceTableRecord y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (ReferenceEquals(y, null))
                return 1;
            if (ReferenceEquals(x, null))
                return -1;
            var firezoneType = StringNumberCompareHelper.Compare(x.FireZoneType, y.FireZoneType);
            // FireZone decides the order only when the two types compare equal.
            return firezoneType == 0 ? StringNumberCompareHelper.Compare(x.FireZone, y.FireZone) : firezoneType;
        }
    }
}
