/*
 * CableDic field marker; all of its behaviour comes from ItemAttribute.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Reports
{
    public sealed class CableDicFieldAttribute : ItemAttribute
    {
    }
}
