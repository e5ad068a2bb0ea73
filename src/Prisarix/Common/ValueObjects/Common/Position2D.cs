/*
 * Represents a point in the plane with two Meter coordinates and offers arithmetic, equality
 * within a tolerance and Euclidean distance. The tolerance check works on raw meter doubles read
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
	public readonly partial struct Position2D : IEquatable<Position2D> {

		public static Position2D Zero = new Position2D(Meter.Zero, Meter.Zero);

		public readonly Meter X;

		public readonly Meter Y;

		public Position2D(Meter x, Meter y) {
			X = x;
			Y = y;
		}

		public static Position2D operator +(in Position2D left, in Position2D right)
			=> new Position2D(left.X + right.X, left.Y + right.Y);

		public static Position2D operator -(in Position2D position) => new Position2D(-position.X, -position.Y);

		public static Position2D operator *(in Position2D position, double scale)
			=> new Position2D(position.X * scale, position.Y * scale);

		public static Position2D operator *(double scale, in Position2D position) => position * scale;

		public static Position2D operator /(in Position2D position, double scale)
			=> new Position2D(position.X / scale, position.Y / scale);

		public override bool Equals(object obj) => obj is Position2D position && Equals(position);

		[Pure]
		public bool Equals(in Position2D other, Meter epsilon) {

			double epsilonInMeter = MeterAccess.ValueInMeter(epsilon);
			double xDiffInMeter = MeterAccess.ValueInMeter(X) - MeterAccess.ValueInMeter(other.X);
			double yDiffInMeter = MeterAccess.ValueInMeter(Y) - MeterAccess.ValueInMeter(other.Y);

			return xDiffInMeter * xDiffInMeter + yDiffInMeter * yDiffInMeter <= epsilonInMeter * epsilonInMeter;
		}

		[Pure]
		public Distance DistanceTo(in Position2D other) {

			Meter dx = X - other.X;
			Meter dy = Y - other.Y;
			Meter length = SquareMeter.Sqrt(dx * dx + dy * dy);

			return new Distance(length);
		}

	}

}
