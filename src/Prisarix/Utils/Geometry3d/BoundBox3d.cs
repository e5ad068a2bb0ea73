using System;
using Prisarix.Utils.Point3d;

namespace Prisarix.Utils.Geometry3d
{
	/// <summary>
	/// An axis-aligned box of the drawing space. A new box is empty (<see cref="IsInvalid"/>) and
	/// grows with each point or box added to it.
	/// </summary>
	[Serializable]
	public sealed class BoundBox3d
	{
		public BoundBox3d()
		{
			Min = Point3d.Point3d.Invalid;
			Max = Point3d.Point3d.Invalid;
		}

		/// <summary>
		/// The box spanned by two corners given in any order.
		/// </summary>
		public BoundBox3d(Point3d.Point3d first, Point3d.Point3d second) : this()
		{
			AddPoint(first);
			AddPoint(second);
		}

		public Point3d.Point3d Min { get; private set; }

		public Point3d.Point3d Max { get; private set; }

		/// <summary>
		/// True while nothing has been added to the box.
		/// </summary>
		public bool IsInvalid()
		{
			return Min.IsInvalid || Max.IsInvalid;
		}

		public void AddPoint(Point3d.Point3d point)
		{
			if (point.IsInvalid)
			{
				return;
			}

			if (IsInvalid())
			{
				Min = point;
				Max = point;
				return;
			}

			Min = new Point3d.Point3d(Math.Min(Min.X, point.X), Math.Min(Min.Y, point.Y), Math.Min(Min.Z, point.Z));
			Max = new Point3d.Point3d(Math.Max(Max.X, point.X), Math.Max(Max.Y, point.Y), Math.Max(Max.Z, point.Z));
		}

		/// <summary>
		/// Grows the box to take in other; an empty or null box changes nothing.
		/// </summary>
		public void AddBoundBox(BoundBox3d other)
		{
			if (other == null || other.IsInvalid())
			{
				return;
			}

			AddPoint(other.Min);
			AddPoint(other.Max);
		}

		/// <summary>
		/// Scales both corners about the origin, each axis by its own factor, as the points of a
		/// scaled graphic are scaled. An empty box stays empty.
		/// </summary>
		public void Scale(double xScale, double yScale, double zScale)
		{
			if (IsInvalid())
			{
				return;
			}

			var first = Min.GetScaled(xScale, yScale, zScale);
			var second = Max.GetScaled(xScale, yScale, zScale);
			Min = Point3d.Point3d.Invalid;
			Max = Point3d.Point3d.Invalid;
			AddPoint(first);
			AddPoint(second);
		}

		public override string ToString()
		{
			return IsInvalid() ? "{empty}" : $"{{{Min} - {Max}}}";
		}
	}
}
