/*
 * Table attribute that makes RemoteStartDevicePatternTableItem the pattern item type for tables
 * marked with it.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    public sealed class RemoteStartDeviceTableAttribute : DocSchemaTableAttribute
    {
        public RemoteStartDeviceTableAttribute()
        {
            PatternTableItemType = typeof(RemoteStartDevicePatternTableItem);
        }
    }
}
