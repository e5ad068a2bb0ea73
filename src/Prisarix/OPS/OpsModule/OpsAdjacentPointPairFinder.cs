/*
 * Finds pairs of points that count as adjacent: a pair is kept unless some third point is strictly
 * closer to both of its ends than the ends are to each other. A symmetric distance table is built
 * once, then each pair i<t is tested against every other point, so the cost is cubic in the point
 * count.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.OpsModule
{
	public readonly record struct OpsAdjacentPointPair(int FirstIndex, int SecondIndex, double Distance);

	public static class OpsAdjacentPointPairFinder
	{
		public static IReadOnlyList<OpsAdjacentPointPair> Find(IReadOnlyList<Point3d> points)
		{
			Guard.ThrowIf.Argument.IsNull(points, nameof(points));

			double[,] distances = GetDistances(points);
			List<OpsAdjacentPointPair> pairs = new();

			for (int i = 0; i < points.Count; i++)
			{
				for (int t = i + 1; t < points.Count; t++)
				{
					if (HasPointBetween(distances, i, t)) continue;

					pairs.Add(new OpsAdjacentPointPair(i, t, distances[i, t]));
				}
			}

			return pairs;
		}

		private static double[,] GetDistances(IReadOnlyList<Point3d> points)
		{
			// The diagonal stays zero and each distance is computed once and mirrored.
			double[,] distances = new double[points.Count, points.Count];

			for (int first = 0; first < points.Count; first++)
			{
				for (int second = first + 1; second < points.Count; second++)
				{
					double distance = points[first].DistanceTo(points[second]);

					distances[first, second] = distance;
					distances[second, first] = distance;
				}
			}

			return distances;
		}

		private static bool HasPointBetween(double[,] distances, int first, int second)
		{
			double pairDistance = distances[first, second];
			int count = distances.GetLength(0);

			for (int middle = 0; middle < count; middle++)
			{
				if (middle == first || middle == second) continue;

				// Example: points at 0, 1 and 2 on a line; pair (0,2) has distance 2 and point 1
				// is 1 from each end, so the pair is dropped, while (0,1) and (1,2) remain.
				if (distances[first, middle] < pairDistance && distances[second, middle] < pairDistance) return true;
			}

			return false;
		}
	}
}
