/*
 * Connects the shared room-import command to a Revit model read from a file. The constructor turns
 * the file-based model provider into a Revit building importer and passes it, with the other
 * services, to the base command; besides that, the class only supplies its command name.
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
	/// Room import from a Revit model read from a file.
	/// </summary>
	[CadCommand]
	public sealed class ImportRoomsFromRevitCommand : ImportRoomsCommand, IImportRoomsFromRevitCommand
	{
		#region::Public,Ctors

		/// <summary>
		/// The importer factory runs once, while the base constructor arguments are evaluated, so
		/// each command instance keeps one importer tied to the file provider.
		/// </summary>
		public ImportRoomsFromRevitCommand(
			IAcadNetFactory acadNetFactory,
			IRoomCreator roomCreator,
			ICadOpenService openService,
			IModelFromFileProvider modelFromFileProvider,
			Func<IModelProvider, IRevitBuildingImporter> revitBuildingImporter,
			IRevitBuildingUserFilter userFilter,
			IFloorObjectsImporter floorObjectsImporter,
			IFloorMarkerForFloor floorMarkerForFloor
		) : base(acadNetFactory, roomCreator, openService, revitBuildingImporter(modelFromFileProvider), userFilter, floorObjectsImporter, floorMarkerForFloor)
		{ }

		#endregion

		#region::Public,IAcadCommand

		public override string Name => "CW_REVIT_ROOM_IMPORT";

		#endregion
	}
}
