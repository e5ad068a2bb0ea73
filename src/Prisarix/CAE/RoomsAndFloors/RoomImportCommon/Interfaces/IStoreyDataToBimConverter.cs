/*
 * Declares the contracts for importing buildings, storeys, spaces and graphic objects into floor
 * contours. An IBuildingImporter yields building views; each building holds storey views, each
 * storey holds spaces and graphic objects, and both levels expose Sort. IBuildingUserFilter turns
 * a building list into an IImportBuildingUserFilterResult holding one storey and its selected
 * rooms. IFloorDataConverter and IRoomCreator then take that result together with an
 * IBuildingModelFloorContour.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces
{
	public interface IAdjustFloorBoundaryFromSpaces
	{
		/// <summary>
		/// Takes the floor together with its space and graphic views; the companion method returns
		/// a single point for a floor.
		/// </summary>
		void AdjustFloorBoundary(IAcadContour floor, IReadOnlyList<ISpaceView> spaceViews, IReadOnlyList<IGraphicObjectView> graphicObjects);
		Point3d FloorBoundaryMarkerPosition(IAcadContour floor);
	}

	public interface IBuildingImporter
	{
		IReadOnlyList<IBuildingView> GetBuildings();
	}

	/// <summary>
	/// Storey views can be compared with one another, which lets lists of them be sorted.
	/// </summary>
	public interface IBuildingStoreyView : System.IComparable<IBuildingStoreyView>
	{
		IBuildingView Building { get; }
		string Id { get; }

		/// <summary>
		/// Name этажа. Например, Level 2
		/// </summary>
		string Name { get; }

		double Elevation { get; }
		/// <summary>
		/// Height has a setter, unlike Elevation, so it can change after the view is built.
		/// </summary>
		double Height { get; set; }

		/// <summary>
		/// Уникальный идентификатор этажа в файле. Будем устанавливать его начиная с 0, с шагом.
		/// </summary>
		int Number { get; }

		void AddSpace(ISpaceView room);
		void AddGraphicObject(IGraphicObjectView graphicObject);
		/// <summary>
		/// Number has no setter; SetStoreyNumber is the way this interface lets it be assigned.
		/// </summary>
		void SetStoreyNumber(int number);
		IReadOnlyList<ISpaceView> Spaces { get; }
		IReadOnlyList<IGraphicObjectView> GraphicObjects { get; }

		/// <summary>
		/// Sort takes no comparer, so the implementation alone fixes the ordering.
		/// </summary>
		void Sort();
	}

	public interface IBuildingUserFilter
	{
		/// <summary>
		/// The floor description and operation title are plain strings passed alongside the
		/// building list.
		/// </summary>
		IImportBuildingUserFilterResult GetFloor(string floorDescription, IReadOnlyList<IBuildingView> buildingViews, string operationTitleName);
	}

	public interface IBuildingView
	{
		string Name { get; }

		/// <summary>
		/// Уникальный идентификатор здания в файле. Будем устанавливать его начиная с 0, с шагом 1.
		/// </summary>
		int Number { get; }
		/// <summary>
		/// Returns a storey view for a given space view.
		/// </summary>
		IBuildingStoreyView GetFloorForSpace(ISpaceView space);
		IReadOnlyList<IBuildingStoreyView> Floors { get; }

		void Sort();

		/// <summary>
		/// AddFloor is the only way to add storeys; Floors exposes them as a read-only list.
		/// </summary>
		void AddFloor(IBuildingStoreyView storey);
	}

	public interface IFloorDataConverter
	{
		/// <summary>
		/// Two separate calls, one for general data and one for height data, both fed from the same
		/// filter result.
		/// </summary>
		void SetData(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storeyData);
		void SetHeightData(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storeyData);
	}

	public interface IFloorImporter
	{
		void ImportFloors();
	}

	public interface IFloorMarkerForFloor
	{
		/// <summary>
		/// Returns an IFloorMarker for a given area contour.
		/// </summary>
		IFloorMarker GetFloorMarker(IAreaContour floor);
	}

	public interface IFloorObjectsImporter
	{
		void ImportObjects(IBuildingModelFloorContour floor, IBuildingStoreyView bimStorey);
	}

	public interface IGraphicObjectView
	{
		string UniqId { get; }

		string Name { get; }
		string StoreyName { get; }
		string GraphicNameId { get; }
		IReadOnlyList<MeshView> Meshes { get; }
		Point3d InstallationPoint { get; }
		RotationData RotationData { get; }
	}

	public interface IImportBuildingUserFilterResult
	{
		IBuildingStoreyView Storey { get; }
		IReadOnlyList<ISpaceView> SelectedRooms { get; }

		/// <summary>
		/// Не имеет отношения к статусу NullObject. Нужно, когда нет помещений на этаже.
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// WorkHeight is carried with the selection as a double.
		/// </summary>
		double WorkHeight { get; }
	}

	public interface IRoomCreator
	{
		void ProcessRooms(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult filterResult);
	}

	public interface ISpaceView
	{
		string UniqId { get; }
		string Name { get; }
		string FullName { get; }
		/// <summary>
		/// A space's contour is an indexed, read-only list of 3D points.
		/// </summary>
		IReadOnlyList<Point3d> Contour { get; }
		double Height { get; }
		double ElevationStorey { get; }
		string StoreyName { get; }
		string BuildingName { get; }
		/// <summary>
		/// BuildingNumber is a string here, while IBuildingView.Number is an int.
		/// </summary>
		string BuildingNumber { get; }
	}
}
