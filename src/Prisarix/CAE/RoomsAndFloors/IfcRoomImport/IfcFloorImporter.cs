/*
 * Specialises the shared floor importer for IFC input. It passes the IFC building importer and IFC
 * storey filter, together with the common room, selection, contour, object and conversion
 * services, to the base constructor, and adds no behaviour of its own.
 */
namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport;

using RoomImportCommon;
using RoomImportCommon.Interfaces;
using Acad;
using Acad.BuildingModel.IFaces;
using Guard;
using Interfaces;
using Prisarix.Utils;

[Component]
public sealed class IfcFloorImporter : FloorImporter, IIfcFloorImporter
{
    public IfcFloorImporter(
        IRoomCreator roomCreator,
        IScaledSelectionService cadSelectionManager, 
        IFloorContourFactory floorContourFactory, 
        IFloorObjectsImporter floorObjectsImporter, 
        IIfcBuildingImporter buildingImporter,
        IIfcBuildingUserFilter buildingUserFilter,
        IFloorDataConverter floorDataConverter) 
        : base(roomCreator, cadSelectionManager, floorContourFactory, floorObjectsImporter,
            buildingImporter, buildingUserFilter, floorDataConverter)
    {}
}
