/*
 * Supplies child items for the report tree. A lighting report row returns its LightData, and any
 * other object gets a new empty list.
 */
using System.Collections;
using System.Collections.Generic;

using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.AddIn.Reports.LightReport;

public class LightingRoomChildProvider : IChildProvider
{
    #region Implementation of IChildProvider

    public IList GetChildren(object obj)
    {
        return obj is not ElLightReportRecord record
            ? new List<object>()
            : record.LightData;
    }

    #endregion
}
