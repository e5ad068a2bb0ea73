/*
 * Stores the three basis vectors of an orientation. Because Vector3D is a value type, none of them
 * needs a null check, and none is validated.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableRotationData
    {
        public SerializableRotationData(Vector3D basisX, Vector3D basisY, Vector3D basisZ)
        {
            BasisX = basisX;

            BasisY = basisY;

            BasisZ = basisZ;
        }

        public Vector3D BasisX { get; }

        public Vector3D BasisY { get; }

        public Vector3D BasisZ { get; }
    }
}
