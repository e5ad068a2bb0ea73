/*
 * Serializable pattern item type for video observation tables, with no members of its own.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Module.VideoObservation
{
    [ItemSerializable]
    public sealed class OpsVideoObservationTablePatternTableItem : PatternTableItem
    {
    }
}
