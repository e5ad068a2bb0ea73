/*
 * Turns a tree of buildings, levels, control devices and their bus sockets into an ordered list of
 * OpsSchemaRow objects for a schema report. Each row is split into seven cells, A1 to A7, laid out
 * left to right. GenerateRows walks buildings and levels and creates one row per kept control
 * device, plus further rows for each socket's sub-levels. It then runs the interface router,
 * sizing, A6 initialisation, border trimming and cross-row connection passes in a fixed order.
 * While rows are built, each A6TrainRect receives this generator and can record created objects,
 * extra connections and executive-device links through its public methods, which the last pass
 * consumes. Layout state lives in fields shared by all methods, so one instance runs one
 * generation at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using ReportTypeEnum = Prisarix.OPS.Reports.SchemaReport.OpsSchemaReportType;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class SchemaGenerator
{
    /// <summary>
    /// The rows produced by the current generation. GenerateRows returns this same list instance,
    /// so a later call clears what an earlier caller received.
    /// </summary>
    private readonly List<OpsSchemaRow> _rows = [];
    /// <summary>
    /// Maps each row to the GlobalIds recorded for it through AddCreatedObjects. IsObjectCreated
    /// scans it to find which row already holds an object.
    /// </summary>
    private readonly IDictionary<OpsSchemaRow, List<GlobalId>> _createdObjects = new Dictionary<OpsSchemaRow, List<GlobalId>>();
    /// <summary>
    /// Links between rows collected through AddExtraConnection while rows are built.
    /// CalculateTrainDeviceConnection reads them only after every row exists.
    /// </summary>
    private readonly IList<ExtraConnection> _extraConnections = [];
    /// <summary>
    /// Executive devices and the rows that connect to them, filled by AddExecutiveDevice and
    /// AddExecutiveDeviceConnection.
    /// </summary>
    private readonly IList<ExecutiveDeviceConnections> _executiveDeviceConnections = [];

    /// <summary>
    /// Running base point of the next row. CreateRow advances its Y by the configured row height H.
    /// </summary>
    private Point3d  _currentPoint;
    private SchemaConfigWrp _config = null!;
    /// <summary>
    /// The level and building of the row being built, copied into each new row by CreateRow.
    /// </summary>
    private int _currentLevel;
    private int _currentBuilding;
    /// <summary>
    /// Counts the rows created for the current socket. ProcessSocketLevels resets it to zero, and
    /// its parity chooses IsLr on each train rect.
    /// </summary>
    private int _socketRowNumber;
    /// <summary>
    /// True until the first device row of a control device is placed, so that row reuses the
    /// control device's own row instead of creating a new one.
    /// </summary>
    private bool _isFirst;
    /// <summary>
    /// Next row number, passed to each new OpsSchemaRow. It is reset at the start of every
    /// generation, even when root is null.
    /// </summary>
    private int _rowIndex;

    /// <summary>
    /// Builds the rows for one generation. The step order matters: InitA6Structure needs the Prev
    /// and Next links and the sizes set earlier, and CalculateTrainDeviceConnection needs every A6
    /// initialised.
    /// </summary>
    internal List<OpsSchemaRow> GenerateRows(ItemComposite root, SchemaConfigWrp config)
    {
        _rowIndex = 0;
        if (root == null)
        {
            // A null root yields a new empty list and leaves the previous generation's fields
            // untouched, apart from the row index.
            return [];
        }

        _config = config;
        _currentPoint                                  = new Point3d();
        _rows.Clear();
        _extraConnections.Clear();
        _executiveDeviceConnections.Clear();
        // Only children of type BuildingItem are walked, and within them only LevelItem children.
        // Rows are therefore appended grouped by building, then by level.
        var buildingList = root.Children.OfType<ModelCreator.BuildingItem>();
        foreach (var buildingItem in buildingList)
        {
            _currentBuilding = buildingItem.BuildingIndex;
            var levelsList = buildingItem.GetChildren<LevelItem>();
            foreach (var level in levelsList)
            {
                _currentLevel = level.Level;
                ProcessLevel(level, _rows);
            }
        }

        // The interface router gets the finished row list together with the config. RecalcA2 runs
        // only after SetRowsSizes has placed every cell.
        SchemaInterfaceRouter mc = new();
        mc.MakeInterfaceConnection(_rows, config);

        SetRowsSizes(_rows);

        mc.RecalcA2(_rows);
        InitA6Structure(_rows);
        RemoveUnNeccessoryBounds(_rows);

        CalculateTrainDeviceConnection();

        // The created-object map is needed only while rows are being built, so it is emptied
        // before returning.
        _createdObjects.Clear();

        return _rows;
    }

    /// <summary>
    /// Resolves cross-row links in three stages. First it registers every link in the shared
    /// container and in both affected train rects. Then each train rect computes its own
    /// connections. Finally the shared container lays out vertical traces over all rows. Every
    /// registration finishes before any calculation starts.
    /// </summary>
    private void CalculateTrainDeviceConnection()
    {
        var differentRowContainer = new DifferentRowContainer();
        foreach (var extraConnection in _extraConnections)
        {
            if (extraConnection.MasterRow.A6 is A6TrainRect masterRow)
            {
                // Only links whose master and slave rows both carry an A6TrainRect, and whose two
                // rects are different, are kept. A link inside one train rect is not a
                // different-row connection.
                if (extraConnection.SlaveRow.A6 is A6TrainRect slaveRow && masterRow!=slaveRow)
                {
                    // A null result means the slave device, its master socket or the master device
                    // could not be resolved, and the link is dropped.
                    var connection = TryCreateDifferentRowConnectionData(extraConnection);
                    if (connection != null)
                    {
                        differentRowContainer.AddConnection(connection);
                        masterRow.DifferentConnectionContainer.AddConnection(connection);
                        slaveRow.DifferentConnectionContainer.AddConnection(connection);
                    }
                }
            }
        }

        foreach (var executiveConnection in _executiveDeviceConnections)
        {
            // The executive device's own row gets the main connection. Each connecting row that
            // has a train rect gets a secondary one, and the shared container is told about the
            // whole group.
            if (executiveConnection.Row.A6 is A6TrainRect a6)
            {
                a6.ExecutiveConnections.AddMainExecutiveConnection(executiveConnection, a6);
                foreach (var item in executiveConnection.Connection)
                {
                    if (item.Key.A6 is A6TrainRect a6item)
                    {
                        a6item.ExecutiveConnections.AddExecutiveConnection(executiveConnection, a6item);
                    }
                }
                differentRowContainer.AddExecutiveConnection(executiveConnection);
            }
        }

        foreach (var row in _rows)
        {
            if(row.A6 is A6TrainRect a6Train)
            {
                a6Train.ConnectionContainer.CalcConnections();
                a6Train.ExecutiveConnections.CalcConnection();
                a6Train.DifferentConnectionContainer.CalcConnections(row);
            }
         
        }

        differentRowContainer.CalcVerticalTraces(_rows);

    }

    /// <summary>
    /// Resolves both devices of a link: the slave slot's owner device, then the slave slot's master
    /// socket and that socket's owner device. It returns null when any of these is missing. The
    /// cast to IAcadMasterSlaveObject is a direct cast, so a slot that does not implement it throws
    /// InvalidCastException.
    /// </summary>
    private DifferentRowConnectionData TryCreateDifferentRowConnectionData(ExtraConnection connection)
    {
        var slaveDevice = connection.SlaveSlot.MainAcadNodeOwner as IOpsDevice;
        if (slaveDevice == null)
        {
            return null!;
        }

        var masterSocket = ((IAcadMasterSlaveObject)connection.SlaveSlot).Master as IOpsSlotSocket;
        if (masterSocket == null)
        {
            return null!;
        }

        var masterDevice = masterSocket.MainAcadNodeOwner as IOpsDevice;
        if (masterDevice == null)
        {
            return null!;
        }

        return new DifferentRowConnectionData(connection.SlaveSlot, connection.MasterRow, connection.SlaveRow, masterDevice, slaveDevice);
    }

    /// <summary>
    /// Adds top borders where a visual group starts. A building or level change borders A1 through
    /// A7, except on train-continuation rows. A6 and A7 get a top border on every non-continuation
    /// row. A2 to A4 get one where the control device changes, and A5 where the level text changes.
    /// </summary>
    private void RemoveUnNeccessoryBounds(IEnumerable<OpsSchemaRow> result)
    {
        // Starting at int.MaxValue makes the first row count as a building or level change. For
        // example, a first row with Building 0 and Level 1 differs from both, so it gets the full
        // top border.
        var level = int.MaxValue;
        var building = int.MaxValue;
        var armId = default(GlobalId);
        var stringText = string.Empty;
        OpsSchemaRow lastRow = null!;
        // The row sequence is copied to an array unless it already is one. The border changes
        // still apply to the shared row objects.
        var opsSchemaRows = result as OpsSchemaRow[] ?? result.ToArray();
        for (var i = 0; i < opsSchemaRows.Length; i++)
        {
            var opsSchemaRow = opsSchemaRows[i];
            if (building != opsSchemaRow.Building ||  level != opsSchemaRow.Level)
            {
                if (!opsSchemaRow.IsTrainContinuation())
                {
                    opsSchemaRow.A1.AddSide(AllignSides.TOP);
                    opsSchemaRow.A2.AddSide(AllignSides.TOP);
                    opsSchemaRow.ShowArrows(AllignSides.TOP);
                    // The last row of the previous group shows its bottom arrows where the next
                    // group begins. No such row exists for the first row.
                    if(lastRow != null)
                    {
                        lastRow.ShowArrows(AllignSides.BOTTOM);
                    }
                    opsSchemaRow.A3.AddSide(AllignSides.TOP);
                    opsSchemaRow.A4.AddSide(AllignSides.TOP);
                    opsSchemaRow.A5.AddSide(AllignSides.TOP);
                    opsSchemaRow.A6.AddSide(AllignSides.TOP);
                    opsSchemaRow.A7.AddSide(AllignSides.TOP);
                }
            }

            if (!opsSchemaRow.IsTrainContinuation())
            {
                opsSchemaRow.A6.AddSide(AllignSides.TOP);
                opsSchemaRow.A7.AddSide(AllignSides.TOP);
            }

            if (opsSchemaRow.A3 is A3Rect a3)
            {
                // armId holds the AcId of the last control device seen. Rows for the same control
                // device share one block, so only the first of them gets the A2, A3 and A4 top
                // borders.
                if (a3.ControlDevice != null && a3.ControlDevice.AcId != armId)
                {
                    opsSchemaRow.A2.AddSide(AllignSides.TOP);
                    a3.AddSide(AllignSides.TOP);
                    opsSchemaRow.A4.AddSide(AllignSides.TOP);
                    armId = a3.ControlDevice.AcId;
                }
            }

            if (opsSchemaRow.A5 is StringARect stringARect)
            {
                // stringText holds the last level text seen in A5. Consecutive rows with equal
                // text merge into one cell.
                if (stringARect.Text != stringText)
                {
                    stringARect.AddSide(AllignSides.TOP);
                    stringText = stringARect.Text;
                }
            }

            level = opsSchemaRow.Level;
            building = opsSchemaRow.Building;
            lastRow = opsSchemaRow;

        }
    }


    /// <summary>
    /// Runs in two passes. The first pass links every row to its neighbours, because
    /// A6TrainRect.InitObject may need them; the first row has no PrevRow and the last no NextRow.
    /// The second pass initialises A6 before A3 and A4, because those read the train rect's
    /// ReturnHeight.
    /// </summary>
    private void InitA6Structure(List<OpsSchemaRow> result)
    {
        for (var i = 0; i < result.Count; i++)
        {
            if (i > 0)
            {
                result[i].PrevRow = result[i - 1];
            }

            if (i < result.Count - 1)
            {
                result[i].NextRow = result[i + 1];
            }
        }

        for (var i = 0; i < result.Count; i++)
        {
            var row = result[i];
            if (row.A6 is A6TrainRect a6)
            {
                a6.InitObject();
            }

            // The A3ReturnTrainRect check comes before the A3Rect check. A return-train cell
            // copies the height only when its row's train rect carries the return cable, while a
            // control-device cell always takes the height from a train rect in its row.
            if (row.A3 is A3ReturnTrainRect returnTrainRect)
            {
                if (row.A6 is A6TrainRect trainRect && trainRect.ReturnCable)
                {
                    returnTrainRect.ReturnHeight = trainRect.ReturnHeight;
                }

                returnTrainRect.InitRect();
            }
            else if (row.A3 is A3Rect a3)
            {
                if (row.A6 is A6TrainRect trainRect)
                {
                    a3.ReturnTrainHeight = trainRect.ReturnHeight;
                }

                a3.InitObject();
            }

            if (row.A4 is A4Rect a4)
            {
                if (row.A6 is A6TrainRect trainRect)
                {
                    a4.SetCrossingHeight(trainRect.ReturnHeight);
                }
            }
        }
    }

    /// <summary>
    /// Applies the configured widths to every row after routing. The horizontal offsets follow
    /// CreateRow's layout.
    /// </summary>
    private void SetRowsSizes(IEnumerable<OpsSchemaRow> result)
    {
        foreach (var row in result)
        {
            SetRowSize(row);
        }
    }

    private void SetRowSize(OpsSchemaRow row)
    {
        var rowHeight = _config.H;
        row.W = _config.W;

        row.A1.W = _config.W1;
        // Each cell starts where the previous one ends. For example, with W1=10, W2=20, W3=30 and
        // W4=40, A2 starts at X 10, A3 at 30, A4 at 60 and A5 at 100. Y is kept from the existing
        // coordinate.
        var coord = new Point3d(_config.W1, 0, 0);
        row.A2.W = _config.W2;
        row.A2.Coord = new Point3d(coord.X, row.A2.Coord.Y, 0);
        coord = new Point3d(coord.X + _config.W2, coord.Y, coord.Z);
        row.A3.Coord = new Point3d(coord.X, row.A3.Coord.Y, 0);
        coord = new Point3d(coord.X + _config.W3, coord.Y, coord.Z);
        row.A4.Coord = new Point3d(coord.X, row.A4.Coord.Y, 0);
        coord = new Point3d(coord.X + _config.W4, coord.Y, coord.Z);
        row.A5.Coord = new Point3d(coord.X, row.A5.Coord.Y, 0);
        coord = new Point3d(coord.X + _config.W5, coord.Y, coord.Z);
        row.A6.W = _config.W6;
        row.A6.Coord = new Point3d(coord.X, row.A5.Coord.Y, 0);
        coord = new Point3d(coord.X + _config.W6, coord.Y, coord.Z);
        row.A7.Coord = new Point3d(coord.X, row.A7.Coord.Y, 0);

        _currentPoint = new Point3d(_currentPoint.X, _currentPoint.Y + rowHeight, _currentPoint.Z);
    }

    /// <summary>
    /// Creates rows for every OpsObjectWrapper child of a level in child order, labelling them with
    /// the level text.
    /// </summary>
    private void ProcessLevel(LevelItem level, List<OpsSchemaRow> result)
    {
        var itemList = level.GetChildren<OpsObjectWrapper>();
        foreach (var opsObject in itemList)
        {
            ProcessControlDevice(opsObject, result, level.Text);
        }
    }

    /// <summary>
    /// Creates the row for one control device and then the device rows for each of its train
    /// sockets. A wrapper without a device produces no row.
    /// </summary>
    private void ProcessControlDevice(OpsObjectWrapper wrapper, List<OpsSchemaRow> result, string levelStr)
    {

        var trainSocketsList = GetTrainSocket(wrapper);
        var devices = new List<IBusDevice>();
        if (wrapper.Device == null)
        {
            return;
        }

        // A device with no matching train sockets is kept only when no device-type filter is
        // configured or when a suitable device is reachable through its interface links. An empty
        // filter keeps every device.
        if (trainSocketsList.Count == 0 && _config.GetDeviceTypes().Count != 0)
        {
            if (!ContainsSuitableInterfaceSlaves(wrapper.Device, devices))
            {
                return;
            }
        }

        // This first row holds the level label in A1, the control device in A3 and the first
        // socket's bus start in A4. ProcessSocketLevels may then reuse it as the first device row.
        var firstLevel = new OpsSchemaRow(_rowIndex);
        _rowIndex++;

        CreateRow(firstLevel);

        var a1 = new StringARect(firstLevel.A1)
        {
            Text = levelStr
        };
        firstLevel.A1 = a1;

        var socket = trainSocketsList.Count > 0 ? trainSocketsList[0].SlotSocket : null;

        var a3 = new A3Rect(firstLevel.A3, trainSocketsList)
        {
            ControlDevice = wrapper.Device
        };
        firstLevel.A3 = a3;

        var a4 = new A4Rect(firstLevel.A4, socket);
        firstLevel.A4 = a4;
        a3.A4 = a4;
        if (trainSocketsList.Count > 0)
        {
            a4.MakeStartTrainRow();
        }

        // More than one socket means the bus continues below the first one, so A4 shows a down
        // arrow.
        if (trainSocketsList.Count > 1)
        {
            a4.AddDownArrow();
        }

        // Set once per control device, not per socket, so only the very first device row of all
        // its sockets reuses firstLevel.
        _isFirst = true;

        result.Add(firstLevel);
        for (var i = 0; i < trainSocketsList.Count; i++)
        {
            var socketItem = trainSocketsList[i];
            // hasNextSocket is false only for the last socket. It drives the arrows and crossing
            // drawn in A4 for that socket's rows.
            ProcessSocketLevels(firstLevel, socketItem, result, i != trainSocketsList.Count - 1);
        }
    }

    /// <summary>
    /// Searches the interface topology for a socket of a suitable device type, and is used only
    /// when a device type filter is set. It first follows the device's own master sockets with
    /// vertical links, testing every slot socket of the slave devices found and recursing into
    /// devices not yet processed. It then follows the device's child sockets with vertical links up
    /// to their master device, testing that device's non-vertical sockets that have slaves.
    /// </summary>
    private bool ContainsSuitableInterfaceSlaves(IBusDevice mainObj, IList<IBusDevice> upProcessedDevices)
    {
        // Each call works on a new list holding the caller's processed devices plus this one. A
        // device already on the current path is not searched again, which stops cycles.
        var processedDevices = new List<IBusDevice>(upProcessedDevices) {mainObj};
        var sockets = mainObj.GetMasterSlotSockets();
        foreach (var socket in sockets)
        {
            if (IsVerticalSchemaConnection(socket))
            {
                var masterObj = socket.GetSlaveDevicesByNumberDeep(true);
                foreach (var device in masterObj)
                {
                    foreach (var trainSocket in device.SlotSockets)
                    {
                        if (IsSocketSuitable(trainSocket))
                        {
                            return true;
                        }
                    }

                    if (!processedDevices.Contains(device))
                    {
                        if (ContainsSuitableInterfaceSlaves(device, processedDevices))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        var slotSockets = ((IAcadObject)mainObj).GetChildren<IOpsSlotSocket>();
        foreach (var socket in slotSockets)
        {
            if (IsVerticalSchemaConnection(socket))
            {
                var masterObj = ((IAcadMasterSlaveObject)socket).Master as IOpsSlotSocket;
                var masterOpsDevice = masterObj?.ParentObject as IOpsDevice;
                if (masterOpsDevice != null)
                {
                    foreach (var device in masterOpsDevice.SlotSockets)
                    {
                        if (!IsVerticalSchemaConnection(device) && device.Slaves.Count != 0 && IsSocketSuitable(device))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A socket counts as a vertical link when its link type is AC_LOOP, or EL_LINE with any
    /// electrical link type except SPECIAL. NONE, PSC and any other value are not vertical links.
    /// </summary>
    private bool IsVerticalSchemaConnection(IOpsSlotSocket socket)
    {
        switch (socket.LinkType)
        {
            case OpsLinkTypeEnum.NONE:
                return false;
            case OpsLinkTypeEnum.AC_LOOP:
                return true;
            case OpsLinkTypeEnum.EL_LINE:
                if (socket.ElLinkType == ElLinkTypeEnum.SPECIAL)
                {
                    return false;
                }

                return true;
            case OpsLinkTypeEnum.PSC:
                return false;
        }

        return false;
    }

    /// <summary>
    /// With no configured device types every socket is suitable. Otherwise the first slave device
    /// whose database record is an IDeviceType decides, by matching its DbId against the configured
    /// DeviceTypeId values. A socket with no such device is rejected.
    /// </summary>
    private bool IsSocketSuitable(IOpsSlotSocket socket)
    {
        var suitableTypes = _config.GetDeviceTypes();
        if (suitableTypes.Count == 0)
        {
            return true;
        }

        var devType = GetDeviceType(socket);
        if (devType?.DeviceType == null)
        {
            return false;
        }

        foreach (var opsSchemaDeviceType in suitableTypes)
        {
            if (devType.DeviceType.DbId == opsSchemaDeviceType.DeviceTypeId)
            {
                return true;
            }
        }

        return false;
    }

    private IDeviceType GetDeviceType(IOpsSlotSocket slotSocket)
    {
        var devList = slotSocket.GetSlaveDevicesByNumberDeep(true);
        var dbOpsDevList = devList.Select(opsDev => opsDev.Db);
        var dbList = dbOpsDevList.OfType<IDeviceType>();
        // Returns null when no slave device has a database record implementing IDeviceType.
        // IsSocketSuitable handles that case.
        return dbList.FirstOrDefault()!;
    }

    /// <summary>
    /// Lays out one socket's devices level by level. A FULL report keeps every device, while other
    /// report types compress runs of identical devices.
    /// </summary>
    private void ProcessSocketLevels(OpsSchemaRow firstLevel, SocketItem socketItem, List<OpsSchemaRow> result, bool hasNextSocket)
    {
        // Devices per row is the train cell width divided by the device width, truncated, with a
        // minimum of one. For example, W6=120 and D1=25 give 4, and W6=20 with D1=25 gives 0,
        // raised to 1.
        var deviceCountInRow = (int)(_config.W6 / _config.D1);
        if (deviceCountInRow <= 0)
        {
            deviceCountInRow = 1;
        }

        var levels = socketItem.GetChildren<LevelItem>();
        _socketRowNumber = 0;
        for (var i = 0; i < levels.Count; i++)
        {
            var levelItem = levels[i];
            List<List<OpsObjectWrapper>> byLevelList;
            if (_config.ReportType == ReportTypeEnum.FULL)
            {
                byLevelList = GetDevicesBySubLevels(levelItem, deviceCountInRow);
            }
            else
            {
                byLevelList = GetDevicesBySubLevelsShort(levelItem, deviceCountInRow);
            }

            CreateRowWithDevice(socketItem, i, levels, levelItem, byLevelList, firstLevel, hasNextSocket, result);

        }

    }

    /// <summary>
    /// Splits a level's devices into rows of at most deviceCountInRow entries, grouping consecutive
    /// identical devices. A group of one, two or three is placed item by item, wrapping to a new
    /// row when full. A group of four or more takes three slots when three are free: its first
    /// item, a short record standing for the middle items, and its last item. With fewer free slots
    /// it fills the current row from the group and then starts a new row.
    /// </summary>
    private List<List<OpsObjectWrapper>> GetDevicesBySubLevelsShort(LevelItem levelItem, int deviceCountInRow)
    {
        var deviceList = levelItem.GetChildren<OpsObjectWrapper>();
        var remainSpace = deviceCountInRow;
        var result = new List<List<OpsObjectWrapper>>();
        if (deviceCountInRow == 0)
        {
            return result;
        }

        // The first row list is created up front, so a level with no devices still yields one
        // empty list and therefore one row.
        result.Add(new List<OpsObjectWrapper>());
        var currentList = result[0];
        while (deviceList.Count != 0)
        {
            var identicalObjs = GetIdenticalObjects(deviceList);
            if (identicalObjs.Count == 0)
            {
                // An empty group can occur only for an empty list, which the loop condition
                // already excludes. The break ends the loop in that case.
                break;
            }

            if (identicalObjs.Count == 1)
            {
                deviceList.Remove(identicalObjs[0]);
                if (remainSpace == 0)
                {
                    currentList = [];
                    result.Add(currentList);
                    remainSpace = deviceCountInRow;
                }

                currentList.Add(identicalObjs[0]);
                remainSpace--;
                continue;
            }

            if (identicalObjs.Count is 2 or 3)
            {
                foreach (var item in identicalObjs)
                {
                    deviceList.Remove(item);
                    if (remainSpace == 0)
                    {
                        currentList = [];
                        result.Add(currentList);
                        remainSpace = deviceCountInRow;
                    }

                    currentList.Add(item);
                    remainSpace--;
                }
            }
            else
            {
                if (remainSpace >= 3)
                {
                    currentList.Add(identicalObjs[0]);
                    remainSpace--;
                    // The short record is built from the second item's device and replaces every
                    // middle item. For example, six identical devices use three slots: the first,
                    // the record and the sixth.
                    currentList.Add(new OpsShotRecordItem(identicalObjs[1].Device));
                    remainSpace--;
                    currentList.Add(identicalObjs[identicalObjs.Count - 1]);
                    remainSpace--;
                    foreach (var item in identicalObjs)
                    {
                        deviceList.Remove(item);
                    }

                    // A new row is opened early only when this group filled the row and devices
                    // remain, so a full final row is not followed by an empty one.
                    if (remainSpace == 0 && deviceList.Count != 0)
                    {
                        currentList = [];
                        result.Add(currentList);
                        remainSpace = deviceCountInRow;
                    }
                }
                else
                {
                    // Items that did not fit stay in deviceList. The next pass groups them again
                    // from the start of a fresh row.
                    foreach (var item in identicalObjs)
                    {
                        if (remainSpace == 0)
                        {
                            break;
                        }

                        deviceList.Remove(item);
                        currentList.Add(item);
                        remainSpace--;
                    }

                    currentList = [];
                    result.Add(currentList);
                    remainSpace = deviceCountInRow;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the leading run of devices that share the first device's DbId, runtime type and
    /// short-circuit protection device. The first device is always taken. Any later device
    /// implementing IOpsControlAndOperationDevice ends the run, as does any other mismatch, so runs
    /// contain only adjacent devices.
    /// </summary>
    private List<OpsObjectWrapper> GetIdenticalObjects(List<OpsObjectWrapper> deviceList)
    {
        var identObjs = new List<OpsObjectWrapper>();
        if (deviceList.Count == 0)
        {
            return identObjs;
        }

        Type identType = null!;
        var identId = -1;
        IOpsShortCircuitProtectionDevice identShortCircuitProtectionDevice = null;
        foreach (var schemaObject in deviceList)
        {
            var busDevice = schemaObject.Device;
            // A wrapper without a device throws here rather than being skipped.
            Guard.ThrowIf.Variable.IsNull(busDevice, "device");
            if (identId == -1 && identType == null)
            {
                identObjs.Add(schemaObject);
                identId = busDevice.DbId;
                identType = busDevice.GetType();
                identShortCircuitProtectionDevice = OpsSettingFields.GetShortCircuitProtectionDevice(schemaObject.Device);
            }
            else
            {
                var devId = busDevice.DbId;
                if (schemaObject.Device is IOpsControlAndOperationDevice)
                {
                    return identObjs;
                }

                if (devId != identId)
                {
                    return identObjs;
                }

                var devType = busDevice.GetType();
                if (identType != devType)
                {
                    return identObjs;
                }

                var devShortCircuitProtectionDevice = OpsSettingFields.GetShortCircuitProtectionDevice(schemaObject.Device);
                if (identShortCircuitProtectionDevice != devShortCircuitProtectionDevice)
                {
                    return identObjs;
                }

                identObjs.Add(schemaObject);
            }
        }

        return identObjs;
    }

    /// <summary>
    /// Creates one row per sub-list. The first row ever placed for the control device reuses
    /// firstLevel; later rows get fresh cells and an A4 drawn from the socket's position in the
    /// bus. A5 gets the level text only on a level's first sub-row.
    /// </summary>
    private void CreateRowWithDevice(SocketItem socketItem, int level, List<LevelItem> levels, LevelItem levelItem, List<List<OpsObjectWrapper>> byLevelList,
        OpsSchemaRow firstLevel, bool hasNextSocket, List<OpsSchemaRow> result)
    {
        for (var j = 0; j < byLevelList.Count; j++)
        {
            OpsSchemaRow row;
            if (_isFirst)
            {
                row = firstLevel;
            }
            else
            {
                row = new OpsSchemaRow(_rowIndex);
                _rowIndex++;
            }

            if (!_isFirst)
            {
                CreateRow(row);
                var a4 = new A4Rect(row.A4, socketItem.SlotSocket);
                if (hasNextSocket)
                {
                    a4.AddUpArrow();
                }

                // The first row of a socket shows where the socket joins the bus. For the last
                // socket, its up arrow is drawn here instead of on every row.
                if (_socketRowNumber == 0)
                {
                    if (!hasNextSocket)
                    {
                        a4.AddUpArrow();
                    }

                    a4.AddSocketConnection();
                }

                if (hasNextSocket)
                {
                    a4.AddDownArrow();
                }

                row.A4 = a4;
                result.Add(row);
            }
            else
            {
                _isFirst = false;
            }

            if (j == 0)
            {
                var a5 = new StringARect(row.A5)
                {
                    Text = levelItem.Text
                };
                row.A5 = a5;
            }

            // The train rect receives this generator, which lets it record objects and connections
            // through the public methods below while CreateSubConnections runs.
            var trainRect = new A6TrainRect(row.A6, socketItem.SlotSocket, this, row);
            if(_socketRowNumber == 0)
            {
                trainRect.IsFirstRow = true;
            }
            // Rows of one socket alternate direction starting with IsLr true, and every row after
            // the first is marked as a prolongation.
            trainRect.IsLr = _socketRowNumber % 2 == 0;
            trainRect.IsProlongation = _socketRowNumber > 0;
            trainRect.SlotSocketTooltip = socketItem.Tooltip;
            // A row continues into another unless it is the last sub-row of the socket's last
            // level. For example, with two levels of two sub-rows each, only the fourth row has no
            // prolongation.
            if (level < levels.Count - 1 || j < byLevelList.Count - 1)
            {
                trainRect.HasProlongation = true;
            }

            trainRect.DeviceList.AddRange(byLevelList[j]);
            // A socket without addresses, or with threshold addressing, in radial topology gets a
            // return cable drawn from its very last row. When another socket follows, A4 also
            // shows a crossing.
            if (socketItem.SlotSocket.AddressType == OpsAddressTypeEnum.WITHOUT_ADR || socketItem.SlotSocket.AddressType == OpsAddressTypeEnum.THRESHOLD)
            {
                if (socketItem.SlotSocket.BusSlotType == OpsTrainTopologyTypeEnum.RAD && level == levels.Count - 1 && j == byLevelList.Count - 1)
                {
                    if (row.A4 is A4Rect a4 && hasNextSocket)
                    {
                        a4.AddCrossing();
                    }

                    MakeReturnCable(row, result, socketItem);
                    trainRect.ReturnCable = true;
                }
            }

            row.A6 = trainRect;
            trainRect.CreateSubConnections();
            _socketRowNumber++;
        }
    }

    /// <summary>
    /// Draws the return path in column A3. If the last row's A3 is the control device cell, that
    /// cell starts the return train itself. Otherwise the row's A3 becomes a return-train cell, and
    /// rows above it are converted or extended until the control device row is reached. That row is
    /// then linked to the return train just below it.
    /// </summary>
    private void MakeReturnCable(OpsSchemaRow startRow, List<OpsSchemaRow> result, SocketItem socketItem)
    {
        var indexOf = result.IndexOf(startRow);
        if (indexOf != -1)
        {
            if (!(startRow.A3 is A3ReturnTrainRect))
            {
                if (startRow.A3 is A3Rect a3)
                {
                    a3.SetStartTrain(socketItem);
                }
                else
                {
                    var a3Traine = new A3ReturnTrainRect(startRow.A3);
                    startRow.A3 = a3Traine;
                    a3Traine.SetStartTrain(socketItem);
                    var last = startRow;
                    // The walk goes upward from the row above startRow. It stops at the first row
                    // whose A3 is a control device cell, or at the top of the list.
                    for (var i = indexOf - 1; i >= 0; i--)
                    {
                        var rowItem = result[i];
                        if (rowItem.A3 is A3Rect rectArm)
                        {
                            if (last.A3 is A3ReturnTrainRect returntTrain)
                            {
                                rectArm.SetBottomReturnTrain(returntTrain);
                            }

                            break;
                        }

                        A3ReturnTrainRect train;
                        if (rowItem.A3 is A3ReturnTrainRect returnTrain)
                        {
                            train = returnTrain;
                        }
                        else
                        {
                            train = new A3ReturnTrainRect(rowItem.A3);
                            rowItem.A3 = train;
                        }

                        train.AddTrain(socketItem);
                        last = rowItem;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits a level's devices evenly into consecutive rows of deviceCountInRow, keeping every
    /// device. For example, 7 devices with 3 per row give ceil(7/3)=3 lists: items 0 to 2, 3 to 5
    /// and 6. An empty level gives no lists and so no rows.
    /// </summary>
    private List<List<OpsObjectWrapper>> GetDevicesBySubLevels(LevelItem levelItem, int deviceCountInRow)
    {
        var deviceList = levelItem.GetChildren<OpsObjectWrapper>();
        var result = new List<List<OpsObjectWrapper>>();
        var raw = (double)deviceList.Count;
        raw /= deviceCountInRow;
        var count = Math.Ceiling(raw);
        for (var i = 0; i < count; i++)
        {
            var list = new List<OpsObjectWrapper>();
            result.Add(list);
            for (var j = 0; j < deviceCountInRow; j++)
            {
                var index = i * deviceCountInRow + j;
                if (index >= deviceList.Count)
                {
                    break;
                }

                list.Add(deviceList[index]);
            }
        }

        return result;
    }

    /// <summary>
    /// Fills a new row with seven plain cells at local coordinates from X 0, each starting where
    /// the previous one ends. Each cell's vertical borders are removed, and a few inner sides are
    /// removed as well. The row's absolute position is taken from _currentPoint, which then moves
    /// down by one row height.
    /// </summary>
    private void CreateRow(OpsSchemaRow row)
    {
        row.Level = _currentLevel;
        row.Building = _currentBuilding;
        var rowHeight = _config.H;
        row.RowHeight = rowHeight;
        row.W = _config.W;
        row.BasePoint = _currentPoint;
        var coordinates = new Point3d();
        row.A1 = new ARect(coordinates, rowHeight, _config.W1, _config);
        coordinates = new Point3d(coordinates.X + _config.W1, coordinates.Y, coordinates.Z);
        row.A1.RemoveVerticalBounds();
        row.A2 = new ARect(coordinates, rowHeight, _config.W2, _config);
        coordinates = new Point3d(coordinates.X + _config.W2, coordinates.Y, coordinates.Z);
        row.A2.RemoveVerticalBounds();
        row.A2.RemoveSide(AllignSides.RIGHT);
        row.A3 = new ARect(coordinates, rowHeight, _config.W3, _config);
        coordinates = new Point3d(coordinates.X + _config.W3, coordinates.Y, coordinates.Z);
        row.A3.RemoveVerticalBounds();
        row.A3.RemoveSide(AllignSides.LEFT);
        row.A3.RemoveSide(AllignSides.RIGHT);
        row.A4 = new ARect(coordinates, rowHeight, _config.W4, _config);
        coordinates = new Point3d(coordinates.X + _config.W4, coordinates.Y, coordinates.Z);
        row.A4.RemoveVerticalBounds();
        row.A4.RemoveSide(AllignSides.LEFT);
        row.A5 = new ARect(coordinates, rowHeight, _config.W5, _config);
        row.A5.RemoveVerticalBounds();
        coordinates = new Point3d(coordinates.X + _config.W5, coordinates.Y, coordinates.Z);
        row.A6 = new ARect(coordinates, rowHeight, _config.W6, _config);
        row.A6.RemoveVerticalBounds();
        row.A6.RemoveSide(AllignSides.RIGHT);
        coordinates = new Point3d(coordinates.X + _config.W6, coordinates.Y, coordinates.Z);
        row.A7 = new ARect(coordinates, rowHeight, _config.W7, _config);
        row.A7.RemoveVerticalBounds();
        row.A7.RemoveSide(AllignSides.LEFT);

        _currentPoint = new Point3d(_currentPoint.X, _currentPoint.Y + rowHeight, _currentPoint.Z);
    }

    /// <summary>
    /// Получение порта слота для вывода
    /// инфо на шину от слота
    /// </summary>
    private List<SocketItem> GetTrainSocket(IItemComposite wrapper)
    {
        var result = new List<SocketItem>();
        var socketsItem = wrapper.GetChildren<SocketItem>();
        foreach (var socketItem in socketsItem)
        {
            if (!IsVerticalSchemaConnection(socketItem.SlotSocket))
            {
                if (socketItem.SlotSocket.Slaves.Any())
                {
                    if (IsSocketSuitable(socketItem.SlotSocket))
                    {
                        result.Add(socketItem);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Linear search over every row's recorded ids. It returns the first row found, or null with
    /// false when the id was never recorded in this generation.
    /// </summary>
    public bool IsObjectCreated(GlobalId id, out OpsSchemaRow row)
    {
        row = null!;
        foreach (var keyValue in _createdObjects)
        {
            foreach (var value in keyValue.Value)
            {
                if (id == value)
                {
                    row = keyValue.Key;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Records an id under the train rect's row, creating the row's list on first use. Duplicate
    /// ids are stored again.
    /// </summary>
    public void AddCreatedObjects(A6TrainRect trainRect, GlobalId id)
    {
        if (!_createdObjects.ContainsKey(trainRect.Row))
        {
            _createdObjects.Add(trainRect.Row, new List<GlobalId>());
        }

        _createdObjects[trainRect.Row].Add(id);
    }

    /// <summary>
    /// Registers a link from the train rect's row to the row whose train rect holds the slave
    /// slot's owner device. Only rows already in _rows are searched, and nothing is recorded when
    /// no row holds that device or the slot has no owner.
    /// </summary>
    public void AddExtraConnection(A6TrainRect trainRect, IOpsSlotSocket slaveSlot)
    {
        var slaveTrainRow = FindSlaveRow(slaveSlot);
        if (slaveTrainRow == null)
        {
            return;
        }

        var extraConnection = new ExtraConnection(trainRect.Row, slaveTrainRow, slaveSlot);
        if (slaveSlot.MainAcadNodeOwner == null)
        {
            return;
        }

        _extraConnections.Add(extraConnection);
    }

    /// <summary>
    /// Matches devices by AcId across every row's SubTrainObjectList and returns the first matching
    /// row, or null.
    /// </summary>
    private OpsSchemaRow FindSlaveRow(IAcadObject socket)
    {
        var owner = socket.MainAcadNodeOwner as IOpsDevice;
        if (owner == null)
        {
            return null!;
        }

        foreach (var opsSchemaRow in _rows)
        {
            if (opsSchemaRow.A6 is A6TrainRect a6TrainRect)
            {
                foreach (var item in a6TrainRect.SubTrainObjectList)
                {
                    if (item.Device?.AcId == owner.AcId)
                    {
                        return opsSchemaRow;
                    }
                }
            }
        }

        return null!;
    }

    /// <summary>
    /// Linear check whether an executive device with this AcId was already registered through
    /// AddExecutiveDevice.
    /// </summary>
    public bool IsExecutiveDeviceCreated(GlobalId executiveDeviceId)
    {
        foreach (var executiveDevice in _executiveDeviceConnections)
        {
            if (executiveDevice.ExecutiveDevice.AcId == executiveDeviceId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Registers the executive device with the row that contains it. The device is taken from the
    /// schema object as an IOpsExecutiveDevice.
    /// </summary>
    public void AddExecutiveDevice(SchemaObject schemaObject, OpsSchemaRow row)
    {
        var connection = new ExecutiveDeviceConnections
        {
            ExecutiveDevice = schemaObject.Device as IOpsExecutiveDevice,
            ExecutiveDeviceSchemaObject = schemaObject,
            Row = row
        };
        _executiveDeviceConnections.Add(connection);
    }

    /// <summary>
    /// Adds a connecting row to the first registered executive device with this AcId. If none is
    /// registered yet the call does nothing, so AddExecutiveDevice must run first.
    /// </summary>
    public void AddExecutiveDeviceConnection(GlobalId executiveDevid, SchemaObject schemaObject, OpsSchemaRow row)
    {
        ExecutiveDeviceConnections connection = null!;
        foreach (var executiveDeviceConnectionse in _executiveDeviceConnections)
        {
            if (executiveDeviceConnectionse.ExecutiveDevice.AcId == executiveDevid)
            {
                connection = executiveDeviceConnectionse;
                break;
            }
        }

        if (connection != null)
        {
            connection.Connection.Add(new KeyValuePair<OpsSchemaRow, ExecutiveDeviceConnections.ExecutiveDeviceConnection>(row,
                new ExecutiveDeviceConnections.ExecutiveDeviceConnection(schemaObject)));
        }
    }

    /// <summary>
    /// One link between a master row and a slave row through a slave slot. All three are required
    /// and checked for null.
    /// </summary>
    private sealed class ExtraConnection
    {
        public ExtraConnection(OpsSchemaRow masterRow, OpsSchemaRow slaveRow, IOpsSlotSocket slotSocket)
        {
            Guard.ThrowIf.Argument.IsNull(slotSocket, "slotSocket");
            Guard.ThrowIf.Argument.IsNull(slaveRow, "slaveRow");
            Guard.ThrowIf.Argument.IsNull(masterRow, "masterRow");
            MasterRow = masterRow;
            SlaveRow = slaveRow;
            SlaveSlot = slotSocket;
        }

        public OpsSchemaRow MasterRow { get; }
        public OpsSchemaRow SlaveRow { get; }
        public IOpsSlotSocket SlaveSlot { get; }
    }
}
