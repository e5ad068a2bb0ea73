/*
 * Point location adding a position and a rotation, here typed as Angle rather than double.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitLocationPoint : IRevitLocation
    {
        Angle Rotation { get; }
        Position3D Position { get; }
    }
}
