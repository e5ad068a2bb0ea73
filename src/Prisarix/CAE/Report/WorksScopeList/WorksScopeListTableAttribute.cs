/*
 * Table attribute that points the pattern table type at WorksScopeListPatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.WorksScopeList;

public class WorksScopeListTableAttribute : DocSchemaTableAttribute
{
    public WorksScopeListTableAttribute()
    {
        PatternTableItemType = typeof(WorksScopeListPatternTableItem);
    }
}
