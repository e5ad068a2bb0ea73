/*
 * Converts a Position3D into a Point3D by reading each of its X, Y and Z components in
 * millimetres, after the guard check on the argument.
 */
namespace Prisarix.RbimExchange.Export.Extensions
{
    using Geometry.Objects;

    using Guard;

    internal static class Position3DExtensions
    {
        public static Point3D ToPointInMm(this Position3D position3D)
        {
            ThrowIf.Argument.IsNull(position3D, nameof(position3D));
            return new Point3D(position3D.X.GetValueInMm().Value, position3D.Y.GetValueInMm().Value, position3D.Z.GetValueInMm().Value);
        }
    }
}
