/*
 * Ordered pair of trace ids used as a key; XOR hashing gives (A,B) and (B,A) equal hashes.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public readonly record struct TraversalCompositeId(GlobalId FromTrace, GlobalId ToTrace)
{
    public override int GetHashCode() => FromTrace.GetHashCode() ^ ToTrace.GetHashCode();
}
