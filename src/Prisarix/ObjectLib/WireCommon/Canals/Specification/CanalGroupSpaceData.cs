/*
 * Holds one canal segment entry of a group: the canal, the grooming space it falls into, and its
 * length. The canal and the space are required, and the length is stored as given.
 */
using Guard;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

public sealed class CanalGroupSpaceData
{
    public IScsCanal Canal { get; }
    public GroomingSpaceItem SpaceItem { get; }
    public double SegLenInM { get; }

    public CanalGroupSpaceData(
        IScsCanal canal,
        GroomingSpaceItem spaceItem,
        double segLenInM)
    {
        ThrowIf.Argument.IsNull(spaceItem,nameof(spaceItem));
        ThrowIf.Argument.IsNull(canal,nameof(canal));
        
        Canal = canal;
        SpaceItem = spaceItem;
        SegLenInM = segLenInM;
    }
}
