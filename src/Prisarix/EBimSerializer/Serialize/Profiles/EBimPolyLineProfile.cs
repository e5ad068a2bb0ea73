/*
 * Describes a profile as an ordered list of 2D points plus a color. Equality compares the points
 * one by one, in order, with their own Equals and no tolerance. The same points in another order
 * or from another starting point therefore make a different profile. GetHashCode and GetChecksum
 * both fold the points in list order.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.EBimSerializer.Serialize.Profiles
{
    [Serializable]
    public sealed class EBimPolyLineProfile : IEBimProfile, IChecksumProvider, IEquatable<EBimPolyLineProfile>
    {
        public IReadOnlyList<Position2D> PolyLine { get; }
        public Color Color { get; }

        public EBimPolyLineProfile (IReadOnlyList<Position2D> polyLine, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (polyLine, nameof (polyLine));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            PolyLine = polyLine;
            Color = color;
        }

        public bool Equals (EBimPolyLineProfile other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals (this, other))
            {
                return true;
            }
            // SequenceEqual also requires equal counts, so two empty polylines with equal colors
            // are equal.
            bool arePolyLinesEquals = PolyLine.SequenceEqual (other.PolyLine);
            return arePolyLinesEquals && Color.Equals (other.Color);
        }

        public override bool Equals (object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals (this, obj))
            {
                return true;
            }
            return obj is EBimPolyLineProfile profile && Equals (profile);
        }

        public override int GetHashCode ()
        {
            int hash = 19;
            // Starting from 19, each point folds in as (current * 31) ^ pointHash. An empty list
            // leaves 19, and the color step then gives (19 * 397) ^ colorHash, which is 7543 ^
            // colorHash.
            hash = PolyLine.Aggregate (hash, (current, shellEntity) => (current * 31) ^ shellEntity.GetHashCode ());
            hash = (hash * 397) ^ Color.GetHashCode ();
            return hash;
        }

        public int GetChecksum ()
        {
            int hash = 19;
            // For each point, the millimetre values of X and Y are combined as (xHash * 397) ^
            // yHash, then folded in with the same factor of 31.
            hash = PolyLine.Aggregate (hash, (current, shellEntity) => (current * 31) ^ ((shellEntity.X.GetValueInMm ().Value.GetPersistentHashCode () * 397) ^ shellEntity.Y.GetValueInMm ().Value.GetPersistentHashCode ()));
            hash = (hash * 397) ^ Color.GetChecksum ();
            return hash;
        }
    }
}
