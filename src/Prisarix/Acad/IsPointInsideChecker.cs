/*
 * Tests whether a point lies inside a closed polygon in the XY plane by ray casting. A
 * bounding-box check rejects far points first. A ray from the point to just past the box's right
 * side is then checked against each edge, with the last vertex joined back to the first. Each
 * crossing flips a parity flag. A point found on an edge returns considerPointOnWalls.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
	public static class IsPointInsideChecker
	{
		private enum IntersectionResult
		{
			OneIntersectionPoint,
			ChunksAreParallel,
			NoIntersection,
			BorderIntersection
		}

		private const double Eps = 1e-6;

		public static bool IsPointInside(
			Point3d test,
			IReadOnlyList<Point3d> curvePoints,
			bool considerPointOnWalls = true)
		{
			var bounds = BoundBox2d.FromPoints(curvePoints, point => point.X, point => point.Y);

			return IsPointInside(test, curvePoints, bounds, considerPointOnWalls);
		}

		public static bool IsPointInside(
			Point3d test,
			IReadOnlyList<Point3d> curvePoints,
			BoundBox2d bounds,
			bool considerPointOnWalls = true)
		{
			var maxX = bounds.MaximumX;
			if (
				IsNotNearlyInsideContour(maxX, bounds.MinimumX, bounds.MaximumY, bounds.MinimumY, test)
				)
				return false;

			var intersectCount = 0;
			for (var i = 0; i < curvePoints.Count; i++)
			{
				var next = i == curvePoints.Count - 1 ? 0 : i + 1;
				if (curvePoints[i] == curvePoints[next])
					continue;

				// If the point's Y is within 1e-5 of an edge end, the ray's far end is raised by
				// 2e-5, tilting it so it avoids running exactly through that vertex.
				var epsY = 0d;
				if (test.Y.EqualsWithEpsilon(curvePoints[i].Y, 1e-5) ||
				    test.Y.EqualsWithEpsilon(curvePoints[next].Y, 1e-5)
				)
					epsY = 2e-5;

				var result = CheckIntersection(
					new Point3d(test.X, test.Y, 0),
					new Point3d(maxX + 1e-5, test.Y + epsY, 0),
					curvePoints[i],
					curvePoints[next]
				);
				switch (result)
				{
					case IntersectionResult.NoIntersection:
					case IntersectionResult.ChunksAreParallel:
						continue;
					case IntersectionResult.BorderIntersection:
						return considerPointOnWalls;
					case IntersectionResult.OneIntersectionPoint:
						// Parity toggle: 0 becomes 1 and 1 becomes 0. Example: for the square
						// (0,0),(10,0),(10,10),(0,10) and point (5,5), only the edge at X=10 is
						// crossed, so the count ends at 1 and the point is inside.
						intersectCount = 1 - intersectCount;
						break;
				}
			}

			return intersectCount == 1;
		}

		private static IntersectionResult CheckIntersection(
			Point3d a1,
			Point3d a2,
			Point3d b1,
			Point3d b2
		)
		{
			//проверка попадания на отрезок
			var tb2 = (a1.X - b2.X) / (b1.X - b2.X);
			// These two tests catch the point lying on the edge, parameterising it first by X and
			// then by Y. For a vertical or horizontal edge the division yields infinity or NaN,
			// the comparison fails, and the other test covers that case.
			var tempCheck = Math.Abs((tb2 * b1.Y) + ((1 - tb2) * b2.Y) - a1.Y) < Eps;
			if (tempCheck && tb2 is >= 0 and <= 1)
				return IntersectionResult.BorderIntersection;

			tb2 = (a1.Y - b2.Y) / (b1.Y - b2.Y);
			tempCheck = Math.Abs((tb2 * b1.X) + ((1 - tb2) * b2.X) - a1.X) < Eps;
			if (tempCheck && tb2 is >= 0 and <= 1)
				return IntersectionResult.BorderIntersection;

			//решение методом Крамера системы линейных уравнений
			var div = ((a1.X - a2.X) * (b2.Y - b1.Y)) - ((a1.Y - a2.Y) * (b2.X - b1.X));
			if (Math.Abs(div) < Eps)
				return IntersectionResult.ChunksAreParallel;

			var numTa = ((a1.X - b1.X) * (b2.Y - b1.Y)) - ((a1.Y - b1.Y) * (b2.X - b1.X));
			var numTb = ((a1.X - a2.X) * (a1.Y - b1.Y)) - ((a1.Y - a2.Y) * (a1.X - b1.X));
			var ta = numTa / div;
			var tb = numTb / div;

			// A ta near zero means the crossing is at the point itself, so the point lies on the
			// edge.
			if (Math.Abs(ta) < Eps && tb is >= 0 and <= 1)
				return IntersectionResult.BorderIntersection;

			return ta >= 0 && tb >= 0 && tb <= 1
				? IntersectionResult.OneIntersectionPoint
				: IntersectionResult.NoIntersection;
		}

		private static bool IsNotNearlyInsideContour(
			double maxX,
			double minX,
			double maxY,
			double minY,
			Point3d test
		) =>
			(test.X > maxX && !test.X.EqualsWithEpsilon(maxX, 1e-5)) ||
			(test.X < minX && !test.X.EqualsWithEpsilon(minX, 1e-5)) ||
			(test.Y > maxY && !test.Y.EqualsWithEpsilon(maxY, 1e-5)) ||
			(test.Y < minY && !test.Y.EqualsWithEpsilon(minY, 1e-5));
	}
}
