using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common {
	using System;
	using System.Collections.Generic;
	using Extensions;
	using InternationalSystemOfUnits;
	using MeterAccess = InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;

	/// <summary>
	/// Equality allows a tolerance of Meter.Epsilon, and all positions share one hash code.
	/// </summary>
	public sealed class PositionWithEpsilonComparer : IEqualityComparer<Position3D> {

		private const int Precision = 10_000;

		public PositionWithEpsilonComparer() {

			// Precision and the rounding below assume Meter.Epsilon is 0.0001 m.
			Guard.ThrowIf.Invariant.Failed(MeterAccess.ValueInMeter(Meter.Epsilon).EqualsWithEpsilon(0.0001, 1e-10),
				"Default epsilon for meters was changed");

		}

		public bool Equals(Position3D first, Position3D second) => first.Equals(second, Meter.Epsilon);

		public int GetHashCode(Position3D obj) {

			// Positions within Meter.Epsilon of each other reach across any grid boundary, so only
			// one hash code for all of them keeps equal positions in one bucket.
			return 0;
		}

		/// <summary>
		/// For example, 1.23456 m times 10000 is truncated to 12345, divided by 10 to 1234.5, then
		/// rounded up to 1235. Cells are therefore 1 mm wide.
		/// </summary>
		private static double Round(in Meter value) => Math.Ceiling(((long) (MeterAccess.ValueInMeter(value) * Precision)) / 10.0);

	}

}
