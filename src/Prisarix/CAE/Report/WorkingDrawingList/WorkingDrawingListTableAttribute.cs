/*
 * Table attribute that, on construction, sets the pattern table item type to
 * WorkingDrawingListPatternTableItem.
 */
using Prisarix.CAE.Report.WorkingDrawingList;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.WorkingDrawingList;

public class WorkingDrawingListTableAttribute : DocSchemaTableAttribute
{
    public WorkingDrawingListTableAttribute()
    {
        PatternTableItemType = typeof(WorkingDrawingListPatternTableItem);
    }
}
