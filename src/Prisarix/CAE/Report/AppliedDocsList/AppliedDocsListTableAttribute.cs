/*
 * Schema table attribute whose constructor sets AppliedDocsListPatternTableItem as the pattern
 * table item type.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.AppliedDocsList
{
    public class AppliedDocsListTableAttribute : DocSchemaTableAttribute
    {
        public AppliedDocsListTableAttribute()
        {
            PatternTableItemType = typeof(AppliedDocsListPatternTableItem);
        }
    }
}
