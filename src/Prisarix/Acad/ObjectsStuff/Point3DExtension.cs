/*
 * Vector helpers on Point3d. They rotate a point about an axis, turn a point to follow a direction
 * vector, pick a vector perpendicular to a given z direction, and find the foot of a perpendicular
 * from a point onto a line.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.ObjectsStuff;

public static class Point3DExtension
{
    /// <summary>
    /// Only the argument order changes here: angle and axis are forwarded to GetRotated(axis,
    /// angle).
    /// </summary>
    public static Point3d RotateBy(this Point3d point, double angle, Point3d axis)
        => point.GetRotated(axis, angle);

    /// <summary>
    /// rotation is used as a direction. The point is first turned about Z by the angle between the
    /// direction's XY projection and the X axis. It is then turned about a horizontal axis
    /// perpendicular to that projection by the angle between the full direction and the projection.
    /// </summary>
    public static Point3d GetRotated(this Point3d point, Point3d rotation)
    {
        // стартуем из направления Y = y_rot
        var yAxis = new Point3d(rotation.X, rotation.Y, 0);

        if (yAxis.IsInvalid || yAxis.IsZeroLength)
        {
            // A vertical or invalid direction has no usable XY projection, so the point is
            // returned unrotated.
            return point; // дальнейшие манипуляции не нужны
        }

        // вращаем точку относительно проекции оси z оригинального поворота
        var diffAngle = MathUtils.AngleBetweenVectors(yAxis, Point3d.AxeX, new Point3d(0, 0, -1));
        point = point.RotateBy(diffAngle, Point3d.AxeZ);

        // вращение вокруг оставшейся оси y
        var angleFromY = MathUtils.AngleBetweenVectors(new Point3d(rotation.X, rotation.Y, rotation.Z), yAxis, yAxis.GetRotated(Point3d.AxeZ, -Math.PI / 2));
        return point.RotateBy(angleFromY, yAxis.GetRotated(Point3d.AxeZ, Math.PI / 2));
    }

    /// <summary>
    /// Returns a vector perpendicular to zAxis, chosen by which components are nonzero. For
    /// example, (0,0,1) falls through to the last return and gives (1,0,0). (1,0,0) gives (0,0,-1).
    /// </summary>
    public static Point3d GetXAxisForThis(this Point3d zAxis)
    {
        if ((!zAxis.X.IsZero() || !zAxis.Y.IsZero()) && !zAxis.Z.IsZero()) //z and x or y exist
        {
            // With a standard cross product, zAxis (0,1,1) gives right = (-1,0,0) and a result of
            // (0,1,-1), whose dot product with zAxis is 0.
            var right = Point3d.AxeZ.CrossProduct(zAxis);
            return right.CrossProduct(zAxis);
        }

        if (!zAxis.X.IsZero() && !zAxis.Y.IsZero() && zAxis.Z.IsZero()) //only x,y
        {
            return new Point3d(0, 0, -1);
        }

        if (!zAxis.X.IsZero() && zAxis.Y.IsZero() && !zAxis.Z.IsZero()) //only x,z
        {
            return new Point3d(zAxis.Z, 0, -zAxis.X);
        }

        if (zAxis.X.IsZero() && !zAxis.Y.IsZero() && !zAxis.Z.IsZero()) //only y,z
        {
            return new Point3d(0, zAxis.Z, -zAxis.Y);
        }

        if (!zAxis.X.IsZero() || !zAxis.Y.IsZero()) //only x or y
        {
            return new Point3d(0, 0, -1);
        }
        // Only Z can be nonzero here. A zero input vector therefore yields a zero result.
        return new Point3d(zAxis.Z, 0, 0);
    }

    /// <summary>
    /// Projects perpendicularSourcePoint onto the line through closestPoint along directionVec. For
    /// example, closestPoint (0,0,0), directionVec (2,0,0) and source (3,4,0) give vector (3,4,0),
    /// length 5 and cos 0.6, so correctedLength is 3. The coefficient is 1.5 and the result is
    /// (3,0,0). It returns false, with result left at default, for a zero direction, a
    /// perpendicular offset, or a zero projection.
    /// </summary>
    public static bool GetPerpendicularPoint(out Point3d result, Point3d closestPoint, Point3d directionVec, Point3d perpendicularSourcePoint)
    {
        result = default;
        if (Math.Abs(directionVec.Length()) < double.Epsilon) //if input vector is zero
        {
            return false;
        }
        var vector = perpendicularSourcePoint - closestPoint;
        if (MathUtils.IsPerpendicular(vector, directionVec))
        {
            return false;
        }

        var angle = MathUtils.AngleBetweenVectors(directionVec, vector);
        var correctedLength = vector.Length() * Math.Cos(angle);

        if (Math.Abs(correctedLength) < double.Epsilon)
        {
            return false;
        }

        var lengthCoefficient = correctedLength / directionVec.Length();
        directionVec *= lengthCoefficient;
        result = directionVec + closestPoint;
        return true;
    }
}
