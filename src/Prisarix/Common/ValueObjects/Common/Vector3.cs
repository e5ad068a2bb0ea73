/*
 * A plain 3D double vector used for axes and directions, with arithmetic, scaling into SpaceVector
 * by length types, and angle and direction tests. The length-based checks (Normalize, IsZero,
 * CosAngleTo, IsParallel, IsCodirectional) share an absolute epsilon that defaults to 1e-5, so any
 * vector shorter than that counts as zero whatever its units. Rotate applies an axis–angle
 * quaternion as a matrix with the same formula UnitQuaternion.RotateAxis uses, but without a norm
 * check.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public readonly struct Vector3 : IEquatable<Vector3>
{
    public static readonly Vector3 Zero = new(0d, 0d, 0d);
    public static readonly Vector3 XAxis = new(1.0, 0.0, 0.0);
    public static readonly Vector3 YAxis = new(0.0, 1.0, 0.0);
    public static readonly Vector3 ZAxis = new(0.0, 0.0, 1.0);
    public readonly double X;
    public readonly double Y;
    public readonly double Z;

    public Vector3(double x, double y, double z)
        => (X, Y, Z) = (x, y, z);

    public static Vector3 operator -(in Vector3 left, in Vector3 right)
        => new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

    public static Vector3 operator -(in Vector3 vector)
        => new(-vector.X, -vector.Y, -vector.Z);

    public static Vector3 operator +(in Vector3 left, in Vector3 right)
        => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

    public static Vector3 operator *(in Vector3 vector, double scalar)
        => new(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);

    public static Vector3 operator *(double scalar, in Vector3 vector)
        => new(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);

    public static Vector3 operator /(in Vector3 vector, double scalar)
        => new(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);

    public static SpaceVector operator *(in Vector3 vector, Distance distance)
        => new(vector.X * distance, vector.Y * distance, vector.Z * distance);

    public static SpaceVector operator *(Distance distance, in Vector3 vector)
        => new(distance * vector.X, distance * vector.Y, distance * vector.Z);

    public static SpaceVector operator *(in Vector3 vector, Length length)
    {
        // Length is a reference here and is checked for null before scaling.
        Guard.ThrowIf.Argument.IsNull(length, nameof(length));
        return new SpaceVector(vector.X * length, vector.Y * length, vector.Z * length);
    }

    public static SpaceVector operator *(Length length, in Vector3 vector)
    {
        Guard.ThrowIf.Argument.IsNull(length, nameof(length));
        return new SpaceVector(length * vector.X, length * vector.Y, length * vector.Z);
    }

    public static SpaceVector operator *(in Vector3 vector, Meter meter)
        => new(vector.X * meter, vector.Y * meter, vector.Z * meter);

    public static SpaceVector operator *(Meter meter, in Vector3 vector)
        => new(meter * vector.X, meter * vector.Y, meter * vector.Z);

    [Pure]
    public double Length()
        => Math.Sqrt((X * X) + (Y * Y) + (Z * Z));

    [Pure]
    public double SquaredLength()
        => (X * X) + (Y * Y) + (Z * Z);

    [Pure]
    public Vector3 Normalize(ZeroVectorStrategy strategy, double epsilon = 1e-05)
    {
        // A near-zero length is never divided by; what comes back in that case is decided by
        // ZeroVectorHandler for the given strategy.
        var length = this.Length();
        if (length.IsZero(epsilon))
            return ZeroVectorHandler.Handle(strategy);

        var x = X / length;
        var y = Y / length;
        var z = Z / length;
        return new Vector3(x, y, z);
    }

    [Pure]
    public Vector3 Rotate(in Vector3 axis, Angle angle, double epsilon = 1e-05)
    {
        // The axis is normalized first, so its length does not scale the result. For example, (1,
        // 0, 0) rotated 90° about Z gives qw = qz ≈ 0.7071, so x = 1 − 2·qz² = 0, y = 2·qw·qz = 1
        // and z = 0.
        var halfAngle = angle * 0.5;
        var sin = Angle.Sin(halfAngle);
        var qw = Angle.Cos(halfAngle);
        var unitAxis = axis.Normalize(ZeroVectorStrategy.Throw, epsilon);
        var qx = unitAxis.X * sin;
        var qy = unitAxis.Y * sin;
        var qz = unitAxis.Z * sin;
        var x = X * (1.0 - qy * qy * 2.0 - qz * qz * 2.0) + Y * (qx * qy * 2.0 - qw * qz * 2.0)
            + Z * (qx * qz * 2.0 + qw * qy * 2.0);
        var y = X * (qx * qy * 2.0 + qw * qz * 2.0) + Y * (1.0 - qx * qx * 2.0 - qz * qz * 2.0)
            + Z * (qy * qz * 2.0 - qw * qx * 2.0);
        var z = X * (qx * qz * 2.0 - qw * qy * 2.0) + Y * (qy * qz * 2.0 + qw * qx * 2.0)
            + Z * (1.0 - qx * qx * 2.0 - qy * qy * 2.0);
        return new Vector3(x, y, z);
    }

    [Pure]
    public Vector3 CrossProduct(in Vector3 vector)
    {
        var x = (Y * vector.Z) - (Z * vector.Y);
        var y = (Z * vector.X) - (X * vector.Z);
        var z = (X * vector.Y) - (Y * vector.X);
        return new Vector3(x, y, z);
    }

    [Pure]
    public double DotProduct(in Vector3 vector)
        => (X * vector.X) + (Y * vector.Y) + (vector.Z * Z);

    [Pure]
    public Meter DotProduct(in SpaceVector vector)
        => (X * vector.X) + (Y * vector.Y) + (Z * vector.Z);

    [Pure]
    public bool IsZero(double epsilon = 1e-05)
        => this.Length().IsZero(epsilon);

    [Pure]
    public Angle SignedAngleTo(in Vector3 other, double epsilon = 1e-05)
    {
        var angle = AngleTo(other, epsilon);
        // At 0 or π the cross product is near zero and gives no usable sign, so the unsigned angle
        // is returned as it is.
        if (angle.Equals(Angle.Pi, Angle.Epsilon) || angle.Equals(Angle.Zero, Angle.Epsilon))
            return angle;

        // The sign is that of the cross product's component sum, that is, its dot product with (1,
        // 1, 1). For example, X to Y gives (0, 0, 1) and so +90°, while Y to X gives −90°.
        var vector3 = CrossProduct(other);
        return (double)Math.Sign(vector3.X + vector3.Y + vector3.Z) * angle;
    }

    [Pure]
    public Angle AngleTo(in Vector3 other, double epsilon = 1e-05)
        => Angle.Acos(CosAngleTo(other, epsilon));

    [Pure]
    public double CosAngleTo(in Vector3 other, double epsilon = 1e-05)
    {
        var length = this.Length();
        var otherLength = other.Length();
        // A near-zero vector has no direction, and returning 1 makes AngleTo report zero.
        if (length.IsZero(epsilon) || otherLength.IsZero(epsilon))
            return 1.0;

        // Clamping keeps rounding results just beyond ±1 inside the domain of Acos.
        return Math.Clamp(DotProduct(other) / (length * otherLength), -1.0, 1.0);
    }

    /// <summary>
    /// Needs both vectors non-zero, a near-zero cross product and a positive dot product. The
    /// epsilon on the cross product is absolute, so it scales with both lengths. The dot test rules
    /// out the opposite directions that IsParallel accepts.
    /// </summary>
    [Pure]
    public bool IsCodirectional(in Vector3 other, double epsilon = 1e-05)
        => !IsZero(epsilon)
            && !other.IsZero(epsilon)
            && CrossProduct(other).IsZero(epsilon)
            && DotProduct(other) > 0.0;

    [Pure]
    public bool IsParallel(in Vector3 other, double epsilon = 1e-05)
        => !IsZero(epsilon) && !other.IsZero(epsilon) && CrossProduct(other).IsZero(epsilon);

    public override bool Equals(object? obj)
        => obj is Vector3 other && Equals(other);

    public bool Equals(Vector3 other)
        => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override int GetHashCode()
        => (((X.GetHashCode() * 397) ^ Y.GetHashCode()) * 397) ^ Z.GetHashCode();

    public override string ToString()
        => $"{nameof(X)}: {X}; {nameof(Y)}: {Y}; {nameof(Z)}: {Z}";
}
