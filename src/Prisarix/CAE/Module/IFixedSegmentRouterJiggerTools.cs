/*
 * Given the next jig point and an isFinal flag, returns the next points through an out array.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module;

public interface IFixedSegmentRouterJiggerTools
{
	void ConnJigNextInput(Point3d nextPnt, out Point3d[] nextPnts, bool isFinal);
}
