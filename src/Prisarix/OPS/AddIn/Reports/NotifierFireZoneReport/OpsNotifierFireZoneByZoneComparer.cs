/*
 * Orders fire-zone table records by their FireZone text through StringNumberCompareHelper.
 * Identical references are equal, and a null record sorts before any non-null one.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

internal sealed class OpsNotifierFireZoneByZoneComparer : IComparer<OpsNotifierFireZoneTableRecord>
{
    public int Compare(OpsNotifierFireZoneTableRecord x, OpsNotifierFireZoneTableRecord y)
    {
        if (ReferenceEquals(x, y))
            return 0;
        if (y == null)
            return 1;
        return x == null ? -1 : StringNumberCompareHelper.Compare(x.FireZone, y.FireZone);
    }
}
