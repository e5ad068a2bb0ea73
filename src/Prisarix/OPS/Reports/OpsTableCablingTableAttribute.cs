/*
 * Registers OpsTableCablingPatternTableItem as the pattern table item type for every table this
 * attribute marks.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
    public class OpsTableCablingTableAttribute: DocSchemaTableAttribute
    {
        public OpsTableCablingTableAttribute()
        {
            PatternTableItemType = typeof(OpsTableCablingPatternTableItem);
        }
    }
}
