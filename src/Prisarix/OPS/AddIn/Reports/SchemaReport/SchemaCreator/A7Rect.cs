/*
 * Builds the vertical traces that carry a link between schema rows through one rectangle. Each
 * Add*Connection call records a trace and puts its start and end schema objects into the inherited
 * ObjectList; the bend points stay in rectangle-local coordinates. RecalcCoords maps those points
 * to plan coordinates, LinkObjects joins each start/end pair through the trace manager along the
 * mapped points, and Draw paints the frame and the end markers of every trace.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal class A7Rect : ARect
{
    /// <summary>
    /// One entry per Add*Connection call, kept in call order.
    /// </summary>
    private readonly List<A7Trace> _connections = new();

    public A7Rect(ARect rect)
        : base(rect)
    {
    }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
        base.Draw(context, basePoint);
        foreach (var connection in _connections)
        {
            var path = connection.Path;
            if (path != null && path.StartObject != null && path.EndObject != null)
            {
                connection.Path.StartObject.Draw(context);
                connection.Path.EndObject.Draw(context);
            }
        }
    }

    public override void RecalcCoords(Point3d basePoint, Point3d planCoord)
    {
        // The base call already moves every object in ObjectList, including the trace end objects.
        // This loop moves only the bend points, using the same origin the base class uses.
        base.RecalcCoords(basePoint, planCoord);
        var x = planCoord.X + basePoint.X + Coord.X;
        var y = planCoord.Y - basePoint.Y - Coord.Y;
        var newBasePoint = new Point3d(x, y, 0);
        foreach (var connection in _connections)
        {
            // Cleared first so that a second RecalcCoords replaces the mapped points rather than
            // appending another copy.
            connection.Path.PathPointsRes.Clear();
            foreach (var point in connection.Path.PathPoints)
            {
                var planX = newBasePoint.X + point.X;
                var planY = newBasePoint.Y - point.Y;
                var planPoint = new Point3d(planX, planY, 0);
                connection.Path.PathPointsRes.Add(planPoint);
            }
        }
    }

    /// <summary>
    /// Reads PathPointsRes, so RecalcCoords has to run first; before that, each trace is linked
    /// with an empty point list.
    /// </summary>
    public override void LinkObjects()
    {
        foreach (var connection in _connections)
        {
            if (connection.Path.StartObject != null && connection.Path.EndObject != null)
            {
                _ = LinkTwoShemaObjects(
                    connection.Path.StartObject,
                    connection.Path.EndObject,
                    Config.TrainLayer.Layer,
                    connection.Path.PathPointsRes);
            }
        }
    }

    /// <summary>
    /// Makes an L-shaped trace: a circle on the left edge at yCoord, a bend at (x, yCoord), and an
    /// arrow at column x on the top or bottom edge. Example: direction 1, threadsCount 2 and
    /// threadNumber 0 put the arrow at (W7/3, H).
    /// </summary>
    public void AddStartConnection(double yCoord, int direction, int threadsCount, int threadNumber, bool reverseArrows)
    {
        var trace = new A7Trace { Height = yCoord };
        _connections.Add(trace);

        var x = CalcX(threadsCount, threadNumber);

        trace.Path.StartObject = new SchemaObject(null, new Point3d(0, trace.Height, 0), Config.TrainLayer.Layer)
        {
            BlockName = "SS_CIRCLE_LITTLE"
        };
        ObjectList.Add(trace.Path.StartObject);

        // The edge is chosen from the original direction. reverseArrows only changes which arrow
        // block is used, not where it sits.
        var y = direction == 1 ? H : 0;
        if (reverseArrows)
        {
            direction *= -1;
        }

        string blockName;
        if (direction == 1)
        {
            blockName = "SS_ARROW_UP";
        }
        else
        {
            blockName = "SS_ARROW_DOWN_UPC";
        }

        trace.Path.EndObject = new SchemaObject(null, new Point3d(x, y, 0), Config.TrainLayer.Layer)
        {
            BlockName = blockName
        };
        ObjectList.Add(trace.Path.EndObject);
        trace.Path.PathPoints.Add(new Point3d(new Point3d(x, trace.Height, 0)));
    }

    /// <summary>
    /// Mirrors AddStartConnection, with circles at both ends. For the same direction, the column
    /// end sits on the opposite edge: 0 for direction 1, H otherwise.
    /// </summary>
    public void AddEndConnection(double yCoord, int direction, int threadsCount, int threadNumber)
    {
        var trace = new A7Trace { Height = yCoord };
        _connections.Add(trace);

        var x = CalcX(threadsCount, threadNumber);

        var y = direction == 1 ? 0 : H;
        trace.Path.StartObject = new SchemaObject(null, new Point3d(x, y, 0), Config.TrainLayer.Layer)
        {
            BlockName = "SS_CIRCLE_LITTLE"
        };
        ObjectList.Add(trace.Path.StartObject);

        trace.Path.EndObject = new SchemaObject(null, new Point3d(0, trace.Height, 0), Config.TrainLayer.Layer)
        {
            BlockName = "SS_CIRCLE_LITTLE"
        };
        ObjectList.Add(trace.Path.EndObject);
        trace.Path.PathPoints.Add(new Point3d(new Point3d(x, trace.Height, 0)));
    }

    /// <summary>
    /// A straight run at column x from y 0 to y H, with no bend points, for a row the link only
    /// passes through.
    /// </summary>
    public void AddThroughConnection(int direction, int threadsCount, int threadNumber)
    {
        var trace = new A7Trace();
        _connections.Add(trace);

        var x = CalcX(threadsCount, threadNumber);

        trace.Path.StartObject = new SchemaObject(null, new Point3d(x, 0, 0), Config.TrainLayer.Layer)
        {
            BlockName = "SS_CIRCLE_LITTLE"
        };
        ObjectList.Add(trace.Path.StartObject);

        trace.Path.EndObject = new SchemaObject(null, new Point3d(x, H, 0), Config.TrainLayer.Layer)
        {
            BlockName = "SS_CIRCLE_LITTLE"
        };
        ObjectList.Add(trace.Path.EndObject);
    }

    /// <summary>
    /// Spaces the columns evenly across W7. Example: W7 90 and threadsCount 2 give 30 for thread 0
    /// and 60 for thread 1.
    /// </summary>
    private double CalcX(int threadsCount, int threadNumber)
    {
        var x = Config.W7 / (threadsCount + 1) * (threadNumber + 1);

        return x;
    }

    private class A7Trace
    {
        public SubTrainPath Path { get; } = new();
        public double Height { get; set; }
    }
}
