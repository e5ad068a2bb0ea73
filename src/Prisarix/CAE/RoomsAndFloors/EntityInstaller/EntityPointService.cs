/*
 * Describes the inputs for placing point entities in a rectangular zone, and a calculator that
 * turns those inputs and a Quantizer into a list of positions.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
	using Prisarix.Utils.Point3d;

	public interface IEntityToRectZoneInstallData
	{
		double ZoneLength { get; }

		double ZoneWidth { get; }

		double ZoneHeight { get; }

		TwinInstallMethod TwinEntitiesInstallMethod { get; }

		double OffsetDistance { get; }

		PointValue GetPointEntityDistances();
		bool AllowWiderRowDistanceThenEntityDistance { get; }
		/// <summary>
		/// A null value means no maximum entity distance is set.
		/// </summary>
		double? MaxEntityAllowedDistance { get; }

		int GetPointEntitiesToCoverZone();
	}

	public interface IPointEntityPositionCalculator
	{
		/// <summary>
		/// The offset is 0.0 whenever a caller omits it; doubleCover is a required flag.
		/// </summary>
		IReadOnlyList<EntityInstData> GetPositions(
			IEntityToRectZoneInstallData installData,
			Quantizer quantizer,
			bool doubleCover,
			double offset = 0.0);
	}
}
