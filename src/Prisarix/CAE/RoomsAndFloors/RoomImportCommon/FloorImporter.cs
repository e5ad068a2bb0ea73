/*
 * Runs the interactive floor import. It loads all buildings once, then repeatedly asks the user to
 * pick a storey, numbers it, asks for an insertion point, creates a floor contour there and fills
 * it with storey data, rooms and objects. The loop ends when the user picks nothing or does not
 * supply a point. The constructor is protected and ImportFloors and ImportStorey are virtual, so
 * subclasses supply the dependencies and can change how each storey is handled.
 */
using System.Collections.Generic;

using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;


public class FloorImporter : IFloorImporter
{
    private readonly IRoomCreator _roomCreator;
    private readonly IScaledSelectionService _cadSelectionManager;
    private readonly IFloorContourFactory _floorContourFactory;
    private readonly IBuildingImporter _buildingImporter;
    private readonly IBuildingUserFilter _buildingUserFilter;
    private readonly IFloorDataConverter _floorDataConverter;
    private readonly IFloorObjectsImporter _floorObjectsImporter;

    protected FloorImporter(IRoomCreator roomCreator,
        IScaledSelectionService cadSelectionManager,
        IFloorContourFactory floorContourFactory,
        IFloorObjectsImporter floorObjectsImporter,
        IBuildingImporter buildingImporter,
        IBuildingUserFilter buildingUserFilter,
        IFloorDataConverter floorDataConverter)
    {
        Guard.ThrowIf.Argument.IsNull(floorObjectsImporter);
        Guard.ThrowIf.Argument.IsNull(floorDataConverter);
        Guard.ThrowIf.Argument.IsNull(buildingUserFilter);
        Guard.ThrowIf.Argument.IsNull(buildingImporter);
        Guard.ThrowIf.Argument.IsNull(floorContourFactory);
        Guard.ThrowIf.Argument.IsNull(cadSelectionManager);
        Guard.ThrowIf.Argument.IsNull(roomCreator);

        _roomCreator = roomCreator;
        _cadSelectionManager = cadSelectionManager;
        _floorContourFactory = floorContourFactory;
        _floorObjectsImporter = floorObjectsImporter;
        _buildingImporter = buildingImporter;
        _buildingUserFilter = buildingUserFilter;
        _floorDataConverter = floorDataConverter;
    }

    public virtual void ImportFloors()
    {
        var totalBuildings = _buildingImporter.GetBuildings();
        if (totalBuildings.Count == 0)
            return;

        // Numbers count up from 1 for each storey imported in this session and overwrite the
        // zero-based numbers BuildingView.Sort may have set.
        var storeyNumber = 1;
        while (true)
        {
            var storey = _buildingUserFilter.GetFloor(string.Empty, totalBuildings, PlatformLocalizationDictionary.SelectLevelTransfer.GetLocalizedString());
            // A null pick, or a storey whose floor could not be created, ends the loop, so storeys
            // already imported stay and no further prompts follow.
            if (storey == null || !ImportStorey(storey, storeyNumber))
                break;
            storeyNumber++;
        }
    }

    protected virtual bool ImportStorey(IImportBuildingUserFilterResult storey, int storeyNumber)
    {
        storey.Storey.SetStoreyNumber(storeyNumber);
        return CreateFloorAndImport(storey);
    }

    protected bool CreateFloorAndImport(IImportBuildingUserFilterResult storeyFilterResult)
    {
        var floor = CreateFloor();
        if (floor == null)
            return false;

        ImportToFloor(floor, storeyFilterResult);
        return true;
    }

    protected void ImportToFloor(IBuildingModelFloorContour floor,
                                 IImportBuildingUserFilterResult storeyFilterResult)
    {
        // The floor's building, storey and height fields are set and saved before rooms and
        // objects are processed for it.
        _floorDataConverter.SetData(floor, storeyFilterResult);
        _roomCreator.ProcessRooms(floor, storeyFilterResult);
        _floorObjectsImporter.ImportObjects(floor, storeyFilterResult.Storey);
    }

    protected IBuildingModelFloorContour CreateFloor()
    {
        Point3d point = default;
        // Any result other than ErrCode.Ok yields null, which makes ImportStorey return false and
        // stops ImportFloors.
        if (_cadSelectionManager.SelectUserPoint(out point,
                Localization.CaeProjectLocalizationDictionary.УкажитеТочкуВставкиЭтажа.GetLocalizedString()) != ErrCode.Ok)
        {
            return null;
        }
        // The contour is a closed unit square anchored at the picked point, with the first point
        // repeated to close it. For example, the point (10, 20, 0) gives (10,20), (11,20),
        // (11,21), (10,21), (10,20).
        var contour = new List<Point3d>(5)
        {
            point,
            point + new Point3d(1, 0, 0),
            point + new Point3d(1, 1, 0),
            point + new Point3d(0, 1, 0),
            point
        };
        return _floorContourFactory.CreateFloor(contour);
    }
}
