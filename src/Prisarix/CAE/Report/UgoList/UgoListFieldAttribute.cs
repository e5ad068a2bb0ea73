/*
 * Empty ItemAttribute subclass, used only as a distinct marker type.
 */
using Prisarix.CAE.Report.UgoList;
using Prisarix.Reflection;

namespace Prisarix.CAE.Report.UgoList;

public class UgoListFieldAttribute : ItemAttribute
{
}
