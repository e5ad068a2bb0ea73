/*
 * Marks members as items through the ItemAttribute base, adding no data of its own.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.AppliedDocsList
{
    public class AppliedDocsListFieldAttribute : ItemAttribute
    {
        public AppliedDocsListFieldAttribute()
        {
        }
    }
}
