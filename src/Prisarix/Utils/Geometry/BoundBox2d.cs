using System;
using System.Collections.Generic;

namespace Prisarix.Utils.Geometry
{
	/// <summary>
	/// An axis-aligned rectangle of the XY plane.
	/// </summary>
	[Serializable]
	public readonly struct BoundBox2d
	{
		public BoundBox2d(double minimumX, double minimumY, double maximumX, double maximumY)
		{
			MinimumX = minimumX;
			MinimumY = minimumY;
			MaximumX = maximumX;
			MaximumY = maximumY;
		}

		public double MinimumX { get; }

		public double MinimumY { get; }

		public double MaximumX { get; }

		public double MaximumY { get; }

		/// <summary>
		/// The width along X; negative for the box of no points.
		/// </summary>
		public double SizeX => MaximumX - MinimumX;

		/// <summary>
		/// The height along Y; negative for the box of no points.
		/// </summary>
		public double SizeY => MaximumY - MinimumY;

		/// <summary>
		/// The box around the points, with the coordinates read by the two selectors. For no points
		/// the minimum is +∞ and the maximum −∞.
		/// </summary>
		public static BoundBox2d FromPoints<T>(IEnumerable<T> points, Func<T, double> getX, Func<T, double> getY)
		{
			if (points == null)
			{
				throw new ArgumentNullException(nameof(points));
			}

			if (getX == null)
			{
				throw new ArgumentNullException(nameof(getX));
			}

			if (getY == null)
			{
				throw new ArgumentNullException(nameof(getY));
			}

			double minX = double.PositiveInfinity, minY = double.PositiveInfinity;
			double maxX = double.NegativeInfinity, maxY = double.NegativeInfinity;
			foreach (var point in points)
			{
				var x = getX(point);
				var y = getY(point);
				minX = Math.Min(minX, x);
				minY = Math.Min(minY, y);
				maxX = Math.Max(maxX, x);
				maxY = Math.Max(maxY, y);
			}

			return new BoundBox2d(minX, minY, maxX, maxY);
		}
	}
}
