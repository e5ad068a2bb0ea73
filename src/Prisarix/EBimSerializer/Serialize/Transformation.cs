/*
 * Holds three axis vectors, stored exactly as passed without guard calls, which Element and
 * Connector carry as their Transformation.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class Transformation
    {
        public Transformation(Vector3D axisX, Vector3D axisY, Vector3D axisZ)
        {
            AxisX = axisX;
            AxisY = axisY;
            AxisZ = axisZ;
        }

        public Vector3D AxisX { get; }

        public Vector3D AxisY { get; }

        public Vector3D AxisZ { get; }
    }
}
