/*
 * Models an OPS device as a CAD data object that other subsystems query for labels, ports,
 * feeders, marking data and specification output. The constructor resolves UGO and database
 * services from a container once and keeps them for UGO lookups. Location, height, room and floor
 * values are read from the parent object when it is an IOpsDevice, with defaults otherwise. Child
 * objects such as slot sockets, feeders, switch sections and cable unions are gathered through
 * GetChildren to build port lists, feeder lists and report objects. Marking and slave-train
 * queries are delegated to OpsDeviceMethods.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Cad.Impl;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Objects.Sets;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Graphic;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Impl.PropertyVisible;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Common.Guard;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>
    /// The debugger display shows the label and runtime type; many members are virtual so derived
    /// device types can change ports, feeders, utility type and editing permissions.
    /// </summary>
    [DebuggerDisplay(@"Label = {Label} Type = {GetType()}")]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public class OpsDeviceData : AcadData, IOpsDevice, IBusDevice, IAcadMasterSlaveObject, IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged,
        I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, IDbIdProvider, IAreaObject, ILabeledObjectDependencies,
        ICaeSubFiderObjects, IFidersShell, ICaeShell, IPortMaster, IPortMasterSlave, IPortArchitecture, IMultiLetterCodeProvider, IBuildingInfoMark,
        ICaePersonalUtilitySet, IAcadDbIdObject, IDbSpecificationObject, ILabeledObject, IDwgSchemaListObject, IPort, IStructureCompose, IContainUgoName,
        ICaeStandartUtilitySet, IFittingContainerObject
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IWoFactory _acadServicesWoFactory;
        /// <summary>
        /// Re-entry flag for GetMarkOfControlDevice, set only while that method delegates to
        /// OpsDeviceMethods.
        /// </summary>
        private bool _alreadyCheckingMasterMark;
        /// <summary>
        /// Cached utility set loaded lazily by DbUtility; it is reset to null whenever DbUtilityId
        /// is assigned.
        /// </summary>
        private DbUtilitySet _dbUtility;

        public const int Version = 4;

        /// <summary>
        /// Resolves all five services with ResolveNotNull, then starts UgoOpsDeviceData as an empty
        /// string so GetUgoName's fallback and the UgoId lookup receive a non-null name.
        /// </summary>
        public OpsDeviceData(IAcadNet net, IContainer container) : base(net)
        {
            _ugoBaseComponent = container.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = container.ResolveNotNull<IUgoTypes>();
            _acadDBSetter = container.ResolveNotNull<IAcadDBSetter>();
            _woUgoManager = container.ResolveNotNull<IWoUgoManager>();
            _acadServicesWoFactory = container.ResolveNotNull<IWoFactory>();
            UgoOpsDeviceData = string.Empty;
        }

        /// <summary>
        /// Same as the main constructor, but uses the platform-wide container.
        /// </summary>
        public OpsDeviceData(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        /// <summary> Запись в БД </summary>
        public DbOpsDevice Db => DbRef as DbOpsDevice;

        /// <summary>
        /// Синхронизация имени с Авт. позиц. всегда в ручную.
        /// </summary>
        [PropertyOrder(99)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.AuthorPos, Category = PlatformLocalizationDictionary.General)]
        [SpecField(Text = PlatformLocalizationDictionary.AuthorPos)]
        public string Label {
            get => _label;
            // The new label is stored first, then copied to the title, then the change is
            // announced. The DeviceAttributesChanged hook runs only when no serialization is in
            // progress.
            set {
                _label = value;
                UpdateTitleName();
                OnObjectChanged();
                if (!SerializationInProgress)
                {
                    DeviceAttributesChanged();
                }
            }
        }

        /// <summary>
        /// TitleName is what ToString, IPort.GetPortName and IPort.OutLabel return, so an override
        /// here changes all three.
        /// </summary>
        protected virtual void UpdateTitleName()
        {
            TitleName = Label;
        }

        /// <summary>
        /// Empty hook; derived types can override it to react to label edits made outside
        /// serialization.
        /// </summary>
        protected virtual void DeviceAttributesChanged()
        {
        }

        [UgoProperty] public virtual int DbId { get; set; }

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropPageButton(Text = PlatformLocalizationDictionary.DbId, Icon = Prisarix.Data.Images.folder_open, HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
        [Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<DeviceDataDbIdPrp>))]
        public virtual int DbIdPrp {
            get => DbId;
            set => DbId = value;
        }

		/// <summary>
		/// Gets the record type by creating an empty database reference and reading its runtime
		/// type.
		/// </summary>
		public Type DbIdPrpType => EmptyDbRef().GetType();

		/// <summary>
		/// The base class reads the database id through this override, so DbRef resolution follows
		/// DbId.
		/// </summary>
		protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Свойство для отображения необходимости разметки устройства.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.IsDoMarking, Category = PlatformLocalizationDictionary.General)]
        [PropertyOrder(100)]
        [UgoProperty(DefValue = true)] public bool IsDoMarking { get; set; } = true;

        [UgoProperty] public int TrainNumber { get; set; }

        [UgoProperty] 
        public string TrainNumberForMarkingStr {
            get => _trainNumberForMarkingStr;
            set => _trainNumberForMarkingStr = value;
        }

        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Specifieble, Category = PlatformLocalizationDictionary.General)]
        public virtual bool IsSpec { get; set; } = true;
        
        /// <summary>
        /// Defaults to one unit per device.
        /// </summary>
        public virtual double SpecCount { get; set; } = 1;

        public virtual bool GetAutonomousMode()
        {
            return false;
        }

        [PropertyOrder(199)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(ObjectLib.WireCommon._Common.PropertyVisible.IsOwnMultiLetterCode))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.UserMultiLetterCode, Category = PlatformLocalizationDictionary.General)]
        public string MultiLetterCode { get; set; }

        [PropertyOrder(198)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IsOwnMultiLetterCode, Category = PlatformLocalizationDictionary.General)]
        public bool IsOwnMultiLetterCode { get; set; }
        
        [UgoProperty(DefValue = false)] public bool DeviceAddressManualSet { get; set; }

        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(DeviceAddressPropertyFilter))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.DeviceAddressManualSet, Category = PlatformLocalizationDictionary.Markup)]
        public bool DeviceAddressManualSetPrp
        {
            get => DeviceAddressManualSet;
            set
            {
                DeviceAddressManualSet = value;
                if (value)
                {
                    DeviceAddressPrp = TrainNumberForMarkingStr;
                }
            }
        }

        [PropertyOrder(202)]
        [DynamicPropertyFilter(typeof(DeviceAddressPropertyFilter))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.DeviceAddressPrp, Category = PlatformLocalizationDictionary.Markup)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.IsReadOnlyManualDeviceAddress))]
        public string DeviceAddressPrp
        {
            // In automatic mode the displayed address is TrainNumberForMarkingStr; in manual mode
            // it is the stored DeviceAddress.
            get => !DeviceAddressManualSet ? TrainNumberForMarkingStr : DeviceAddress;
            set
            {
                // Writes are accepted only in manual mode; in automatic mode they are silently
                // dropped.
                if (DeviceAddressManualSet)
                {
                    DeviceAddress = value;
                }
            }
        }
        
        [UgoProperty] public string DeviceAddress { get; set; }

        /// <summary>
        /// Asks the UGO component for data matching the type id of ugoType and this DbId. If none
        /// is found, it returns the name stored in UgoOpsDeviceData.
        /// </summary>
        protected object GetUgoName(Type ugoType)
        {
            if (!_ugoBaseComponent.ShowUgoBase(out var ugoData, _ugoTypes.GetTypeId(ugoType), DbId, false, true))
            {
                return UgoOpsDeviceData;
            }

            return ugoData.UgoName;
        }

        /// <summary>
        /// Builds a GlobalId for the symbol named in UgoOpsDeviceData. The result stays an empty
        /// GlobalId when the lookup does not return Ok or when the resolved id is null.
        /// </summary>
        public GlobalId UgoId
        {
            get
            {
                var result = new GlobalId();
                // The database setter is switched to this object's paper id only for the duration
                // of the using block and restored on dispose, including the early return.
                using (new DisposableDataBaseSetter(AcId.paperId, _acadDBSetter))
                {
                    if (_woUgoManager.GetUgoData(UgoOpsDeviceData, out var ugoData) == ErrCode.Ok)
                    {
                        _woUgoManager.GetUgoId(out var ugoId, ugoData.FileName, ugoData.UgoName);
                        if (ugoId.IsNull)
                        {
                            return result;
                        }

                        result.handle = _acadServicesWoFactory.GetHandleById(ugoId);
                        // The handle is resolved in the scope of this object's drawing, so the
                        // paper id is stored with it.
                        result.paperId = AcId.paperId;
                    }
                }

                return result;
            }
        }
        [UgoProperty]
        [PropertyOrder(301)]
        [Property(Text = PlatformLocalizationDictionary.UgoElName, Category = PlatformLocalizationDictionary.Component, EditorType = typeof(SelectObjectEditor<UgoOpsDeviceDataSelector>), HasResetMenuItem = true)]
        public string UgoOpsDeviceData { get; set; }
        /// <summary>
        /// The label starts as the localized author-position text until it is assigned.
        /// </summary>
        private string _label = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.AuthorPos);

        private string _trainNumberForMarkingStr = string.Empty;

        public virtual object SelectUgoOpsDeviceData()
        {
            // Uses the OpsDevice type id for the lookup, whatever the runtime type is; derived
            // classes can override this.
            return GetUgoName(typeof(OpsDevice));
        }

        public List<IOpsSlotSocket> SlotSockets => this.GetMasterSlotSockets();

        protected virtual IAcadObject GetNodeOfMasterSlot(IAcadObject device)
        {
            return OpsDeviceMethods.GetNodeOfMasterSlot(device);
        }

        public virtual bool IsMasterDevice => false;

        protected override string GetTooltipString()
        {
            return Label;
        }

        public bool Is3D { get; set; }

        /// <summary> Получение марки ведущего устройства. </summary>
        protected string GetMarkOfControlDevice()
        {
            // The flag is set before delegating, so a nested call on the same object returns
            // "Loop" instead of recursing. The finally block clears the flag even if the delegate
            // throws.
            try
            {
                if (_alreadyCheckingMasterMark)
                {
                    return "Loop";
                }
                _alreadyCheckingMasterMark = true;
                return OpsDeviceMethods.GetMarkOfControlDevice(this).MarkDevice;
            }
            finally
            {
                _alreadyCheckingMasterMark = false;
            }
        }

        public string Comment { get; set; }

        string ILabeledObject.Marking
        {
            get => Label;
            set => Label = value;
        }

        /// <summary>
        /// Builds a new list on each access: slot sockets first, then feeders, then switch
        /// sections.
        /// </summary>
        public virtual List<IPort> PortList
        {
            get
            {
                var result = new List<IPort>();
                result.AddRange(GetChildren<IOpsSlotSocket>().ToArray());
                result.AddRange(GetChildren<CaeFider>().ToArray());
                result.AddRange(GetChildren<ElSwitchSection>().ToArray());
                return result;
            }
        }

        public virtual bool IsDictate => false;
        public virtual bool IsPortExpandable => false;

        public string SlaveName => Label;
        public string GetSlaveTrainNumber()
        {
            return OpsDeviceMethods.GetSlaveTrainNumber(this);
        }

        public string GetSlaveTrainLabel()
        {
            return OpsDeviceMethods.GetSlaveTrainLabel(this);
        }

        /// <summary>
        /// Always reads empty; assigned values are discarded.
        /// </summary>
        public string NumberInProjectMark { get => string.Empty; set { } }

        public string OpsTrainTableMark
        {
            get { return OpsDeviceMethods.OpsTrainTableMark(this); }
        }

        public string ObjectLabel
        {
            get => Label;
            set => Label = value;
        }

        public double MountingHeightMm
        {
            // Taken from an IOpsDevice parent, otherwise 0; the setter ignores the value.
            get => (ParentObject as IOpsDevice)?.MountingHeightMm ?? 0;
            set { }
        }

        /// <summary>
        /// Null when the parent is not an IOpsDevice.
        /// </summary>
        public string NoteLevel => (ParentObject as IOpsDevice)?.NoteLevel;

        public override string ToString()
        {
            return TitleName;
        }

        public virtual List<ICaeFider> Fiders => GetChildren<ICaeFider>();

        public List<IFiderObject> FiderObjects => GetChildren<IFiderObject>();

        public bool IsTrainMaster => false;

        public string ShellDbName => Db.DbName;

        public bool IsMainShell => true;

        public bool IsSubBoard => false;

        /// <summary>
        /// Numbers feeders in ContentList order with a separate counter for each type. Only IRS
        /// numbers get the prefix, and other feeder types keep their group numbers. Example with
        /// prefix "K" and the order F1, IRS, F2, F1, IRS: "1", "K1", "1", "2", "K2".
        /// </summary>
        public void RenumberGroups(string prefix)
        {
            var cable = 0;
            var information = 0;
            var informationRing = 0;
            foreach (var obj in ContentList)
            {
                if (obj is not CaeFider fider)
                {
                    continue;
                }

                switch (fider.FiderType)
                {
                    case FiderTypeEnum.F1:
                        cable += 1;
                        fider.GroupNumber = cable.ToString();
                        break;
                    case FiderTypeEnum.IRS:
                        informationRing += 1;
                        fider.GroupNumber = prefix + informationRing;
                        break;
                    case FiderTypeEnum.F2:
                        information += 1;
                        fider.GroupNumber = information.ToString();
                        break;
                }
            }
        }

        public List<IPort> ShellFilling => GetChildren<IPort, CaeFider>();

        /// <summary>
        /// Always returns a new empty list, so this device reports no input feeders.
        /// </summary>
        public List<ICaeFider> InputFiders => new();

        /// <summary>
        /// All feeders are the outgoing ones, meaning the ICaeFider children.
        /// </summary>
        public List<ICaeFider> AllFiders => OutFiders;

        public List<ICaeFider> OutFiders => GetChildren<ICaeFider>();

        /// <summary>
        /// Always 0, so no upstream voltage drop is added for any incoming feeder.
        /// </summary>
        public double GetUpWireDeltaU(ICaeFider inFider)
        {
            return 0;
        }

        public UpperSystemRResult GetUpperSystemR()
        {
            return new UpperSystemRResult();
        }

        public IDbDwgSchemaListObject DbDwgSchemaObject => Db;

        /// <summary>
        /// Writes the DWG bytes of the schema at schemaIndex to the shared temporary path and
        /// deletes any existing file there first. schemaIndex must be within DbDwgSchemaList. Each
        /// call reuses the same path, so the last write wins.
        /// </summary>
        public void CreateSchemaFile(IDbDwgSchemaListObject dbOpsDevice, int schemaIndex)
        {
            var dwgObject = dbOpsDevice.DbDwgSchemaList[schemaIndex];

            if (File.Exists(DwgSchemaFilePath))
            {
                File.Delete(DwgSchemaFilePath);
            }

            File.WriteAllBytes(DwgSchemaFilePath, dwgObject.DwgFile);
        }

        /// <summary>
        /// A fixed file name under the temp directory, shared by every device instance.
        /// </summary>
        public string DwgSchemaFilePath => PathCombiner.Combine(PathCombiner.GetTempPath(), "tempDwgSchemaFile.dwg");

        public bool CheckIfDeviceShouldBeMarked(IOpsSlotSocket masterSlot)
        {
            return OpsDeviceMethods.CheckIfDeviceShouldBeMarked(this, masterSlot);
        }

        /// <summary>
        /// Starts with the cable unions that are specification objects. It then adds wire data for
        /// each feeder that passes the filter, and finally the batteries when this device is a
        /// battery compartment.
        /// </summary>
        public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> dbWireOpsObjects = GetChildren<ICableUnion>().OfType<IDbSpecificationObject>().ToList();

            foreach (var fider in Fiders.Where(specFiltersInfo.ShowObject))
            {
                ElCableSpecCollector.CreateWireData(fider, dbWireOpsObjects);
            }

            if (this is IBatteryCompartment compartment)
            {
                dbWireOpsObjects.AddRange(compartment.GetBatteries());
            }

            return dbWireOpsObjects;
        }

        [PropertyOrder(122)]
        public DbUtilitySet DbUtility
        {
            get
            {
                // Devices excluded from the specification report no utility set, even if one is
                // cached.
                if (!IsSpec)
                {
                    return null;
                }

                // An id of -1 (the default) means no utility. If the lookup finds nothing, the
                // cache stays null and the lookup is tried again on the next access.
                if (_dbUtility == null && _dbUtilityId >= 0)
                {
                    var dataObject = Net.DatabaseObjects.GetDataObject(DbUtilityIdType, DbUtilityId);
                    if (dataObject != null)
                    {
                        _dbUtility = dataObject.Object as DbUtilitySet;
                    }
                }
                return _dbUtility;
            }
        }

        [PropertyOrder(122)]
        [UgoProperty]
        [Property(Category = PlatformLocalizationDictionary.Cae, Text = PlatformLocalizationDictionary.Cae,
            EditorType = typeof(DbIdEditorModal)),
         ResetValueMenuItem]
        [TypeConverter(typeof(DbIdConverterWithSelector<DeviceDataDbUtilityIdSelector>))]
        public int DbUtilityId
        {
            get => _dbUtilityId;
            set
            {
                // Changing the id drops the cached set, so the next DbUtility read reloads it for
                // the new id.
                _dbUtilityId = value;
                _dbUtility = null;
            }
        }
        private int _dbUtilityId = -1;

        /// <summary>
        /// Creates an instance of PersonalUtilityType through the object factory on every access to
        /// ask for its database set type. The result is null if that instance is not an
        /// AcadUtilitySet.
        /// </summary>
        public Type DbUtilityIdType
        {
            get => (Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType) as AcadUtilitySet)?.GetDbUtilitySetType();
        }

        public Point3d AreaPosition => (ParentObject as IOpsDevice)?.AreaPosition ?? new Point3d();

        public bool IsPosition => (ParentObject as IOpsDevice)?.IsPosition ?? false;

        /// <summary>
        /// Without an IOpsDevice parent, the getter returns a fresh empty set, so changes to it are
        /// lost and the setter does nothing.
        /// </summary>
        public HashSet<Type> AreaContoursTypeAttached {
            get => (ParentObject as IOpsDevice)?.AreaContoursTypeAttached ?? new HashSet<Type>();
            set {
                if (ParentObject is IOpsDevice device)
                {
                    device.AreaContoursTypeAttached = value;
                }
            }
        }

        public virtual List<IAreaContour> AreaContours { get; } = new();

        /// <summary>
        /// Room and floor come from the parent device; the setters ignore assigned values.
        /// </summary>
        public IRoomContour RoomObj {
            get => (ParentObject as IOpsDevice)?.RoomObj;
            set { }
        }

        public IBuildingModelFloorContour FloorObj {
            get => (ParentObject as IOpsDevice)?.FloorObj;
            set { }
        }

        public string BuildingMark { get; set; }

        public string FloorMark { get; set; }

        public string RoomMark { get; set; }

        public string NumberInBuildingMark { get; set; }

        public string NumberInFloorMark { get; set; }

        public string NumberInRoomMark { get; set; }

        /// <summary>
        /// This device acts as a port without slaves: each access returns a new empty list, and
        /// adding or removing slaves does nothing.
        /// </summary>
        List<IPortSlave> IPort.Slaves => new List<IPortSlave>();

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{

        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
		{
        }

        string IPort.GetPortName()
        {
            return TitleName;
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            return new ConnectHighlightInfo();
        }

        string IPort.OutLabel => TitleName;

        public virtual bool IsCanAddToObj => false;

        public virtual bool IsCanRemoveObj => true;

        public virtual bool IsCanUpObj => true;

        public virtual bool IsCanDownObj => true;

        /// <summary>
        /// Default utility type, used by DbUtilityIdType to work out which database type
        /// DbUtilityId refers to.
        /// </summary>
        public virtual Type PersonalUtilityType => typeof(CaeMaterialUtilitySet);

        public AcadUtilitySet PersonalUtility => GetChild<AcadUtilitySet>();

        public virtual bool IsCanConnectWith(IBusDevice device)
        {
            return true;
        }

        /// <summary>
        /// Returns a one-item list holding the master slot, or null rather than an empty list when
        /// there is no master slot.
        /// </summary>
        public IReadOnlyList<ILabeledObject> LabelDependencyObjects
        {
            get
            {
                var masterSlot = OpsDeviceMethods.GetMasterSlot(this);
                if (masterSlot == null)
                {
                    return null;
                }

                return new List<ILabeledObject>() { masterSlot };
            }
        }

        /// <summary>
        /// The bus interface gets the untyped base record, while the public Db property casts it to
        /// DbOpsDevice.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
