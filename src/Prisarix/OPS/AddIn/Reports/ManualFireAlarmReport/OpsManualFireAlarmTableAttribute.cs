/*
 * Marks record classes as manual fire alarm tables and links each such table to the report's
 * pattern table item type.
 */
using Prisarix.Acad.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

public sealed class OpsManualFireAlarmTableAttribute : DocSchemaTableAttribute
{
    public OpsManualFireAlarmTableAttribute()
    {
        PatternTableItemType = typeof(OpsManualFireAlarmPatternTableItem);
    }
}
