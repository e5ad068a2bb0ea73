/*
 * An Acad contour that also carries a FloorHeightMm value that can be set.
 */
namespace Prisarix.ObjectLib.WireCommon.BuildingModel;

using CAE.RoomsAndFloors;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

public interface IScsFloorContour : IAcadContour
{
   double FloorHeightMm
   {
      get;
      set;
   }
}
