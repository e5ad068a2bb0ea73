/*
 * Affine transform with settable origin and basis vectors that maps vectors and positions and
 * yields inverse, product and translated transforms.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface ITransform
    {
        Position3D Origin { get; set; }
        Vector3D OfVector(Vector3D vector);
        Position3D OfPosition(Position3D position);
        ITransform Inverse();
        ITransform Multiply(ITransform transform);
        ITransform Translate(Vector3D vector);
        Vector3D BasisX { get; set; }
        Vector3D BasisY { get; set; }
        Vector3D BasisZ { get; set; }
    }
}
