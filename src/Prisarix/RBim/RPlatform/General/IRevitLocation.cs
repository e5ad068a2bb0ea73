/*
 * Element location that can be shifted by a vector or rotated by an Angle about a line.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitLocation
    {
        void Move(Vector3D vector);
        void Rotate(ILine line, Angle angle);
    }
}
