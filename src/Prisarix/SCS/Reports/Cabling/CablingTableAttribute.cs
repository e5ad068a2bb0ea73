/*
 * Table attribute for cabling records; it always sets CableDicPatternTableItem as the pattern item
 * type.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS.Reports.Cabling;

public class CablingTableAttribute : DocSchemaTableAttribute
{
    public CablingTableAttribute()
    {
        this.PatternTableItemType = typeof(CableDicPatternTableItem);
    }
}
