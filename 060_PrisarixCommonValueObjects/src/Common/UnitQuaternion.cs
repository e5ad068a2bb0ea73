using System;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Rotation as a quaternion of norm 1; construction is rejected unless the norm is within 1e-5 of
/// 1.
/// </summary>
[PublicAPI]
public readonly struct UnitQuaternion : IEquatable<UnitQuaternion>
{
    public static readonly UnitQuaternion Identity = new(1d, 0.0d, 0.0d, 0.0d);
    public readonly double W;
    public readonly double X;
    public readonly double Y;
    public readonly double Z;

    /// <summary>
    /// Private, so every instance comes from Create, Identity or an operation on existing
    /// instances, all passing this norm check.
    /// </summary>
    private UnitQuaternion(double w, double x, double y, double z)
    {
        var norm = Math.Sqrt((w * w) + (x * x) + (y * y) + (z * z));
        Guard.ThrowIf.Invariant.Failed(norm.EqualsWithEpsilon(1d, 1e-05),
            $"Cannot create {nameof(UnitQuaternion)} with components ({w}, {x}, {y}, {z}): "
            + $"norm of this quaternion is {norm}");
        W = w;
        X = x;
        Y = y;
        Z = z;
    }

    [Pure]
    public static UnitQuaternion Create(TransformationMatrix matrix)
    {
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));
        var transform = matrix.Transform;
        return Create(transform);
    }

    [Pure]
    public static UnitQuaternion Create(in TransformationMatrixStruct matrix)
    {
        var transform = matrix.Transform;
        return Create(transform);
    }

    /// <summary>
    /// Uses the half angle: a quarter turn about Z gives (cos 45°, 0, 0, sin 45°) ≈ (0.7071, 0, 0,
    /// 0.7071). The axis is normalized first, so its length does not matter; a zero axis goes
    /// through the Throw strategy.
    /// </summary>
    [Pure]
    public static UnitQuaternion Create(in Vector3 rotationAxis, Angle angle)
    {
        var vector1 = rotationAxis.Normalize(ZeroVectorStrategy.Throw);
        var num1 = angle / 2d;
        var d1 = Angle.Sin(num1);
        var cos = Angle.Cos(num1);
        var num2 = vector1.X * d1;
        var num3 = vector1.Y * d1;
        var d2 = vector1.Z * d1;
        return new UnitQuaternion(cos, num2, num3, d2);
    }

    /// <summary>
    /// The conjugate is the inverse only because the norm is 1.
    /// </summary>
    [Pure]
    public UnitQuaternion Inverse()
        => new(W, -X, -Y, -Z);

    /// <summary>
    /// XAxis, YAxis and ZAxis are the columns of the rotation matrix; Identity gives the unit axes.
    /// </summary>
    [Pure]
    public Vector3 XAxis()
        => new(1.0 - 2.0 * (Y * Y + Z * Z), 2.0 * (X * Y + W * Z), 2.0 * (X * Z - W * Y));

    [Pure]
    public Vector3 YAxis()
        => new(2.0 * (X * Y - W * Z), 1.0 - 2.0 * (X * X + Z * Z), 2.0 * (Y * Z + W * X));

    [Pure]
    public Vector3 ZAxis()
        => new(2.0 * (X * Z + W * Y), 2.0 * (Y * Z - W * X), 1.0 - 2.0 * (X * X + Y * Y));

    /// <summary>
    /// Computes rotation · this · rotation⁻¹. W is kept and the vector part is rotated by
    /// rotation's matrix, so the turn angle stays the same and only its axis moves.
    /// </summary>
    [Pure]
    public UnitQuaternion RotateAxis(in UnitQuaternion rotation)
    {
        var num1 = rotation.X + rotation.X;
        var num2 = rotation.Y + rotation.Y;
        var num3 = rotation.Z + rotation.Z;
        var num4 = num1 * rotation.X;
        var num5 = num2 * rotation.Y;
        var num6 = num3 * rotation.Z;
        var num7 = rotation.W * num1;
        var num8 = rotation.W * num2;
        var num9 = rotation.W * num3;
        var num10 = num1 * rotation.Y;
        var num11 = num1 * rotation.Z;
        var num12 = num2 * rotation.Z;

        var num13 = X * (1.0 - num5 - num6) + Y * (num10 - num9) + Z * (num11 + num8);
        var num14 = X * (num10 + num9) + Y * (1.0 - num4 - num6) + Z * (num12 - num7);
        var num15 = X * (num11 - num8) + Y * (num12 + num7) + Z * (1.0 - num4 - num5);

        return new UnitQuaternion(W, num13, num14, num15);
    }

    /// <summary>
    /// Hamilton product, not commutative: left * right applies right first, then left.
    /// </summary>
    [Pure]
    public static UnitQuaternion operator *(in UnitQuaternion left, in UnitQuaternion right)
    {
        var num1 = (((left.W * right.W) - (left.X * right.X)) - (left.Y * right.Y)) - (left.Z * right.Z);
        var num2 = (((left.W * right.X) + (left.X * right.W)) + (left.Y * right.Z)) - (left.Z * right.Y);
        var num3 = (((left.W * right.Y) - (left.X * right.Z)) + (left.Y * right.W)) + (left.Z * right.X);
        var num4 = (((left.W * right.Z) + (left.X * right.Y)) - (left.Y * right.X)) + (left.Z * right.W);
        return new UnitQuaternion(num1, num2, num3, num4);
    }

    [Pure]
    public static bool operator ==(in UnitQuaternion left, in UnitQuaternion right)
        => left.Equals(right);

    [Pure]
    public static bool operator !=(in UnitQuaternion left, in UnitQuaternion right)
        => !(left == right);

    /// <summary>
    /// Exact comparison; q and −q describe the same rotation but are unequal.
    /// </summary>
    public bool Equals(UnitQuaternion other)
        => W.Equals(other.W) && X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override bool Equals(object? obj)
        => obj is UnitQuaternion other && Equals(other);

    public override int GetHashCode()
        => HashCode.Combine(W, X, Y, Z);

    public override string ToString()
        => $"{nameof(W)}: {W}; {nameof(X)}: {X}; {nameof(Y)}: {Y}; {nameof(Z)}: {Z}";

    /// <summary>
    /// Branches on the trace, then on the largest diagonal element, so the divisor is never built
    /// from the smallest term; this keeps rounding low near half turns. The matrix must be a proper
    /// rotation or the unit-norm check in the constructor fails.
    /// </summary>
    [Pure]
    private static UnitQuaternion Create(in Matrix3 transform)
    {
        var num1 = transform.E00 + transform.E11 + transform.E22;
        double num2, num3, num4, num5;
        if (num1 > 0.0)
        {
            // Example: the identity has trace 3, so num6 = 0.25, W = 1 and X, Y, Z = 0.
            var num6 = 0.5 / Math.Sqrt(num1 + 1.0);
            num2 = 0.25 / num6;
            num3 = (transform.E21 - transform.E12) * num6;
            num4 = (transform.E02 - transform.E20) * num6;
            num5 = (transform.E10 - transform.E01) * num6;
        }
        else if (transform.E00 > transform.E11 && transform.E00 > transform.E22)
        {
            var num7 = 2.0 * Math.Sqrt(1.0 + transform.E00 - transform.E11 - transform.E22);
            num2 = (transform.E21 - transform.E12) / num7;
            num3 = 0.25 * num7;
            num4 = (transform.E01 + transform.E10) / num7;
            num5 = (transform.E02 + transform.E20) / num7;
        }
        else if (transform.E11 > transform.E22)
        {
            var num8 = 2.0 * Math.Sqrt(1.0 + transform.E11 - transform.E00 - transform.E22);
            num2 = (transform.E02 - transform.E20) / num8;
            num3 = (transform.E01 + transform.E10) / num8;
            num4 = 0.25 * num8;
            num5 = (transform.E12 + transform.E21) / num8;
        }
        else
        {
            var num9 = 2.0 * Math.Sqrt(1.0 + transform.E22 - transform.E00 - transform.E11);
            num2 = (transform.E10 - transform.E01) / num9;
            num3 = (transform.E02 + transform.E20) / num9;
            num4 = (transform.E12 + transform.E21) / num9;
            num5 = 0.25 * num9;
        }

        return new UnitQuaternion(num2, num3, num4, num5);
    }
}
