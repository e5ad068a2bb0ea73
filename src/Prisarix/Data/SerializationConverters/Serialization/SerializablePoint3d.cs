using System;

namespace Prisarix.Data.SerializationConverters.Serialization
{
    /// <summary>
    /// A point as XmlSerializer writes it: a public parameterless constructor and settable X, Y
    /// and Z, with no dependence on the CAD geometry types.
    /// </summary>
    [Serializable]
    public sealed class Point3d
    {
        public Point3d()
        {
        }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
