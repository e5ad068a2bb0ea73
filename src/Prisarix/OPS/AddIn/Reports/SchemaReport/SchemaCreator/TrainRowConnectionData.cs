/*
 * Holds one link between a master and a slave schema object and builds its four-point path between
 * their trains. The connection container sets RowIndex first and then calls InitPath, passing left
 * and right counters that are shared across links. Those counters give each link its own side
 * offset from its object. RecalcCoords then maps the path points onto a base point, with Y turned
 * downward.
 */
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class TrainRowConnectionData
{
    public TrainRowConnectionData(IOpsSlotSocket socket, SchemaObject masterObject,
        SchemaObject slaveObject)
    {
        Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));
        Guard.ThrowIf.Argument.IsNull(slaveObject, nameof(slaveObject));
        Guard.ThrowIf.Argument.IsNull(masterObject, nameof(masterObject));

        Socket = socket;
        MasterObject = masterObject;
        SlaveObject = slaveObject;
    }

    public IOpsSlotSocket Socket { get; }
    public SchemaObject MasterObject { get; }
    public SchemaObject SlaveObject { get; }
    public SubTrainPath Path { get; } = new();

    /// <summary>
    /// The sign shows which side of the master's train the slave's train lies on; 0 means the same
    /// train.
    /// </summary>
    public int Direction => SlaveObject.TrainIndex.CompareTo(MasterObject.TrainIndex);

    public int MasterThreadIndex { get; set; }
    public int SlaveThreadIndex { get; set; }
    public int RowIndex { get; set; }

    public void InitPath(Dictionary<int, int> leftOut, Dictionary<int, int> rightOut,
        double threadDistance, double center, int threadNumber)
    {
        // Threads are spread around center: RowIndex 0 of 4 at distance 3 gives center - 6.
        double locY = center + (RowIndex - threadNumber / 2.0) * threadDistance;
        Path.PathPoints.Clear();
        int direction = Direction;
        // Same-train links get no points, so their path stays empty after the Clear above.
        if (direction == 0)
            return;

        // A rightward link leaves the master on its right side and enters the slave on its left,
        // each side keeping its own counter per train.
        Dictionary<int, int> dictionary = direction == 1 ? rightOut : leftOut;
        // Counters start at 1, so the first link sits one threadDistance off the object: master X
        // 100 at distance 3 going right gives 103, and the next rightward link from that train
        // gives 106.
        dictionary.TryAdd(MasterObject.TrainIndex, 1);
        MasterThreadIndex = dictionary[MasterObject.TrainIndex];
        double locX = MasterObject.Coord.X + direction * (MasterThreadIndex * threadDistance);
        dictionary[MasterObject.TrainIndex]++;
        // FreeRightIndex is set only for rightward links and names the next unused right-side
        // slot.
        if (direction == 1)
            MasterObject.FreeRightIndex = MasterThreadIndex + 1;

        Path.PathPoints.Add(new Point3d(locX, MasterObject.Coord.Y));
        Path.PathPoints.Add(new Point3d(locX, locY));

        // The slave end uses the other side's counters and subtracts the offset, so it steps back
        // toward the master.
        dictionary = direction == 1 ? leftOut : rightOut;
        dictionary.TryAdd(SlaveObject.TrainIndex, 1);
        SlaveThreadIndex = dictionary[SlaveObject.TrainIndex];
        double locX1 = SlaveObject.Coord.X - direction * (SlaveThreadIndex * threadDistance);
        dictionary[SlaveObject.TrainIndex]++;
        Path.PathPoints.Add(new Point3d(locX1, locY));
        Path.PathPoints.Add(new Point3d(locX1, SlaveObject.Coord.Y));
    }

    public void RecalcCoords(Point3d point)
    {
        // Cleared first, so repeated calls replace the drawn points instead of appending to them.
        Path.PathPointsRes.Clear();
        foreach (Point3d locP in Path.PathPoints)
        {
            double resultX = point.X + locP.X;
            double resultY = point.Y - locP.Y;
            var result = new Point3d(resultX, resultY);
            Path.PathPointsRes.Add(result);
        }
    }
}
