/*
 * Extension methods that overwrite a Cartesian point's coordinates; each clears the list first, so
 * the point ends with exactly the two or three given values and nothing left over.
 */
using Xbim.Ifc4.Interfaces;
namespace Prisarix.IfcTools
{
    internal static class IfcCartesianPointExtension
    {
        public static void SetXYZ(this IIfcCartesianPoint cartesianPoint, double x, double y, double z)
        {
            cartesianPoint.Coordinates.Clear();
            cartesianPoint.Coordinates.Add(x);
            cartesianPoint.Coordinates.Add(y);
            cartesianPoint.Coordinates.Add(z);
        }
        public static void SetXY(this IIfcCartesianPoint cartesianPoint, double x, double y)
        {
            cartesianPoint.Coordinates.Clear();
            cartesianPoint.Coordinates.Add(x);
            cartesianPoint.Coordinates.Add(y);
        }
    }
}
