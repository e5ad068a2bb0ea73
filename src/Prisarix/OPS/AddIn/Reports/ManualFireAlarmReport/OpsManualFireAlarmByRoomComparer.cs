/*
 * Orders manual fire alarm records by their Rooms text through StringNumberCompareHelper, with
 * null records placed before any non-null record.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

internal class OpsManualFireAlarmByRoomComparer : IComparer<OpsManualFireAlarmTableRecord>
{
    /// <inheritdoc />
    public int Compare(OpsManualFireAlarmTableRecord x, OpsManualFireAlarmTableRecord y)
    {
        // The same reference, including two nulls, is equal before the null checks run.
        if (x == y) return 0;
        if (y == null) return 1;
        if (x == null) return -1;
        return StringNumberCompareHelper.Compare(x.Rooms, y.Rooms);
    }
}
