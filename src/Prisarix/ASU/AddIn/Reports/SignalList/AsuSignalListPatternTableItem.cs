/*
 * Pattern table item type that the signal list table attribute assigns to its tables.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[ItemSerializable]
public sealed class AsuSignalListPatternTableItem : PatternTableItem
{
    public AsuSignalListPatternTableItem()
    {
    }
}
