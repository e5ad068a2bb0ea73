/*
 * Floor importer for Revit data that comes from a pipe. It gives the shared base class the common
 * services and a Revit building importer built by the injected factory from the pipe model
 * provider.
 */
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using System;
using RoomImportCommon;
using RoomImportCommon.Interfaces;
using Acad;
using Acad.BuildingModel.IFaces;
using Guard;
using Interfaces;
using Prisarix.Utils;
using IRevitFloorFromPipeImporter = Interfaces.IRevitFloorFromPipeImporter;

[Component]
public sealed class RevitFloorFromPipeImporter : FloorImporter, IRevitFloorFromPipeImporter
{
    /// <summary>
    /// The factory is called during construction, so each floor importer gets its own building
    /// importer bound to this provider.
    /// </summary>
    public RevitFloorFromPipeImporter(
        IRoomCreator roomCreator, 
        IScaledSelectionService cadSelectionManager, 
        IFloorContourFactory floorContourFactory, 
        IModelFromPipeProvider modelFromPipeProvider, 
        Func<IModelProvider, IRevitBuildingImporter> revitBuildingImporter,
        IRevitBuildingUserFilter buildingUserFilter,
        IFloorDataConverter floorDataConverter,
        IFloorObjectsImporter floorObjectsImporter)
        : base(roomCreator, cadSelectionManager, floorContourFactory, floorObjectsImporter, revitBuildingImporter(modelFromPipeProvider), buildingUserFilter, floorDataConverter)
    {}
}
