/*
 * Represents a rigid placement as a 3×3 matrix whose columns are the X, Y and Z axes, plus a
 * Position3D translation, and applies it to positions, direction vectors and other transforms.
 * Positions get the matrix product plus the translation, computed in meters. Vector3 and
 * SpaceVector get only the matrix product, so directions are turned but not moved. Composition,
 * the inverse and the axis operations all build new values, because the struct is readonly.
 */
using System;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public readonly partial struct TransformationMatrixStruct : IEquatable<TransformationMatrixStruct>, IEquatable<TransformationMatrix>
{
    public static TransformationMatrixStruct Identity =
        new(Position3D.Zero, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

    private const int Dimension = 3;

    internal Matrix3 Transform { get; }

    public TransformationMatrixStruct(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis,
        in Vector3 zAxis)
    {
        // Each axis becomes a column, so XAxis, YAxis and ZAxis read back exactly what was passed
        // in.
        Transform = Matrix3.FromColumns(xAxis, yAxis, zAxis);
        Translation = translation;
    }

    internal TransformationMatrixStruct(in Matrix3 transform, in Position3D translation)
    {
        Transform = transform;
        Translation = translation;
    }

    public Position3D Translation { get; }

    public double Determinant
        => Transform.Determinant();

    public static Position3D operator *(in Position3D position, in TransformationMatrixStruct matrix)
    {
        // An exact match with Identity skips the meter round trip and returns the input unchanged.
        if (matrix.Equals(Identity)) return position;

        var transform = matrix.Transform;
        var translation = matrix.Translation;
        var x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
        var y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        var z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);
        var translationZ = ValueObjectsAccess.Meter.ValueInMeter(translation.Z);
        var translationY = ValueObjectsAccess.Meter.ValueInMeter(translation.Y);
        var translationX = ValueObjectsAccess.Meter.ValueInMeter(translation.X);
        // Result = translation + Transform × position, with the position as a column. For example,
        // identity axes with translation X 1000 m map the point (500, 0, 0) m to (1500, 0, 0) m.
        var resultZ = translationZ + transform.E22 * z + transform.E21 * y + transform.E20 * x;
        var resultY = translationY + transform.E12 * z + transform.E11 * y + transform.E10 * x;
        var resultX = translationX + transform.E02 * z + transform.E01 * y + transform.E00 * x;
        return new Position3D(ValueObjectsAccess.Meter.FromMeter(resultX), ValueObjectsAccess.Meter.FromMeter(resultY),
            ValueObjectsAccess.Meter.FromMeter(resultZ));
    }

    public static Vector3 operator *(in Vector3 vector, in TransformationMatrixStruct matrix)
    {
        // GetData yields the entries column by column, so num1..num3 are the X axis, num4..num6
        // the Y axis and num7..num9 the Z axis. The result is X·xAxis + Y·yAxis + Z·zAxis, with no
        // translation.
        var (num1, num2, num3, num4, num5, num6, num7, num8, num9) = matrix.GetData();
        return new Vector3(num1 * vector.X + num4 * vector.Y + num7 * vector.Z,
            num2 * vector.X + num5 * vector.Y + num8 * vector.Z, num3 * vector.X + num6 * vector.Y + num9 * vector.Z);
    }

    [Pure]
    private (double, double, double, double, double, double, double, double, double) GetData()
    {
        var transform = Transform;
        return (transform.E00, transform.E10, transform.E20, transform.E01, transform.E11, transform.E21,
            transform.E02, transform.E12, transform.E22);
    }

    public static SpaceVector operator *(in SpaceVector vector, in TransformationMatrixStruct matrix)
    {
        // Same column product as for Vector3, kept in length units, so a displacement is turned
        // but never shifted by the translation.
        var (num1, num2, num3, num4, num5, num6, num7, num8, num9) = matrix.GetData();
        var meter = num1 * vector.X + num4 * vector.Y + num7 * vector.Z;
        var meter2 = num2 * vector.X + num5 * vector.Y + num8 * vector.Z;
        var meter3 = num3 * vector.X + num6 * vector.Y + num9 * vector.Z;
        return new SpaceVector(meter, meter2, meter3);
    }

    /// <summary>
    /// Composes two transforms as <c>left ∘ right</c>: <paramref name="right"/> is applied first, then
    /// <paramref name="left"/>, so <c>p * (left * right) == (p * right) * left</c>. Example: a parent at
    /// X 1000 m inverted and composed with a child at X 1500 m gives a local X of 500 m.
    /// </summary>
    public static TransformationMatrixStruct operator *(in TransformationMatrixStruct left,
        in TransformationMatrixStruct right)
        => new(left.Transform * right.Transform, right.Translation * left);

    public static bool operator ==(in TransformationMatrixStruct left, in TransformationMatrixStruct right)
        => left.Equals(right);

    public static bool operator !=(in TransformationMatrixStruct left, in TransformationMatrixStruct right)
        => !(left == right);

    public bool Equals(TransformationMatrixStruct other)
        => Translation.Equals(other.Translation) && Transform.Equals(other.Transform);

    /// <summary>
    /// Delegates to the class, which compares its wrapped struct with this one, so both directions
    /// give the same answer.
    /// </summary>
    public bool Equals(TransformationMatrix? other)
        => !ReferenceEquals(other, null) && other.Equals(this);

    // ReSharper disable once ArrangeRedundantParentheses
    public override bool Equals(object? obj)
        => obj is TransformationMatrixStruct struct1 && Equals(struct1) ||
            (obj is TransformationMatrix matrix && Equals(matrix));

    public override int GetHashCode()
        => Transform.GetHashCode() * 397 ^ Translation.GetHashCode();

    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine();
        for (var index1 = 0; index1 < Dimension; ++index1)
        {
            // The inner loop varies the first index, so each printed line lists Transform[0..2, i]
            // for one fixed second index i.
            for (var index2 = 0; index2 < Dimension; ++index2) stringBuilder.Append($"{Transform[index2, index1]} ");
            stringBuilder.AppendLine();
        }

        stringBuilder.AppendLine($"{nameof(Translation)}: {Translation}");
        return stringBuilder.ToString();
    }

    [Pure]
    public Vector3 XAxis()
        => Transform.GetFirstColumn();

    [Pure]
    public Vector3 YAxis()
        => Transform.GetSecondColumn();

    [Pure]
    public Vector3 ZAxis()
        => Transform.GetThirdColumn();

    [Pure]
    public TransformationMatrixStruct RotateCoordinateSystem(in Vector3 axis, Angle angle)
    {
        // Each axis is rotated by the same angle about the given direction while the translation
        // is kept, so the frame turns in place around its own origin.
        var vector3 = XAxis().Rotate(axis, angle);
        var vector2 = YAxis().Rotate(axis, angle);
        var vector1 = ZAxis().Rotate(axis, angle);
        return new TransformationMatrixStruct(Translation, vector3, vector2, vector1);
    }

    /// <summary>
    /// Negating Y and Z is a half turn about the frame's own X axis. The two column sign flips
    /// cancel, so the determinant, and with it the handedness, stays the same.
    /// </summary>
    [Pure]
    public TransformationMatrixStruct RevertZDirectionAroundX()
        => new(Translation, XAxis(), -YAxis(), -ZAxis());

    [Pure]
    public TransformationMatrixStruct Inverse()
    {
        // The inverse translation is −Transform⁻¹ × Translation, built from adjugate rows dotted
        // with the translation and scaled by 1/det. For example, identity axes with translation
        // (1000, 0, 0) m give det 1 and (−1000, 0, 0) m.
        var det = 1d / Transform.Determinant();
        var x = -CrossDiagonalsComposition(1, 2) * det;
        var y = CrossDiagonalsComposition(0, 2) * det;
        var z = -CrossDiagonalsComposition(0, 1) * det;
        var inverse = Transform.Inverse();
        var position = new Position3D(x, y, z);
        return new TransformationMatrixStruct(inverse, position);
    }

    /// <summary>
    /// Returns an adjugate row of Transform dotted with the translation: (1,2) gives row 0, (0,1)
    /// gives row 2, and (0,2) gives row 1 negated. The signs at the call sites turn all three into
    /// −(row · translation). Both indices must lie in 0..2.
    /// </summary>
    private Meter CrossDiagonalsComposition(int firstColumn, int secondColumn)
    {
        Guard.ThrowIf.Precondition.Failed(firstColumn >= 0 && firstColumn < Dimension,
            "Illegal row number {0}.", firstColumn);
        Guard.ThrowIf.Precondition.Failed(secondColumn >= 0 && secondColumn < Dimension,
            "Illegal row number {0}.", secondColumn);

        var meter1 = Translation.X;
        var meter2 = Translation.Y;
        var meter3 = Translation.Z;
        return Transform[0, firstColumn] * Transform[1, secondColumn] * meter3 +
            Transform[0, secondColumn] * Transform[2, firstColumn] * meter2 +
            Transform[1, firstColumn] * Transform[2, secondColumn] * meter1 -
            Transform[1, secondColumn] * Transform[2, firstColumn] * meter1 -
            Transform[0, secondColumn] * Transform[1, firstColumn] * meter3 -
            Transform[0, firstColumn] * Transform[2, secondColumn] * meter2;
    }
}
