/*
 * Marks box-connection record properties as report fields.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Reports
{
    public class OpsBoxConnectionTableFieldAttribute : ItemAttribute
    {
    }
}
