using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel.IFaces
{
  /// <summary>
  /// Фабрика контура поэтажа
  /// </summary>
  public interface IFloorContourFactory
  {
    /// <summary>
    /// СОздание контура этажа по указанным точкам
    /// </summary>
    IBuildingModelFloorContour CreateFloor(IReadOnlyList<Point3d> contourList);
  }
}
