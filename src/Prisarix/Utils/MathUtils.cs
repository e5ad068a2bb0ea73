/*
 * Geometry helpers over Point3d treated as vectors: snapping a picked point onto a polyline, plus
 * parallel, perpendicular and angle tests. The vector tests reject zero-length input and compare
 * normalized vectors, with * on Point3d used as the dot product.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;
using Prisarix.Utils.Segment;
using Prisarix.Extensions;

namespace Prisarix.Utils
{
	public static class MathUtils
	{
		/// <summary>
		/// A right angle in radians.
		/// </summary>
		public const double Degree90InRadian = Math.PI / 2;

		/// <summary>
		/// Converts an angle in degrees to radians, e.g. 180 gives π.
		/// </summary>
		public static double DegreesToRadians(double degrees) => degrees * Math.PI / 180.0;

		#region Point On Curve
		/// <summary>
		/// For each edge vertices[i-1] to vertices[i], keeps the nearest closest point whose
		/// distance from pickPoint is below tolerance times the edge length. The returned Index is
		/// the edge's end vertex i, so inserting at Index places the point between the two
		/// vertices. For example, with vertices (0,0,0) and (10,0,0), pick (5,1,0) and tolerance
		/// 0.2, the distance is 1 and the ratio 0.1, giving Index 1 at (5,0,0).
		/// </summary>
		public static InsertedPoint GetInsertPointByPickPoint(
            Point3d.Point3d pickPoint,
            IList<Point3d.Point3d> vertices,
            double tolerance,
            bool onlyPerpendicular)
		{
			double minDistance = -1;

			int index = -1;

            Point3d.Point3d lineStartPoint = Point3d.Point3d.Invalid;

            for (int i = 1; i < vertices.Count; i++)
			{
                Segment.Segment edge = new Segment.Segment(vertices[i - 1], vertices[i]);

				var closestPointFromPick = edge.GetClosestPointTo(pickPoint);

                Point3d.Point3d vectorToPickPoint = pickPoint - closestPointFromPick;

				// With onlyPerpendicular set, an edge counts only if the offset is perpendicular
				// to it or the pick lies exactly on it.
				if (closestPointFromPick.Equals(pickPoint)
					|| !onlyPerpendicular
					|| IsPerpendicular(vectorToPickPoint, edge.Vector))
				{

					if (minDistance < 0 ||
					    minDistance > vectorToPickPoint.Length())
					{
						// Zero-length edges are skipped, so the ratio never divides by zero;
						// because tolerance is relative, longer edges allow a larger distance.
						if (edge.Length > 0
						    && (vectorToPickPoint.Length() / edge.Length < tolerance))
						{
							index = i;
							lineStartPoint = closestPointFromPick;
							minDistance = vectorToPickPoint.Length();
						}
					}
				}
			}

			// index stays -1 unless some edge passed, so fewer than two vertices or no qualifying
			// edge returns null.
			if (index <= 0)
			{
				return null;
			}

			return new InsertedPoint(index, lineStartPoint);
		}
		#endregion Point On Curve

		#region Parallels

		public static bool IsCodirectional(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (!IsParallel(vectorOne, vectorTwo))
			{
				return false;
			}

			// Parallel vectors point the same way exactly when the dot product of their unit
			// vectors is positive.
			return (vectorOne.Normalize()*vectorTwo.Normalize()) > 0;
		}

		public static bool IsParallel(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (vectorOne.IsZeroLength)
			{
				return false;
			}
			if (vectorTwo.IsZeroLength)
			{
				return false;
			}
			// Using unit vectors makes the cross-product test independent of length; the tolerance
			// inside IsZeroLength decides how close to parallel counts.
			var ccross = vectorOne.Normalize().CrossProduct(vectorTwo.Normalize());
			return ccross.IsZeroLength;
		}

		public static double AngleBetweenVectors(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (vectorOne.IsZeroLength)
			{
				return 0;
			}
			if (vectorTwo.IsZeroLength)
			{
				return 0;
			}
			vectorOne = vectorOne.Normalize();
			vectorTwo = vectorTwo.Normalize();
			var cross = vectorOne.CrossProduct(vectorTwo).Length();
			var dot = vectorOne*vectorTwo;
			// Atan2 of the cross length and the dot product gives an unsigned angle in [0, π] that
			// stays accurate near 0 and π, where acos loses precision.
			return Math.Atan2(cross, dot);
		}

		/// <summary>
		/// Returns an angle in [0, 2π): when the cross product points against referenceVector, the
		/// small angle is replaced by 2π minus it. For example, from (1,0,0) to (0,1,0) with
		/// reference (0,0,-1), the cross is (0,0,1), the product is -1, and the result is 3π/2.
		/// </summary>
		public static double AngleBetweenVectors(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo, Point3d.Point3d referenceVector)
		{
			var ccross = vectorOne.CrossProduct(vectorTwo);
			if (referenceVector*ccross < 0)
			{
				return 2*Math.PI - AngleBetweenVectors(vectorOne, vectorTwo);
			}
			return AngleBetweenVectors(vectorOne, vectorTwo);
		}
		#endregion Parallels

		#region Perpendicular
		public static bool IsPerpendicular(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (vectorOne.IsZeroLength || vectorTwo.IsZeroLength)
			{
				return false;
			}
			var one = vectorOne.Normalize();
			var two = vectorTwo.Normalize();
			var angle = one.AngleTo(two);
			// Perpendicular means the cosine is within 0.005 of zero, about 0.29 degrees either
			// side of a right angle.
			return (Math.Cos(angle)).EqualsWithEpsilon(0, 0.005);
		}
		#endregion
	}
}
