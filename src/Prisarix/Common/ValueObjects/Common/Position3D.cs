/*
 * Represents a 3D point with three Meter coordinates, offering point and vector arithmetic,
 * equality within a tolerance and an axis-aligned box test. Subtracting two points gives a
 * SpaceVector, while adding a SpaceVector moves a point. Raw meter values are read and rebuilt
 * through MeterAccess.
 */
namespace Prisarix.Common.ValueObjects.Common {

	using System;
	using System.Runtime.CompilerServices;
	using Extensions;
	using InternationalSystemOfUnits;
	using JetBrains.Annotations;
	using MeterAccess = InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;

	[PublicAPI]
	public readonly partial struct Position3D : IEquatable<Position3D> {

		public static Position3D Zero = new Position3D(Meter.Zero, Meter.Zero, Meter.Zero);

		public readonly Meter X;

		public readonly Meter Y;

		public readonly Meter Z;

		public Position3D(Meter x, Meter y, Meter z) {
			X = x;
			Y = y;
			Z = z;
		}

		public static Position3D operator +(in Position3D left, in Position3D right)
			=> new Position3D(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

		public static Position3D operator +(in Position3D position, in SpaceVector spaceVector)
			=> new Position3D(position.X + spaceVector.X, position.Y + spaceVector.Y, position.Z + spaceVector.Z);

		/// <summary>
		/// Differences are taken in raw meters, then rebuilt as Meter values for the resulting
		/// SpaceVector.
		/// </summary>
		public static SpaceVector operator -(in Position3D left, in Position3D right) {

			double xDiffInMeter = MeterAccess.ValueInMeter(left.X) - MeterAccess.ValueInMeter(right.X);
			double yDiffInMeter = MeterAccess.ValueInMeter(left.Y) - MeterAccess.ValueInMeter(right.Y);
			double zDiffInMeter = MeterAccess.ValueInMeter(left.Z) - MeterAccess.ValueInMeter(right.Z);
			
			return new SpaceVector(MeterAccess.FromMeter(xDiffInMeter), MeterAccess.FromMeter(yDiffInMeter), MeterAccess.FromMeter(zDiffInMeter));
		}
		
		public static Position3D operator -(in Position3D position)
			=> new Position3D(-position.X, -position.Y, -position.Z);

		public static Position3D operator *(in Position3D position, double scale)
			=> new Position3D(position.X * scale, position.Y * scale, position.Z * scale);

		public static Position3D operator *(double scale, Position3D position) => position * scale;

		public static Position3D operator /(in Position3D position, double scale)
			=> new Position3D(position.X / scale, position.Y / scale, position.Z / scale);

		public override bool Equals(object obj) => obj is Position3D position && Equals(position);

		[Pure]
		public bool Equals(in Position3D other, Meter epsilon) {

			double epsilonInMeter = MeterAccess.ValueInMeter(epsilon);
			double xDiffInMeter = MeterAccess.ValueInMeter(X) - MeterAccess.ValueInMeter(other.X);
			double yDiffInMeter = MeterAccess.ValueInMeter(Y) - MeterAccess.ValueInMeter(other.Y);
			double zDiffInMeter = MeterAccess.ValueInMeter(Z) - MeterAccess.ValueInMeter(other.Z);

			return xDiffInMeter * xDiffInMeter + yDiffInMeter * yDiffInMeter + zDiffInMeter * zDiffInMeter <=
				epsilonInMeter * epsilonInMeter;
		}

		[Pure]
		public bool InInterval(in Position3D left, in Position3D right)
			=> InInterval(left.X, right.X, X) && InInterval(left.Y, right.Y, Y) && InInterval(left.Z, right.Z, Z);

		[MustUseReturnValue]
		private static bool InInterval(Meter left, Meter right, Meter value) {
			Meter min = Meter.Min(left, right), max = Meter.Max(left, right);
			return value.GreaterThanOrEqual(min, Meter.Epsilon) && value.LessThanOrEqual(max, Meter.Epsilon);
		}

	}

	/// <summary>
	/// Projects a 3D point onto the XY plane by dropping Z.
	/// </summary>
	public static class Position3DExtensions {

		public static Position2D WithoutZCoordinate(this in Position3D position) => new Position2D(position.X, position.Y);

	}

}
