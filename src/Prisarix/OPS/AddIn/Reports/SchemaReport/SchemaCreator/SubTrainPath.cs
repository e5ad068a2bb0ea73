/*
 * Path between a start and an end schema object, kept as offsets in PathPoints. RecalcCoords turns
 * these into plan points in PathPointsRes, using the same add-X, subtract-Y rule as SchemaObject.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class SubTrainPath
{
    public SchemaObject StartObject { get; set; }
    public SchemaObject EndObject { get; set; }
    public List<Point3d> PathPoints { get; } = [];
    public List<Point3d> PathPointsRes { get; } = [];

    public void RecalcCoords(Point3d point)
    {
        // Clearing first makes repeated calls replace the results rather than append to them.
        PathPointsRes.Clear();
        foreach (Point3d locP in PathPoints)
        {
            double resultX = point.X + locP.X;
            double resultY = point.Y - locP.Y;
            var result = new Point3d(resultX, resultY);
            PathPointsRes.Add(result);
        }
    }
}
