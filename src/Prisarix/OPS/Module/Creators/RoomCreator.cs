/*
 * Copies a floor height into a new room contour. The room must have a paper id other than -1, and
 * the bank must list floors for that paper. The first floor contour that contains the room's first
 * curve point supplies RoomFloorHeight, and the room is then saved.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;

namespace Prisarix.OPS.Module.Creators;

public sealed class RoomCreator (
    IWoBankCollection bankCollectionService
    ) : IDeviceCreator
{
    public void Create ( IAcadObject obj )
    {
        if ( obj is not RoomContour roomContour )
        {
            return;
        }


        // Rooms with a paper id of -1 are skipped before the bank is loaded.
        if ( roomContour.AcId.paperId == -1 )
        {
            return;
        }


        bankCollectionService.LoadBank (); //Подгрузка данных этажей (этаж + высота этажа)
        bankCollectionService.GetPaperColl ( out GlobalId[] floorsIds, 2047, roomContour.AcId.paperId );

        if ( floorsIds.Length == 0 )
        {
            return;
        }

        IAcadNet? net = roomContour.Net;

        // Only the first curve point is tested, so an outline with no points cannot be placed on a
        // floor.
        if ( roomContour.CurvePnts.Count == 0 )
        {
            return;
        }

        ScsFloorContour? temp = null;

        foreach ( GlobalId floorId in floorsIds )
        {
            // Floors are tried in id order and the first one containing the point wins. A room
            // spanning two floors takes the floor under its first point.
            if ( net.OpenObject (
                    floorId
                    ) is ScsFloorContour floorContour &&
                floorContour.IsPointInside ( roomContour.CurvePnts [ 0 ] ) )
            {
                temp = floorContour;
                break;
            }
        }

        // With no containing floor, the room keeps its height and is not saved.
        if ( temp == null )
        {
            return;
        }

        roomContour.RoomHeightMm = temp.RoomFloorHeight;
        roomContour.SaveMe ();
    }
}
