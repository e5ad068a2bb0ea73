/*
 * Routes links that join devices in different schema rows. For each row, RowConnectionData first
 * draws a branch from the device to the right edge of the row's train rectangle, stacking the
 * branches vertically. DifferentRowContainer then counts how many links cross each gap between
 * neighbouring rows and gives each link a free column in an occupancy grid. Each link is then
 * drawn through the A7 rectangles of its start row, of every row in between, and of its end row.
 * Executive devices follow the same path: ExecutiveConnectionContainer fans their links out and
 * stores the heights that the vertical traces later join.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class DifferentRowConnectionContainer
{
    internal List<DifferentRowConnectionData> DifferentRowConnectionList { get; } = new();

    public void AddConnection(DifferentRowConnectionData rowConnection)
    {
        DifferentRowConnectionList.Add(rowConnection);
    }

    /// <summary>
    /// Two passes are needed because the branch heights depend on how many links touch the row.
    /// Example: three links get slots 0, 1 and 2, and InitPath gets 2, so with stepY 4 the branches
    /// sit 4 above, at and 4 below the base height.
    /// </summary>
    public void CalcConnections(OpsSchemaRow schemaRow)
    {
        var threadCount = -1;
        foreach (var rowConnection in DifferentRowConnectionList.Where(rowConnection => rowConnection.Dic.ContainsKey(schemaRow)))
        {
            threadCount++;
            rowConnection.Dic[schemaRow].RowIndex = threadCount;
        }

        foreach (var rowConnection in DifferentRowConnectionList.Where(rowConnection => rowConnection.Dic.ContainsKey(schemaRow)))
        {
            rowConnection.Dic[schemaRow].InitPath(threadCount);
        }
    }

    public void RecalcCoords(Point3d point, OpsSchemaRow row)
    {
        foreach (var dif in DifferentRowConnectionList)
        {
            dif.RecalcCoords(point, row);
        }
    }
}

/// <summary>
/// Dic holds one entry for the master row and one for the slave row. Both rows must be different,
/// because Dictionary.Add throws on a duplicate key.
/// </summary>
internal sealed class DifferentRowConnectionData
{
    public DifferentRowConnectionData(IOpsSlotSocket slotSocket, OpsSchemaRow masterRow, OpsSchemaRow slaveRow, IOpsDevice masterDevice, IOpsDevice slaveDevice)
    {
        Guard.ThrowIf.Argument.IsNull(slaveDevice);
        Guard.ThrowIf.Argument.IsNull(masterDevice);
        Guard.ThrowIf.Argument.IsNull(slaveRow);
        Guard.ThrowIf.Argument.IsNull(masterRow);
        Guard.ThrowIf.Argument.IsNull(slotSocket);
        SlotSocket = slotSocket;
        MasterRow = masterRow;
        SlaveRow = slaveRow;
        MasterDevice = masterDevice;
        SlaveDevice = slaveDevice;
        Dic.Add(MasterRow, new RowConnectionData(MasterDevice.AcId, MasterRow));
        Dic.Add(SlaveRow, new RowConnectionData(SlaveDevice.AcId, SlaveRow));
    }

    public IOpsSlotSocket SlotSocket { get; }
    public OpsSchemaRow MasterRow { get; }
    public OpsSchemaRow SlaveRow { get; }
    private IOpsDevice MasterDevice { get; }
    private IOpsDevice SlaveDevice { get; }
    /// <summary>
    /// The grid column given by DifferentRowContainer.
    /// </summary>
    public int ColumnIndex { get; set; }
    public IDictionary<OpsSchemaRow, RowConnectionData> Dic { get; } = new Dictionary<OpsSchemaRow, RowConnectionData>();

    /// <summary>
    /// row must be MasterRow or SlaveRow, otherwise the indexer throws KeyNotFoundException.
    /// </summary>
    public void RecalcCoords(Point3d point, OpsSchemaRow row)
    {
        Dic[row].RecalcCoords(point);
    }

    public void InitVerticalConnections(int threadsCount, int threadNumber, List<OpsSchemaRow> schemaRows)
    {
        var slaveRow = SlaveRow;
        var masterRow = MasterRow;

        // Both row branches must already exist from InitPath, since their end heights give the
        // points where the vertical trace attaches.
        if (Dic[masterRow].Path.StartObject == null || Dic[masterRow].Path.EndObject == null)
        {
            return;
        }

        if (Dic[slaveRow].Path.StartObject == null || Dic[slaveRow].Path.EndObject == null)
        {
            return;
        }

        // The sign goes from master toward slave. Example: master 1 and slave 4 give a start in
        // row 1, through runs in rows 2 and 3, and an end in row 4. With sign 1, the trace leaves
        // the master at y H and enters the slave at y 0.
        var sign = slaveRow.RowIndex.CompareTo(masterRow.RowIndex);
        var i = masterRow.RowIndex;

        GetA7(masterRow).AddStartConnection(Dic[masterRow].Path.EndObject.Coord.Y, sign, threadsCount, threadNumber, true);

        i += sign;
        while (i != slaveRow.RowIndex)
        {
            // schemaRows is indexed by RowIndex, so position i in the list must be the row whose
            // RowIndex is i.
            GetA7(schemaRows[i]).AddThroughConnection(sign, threadsCount, threadNumber);
            i += sign;
        }

        GetA7(slaveRow).AddEndConnection(Dic[slaveRow].Path.EndObject.Coord.Y, sign, threadsCount, threadNumber);
    }

    /// <summary>
    /// Replaces row.A7 with an A7Rect copy the first time, so later calls add to the same instance.
    /// </summary>
    internal static A7Rect GetA7(OpsSchemaRow row)
    {
        if (row.A7 is not A7Rect)
        {
            row.A7 = new A7Rect(row.A7);
        }

        return (A7Rect)row.A7;
    }

    internal sealed class RowConnectionData
    {
        private readonly OpsSchemaRow _schemaRow;

        public RowConnectionData(GlobalId id, OpsSchemaRow schemaRow)
        {
            _schemaRow = schemaRow;
            Id = id;
        }

        public SubTrainPath Path { get; } = new();
        private GlobalId Id { get; }
        public int RowIndex { get; set; }

        /// <summary>
        /// Does nothing unless A6 is an A6TrainRect holding the device's object. Example: Ws 6
        /// gives stepX 2 and stepY 4, and a second link from an object at X 10 bends at x 12.
        /// </summary>
        public void InitPath(int threadNumber)
        {
            if (_schemaRow.A6 is not A6TrainRect trainRect)
            {
                return;
            }

            var obj = GetSchemaObject(trainRect);

            if (obj == null)
            {
                return;
            }

            var height = trainRect.Config.H - trainRect.Config.H5 / 2;
            var stepX = trainRect.Config.Ws / 3;
            var stepY = trainRect.Config.Ws / 1.5;

            var y = height + (RowIndex - (threadNumber / 2.0)) * stepY;

            Path.PathPoints.Clear();

            // FreeRightIndex shifts each further branch from the same object one step to the
            // right.
            var x = obj.Coord.X + obj.FreeRightIndex * stepX;

            Path.StartObject = obj;
            Path.PathPoints.Add(new Point3d(x, obj.Coord.Y, 0));
            Path.PathPoints.Add(new Point3d(x, y, 0));

            var p = new Point3d(trainRect.W, y, 0);
            Path.EndObject = new SchemaObject(null, p, trainRect.Config.TrainLayer.Layer)
            {
                BlockName = "SS_CIRCLE_LITTLE",
            };
            trainRect.ExtraObjects.Add(Path.EndObject);
            obj.FreeRightIndex++;
        }

        /// <summary>
        /// ObjectList is searched before SubTrainObjectList, and the first match wins.
        /// </summary>
        private SchemaObject? GetSchemaObject(A6TrainRect trainRect)
        {
            foreach (var obj in trainRect.ObjectList)
            {
                if (obj.Device != null && obj.Device.AcId == Id)
                {
                    return obj;
                }
            }

            foreach (var obj in trainRect.SubTrainObjectList)
            {
                if (obj.Device != null && obj.Device.AcId == Id)
                {
                    return obj;
                }
            }

            return null;
        }

        public void RecalcCoords(Point3d point)
        {
            Path.RecalcCoords(point);
        }
    }
}

/// <summary>
/// Gives each cross-row link, including executive ones, a column. Same-row and device links share
/// one grid, so they never overlap in a gap.
/// </summary>
internal sealed class DifferentRowContainer
{
    private readonly IList<ExecutiveDeviceConnections> _executiveDeviceConnectionList = new List<ExecutiveDeviceConnections>();
    public List<DifferentRowConnectionData> Connections { get; set; } = new();

    public void AddConnection(DifferentRowConnectionData connection)
    {
        Connections.Add(connection);
    }

    public void CalcVerticalTraces(List<OpsSchemaRow> schemaRows)
    {
        int maxNumberReal;
        while ((maxNumberReal = GetVerticalThreadsCount(out var rowIndex)) > 0)
        {
            // The grid has one row per gap (gap i lies between rows i and i+1) and one column per
            // thread. A value of 1 marks the column as used.
            var arr = new int[rowIndex, maxNumberReal];
            foreach (var connection in Connections)
            {
                if (FindFreeIndex(arr, connection.MasterRow.RowIndex,
                        connection.SlaveRow.RowIndex, out var threadNumber))
                {
                    connection.ColumnIndex = threadNumber;
                    connection.InitVerticalConnections(maxNumberReal, threadNumber, schemaRows);
                }
            }

            // Executive links are placed after the ordinary ones, taking the columns still free.
            foreach (var deviceConnection in _executiveDeviceConnectionList)
            {
                foreach (var connection in deviceConnection.Connection)
                {
                    if (FindFreeIndex(arr, deviceConnection.Row.RowIndex,
                            connection.Key.RowIndex, out var threadNumber))
                    {
                        connection.Value.ColumnIndex = threadNumber;
                        deviceConnection.InitVerticalConnections(connection, maxNumberReal, threadNumber, schemaRows);
                    }
                }
            }

            // The loop body runs once at most, so it acts as a check that the thread count is
            // positive.
            return;
        }
    }

    /// <summary>
    /// Returns false for an empty span, for a full gap, or when no column is free along the whole
    /// span. Example: gap 1 first free at column 1 and gap 2 at column 0 give a search that starts
    /// at column 1.
    /// </summary>
    private static bool FindFreeIndex(int[,] arr, int startIndex, int endIndex, out int threadNumber)
    {
        threadNumber = 0;
        var sign = startIndex < endIndex ? 1 : -1;
        var index = startIndex;
        var maxFreeThreadIndex = int.MinValue;
        while (index != endIndex)
        {
            // Descending spans step before reading and ascending ones after, so both cover exactly
            // the gaps between the two rows. Example: 3 to 1 covers gaps 2 and 1.
            if (sign == -1)
            {
                index += sign;
            }

            var currentIndex = int.MaxValue;
            for (var i = 0; i < arr.GetLength(1); i++)
            {
                if (arr[index, i] != 1)
                {
                    currentIndex = i;
                    break;
                }
            }

            if (currentIndex == int.MaxValue)
            {
                return false;
            }

            // The highest first-free column over the span is a lower bound; the column used is the
            // lowest one from there that is free in every gap.
            maxFreeThreadIndex = Math.Max(currentIndex, maxFreeThreadIndex);
            if (sign == 1)
            {
                index += sign;
            }
        }

        if (maxFreeThreadIndex == int.MinValue)
        {
            return false;
        }

        var column = maxFreeThreadIndex;
        while (column < arr.GetLength(1) && !TrainConnectionContainer.IsThreadFree(arr, startIndex, endIndex, column))
        {
            column++;
        }

        if (column == arr.GetLength(1))
        {
            return false;
        }

        maxFreeThreadIndex = column;

        // Marks the chosen column in every gap of the span, so later links avoid it.
        index = startIndex;
        while (index != endIndex)
        {
            if (sign == -1)
            {
                index += sign;
            }

            arr[index, maxFreeThreadIndex] = 1;
            if (sign == 1)
            {
                index += sign;
            }
        }

        threadNumber = maxFreeThreadIndex;
        return true;
    }

    /// <summary>
    /// Returns the largest number of links that cross any one gap, or 0 if there are none. It uses
    /// the same gap indexing as FindFreeIndex and reports the highest row index touched.
    /// </summary>
    private int GetVerticalThreadsCount(out int maxRowIndex)
    {
        maxRowIndex = 0;
        var dic = new Dictionary<int, int>();
        var maximumThreadsCount = 0;
        foreach (var connection in Connections)
        {
            var master = connection.MasterRow;
            var slave = connection.SlaveRow;

            maxRowIndex = Math.Max(master.RowIndex, maxRowIndex);
            maxRowIndex = Math.Max(slave.RowIndex, maxRowIndex);

            var i = master.RowIndex;
            var endIndex = slave.RowIndex;
            var sign = i < endIndex ? 1 : -1;
            while (i != endIndex)
            {
                if (sign == -1)
                {
                    i += sign;
                }

                _ = dic.TryAdd(i, 0);
                dic[i]++;
                if (sign == 1)
                {
                    i += sign;
                }
            }
        }

        foreach (var executiveDeviceConnections in _executiveDeviceConnectionList)
        {
            foreach (var connection in executiveDeviceConnections.Connection)
            {
                var firstRow = executiveDeviceConnections.Row;
                var secondRow = connection.Key;

                maxRowIndex = Math.Max(firstRow.RowIndex, maxRowIndex);
                maxRowIndex = Math.Max(secondRow.RowIndex, maxRowIndex);

                var i = firstRow.RowIndex;
                var endIndex = secondRow.RowIndex;
                var sign = i < endIndex ? 1 : -1;
                while (i != endIndex)
                {
                    if (sign == -1)
                    {
                        i += sign;
                    }

                    if (!dic.ContainsKey(i))
                    {
                        dic[i] = 0;
                    }

                    dic[i]++;
                    if (sign == 1)
                    {
                        i += sign;
                    }
                }
            }
        }

        foreach (var val in dic.Values)
        {
            maximumThreadsCount = Math.Max(maximumThreadsCount, val);
        }

        return maximumThreadsCount;
    }

    public void AddExecutiveConnection(ExecutiveDeviceConnections connection)
    {
        _executiveDeviceConnectionList.Add(connection);
    }
}

/// <summary>
/// In the main instance, fans the links of an executive device out from the device. In the other
/// instances, it runs a horizontal branch from the linked object to W6.
/// </summary>
internal sealed class ExecutiveConnectionContainer
{
    private bool _isMain;
    private A6TrainRect? _trainRect;
    public IDictionary<SubTrainPath, A6TrainRect> Pathes { get; } = new Dictionary<SubTrainPath, A6TrainRect>();

    /// <summary>
    /// Does nothing unless the connection has an entry for this row with a schema object.
    /// </summary>
    public void AddExecutiveConnection(ExecutiveDeviceConnections connection, A6TrainRect a6)
    {
        var subPath = new SubTrainPath();

        if (!connection.Connection.ContainsKey(a6.Row))
        {
            return;
        }

        subPath.StartObject = connection.Connection[a6.Row].SchemaObject;
        if (subPath.StartObject == null)
        {
            return;
        }

        if (subPath.StartObject != null)
        {
            var start = subPath.StartObject;
            var ePoint = new Point3d(a6.Config.W6, start.Coord.Y, start.Coord.Z);
            subPath.EndObject = new SchemaObject(null, ePoint, a6.Config.TrainLayer.Layer);
        }

        if (subPath.EndObject != null)
        {
            subPath.EndObject.BlockName = "SS_CIRCLE_LITTLE";
            a6.ExtraObjects.Add(subPath.EndObject);
        }

        Pathes.Add(subPath, a6);
    }

    /// <summary>
    /// Only the instance set up here does anything in CalcConnection.
    /// </summary>
    public void AddMainExecutiveConnection(ExecutiveDeviceConnections connection, A6TrainRect mainTrainObj)
    {
        _isMain = true;
        _trainRect = mainTrainObj;
        Connection = connection;
    }

    /// <summary>
    /// Example: two links, height 50 and spacing 4 give y 46 and 50, because i minus count/2.0 runs
    /// from -1 to 0.
    /// </summary>
    public void CalcConnection()
    {
        if (!_isMain)
        {
            return;
        }

        var connectionCount = Connection.Connection.Count;

        if (connectionCount == 0)
        {
            return;
        }

        var height = _trainRect.GetTrainHeight();
        if (Connection.Row.A6 != _trainRect)
        {
            return;
        }

        var i = 0;
        var spacing = _trainRect.Config.Ws / 1.5;

        foreach (var con in Connection.Connection)
        {
            var y = height + (i - connectionCount / 2.0) * spacing;
            var path1 = new SubTrainPath
            {
                StartObject = Connection.ExecutiveDeviceSchemaObject,
                EndObject = new SchemaObject(null, new Point3d(_trainRect.W, y, 0), _trainRect.Config.TrainLayer.Layer)
            };
            if (path1.EndObject != null)
            {
                path1.EndObject.BlockName = "SS_CIRCLE_LITTLE";
            }

            _trainRect.ExtraObjects.Add(path1.EndObject);

            var x = Connection.ExecutiveDeviceSchemaObject.Coord.X;
            var p = new Point3d(x, y, 0);
            path1.PathPoints.Add(p);

            // ExecutiveDeviceConnections.InitVerticalConnections ends its trace at this height, so
            // this has to run first, or it sees 0.
            con.Value.Height = y;

            Pathes.Add(path1, _trainRect);

            i++;
        }
    }

    public ExecutiveDeviceConnections Connection { get; set; }
    public List<SchemaObject> ObjectList { get; set; }

    /// <summary>
    /// Moves only the paths whose train rectangle is this row's A6.
    /// </summary>
    public void RecalcCoords(Point3d point, OpsSchemaRow row)
    {
        foreach (var path in Pathes.Where(path => path.Value == row.A6))
        {
            path.Key.RecalcCoords(point);
        }
    }
}

/// <summary>
/// Connection holds one entry for each other row linked to the executive device, keyed by that row.
/// </summary>
internal sealed class ExecutiveDeviceConnections
{
    public IOpsExecutiveDevice ExecutiveDevice { get; set; }
    public SchemaObject ExecutiveDeviceSchemaObject { get; set; }
    public OpsSchemaRow Row { get; set; }

    public IDictionary<OpsSchemaRow, ExecutiveDeviceConnection> Connection { get; } = new Dictionary<OpsSchemaRow, ExecutiveDeviceConnection>();

    /// <summary>
    /// Runs from the linked row, starting at the train height of its A6, toward the device's own
    /// Row, where it ends at the height stored by CalcConnection.
    /// </summary>
    internal void InitVerticalConnections(
        KeyValuePair<OpsSchemaRow, ExecutiveDeviceConnection> deviceConnection,
        int threads,
        int threadNumber,
        List<OpsSchemaRow> schemaRows)
    {
        var sign = Row.RowIndex.CompareTo(deviceConnection.Key.RowIndex);
        var i = deviceConnection.Key.RowIndex;

        DifferentRowConnectionData.GetA7(deviceConnection.Key)
            .AddStartConnection(deviceConnection.Key.A6.GetTrainHeight(), sign, threads, threadNumber, true);

        i += sign;
        while (i != Row.RowIndex)
        {
            DifferentRowConnectionData.GetA7(schemaRows[i]).AddThroughConnection(sign, threads, threadNumber);
            i += sign;
        }

        DifferentRowConnectionData.GetA7(Row)
            .AddEndConnection(deviceConnection.Value.Height, sign, threads, threadNumber);
    }

    /// <summary>
    /// SchemaObject is the object in the linked row. Height and ColumnIndex are filled in later,
    /// during layout.
    /// </summary>
    public sealed class ExecutiveDeviceConnection
    {
        public ExecutiveDeviceConnection(SchemaObject schemaObject)
        {
            SchemaObject = schemaObject;
        }

        public SchemaObject SchemaObject { get; }
        public double Height { get; set; }
        public int ColumnIndex { get; set; }
    }
}
