/*
 * Floor importer for Revit models read from a file. It runs the same shared pipeline as the pipe
 * variant, but the factory builds its Revit building importer from the file-based model provider.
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

[Component]
public sealed class RevitFloorImporter : FloorImporter, IRevitFloorImporter
{
    public RevitFloorImporter(IRoomCreator roomCreator, IScaledSelectionService cadSelectionManager, IFloorContourFactory floorContourFactory, IFloorObjectsImporter floorObjectsImporter, IModelFromFileProvider modelFromFileProvider, Func<IModelProvider, IRevitBuildingImporter> revitBuildingImporter, IRevitBuildingUserFilter buildingUserFilter, IFloorDataConverter floorDataConverter)
        : base(roomCreator, cadSelectionManager, floorContourFactory, floorObjectsImporter, revitBuildingImporter(modelFromFileProvider), buildingUserFilter, floorDataConverter)
    {}
}
