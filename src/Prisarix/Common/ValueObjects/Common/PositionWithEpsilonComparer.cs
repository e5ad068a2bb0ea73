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

		public PositionWithEpsilonComparer() {

			// The tolerance, Meter.Epsilon, is expected to be 0.0001 m.
			Guard.ThrowIf.Invariant.Failed(MeterAccess.ValueInMeter(Meter.Epsilon).EqualsWithEpsilon(0.0001, 1e-10),
				"Default epsilon for meters was changed");

		}

		public bool Equals(Position3D first, Position3D second) => first.Equals(second, Meter.Epsilon);

		public int GetHashCode(Position3D obj) {

			// Positions within Meter.Epsilon of each other reach across any grid boundary, so only
			// one hash code for all of them keeps equal positions in one bucket.
			return 0;
		}

	}

}
