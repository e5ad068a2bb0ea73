/*
 * Treats points as equal when their coordinates match after rounding to 5 decimals, and hashes the
 * same rounded values, so points that compare equal always share a hash. Rounding is applied to
 * each point on its own, so 1.000001 and 1.000004 match (both become 1.00000), while 1.000004 and
 * 1.000006 do not (1.00000 versus 1.00001).
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

internal sealed class Point3DEqualityComparer : IEqualityComparer<Point3d>
{
    private const int Accuracy = 5;

    public bool Equals(Point3d first, Point3d second)
    {
        var firstRounded = Round(first);
        var secondRounded = Round(second);
        
        return firstRounded.Equals(secondRounded);
    }

    public int GetHashCode(Point3d obj)
    {
        var objRounded = Round(obj);
        unchecked
        {
            int hashCode = objRounded.X.GetHashCode();
            hashCode = (hashCode * 397) ^ objRounded.Y.GetHashCode();
            hashCode = (hashCode * 397) ^ objRounded.Z.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// SharedVerticesMeshFactory also calls this to get the rounded point it stores.
    /// </summary>
    internal Point3d Round(Point3d obj)
    {
        double x = Math.Round(obj.X, Accuracy);
        double y = Math.Round(obj.Y, Accuracy);
        double z = Math.Round(obj.Z, Accuracy);

        return new Point3d(x, y, z);
    }
}
