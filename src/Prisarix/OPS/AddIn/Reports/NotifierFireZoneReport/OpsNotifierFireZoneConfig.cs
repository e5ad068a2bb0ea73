/*
 * Report configuration whose one property, the sorting type, carries the column name SortingType.
 */
using Prisarix.CAE;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

internal sealed class OpsNotifierFireZoneConfig : Config
{
    [ColumnInfo(Name = "SortingType")]
    public NotifierFireZoneSorterType SortingType { get; set; }
}
