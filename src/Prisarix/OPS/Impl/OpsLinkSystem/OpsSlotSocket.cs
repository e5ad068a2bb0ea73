/*
 * Models one connector on a device in a fire and security alarm CAD model, linking devices as
 * master and slaves over a bus, an interface, an electrical supply or a port. Its properties drive
 * a property grid, where dynamic filters show or hide groups by link type and address type, and
 * properties marked UgoProperty are stored with the object. AddSlave picks an Add* method by
 * LinkType, and each one ends in AddSlaveToLink, usually through AddFromLinkList, which finds a
 * matching socket on the target device and asks the user to choose when several fit.
 * AddSlaveToLink numbers the new slave, may ask for a cable, saves the parent, makes the link and
 * then saves the slave. Bus connections are checked first against this socket's address capacity,
 * and Delete, Name and TitleName refuse to act on a device's default socket.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Enums;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Impl.Devices.BoxStuff;
using Prisarix.OPS.Impl.Devices.DevicesData;
using static Prisarix.OPS.Impl.OpsLinkSystem.PropertyReadOnly.PropertyReadOnly;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.Gui;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.OPS.Impl.OpsLinkSystem.PropertyReadOnly;
using Prisarix.OPS.Impl.PropertyVisible;


namespace Prisarix.OPS.Impl.OpsLinkSystem;

/// <summary>
/// The array alternates a category key with its position, so the six groups appear in the order 1
/// to 6.
/// </summary>
[CategoryOrders(new object[]
{
	PlatformLocalizationDictionary.Properties, 1,
	ObjectLibOpsLocalizationDictionary.AddressingGroup, 2,
	WireCommonLocalizationDictionary.Objects, 3,
	ObjectLibOpsLocalizationDictionary.AnunLines, 4,
	ObjectLibOpsLocalizationDictionary.AddressDevicePecklo, 5,
	ObjectLibOpsLocalizationDictionary.Power, 6
})]
[MainImplementedInterface(
	typeof(IOpsSlotSocket),
	DeviceCreateType.SlotSocket
	)]
[DbMapType(typeof (DbOpsLink))]
[UgoType(5001, Text = ObjectLibOpsLocalizationDictionary.Socket, Version = OpsSlotSocket.Version)]
public sealed class OpsSlotSocket :
	AcadData,
	IOpsSlotSocket,
	IPort,
	IPortMasterSlave,
	IDbIdProvider,
	IStructureCompose,
	ILabeledObjectWithPersonalMask,
	ILabeledObjectDependencies
{
	// Backing field for Name. It starts as null and is written only through the Name setter, which
	// also copies it into TitleName.
	private string _name;

	// Referenced by the UgoType attribute on this class.
	public const int Version = 31;

	// In the code shown it is used only to write refusal messages to the console when a connection
	// is rejected.
	private readonly IAcadArxService _acadArxService;

	#region Св-ва

	[PropertyOrder(100)]
	[UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.Marking)]
	public string Label { get; set; } = "-";

	[Property(Text = PlatformLocalizationDictionary.DoMarking, Category = PlatformLocalizationDictionary.Marking)]
	[PropertyOrder(110)]
	[UgoProperty]
	public bool IsDoMarking { get; set; } = true;

    [PropertyOrder(120)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.Marking)]
    [SpecField(Text = PlatformLocalizationDictionary.Comment)]
    public string Comment { get; set; } = WireCommonLocalizationDictionary.DefaultText.GetLocalizedString();

    // The value -1 means no number yet. Because TrainNumber checks for it on every read, storing
    // -1 again makes the next read fetch the parent's number once more.
    private int _trainNumber = -1;
    // The getter returns this live list, so callers that add to it change the socket directly. Its
    // Count is used in the capacity calculation for addressed buses.
    private List<int> _forbiddenAddresses = new List<int>();

    #endregion

    [PropertyOrder(101)]
    [UgoProperty]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof (DbIdConverterWithSelector<SlotSoketDbIdSelector>))]
    public int DbId { get; set; } = -1;

    // Starts as "-". When the socket is synchronized, TitleName is built from it, which is why its
    // setter raises a change for the tree text.
    private string _trainName = "-";

    [PropertyOrder(106)]
    [DynamicPropertyFilter(typeof (ConnectionTypeIsCable))]
    [Property(
        Text     = ObjectLibOpsLocalizationDictionary.ReturnCable_Name,
        Category = WireCommonLocalizationDictionary.Objects,
        Visible  = false)]
    [UgoProperty(DefValue = true)]
    public bool ReturnCable { get; set; } = true;

    // Read only through AddressType, which can report a different value while AddressTypeReadOnly
    // is true.
    private OpsAddressTypeEnum _addressType = OpsAddressTypeEnum.NotAddress;

    // Default capacity of 128 for addressed buses, before reserved and forbidden addresses are
    // subtracted.
    private int _addressCount = 128;

    // Both range pairs start at 1 and 99. Their setters keep each start below its end, and
    // CheckAddressCountOverdraw uses the widths of the two ranges.
    private int _rangeAnnStart = 1;
    private int _rangeAnnEnd = 99;
    private int _rangeAddressDevStart = 1;
    private int _rangeAddressDevEnd = 99;

	#region Конструкторы/деструкторы

	// Every socket gets its own empty ScsCord, so AddSlaveToLink can call UsingCord.IsEmptyDbRef
	// without a null check. IsMaster and IsSlave both start true; AddSlave does nothing while
	// IsMaster is false.
	public OpsSlotSocket(IAcadNet net, IAcadArxService acadArxService) : base(net)
    {
        UsingCord = new ScsCord(net);
        IsMaster  = true;
        IsSlave = true;
        DeviceTypeDbIds = new List<int>();
        _acadArxService = acadArxService;
    }

    // Gets the ARX service from the platform container for callers that only have the net.
    public OpsSlotSocket(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IAcadArxService>()) { }

	#endregion

	// A default socket is the only socket on a device that has no database record. Such a socket
	// is never deleted or renamed.
	private static bool IsDefaultSocket(IAcadObject? acadObject, IOpsSlotSocket slotSocket)
	{
		// Callers pass ParentObject cast with "as", so a null here means the parent is not of the
		// device kind being tested.
		if (acadObject == null)
		{
			return false;
		}

		// Only a socket holding the shared empty record can be the default. The parent must have
		// exactly one socket, and that socket must be this one.
		if (DbOpsLink.EmptyObjRef == slotSocket.DbRef)
		{
			var sockets = acadObject.GetChildren<IOpsSlotSocket>();
			if (sockets.Count == 1)
			{
				return sockets[0] == slotSocket;
			}
		}

		return false;
	}

	// Each of the five parent kinds is tried in turn. A default socket under any of them is kept,
	// and the call returns without deleting anything.
	void IAcadObject.Delete()
	{
		if (IsDefaultSocket(ParentObject as IOpsAnnunciator, this))
		{
			return;
		}

		if (IsDefaultSocket(ParentObject as IOpsControlAndOperationDevice, this))
		{
			return;
		}

		if (IsDefaultSocket(ParentObject as IOpsBusEndDevice, this))
		{
			return;
		}

		if (IsDefaultSocket(ParentObject as IOpsShortCircuitProtectionDevice, this))
		{
			return;
		}

		if (IsDefaultSocket(ParentObject as IOpsNotifier, this))
		{
			return;
		}

		// A control-device socket without a database record is never deleted, even when it is not
		// the only socket.
		if (ParentObject is IOpsControlAndOperationDevice && DbOpsLink.EmptyObjRef == DbRef)
		{
			return;
		}

		// Reached only when no guard matched.
		base.Delete();
	}

	public override void Load()
	{
		// Parameters are filled from the database only once, and only before the base class loads.
		if (!HasSettedValueFromDb)
		{
			// The cast gives null when the stored record is not a DbOpsLink, and the helper
			// receives that null.
			SlotSocketExtension.SetSlotSocketParameters(this, DbRef as DbOpsLink);
		}

		base.Load();
	}

	#region Marking

	// Empty when there is no control-device parent or when that parent does not provide a socket
	// mask.
	public string LabelMask =>
		(GetParent<IControlDevice>() as IOpsSlotSocketMarkableDevice)?.SlotSocketsMask ?? string.Empty;

	public Type LabelMaskType => typeof(IOpsSlotSocket);

	// Empty when no control device is found among the parents.
	public string MasterDeviceNumber =>
		(GetParent<IControlDevice>() as IControlDevice)?.ControlDeviceNumber ?? string.Empty;

	// Looks for the master through the control device's sockets rather than this socket's own
	// Master. It returns "X" when none of them has a master or the master is not a socket.
	// MarkSlaveTrainLabel below returns the same value.
	public string MasterTrainName =>
		(GetControlDeviceMaster() as IOpsSlotSocket)?.Marking ?? "X";

	public string MarkSlaveTrainLabel =>
		(GetControlDeviceMaster() as IOpsSlotSocket)?.Marking ?? "X";

	// Takes the first socket of the parent control device that has a master, following the order
	// of GetChildren, and returns that master. It returns null when there is no control device or
	// no such socket.
	private IAcadMasterSlaveObject? GetControlDeviceMaster()
	{
		IAcadObject? controlDevice = GetParent<IControlDevice>();

		var connectedSocket = controlDevice?.GetChildren<IOpsSlotSocket>().FirstOrDefault(x => x.Master != null);

		return connectedSocket?.Master;
	}

	// For each socket of the parent device that has no slaves and is fed by a socket master, that
	// master is added, so a change to a master's marking can refresh this socket's label. The list
	// is empty when there is no device parent.
	public IReadOnlyList<ILabeledObject> LabelDependencyObjects
	{
		get
		{
			var list = new List<ILabeledObject>();

			IAcadObject? device = GetParent<IOpsDevice>();
			if (device == null)
			{
				return list;
			}

			foreach (var socket in device.GetChildren<IOpsSlotSocket>())
			{
				if (socket.IsSlotSlave && socket.Master is IOpsSlotSocket master)
				{
					list.Add(master);
				}
			}

			return list;
		}
	}

	#endregion

	// Classifies the socket from its link type, address type and electrical link type through
	// DbOpsLink.
	public OpsBusSocketType GetDeviceSocketType() =>
		DbOpsLink.GetDeviceSocketType(LinkType, AddressType, ElLinkType);

    [UgoProperty(DefValue = false)]
	public bool HasSettedValueFromDb { get; set; }

	#region Db relation proprty block

	// Makes the same cast as DbLink, so it is null when the record is not a DbOpsLink.
	[Obsolete]
	public DbOpsLink Db => DbRef as DbOpsLink;

	public DbOpsLink? DbLink => DbRef as DbOpsLink;
	
	// Compares against DbOpsLink.EmptyObjRef through EmptyDbRef. AddressTypeReadOnly and the
	// default-socket rules depend on this.
	public bool IsEmptyDbRef() => DbRef == EmptyDbRef();

	protected override IDbObject EmptyDbRef() => DbOpsLink.EmptyObjRef;
	#endregion
	
	#region TrainObject

    // Another name for Label. Readers on other sockets go through this property.
    public string Marking
    {
	    get { return Label; }
	    set { Label = value; }
    }

    [UgoProperty]
    public int TrainNumber
    {
	    get
	    {
		    // When the value is -1 the number is taken from the parent device on first read and
		    // then cached.
		    if (_trainNumber == -1)
		    {
			    if (ParentObject is IOpsDevice td)
			    {
				    _trainNumber = td.TrainNumber;
			    }
		    }

		    return _trainNumber;
	    }

	    // Stores the value as given, including -1, which brings back the lazy read from the
	    // parent.
	    set { _trainNumber = value; }
    }
    #endregion

    #region NameObject

    [UgoProperty]
    public string DbName { get; set; }

    [PropertyOrder(100)]
    [UgoProperty]
    [Property(
         Text = PlatformLocalizationDictionary.Name,
         Category = PlatformLocalizationDictionary.Properties)]
    [DynamicPropertyReadOnly(typeof (SocketIsSynchronized))]
    public string Name 
    {
        get => _name; 
        set {

            // если в проекте индикатор (ОСТ), то не дадим ему переименовать
            if (IsDefaultSocket(ParentObject as IOpsAnnunciator, this))
            {
                return;
            }
			
            _name = value;

            // TitleName gets the same text, and its own setter checks the default-annunciator rule
            // again.
            TitleName = _name;
        }
    }

    public override string TitleName
    {
	    // While synchronized, TrainName "Bus" and Name "In" give "Bus: In", and the stored base
	    // title is not used.
	    get => IsSynchronized ? TrainName + ": " + Name : base.TitleName;
	    set
	    {
		    // если в проекте индикатор (ОСТ), то не дадим ему переименовать
		    if (IsDefaultSocket(ParentObject as IOpsAnnunciator, this))
		    {
			    return;
		    }

		    base.TitleName = value;
	    }
    }
    #endregion

    #region Slave/Master logic block

   [Property(
       Visible = false)]
   public bool IsSlotMaster => Master == null;

    // This is true when the socket has no slaves. The name does not say that.
    public bool IsSlotSlave => SlaveList.Count == 0;

    [PropertyOrder(104)]
    [Property(
         Text = WireCommonLocalizationDictionary.CableLengths,
         Category = WireCommonLocalizationDictionary.Objects,
         ReadOnly = true)]
    [DynamicPropertyFilter(typeof (SlaveListCountNotEqualsZeroAndCableConnection))]
    public double CableLengthPrp => Math.Round(CableLength / 1000, 2);

    [UgoProperty]
    public double CableLength { get; set; }

	// Builds a new list on each call, keeping only the slaves that are sockets.
	public List<IOpsSlotSocket> GetSlaveSockets() => Slaves.OfType<IOpsSlotSocket>().ToList();

    /// <summary>
    /// Применяемый кабель
    /// </summary>
    [UgoProperty]
    [PropertyOrder(103)]
    [Property(
        Text              = WireCommonLocalizationDictionary.UsingCord_Name,
        Category          = WireCommonLocalizationDictionary.Objects)]
    [Editor(typeof (UgoPropertyObjectNotFilteredEditor), typeof (UITypeEditor))]
    [DynamicPropertyFilter(typeof (SlaveListCountNotEqualsZeroAndCableConnection))]
    public ScsCord UsingCord { get; set; }

    /// <summary>
    /// Наименование марки кабеля
    /// </summary>
    [UgoProperty(DefValue = "-")]
    [PropertyOrder(102)]
    [Property(
         Text = ObjectLibOpsLocalizationDictionary.TypeObject_Name,
         Category = PlatformLocalizationDictionary.Properties)]
    public string TrainName {
        get => _trainName;
        set 
        { 
            _trainName = value;
            // TitleName includes TrainName while synchronized, so the tree label is told to
            // refresh.
            NotifyPropertyChanged("TreeText");
        }
    }

    #endregion

    [Property(Text = ObjectLibOpsLocalizationDictionary.AddressTypeConnection_Name, Visible = false)]
    public bool AddressTypeConnection => OpsLinkRules.CountsAddresses(AddressType);
    
    /// <summary>
    /// Запрещенные адреса данного разъема
    /// </summary>
    [UgoProperty]
    [DynamicPropertyFilter(typeof (IsAddressTypeConnection))]
    [Property(
        Text              = ObjectLibOpsLocalizationDictionary.ForbiddenAddresses_Name,
        Description       = ObjectLibOpsLocalizationDictionary.ForbiddenAddresses_Description,
        Category          = WireCommonLocalizationDictionary.Objects, 
        TypeConverter     = typeof (RangeStringToIntCollectionConverter)
    )]
    public List<int> ForbiddenAddresses
    {
    	get => _forbiddenAddresses;
    	set
        {
	        _forbiddenAddresses.Clear();
	        // The incoming list is copied, so the caller's list is not kept here.
	        _forbiddenAddresses = new List<int>(value);
        }
    }

	/// <summary>
    /// Число устройств в линии
    /// </summary>
    [PropertyOrder(105)]
    [DynamicPropertyFilter(typeof (SlaveListCountNotEqualsZero))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.CountDevices_Name, 
        Description = ObjectLibOpsLocalizationDictionary.CountDevices_Description,
        Category = WireCommonLocalizationDictionary.Objects, 
        ReadOnly = true)]
    public int SlaveNumber => SlaveList.Count;

    [UgoProperty(DefValue = NumberPrefixFormats.NotSpecified)]
    [PropertyOrder(106)]
    [Property(
        Text = ObjectLibOpsLocalizationDictionary.NumberPrefix,
        Category = WireCommonLocalizationDictionary.Objects)]
    public NumberPrefixFormats NumberPrefixFormat { get; set; }

    [PropertyOrder(300)]
    [UgoProperty]  
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property( 
        Text                                         = ObjectLibOpsLocalizationDictionary.BusIStandBy_Name,
        Category                                     = ObjectLibOpsLocalizationDictionary.Power,
        ReadOnly                                     = true)]
    public double IstandBy { get; set; }

    [PropertyOrder(301)]
    [UgoProperty]  
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property( 
        Text                                         = ObjectLibOpsLocalizationDictionary.BusIAlarm_Name,
        Category                                     = ObjectLibOpsLocalizationDictionary.Power, 
        ReadOnly                                     = true)]
    public double Ialarm { get; set; }

    [PropertyOrder(302)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property( 
        Text     = ObjectLibOpsLocalizationDictionary.Basevoltage,
        Category = ObjectLibOpsLocalizationDictionary.Power)]
    public double Voltage { get; set; }

    [PropertyOrder(302)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property( 
         Text = ObjectLibOpsLocalizationDictionary.AmperageLimit,
         Category = ObjectLibOpsLocalizationDictionary.Power)]
    public double Current { get; set; }
    
    /// <summary>
    /// Падение напряжения в кабеле
    /// </summary>
    public double VoltageLoss
    {
        get
        {
            var m = UsingCord;
            // With no cord, or a cord without a record, the loss is 0, so the percentage and end
            // voltage fall back to 0 loss and the full Voltage.
            if (m?.Db == null)
            {
                return 0;
            }
            // Zr, the doubled CableLength and Ialarm are each divided by 1000. For example, Zr 20,
            // CableLength 500 and Ialarm 100 give 0.02 × 1000 / 1000 × 100 / 1000 = 0.002.
            return m.Db.Zr / 1000.0 * (2.0 * CableLength) / 1000.0 * Ialarm / 1000.0;
        }
    }

    /// <summary>
    /// Падение напряжения в кабеле
    /// </summary>
    [PropertyOrder(303)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property(
        Text = ObjectLibOpsLocalizationDictionary.VoltageLoss_Name,
        Category = ObjectLibOpsLocalizationDictionary.Power,
        ReadOnly = true
    )]
    public double VoltageLossPrp => Math.Round(VoltageLoss, 2);

    [PropertyOrder(304)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.VoltageLossPercent_Name,
        Category = ObjectLibOpsLocalizationDictionary.Power,
        ReadOnly = true)]
    public double VoltageLossPercent => Voltage.EqualsWithEpsilon(0) ? 0 : Math.Round(VoltageLoss / Voltage * 100, 2);

    [PropertyOrder(305)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrPowerAndCableConnection))]
    [Property(
        Text = ObjectLibOpsLocalizationDictionary.FinalVoltage_Name,
        Category = ObjectLibOpsLocalizationDictionary.Power,
        ReadOnly = true)]
    public double EndVoltage => Math.Round(Voltage - VoltageLoss, 2);

	// AddFromLinkList prefers an input socket when all candidates share one device. Outside
	// control devices, an input socket also cannot be removed from the structure.
	[UgoProperty]
	public bool IsInput { get; set; } = false;
	
	// A permanent input socket is not chosen automatically when other candidates are left.
	[UgoProperty]
	public bool IsPermanent { get; set; } = false;

	/// <summary>
	/// Иконка, в завискомости от типа присоединения
	/// </summary>
	public override Enum Image => LinkType switch
    {
	    OpsLinkTypeEnum.Bus or OpsLinkTypeEnum.Interface or OpsLinkTypeEnum.Interface_Extension => OpsImages.OpsImages.SocketExists,
	    
	    OpsLinkTypeEnum.ElectricalSupply => ElLinkType switch
	    {
		    ElLinkTypeEnum.Output        => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireOutput,
		    ElLinkTypeEnum.Input         => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireInput,
		    ElLinkTypeEnum.InputOutput   => Prisarix.ObjectLib.WireCommon.Db.Images.SocketWireInputOutput,
		    _                            => OpsImages.OpsImages.SocketExists
	    },
	    
	    OpsLinkTypeEnum.Port => Prisarix.ObjectLib.WireCommon.Db.Images.SocketInterface,
	    _                            => throw new ArgumentOutOfRangeException(),
    };

    #region IAcadMasterSlaveObject Members

    public string SlaveName
    {
	    get
	    {
		    // A linear complex owner takes priority, and its label is used even when the socket
		    // has its own name.
		    if (MainOwner is IOpsLinearFpsComplex complex)
		    {
			    return complex.Label;
		    }

		    if (ParentObject is not IBusDevice parentDevice)
		    {
			    return Name;
		    }

		    // A device with a single socket shows only the device title. With more sockets the
		    // socket name is added in brackets.
		    return parentDevice.GetChildren<IOpsSlotSocket>().Count == 1 ? parentDevice.TitleName : parentDevice.TitleName + " [" + Name + "]";
	    }
    }

    public string SlaveDbName => string.Empty;

    public object SlaveOwner => ParentObject;

    #endregion

    // Only Bus and Interface are drawn green. Every other link type, including
    // Interface_Extension, uses the base colour.
    public override CwColor TextColor
    {
	    get
	    {
		    if (LinkType == OpsLinkTypeEnum.Bus)
		    {
			    return CwColors.Green;
		    }
            
		    if (LinkType == OpsLinkTypeEnum.Interface)
		    {
			    return CwColors.Green;
		    }

		    return base.TextColor;
	    }
    }

    // The type of the empty record object, which tells the DbId editor which table to select from.
    public Type DbIdType => ((IDbIdProvider)EmptyDbRef()).GetType();

    protected override int GetDbId() => DbId;
    
    #region IStructureCompose Members

    // Sockets never take child objects and are never moved up or down in the structure.
    bool IStructureCompose.IsCanAddToObj => false;

    // The checks run in order. Synchronization blocks removal first, a control-device parent then
    // allows removal even of an input socket, and otherwise only non-input sockets can be removed.
    bool IStructureCompose.IsCanRemoveObj
    {
        get { 
	        if (IsSynchronized)
	        {
		        return false;
	        }

	        if (ParentObject is IControlDevice)
	        {
				return true;
	        }
	        
	        return !IsInput;
        }
    }

    [Property(Visible = false)]
    public bool IsSynchronized => ParentObject is ISynchronizedDevice device && device.IsObjectSynchronizing();
    
    bool IStructureCompose.IsCanUpObj => false;

    bool IStructureCompose.IsCanDownObj => false;

    #endregion

    [PropertyOrder(106)]
    [UgoProperty]
    [Property(Text = ObjectLibOpsLocalizationDictionary.LinkType,
		Category = PlatformLocalizationDictionary.Properties,
        ReadOnly = true
        )]
    public OpsLinkTypeEnum LinkType { get; set; }

    [UgoProperty]
    [PropertyOrder(107)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBus))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectionType_Name,
        Category = PlatformLocalizationDictionary.Properties,
        ReadOnly = true)]
    public OpsSlotSocketConnectionType ConnectionType { get; set; }

    [PropertyOrder(206)]
    [DynamicPropertyFilter(typeof (LinkTypeIsPort))]
    [Property(Text = WireCommonLocalizationDictionary.IsPoE_Name,
        Category = ObjectLibOpsLocalizationDictionary.ConnectionGroup,
        ReadOnly = true)]
    public bool IsPoE => DbLink?.IsPoE ?? false;

    [PropertyOrder(207)]
    [DynamicPropertyFilter(typeof (LinkTypeIsPort))]
    [Property(Text = WireCommonLocalizationDictionary.PoePower_Name,
        Category = ObjectLibOpsLocalizationDictionary.ConnectionGroup,
        ReadOnly = true)]
    public double PoePower => DbLink?.PoePower ?? 0;

	/// <summary>
	/// типа шины (адресная/неадресная)
	/// </summary>
	[PropertyOrder(203)]
	[UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBus))]
	[Property(Name         = nameof(AddressType),
		Text         = ObjectLibOpsLocalizationDictionary.AddressTypeMode_Name,
		Category     = ObjectLibOpsLocalizationDictionary.AddressingGroup)]
	[DynamicPropertyReadOnly(typeof(SocketIsAddressTypeReadOnly))]
    public OpsAddressTypeEnum AddressType
    {
	    get
	    {
		    // Control devices without a database record always report unaddressed types, whatever
		    // is stored.
		    if (AddressTypeReadOnly)
		    {
			    return OpsAddressTypeEnum.UnAddressedDeviceTypes;
		    }

		    return _addressType;
	    }

		set => _addressType = value;
    }

	// Holds for a control or operation device parent while the socket has the empty record.
	public bool AddressTypeReadOnly =>
		IsEmptyDbRef() && ParentObject is IOpsControlAndOperationDevice;

    [UgoProperty]
    public List<int> DeviceTypeDbIds { get; set; }

    [PropertyOrder(108)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBus))]
    [Property(
        Text            = ObjectLibOpsLocalizationDictionary.DeviceType_Name,
        EditorType      = typeof (FlagedComboBoxEditor),
		Category        = PlatformLocalizationDictionary.Properties,
        TypeConverter   = typeof (OpsDeviceTypeValuesList)
        )]
    public List<string> DeviceTypes
    {
        // Ids with no matching type are dropped from the names, and the names follow the order of
        // GetAllTypes, not the stored order.
        get => DbOpsDeviceType.GetAllTypes().Where(t => DeviceTypeDbIds.Contains(t.DbId)).Select(t => t.DbName).ToList();
        set {
            var deviceTypes = DbOpsDeviceType.GetAllTypes();
            // Names that match no type are dropped. If several types share one name, all their ids
            // are kept.
            DeviceTypeDbIds = deviceTypes.Where(t => value.Contains(t.DbName)).Select(t => t.DbId).ToList();
        }
    }

    [PropertyOrder(109)]
    [Property(
        Text           = ObjectLibOpsLocalizationDictionary.IsFireProtectSystem_Name,
		Category       = PlatformLocalizationDictionary.Properties,
        ReadOnly       = true)]
    public bool IsFireProtectSystem => GetParent<IConsumerControlDevice>() is IConsumerControlDevice { IsFireProtectSystem: true };

    /// <summary>
    /// Возможные типы устройств
    /// </summary>
    public List<DbOpsDeviceType> GetDeviceTypes()
    {
	    // Bus sockets use the editable id list, and other link types use the record's list, or an
	    // empty list when there is no record. An empty result lets CheckDeviceType accept any
	    // device.
	    if (LinkType == OpsLinkTypeEnum.Bus)
	    {
		    return DbOpsDeviceType.GetAllTypes().Where(t => DeviceTypeDbIds.Contains(t.DbId)).ToList();
	    }

	    return DbLink?.GetDeviceTypes() ?? [];
    }

    /// <summary>
    /// Топология шины
    /// </summary>
    [PropertyOrder(206)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusOrInterface))]
    [Property(
        Text          = ObjectLibOpsLocalizationDictionary.BusSlotType_Name,
        Category      = ObjectLibOpsLocalizationDictionary.AddressingGroup)]
    public OpsTrainTopologyTypeEnum BusSlotType { get; set; }

    [PropertyOrder(204)]
	[UgoProperty]
	[DynamicPropertyFilter(typeof(LinkTypeIsBusAndAddressTypeIsLine))]
    [Property(
        Name         = nameof (ThroughAddressing),
		Text		 = ObjectLibOpsLocalizationDictionary.Throughaddressing_Name,
        Category     = ObjectLibOpsLocalizationDictionary.AddressingGroup)]
    public bool ThroughAddressing { get; set; }

    [PropertyOrder(205)]
    [UgoProperty]
	[DynamicPropertyFilter(typeof(LinkTypeIsBusAndAddressTypeIsAddressOrLine))]
    [Property(Name = nameof (AddressCount),
		Text			= ObjectLibOpsLocalizationDictionary.AddressCount_Name,
        Category        = ObjectLibOpsLocalizationDictionary.AddressingGroup)]
    public int AddressCount
    {
		get
		{
			return _addressCount;
		}
        set
        {
	        // Negative counts are ignored without any message.
	        if (value < 0)
	        {
		        return;
	        }

	        _addressCount = value;
        }
    }

    /// <summary>
    /// Целевое назначение шины
    /// </summary>
    [UgoProperty]
    [PropertyOrder(210)]
    [DynamicPropertyFilter(typeof (LinkTypeIsBus))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.BusPurposeEnum_Name,
         Category = ObjectLibOpsLocalizationDictionary.AddressingGroup)]
    public OpsTrainPurpose BusPurposeEnum { get; set; }
    
    [PropertyOrder(300)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing))]
    [Property(Name = nameof (RangeAnnStart),
         Text = ObjectLibOpsLocalizationDictionary.Begin,
         Category = ObjectLibOpsLocalizationDictionary.AnunLines)]
    public int RangeAnnStart 
    {
        get => _rangeAnnStart;
        set
        {
            // A negative value is dropped silently, even during serialization.
            if (value < 0)
            {
                return;
            }

            // Outside serialization the start must stay below the end. During loading the order is
            // not checked, because the end may arrive later.
            if (!SerializationInProgress && value >= _rangeAnnEnd)
            {
                return;
            }
            
            _rangeAnnStart = value;
        }
    }

    [PropertyOrder(301)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing))]
    [Property(Name = nameof (RangeAnnEnd),
         Text = ObjectLibOpsLocalizationDictionary.End,
         Category = ObjectLibOpsLocalizationDictionary.AnunLines)]
    public int RangeAnnEnd
    {
        get => _rangeAnnEnd;
        set
        {
            if (value < 0)
            {
                return;
            }

            // Outside serialization the end may equal the start but may not be less than it.
            if (!SerializationInProgress && value < _rangeAnnStart)
            {
                return;
            }
            
            _rangeAnnEnd = value;
        }
    }

    [PropertyOrder(302)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing))]
    [Property(Name = nameof (RangeAddressDevStart),
         Text = ObjectLibOpsLocalizationDictionary.Begin,
         Category = ObjectLibOpsLocalizationDictionary.AddressDevicePecklo)]
    public int RangeAddressDevStart {
        get => _rangeAddressDevStart;
        set
        {
            if (value < 0)
            {
                return;
            }

            // Same rule as the annunciator range. With the end at 99, setting 99 is ignored and 98
            // is accepted.
            if (!SerializationInProgress && value >= _rangeAddressDevEnd)
            {
                return;
            }
            
            _rangeAddressDevStart = value;
        }
    }

    [PropertyOrder(303)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof (LinkTypeIsBusAndAddressTypeIsLineAndIsNotThroughAddressing))]
    [Property(Name = nameof (RangeAddressDevEnd),
         Text = ObjectLibOpsLocalizationDictionary.End,
         Category = ObjectLibOpsLocalizationDictionary.AddressDevicePecklo)]
    public int RangeAddressDevEnd {
        get => _rangeAddressDevEnd;
        set
        {
            if (value < 0)
            {
                return;
            }

            // With the start at 10, an end of 9 is ignored and an end of 10 is accepted.
            if (!SerializationInProgress && value < _rangeAddressDevStart)
            {
                return;
            }
            
            _rangeAddressDevEnd = value;
        }
    }

    [PropertyOrder(108)]
    [DynamicPropertyFilter(typeof (LinkTypeIsInterface))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.SocketName_Name,
        Category = PlatformLocalizationDictionary.Properties,
        ReadOnly = true)]
    public string InterfaceType {
        // Shows DbName. The empty setter throws away edits from the grid.
        get => DbName;
        set {}
    }

    [DynamicPropertyFilter(typeof (LinkTypeIsPower))]
    [PropertyOrder(103)]
    [UgoProperty]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ElLinkType_Name,
		Category = ObjectLibOpsLocalizationDictionary.PowerSupplyGroup, 
	    ReadOnly = true)]
    public ElLinkTypeEnum ElLinkType { get; set; }
    
    // Slaves whose TrainNumber is already taken move up to the next free number and are saved, so
    // the numbers that come back are unique. For example, slaves numbered 1, 1 and 2 end up as 1,
    // 2 and 3. Each clash shifts the slaves that follow.
    public List<IOpsSlotSocket> GetSlaveSlotsByNumber()
    {
        // Keys stay sorted, so the result is in ascending number order whatever order
        // GetSlaveSockets returned.
        var sortedDictionary = new SortedDictionary<int, IOpsSlotSocket>();

        foreach (var slave in GetSlaveSockets())
        {
            int n = slave.TrainNumber;
            while (sortedDictionary.ContainsKey(n)) { n++; }
            sortedDictionary.Add(n, slave);

            if (n != slave.TrainNumber)
            {
	            slave.TrainNumber = n;
                // Only slaves whose number changed are saved.
                slave.SaveMe();
            }
        }

        // Copies the values in key order into a new list.
        return [..sortedDictionary.Values];
    }

    /// <summary>
    /// Получить список устройств, подключенных к данным устройствам, включая сами устройства
    /// </summary>
    public List<IOpsDevice> GetSlaveDevicesByNumberDeep(bool orderIsImportant = true)
    {
        // Without ordering, TrainNumber duplicates are left as they are and nothing is saved.
        List<IOpsSlotSocket> slotSockets = orderIsImportant ? GetSlaveSlotsByNumber() : GetSlaveSockets();
        
        var devicesList = new List<IOpsDevice>();

        foreach (var slot in slotSockets)
        {
            // Slaves whose parent is not a device are left out of the result.
            if (slot.ParentObject is not IOpsDevice opsDevice)
            {
                continue;
            }
                    
            devicesList.Add(opsDevice);

            // Only a short-circuit protection device passes through to its own lines. Its
            // downstream devices come right after it in the list.
            if (opsDevice is IOpsShortCircuitProtectionDevice)
            {
                foreach (var socket in opsDevice.SlotSockets)
                {
                    devicesList.AddRange(socket.GetSlaveDevicesByNumberDeep(orderIsImportant));
                }
            }
        }

        return devicesList;
    }

    // Delegates to OpsLinkRules with this socket's forbidden list. The same holds for the range
    // helper below.
    public int GetClosestNotForbiddenTrainNumber(int requestedN) =>
		OpsLinkRules.ClosestAllowed(requestedN, ForbiddenAddresses);

	public List<int> GetClosestNotForbiddenRange(int start, int length) =>
		OpsLinkRules.AddressRange(start, length, ForbiddenAddresses).ToList();
    
    // Nothing in this class reads it.
    public IOpsBusNet BusNet { get; set; }

    public override string ToString() => TitleName;

    // The nearest owner of type IOpsDevice.
    public IOpsDevice OpsDevice => OwnerWithType<IOpsDevice>();

    [UgoProperty]
    public int TrainId { get; set; }

    // Builds a new list on each call. Entries whose RefObject is not an IPortSlave are left out.
    public List<IPortSlave> Slaves => this.SlaveList.Select(x => x.RefObject).OfType<IPortSlave>().ToList();
    
    // The resolved slaves that address counting works on, as opposed to the direct SlaveList
    // entries.
    public List<IAcadObject> RealSlaves => OpsSlotSocketSlavesResolver.GetRealSlotSocketSlaves(this);

	public string GetPortName() => TitleName;
	string IPort.OutLabel
	{
		get
		{
			var port = TrainName;
			// An empty TrainName is shown as "X".
			if (string.IsNullOrEmpty(port))
			{
				port = "X";
			}
			return ParentObject is IOpsDevice opsDevice ? $"{opsDevice.TitleName}: {port}: {Name}" : port;
		}
	}

    // The same count that AddToBus and IsAddressCountOverdraw compare against capacity.
    public int UsedAddressCount => GetSlaveListAddressCount(RealSlaves);

    // Each entry goes through the single-object Remove, so a device may open its own dialog.
    public void Remove(List<IAcadMasterSlaveObject> objList) => objList.ForEach(Remove);

    // For a device, each of its own sockets is first taken out of this socket's slaves. Then any
    // remaining slave sockets owned by the device, found through the owner chain, are handled.
    public void Remove(IAcadMasterSlaveObject slave)
    {
        if (slave is IOpsDevice opsDevice)
        {
            foreach (var s in opsDevice.SlotSockets)
            {
                RemoveSlave(s);
            }

            var links = FindConnectedLinks(opsDevice);
	        if (links.Count > 0)
	        {
		        if (links.Count == 1)
		        {
			        RemoveSlave(links[0]);
		        }
		        else
		        {
			        // A device linked through several sockets asks which one to remove, then
			        // removes that choice again.
			        using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
			        {
				        slave = GetDeviceFromDialog(opsDevice, links);
			        }

			        // When the dialog returns null, neither type test in the recursive call
			        // matches, so nothing more is removed.
			        Remove(slave);
		        }
	        }
        }

        // A socket passed in directly is removed from this socket's slaves.
        if (slave is IOpsSlotSocket slotSocket)
        {
            RemoveSlave(slotSocket);
        }
    }

	// Keeps the slave sockets whose owner chain reaches the given master.
	private List<IOpsSlotSocket> FindConnectedLinks(IPortMaster portMaster) => Slaves.OfType<IOpsSlotSocket>()
		.Where(socket => IsSelectedObject(portMaster, socket)).ToList();

	private static bool IsSelectedObject(IPortMaster selected, IAcadObject? curr)
    {
	    if (selected == curr)
	    {
		    return true;
	    }

	    // The owner chain is followed until it reaches the selected object or an object that owns
	    // itself.
	    if (curr == null || curr == curr.MainAcadNodeOwner)
	    {
		    return false;
	    }
			
	    return IsSelectedObject(selected, curr.MainAcadNodeOwner);
    }

    // Does nothing on a socket that is not a master. A link type outside the four handled ones
    // throws.
    public void AddSlave(List<IAcadMasterSlaveObject> slaveList)
    {
	    if (!IsMaster)
	    {
		    return;
	    }

	    switch (LinkType)
	    {
		    case OpsLinkTypeEnum.Bus:
			    AddToBus(slaveList);
			    break;
		    case OpsLinkTypeEnum.Interface:
		    case OpsLinkTypeEnum.Interface_Extension:
			    AddToInterface(slaveList);
			    break;
		    case OpsLinkTypeEnum.ElectricalSupply:
			    AddToElectricSupply(slaveList);
			    break;
		    case OpsLinkTypeEnum.Port:
			    AddToPort(slaveList);
			    break;
		    default:
			    throw new ArgumentOutOfRangeException();
	    }
    }
	
	// Items that are not bus devices are skipped without a message.
	public void AddToElectricSupply(IEnumerable<IAcadMasterSlaveObject> slaveList)
	{
		foreach (var master in slaveList)
		{
			if (master is IBusDevice busDevice)
			{
				AddFromLinkList(busDevice, OpsLinkTypeEnum.ElectricalSupply);
			}
		}
	}
	
	// A slave socket is counted through its parent device, on the assumption that the parent is
	// never null. Other objects are counted as they are.
	private int GetSlaveListAddressCount(IEnumerable<IAcadObject> slaveList)
    {
        int addressCount = 0;

        foreach (var slave in slaveList)
        {
            if (slave is IOpsSlotSocket socketSlave)
            {
                addressCount += GetRealSlaveAddressCount(socketSlave.ParentObject!);
            }
            else
            {
                addressCount += GetRealSlaveAddressCount(slave);
            }
        }

        return addressCount;
    }

    // A device that cannot be resolved counts as one address. A complex counts through its zone
    // sensor. A multiple-mark object multiplies its address count by ObjectsCount.
    private int GetRealSlaveAddressCount(IAcadObject slave)
    {
        // A complex annunciator is counted through its zone sensor. Anything that is neither it
        // nor a device gives null, which counts as one address.
        IOpsDevice opsDevice = slave switch
                               {
	                               IComplexAnnuciator complexAnnuciator => GetComplexSender(complexAnnuciator),
	                               IOpsDevice opsDevice1                => opsDevice1,
	                               _                                    => null
                               };

        if (opsDevice == null)
        {
	        return 1;
        }

        // The per-device address count comes from OpsLinkRules and the device's record.
        var n = OpsLinkRules.AddressesOf(opsDevice.Db);

	    if (opsDevice is IMultipleMarkObject markObject)
	    {
		    // For example, 2 addresses with ObjectsCount 3 give 6.
		    n *= markObject.ObjectsCount;
	    }
	    
        return n;
    }

    private void AddToBus(IEnumerable<IAcadMasterSlaveObject> slaveList)
    {
        bool isOverdraw = false;
        foreach (var master in slaveList)
        {
		    // The capacity check counts the addresses already used plus the addresses of the
		    // candidate, one candidate at a time. Candidates that would overflow are skipped, and
		    // a single warning is shown after the loop ends.
		    var addressCount = GetSlaveListAddressCount(RealSlaves) + GetSlaveListAddressCount(OpsSlotSocketSlavesResolver.GetRealSlaveListBySlave(master));

		    // RealSlaves is read again on every pass, so devices added earlier in the same loop
		    // count toward later checks. A rejected large candidate does not block a smaller one
		    // that follows.
		    if (CheckAddressCountOverdraw(addressCount))
		    {
			    isOverdraw = true;
		    }
		    else if (master is IComplexAnnuciator device)
		    {
				AddSlaveLinearSensor(device);
            }
            else
            {
                // The "as" cast gives null for objects that are not bus devices, and
                // AddOpsDeviceToBus then returns without a message.
                AddOpsDeviceToBus(master as IBusDevice);
            }
        }
		
        if (isOverdraw)
        {
	        _ = CwPlatform.ResolveNotNull<IMessageBox>().Show(
		        ObjectLibOpsLocalizationDictionary.OverdrawMessage.GetLocalizedString(),
		        CaeProjectLocalizationDictionary.Warning.GetLocalizedString(),
		        MessageBoxButton.OK,
		        MessageBoxImage.Exclamation);
        }
    }

	// When neither branch applies, any count is accepted as within capacity.
	private bool CheckAddressCountOverdraw(int addressCount)
	{
		if (AddressTypeConnection)
		{
			if (addressCount > GetNotForbiddenNotReservedAddressCount())
			{
				return true;
			}
		}
		else if (AddressType == OpsAddressTypeEnum.UnAddressedDeviceTypes)
		{
			// For unaddressed types the capacity is the sum of the two range widths (end minus
			// start). With the defaults 1..99 it is 98 + 98 = 196. A negative width always counts
			// as overflow.
			int n = RangeAnnEnd - RangeAnnStart;
			int m = RangeAddressDevEnd - RangeAddressDevStart;

			if (n < 0 || m < 0)
			{
				return true;
			}

			if (addressCount > n + m)
			{
				return true;
			}
		}

        return false;
	}

	// Capacity is AddressCount less the reserved line addresses and the number of forbidden
	// addresses.
	private int GetNotForbiddenNotReservedAddressCount() =>
		OpsLinkRules.AddressCapacity(AddressCount, OpsSettingFields.ZipLineAddresses, ForbiddenAddresses.Count);

    // Checks only the slaves already linked and adds no candidate.
    public bool IsAddressCountOverdraw
    {
        get
        {
            int fl = GetSlaveListAddressCount(RealSlaves);
			
            return CheckAddressCountOverdraw(fl);
        }
    }
    
    // Returns null when the complex has no zone sensor or the sensor is not an IOpsDevice.
    private static IOpsDevice GetComplexSender(IComplexAnnuciator opsLinearFpsComplex) =>
		opsLinearFpsComplex.ContentList.OfType<IComplexSensor>().FirstOrDefault(s => s.SensorType == ComplexSensorType.Zone) as IOpsDevice;

    // A complex without a usable zone sensor is skipped without a message.
    private void AddSlaveLinearSensor(IComplexAnnuciator opsLinearFpsComplex)
    {
        var sender = GetComplexSender(opsLinearFpsComplex);
        if (sender == null)
        {
            return;
        }

        AddOpsDeviceToBus(sender);
    }

    // The device-type check runs first, then the bus's address type is matched against the
    // device's record. Each refusal writes to the console and returns without linking, and no
    // exception is raised.
    private void AddOpsDeviceToBus(IBusDevice? device)
    {
        if (device is null)
        {
            return;
        }

        if (!CheckDeviceType(device))
        {
	        _acadArxService.acadConsoleWrite(
		        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.Err_WrongImportConnection.GetLocalizedString(), TitleName)}");
	        return;
        }

        // A device whose record is not an IAddressDevice skips the address checks completely.
        if (device.Db is IAddressDevice a)
        {
	        switch (AddressType)
	        {
		        // A non-addressed bus accepts any addressing kind.
		        case OpsAddressTypeEnum.NotAddress:
			        break;
		        case OpsAddressTypeEnum.Address:
			        // An addressed bus refuses AddressDevice and ConvZone devices.
			        if (a.AddressType is OpsAddressAnnunciatorTypeEnum.AddressDevice or OpsAddressAnnunciatorTypeEnum.ConvZone)
			        {
				        _acadArxService.acadConsoleWrite(
					        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.WrongImportConnectionDevNAd.GetLocalizedString(), TitleName)}");

				        return;
			        }

			        break;
		        case OpsAddressTypeEnum.AddressAndAddressableDevices:
			        // This bus type accepts only AddressDevice.
			        if (a.AddressType != OpsAddressAnnunciatorTypeEnum.AddressDevice)
			        {
				        _acadArxService.acadConsoleWrite(
					        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.WrongImportConnectionDevNAd.GetLocalizedString(), TitleName)}");

				        return;
			        }

			        // Addressable devices must use at least one address.
			        if (a.UsedAddressCount <= 0)
			        {
				        _acadArxService.acadConsoleWrite(
					        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.IncorrectAddressCount.GetLocalizedString())}"
				        );

				        return;
			        }

			        break;
		        case OpsAddressTypeEnum.UnAddressedDeviceTypes:
			        // Here only devices with no addressing kind (None) are refused.
			        if (a.AddressType == OpsAddressAnnunciatorTypeEnum.None)
			        {
				        _acadArxService.acadConsoleWrite(
					        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.WrongImportConnectionDevNAd.GetLocalizedString(), TitleName)}");

				        return;
			        }

			        break;
		        default:
			        throw new ArgumentOutOfRangeException();
	        }
        }
        
		// Reached only when every check has passed.
		AddFromLinkList(device, OpsLinkTypeEnum.Bus);
    }

    // This returns true, meaning the device is allowed, for missing devices, controllers, hubs,
    // bus ends, devices with no type information, sockets under short-circuit protection, and
    // sockets with no type list.
    private bool CheckDeviceType(IBusDevice? device)
    {
	    if (device == null)
	    {
		    return true;
	    }

	    if (device is IOpsControlDevice)
	    {
		    return true;
	    }

	    if (device is IOpsStarBoxSlotSocketHub)
	    {
		    return true;
	    }

	    // This test looks at this socket's owner, not at the device being connected.
	    if (MainAcadNodeOwner is IOpsShortCircuitProtectionDevice)
	    {
		    return true;
	    }

	    if (device is IOpsBusEndDevice)
	    {
		    return true;
	    }

	    if (device.Db is not IDeviceType deviceProvider)
	    {
		    return true;
	    }

	    List<DbOpsDeviceType> deviceTypes = GetDeviceTypes();

	    if (deviceTypes.Count == 0)
	    {
		    return true;
	    }

	    // Types are matched by DbId. A device whose record has a null DeviceType never matches a
	    // non-empty list.
	    foreach (DbOpsDeviceType deviceType in deviceTypes)
	    {
		    if (deviceType.DbId == deviceProvider.DeviceType?.DbId)
		    {
			    return true;
		    }
	    }

        return false;
    }
	
	// No address or capacity check is made here. AddFromLinkList still filters candidates by
	// device type.
	private void AddToPort(IEnumerable<IAcadMasterSlaveObject> slaveList)
	{
		foreach (var master in slaveList)
		{
			if (master is IBusDevice busDevice)
			{
				AddOpsDeviceToPort(busDevice);
			}
		}
	}

	private void AddOpsDeviceToPort(IBusDevice device) => AddFromLinkList(device, OpsLinkTypeEnum.Port);	

    private void AddToInterface(IEnumerable<IAcadMasterSlaveObject> slaveList)
    {
        foreach (var master in slaveList)
        {
            if (master is IBusDevice busDevice)
            {
                AddOpsDeviceToInterface(busDevice);
            }
        }
    }
    
    // A short-circuit protection device is linked through the socket that GetChild returns,
    // skipping socket matching and the dialog. If it has no socket, nothing happens.
    private void AddOpsDeviceToInterface(IBusDevice device)
    {
        if (device is IOpsShortCircuitProtectionDevice opsDevice)
        {
	        IOpsSlotSocket? shortCircuitProtection = opsDevice.GetChild<IOpsSlotSocket>();
	        if (shortCircuitProtection == null)
	        {
		        return;
	        }

	        AddSlaveToLink(shortCircuitProtection);
        }
        else
		{
			AddFromLinkList(device, OpsLinkTypeEnum.Interface);
		}
    }

    // A null device gives null, because the "?." comparison is false. For a device with star
    // boxes, the dialog result is kept only if it is an IBusDevice, otherwise null comes back.
    private IBusDevice? PreProcessDevice(IBusDevice? device, OpsLinkTypeEnum linkType)
    {
        if (device?.GetChildren<IOpsStarBox>().Count > 0)
        {
	        var links = FindSuitableLink(linkType, device);

            return GetDeviceFromDialog(device, links) as IBusDevice;
        }
		
        return device;
    }
    
    // Only a star box is redirected, to its hub for this socket. Every other device gives null and
    // is left as it is.
    private IBusDevice? GetRedirectDeviceOnConnection(IBusDevice? device) => device switch
    {
	    IOpsStarBox box => OpsStarBoxHubProvider.GetHub(box, this),
	    _               => null,
    };

	private void AddFromLinkList(IBusDevice inDevice, OpsLinkTypeEnum linkType)
    {
        // A device holding star boxes lets the user pick a target first. A null from the dialog
        // ends the connection quietly.
        IBusDevice device = PreProcessDevice(inDevice, linkType);
        if (device == null)
        {
	        return;
        }

        // Connecting to a star box is sent on to its hub for this socket.
        if (GetRedirectDeviceOnConnection(device) is { } redirectDevice)
        {
	        device = redirectDevice;
        }

        // Candidates are searched on the device after any redirect. An empty result writes a
        // message naming the link type.
        var                      links = FindSuitableLink(linkType, device);
        if (links.Count == 0)
        {
	        _acadArxService.acadConsoleWrite(
		        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.CreateLinkAllBusDevices_Line.GetLocalizedString(), EnumManager.GetStringValue(typeof (OpsLinkTypeEnum), linkType))}");

			return;
        }

        // The device-type filter is applied to each candidate's parent, so a device with mixed
        // sockets can keep some of them.
        links = links.Where(socket => CheckDeviceType(socket.ParentObject as IBusDevice)).ToList();

        if (links.Count == 0)
        {
	        _acadArxService.acadConsoleWrite(
		        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.Err_WrongImportConnection.GetLocalizedString(), TitleName)}");

			return;
        }
        
        // Drops candidates whose parent reports it cannot connect with this socket's parent
        // device.
        links = links.Where(socket => !IsWrongTargetDevice(socket.ParentObject as IBusDevice)).ToList();

        if (links.Count == 0)
        {
	        _acadArxService.acadConsoleWrite(
		        $"{string.Format(ObjectLibOpsLocalizationDictionary.DeviceErr.GetLocalizedString(), device.TitleName)}: {string.Format(ObjectLibOpsLocalizationDictionary.NoMatchingDeviceType.GetLocalizedString())}");

			return;
        }

        // When every candidate socket sits on one device, the input socket is preferred. It is
        // used directly if it is the only candidate or if it is not permanent.
        if (!IsDifferentParents(links))
		{
			// For example, with candidates [In (input, permanent), A], In is taken out of the
			// list. Because it is permanent and A remains, it is not used, and A goes on to the
			// steps below.
			var inputSocket = GetInputSocket(links);
			if (links.Contains(inputSocket))
			{
				links.Remove(inputSocket);
			}

			if (inputSocket != null)
			{
				if (links.Count == 0 || !inputSocket.IsPermanent)
				{
					AddSlaveToLink(inputSocket);
					return;
				}
			}
		}
        
        // Sockets of this device that are already slaves here are removed, so the same connection
        // is never made twice.
        if (device is IPortMaster portMaster)
        {
            var connectedLinks = FindConnectedLinks(portMaster);

            // RemoveAll uses the connected list's Contains method as its test.
            links.RemoveAll(connectedLinks.Contains);
        }

        // Every candidate was already connected, so there is nothing to add and no message.
        if (links.Count == 0)
        {
            return; 
        }

        if (links.Count == 1)
        {
            AddSlaveToLink(links[0]);
        }
        else
        {
	        IAcadMasterSlaveObject slave;
	        using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
	        {
				slave = GetDeviceFromDialog(device, links);
	        }

	        // The dialog may return a socket outside the candidate list; that choice is ignored.
	        // If it returns a device instead, the search runs again on that device.
	        if (slave is IOpsSlotSocket link)
            {
	            if (!links.Contains(link))
	            {
		            return;
	            }
		        
				AddSlaveToLink(link);
            }
			else if (slave is IBusDevice master)
            {
                // The dialog picked a device instead of a socket, so matching starts again on that
                // device with the same link type.
                AddFromLinkList(master, linkType);
            }
        }
    }

    // With no bus-device parent on this socket, no target counts as wrong. A null device is never
    // wrong either.
    private bool IsWrongTargetDevice(IBusDevice? device)
    {
	    IBusDevice? master = ParentObject as IBusDevice;
	    if (master == null)
	    {
		    return false;
	    }

	    return device is not null && !device.IsCanConnectWith(master);
    }

    // An empty list counts as one parent, and the first candidate's parent is the reference.
    private bool IsDifferentParents(List<IOpsSlotSocket> links)
    {
        if (links.Count == 0)
        {
	        return false;
        }

        return links.Any(t => t.ParentObject != links[0].ParentObject);
    }

    // The first input socket in list order, or null.
    private static IOpsSlotSocket? GetInputSocket(IEnumerable<IOpsSlotSocket> list) => list
	    .FirstOrDefault(opsSlotSocket => opsSlotSocket.IsInput);

    // This socket itself is skipped by AcId. Electrical supply accepts input-capable targets
    // whatever their DbId, and other link types leave the decision to OpsLinkRules.Takes with both
    // link types and ids.
    private List<IOpsSlotSocket> FindSuitableLink(OpsLinkTypeEnum linkType, IBusDevice device)
    {
        var links = device.GetSocketByType(linkType);
        var list = new List<IOpsSlotSocket>();
        foreach (var link in links)
        {
            if (AcId == link.AcId)
            {
                continue;
            }
            
            if (linkType == OpsLinkTypeEnum.ElectricalSupply)
            {
                if (link.ElLinkType is ElLinkTypeEnum.Input or ElLinkTypeEnum.InputOutput)
                {
	                list.Add(link);
				}
            }
			else if (OpsLinkRules.Takes(linkType, DbId, link.LinkType, link.DbId))
			{
				list.Add(link);
			}
        }
        return list;
    }

    private static IAcadMasterSlaveObject GetDeviceFromDialog(IBusDevice opsDevice, List<IOpsSlotSocket> links)
    {
        // Without a GUI hook this returns null, and callers then stop.
        if (GuiGate.GuiSelectOpsSlotSocket == null)
        {
            return null;
        }

        return GuiGate.GuiSelectOpsSlotSocket?.SelectDevice(opsDevice, links);
    }

	private void AddSlaveToLink(IOpsSlotSocket futureSlave)
	{
		// For a socket, SlaveOwner is its ParentObject, so a socket with no parent object is never
		// linked.
		if (futureSlave.SlaveOwner is not IAcadObject parent)
		{
			return;
		}

		// A device in autonomous mode is not linked, and its number is left as it is.
		if (parent is IOpsDevice p && p.GetAutonomousMode())
        {
            return;
        }

		// The cable is asked for only on the first wired connection, and only while no cord has
		// been chosen. Cancelling leaves the cord empty.
		if (
			ConnectionType != OpsSlotSocketConnectionType.Wireless && 
			SlaveList.Count == 0 && 
			UsingCord.IsEmptyDbRef()
			)
		{
			var source = Prisarix.Data.AddIn.GetActiveSource(typeof(ElWire));
			if (source != null)
			{
				IDataObject? result;
				using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
				{
					result = source.UserSelect(typeof (ElWire));
				}

				if (result?.Object is ElWire wire)
				{
					// Only the cord's DbId is set. The cord object stays the same.
					UsingCord.DbId = wire.DbId;
				}
			}
		}

		// The new slave gets the highest existing number plus one, so gaps are not filled. The
		// first slave gets 1.
		futureSlave.TrainNumber = GetFreeTrainNumber();

		// A controller without a number gets the highest numeric controller number among the
		// slaves plus one, or "1" if there are none. Non-numeric numbers are ignored.
		if (parent is IOpsController controller && string.IsNullOrEmpty(controller.ControlDeviceNumber))
		{
			controller.ControlDeviceNumber = GetFreeControllerNumber();
		}

		// The parent is saved before AddSlave so the new number is stored before the link is made.
		parent.SaveMe();
		AddSlave(futureSlave);
        // The slave is saved after the link is made, so its stored state includes the connection.
        futureSlave.SaveMe();
	}
	
	// For example, controller numbers "3", "7" and "x" give "8". Duplicate numbers are collected
	// only once.
	private string? GetFreeControllerNumber()
	{
		var list = new List<int>();

		foreach (var slave in Slaves)
		{
			if ((slave as IAcadObject)?.ParentObject is IOpsController device 
				&& int.TryParse(device.ControlDeviceNumber, out int n)
				&& !list.Contains(n))
			{
				list.Add(n);
			}
		}

		if (list.Count == 0)
		{
			return "1";
		}

		list.Sort();

		return (list[^1] + 1).ToString();
	}

    // The highest number plus one. For example, slaves numbered 1, 2 and 5 give 6, which leaves 3
    // and 4 unused.
    private int GetFreeTrainNumber()
    {
        List<int> list = Slaves.OfType<IOpsSlotSocket>().Select(slave => slave.TrainNumber).ToList();
        
        if (list.Count == 0)
        {
	        return 1;
        }

        return list.Max() + 1;
    }

    public ConnectHighlightInfo GetHighlightInfo()
    {
        ConnectHighlightInfo info = new ConnectHighlightInfo();
        
        // The connector's own owner is green, its slaves are yellow-green, and devices on the
        // device's other sockets are yellow.
        info.GreenObjects.Add(MainOwner!.AcId);

        // Neighbouring sockets are marked before this socket's slaves, so a device in both groups
        // appears in both lists.
        HighlightNeigbouringSlaves(info);
        
        foreach (var slave in Slaves)
        {
            var parentObject = slave.MainOwner!;
            info.YellowGreenObjects.Add(parentObject.AcId);

            // A linear complex slave also highlights its receiver child, when it has one.
            var slaveReceiver = (parentObject as IOpsLinearFpsComplex)?.GetChild<IOpsLinearSensorReceiver>();
            if (slaveReceiver == null)
            {
                continue;
            }

            info.YellowGreenObjects.Add(slaveReceiver.AcId);
        }
        
        return info;
    }

    // Uses the ordered variant, so highlighting can renumber and save slaves with clashing numbers
    // on sibling sockets.
    private void HighlightNeigbouringSlaves(ConnectHighlightInfo info)
    {
        if (GetParent<IOpsDevice>() is not IOpsDevice device)
        {
	        return;
        }

        foreach (var socket in device.SlotSockets)
        {
	        if (socket == this)
	        {
		        continue;
	        }

	        foreach (var o in socket.GetSlaveDevicesByNumberDeep())
	        {
		        info.YellowObjects.Add(o.MainAcadNodeOwner!.AcId);
	        }
        }
    }

	// Offers every device type name as a choice, whatever the socket.
	public class OpsDeviceTypeValuesList : ValueListConverter<OpsSlotSocket, string>
	{
		protected override List<string> GetValues(OpsSlotSocket obj) => DbOpsDeviceType.GetAllTypes().Select(deviceType => deviceType.DbName).ToList();
	}
}
