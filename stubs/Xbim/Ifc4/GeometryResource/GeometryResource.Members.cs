// Stand-in for Xbim, written from the callers: coordinates of a cartesian point by axis.
namespace Xbim.Ifc4.GeometryResource
{
    public partial class IfcCartesianPoint
    {
        public double X => Coordinates.Count > 0 ? (double)Coordinates[0] : double.NaN;

        public double Y => Coordinates.Count > 1 ? (double)Coordinates[1] : double.NaN;

        public double Z => Coordinates.Count > 2 ? (double)Coordinates[2] : double.NaN;
    }
}
