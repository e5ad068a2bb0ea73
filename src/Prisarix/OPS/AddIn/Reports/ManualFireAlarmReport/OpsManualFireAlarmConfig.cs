/*
 * Holds the sorting type setting that the report document reads and writes through its own
 * SortingType property.
 */
using Prisarix.CAE;
using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

public sealed class OpsManualFireAlarmConfig : Config
{
    [ColumnInfo(Name = nameof(SortingType))]
    public FireZoneSorterType SortingType { get; set; }
}
