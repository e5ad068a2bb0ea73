/*
 * Connects the shared room-import command to a Revit model received through a pipe. It differs
 * from the file-based Revit command only in the model provider it binds into the importer and in
 * its command name.
 */
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using System;

namespace Prisarix.CAE.CadCommand.Commands.ImportRooms
{
	/// <summary>
	/// Room import from a Revit model received through a pipe.
	/// </summary>
	[CadCommand]
	public sealed class ImportRoomsFromRevitPipeCommand : ImportRoomsCommand, IImportRoomsFromRevitPipeCommand
	{
		#region::Public,Ctors

		/// <summary>
		/// The importer is built from the pipe provider before the base constructor runs, so the
		/// base command receives an importer already tied to the pipe.
		/// </summary>
		public ImportRoomsFromRevitPipeCommand(
			IAcadNetFactory acadNetFactory,
			IRoomCreator roomCreator,
			ICadOpenService openService,
			IModelFromPipeProvider modelFromPipeProvider,
			Func<IModelProvider, IRevitBuildingImporter> revitBuildingImporter,
			IRevitBuildingUserFilter userFilter,
			IFloorObjectsImporter floorObjectsImporter,
			IFloorMarkerForFloor floorMarkerForFloor
		) : base(acadNetFactory, roomCreator, openService, revitBuildingImporter(modelFromPipeProvider), userFilter, floorObjectsImporter, floorMarkerForFloor)
		{ }

		#endregion

		#region::Public,IAcadCommand

		public override string Name => "CW_REVIT_ROOM_FROM_PIPE_IMPORT";
		#endregion
	}
}
