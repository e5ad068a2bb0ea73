/*
 * Holds three rotation angles in degrees, one per axis, which the constructor takes in X, Y, Z
 * order. Any double, including negative values or values past 360, is stored without change.
 */
namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableRotationAngles
    {
        public SerializableRotationAngles (double xAxisRotationAngleInDegrees, double yAxisRotationAngleInDegrees, double zAxisRotationAngleInDegrees)
        {
            XAxisRotationAngleInDegrees = xAxisRotationAngleInDegrees;
            YAxisRotationAngleInDegrees = yAxisRotationAngleInDegrees;
            ZAxisRotationAngleInDegrees = zAxisRotationAngleInDegrees;
        }

        public double ZAxisRotationAngleInDegrees { get; }
        public double YAxisRotationAngleInDegrees { get; }
        public double XAxisRotationAngleInDegrees { get; }
    }
}
