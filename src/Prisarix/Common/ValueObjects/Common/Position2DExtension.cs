/*
 * Lifts a 2D position into 3D by keeping X and Y and setting Z either to zero or to the given
 * coordinate.
 */
namespace Prisarix.Common.ValueObjects.Common {

	using InternationalSystemOfUnits;
	using JetBrains.Annotations;

	[PublicAPI]
	public static class Position2DExtension {

		[Pure]
		public static Position3D ToPosition3D(this in Position2D position)
			=> new Position3D(position.X, position.Y, Meter.Zero);

		[Pure]
		public static Position3D ToPosition3D(this in Position2D position, Meter zCoordinate)
			=> new Position3D(position.X, position.Y, zCoordinate);

	}

}
