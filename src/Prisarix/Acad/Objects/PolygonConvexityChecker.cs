/*
 * Decides whether a polygon outline is convex in the XY plane; Z is ignored. It first drops
 * consecutive duplicate vertices and a closing vertex that repeats the first one. It then walks
 * every vertex triple cyclically and requires all turns that are not negligible to have the same
 * sign.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Objects;

public static class PolygonConvexityChecker
{
    public static bool IsConvex(IReadOnlyList<Point3d> rawPoints)
    {
        var points = new List<Point3d>(rawPoints.Count);
        for (int i = 0; i < rawPoints.Count; i++)
        {
            var point = rawPoints[i];
            if (points.Count != 0)
            {
                // Points within 1e-5 of the previously kept point are skipped. For example, [A, A,
                // B] becomes [A, B].
                if (points[^1].Equals(point, 1e-5))
                {
                    continue;
                }
            }
            points.Add(point);
        }
        if (points.Count > 1)
        {
            // A closing point equal to the first is removed, so the wrap-around does not form a
            // zero-length edge.
            if (points[0].Equals(points[^1], 1e-5))
            {
                points.RemoveAt(points.Count - 1);
            }
        }
        int count = points.Count;
        // Fewer than three distinct vertices cannot form a polygon.
        if (count < 3)
        {
            return false;
        }
        int sign = 0;
        for (int i = 0; i < count; i++)
        {
            var p1 = points[i];
            var p2 = points[(i + 1) % count];
            var p3 = points[(i + 2) % count];
            double dx1 = p2.X - p1.X;
            double dy1 = p2.Y - p1.Y;
            double dx2 = p3.X - p2.X;
            double dy2 = p3.Y - p2.Y;
            double l1 = Math.Sqrt(dx1 * dx1 + dy1 * dy1);
            double l2 = Math.Sqrt(dx2 * dx2 + dy2 * dy2);
            if (l1.IsZero() || l2.IsZero()) continue;
            // The normalised cross product is the sine of the turn angle. For the square
            // (0,0),(1,0),(1,1),(0,1), the first turn gives dx1=1, dy1=0, dx2=0, dy2=1, so sin=1
            // and sign=1. Every other turn is also +1, so the result is true. Turns with |sin| at
            // most 1e-5 are collinear and leave sign unchanged.
            double sinAngle = (dx1 * dy2 - dy1 * dx2) / (l1 * l2);
            if (sinAngle > 1e-5)
            {
                if (sign < 0) return false;
                sign = 1;
            }
            else if (sinAngle < -1e-5)
            {
                if (sign > 0) return false;
                sign = -1;
            }
        }
        // If every triple was collinear, sign is still 0 and the outline counts as not convex.
        return sign != 0;
    }
}
