/*
 * Tests whether a segment meets an axis-aligned box or plan rectangle by slab clipping. The
 * segment's parameter interval starts as the unit interval, and each axis narrows it to the
 * fractions where that coordinate lies within range. The segment hits only if the interval stays
 * non-empty after every axis.
 */
using System;
using System.Windows.Media.Media3D;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing
{
	internal static class SegmentClipper
	{
		public static bool IntersectsBounds(Point3d from, Point3d to, Rect3D bounds)
		{
			Interval fractions = Interval.Unit;
			return ClipToBounds(from, to, bounds, ref fractions);
		}

		public static bool IntersectsInPlan(double fromX, double fromY, double toX, double toY, BoundBox2d bounds)
		{
			Interval fractions = Interval.Unit;

			return ClipToRange(fromX, toX - fromX, new Interval(bounds.MinimumX, bounds.MaximumX), ref fractions) &&
			       ClipToRange(fromY, toY - fromY, new Interval(bounds.MinimumY, bounds.MaximumY), ref fractions);
		}

		private static bool ClipToBounds(Point3d from, Point3d to, Rect3D bounds, ref Interval fractions)
		{
			if (bounds.IsEmpty)
			{
				return false;
			}

			return ClipToRange(from.X, to.X - from.X, new Interval(bounds.X, bounds.X + bounds.SizeX), ref fractions) &&
			       ClipToRange(from.Y, to.Y - from.Y, new Interval(bounds.Y, bounds.Y + bounds.SizeY), ref fractions) &&
			       ClipToRange(from.Z, to.Z - from.Z, new Interval(bounds.Z, bounds.Z + bounds.SizeZ), ref fractions);
		}

		public static bool ClipToRange(double origin, double delta, Interval slab, ref Interval fractions)
		{
			// A segment nearly parallel to the slab, with delta within 1e-05 of zero, hits only if
			// its origin lies inside the slab, and fractions is left unchanged.
			if (delta.IsZero(1e-05))
			{
				return slab.Contains(origin);
			}

			// Example: origin 0, delta 10 and slab [2,4] give 0.2 and 0.4, while a negative delta
			// swaps them below.
			double first = (slab.Minimum - origin) / delta;
			double second = (slab.Maximum - origin) / delta;

			if (first > second)
			{
				(first, second) = (second, first);
			}

			fractions = new Interval(Math.Max(fractions.Minimum, first), Math.Min(fractions.Maximum, second));

			return !fractions.IsEmpty;
		}
	}
}
