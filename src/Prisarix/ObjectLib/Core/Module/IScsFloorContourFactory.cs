/*
 * Creates a floor contour; AddFloorContour treats a null result as nothing created.
 */
using Prisarix.ObjectLib.WireCommon.BuildingModel;

namespace Prisarix.ObjectLib.Core.Module;

public interface IScsFloorContourFactory
{
    IScsFloorContour Create();
}
