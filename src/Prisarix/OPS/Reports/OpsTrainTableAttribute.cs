/*
 * Registers OpsTrainTablePatternTableItem as the pattern table item type for tables marked with
 * this attribute, such as OpsTrainTableRecord.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
    public sealed class OpsTrainTableAttribute: DocSchemaTableAttribute
    {
        public OpsTrainTableAttribute()
        {
            PatternTableItemType = typeof(OpsTrainTablePatternTableItem);
        }
    }
}
