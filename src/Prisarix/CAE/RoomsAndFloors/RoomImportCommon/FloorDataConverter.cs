/*
 * Copies a chosen storey's building name and number, storey name and number, elevation, height and
 * work height onto a floor contour and saves it. The only ordering rule is that the height step
 * runs last and calls SaveMe once all fields are set.
 */
using Prisarix.Utils;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

[Component]
public sealed class FloorDataConverter :IFloorDataConverter
{
    public void SetData(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storeyData)
    {
        var storey = storeyData.Storey;
        floor.BuildingDescription = storey.Building.Name;
        floor.BuildingIndex = storey.Building.Number;
        floor.FloorDescription = storey.Name;
        floor.RoomFloor = storey.Number;
        SetHeightData(floor, storeyData);
    }

    public void SetHeightData(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storeyData)
    {
        floor.FloorAbsolutHeight = storeyData.Storey.Elevation;
        floor.FloorHeight = storeyData.Storey.Height;
        floor.RoomFloorHeight = storeyData.WorkHeight;
        // The floor height is never left below the work height. For example, a top floor whose
        // Height is still 0 with a work height of 2700 ends with FloorHeight 2700.
        if (floor.FloorHeight < floor.RoomFloorHeight)
        {
            floor.FloorHeight = floor.RoomFloorHeight;
            floor.RoomFloorHeight = storeyData.WorkHeight;
        }
        floor.SaveMe();
    }
}
