/*
 * Runs a room import onto a chosen floor contour. It resolves the contour and requires a floor
 * marker on it. It then asks an importer for candidate buildings and lets the user pick a storey
 * through a filter. Finally it creates rooms and imports floor objects for that storey. Subclasses
 * supply the command name and the concrete importer and filter, and may override OnRoomsImported,
 * which runs last. Each step that finds nothing stops quietly, except a missing floor marker,
 * which shows an error box first.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prisarix.CAE.CadCommand.Commands.ImportRooms
{
	public abstract class ImportRoomsCommand : IImportRoomsCommand
	{
		#region::Public,Ctors

		protected ImportRoomsCommand(
			IAcadNetFactory acadNetFactory,
			IRoomCreator roomCreator,
			ICadOpenService openService,
			IBuildingImporter buildingImporter,
			IBuildingUserFilter userFilter,
			IFloorObjectsImporter floorObjectsImporter,
			IFloorMarkerForFloor floorMarkerForFloor
		)
		{
			// All seven collaborators are rejected here if null, so the Invoke path can use them
			// without checks.
			Guard.ThrowIf.Argument.IsNull(floorObjectsImporter);
			Guard.ThrowIf.Argument.IsNull(userFilter);
			Guard.ThrowIf.Argument.IsNull(buildingImporter);
			Guard.ThrowIf.Argument.IsNull(openService);
			Guard.ThrowIf.Argument.IsNull(roomCreator);
			Guard.ThrowIf.Argument.IsNull(acadNetFactory);
			Guard.ThrowIf.Argument.IsNull(floorMarkerForFloor);

			_roomCreator = roomCreator;
			_openService = openService;
			_buildingImporter = buildingImporter;
			_userFilter = userFilter;
			_floorObjectsImporter = floorObjectsImporter;
			_acadNetFactory = acadNetFactory;
			_floorMarkerForFloor = floorMarkerForFloor;
		}

		#endregion

		#region::Public,IAcadCommand

		public abstract string Name { get; }

		public string Group => AcadCommandNames.CWP_CAE_TOOLBAR_CMDS;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectsSelect;

		/// <summary>
		/// Takes the already selected floor contour or prompts for one, and passes its id on; no
		/// pick yields the null id, which the overload ignores.
		/// </summary>
		public void Invoke()
		{
			GlobalId contourId = GetFloorContourId();
			Invoke(contourId);
		}

		public void Invoke(GlobalId contourId)
		{
			if (contourId.IsNull)
			{
				return;
			}

			// A new net is loaded for the contour's paper before the contour is opened from it; a
			// non-floor object gives null through the cast and ends the command.
			var net = _acadNetFactory.NewNet();
			net.Load(contourId.paperId);
			var floor = net.OpenObject(contourId) as IBuildingModelFloorContour;

			if (floor == null)
			{
				return;
			}

			IFloorMarker floorMarker = null;
			// The marker lookup needs an IAcadContour, so a floor contour that is not one leaves
			// floorMarker null and lands in the error branch.
			if (floor is IAcadContour contour)
			{
				floorMarker = _floorMarkerForFloor.GetFloorMarker(contour);
			}
			if (floorMarker == null)
			{
				MessageBox.Show(
					CaeProjectLocalizationDictionary.УЭтажаНеЗаданМаркерСовмещенияОперацияБудетПрервана.GetLocalizedString(),
					CaeProjectLocalizationDictionary.Ошибка.GetLocalizedString()
				);
				return;
			}

			IReadOnlyList<IBuildingView> buildings = _buildingImporter.GetBuildings();
			if (buildings.Count == 0)
			{
				return;
			}

			// The label shown to the user joins the two descriptions, for example "B1" and "Level
			// 2" become "B1 : Level 2".
			string floorName = floor.BuildingDescription + " : " + floor.FloorDescription;
			IImportBuildingUserFilterResult locals = _userFilter.GetFloor(
				floorName,
				buildings,
				PlatformLocalizationDictionary.Обновить.GetLocalizedString()
			);
			// A cancelled or empty choice ends the command before any room is touched.
			if (locals == null || locals.IsEmpty)
			{
				return;
			}
			// Rooms are created first, then objects for the chosen storey are imported, and the
			// subclass hook runs only after both.
			_roomCreator.ProcessRooms(floor, locals);
			_floorObjectsImporter.ImportObjects(floor, locals.Storey);
			OnRoomsImported(floor, locals);
		}

		#endregion

		#region::Protected,Methods,Virtual

		/// <summary>
		/// Hook for subclasses that runs only after a complete import; the base does nothing.
		/// Despite its name, the second argument is the whole filter result.
		/// </summary>
		protected virtual void OnRoomsImported(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storey)
		{

		}

		#endregion
		
		#region::Private,Methods

		private GlobalId GetFloorContourId()
		{
			// No pick, or a pick that is not an IAcadObject, falls back to default, which is the
			// null GlobalId.
			return (_openService.GetSelectedOrSelectObject<IBuildingModelFloorContour>() as IAcadObject)?.AcId ?? default;
		}

		#endregion

		#region::Private,Fields

		private readonly IAcadNetFactory _acadNetFactory;
		private readonly IRoomCreator _roomCreator;
		private readonly ICadOpenService _openService;
		private readonly IBuildingImporter _buildingImporter;
		private readonly IBuildingUserFilter _userFilter;
		private readonly IFloorObjectsImporter _floorObjectsImporter;
		private readonly IFloorMarkerForFloor _floorMarkerForFloor;

		#endregion
	}
}
