/*
 * Wraps a TransformationMatrixStruct in a sealed reference type, so a rigid frame made of three
 * axis columns and a translation can be passed as an object or as null. Every member forwards to
 * the wrapped struct. Results that come back as structs become new wrappers through the implicit
 * conversion at the end, so each operation allocates a fresh instance and the stored struct never
 * changes. Equality and hashing also forward, so a wrapper and a struct with the same values
 * compare equal and hash alike.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public sealed class TransformationMatrix : IEquatable<TransformationMatrix>, IEquatable<TransformationMatrixStruct>
{
    /// <summary>
    /// Built from the struct's Identity through the implicit conversion, so it holds zero
    /// translation and the unit X, Y and Z axes as columns.
    /// </summary>
    public static TransformationMatrix Identity = TransformationMatrixStruct.Identity;
    private readonly TransformationMatrixStruct _matrix;

    public TransformationMatrix(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
        => _matrix = new TransformationMatrixStruct(translation, xAxis, yAxis, zAxis);

    private TransformationMatrix(in Matrix3 transform, in Position3D translation)
        => _matrix = new TransformationMatrixStruct(transform, translation);

    private TransformationMatrix(in TransformationMatrixStruct matrix)
        => _matrix = matrix;

    internal Matrix3 Transform
        => _matrix.Transform;

    public Position3D Translation
        => _matrix.Translation;

    public double Determinant
        => _matrix.Determinant;

    /// <summary>
    /// Composes as <c>left ∘ right</c> (right applied first); see the struct's operator.
    /// </summary>
    public static TransformationMatrix operator *(TransformationMatrix left, TransformationMatrix right)
    {
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));
        // The struct product comes back as a struct, and the implicit conversion wraps it in a new
        // instance.
        return left._matrix * right._matrix;
    }

    /// <summary>
    /// Two nulls are equal, and one null against an instance is unequal; only when both sides are
    /// non-null are the values compared.
    /// </summary>
    public static bool operator ==(TransformationMatrix left, TransformationMatrix right)
        => !ReferenceEquals(left, null) && !ReferenceEquals(right, null) ?
            left._matrix.Equals(right._matrix) :
            ReferenceEquals(left, right);

    public static bool operator !=(TransformationMatrix left, TransformationMatrix right)
        => !(left == right);

    public bool Equals(TransformationMatrix? other)
    {
        if (ReferenceEquals(other, null))
            return false;

        return !ReferenceEquals(this, other) ? // ReSharper disable once ArrangeRedundantParentheses
            _matrix.Equals(other._matrix) : // ReSharper disable once ArrangeRedundantParentheses
            true;
    }

    public bool Equals(TransformationMatrixStruct other)
        => _matrix.Equals(other);

    // ReSharper disable once ArrangeRedundantParentheses
    public override bool Equals(object? obj)
        => ReferenceEquals(this, obj) ||
            obj is TransformationMatrixStruct struct1 && Equals(struct1) ||
            (obj is TransformationMatrix matrix && Equals(matrix));

    /// <summary>
    /// Uses the struct's hash, so a wrapper and a struct that are Equals also hash the same.
    /// </summary>
    public override int GetHashCode()
        => _matrix.GetHashCode();

    public override string ToString()
        => _matrix.ToString();

    [Pure]
    public Vector3 XAxis()
        => _matrix.XAxis();

    [Pure]
    public Vector3 YAxis()
        => _matrix.YAxis();

    [Pure]
    public Vector3 ZAxis()
        => _matrix.ZAxis();

    [Pure]
    public TransformationMatrix RotateCoordinateSystem(in Vector3 axis, Angle angle)
    {
        return _matrix.RotateCoordinateSystem(axis, angle);
    }

    [Pure]
    public TransformationMatrix RotateCoordinateSystem(in Position3D center, in Vector3 axis, Angle angle)
    {
        return _matrix.RotateCoordinateSystem(center, axis, angle);
    }

    [Pure]
    public TransformationMatrix RevertZDirectionAroundX()
    {
        return _matrix.RevertZDirectionAroundX();
    }

    [Pure]
    public TransformationMatrix Inverse()
    {
        return _matrix.Inverse();
    }

    /// <summary>
    /// Each conversion from a struct allocates a new wrapper, which is how the forwarding methods
    /// above return instances.
    /// </summary>
    public static implicit operator TransformationMatrix(in TransformationMatrixStruct matrixStruct)
        => new(matrixStruct);

    public static implicit operator TransformationMatrixStruct(TransformationMatrix matrixStruct)
    {
        Guard.ThrowIf.Argument.IsNull(matrixStruct, nameof(matrixStruct));
        return matrixStruct._matrix;
    }
}
