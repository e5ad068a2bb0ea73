using System.Linq;
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

[Component]
public sealed class FloorMarkerForFloor :Interfaces.IFloorMarkerForFloor
{
    //Текущее решения по количеству этажей маркеров. Каждый маркер находиться в собственном этаже.
    public IFloorMarker GetFloorMarker(IAreaContour floor)
    {
        return floor.Net.Nodes.OfType<IFloorMarker>().FirstOrDefault(m => floor.IsPointInside(m.AreaPosition));
    }
}
