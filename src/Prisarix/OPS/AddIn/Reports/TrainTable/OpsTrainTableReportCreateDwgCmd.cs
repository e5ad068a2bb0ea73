/*
 * Builds the train table report: the update command loads the net, walks the bus slot sockets of
 * each control device and controller, and turns the typed devices found below each slot into rows.
 * Each row gives an annunciator name and count, and the first row of a slot also carries the
 * device, the slot, the room list and the floor text. The rows are merged with the report pattern
 * into DocumentObject.Report. The DWG command instead passes the same document object, with a new
 * WsReportTable, to CadDwgDataGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.TrainTable;

[FullLicenseCommand]
internal sealed class OpsTrainTableReportCreateDwgCmd : DocReportCommand<OpsTrainTableReport>,
    ICommandNoActivateMainForm
{
    public OpsTrainTableReportCreateDwgCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings) : base(caeApplication, messageBoxOutput, docReportSettings)
    {
    }

    /// <summary>
    /// Creates the CAD document from DocumentObject through CadDwgDataGenerator, using a fresh
    /// WsReportTable each run.
    /// </summary>
    public override void DoImpl()
    {
        var docGen = new WsReportTable();
        CadDwgDataGenerator.GenerateCadDocument(docGen, DocumentObject);
    }
}

internal sealed class OpsTrainTableUpdateCmd : DocReportCommand<OpsTrainTableReport>
{
    private readonly IAcadNetFactory _netFactory;

    public OpsTrainTableUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory) : base(caeApplication, messageBoxOutput,
        docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _netFactory = netFactory;
    }

    /// <summary>
    /// Rebuilds the rows from the current net on every run and replaces DocumentObject.Report as a
    /// whole; OnChange is raised only after the new report has been assigned.
    /// </summary>
    public override void DoImpl()
    {
        var records = GetRecords();
        var content = GetPattern();
        var builder = new DocBuilder();
        DocumentObject.Report = builder.BuildDocument(records, content, DocumentTypeName);
        DocumentObject.OnChange();
    }

    /// <summary>
    /// Loads a fresh net on each call, and rows from all control devices come before rows from
    /// controllers; a node implementing both interfaces is added to both lists and so is walked
    /// twice.
    /// </summary>
    private List<OpsTrainTableRecord> GetRecords()
    {
        var net = _netFactory.NewNet();
        net.Load();
        List<IOpsControlDevice> controlDeviceList = new();
        List<IOpsController> controllerList = new();
        LoadObjects(net, controlDeviceList, controllerList);
        var result = new List<OpsTrainTableRecord>();
        foreach (var dev in controlDeviceList)
        {
            GetRecordsFromDevice(dev,  result);
        }

        foreach (var dev in controllerList)
        {
            GetRecordsFromDevice(dev,  result);
        }

        return result;
    }

    /// <summary>
    /// Only sockets of the program bus slot link type are read; a slot that yields no rows adds
    /// nothing to the shared result list.
    /// </summary>
    private void GetRecordsFromDevice(IOpsDevice controlDevice, List<OpsTrainTableRecord> result)
    {
        var slots =
            controlDevice.GetSocketByType(
                OpsLinkTypeEnum.PrisarixUgoExtendedProgramBusDataSebusPrisarixUgoOpsBusDeviceSlotSocketUgo);
        foreach (var slot in slots)
        {
            var slotRecords = GetSlotRecord(controlDevice, slot);
            if (slotRecords.Count != 0)
            {
                result.AddRange(slotRecords);
            }
        }
    }

    /// <summary>
    /// The room list and both dictionaries are filled for one slot only, so counts never mix
    /// between slots. An empty countDic means no device below the slot had a typed data source; a
    /// slot whose devices all have DbId of -1 or less still passes this check but produces no rows,
    /// because their inner count dictionaries stay empty.
    /// </summary>
    private List<OpsTrainTableRecord> GetSlotRecord(IOpsDevice controlDevice, IOpsSlotSocket slotSocket)
    {
        List<RoomContour> rooms = new();
        IDataSource dataSource = controlDevice.Db!.DataSource;
        Dictionary<string, IOpsDevice> nameObjDic = new();
        Dictionary<string, Dictionary<int, int>> countDic = new();
        CollectData(slotSocket, rooms, dataSource, nameObjDic, countDic);
        if (countDic.Count == 0)
        {
            return new List<OpsTrainTableRecord>();
        }

        return GetAnnunciatorsData(controlDevice, slotSocket, rooms, nameObjDic, countDic);
    }

    /// <summary>
    /// Groups rooms by RoomDescription ("-" when empty), lists each group's room names followed by
    /// the group key, and separates groups with ", ". Example: rooms A and B described "x" and room
    /// C with no description give "A. B. x, C. -".
    /// </summary>
    private string GetRoomsData(IList<RoomContour> rooms, out string levelNumber)
    {
        levelNumber = string.Empty;
        // Sorts the caller's list in place, so the room order in the text follows this sort.
        rooms.InsertionSort();
        Dictionary<string, List<RoomContour>> gData = new();
        foreach (var roomContour in rooms)
        {
            var levelNumField = roomContour.RoomDescription;
            if (string.IsNullOrEmpty(levelNumField))
            {
                levelNumField = "-";
            }

            List<RoomContour> currData;
            if (!gData.TryGetValue(levelNumField, out var list))
            {
                currData = new List<RoomContour>();
                gData.Add(levelNumField, currData);
            }
            else
            {
                currData = list;
            }

            currData.Add(roomContour);
            // Only the first room after sorting supplies the floor, formatted with the localized
            // template.
            if (string.IsNullOrEmpty(levelNumber))
            {
                var tmpStr = LocalizationManagerExtension.GetLocalizedString(OpsAddinLocalizationDictionary._0_Этаж);
                levelNumber = string.Format(tmpStr, roomContour.RoomFloor);
            }
        }

        var result = new StringBuilder();
        bool isFirstField = true;
        foreach (var keyValue in gData)
        {
            if (!isFirstField)
            {
                result.Append(", ");
            }

            bool isFirstName = true;
            foreach (var roomContour in keyValue.Value)
            {
                if (!isFirstName)
                {
                    result.Append(" ");
                }

                if (string.IsNullOrEmpty(roomContour.RoomName))
                {
                    result.Append("-");
                }
                else
                {
                    result.Append(roomContour.RoomName + ".");
                }

                isFirstName = false;
            }

            result.Append(" " + keyValue.Key);
            isFirstField = false;
        }

        return result.ToString();
    }

    /// <summary>
    /// Produces one row per pair of data source name and DbId. Only the very first row gets the
    /// control device, slot, rooms and floor; later rows leave those unset.
    /// </summary>
    private List<OpsTrainTableRecord> GetAnnunciatorsData(IOpsDevice controlDevice, IOpsSlotSocket slotSocket,
        IList<RoomContour> rooms, Dictionary<string, IOpsDevice> nameObjDic,
        IReadOnlyDictionary<string, Dictionary<int, int>> countDic)
    {
        bool isFirstData = true;
        List<OpsTrainTableRecord> resultData = new();
        foreach (var nameObjKeyValue in nameObjDic)
        {
            foreach (var countKeyValue in countDic[nameObjKeyValue.Key])
            {
                OpsTrainTableRecord currData = new();
                if (isFirstData)
                {
                    currData.ControlDevice = controlDevice;
                    currData.SlotSocket = slotSocket;
                    currData.Rooms = GetRoomsData(rooms, out var levelNumber);
                    currData.LevelNumber = levelNumber;
                }

                // Assigns each counted id to the representative device before reading Db.DbName.
                // The device is changed by this and keeps the last id assigned.
                nameObjKeyValue.Value.DbId = countKeyValue.Key;
                currData.Annunciator = nameObjKeyValue.Value.Db!.DbName;
                currData.AnnunciatorCount = countKeyValue.Value.ToString();
                isFirstData = false;
                resultData.Add(currData);
            }
        }

        return resultData;
    }

    /// <summary>
    /// Walks every slave device below the slot in depth, collecting distinct room contours and, per
    /// data source name, a map from DbId to the number of devices with that id. Devices without a
    /// Db or without a typed data source for its runtime type still add their room but are not
    /// counted.
    /// </summary>
    private void CollectData(IOpsSlotSocket slotSocket, ICollection<RoomContour> rooms,
        IDataSource dataSource, IDictionary<string, IOpsDevice> nameObjDic, IDictionary<string, Dictionary<int, int>> countDic)
    {
        if (slotSocket == null!)
        {
            return;
        }

        var slaveDevList =
            slotSocket.GetSlaveDevicesByNumberDeep(true);
        foreach (var slave in slaveDevList)
        {
            var dev = slave.MainAcadNodeOwner as IOpsDevice;
            if (dev == null!)
            {
                continue;
            }

            var room = dev.GetContour<RoomContour>();
            if (room != null! && !rooms.Contains(room))
            {
                rooms.Add(room);
            }

            if (dev.Db == null!)
            {
                continue;
            }

            var devType = dev.Db!.GetType();
            var dsTypedSource = dataSource.DataTypedSources[devType];
            if (dsTypedSource == null!)
            {
                continue;
            }

            // The first device met for each source name becomes its representative, and its empty
            // count map is created at the same time so both dictionaries keep the same keys.
            if (!nameObjDic.ContainsKey(dsTypedSource.Name))
            {
                nameObjDic.Add(dsTypedSource.Name, dev);
                countDic.Add(dsTypedSource.Name, new Dictionary<int, int>());
            }

            // A DbId of -1 or less is not counted, although the source name has already been
            // registered above.
            if (dev.DbId <= -1)
            {
                continue;
            }

            var currDic = countDic[dsTypedSource.Name];
            if (currDic.ContainsKey(dev.DbId))
            {
                // Example: three devices with DbId 7 under the same source name leave currDic[7]
                // at 3.
                currDic[dev.DbId] = currDic[dev.DbId] + 1;
            }
            else
            {
                currDic.Add(dev.DbId, 1);
            }
        }
    }

    /// <summary>
    /// Both type checks run for each node, so a node can be added to both lists.
    /// </summary>
    private void LoadObjects(IAcadNet net, ICollection<IOpsControlDevice> controlDeviceList,
        ICollection<IOpsController> controllerList)
    {
        foreach (var node in net.Nodes)
        {
            if (node is IOpsControlDevice)
            {
                controlDeviceList.Add(node as IOpsControlDevice);
            }

            if (node is IOpsController)
            {
                controllerList.Add(node as IOpsController);
            }
        }
    }
}
