/*
 * Tags PenetrationTableRecord properties, each carrying its display Text key.
 */
using Prisarix.Reflection;

namespace Prisarix.CAE.Report.Penetration.Attributes;

internal sealed class PenetrationRecordFieldAttribute : ItemAttribute
{
}
