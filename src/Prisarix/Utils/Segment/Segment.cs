using System;

namespace Prisarix.Utils.Segment
{
	/// <summary>
	/// A straight segment of the drawing space from StartPoint to EndPoint.
	/// </summary>
	[Serializable]
	public class Segment
	{
		public Segment(Point3d.Point3d startPoint, Point3d.Point3d endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		public Point3d.Point3d StartPoint { get; }

		public Point3d.Point3d EndPoint { get; }

		/// <summary>
		/// The vector from StartPoint to EndPoint.
		/// </summary>
		public Point3d.Point3d Vector => EndPoint - StartPoint;

		public double Length => Vector.Length();

		/// <summary>
		/// The point of the segment nearest to point: its projection on the line, kept between the
		/// two ends. A segment of zero length gives its start point.
		/// </summary>
		public Point3d.Point3d GetClosestPointTo(Point3d.Point3d point)
		{
			var vector = Vector;
			var lengthSquared = vector * vector;
			if (lengthSquared == 0)
			{
				return StartPoint;
			}

			var fraction = (point - StartPoint) * vector / lengthSquared;
			fraction = Math.Max(0, Math.Min(1, fraction));
			return StartPoint + vector * fraction;
		}

		public override string ToString()
		{
			return $"{StartPoint} - {EndPoint}";
		}
	}
}
