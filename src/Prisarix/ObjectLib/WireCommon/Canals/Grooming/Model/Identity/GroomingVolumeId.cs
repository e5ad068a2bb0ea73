/*
 * Identifies a grooming volume by its owning space item plus an integer index within that space.
 */
using System;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

public sealed class GroomingVolumeId : IGroomingItemId, IEquatable<IGroomingItemId>
{
    private readonly GroomingSpaceItem _spaceItem;
    private readonly int _idInSpace;

    public GroomingVolumeId(GroomingSpaceItem spaceItem, int idInSpace)
    {
        Guard.ThrowIf.Argument.IsNull(spaceItem);

        _spaceItem = spaceItem;
        _idInSpace = idInSpace;
    }

    public bool Equals(IGroomingItemId? other)
    {
        if (this.GetType() != other?.GetType())
        {
            return false;
        }

        var id = (GroomingVolumeId)other;

        // Two volumes are equal when their indexes match and their space items report equal
        // grooming ids, even if they are different objects.
        return _idInSpace == id._idInSpace &&
               _spaceItem.GetGroomingItemId().Equals(id._spaceItem.GetGroomingItemId());
    }
}
