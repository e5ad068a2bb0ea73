/*
 * Finds contours on the same paper as a given contour that count as light obstacles for it. The
 * paper's database must be open; otherwise the result is empty. Every contour object registered
 * for that paper is opened through the main contour's net. Only contours other than the main one
 * are kept, and only if they are of one of the listed room, floor, building, zone or territory
 * contour types and their outline intersects the main outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Utils;
using static Guard.ThrowIf;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
  [Component]
  internal sealed class ElLightObstacleContourProvider : IElLightObstacleContourProvider
  {
    /// <summary>
    /// A candidate qualifies if it is an instance of any one of these types.
    /// </summary>
    private static readonly Type[] ContourHierarchy =
    {
      typeof(IRoomContour),
      typeof(IScsFloorContour),
      typeof(IBimBuildingAreaContour),
      typeof(IBimZoneAreaContour),
      typeof(IBimTerritoryAreaContour)
    };

    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IObjectBankCollection _objectBankCollection;

    public ElLightObstacleContourProvider(IAcadDBSetter acadDBSetter, IObjectBankCollection objectBankCollection)
    {
      Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
      Argument.IsNull(objectBankCollection, nameof(objectBankCollection));

      _acadDBSetter = acadDBSetter;
      _objectBankCollection = objectBankCollection;
    }

    public IEnumerable<IAcadContour> GetObstacleContours(IAcadContour mainContour)
    {
      Argument.IsNull(mainContour, nameof(mainContour));

      var net = mainContour.Net;

      var paperId = mainContour.AcId.paperId;

      if (!_acadDBSetter.IsOpenedDB(paperId))
        return Array.Empty<IAcadContour>();

      var objects = _objectBankCollection.GetObjects(typeof(IAcadContour), paperId)
                                         .Select(net.OpenObject)
                                         .OfType<IAcadContour>();

      // Deferred query: opening, type checks and intersection tests run only when the caller
      // enumerates it, and again on each enumeration.
      return objects.Where(c => IsMatchingObstacleContour(mainContour, c));
    }

    private static bool IsMatchingObstacleContour(IAcadContour mainContour, IAcadContour candidate)
    {
      // The main contour is excluded by reference comparison. A candidate is kept only when the
      // intersection of the two point outlines is non-empty.
      return candidate != mainContour &&
             ContourHierarchy.Any(t => t.IsInstanceOfType(candidate)) &&
             ContourIntersectionTool.GetContourIntersection(mainContour.CurvePnts, candidate.CurvePnts).Count > 0;
    }
  }
}
