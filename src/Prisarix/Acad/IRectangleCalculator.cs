/*
 * Defines a rectangle and returns it as a list of points.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public interface IRectangleCalculator
    {
        List<Point3d> DefineRectangle();
    }
}
