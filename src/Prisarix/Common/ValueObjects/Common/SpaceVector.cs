/*
 * Stores a displacement in space as three Meter components and does vector algebra on it:
 * componentwise sums, differences and scaling, a dot product that yields area, length,
 * normalization and rotation about an axis. Length and Normalize take the raw meter doubles
 * through ValueObjectsAccess.Meter, compute with plain doubles and wrap the result back into unit
 * types. Normalize and Rotate meet the unitless Vector3: Normalize returns one, and Rotate first
 * normalizes its Vector3 axis. The only shared state is the static readonly vectors.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct SpaceVector : IEquatable<SpaceVector>
    {
        /// <summary>
        /// One meter, built through the unit accessor, serves the three unit axis vectors.
        /// </summary>
        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1);

        public static readonly SpaceVector Zero = new SpaceVector(Meter.Zero, Meter.Zero, Meter.Zero);
        /// <summary>
        /// Each axis vector is one meter long along a single coordinate, so the three are
        /// orthonormal.
        /// </summary>
        public static readonly SpaceVector XAxis = new SpaceVector(OneMeter, Meter.Zero, Meter.Zero);
        public static readonly SpaceVector YAxis = new SpaceVector(Meter.Zero, OneMeter, Meter.Zero);
        public static readonly SpaceVector ZAxis = new SpaceVector(Meter.Zero, Meter.Zero, OneMeter);

        public readonly Meter X;

        public readonly Meter Y;

        public readonly Meter Z;

        public SpaceVector(Meter x, Meter y, Meter z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static SpaceVector operator -(in SpaceVector left, in SpaceVector right)
        {
            return new SpaceVector(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        public static SpaceVector operator +(in SpaceVector left, in SpaceVector right)
        {
            return new SpaceVector(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        public static SpaceVector operator -(in SpaceVector vector)
        {
            return new SpaceVector(-vector.X, -vector.Y, -vector.Z);
        }

        public static SpaceVector operator *(in SpaceVector vector, double scalar)
        {
            return new SpaceVector(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        public static SpaceVector operator *(double scalar, in SpaceVector vector)
        {
            return new SpaceVector(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        public static SpaceVector operator /(in SpaceVector vector, double scalar)
        {
            return new SpaceVector(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);
        }

        /// <summary>
        /// Dividing by a length strips the unit: (2 m, 4 m, 6 m) / 2 m gives the plain Vector3 (1,
        /// 2, 3).
        /// </summary>
        public static Vector3 operator /(in SpaceVector vector, Meter meter)
        {
            return new Vector3(vector.X / meter, vector.Y / meter, vector.Z / meter);
        }

        /// <summary>
        /// Multiplying two space vectors is the dot product, giving an area, not a cross product.
        /// </summary>
        public static SquareMeter operator *(in SpaceVector left, in SpaceVector right)
        {
            // Each product of two Meter values gives a SquareMeter, and their sum is the
            // area-valued dot product, e.g. (1 m, 2 m, 3 m) · (4 m, 5 m, 6 m) = 32 m².
            return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
        }

        [Pure]
        public Distance Length()
        {
            // The root of the sum of squares is taken on raw meter doubles and wrapped back as a
            // Distance, e.g. (3 m, 4 m, 0 m) gives 5 m.
            var x = ValueObjectsAccess.Meter.ValueInMeter(X);
            var y = ValueObjectsAccess.Meter.ValueInMeter(Y);
            var z = ValueObjectsAccess.Meter.ValueInMeter(Z);
            var meter = ValueObjectsAccess.Meter.FromMeter(Math.Sqrt(x * x + y * y + z * z));
            return new Distance(meter);
        }

        [Pure]
        public Vector3 Normalize(ZeroVectorStrategy strategy)
        {
            var x = ValueObjectsAccess.Meter.ValueInMeter(X);
            var y = ValueObjectsAccess.Meter.ValueInMeter(Y);
            var z = ValueObjectsAccess.Meter.ValueInMeter(Z);
            // Calling Length() reads the components a second time. A length within Meter.Epsilon
            // of zero is handed to ZeroVectorHandler with the caller's strategy rather than
            // divided by.
            var length = ValueObjectsAccess.Meter.ValueInMeter(Length().Meter);
            if (length.EqualsWithEpsilon(0, ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon)))
            {
                return ZeroVectorHandler.Handle(strategy);
            }

            // Each component is divided by the length, e.g. (3 m, 4 m, 0 m) becomes (0.6, 0.8, 0).
            return new Vector3(x / length, y / length, z / length);
        }

        [Pure]
        public SpaceVector Rotate(in Vector3 axis, Angle angle)
        {
            // The half angle gives the quaternion (cos θ/2, axis · sin θ/2), which is expanded
            // into the rotation matrix below.
            var halfAngle = angle * 0.5;
            var sin = Angle.Sin(halfAngle);
            var cos = Angle.Cos(halfAngle);

            // The matrix is a rotation only for a unit axis, so the axis is normalized first, with
            // ZeroVectorStrategy.Throw for a near-zero axis.
            var normAxis = axis.Normalize(ZeroVectorStrategy.Throw, 1e-5);
            var s1 = normAxis.X * sin;
            var s2 = normAxis.Y * sin;
            var s3 = normAxis.Z * sin;
            // Each of x, y and z is one row of that matrix. For example, XAxis rotated by π/2
            // about (0, 0, 1) gives s1 = s2 = 0 and s3 = cos = √2/2, so x = 1 − 1 = 0, y =
            // 2·cos·s3 = 1 and z = 0, which is YAxis.
            var x = X * (1 - s2 * s2 * 2 -
                         s3 * s3 * 2) +
                    Y * (s1 * s2 * 2 -
                         cos * s3 * 2) +
                    Z * (s1 * s3 * 2 +
                         cos * s2 * 2);
            var y = X * (s1 * s2 * 2 +
                         cos * s3 * 2) +
                    Y * (1 - s1 * s1 * 2 -
                         s3 * s3 * 2) +
                    Z * (s2 * s3 * 2 -
                         cos * s1 * 2);
            var z = X * (s1 * s3 * 2 -
                         cos * s2 * 2) +
                    Y * (s2 * s3 * 2 +
                         cos * s1 * 2) +
                    Z * (1 - s1 * s1 * 2 -
                         s2 * s2 * 2);
            return new SpaceVector(x, y, z);
        }

        /// <summary>
        /// With a unit vector this is the signed projection length onto it.
        /// </summary>
        [Pure]
        public Meter DotProduct(in Vector3 vector) => X * vector.X + Y * vector.Y + Z * vector.Z;

        /// <summary>
        /// The angle comes from passing the cosine from CosAngleTo through Angle.Acos.
        /// </summary>
        [Pure]
        public Angle AngleTo(in SpaceVector other) => Angle.Acos(CosAngleTo(other));

        /// <summary>
        /// Uses Distance.Epsilon as the tolerance on the length.
        /// </summary>
        [Pure]
        public bool IsZero() => Length().Equals(Distance.Zero, Distance.Epsilon);

        /// <summary>
        /// Only a boxed SpaceVector can match; any other object, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SpaceVector d)
            {
                return Equals(d);
            }

            return false;
        }

        /// <summary>
        /// Each component is printed with Meter's own ToString.
        /// </summary>
        public override string ToString() => $"X: {X}; Y: {Y}; Z: {Z}";
    }
}
