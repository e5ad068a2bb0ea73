/*
 * Extension methods that overwrite a direction's ratios with two or three values, clearing the
 * list first so no earlier ratios remain ahead of the new ones.
 */
using Xbim.Ifc4.Interfaces;
namespace Prisarix.IfcTools
{
    internal static class IfcDirectionExtension
    {
        public static void SetXYZ(this IIfcDirection dir, double x, double y, double z)
        {
            dir.DirectionRatios.Clear();
            dir.DirectionRatios.Add(x);
            dir.DirectionRatios.Add(y);
            dir.DirectionRatios.Add(z);
        }

        public static void SetXY(this IIfcDirection dir, double x, double y)
        {
            dir.DirectionRatios.Clear();
            dir.DirectionRatios.Add(x);
            dir.DirectionRatios.Add(y);
        }
    }
}
