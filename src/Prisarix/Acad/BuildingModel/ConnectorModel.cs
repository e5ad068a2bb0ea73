/*
 * Models a connector as an ordered list of points: the first point is its center, and the first
 * and last points are its two connection points. TransformBy, Rotate and the move methods change
 * the points in place, and Shift keeps the last translation applied. Orientation is held apart
 * from the points, as AxisZ plus Angle, and AxisX and AxisY are derived from those two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.Acad.ObjectsStuff.Point3DExtension;
using Point3DExtension = Prisarix.Acad.ObjectsStuff.Point3DExtension;

namespace Prisarix.Acad.BuildingModel
{
	public class ConnectorModel : IBuildingModelObject
	{
		public List<IViewPart> ViewParts { get; } = new List<IViewPart>();

		public List<Point3d> Points { get; } = new List<Point3d>();

		public ConnectorModel(GlobalId owner, IBuildingModelObjectViewCreator viewCreator)
		{
			Owner = owner;
			ExistWay = true;
			ViewCreator = viewCreator;
		}

		public bool IsWhSwapped { get; set; }
		public AcadSystemLayer Layer { get; set; }
		public object PropertiesObject { get; set; }
		public GlobalId? ParentOwner { get; set; }

		public void AddPoint(Point3d point)
		{
			Points.Add(point);
		}

		/// <summary>
		/// The points are rotated before the shift, so the shift itself is not rotated. Shift adds
		/// up over calls, while MoveToRealPosition overwrites it.
		/// </summary>
		public void TransformBy(Point3d shift, Point3d rotation)
		{
			Rotate(rotation);

			Shift += shift;

			for (int i = 0; i < Points.Count; i++)
			{
				Points[i] += shift;
			}
		}

		/// <summary>
		/// The offset is (0, 0, absolutHeight) minus markerPoint, so a marker at (10, 20, 0) with
		/// height 3000 moves every point by (-10, -20, 3000).
		/// </summary>
		public void MoveToRealPosition(Point3d markerPoint, double absolutHeight)
		{
			Point3d shift = new Point3d(0, 0, absolutHeight) - markerPoint;

			Shift = shift;

			for (int i = 0; i < Points.Count; i++)
			{
				Points[i] += shift;
			}
		}

		public Point3d Shift { get; private set; }

		/// <summary>
		/// Negating position makes the shift equal to +position: position (10, 5, 0) gives (0,0,0)
		/// - (-10,-5,0) = (10, 5, 0).
		/// </summary>
		public void MoveToPosition(Point3d position, Point3d rotation)
		{
			Rotate(rotation);

			MoveToRealPosition(position * -1, 0);
		}

		public bool HasLocalTransformation => true;

		/// <summary>
		/// First() throws when Points is empty, so reading Center needs at least one point.
		/// </summary>
		public Point3d Center
		{
			get => Points.First();
			// Moves every point by the same offset, so the first point lands on the new center.
			set
			{
				var offset = value - Points.First();
				for (int i = 0; i < Points.Count; i++)
				{
					Points[i] += offset;
				}
			}
		}

		private Point3d _axisZ = Point3d.AxeZ;

		public Point3d AxisZ
		{
			get => _axisZ;
			set => _axisZ = value;
		}

		public Point3d AxisX
		{
			get => Point3DExtension.GetXAxisForThis(AxisZ).RotateBy(Angle, AxisZ);
			// Stored as the angle from the base X axis of AxisZ, measured about AxisZ.
			set => Angle = MathUtils.AngleBetweenVectors(Point3DExtension.GetXAxisForThis(AxisZ), value, AxisZ);
		}

		/// <summary>
		/// AxisY is kept 90 degrees from AxisX about AxisZ. The setter turns the value back by -90
		/// degrees and stores it through AxisX, which means it ends up in Angle.
		/// </summary>
		public Point3d AxisY
		{
			get => AxisX.GetRotated(AxisZ, Math.PI / 2);
			set => AxisX = value.GetRotated(AxisZ, -Math.PI / 2);
		}

		public void Rotate(Point3d rotation)
		{
			if (rotation.IsZeroLength) return;

			for (int i = 0; i < Points.Count; i++)
			{
				Points[i] = Points[i].GetRotated(rotation);
			}
		}

		public void Rotate(double angle, Point3d axe)
		{
		}

		public double Angle { get; set; }

		/// <summary>
		/// Lists the first and last points as indices 0 and 1 of GetCpIndexByPosition. A single
		/// point appears twice, and an empty list gives an empty result.
		/// </summary>
		public List<Point3d> CpPoints => Points.Count == 0 ? new List<Point3d>() : new List<Point3d>{ Points[0], Points[Points.Count-1]};

		public IBuildingModelObjectViewCreator ViewCreator { get; }

		public GlobalId Owner { get; set; }

		public bool ExistWay { get; set; }

		public bool Virtual { get; set; }

		public IBuildingModelFloorContour Floor { get; private set; }

		public void SetFloor(IBuildingModelFloorContour floor)
		{
			Floor = floor;
		}
		
		public Dictionary<int, LinkPointModel> Connections { get; } = new Dictionary<int, LinkPointModel>();
		/// <summary>
		/// Gives 0 when the point equals the first point and 1 when it equals the last. When both
		/// ends match, the nearer end is taken. Otherwise it returns false with ind set to 0.
		/// Throws when Points is empty.
		/// </summary>
		public bool GetCpIndexByPosition(Point3d connectionPoint, out int ind)
		{
			var firstPoint = Points.First();
			var lastPoint = Points.Last();

			if (firstPoint == connectionPoint)
			{
				if (lastPoint == connectionPoint)
				{
					ind = GetIndexOfNearestPoint(lastPoint, firstPoint, connectionPoint);
					return true;
				}
				ind = 0;
				return true;
			}
			if (lastPoint == connectionPoint)
			{
				ind = 1;
				return true;
			}
			ind = 0;
			return false;
		}

		private static int GetIndexOfNearestPoint(Point3d lastPoint, Point3d firstPoint, Point3d pickPoint)
		{
			// On a tie the last point wins (index 1).
			return (lastPoint - pickPoint).Length() <= (firstPoint - pickPoint).Length() ? 1 : 0;
		}
	}
}
