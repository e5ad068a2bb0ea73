/*
 * Derives new transforms from an existing one, either by swapping its translation while keeping
 * its axes or by keeping its translation on identity axes; each result is rebuilt through the
 * public constructor, leaving the input as it is.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

public static class TransformationMatrixStructExtensions
{
    [Pure]
    public static TransformationMatrixStruct WithoutTranslation(this in TransformationMatrixStruct matrix)
        => matrix.WithTranslation(Position3D.Zero);

    [Pure]
    public static TransformationMatrixStruct WithoutRotation(this in TransformationMatrixStruct matrix)
        => TransformationMatrixStruct.Identity.WithTranslation(matrix.Translation);

    [Pure]
    public static TransformationMatrixStruct WithTranslation(this in TransformationMatrixStruct matrix,
        in Position3D translation)
        => new(translation, matrix.XAxis(), matrix.YAxis(), matrix.ZAxis());
}
