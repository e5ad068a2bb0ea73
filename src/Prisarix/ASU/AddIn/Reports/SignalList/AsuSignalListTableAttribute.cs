using Prisarix.Studio.DocCore;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

/// <summary>
/// Ties signal list tables to their pattern table item type.
/// </summary>
public sealed class AsuSignalListTableAttribute : DocSchemaTableAttribute
{
    public AsuSignalListTableAttribute()
    {
        PatternTableItemType = typeof(AsuSignalListPatternTableItem);
    }
}
