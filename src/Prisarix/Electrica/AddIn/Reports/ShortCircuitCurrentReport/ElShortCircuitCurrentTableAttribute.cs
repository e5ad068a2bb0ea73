/*
 * A table attribute for the report that ties the table to ElShortCircuitCurrentPatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
    public sealed class ElShortCircuitCurrentTableAttribute : DocSchemaTableAttribute
    {
        public ElShortCircuitCurrentTableAttribute()
        {
            // Records whose class carries this attribute get tables built from this pattern item
            // type.
            PatternTableItemType = typeof(ElShortCircuitCurrentPatternTableItem);
        }
    }
}
