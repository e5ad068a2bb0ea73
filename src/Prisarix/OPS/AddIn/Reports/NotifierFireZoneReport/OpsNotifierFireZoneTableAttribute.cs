/*
 * Schema-table attribute that ties its table to OpsNotifierFireZoneAttribute as the pattern item
 * type.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

public sealed class OpsNotifierFireZoneTableAttribute : DocSchemaTableAttribute
{
    public OpsNotifierFireZoneTableAttribute() => PatternTableItemType = typeof(OpsNotifierFireZoneAttribute);
}
