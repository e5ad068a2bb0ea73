/*
 * Serves as a value key for an ordered list of part indices, which GraphicNameIdGenerator uses as
 * its dictionary key. Two instances are equal when their lists hold the same values in the same
 * order, so [1,2] and [2,1] differ. The caller's list is kept by reference, so it must not change
 * while an instance serves as a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    public sealed class GraphicParts: IEquatable<GraphicParts>
    {
        private readonly IReadOnlyList<int> _partsIndices;
        
        public GraphicParts(IReadOnlyList<int> partsIndices)
        {
            Guard.ThrowIf.Argument.IsNull(partsIndices, nameof(partsIndices));
            _partsIndices = partsIndices;
        }
        
        public bool Equals(GraphicParts other)
        {
            if (other == null)
            {
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            return _partsIndices.SequenceEqual(other._partsIndices);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            
            return obj is GraphicParts graphicParts && Equals(graphicParts);
        }

        public override int GetHashCode()
        {
            // The hash is a polynomial over the values in order: [1,2] gives (0*31+1)*31+2 = 33,
            // and an empty list hashes to 0.
            return _partsIndices.Aggregate(0, (current, id) => (current * 31) + id.GetHashCode());
        }
    }
}
