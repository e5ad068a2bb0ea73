/*
 * Declares an empty serializable pattern table item type that OpsTableCablingTableAttribute
 * assigns as its PatternTableItemType.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public class OpsTableCablingPatternTableItem: PatternTableItem
    { 
    }
}
