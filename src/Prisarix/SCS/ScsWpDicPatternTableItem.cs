/*
 * Serializable pattern table item that ScsWpDicTableAttribute sets as its table item type.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.SCS
{
    [ItemSerializable]
    public class ScsWpDicPatternTableItem : PatternTableItem
    {
    }
}
