/*
 * Empty ItemAttribute subclass, used only as a distinct marker type.
 */
using Prisarix.Reflection;

namespace Prisarix.CAE.Report.WorkingDrawingList;

public class WorkingDrawingListFieldAttribute : ItemAttribute
{
}
