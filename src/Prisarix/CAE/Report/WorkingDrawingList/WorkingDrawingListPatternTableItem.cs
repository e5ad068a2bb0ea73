/*
 * Serializable PatternTableItem subclass with no added members, giving this report its own table
 * type.
 */
using Prisarix.CAE.Report.WorkingDrawingList;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.WorkingDrawingList
{
    [ItemSerializable]
    public class WorkingDrawingListPatternTableItem : PatternTableItem
    {
    }
}
