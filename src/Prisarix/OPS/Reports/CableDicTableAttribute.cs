/*
 * Schema table attribute that sets CableDicPatternTableItem as the pattern item type of the tables
 * it marks.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
    public class CableDicTableAttribute : DocSchemaTableAttribute
  {
    public CableDicTableAttribute()
    {
        PatternTableItemType = typeof(CableDicPatternTableItem);
    }
  }
}
