using Prisarix.Data;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// Catalogue record of a connection type of an alarm device: what a slot socket of that type serves, how
/// its devices are addressed and what supply it gives. Slot sockets copy these values when they are made.
/// </summary>
[DataType(Name = "DbOpsLink", Text = ObjectLibOpsLocalizationDictionary.Connection)]
[ItemSerializable]
public class DbOpsLink : DbObject
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    private string _dbName = string.Empty;

    /// <summary>
    /// Name of the record.
    /// </summary>
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.General, Main = true)]
    [PropertyOrder(100)]
    public override string DbName { get => _dbName; set => _dbName = value ?? string.Empty; }

    /// <summary>
    /// Kind of connection.
    /// </summary>
    [DataFieldPrimitive(Name = "LinkType", Text = ObjectLibOpsLocalizationDictionary.LinkType, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public OpsLinkTypeEnum LinkType { get; set; }

    /// <summary>
    /// Kind of electrical supply of a power connection.
    /// </summary>
    [DataFieldPrimitive(Name = "ElLinkType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public ElLinkTypeEnum ElLinkType { get; set; }

    /// <summary>
    /// How devices are connected (cable, radio and so on).
    /// </summary>
    [DataFieldPrimitive(Name = "ConnectionType", Text = ObjectLibOpsLocalizationDictionary.ConnectionType, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public OpsSlotSocketConnectionType ConnectionType { get; set; }

    /// <summary>
    /// Purpose of the train.
    /// </summary>
    [DataFieldPrimitive(Name = "BusPurposeEnum", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public OpsTrainPurpose BusPurposeEnum { get; set; }

    /// <summary>
    /// Topology of the train.
    /// </summary>
    [DataFieldPrimitive(Name = "BusSlotType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(205)]
    public OpsTrainTopologyTypeEnum BusSlotType { get; set; }

    /// <summary>
    /// Addressing of the train.
    /// </summary>
    [DataFieldPrimitive(Name = "AddressType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(206)]
    public OpsAddressTypeEnum AddressType { get; set; }

    /// <summary>
    /// True when the addresses run through all trains of the device.
    /// </summary>
    [DataFieldPrimitive(Name = "ThroughAddressing", Text = ObjectLibOpsLocalizationDictionary.ThroughAddressing, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(207)]
    public bool ThroughAddressing { get; set; }

    /// <summary>
    /// Number of addresses of the train.
    /// </summary>
    [DataFieldPrimitive(Name = "AddressCount", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(208)]
    public int AddressCount { get; set; }

    /// <summary>
    /// First address of detectors on the train.
    /// </summary>
    [DataFieldPrimitive(Name = "RangeAnnStart", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(209)]
    public int RangeAnnStart { get; set; }

    /// <summary>
    /// Last address of detectors on the train.
    /// </summary>
    [DataFieldPrimitive(Name = "RangeAnnEnd", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(210)]
    public int RangeAnnEnd { get; set; }

    /// <summary>
    /// First address of addressed devices on the train.
    /// </summary>
    [DataFieldPrimitive(Name = "RangeAddressDevStart", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(211)]
    public int RangeAddressDevStart { get; set; }

    /// <summary>
    /// Last address of addressed devices on the train.
    /// </summary>
    [DataFieldPrimitive(Name = "RangeAddressDevEnd", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(212)]
    public int RangeAddressDevEnd { get; set; }

    /// <summary>
    /// Voltage of the connection, V.
    /// </summary>
    [DataFieldPrimitive(Name = "Voltage", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(213)]
    public double Voltage { get; set; }

    /// <summary>
    /// Largest current of the connection, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "Current", Text = ObjectLibOpsLocalizationDictionary.Current, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(214)]
    public double Current { get; set; }

    /// <summary>
    /// True when the connection feeds its device over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsPoE", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(215)]
    public bool IsPoE { get; set; }

    /// <summary>
    /// Power the connection gives over Ethernet (PoE), W.
    /// </summary>
    [DataFieldPrimitive(Name = "PoePower", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(216)]
    public double PoePower { get; set; }

    /// <summary>
    /// Kind of the input/output channel the connection gives to a controller (input, output, analog input).
    /// </summary>
    [DataFieldPrimitive(Name = "IoChannelType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(217)]
    public IoChannelType IoChannelType { get; set; }

    /// <summary>
    /// Icon of the connection: the interface socket for an interface, the input or output wire socket
    /// for an input/output channel, the two-way wire socket for any other connection.
    /// </summary>
    public IEnumerable<Enum> Images => new List<Enum>
    {
        LinkType is OpsLinkTypeEnum.Interface or OpsLinkTypeEnum.INTERFACE or OpsLinkTypeEnum.InterfaceLink or OpsLinkTypeEnum.SignalInterface
            ? Prisarix.ObjectLib.WireCommon.Db.Images.SocketInterface
            : IoChannelType switch
            {
                IoChannelType.Input or IoChannelType.ANALOG => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireInput,
                IoChannelType.Output => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireOutput,
                _ => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireInputOutput
            }
    };

    /// <summary>
    /// Database ids of the device types the connection serves, separated by ';'.
    /// </summary>
    [DataFieldPrimitive(Name = "DeviceTypes", Text = ObjectLibOpsLocalizationDictionary.DeviceTypesLst, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(230)]
    public string DeviceTypes { get; set; } = string.Empty;

    /// <summary>
    /// The device types listed in DeviceTypes, in catalogue order; ids that no record has are left out.
    /// </summary>
    public List<DbOpsDeviceType> GetDeviceTypes()
    {
        var ids = new HashSet<int>();
        foreach (var part in (DeviceTypes ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(part.Trim(), out var id))
            {
                ids.Add(id);
            }
        }

        return ids.Count == 0
            ? new List<DbOpsDeviceType>()
            : DbOpsDeviceType.GetAllTypes().Where(deviceType => ids.Contains(deviceType.DbId)).ToList();
    }

    /// <summary>
    /// Group a slot socket of the given connection falls in when the train structure of a device is
    /// matched with its catalogue kit. Feeders, switcher and consumer sections are separate objects, so a
    /// slot socket is Other unless it has no connection kind at all; the addressing and the electrical
    /// kind do not change the group.
    /// </summary>
    public static OpsBusSocketType GetDeviceSocketType(OpsLinkTypeEnum linkType, OpsAddressTypeEnum addressType, ElLinkTypeEnum elLinkType) =>
        linkType is OpsLinkTypeEnum.None or OpsLinkTypeEnum.NONE or OpsLinkTypeEnum.UNDEFINED
            ? OpsBusSocketType.None
            : OpsBusSocketType.Other;
}
