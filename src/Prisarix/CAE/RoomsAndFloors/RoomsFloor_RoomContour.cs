/*
 * Describes a room contour that is a container, a building-model contour and a rectangle
 * calculator, together with a creator for rooms, door templates and contours. UniqId, name, index,
 * description and height are settable; area, floor and building index are read-only.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Common.Nets;
using Prisarix.CAE.Contours;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.RoomsAndFloors;

public interface IRoomContour : IObjectContainerContour, IBuildingModelContour, IRectangleCalculator
{
	string UniqId { get; set; }
	string RoomDescriptionEx { get; }
	int BuildingIndex { get; }
	int RoomFloor { get; }
	string RoomName { get; set; }
	double RoomIndexD { get; set; }
	double RoomArea { get; }
	string RoomDescription { get; set; }
	double RoomHeightMm { get; set; }
}

public interface IRoomContourCreator : IContourCreator
{
	/// <summary>
	/// CreateRoom and CreateContour restrict T to reference types implementing IRoomContour; only
	/// CreateContour returns the result.
	/// </summary>
	void CreateRoom<T>()
		where T : class, IRoomContour;

	DoorTemplate CreateDoorTemplate();
	void SaveTemplates(List<DoorTemplate> templates);
	List<DoorTemplate> LoadDoorTemplates();

	IRoomContour CreateContour<T>() where T : class, IRoomContour;

	/// <summary>
	/// Places no constraint on T and returns concrete RoomContour objects.
	/// </summary>
	List<RoomContour> GetAllRoomsFromCurrentPage<T>();

	void UpdateGeometry(IRoomContour room, IReadOnlyList<ContourSegmentElement> bounds);
}
