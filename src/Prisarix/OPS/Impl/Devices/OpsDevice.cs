/*
 * Defines the project device object with its label, address, slot sockets and fiders, plus three
 * small helpers used by its property page and database synchronization. The device derives its
 * marking, train and master-slot data mostly from OpsDeviceMethods, and its slot-socket and fider
 * lists from its child objects. The DbIdPrp property links the helpers: its type converter uses
 * OpsDeviceDbIdPtrSelector to pick the database type from DbIdPrpType, and its page button runs
 * OpsDeviceDbIdChangerButtonHandler, which passes the edited objects and a sync strategy to the
 * replace service. OpsDeviceDbItemSyncStrategy handles database sync by calling Synchronize on
 * objects that implement ISynchronizedDevice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Cad.Impl;
using Prisarix.OPS.Db;
using Prisarix.SCS;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Platform.Platform;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Common.Extensions;
using Prisarix.Data.DbObjects;
using Prisarix.Electrica;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.Data.UI;
using static Prisarix.ObjectLib.WireCommon._Common.PropertyVisible;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Model.Markable;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Static;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Impl.Devices.StructureSync;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Platform.DbSyncronization;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon._Common;
using IContainer = Prisarix.Platform.Platform.IContainer;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;


namespace Prisarix.OPS.Impl.Devices
{
	/// <summary>
	/// Base device class that adds label, addressing, port and fider lists, tooltips and a default
	/// box view on top of the vertical cable object.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Label = {Label} Type = {GetType()}")]
	[EvosProductInstance(typeof (SimpleDbProductInstancePublisher))]
	public class OpsDevice : ScsVerticalCableObject, IOpsDevice, ILabeledObject
	{
		/// <summary>
		/// Типы монтажа устройств ОПС
		/// </summary>
		protected enum OpsDeviceMountType
		{
			/// <summary>
			/// Напольный
			/// </summary>
			Floor=0,
			/// <summary>
			/// Потолочный
			/// </summary>
			Ceiling=1
		}

		/// <summary>
		/// Re-entrancy flag for GetMarkOfControlDevice, so resolving the control device's mark
		/// cannot recurse into this device again.
		/// </summary>
		private bool _alreadyCheckingMasterMark;


		public const int Version = 19;

		/// <summary>
		/// The default label is localized when the object is constructed, so it follows the UI
		/// language active at that moment.
		/// </summary>
		private string _label = ObjectLibOpsLocalizationDictionary.Прибор.GetLocalizedString();

		[Property(Text = PlatformLocalizationDictionary.СценарныйОбъект, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
		[PropertyOrder(100)]
		[UgoProperty( DefValue = true)]
		public override bool IsDoMarking { get; set; } = true;

		/// <summary>
		/// Признак попадания в спецификацию
		/// </summary>
		[PropertyOrder(190)]
		[UgoProperty]
		[Property(Text = PlatformLocalizationDictionary.ВключитьВСпецификацию, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
		public override bool IsSpec { get; set; } = true;

		/// <summary>
		/// Starts empty; DeviceAddressPrp returns this value whenever the address is not set
		/// manually.
		/// </summary>
		private string _trainNumberForMarkingStr =
			string.Empty;

		#region Constructor
		public OpsDevice(IAcadNet net, IContainer container)
			: base(net, container)
		{ }

		/// <summary>
		/// Resolves the container from the platform; ResolveNotNull implies resolution must succeed
		/// for the device to be created.
		/// </summary>
		public OpsDevice(IAcadNet net) 
			: this(net, CwPlatform.ResolveNotNull<IContainer>())
		{ }



		#endregion



		/// <summary>
		/// Extends the base report children with the batteries of devices that are battery
		/// compartments; if the base returns null, the null-conditional skips the batteries and
		/// null is returned.
		/// </summary>
		public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
		{
			List<IDbSpecificationObject> children = base.GetChildReportObjects(specFiltersInfo);

			IBatteryCompartment compartment = this as IBatteryCompartment;
			if (compartment != null)
			{
				children?.AddRange(compartment.GetBatteries());
			}

			return children;
		}


		/// <summary>
		/// Можно ли устройству подключить только одного мастера
		/// </summary>
		public override bool IsSingleOut => false;

		/// <summary>
		/// Можно ли подключить только одного слейва
		/// </summary>
		public override bool IsSingleSlave => false;
		/// <summary>
		/// Null when the underlying DbRef is not a DbOpsDevice; ShellDbName and the 3D view depend
		/// on this.
		/// </summary>
		public new DbOpsDevice Db => DbRef as DbOpsDevice;

		/// <summary>
		/// Признак наличия автономного режима работы
		/// </summary>
		/// <returns></returns>
		public virtual bool GetAutonomousMode() => false;


		/// <summary>
		/// Тип крепления прибора на поверхность
		/// </summary>
		protected virtual OpsDeviceMountType MountType
		{
			// Floor mounting makes GetOpsDevice3DViews build the box upward from the insertion
			// point; derived classes override this for ceiling devices.
			get { return OpsDeviceMountType.Floor; }
		}


		/// <summary>
		/// Нужно ли трассировать подключение?
		/// </summary>
		public override bool NeedTraceConnection
		{
			// Autonomous devices never trace. A device with no slot sockets always traces;
			// otherwise tracing is needed only if at least one socket has the СоСтолбом connection
			// type.
			get
			{
				if ( GetAutonomousMode() )
					return false;

				var slotSockets = GetChildren<IOpsSlotSocket>();
				if (slotSockets.Count == 0)
					return true;
				return slotSockets.Any(
					s => s.ConnectionType == OpsSlotSocketConnectionType.СоСтолбом);
			}
		}

		


		/// <summary>
		/// Adds a line only when the device lies in a trace canal; the canal tooltip is inserted
		/// into the localized format before appending.
		/// </summary>
		protected void AppendCanalTooltip(StringBuilder stringBuilder)
		{
			ICanalObject canalObject = TraceCanal;
			if (canalObject != null)
			{
				var canalTooltip = string.Format(WireCommonLocalizationDictionary.СтрокаПоместитсиВКабельканал.GetLocalizedString(),
					canalObject.GetCanalTooltip());
				if (!string.IsNullOrEmpty(canalTooltip))
					stringBuilder.Append(canalTooltip + "\n");
			}
		}
		/// <summary>
		/// Appends every socket name with no separator; the load-count line, counting the socket's
		/// slave devices found by GetSlaveDevicesByNumberDeep, is added only for sockets that have
		/// no master.
		/// </summary>
		protected void MakeSlotSocketTooltips(StringBuilder str)
		{
			foreach (IOpsSlotSocket slot in SlotSockets)
			{
				str.Append(slot.Name);

				int depth = slot.GetSlaveDevicesByNumberDeep(false).Count;
				if (slot.Master == null)
					str.AppendFormat(ObjectLibOpsLocalizationDictionary.ЧислоНагружаемыхУстройств.GetLocalizedString() + "\n", depth);

			}
		}



		/// <summary>
		/// Обозначение в проекте
		/// </summary>
		[PropertyOrder(99)]
		[UgoProperty]
		[Property(Text = PlatformLocalizationDictionary.ОбозначениеВПроекте, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
		[SpecField(Text = PlatformLocalizationDictionary.ОбозначениеВПроекте)]
		public override string Label
		{
			get { return _label; }
			// Order matters: the title is refreshed from the new label before change notification,
			// and DeviceAttributesChanged is skipped during serialization so loading a saved label
			// does not fire attribute updates.
			set
			{
				_label = value;
				UpdateTitleName();
				OnObjectChanged();
				if (SerializationInProgress == false)
					DeviceAttributesChanged();
			}
		}

		/// <summary>
		/// Keeps TitleName equal to Label; ToString returns TitleName, so overrides change how the
		/// device is displayed.
		/// </summary>
		protected virtual void UpdateTitleName()
		{
			TitleName = Label;
		}

		/// <summary>
		/// Empty hook for derived classes, called after a label change outside serialization.
		/// </summary>
		protected virtual void DeviceAttributesChanged()
		{
		}


		[UgoProperty]
		public override int DbId { get; set; }

		/// <summary>
		/// Id устройства из БД
		/// </summary>
		[PropertyOrder(101)]
		[Property(Text = PlatformLocalizationDictionary.КодИзБазыДанных, Category = PlatformLocalizationDictionary.ОбщиеСвойства, HasResetMenuItem = true)]
		[PropPageButton(Text = PlatformLocalizationDictionary.КодИзБазыДанных, Icon = Prisarix.Data.Images.IconEdit, HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]	
		[Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<OpsDeviceDbIdPtrSelector>))]
		public virtual int DbIdPrp
		{
			// Property-grid wrapper over DbId; the attributes attach the editor, the page button
			// handler and the selector-based converter to this value.
			get => DbId;
			set => DbId = value;
		}

		/// <summary>
		/// Тип возвращаемого значения из <see cref="DbIdPrp"/>
		/// </summary>
		public Type DbIdPrpType => EmptyDbRef().GetType();

		/// <summary>
		/// Serves the stored DbId directly, with no lookup.
		/// </summary>
		protected override int GetDbId()
		{
			return DbId;
		}
		/// <summary>
		/// № поезда
		/// </summary>
		[UgoProperty]
		[Obsolete("Use IOpsSlotSocket.TrainNumber")]
		public int TrainNumber { get; set; }

		/// <summary>
		/// Номер поезда для маркировки
		/// </summary>
		[PropertyOrder(200)]
		[UgoProperty]
		[Property(Text = ObjectLibOpsLocalizationDictionary.НомерПоездаДляМаркировки, ReadOnly = true, Category = PlatformLocalizationDictionary.Идентификация)]
		public string TrainNumberForMarkingStr
		{
			// Read-only on the property page but writable from code, which is how the marking
			// number is supplied.
			get { return _trainNumberForMarkingStr; }
			set { _trainNumberForMarkingStr = value; }
		}

		/// <summary>
		/// Задан ли Адрес ручной
		/// </summary>
		[UgoProperty(DefValue = false)]
		public bool DeviceAddressManualSet { get; set; }

		/// <summary>
		/// Задан ли Адрес ручной (для свойства на форме)
		/// </summary>
		[PropertyOrder(201)]
		[DynamicPropertyFilter(typeof(DeviceAddressPropertyFilter))]
		[Property(Text = ObjectLibOpsLocalizationDictionary.ЗаданАдресРучной, Category = PlatformLocalizationDictionary.Идентификация)]
		public bool DeviceAddressManualSetPrp
		{
			// When switched on, the current train number is copied into the address;
			// DeviceAddressManualSet is assigned first so the DeviceAddressPrp setter accepts the
			// value. Switching off keeps the stored DeviceAddress.
			get { return DeviceAddressManualSet; }
			set
			{
				DeviceAddressManualSet = value;
				if (value)
					DeviceAddressPrp = TrainNumberForMarkingStr;
			}
		}

		[PropertyOrder(202)]
		[DynamicPropertyFilter(typeof(DeviceAddressPropertyFilter))]
		[Property(Text = ObjectLibOpsLocalizationDictionary.Адрес, Category = PlatformLocalizationDictionary.Идентификация)]
		[DynamicPropertyReadOnly(typeof(PropertyReadOnly.IsReadOnlyManualDeviceAddress))]

		public string DeviceAddressPrp
		{
			// In automatic mode the train number is shown; in manual mode an empty stored address
			// is replaced by "0" and saved, so reading the property can change DeviceAddress.
			get
			{
				if ( !DeviceAddressManualSet )
					return TrainNumberForMarkingStr;

				if ( string.IsNullOrEmpty( DeviceAddress ) )
				  DeviceAddress = "0";
				return DeviceAddress;
			}
			// Writes are dropped unless the address is manual, so the automatic value cannot be
			// overwritten from the page.
			set
			{
				if ( DeviceAddressManualSet )
					DeviceAddress = value;
			}
		}
		/// <summary>
		/// Адрес устройства
		/// </summary>
		[UgoProperty]
		public string DeviceAddress { get; set; }



		/// <summary>
		/// Буквенный код устройства
		/// </summary>
		[PropertyOrder(199)]
		[UgoProperty]
		[DynamicPropertyFilter(typeof(IsOwnMultiLetterCode))]
		[Property(Text = ObjectLibOpsLocalizationDictionary.БуквенныйКод, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
		[Markable(ObjectLibOpsLocalizationDictionary.БуквенныйКод)]
		public string MultiLetterCode { get; set; }

		/// <summary>
		/// Признак использования собственного БК
		/// </summary>
		[PropertyOrder(198)]
		[UgoProperty]
		[Property(Text = ObjectLibOpsLocalizationDictionary.СобственныйБуквенныйКод, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]

		public bool IsOwnMultiLetterCode { get; set; }

		/// <summary>
		/// Слотсокетсы полож осн, настраиваемые
		/// </summary>
		public List<IOpsSlotSocket> SlotSockets
			=> this.GetMasterSlotSockets();


		/// <summary>
		/// Возвращает узел, из которого поступает питание на ведомый слот
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		protected virtual IAcadObject GetNodeOfMasterSlot(IAcadObject device)
		{
			// Delegates to the shared helper; overrides can pick a different node that supplies
			// power to the slave slot.
			return OpsDeviceMethods.GetNodeOfMasterSlot(device);
		}


		/// <summary>
		/// Является ли устройство ведущим
		/// </summary>
		public virtual bool IsMasterDevice => false;


		/// <summary>
		/// Builds the tooltip line by line: label, optional canal line, source database name, the
		/// single master description when there is one, then mounting height.
		/// </summary>
		protected override string GetTooltipString()
		{
			var str = new StringBuilder();
			str.Append(Label + "\n");
			AppendCanalTooltip(str);

			str.AppendFormat(WireCommonLocalizationDictionary.СтрокаИсточник.GetLocalizedString(),
				ShellDbName);
			str.AppendLine();

			string masterStr = GetMasterStr();
			if (!string.IsNullOrEmpty(masterStr))
				str.AppendFormat(ObjectLibOpsLocalizationDictionary.ТипШлейфаНаименованиеУстройства.GetLocalizedString() + "\n", masterStr);
			str.AppendFormat(WireCommonLocalizationDictionary.СтрокаВысотаМонтажа.GetLocalizedString(), MountingHeightMm);

			return str.ToString();
		}

		/// <summary>
		/// Returns text only when exactly one child socket has a master and that master is an
		/// IOpsSlotSocket; for example two connected sockets give an empty string. If the master's
		/// parent is not an IOpsDevice the result is " - " plus the socket title.
		/// </summary>
		public string GetMasterStr()
		{
			List<IOpsSlotSocket> slotSockets = GetChildren<IOpsSlotSocket>();

			int masterCount = 0;
			IOpsSlotSocket masterSlotSocket = null;
			foreach (IOpsSlotSocket slotSocket in slotSockets)
			{
				if (slotSocket.Master != null)
				{
					masterSlotSocket = slotSocket.Master as IOpsSlotSocket;
					masterCount++;
				}
			}

			if (masterSlotSocket == null)
				return string.Empty;
			if (masterCount != 1)
				return string.Empty;

			string str = String.Empty;

			IOpsDevice device = masterSlotSocket.ParentObject as IOpsDevice;
			if (device != null)
				str += device.Label;

			return str + " - " + masterSlotSocket.TitleName;
		}


		/// <summary>
		/// A nested call made while the flag is set returns "Loop" instead of recursing; the
		/// finally block clears the flag on return and on exception.
		/// </summary>
		protected string GetMarkOfControlDevice()
		{
			try
			{
				if (_alreadyCheckingMasterMark)
					return "Loop";

				_alreadyCheckingMasterMark = true;

				return OpsDeviceMethods.GetMarkOfControlDevice(this).MarkDevice;
			}
			finally
			{
				_alreadyCheckingMasterMark = false;
			}
		}

		/// <summary>
		/// Marking maps onto Label, so setting it runs the full Label setter with title update and
		/// notifications.
		/// </summary>
		string ILabeledObject.Marking
		{
			get => Label;
			set => Label = value;
		}

		/// <summary>
		/// Список портов объекта ОПС
		/// </summary>
		public virtual List<IPort> PortList
		{
			// Builds a new list on each call, in the order slot sockets, CaeFider children, then
			// ElSwitchSection children.
			get
			{
				var portList = new List<IPort>();

				portList.AddRange(GetChildren<IOpsSlotSocket>().ToArray());
				portList.AddRange(GetChildren<CaeFider>().ToArray());
				portList.AddRange(GetChildren<ElSwitchSection>().ToArray());

				return portList;
			}
		}


		/// <summary>
		/// Является ли объект ведущим в шине
		/// </summary>
		public virtual bool IsDictate
		{
			get
			{
				return true;
			}
		}


		/// <summary>
		/// Always false for this class; it has no override point.
		/// </summary>
		public bool IsPortExpandable
		{
			get { 
				return false;
			}
		}

		public override string SlaveName => Label;

		public string GetSlaveTrainNumber()
		{
			return OpsDeviceMethods.GetSlaveTrainNumber(this);
		}

		public string GetSlaveTrainLabel()
		{
			return OpsDeviceMethods.GetSlaveTrainLabel(this);
		}

		/// <summary>
		/// Always empty, and assignments are discarded.
		/// </summary>
		public override string NumberInProjectMark
		{
			get { return String.Empty; } set { }
		}


		public string OpsTrainTableMark => OpsDeviceMethods.OpsTrainTableMark(this);


		public override string ToString()
		{
			return TitleName;
		}

		public virtual List<ICaeFider> Fiders => GetChildren<ICaeFider>();

		public List<IFiderObject> FiderObjects => GetChildren<IFiderObject>();

		public override bool IsTrainMaster => false;

		/// <summary>
		/// Requires Db to be a DbOpsDevice; when Db is null, reading DbName throws.
		/// </summary>
		public string ShellDbName => Db.DbName;

		/// <summary>
		/// весь щиток
		/// </summary>
		public bool IsMainShell
		{
			get { return true; }
		}

		/// <summary>
		/// суб-щиток
		/// </summary>
		public bool IsSubBoard
		{
			get { return false; }
		}

		/// <summary>
		/// Перенумерация фидеров
		/// </summary>
		public void RenumberGroups(string prefix)
		{
			// Keeps separate counters per fider type and walks ContentList in order; for example
			// Window, OutProp, Window, Shell with prefix "R" gives "1", "R1", "2", "1". Only
			// reserve numbers get the prefix, and fiders of other types keep their numbers.
			int groupNumber = 0;
			int groupNumberNotZone = 0;
			int groupNumberForReserve = 0;
			foreach (var obj in ContentList)
			{
				if (!(obj is CaeFider))
					continue;

				var tempFid = (CaeFider) obj;

				switch (tempFid.FiderType)
				{
					case DbFider.FiderTypeEnum.Window: //в зону
						groupNumber += 1;
						tempFid.GroupNumber = Convert.ToString(groupNumber);
						break;
					case DbFider.FiderTypeEnum.OutProp://на резерв
						groupNumberForReserve += 1;
						tempFid.GroupNumber = prefix + Convert.ToString(groupNumberForReserve);
						break;
					case DbFider.FiderTypeEnum.Shell: //в один щиток
						groupNumberNotZone += 1;
						tempFid.GroupNumber = Convert.ToString(groupNumberNotZone);
						break;
				}
			}
		}

		/// <summary>
		/// Входящие возможные для подключения Об-ты (щитки, элементы, трубопроводы)
		/// </summary>
		public List<IPort> ShellFilling => GetChildren<IPort, CaeFider>();

		/// <summary>
		/// Входящие фидера
		/// </summary>
		public List<ICaeFider> InputFiders => new List<ICaeFider>();

		/// <summary>
		/// Все фидера
		/// </summary>
		public List<ICaeFider> AllFiders => OutFiders;

		/// <summary>
		/// Выходящие фидера
		/// </summary>
		public List<ICaeFider> OutFiders => GetChildren<ICaeFider>();


		/// <summary>
		/// No upstream voltage drop is modeled for this device; 0 is returned for any fider.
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
		/// schemaIndex must be a valid index into DbDwgSchemaList. Any existing file is deleted
		/// first, and since every device uses the same path, each call replaces the file written by
		/// the previous one.
		/// </summary>
		public void CreateSchemaFile(IDbDwgSchemaListObject dbOpsDevice, int schemaIndex)
		{
			var dwgSchemaObject = dbOpsDevice.DbDwgSchemaList[schemaIndex];

			if (File.Exists(DwgSchemaFilePath))
				File.Delete(DwgSchemaFilePath);

			File.WriteAllBytes(DwgSchemaFilePath, dwgSchemaObject.DwgFile);
		}

		/// <summary>
		/// Fixed file name in the system temp folder, shared by all devices.
		/// </summary>
		public string DwgSchemaFilePath => OS.PathCombiner.Combine(OS.PathCombiner.GetTempPath(), "tempDwgSchemaFile.dwg");

		public bool CheckIfDeviceShouldBeMarked(IOpsSlotSocket masterSlot)
		{
			return OpsDeviceMethods.CheckIfDeviceShouldBeMarked(this, masterSlot);
		}

		protected virtual List<IViewPart> GetOpsDevice3DViews()
		{
			// Returns an empty list when there is no Db record or any dimension is 10 or less. The
			// box center is offset by half the height, for example height 200 puts it at z=100 for
			// floor or z=-100 for ceiling, so the box stands on or hangs from the insertion point.
			List<IViewPart> viewParts = new List<IViewPart>();

			if ( Db == null )
				return viewParts;

			double width = Db.DbWidth;
			double height = Db.DbHeight;
			double depth = Db.DbDepth;

			if ( width <= 10 || height <= 10 || depth <= 10 )
				return viewParts;

			var bvp = new BoxViewPart(
				MountType == OpsDeviceMountType.Floor
									? new Point3d(0, 0, height / 2)
									: new Point3d(0, 0, -height / 2),
				width, depth, height, true, 0, 0, 0);

			viewParts.Add(bvp);

			return viewParts;
		}

		/// <summary>
		/// The default graphics are the mount-dependent box from GetOpsDevice3DViews.
		/// </summary>
		protected override List<IViewPart> GetGraphicDefaultViewParts()
		{
			return GetOpsDevice3DViews();
		}

		/// <summary>
		/// Base devices accept any bus device; derived classes can restrict connections.
		/// </summary>
		public virtual bool IsCanConnectWith(IBusDevice device)
		{
			return true;
		}

		public IReadOnlyList<ILabeledObject> LabelDependencyObjects
		{
			get
			{
				// Returns null, not an empty list, when the device has no master slot; otherwise
				// the label depends only on that slot.
				var opsSlotSocket = OpsDeviceMethods.GetMasterSlot(this);
				if (opsSlotSocket == null) 
					return null;

				return new List<ILabeledObject> {opsSlotSocket,};
			}
		}

		/// <summary>
		/// Explicit interface member forwarding to the base ObjectLabel, bypassing any override in
		/// this hierarchy.
		/// </summary>
		string IOpsDevice.ObjectLabel { get => base.ObjectLabel; set => base.ObjectLabel = value; }

		IDbObject IBusDevice.Db => base.Db;
	}



	/// <summary>
	/// Обработчик для кнопки изменения кода БД из БД у устройства ОПС
	/// </summary>
	public sealed class OpsDeviceDbIdChangerButtonHandler : SyncPropPageButtonHandler
	{
		private readonly IOpsReplaceService _replaceService;

		public OpsDeviceDbIdChangerButtonHandler(IOpsReplaceService replaceService)
		{
			// The replace service is required; construction fails on null.
			Guard.ThrowIf.Argument.IsNull(replaceService, nameof(replaceService));
			_replaceService = replaceService;
		}

		public override void Do()
		{
			// Collects the objects edited on the property page that carry a database id, and sends
			// them to the replace service with the handler's sync strategy.
			var objects = ObjectTypeDescriptor.GetEditedObjects(ObjDesc).OfType<IAcadDbIdObject>().ToList();
			_replaceService.UpdateItem(objects, SyncStrategy);
		}
	}

	/// <summary>
	/// Селектор типа прибора ОПС для DbIdEditor
	/// </summary>
	public class OpsDeviceDbIdPtrSelector : IObjectTypeSelector
	{
		/// <summary>
		/// The device whose DbIdPrpType decides which database type the DbId selector offers.
		/// </summary>
		private readonly OpsDevice _device;

		public OpsDeviceDbIdPtrSelector(OpsDevice device)
		{
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));
			_device = device;
		}

		/// <summary>
		/// Evaluated on each call, so it reflects the device's current empty Db reference type.
		/// </summary>
		public Type SelectType() => _device.DbIdPrpType;
	}

	/// <summary>
	/// Стратегия синхронизации ОПС-устройства
	/// </summary>
	[DbSyncStrategy(typeof(ISynchronizedDevice))]
	public sealed class OpsDeviceDbItemSyncStrategy : IDbItemSyncStrategy
	{
		/// <summary>
		/// Objects that do not implement ISynchronizedDevice are skipped.
		/// </summary>
		void IDbItemSyncStrategy.Run(object obj)
		{
			if (obj is not ISynchronizedDevice device)
				return;

			device.Synchronize();
		}
	}
}
