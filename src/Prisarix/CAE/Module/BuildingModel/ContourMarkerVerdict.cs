/*
 * Result of checking a contour's markers: Valid or one of four distinct problems.
 */
namespace Prisarix.CAE.Module.BuildingModel;

internal enum ContourMarkerVerdict
{
	Valid,
	NoMarkers,
	NonMainMarkersWithoutLabel,
	MainMarkerNotFound,
	SeveralMainMarkers
}
