/*
 * Marker attribute that the signal list schema uses to find its column properties.
 */
using Prisarix.Reflection;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

public sealed class AsuSignalListFieldAttribute : ItemAttribute
{
    public AsuSignalListFieldAttribute()
    {
    }
}
