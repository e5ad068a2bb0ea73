/*
 * Models a room element as a Center point and an axis frame, with no connection points.
 * TransformBy rotates and shifts Center and then turns the axes, using the same two-step rotation
 * as element models but without their orientation checks. CpPoints, Connections, ExistWay and
 * Virtual are fixed values, so a room never takes part in connections.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.Acad.ObjectsStuff.Point3DExtension;

namespace Prisarix.Acad.BuildingModel
{
	public sealed class RoomElementModel : IBuildingModelObject
	{
		public List<IViewPart> ViewParts { get; } = new List<IViewPart>();

		public RoomElementModel(GlobalId owner, IBuildingModelObjectViewCreator viewCreator)
		{
			Owner = owner;
			ViewCreator = viewCreator;
		}

		public AcadSystemLayer Layer { get; set; }
		public object PropertiesObject { get; set; }
		public GlobalId? ParentOwner { get; set; }

		public void TransformBy(Point3d shift, Point3d rotation)
		{
			// Center is moved before the axes turn. Neither step reads what the other changes.
			Center = Center.GetRotated(rotation) + shift;
			Rotate(rotation);
		}

		/// <summary>
		/// Center becomes Center - markerPoint, raised by absolutHeight: Center (5, 5, 0), marker
		/// (1, 1, 0) and height 100 give (4, 4, 100).
		/// </summary>
		public void MoveToRealPosition(Point3d markerPoint, double absolutHeight)
		{
			var shift = Center - markerPoint;

			shift = new Point3d(shift.X, shift.Y, shift.Z + absolutHeight);

			Center = shift;
		}

		public void MoveToPosition(Point3d position, Point3d rotation)
		{
		}

		public bool HasLocalTransformation => true;

		public Point3d Center { get; set; }

		public Point3d AxisZ { get; set; } = Point3d.AxeZ;

		public Point3d AxisX { get; set; } = Point3d.AxeX;

		private Point3d? axisY;
		public Point3d AxisY
		{
			get => axisY ?? AxisX.GetRotated(AxisZ, Math.PI / 2);

			set => axisY = value;
		}

		/// <summary>
		/// The rotation is split into a turn about Z by the XY projection's angle from X, then a
		/// tilt toward the full vector about the horizontal perpendicular of that projection. A
		/// vertical vector uses the X axis as its projection.
		/// </summary>
		public void Rotate(Point3d rotation)
		{
			var projRotation = new Point3d(rotation.X, rotation.Y, 0);
			
			if (projRotation == Point3d.Zero)
				projRotation = Point3d.AxeX;
			
			var angle = MathUtils.AngleBetweenVectors(projRotation, Point3d.AxeX, new Point3d(0, 0, -1));
			Rotate(angle, Point3d.AxeZ);

			angle = MathUtils.AngleBetweenVectors(new Point3d(rotation.X, rotation.Y, rotation.Z), projRotation, projRotation.RotateBy(-Math.PI / 2, Point3d.AxeZ));
			
			Rotate(angle, projRotation.RotateBy(Math.PI / 2, Point3d.AxeZ));
		}

		public double Angle;

		/// <summary>
		/// Angle follows rotations about axes parallel to AxisX: it is added when codirectional and
		/// subtracted when opposite. AxisY is not stored, so it follows the new AxisX and AxisZ.
		/// </summary>
		public void Rotate(double angle, Point3d axe)
		{
			if (MathUtils.IsParallel(AxisX, axe))
				Angle += MathUtils.IsCodirectional(AxisX, axe) ? angle : -angle;
			
			AxisX = AxisX.RotateBy(angle, axe);
			AxisZ = AxisZ.RotateBy(angle, axe);
		}

		public List<Point3d> CpPoints => new List<Point3d>();

		public IBuildingModelObjectViewCreator ViewCreator { get; }

		public GlobalId Owner { get; set; }
		/// <summary>
		/// Each read returns a new empty dictionary, so entries added to it are not kept.
		/// </summary>
		public Dictionary<int, LinkPointModel> Connections => new Dictionary<int, LinkPointModel>();
		public bool ExistWay => false;
		public bool Virtual => false;
        
		public IBuildingModelFloorContour Floor { get; private set; }

		public void SetFloor(IBuildingModelFloorContour floor)
		{
			Floor = floor;
		}
	}
}
