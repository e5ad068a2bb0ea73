/*
 * Empty ItemAttribute subclass, used only as a distinct marker type.
 */
using Prisarix.Reflection;

namespace Prisarix.CAE.Report.WorksScopeList;

public class WorksScopeListFieldAttribute : ItemAttribute
{
}
