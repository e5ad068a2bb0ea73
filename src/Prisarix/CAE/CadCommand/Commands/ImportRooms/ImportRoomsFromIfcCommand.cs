/*
 * IFC flavour of the room import. It passes the IFC importer and user filter to the shared import
 * flow and adds nothing else, so the base's empty post-import hook is what runs.
 */
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportRooms
{
	[CadCommand]
	public sealed class ImportRoomsFromIfcCommand : ImportRoomsCommand, IImportRoomsFromIfcCommand
	{
		#region::Public,Ctors

		public ImportRoomsFromIfcCommand(
			IAcadNetFactory acadNetFactory,
			IRoomCreator roomCreator,
			ICadOpenService openService,
			IIfcBuildingImporter ifcBuildingImporter,
			IIfcBuildingUserFilter userFilter,
			IFloorObjectsImporter floorObjectsImporter,
			IFloorMarkerForFloor floorMarkerForFloor
		) : base(acadNetFactory, roomCreator, openService, ifcBuildingImporter, userFilter, floorObjectsImporter, floorMarkerForFloor)
		{ }

		#endregion

		#region::Public,IAcadCommand

		/// <summary>
		/// The name is a string literal here, not a constant from CommandNames as in the Evos
		/// command, so it must be edited in this place.
		/// </summary>
		public override string Name => "CW_IFC_ROOM_IMPORT";

		#endregion
	}
}
