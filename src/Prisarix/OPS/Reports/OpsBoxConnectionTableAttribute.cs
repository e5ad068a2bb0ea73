/*
 * Table attribute that ties record classes to OpsBoxConnectionPatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
    public class OpsBoxConnectionTableAttribute : DocSchemaTableAttribute
    {
        public OpsBoxConnectionTableAttribute()
        {
            PatternTableItemType = typeof(OpsBoxConnectionPatternTableItem);
        }
    }
}
