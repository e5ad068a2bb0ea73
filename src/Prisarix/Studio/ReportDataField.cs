/*
 * Pairs a reflected property with an integer position, as one report column.
 */
using System.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
    public class ReportDataField : Item
    {
        public int Order { get; set; }
        public PropertyInfo Property { get; set; }
    }
}
