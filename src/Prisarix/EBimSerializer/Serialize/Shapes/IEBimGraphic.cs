/*
 * Model graphics can be moved by a vector or transformed by a matrix, each returning a graphic.
 */
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Shapes
{
    public interface IEBimGraphic : IChecksumProvider
    {
        IEBimGraphic Move(Vector3D direction);
        IEBimGraphic Transform(Matrix3d transformMatrix);
    }
}
