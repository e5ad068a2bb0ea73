using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
	/// <summary>
	/// One segment of a room or area contour: its end points, the tangent vectors at both ends and
	/// the points that approximate it (two for a straight segment, more for a curved one).
	/// </summary>
	public sealed class ContourSegmentElement
	{
		public ContourSegmentElement()
		{
		}

		public ContourSegmentElement(Point3d startPoint, Point3d endPoint, Point3d startVector, Point3d endVector,
			IEnumerable<Point3d> aproximatedPoints)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
			StartVector = startVector;
			EndVector = endVector;
			if (aproximatedPoints != null)
			{
				AproximatedPoints.AddRange(aproximatedPoints);
			}
		}

		public Point3d StartPoint { get; set; }

		public Point3d EndPoint { get; set; }

		/// <summary>
		/// The tangent direction at the start point.
		/// </summary>
		public Point3d StartVector { get; set; }

		/// <summary>
		/// The tangent direction at the end point.
		/// </summary>
		public Point3d EndVector { get; set; }

		/// <summary>
		/// The chord from the start point to the end point.
		/// </summary>
		public Point3d Direction => EndPoint - StartPoint;

		public List<Point3d> AproximatedPoints { get; } = new List<Point3d>();

		/// <summary>
		/// A copy with its own list of approximating points, so changes to it do not reach this
		/// segment.
		/// </summary>
		public ContourSegmentElement CreateCopy()
		{
			return new ContourSegmentElement(StartPoint, EndPoint, StartVector, EndVector, AproximatedPoints);
		}
	}
}
