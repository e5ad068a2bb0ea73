/*
 * Table attribute whose constructor sets the pattern table item type, so marked tables use
 * ScsWpDicPatternTableItem.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS
{
    public class ScsWpDicTableAttribute : DocSchemaTableAttribute
    {
        public ScsWpDicTableAttribute()
        {
            PatternTableItemType = typeof(ScsWpDicPatternTableItem);
        }
    }

}
