/*
 * An insert position and a rotation, each a Point3d, with flags for last use and emptiness.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IBuildingInsertAreaMatrix
{
	bool LastUsed { get; set; }
	Point3d InsertPosition { get; }
	Point3d InsertRotationAngle { get; }
	bool IsEmpty { get; }
}
