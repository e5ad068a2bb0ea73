/*
 * Describes a spatial element of a level by its id, number and name, a contour of points and a
 * height in millimetres.
 */
using System.Collections.Generic;
using Prisarix.Geometry.Objects;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableSpatialElement
    {
        public SerializableSpatialElement(string id, string number, string name, List<Point3D> contour,
            double heightInMm)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(number, nameof(number));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            // The height must not be negative, though zero is accepted. The contour is only
            // null-checked, so an empty list passes.
            Guard.ThrowIf.Argument.Negative(heightInMm, nameof(heightInMm));

            Id = id;
            Number = number;
            Name = name;
            Contour = contour;
            HeightInMm = heightInMm;
        }

        public string Id { get; }

        public string Number { get; }

        public string Name { get; }

        public List<Point3D> Contour { get; }

        public double HeightInMm { get; }
    }
}
