/*
 * Replaces a floor contour with an axis-aligned rectangle that encloses the floor's spaces and
 * graphic objects with a margin. AdjustFloorBoundary first finds the floor's marker position.
 * SpacesAdjustBoundBox then gathers every space contour point and every mesh vertex of each
 * graphic object, and GetGraphicObjectPoints places those vertices using the object's rotation and
 * installation point. The resulting box is shifted by the marker position and extended to contain
 * it, and AdjustFloor writes the padded rectangle back to the floor and refreshes its view.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

[Component]
public sealed class AdjustFloorBoundaryFromSpaces : IAdjustFloorBoundaryFromSpaces
{
	private readonly IFloorMarkerForFloor _floorMarkerForFloor;

	public AdjustFloorBoundaryFromSpaces(IFloorMarkerForFloor floorMarkerForFloor)
	{
		Ensure.That(floorMarkerForFloor).IsNotNull();

		_floorMarkerForFloor = floorMarkerForFloor;
	}
	
	public void AdjustFloorBoundary(IAcadContour floor, IReadOnlyList<ISpaceView> spaceViews, IReadOnlyList<IGraphicObjectView> graphicObjects)
	{
		Ensure.That(graphicObjects).IsNotNull();
		Ensure.That(spaceViews).IsNotNull();
		Ensure.That(floor).IsNotNull();
		
		Point3d markerPosition = FloorBoundaryMarkerPosition(floor);
		BoundBox3d adjustBoundBox = SpacesAdjustBoundBox(spaceViews, graphicObjects, markerPosition);

		AdjustFloor(floor, adjustBoundBox);
	}

	public Point3d FloorBoundaryMarkerPosition(IAcadContour floor)
	{
		// When no marker is found, the position falls back to the default Point3d value.
		IAreaObject? marker = _floorMarkerForFloor.GetFloorMarker(floor);
		return marker?.AreaPosition ?? default;
	}

	private void AdjustFloor(IAcadContour floor, BoundBox3d adjustBoundBox)
	{
		double adjust_by_x = System.Math.Abs(adjustBoundBox.Max.X - adjustBoundBox.Min.X) * 0.05;
		double adjust_by_y = System.Math.Abs(adjustBoundBox.Max.Y - adjustBoundBox.Min.Y) * 0.05;

		// The margin is 5% of the box's larger side and is applied on both axes: for a 20 by 10
		// box, 1 and 0.5 give a margin of 1, so the rectangle runs from Min - 1 to Max + 1.
		double adjust = System.Math.Max(adjust_by_x, adjust_by_y);

		// Five vertices at z = 0 go around the corners, and the last repeats the first to close
		// the contour.
		var vertexArray = new List<Point3d>(5)
		{
			new Point3d(adjustBoundBox.Min.X - adjust, adjustBoundBox.Min.Y - adjust, 0),
			new Point3d(adjustBoundBox.Min.X - adjust, adjustBoundBox.Max.Y + adjust, 0),
			new Point3d(adjustBoundBox.Max.X + adjust, adjustBoundBox.Max.Y + adjust, 0),
			new Point3d(adjustBoundBox.Max.X + adjust, adjustBoundBox.Min.Y - adjust, 0),
			new Point3d(adjustBoundBox.Min.X - adjust, adjustBoundBox.Min.Y - adjust, 0)
		};
		
		floor.SetVertexArray(vertexArray);
		floor.UpdateView();
	}

	private BoundBox3d SpacesAdjustBoundBox(IReadOnlyList<ISpaceView> roomViews, IReadOnlyList<IGraphicObjectView> graphicObjects, Point3d markerPosition)
	{
		BoundBox3d result = new BoundBox3d();
		
		foreach(Point3d point in roomViews.SelectMany(s => s.Contour))
		{
			result.AddPoint(point);
		}

		foreach (var graphicObject in graphicObjects)
		{
			IEnumerable<Point3d> graphicObjectPoints = GetGraphicObjectPoints(graphicObject);
			foreach (var point in graphicObjectPoints)
			{
				result.AddPoint(point);
			}
		}
		
		BoundBox3d adjustBoundBox = new BoundBox3d(result.Max + markerPosition, result.Min + markerPosition);
		adjustBoundBox.AddPoint(markerPosition);
		return adjustBoundBox;
	}

	private IEnumerable<Point3d> GetGraphicObjectPoints(IGraphicObjectView graphicObject)
	{
		RotationData rotationData = graphicObject.RotationData;
		Matrix3d rotationMatrix = new Matrix3d();

		// The origin is zero, so the matrix only rotates into the object's basis; the installation
		// point is added afterwards as the translation.
		rotationMatrix.SetToCoordinateSystem(Point3d.Zero, rotationData.BasisX, rotationData.BasisY, rotationData.BasisZ);
		
		return graphicObject.Meshes
			.SelectMany((MeshView m) => m.Mesh)
			.SelectMany(t => t.Vertices)
			.Select(v => VectorToPointConvertor.ConvertToPoint(v) * rotationMatrix + graphicObject.InstallationPoint);
	}
}
