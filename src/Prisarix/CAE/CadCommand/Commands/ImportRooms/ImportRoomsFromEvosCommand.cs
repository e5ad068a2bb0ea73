/*
 * Evos flavour of the room import. It feeds the Evos importer and user filter into the shared
 * import flow. Once rooms and floor objects are imported, it records the chosen storey's level id
 * on the floor through an updater.
 */
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportRooms
{
	[CadCommand]
	public sealed class ImportRoomsFromEvosCommand : ImportRoomsCommand, IImportRoomsFromEvosCommand
	{
		#region::Public,Ctors

		public ImportRoomsFromEvosCommand(
			IAcadNetFactory acadNetFactory,
			IRoomCreator roomCreator,
			ICadOpenService openService,
			IEvosBuildingImporter evosBuildingImporter,
			IEvosBuildingUserFilter userFilter,
			IFloorObjectsImporter floorObjectsImporter,
			IFloorMarkerForFloor floorMarkerForFloor,
			IEvosBindingLevelIdUpdater evosBindingLevelIdUpdater
		) : base(acadNetFactory, roomCreator, openService, evosBuildingImporter, userFilter, floorObjectsImporter, floorMarkerForFloor)
		{
			// Only this subclass uses the updater, so it is checked here rather than in the base
			// constructor.
			Guard.ThrowIf.Argument.IsNull(evosBindingLevelIdUpdater);
			_evosBindingLevelIdUpdater = evosBindingLevelIdUpdater;
		}

		#endregion

		#region::Public,IAcadCommand

		public override string Name => CommandNames.ImportRoomsFromEvosCommand;

		/// <summary>
		/// Called by the base only after rooms and objects were imported; it passes the storey
		/// taken from the filter result, not the whole result.
		/// </summary>
		protected override void OnRoomsImported(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storey)
		{
			_evosBindingLevelIdUpdater.SetLevelId(floor, storey.Storey);
		}

		#endregion

		#region::Private,Fields

		private readonly IEvosBindingLevelIdUpdater _evosBindingLevelIdUpdater;

		#endregion
	}
}
