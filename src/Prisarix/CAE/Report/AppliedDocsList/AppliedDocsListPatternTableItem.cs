/*
 * Serializable pattern table item that inherits everything from PatternTableItem unchanged.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.AppliedDocsList
{
    [ItemSerializable]
    public class AppliedDocsListPatternTableItem : PatternTableItem
    {
        public AppliedDocsListPatternTableItem()
        {
        }
    }
}
