/*
 * Table attribute that ties record classes to OpsAddressTablePatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports;

public class OpsAddressTableAttribute : DocSchemaTableAttribute
{
    public OpsAddressTableAttribute()
    {
        PatternTableItemType = typeof(OpsAddressTablePatternTableItem);
    }
}
