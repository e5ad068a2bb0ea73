/*
 * Table schema attribute that sets its pattern table item type to UgoListPatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.UgoList
{
    public class UgoListTableAttribute: DocSchemaTableAttribute
    {
        public UgoListTableAttribute()
        {
            PatternTableItemType = typeof (UgoListPatternTableItem);
        }
    }
}
