/*
 * Defines the slot socket contract: a master-slave port in a bus net that carries train,
 * addressing, power, cable and device-type data. Most members carry Property attributes that name
 * a localization key and a category, and several of these set ReadOnly or Visible. Markable,
 * SpecField and report-field attributes tag some of the same values again. Slaves are reached in
 * several forms: GetSlaveSockets, GetSlaveSlotsByNumber, GetSlaveDevicesByNumberDeep and
 * RealSlaves.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.SCS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Model.Enums;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    /// <summary>
    /// The base list joins IPortMasterSlave, IPort and IPortSlave, so an implementation must
    /// satisfy every member of all three. Image is redeclared below with new.
    /// </summary>
    public interface IOpsSlotSocket : IAcadMasterSlaveObject, IRefToDb, IMarkableObject, IExtensionableObject, 
        INotifyPropertyChanged, IItemContainerOwner, ISaveObject, I3DObjectView, 
        IPortMasterSlave, INetObject, IStructureCompose, ILabeledObjectWithPersonalMask,
        IPort, IPortSlave, IDbIdProvider
    {
        [Property(Text = WireCommonLocalizationDictionary.wire_route, Category = WireCommonLocalizationDictionary.project_params)]
        ScsCord UsingCord { get; set; }
        bool AddressTypeReadOnly { get; }
        bool IsSynchronized { get; }

        /// <summary>
        /// Five attribute kinds carry the same TrainOrSoundZone key, so changing this text means
        /// editing each of them. IOpsBusBox.MarkSlaveTrainNumber and
        /// IOpsSystemControlAccessDevice.MarkSlaveTrainNumber reuse the key as well.
        /// </summary>
        [OpsTrainTableField(Text = ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        [OpsExtendedCableDicField(Text = ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.TrainOrSoundZone, Category = PlatformLocalizationDictionary.general)]
        [Markable(ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        string TrainName { get; set; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveDeviceNumber)]
        string MasterDeviceNumber { get; }
        [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainZone)]
        string MasterTrainName { get; }
        /// <summary>
        /// Here MarkSlaveTrainLabel has no Markable attribute, while the IOpsBusBox member of the
        /// same name has one.
        /// </summary>
        string MarkSlaveTrainLabel { get; }
        List<IOpsSlotSocket> GetSlaveSockets();

        /// <summary>
        /// Visible = false is set on this flag, and its text key is still named.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.AddressesAreComputed, Visible = false)]
        bool AddressTypeConnection { get; }
   
        /// <summary>
        /// Property edits go through the RangeStringToIntCollectionConverter named as the
        /// attribute's TypeConverter, which converts to and from this List&lt;int&gt;.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.ForbiddenAddresses, Description = ObjectLibOpsLocalizationDictionary.ForbiddenAddressesDsc,
            Category = WireCommonLocalizationDictionary.project_params, TypeConverter = typeof(Studio.RangeStringToIntCollectionConverter))]
        List<int> ForbiddenAddresses { get; set; }

        /// <summary>
        /// Marked ReadOnly and declared without a setter, so the value comes only from the
        /// implementation.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.NumbersOfSlaveObjects, Description = ObjectLibOpsLocalizationDictionary.NumbersOfSlaveObjectsDsc, 
            Category = WireCommonLocalizationDictionary.project_params, ReadOnly = true)]
        int SlaveNumber { get; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.AddressOrderType, Category = WireCommonLocalizationDictionary.project_params)]
        NumberPrefixFormats NumberPrefixFormat { get; set; }

        /// <summary>
        /// IstandBy and Ialarm are marked ReadOnly in their Property attributes, yet the interface
        /// keeps their setters, so code can still assign them.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.StandByOrConsumption, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage, ReadOnly = true)]
        double IstandBy { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.AlarmingOrConsumption, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage, ReadOnly = true)]
        double Ialarm { get; set; }

        /// <summary>
        /// Voltage and Current set no ReadOnly flag, unlike IstandBy, Ialarm and the loss and
        /// end-voltage values in the same CurrentVoltage category.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.DecclaredVoltage, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage)]
        double Voltage { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.Current, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage)]
        double Current { get; set; }
        /// <summary>
        /// VoltageLoss has no attribute, and VoltageLossPrp is its tagged read-only counterpart.
        /// CableLength and CableLengthPrp follow the same pairing.
        /// </summary>
        double VoltageLoss { get; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.VoltageLoss, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage, ReadOnly = true)]
        double VoltageLossPrp { get; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.VoltageLossPercent, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage, ReadOnly = true)]
        double VoltageLossPercent { get; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.EndVoltage, Category = ObjectLibOpsLocalizationDictionary.CurrentVoltage, ReadOnly = true)]
        double EndVoltage { get; }

        /// <summary>
        /// IsInput, IsPermanent and TrainNumber are settable and untagged. TrainNumber is an int,
        /// separate from the string TrainName and from TrainId.
        /// </summary>
        bool IsInput { get; set; }
        bool IsPermanent { get; set; }
        int TrainNumber { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.CableRoutingReturn, Category = WireCommonLocalizationDictionary.project_params)]
        bool ReturnCable { get; set; }
        
        OpsBusSocketType GetDeviceSocketType();
        string DbName { get; set; }

        /// <summary>
        /// LinkType, ConnectionType, BusPurposeEnum, ElLinkType, AddressType, BusSlotType,
        /// InterfaceType and DeviceTypes all carry ReadOnly = true while keeping setters.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.CommunicationType, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        OpsLinkTypeEnum LinkType { get; set; }
        
        [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectionScheme, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        OpsSlotSocketConnectionType ConnectionType { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.TrainPurposes, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        OpsTrainPurpose BusPurposeEnum { get; set; }
        
        [Property(Text = WireCommonLocalizationDictionary.SlotSocket_IsPoE, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        bool IsPoE { get; }
        [Property(Text = WireCommonLocalizationDictionary.SlotSocket_PoePower, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        double PoePower { get; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectionType, Category = ObjectLibOpsLocalizationDictionary.Connection, ReadOnly = true)]
        ElLinkTypeEnum ElLinkType { get; set; }
        
        [Property(Text = ObjectLibOpsLocalizationDictionary.TrainAndZoneCodeType, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        OpsAddressTypeEnum AddressType { get; set; }
        /// <summary>
        /// DeviceTypeDbIds, DeviceTypes and GetDeviceTypes give three views of device types:
        /// integer ids, strings and DbOpsDeviceType records. The interface itself does not tie
        /// their order or count together.
        /// </summary>
        List<int> DeviceTypeDbIds { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.DeviceTypesLst, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        List<string> DeviceTypes { get; set; }
        List<DbOpsDeviceType> GetDeviceTypes();

        [Property(Text = ObjectLibOpsLocalizationDictionary.TrainTyp, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        OpsTrainTopologyTypeEnum BusSlotType { get; set; }

        /// <summary>
        /// ThroughAddressing and AddressCount sit in the Addressing category. UsedAddressCount and
        /// IsAddressCountOverdraw, declared further down, are get-only.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.ThroughAddressing, Category = ObjectLibOpsLocalizationDictionary.Addressing)]
        bool ThroughAddressing { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.AddressNumber, Category = ObjectLibOpsLocalizationDictionary.Addressing)]
        int AddressCount { get; set; }

        /// <summary>
        /// Both ranges reuse the RangeStart and RangeEnd text keys and differ only by category:
        /// AddressRange here, and CommunicationAddress_label for RangeAddressDev. Nothing in the
        /// contract requires Start to be no greater than End.
        /// </summary>
        [Property(Text = ObjectLibOpsLocalizationDictionary.RangeStart, Category = ObjectLibOpsLocalizationDictionary.AddressRange)]
        int RangeAnnStart { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.RangeEnd, Category = ObjectLibOpsLocalizationDictionary.AddressRange)]
        int RangeAnnEnd { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.RangeStart, Category = ObjectLibOpsLocalizationDictionary.CommunicationAddress_label)]
        int RangeAddressDevStart { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.RangeEnd, Category = ObjectLibOpsLocalizationDictionary.CommunicationAddress_label)]
        int RangeAddressDevEnd { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectionInterface, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        string InterfaceType { get; set; }
        /// <summary>
        /// GetSlaveSlotsByNumber returns sockets, while GetSlaveDevicesByNumberDeep returns
        /// IOpsDevice items.
        /// </summary>
        List<IOpsSlotSocket> GetSlaveSlotsByNumber();
        /// <summary>
        /// The default of true is taken from the static type at the call site. A call through
        /// IOpsSlotSocket that omits the argument passes true, whatever default the implementing
        /// class declares.
        /// </summary>
        List<IOpsDevice> GetSlaveDevicesByNumberDeep(bool orderIsImportant = true);

        /// <summary>
        /// Возвращает значение <paramref name="requestedN"/> либо бюлижайшее не-Forbidden  к нему
        /// </summary>
        int GetClosestNotForbiddenTrainNumber(int requestedN); 
        
        /// <summary>
        /// Возвращает ближайший не Forbiden-диапазон
        /// </summary>
        List<int> GetClosestNotForbiddenRange(int start, int length);
        IOpsBusNet BusNet { get; set; }
        List<IAcadObject> RealSlaves { get; }
        /// <summary>
        /// Remove takes the IAcadMasterSlaveObject base type, whereas RealSlaves lists IAcadObject
        /// and GetSlaveSockets lists IOpsSlotSocket.
        /// </summary>
        void Remove(IAcadMasterSlaveObject slave);
        int UsedAddressCount { get; }
        bool IsAddressCountOverdraw { get; }
        IOpsDevice OpsDevice { get; }
        bool HasSettedValueFromDb { get; set; }

        /// <summary>
        /// Db stays in the contract, typed DbOpsLink, and carries both Obsolete and SpecField.
        /// </summary>
        [Obsolete]
        [SpecField(Text = PlatformLocalizationDictionary.standard)]
        DbOpsLink Db { get; }
        [Property(Text = PlatformLocalizationDictionary.name, Category = PlatformLocalizationDictionary.general)]
        string Name { get; set; }
        /// <summary>
        /// IsSlotMaster sets Visible = false, and IsSlotSlave has no attribute. Both are get-only.
        /// </summary>
        [Property(Visible = false)]
        bool IsSlotMaster { get; }
        bool IsSlotSlave { get; }
        int TrainId { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.LineLength, Category = WireCommonLocalizationDictionary.project_params, ReadOnly = true)]
        double CableLengthPrp { get; }

        double CableLength { get; set; }
        bool IsFireProtectSystem { get; }

        /// <summary>
        /// Tree image of the socket; one image serves it as a port and as a slave.
        /// </summary>
        new Enum Image { get; }
    }
}
