/*
 * Holds a rotation as a unit quaternion, with W the scalar and X, Y, Z the vector part. It is
 * created from an axis and angle or from the rotation part of a transform, and turned back into
 * the rotated unit axes. Every value passes the private constructor, which throws if the norm
 * differs from 1 by more than 1e-5, so accumulated rounding or a scaled input surfaces there as an
 * exception. Equality is exact per component, so q and −q, which describe the same rotation,
 * compare unequal.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public readonly struct UnitQuaternion : IEquatable<UnitQuaternion>
{
    public static readonly UnitQuaternion Identity = new(1d, 0.0d, 0.0d, 0.0d);
    public readonly double W;
    public readonly double X;
    public readonly double Y;
    public readonly double Z;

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
        return Create(matrix.Transform);
    }

    [Pure]
    public static UnitQuaternion Create(in TransformationMatrixStruct matrix)
    {
        return Create(matrix.Transform);
    }

    [Pure]
    public static UnitQuaternion Create(in Vector3 rotationAxis, Angle angle)
    {
        // A near-zero axis is handled with the Throw strategy; otherwise only the axis direction
        // counts. For example, the Z axis and 90° give a half angle of 45°, so W = Z ≈ 0.7071 and
        // X = Y = 0.
        var unitAxis = rotationAxis.Normalize(ZeroVectorStrategy.Throw);
        var halfAngle = angle / 2d;
        var sin = Angle.Sin(halfAngle);
        var cos = Angle.Cos(halfAngle);
        var x = unitAxis.X * sin;
        var y = unitAxis.Y * sin;
        var z = unitAxis.Z * sin;
        return new UnitQuaternion(cos, x, y, z);
    }

    /// <summary>
    /// For a unit quaternion the conjugate is the inverse, so negating the vector part undoes the
    /// rotation and keeps the norm.
    /// </summary>
    [Pure]
    public UnitQuaternion Inverse()
        => new(W, -X, -Y, -Z);

    /// <summary>
    /// The first column of the rotation matrix, that is, where the unit X axis ends up; for
    /// example, 90° about Z gives (0, 1, 0).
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
    /// Rotates this quaternion's vector part by the matrix of rotation and keeps W. This yields
    /// rotation · this · rotation⁻¹, the same turn angle about the rotated axis.
    /// </summary>
    [Pure]
    public UnitQuaternion RotateAxis(in UnitQuaternion rotation)
    {
        var x2 = rotation.X + rotation.X;
        var y2 = rotation.Y + rotation.Y;
        var z2 = rotation.Z + rotation.Z;
        var xx2 = x2 * rotation.X;
        var yy2 = y2 * rotation.Y;
        var zz2 = z2 * rotation.Z;
        var wx2 = rotation.W * x2;
        var wy2 = rotation.W * y2;
        var wz2 = rotation.W * z2;
        var xy2 = x2 * rotation.Y;
        var xz2 = x2 * rotation.Z;
        var yz2 = y2 * rotation.Z;

        var rotatedX = X * (1.0 - yy2 - zz2) + Y * (xy2 - wz2) + Z * (xz2 + wy2);
        var rotatedY = X * (xy2 + wz2) + Y * (1.0 - xx2 - zz2) + Z * (yz2 - wx2);
        var rotatedZ = X * (xz2 - wy2) + Y * (yz2 + wx2) + Z * (1.0 - xx2 - yy2);

        return new UnitQuaternion(W, rotatedX, rotatedY, rotatedZ);
    }

    /// <summary>
    /// Hamilton product; as a rotation, right acts first and left second.
    /// </summary>
    [Pure]
    public static UnitQuaternion operator *(in UnitQuaternion left, in UnitQuaternion right)
    {
        var w = (((left.W * right.W) - (left.X * right.X)) - (left.Y * right.Y)) - (left.Z * right.Z);
        var x = (((left.W * right.X) + (left.X * right.W)) + (left.Y * right.Z)) - (left.Z * right.Y);
        var y = (((left.W * right.Y) - (left.X * right.Z)) + (left.Y * right.W)) + (left.Z * right.X);
        var z = (((left.W * right.Z) + (left.X * right.Y)) - (left.Y * right.X)) + (left.Z * right.W);
        return new UnitQuaternion(w, x, y, z);
    }

    [Pure]
    public static bool operator ==(in UnitQuaternion left, in UnitQuaternion right)
        => left.Equals(right);

    [Pure]
    public static bool operator !=(in UnitQuaternion left, in UnitQuaternion right)
        => !(left == right);

    public bool Equals(UnitQuaternion other)
        => W.Equals(other.W) && X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override bool Equals(object? obj)
        => obj is UnitQuaternion other && Equals(other);

    public override int GetHashCode()
        => HashCode.Combine(W, X, Y, Z);

    public override string ToString()
        => $"{nameof(W)}: {W}; {nameof(X)}: {X}; {nameof(Y)}: {Y}; {nameof(Z)}: {Z}";

    /// <summary>
    /// Reads the rotation from the matrix using the trace while it is positive, and otherwise the
    /// largest diagonal entry, so the square root stays well above zero and the divisions stay
    /// accurate. The result passes only if its norm lies within 1e-5 of 1, which a scaled matrix
    /// such as 2 × identity fails.
    /// </summary>
    [Pure]
    private static UnitQuaternion Create(in Matrix3 transform)
    {
        var trace = transform.E00 + transform.E11 + transform.E22;
        double w, x, y, z;
        if (trace > 0.0)
        {
            // Example: the identity has trace 3, so scale = 0.25, W = 1 and X, Y, Z = 0.
            var scale = 0.5 / Math.Sqrt(trace + 1.0);
            w = 0.25 / scale;
            x = (transform.E21 - transform.E12) * scale;
            y = (transform.E02 - transform.E20) * scale;
            z = (transform.E10 - transform.E01) * scale;
        }
        else if (transform.E00 > transform.E11 && transform.E00 > transform.E22)
        {
            // fourX equals 4·X. For example, a half turn about X (diagonal 1, −1, −1) gives fourX
            // = 4, so X = 1 and W = Y = Z = 0.
            var fourX = 2.0 * Math.Sqrt(1.0 + transform.E00 - transform.E11 - transform.E22);
            w = (transform.E21 - transform.E12) / fourX;
            x = 0.25 * fourX;
            y = (transform.E01 + transform.E10) / fourX;
            z = (transform.E02 + transform.E20) / fourX;
        }
        else if (transform.E11 > transform.E22)
        {
            var fourY = 2.0 * Math.Sqrt(1.0 + transform.E11 - transform.E00 - transform.E22);
            w = (transform.E02 - transform.E20) / fourY;
            x = (transform.E01 + transform.E10) / fourY;
            y = 0.25 * fourY;
            z = (transform.E12 + transform.E21) / fourY;
        }
        else
        {
            var fourZ = 2.0 * Math.Sqrt(1.0 + transform.E22 - transform.E00 - transform.E11);
            w = (transform.E10 - transform.E01) / fourZ;
            x = (transform.E02 + transform.E20) / fourZ;
            y = (transform.E12 + transform.E21) / fourZ;
            z = 0.25 * fourZ;
        }

        return new UnitQuaternion(w, x, y, z);
    }
}
