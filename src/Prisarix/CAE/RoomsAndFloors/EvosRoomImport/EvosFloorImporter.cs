/*
 * Imports a chosen Evos storey into the drawing, either reusing a floor already bound to the same
 * Evos level or creating a new one. ImportStorey loads the current floor contours. On a match, it
 * makes that floor's sheet current, adopts the floor's number, imports into it and refreshes the
 * level binding. Without a match, it gives the storey the next number in its building, creates a
 * floor, binds it to the level and then imports. False means the existing floor's sheet could not
 * be shown or a new floor could not be created.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport
{
    /// <summary>
    /// Класс, реализующий загрузку этажей.
    /// </summary>
    [Component]
    public sealed class EvosFloorImporter : FloorImporter, IEvosFloorImporter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EvosFloorImporter(IRoomCreator roomCreator, IScaledSelectionService cadSelectionManager, IFloorContourFactory floorContourFactory, IFloorObjectsImporter floorObjectsImporter, IEvosBuildingImporter buildingImporter, IEvosBuildingUserFilter buildingUserFilter, IFloorDataConverter floorDataConverter, IAcadNetFactory acadNetFactory, IEngProjectService engProjectService, IEvosBindingLevelIdUpdater evosBindingLevelIdUpdater) : base(roomCreator, cadSelectionManager, floorContourFactory, floorObjectsImporter, buildingImporter, buildingUserFilter, floorDataConverter)
        {
            Guard.ThrowIf.Argument.IsNull(evosBindingLevelIdUpdater, "evosBindingLevelIdUpdater");
            Guard.ThrowIf.Argument.IsNull(engProjectService, "engProjectService");
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, "acadNetFactory");
            _acadNetFactory = acadNetFactory;
            _engProjectService = engProjectService;
            _evosBindingLevelIdUpdater = evosBindingLevelIdUpdater;
        }

        /// <inheritdoc/>
        protected override bool ImportStorey(IImportBuildingUserFilterResult storey, int number)
        {
            // A fresh net is created and loaded on every call, so floors created by earlier
            // imports are found.
            IAcadNet acadNet = _acadNetFactory.NewNet();
            acadNet.Load(null);
            List<IBuildingModelFloorContour> floors = acadNet.GetNodes<IBuildingModelFloorContour>().ToList();
            IBuildingModelFloorContour? existingFloor = FindImportedFloor(floors, storey.Storey);
            if (existingFloor is not null)
            {
                // If the sheet cannot be made current, nothing is imported and the storey number
                // is left unchanged.
                if (!ShowFloorPlan(existingFloor.AcId.paperId))
                {
                    return false;
                }
                // A reused floor keeps its own number, and the storey takes that number.
                storey.Storey.SetStoreyNumber(existingFloor.RoomFloor);
                ImportToFloor(existingFloor, storey);
                // For a reused floor the binding is refreshed after the import, whereas a new
                // floor is bound before its import.
                _evosBindingLevelIdUpdater.SetLevelId(existingFloor, storey.Storey);
                return true;
            }
            // The number is set before the floor is created. For example, floors 1, 2 and 4 in the
            // building give 5, and a building with no floors gives 1.
            storey.Storey.SetStoreyNumber(GetNextStoreyNumber(floors, storey.Storey));
            IBuildingModelFloorContour? floor = CreateFloor();
            if (floor is null)
            {
                return false;
            }
            _evosBindingLevelIdUpdater.SetLevelId(floor, storey.Storey);
            ImportToFloor(floor, storey);
            return true;
        }

        /// <summary>
        /// Устанавливает текущей страницей чертежа <paramref name="paperId"/>,
        /// получая имя страницы с помощью <see cref="IEngProjectService"/>.
        /// </summary>
        private bool ShowFloorPlan(int paperId)
        {
            // The return value of GetPaperName is ignored, and the name it writes out is passed to
            // ShowPaper. Success means only ErrCode.Ok.
            _engProjectService.GetPaperName(paperId, out var paperName);
            return CadWindowHelper.ShowPaper(_engProjectService, paperName) == ErrCode.Ok;
        }

        /// <summary>
        /// Находит уже импортированный этаж в модели по идентификатору Evos-уровня.
        /// </summary>
        private static IBuildingModelFloorContour? FindImportedFloor(IEnumerable<IBuildingModelFloorContour> floors, IBuildingStoreyView storey)
        {
            // A storey without an Id never matches an existing floor, so it always gets a new
            // floor.
            if (string.IsNullOrEmpty(storey.Id))
            {
                return null;
            }
            // If several floors carry the same level id, the first one in the net's order is used.
            return floors.FirstOrDefault(floor => IsSameEvosLevel(floor, storey));
        }

        /// <summary>
        /// Номер нового этажа: следующий за максимальным в здании, либо 1, если в здании нет этажей.
        /// </summary>
        private static int GetNextStoreyNumber(IEnumerable<IBuildingModelFloorContour> floors, IBuildingStoreyView storey)
        {
            // Only floors whose BuildingIndex equals the storey's building number are counted.
            // DefaultIfEmpty(0) lets an empty building yield 1.
            return floors.Where(floor => floor.BuildingIndex == storey.Building.Number)
                .Select(floor => floor.RoomFloor)
                .DefaultIfEmpty(0)
                .Max() + 1;
        }

        private static bool IsSameEvosLevel(IBuildingModelFloorContour floor, IBuildingStoreyView storey)
        {
            // A floor without an Evos binding compares null with the storey's id. That id is
            // non-empty at this point, so such a floor never matches.
            return floor.EvosBinding?.EvosLevelId == storey.Id;
        }

        private readonly IAcadNetFactory _acadNetFactory;

        private readonly IEngProjectService _engProjectService;

        private readonly IEvosBindingLevelIdUpdater _evosBindingLevelIdUpdater;
    }
}
