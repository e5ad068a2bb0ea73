/*
 * Declares the floor contour: a building model contour that is also a local coordinate system
 * contour. It adds floor heights and levels, building and section details, and a binding to an
 * external system's floor and level identifiers.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Data;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad.BuildingModel
{
  /// <summary>
  /// Контур этажа
  /// </summary>
  public interface IBuildingModelFloorContour : IBuildingModelContour, ILocalCoordinateSystemContour
  {
    int RoomFloor { get; set; }

    double FloorHeight { get; set; }

    double FloorAbsolutHeight { get; set; }
    /// <summary>
    /// Read-only, unlike the other heights, so implementers supply this value rather than callers.
    /// </summary>
    double FloorCeilingHeight { get; }

    double RoomFloorHeight { get; set; }

    int BuildingIndex { get; set; }

    string BuildingDescription { get; set; }

    string BuildingConstructionMethod { get; set; }

    string BuildingFireProtectionClass { get; set; }

    string BuildingSection { get; set; }
    /// <summary>
    /// This is a string, not a number, like the other building fields.
    /// </summary>
    string BuildingSectionsNumber { get; set; }

    string FloorDescription { get; set; }
    bool IsAutoSetStandHeight { get; }

    /// <summary>Привязка к Эвос</summary>
    IEvosBinding EvosBinding { get; }
  }
}
