/*
 * Marks record properties with the Text caption used for a report field.
 */
using Prisarix.Reflection;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
    public sealed class ElShortCircuitCurrentFieldAttribute : ItemAttribute
    {
    }
}
