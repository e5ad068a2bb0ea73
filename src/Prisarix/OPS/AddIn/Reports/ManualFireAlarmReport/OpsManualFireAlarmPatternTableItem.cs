/*
 * Serializable pattern table item type that the table attribute assigns to manual fire alarm
 * record tables.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

[ItemSerializable]
public sealed class OpsManualFireAlarmPatternTableItem : PatternTableItem
{
    public OpsManualFireAlarmPatternTableItem() { }
}
