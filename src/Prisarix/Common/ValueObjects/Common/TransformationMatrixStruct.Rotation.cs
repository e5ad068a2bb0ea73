using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct TransformationMatrixStruct
{
    /// <summary>
    /// Rotates the coordinate system about an axis through <paramref name="center"/>: the axes
    /// turn as in <see cref="RotateCoordinateSystem(in Vector3, Angle)"/>, and the origin turns
    /// about the center.
    /// </summary>
    [Pure]
    public TransformationMatrixStruct RotateCoordinateSystem(in Position3D center, in Vector3 axis, Angle angle)
    {
        var rotated = RotateCoordinateSystem(axis, angle);
        var translation = center + (Translation - center).Rotate(axis, angle);
        return new TransformationMatrixStruct(translation, rotated.XAxis(), rotated.YAxis(), rotated.ZAxis());
    }
}
