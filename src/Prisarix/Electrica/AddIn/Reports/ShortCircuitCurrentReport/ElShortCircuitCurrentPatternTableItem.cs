/*
 * A serializable pattern table item; ElShortCircuitCurrentTableAttribute names it as the table's
 * item type.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
    [ItemSerializable]
    public sealed class ElShortCircuitCurrentPatternTableItem : PatternTableItem
    {
    }
}
