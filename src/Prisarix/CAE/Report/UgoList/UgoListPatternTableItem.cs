/*
 * Serializable pattern table item that adds no members to its base.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.UgoList
{
    [ItemSerializable]
    public class UgoListPatternTableItem : PatternTableItem
    {
    }
}
