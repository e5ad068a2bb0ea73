/*
 * Table attribute that gives its tables the embedded parts pattern table item type; the record
 * class carries it.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

public sealed class AsuEmbeddedPartsTableAttribute : DocSchemaTableAttribute
{
    public AsuEmbeddedPartsTableAttribute()
    {
        PatternTableItemType = typeof(AsuEmbeddedPartsPatternTableItem);
    }
}
