/*
 * Declares an empty, sealed, serializable pattern table item type that OpsTrainTableAttribute
 * assigns as its PatternTableItemType.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public sealed class OpsTrainTablePatternTableItem: PatternTableItem
    {
    }
}
