/*
 * Models a UTP switch panel in a drawing that runs in one of two modes. In pre-assembled mode the
 * slot count comes from the panel record. In separate mode the slots come from the socket wrappers
 * of a kit record. Load rebuilds the PanelPorts slot list from the database record. FillPanelPorts
 * binds the ScsPort slaves to those slots: pinned ports go in first, then each remaining port
 * takes the first free compatible slot, and any leftovers go to OverPort. Slaves are added and
 * removed through the IPort members. These turn RebuildPortsOnEvents off for the batch, refill the
 * slots and turn it back on in a finally block.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.ObjectLib.SCS.Panels;
using Prisarix.ObjectLib.SCS.Panels.PropertyVisible;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.ObjectLib.SCS.Panels.PropertyVisible.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Platform.FormExtension;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Utils;
using PropertyGrid = Prisarix.CAE.Module.PropertyGrid;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.SCS;
using Prisarix.Data;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;

/// <summary>
/// Maps to both a panel record and a kit record, and IDbIdMultipleTypeProvider exposes both record
/// types so either kind of id can be chosen.
/// </summary>
[Serializable]
[UgoType(2012, Text = ObjectLibScsLocalizationDictionary.Шлюз_ЛВС, Version = ScsSwitchUtpPanel.Version)]
[EvosProductInstance(typeof(ScsSwitchUtpPanelProductInstancePublisher))]
[DbMapType(typeof(DbScsSwitchUtpPanel))]
[DbMapType(typeof(DbSwitchPanelKit))]
[SpecTable(Text = ObjectLibScsLocalizationDictionary.LV, Category = WireCommonLocalizationDictionary.Метка_scs_уо)]
public class ScsSwitchUtpPanel : ScsSwitchPanel, IScsSwitchUtpPanel, IAutoSortValueProvider, IBuildingModelObjectProvider, IDbIdMultipleTypeProvider, IPort, IPortMaster
{
	/// <summary>
	/// These constants feed MarkVariantId. The settable static marks below start with the same
	/// values but may be reassigned independently.
	/// </summary>
	public const string DefaultHorizontalCrossMrk = "HC";
	public const string DefaultIntermediateCrossMrk = "IC";
	public const string DefaultMainCrossMrk = "MC";
	public const string DefaultPhoneCrossMrk = "TC";
	public const string DefaultSecondViewCrossMrk = "DC";
	public const int Version = 22;

	/// <summary>
	/// PanelType decides DbType, which loader Load uses, and whether the per-slot compatibility
	/// checks apply.
	/// </summary>
	private PatchPanelType _panelType;
	private string _autoSortGroupName = string.Empty;
	private ScsPanelAutoSortEnum _autoSortValue;
	private ScsPanelTypeEnum _crossPanelType;
	/// <summary>
	/// Created once in the constructor from the container's IElementModelCreator and used only by
	/// GenerateModelObjects.
	/// </summary>
	private readonly ScsSwitchUtpSocketPanelBuildingModelObjectsGenerator _buildingModelObjectsGenerator;

	/// <summary>
	/// Holds the port purposes chosen in the dialog during one AddSlaveToMasterPanel call. It is
	/// cleared at the start of each call and only consulted when AttachMethod is ATTACH_SELECTABLE.
	/// </summary>
	private List<ScsPortPourposeEnum> PortPps { get; } = new();

	/// <summary>
	/// Yields null when DbRef is not a DbScsSwitchPanel, and every reader here handles that case.
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
	public DbScsSwitchPanel? Db => DbRef as DbScsSwitchPanel;

	public Type DbIdPropType => typeof(DbScsSwitchUtpPanel);

	public Type DbKitIdPropType => typeof(DbSwitchPanelKit);

	/// <summary>
	/// Converts between PanelType and a database class in both directions, so setting DbType
	/// actually changes PanelType.
	/// </summary>
	public Type DbType
	{
		get => PatchPanelTypeByDbObjectTypeProvider.GetDbObjectTypeByPanelType(PanelType);
		set => PanelType = PatchPanelTypeByDbObjectTypeProvider.GetPanelTypeByDbObjectType(value);
	}

	[UgoProperty]
	public PatchPanelType PanelType
	{
		get => _panelType;
		set => _panelType = value;
	}

	/// <summary>
	/// Builds a blank record of the class mapped from PanelType, or returns null when no class is
	/// mapped.
	/// </summary>
	protected override IDbObject? EmptyDbRef()
	{
		if (DbType is null) { return null; }

		return Activator.CreateInstance(DbType) as IDbObject;
	}

	public ScsSwitchUtpPanel(IAcadNet net, IContainer container) : base(net, container)
	{
		_isMarkablePanel = true;
		_buildingModelObjectsGenerator = new ScsSwitchUtpSocketPanelBuildingModelObjectsGenerator(container.ResolveNotNull<IElementModelCreator>());
	}

	public ScsSwitchUtpPanel(IAcadNet net) : this(net, Prisarix.CwPlatform.ResolveNotNull<IContainer>())
	{
	}

	/// <summary>
	/// DbIdProp and DbKitIdProp read and write the same DbId. The dynamic filters show only one of
	/// them for a given panel type, each with its own record selector.
	/// </summary>
	[DynamicPropertyFilter(typeof(IsPreAssembledPanel))]
	[PropertyOrder(102)]
	[Property(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Обою_общие, HasResetMenuItem = true)]
	[PropPageButton(Text = PlatformLocalizationDictionary.Обозначение, Icon = Prisarix.Data.Images.DbAdd, HandlerType = typeof(DbIdEditorButtonHandler))]
	[RefreshProperties(RefreshProperties.All)]
	[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
	[TypeConverter(typeof(DbIdConverterWithSelector<ScsUptPanelDbIdPropSelector>))]
	public int DbIdProp
	{
		get => DbId;
		set => ApplyDbId(value);
	}

	[DynamicPropertyFilter(typeof(IsAssembledPanel))]
	[PropertyOrder(102)]
	[Property(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Обою_общие, HasResetMenuItem = true)]
	[PropPageButton(Text = PlatformLocalizationDictionary.Обозначение, Icon = Prisarix.Data.Images.DbAdd, HandlerType = typeof(DbIdEditorButtonHandler))]
	[RefreshProperties(RefreshProperties.All)]
	[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
	[TypeConverter(typeof(DbIdConverterWithSelector<ScsSwitchPanelKitDbIdPropSelector>))]
	public int DbKitIdProp
	{
		get => DbId;
		set => ApplyDbId(value);
	}

	/// <summary>
	/// Does nothing when the id is unchanged. Otherwise Load runs first so that PanelPorts already
	/// reflects the new record when the ports are filled, and listeners are notified last.
	/// </summary>
	private void ApplyDbId(int value)
	{
		if (DbId == value) { return; }

		DbId = value;
		Load();
		FillPorts();
		OnObjectDirectStructChanged();
	}

	/// <summary>
	/// Opens the database picker limited to DbScsSwitchUtpPanel records that pass UtpPanelSelector,
	/// with the current DbId preselected.
	/// </summary>
	public IDataObject? DbIdPropDataObjectSelector()
	{
		IDatabaseProxyComponent databaseProxy = Prisarix.CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();

		IDataObject dbObject = databaseProxy.SelectDataObject<DbScsSwitchUtpPanel>(UtpPanelSelector, typeof(DbScsSwitchUtpPanel), DbId);

		return dbObject;
	}

	/// <summary>
	/// Accepts only pre-assembled panel records whose port environment type matches this panel's
	/// port type.
	/// </summary>
	public bool UtpPanelSelector(DbScsSwitchUtpPanel panel)
	{
		if (panel.PanelType != PatchPanelType.PreAssemble) { return false; }

		if (PortType.EnvType != panel.PortTypeSafe.EnvType) { return false; }

		return true;
	}

	/// <summary>
	/// Количество активных слотов для текущего типа панели.
	/// </summary>
	private int GetActiveSlotsCount()
	{
		if (PanelType == PatchPanelType.PreAssemble && Db is not null)
			return Db.SlotsCount;

		if (PanelType == PatchPanelType.Separate)
			if (Db is DbSwitchPanelKit kit)
				return (int)kit.ActiveSlotsCount;

		return 0;
	}

	/// <summary>
	/// Clears both the slots and the overport list before rebuilding, so slot objects from the
	/// previous record never survive a reload.
	/// </summary>
	public override void Load()
	{
		base.Load();

		PanelPorts.Clear();
		OverPort.Ports.Clear();

		if (PanelType == PatchPanelType.Separate)
		{
			LoadCompositedPanelPorts();
		}
		else
		{
			LoadPreAssembledPanelPorts();
		}

		// UnusedPorts entries are zero-based slot indices. Each one must fall below both the
		// active slot count and PanelPorts.Count, because a kit's wrapper ports can outnumber its
		// ActiveSlotsCount. With 24 slots, entries 0 and 30 disable only the first slot.
		int slotCount = GetActiveSlotsCount();

		foreach (int index in UnusedPorts)
		{
			if (index >= 0 && index < slotCount && index < PanelPorts.Count)
			{
				PanelPorts[index].IsUsePort = false;
			}
		}
	}

	/// <summary>
	/// Slot numbers run from 1 to the slot count with no gaps.
	/// </summary>
	private void LoadPreAssembledPanelPorts()
	{
		int slotsCount = GetActiveSlotsCount();

		for (int i = 0; i < slotsCount; i++)
		{
			ScsPanelPort pp = new(Net, this) { Number = i + 1 };
			PanelPorts.Add(pp);
		}
	}

	private void LoadCompositedPanelPorts()
	{
		// Для составной панели синхронизируем PanelPorts с актуальными гнёздами готового комплекта из БД
		if (Db is not DbSwitchPanelKit panelKitDb) { return; }

		// A wrapper with SlotNumber 5 and PortsCount 4 adds slots numbered 5, 6, 7 and 8. Slots
		// are added in wrapper order, so a slot's index and its Number can differ.
		foreach (var wrapper in panelKitDb.GetWrappers())
		{
			for (int i = 0; i < wrapper.PortsCount; i++)
			{
				int slotNumber = wrapper.SlotNumber + i;
				ScsPanelPort pp = new(Net, this) { Number = slotNumber };
				PanelPorts.Add(pp);
			}
		}
	}

	public override bool IsCanAddToObj => true;

	public override bool IsCanRemoveObj => true;

	public override Enum Image => Images.utp_panel_16;

	public override List<string> PanelPortTypes()
	{
		return new List<string> { PortType.PortType };
	}

	[UgoProperty(DefValue = ScsPanelAutoSortEnum.AUTO_PANEL_SORT)]
	public ScsPanelAutoSortEnum AutoSortValue
	{
		get => _autoSortValue;
		set => _autoSortValue = value;
	}


	# region АВТОСОРТИРОВКА

	/// <summary>
	/// Switching to MANUAL_SORT fills the slots and then pins every attached port to its current
	/// slot index, saving each one. Later refills then keep the ports where they are. Other values
	/// are only stored.
	/// </summary>
	[PropertyOrder(201)]
	[DynamicPropertyFilter(typeof(IsDbPanel))]
	[Property(Text = ObjectLibScsLocalizationDictionary.Структура_разделки_кабеля, Category = WireCommonLocalizationDictionary.Параметры)]
	public ScsPanelAutoSortEnum AutoSortValuePrp
	{
		get => _autoSortValue;
		set
		{
			if (_autoSortValue == value) { return; }

			_autoSortValue = value;
			if (_autoSortValue == ScsPanelAutoSortEnum.MANUAL_SORT)
			{
				FillPorts();

				var panelPorts = PanelPorts;
				foreach (var pPort in panelPorts)
				{
					var aPort = pPort.AttachedPort;
					if (aPort is not null)
					{
						// The index is the slot's position in PanelPorts, which is the index
						// FillPanelPorts reads back from PanelPortIndex.
						var index = panelPorts.IndexOf(pPort);
						aPort.PanelPortIndex = index;
						aPort.SaveMe();
					}
				}
			}
		}
	}

	[UgoProperty]
	[DynamicPropertyFilter(typeof(AutoSortIsAutoMultyPanelSort))]
	[PropertyOrder(301)]
	[Property(Text = ObjectLibScsLocalizationDictionary.Имя_группы_для_сортировки, Category = ObjectLibScsLocalizationDictionary.Параметры_группировки_панели)]
	public string AutoSortGroupName
	{
		get => _autoSortGroupName;
		set => _autoSortGroupName = value;
	}

	[DynamicPropertyFilter(typeof(IsDbPanel))]
	[PropertyOrder(302)]
	[UgoProperty]
	[Property(Text = WireCommonLocalizationDictionary.Тип, Category = ObjectLibScsLocalizationDictionary.Параметры_группировки_панели)]
	public ScsPanelTypeEnum CrossPanelType
	{
		get => _crossPanelType;
		set => _crossPanelType = value;
	}

	/// <summary>
	/// These marks are static, so a reassignment affects every panel's MultiLetterPanelCode.
	/// </summary>
	public static string HorizontalCrossMrk { get; set; } = "HC";

	public static string IntermediateCrossMrk { get; set; } = "IC";

	public static string MainCrossMrk { get; set; } = "MC";

	public static string PhoneCrossMrk { get; set; } = "TC";

	public static string SecondViewCrossMrk { get; set; } = "DC";

	/// <summary>
	/// Returns the user-entered code when SetMultiLetterPanelCodeByUser is set; otherwise it
	/// returns the code derived from CrossPanelType.
	/// </summary>
	[Markable(WireCommonLocalizationDictionary.Многобуквенный_код)]
	public string MultiLetterPanelCodeMark => SetMultiLetterPanelCodeByUser
		? UserMultiLetterPanelCode
		: MultiLetterPanelCode;

	[DynamicPropertyFilter(typeof(AutoPanelMultiLetterCode))]
	[Property(Text = WireCommonLocalizationDictionary.Многобуквенный_код, Category = ObjectLibScsLocalizationDictionary.Параметры_группировки_панели, ReadOnly = true)]
	[PropertyOrder(303)]
	public string MultiLetterPanelCode => CrossPanelType switch
	{
		ScsPanelTypeEnum.SCS_CROSS => HorizontalCrossMrk,
		ScsPanelTypeEnum.PHONE_CROSS => PhoneCrossMrk,
		ScsPanelTypeEnum.SECOND_VIEW => SecondViewCrossMrk,
		ScsPanelTypeEnum.INTERMEDIATE_CROSS => IntermediateCrossMrk,
		ScsPanelTypeEnum.MAIN_CROSS => MainCrossMrk,
		_ => throw new ArgumentOutOfRangeException()
	};

	[UgoProperty]
	[DynamicPropertyFilter(typeof(UserPanelMultiLetterCode))]
	[PropertyOrder(303)]
	[Property(Text = WireCommonLocalizationDictionary.Многобуквенный_код, Category = ObjectLibScsLocalizationDictionary.Параметры_группировки_панели)]
	public string UserMultiLetterPanelCode { get; set; }

	[UgoProperty]
	[PropertyOrder(304)]
	[Property(Text = WireCommonLocalizationDictionary.Задать_многобуквенный_код_пользователем, Category = ObjectLibScsLocalizationDictionary.Параметры_группировки_панели)]
	public bool SetMultiLetterPanelCodeByUser { get; set; }

	/// <summary>
	/// Uses the constants rather than the static marks, so the variant id stays fixed when those
	/// marks are reassigned.
	/// </summary>
	public string MarkVariantId => this.CrossPanelType switch
	{
		ScsPanelTypeEnum.SCS_CROSS => DefaultHorizontalCrossMrk,
		ScsPanelTypeEnum.PHONE_CROSS => DefaultPhoneCrossMrk,
		ScsPanelTypeEnum.SECOND_VIEW => DefaultSecondViewCrossMrk,
		ScsPanelTypeEnum.INTERMEDIATE_CROSS => DefaultIntermediateCrossMrk,
		ScsPanelTypeEnum.MAIN_CROSS => DefaultMainCrossMrk,
		_ => throw new ArgumentOutOfRangeException(),
	};

	/// <summary>
	/// Gives "0" when GetActiveSlotsCount finds no usable record.
	/// </summary>
	[Markable(ObjectLibScsLocalizationDictionary.Количество_гнезд)]
	public string InletCountMark => GetActiveSlotsCount().ToString();

	/// <summary>
	/// Типы портов (для отображения в спецификации или аннотациях).
	/// </summary>
	[Markable(ObjectLibScsLocalizationDictionary.Типы_гнезд)]
	public string PortTypeMark => Db?.PortType?.PortType;

	/// <summary>
	/// Системы кабелей (Cable Systems) для отображения или в аннотации.
	/// </summary>
	[Markable(WireCommonLocalizationDictionary.Кабельная_система)]
	public string CableSystemMark => Db?.CableSystemType?.DbName ?? string.Empty;

	#endregion

	public override CwColor TextColor => PanelColorResolver.GetColor(this);

	public override string ToString() => Name;

	/// <summary>
	/// Fills the slots first so the generated socket objects reflect the current port assignments.
	/// </summary>
	public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
	{
		FillPanelPorts();
		List<IBuildingModelObject> result = new();
		result.AddRange(_buildingModelObjectsGenerator.GenerateSocketModelObjects(this));
		return result;
	}

	/// <summary>
	/// For a separate panel with a kit record, adds one ScsUtpSocket per kit wrapper to the report,
	/// carrying the wrapper's DbId.
	/// </summary>
	public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
	{
		List<IDbSpecificationObject> dbObjects = base.GetChildReportObjects(specFiltersInfo);

		if (PanelType != PatchPanelType.Separate) { return dbObjects; }
		if (DbRef is not DbSwitchPanelKit kit) { return dbObjects; }

		List<ScsUtpSocket> result = kit.GetWrappers()
			.Select(s => new ScsUtpSocket(Net) { DbId = s.DbId })
			.ToList();

		dbObjects.AddRange(result);

		return dbObjects;
	}

	/// <summary>
	/// Resolves by the slot's Number, not its index. With wrappers (SlotNumber 1, PortsCount 4) and
	/// (5, 4), index 5 holds Number 6, which falls in 5..8, so the second wrapper is returned.
	/// Returns null when there is no kit, the index is out of range or no wrapper covers the
	/// number.
	/// </summary>
	private DbScsUtpSocketWrapper GetWrapperByPortIndex(int panelPortIndex)
	{
		if (Db is not DbSwitchPanelKit panelKit) { return null; }

		if (panelPortIndex < 0 || panelPortIndex >= PanelPorts.Count)
			return null;

		// Номер "логического" слота гнезда (1-порт, 4-порт и т.д.), который видит пользователь
		int slotNumber = PanelPorts[panelPortIndex].Number;

		foreach (var wrapper in panelKit.GetWrappers())
		{
			// Гнездо "владеет" диапазоном слотов [SlotNumber; SlotNumber + PortsCount)
			if (slotNumber >= wrapper.SlotNumber && slotNumber < wrapper.SlotNumber + wrapper.PortsCount)
				return wrapper;
		}

		return null;
	}

	/// <summary>
	/// In separate mode a slot without a linked port type rejects every port. Environment types
	/// must match, and for UTP the port type strings must match as well.
	/// </summary>
	protected bool IsPortCompatibleWithSlot(ScsPort port, int panelPortIndex)
	{
		// Для обычных панелей любой порт совместим со слотом

		// Для составных панелей проверяем тип гнезда
		if (PanelType != PatchPanelType.Separate) { return true; }

		var wrapper = GetWrapperByPortIndex(panelPortIndex);
		var portDb = wrapper?.LinkedDbObject?.PortType;
		if (portDb is null) { return false; }

		var slotType = ((DbScsPortObject)wrapper!.LinkedDbObject!).PortType;
		if (slotType.EnvType != port.PortType.EnvType) { return false; }

		if (slotType.EnvType == CordTypeEnum.Utp && slotType.PortType != port.PortType.PortType)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Checks type compatibility only, ignoring IsUsePort and current attachments, so it answers
	/// whether the port could ever fit this panel.
	/// </summary>
	private bool HasAnyCompatibleSlot(ScsPort port)
	{
		for (int i = 0; i < PanelPorts.Count; i++)
		{
			if (IsPortCompatibleWithSlot(port, i))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Every slot is detached first, so each call rebuilds all assignments from the ports'
	/// PanelPortIndex values.
	/// </summary>
	public override void FillPanelPorts()
	{
		// Для обычных панелей — стандартное заполнение портов
		if (PanelType != PatchPanelType.Separate)
		{
			FillPorts();
			return;
		}

		var panelPortsAll = PanelPorts;

		foreach (var panelPort in panelPortsAll)
		{
			panelPort.IsAttached = false;
			panelPort.AttachedPort = null;
		}

		var portListAll = PortList; // все ScsPort
		var unattachedPorts = new List<ScsPort>();

		// 1) явно зафиксированные в слотах порты
		foreach (var port in portListAll)
		{
			// A pinned index past the slot count is reset to -1 and saved. The port is then placed
			// like a new port in the second pass.
			if (port.PanelPortIndex < 0) { continue; }

			if (port.PanelPortIndex >= panelPortsAll.Count)
			{
				port.PanelPortIndex = -1;
				port.SaveMe();
				continue;
			}

			// Two pinned ports with the same index both land here; the later one in PortList
			// overwrites the slot, and the earlier one is added to the overport list.
			var slot = panelPortsAll[port.PanelPortIndex];
			if (slot.IsAttached && slot.AttachedPort is ScsPort earlierPort) { unattachedPorts.Add(earlierPort); }
			slot.IsAttached = true;
			slot.AttachedPort = port;
		}

		// 2) новые/незафиксированные порты
		foreach (var port in portListAll)
		{
			// Unpinned ports are placed but not pinned, so their slot can change on the next
			// refill as ports come and go.
			if (port.PanelPortIndex >= 0) { continue; }

			int firstFreeIndex = FindFirstFreeCompatibleSlotIndex(port);
			if (firstFreeIndex == -1)
			{
				unattachedPorts.Add(port);
				continue;
			}

			var slot = panelPortsAll[firstFreeIndex];
			slot.IsAttached = true;
			slot.AttachedPort = port;
		}

		// 3) overport
		int oldCount = OverPort.Ports.Count;
		OverPort.SetOverPoprts(unattachedPorts);
		int newCount = OverPort.Ports.Count;

		if (oldCount == 0 && newCount > 0) { OnAppendPortEvent(OverPort); }

		if (oldCount > 0 && newCount == 0) { OnRemovePortEvent(OverPort); }
	}

	/// <summary>
	/// Returns the lowest index whose slot is in use, free and compatible, or -1 when none
	/// qualifies.
	/// </summary>
	private int FindFirstFreeCompatibleSlotIndex(ScsPort port)
	{
		for (int i = 0; i < PanelPorts.Count; i++)
		{
			var slot = PanelPorts[i];
			if (!slot.IsUsePort) { continue; }
			if (slot.IsAttached) { continue; }
			if (!IsPortCompatibleWithSlot(port, i)) { continue; }
			return i;
		}
		return -1;
	}

	/// <summary>
	/// Ports that are not ScsPort are accepted without checks.
	/// </summary>
	public override bool CanAcceptPortAtSlot(IScsPort port, int slotIndex)
	{
		if (port is not ScsPort p)
			return true;

		return IsPortCompatibleWithSlot(p, slotIndex);
	}

	/// <summary>
	/// SECOND_VIEW, like any unlisted type, keeps the panel out of the connection service.
	/// </summary>
	public override bool ShowPanelInConnectionSevice
	{
		get
		{
			return CrossPanelType switch
			{
				ScsPanelTypeEnum.SCS_CROSS or ScsPanelTypeEnum.PHONE_CROSS or
					ScsPanelTypeEnum.MAIN_CROSS or ScsPanelTypeEnum.INTERMEDIATE_CROSS => true,
				_ => false,
			};
		}
	}

	public override void AddPortSlave(ScsPort port, ScsPanelPort panelPort)
	{
		Guard.ThrowIf.Argument.IsNull(panelPort, nameof(panelPort));
		Guard.ThrowIf.Argument.IsNull(port, nameof(port));

		// ищем индекс слота
		int slotIndex = PanelPorts.IndexOf(panelPort);
		if (slotIndex == -1) { return; }

		try
		{
			RebuildPortsOnEvents = false;

			// Ранняя фильтрация происходит внутри AddPortToSwitchPanel
			AddPortToSwitchPanel(port);

			// фиксируем СТАБИЛЬНЫЙ индекс слота, а не текущий индекс в Slaves
			port.PanelPortIndex = slotIndex;

			FillPanelPorts();
		}
		finally
		{
			RebuildPortsOnEvents = true;
		}
	}

	/// <summary>
	/// Keeps only the referenced objects in SlaveList that implement IPortSlave.
	/// </summary>
	List<IPortSlave> IPort.Slaves
	{
		get
		{
			List<IPortSlave> result = new();

			foreach (AcadObjectRef acadObjectRef in SlaveList)
			{
				if (acadObjectRef.RefObject is IPortSlave portSlave)
				{
					result.Add(portSlave);
				}
			}

			return result;
		}
	}

	string IPort.GetPortName() => TitleName;

	void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
	{
		// In MANUAL_SORT every add request is ignored, so manually placed slots cannot be
		// disturbed.
		if (AutoSortValue == ScsPanelAutoSortEnum.MANUAL_SORT) { return; }

		try
		{
			RebuildPortsOnEvents = false;

			AddSlaveToMasterPanel(slaveList);

			FillPanelPorts();
		}
		finally
		{
			RebuildPortsOnEvents = true;
		}
	}

	void IPort.Remove(List<IAcadMasterSlaveObject> objList)
	{
		try
		{
			RebuildPortsOnEvents = false;

			DeleteRefences(objList);

			FillPanelPorts();
		}
		finally
		{
			RebuildPortsOnEvents = true;
		}
	}

	ConnectHighlightInfo IPort.GetHighlightInfo()
	{
		var info = new ConnectHighlightInfo();

		// Returns null unless the parent is a ScsShellDistr.
		var shell = ParentObject as ScsShellDistr;
		return shell?.GetHighlightShellInfo(this, info);
	}

	string IPort.OutLabel => TitleName;

	private void AddSlaveToMasterPanel(List<IAcadMasterSlaveObject> slaveList)
	{
		PortPps.Clear();

		// Cancelling the purpose dialog aborts the whole batch, before any slave is processed.
		if (AttachMethod == AttachToPanelType.ATTACH_SELECTABLE)
		{
			using PortPorposeSelectForm form = new(typeof(ScsPortPourposeEnum));
			if (form.ShowDialogOnOwner(Prisarix.CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK) { return; }

			foreach (object obj in form.Result!)
			{
				if (obj is ScsPortPourposeEnum portPourpose)
				{
					PortPps.Add(portPourpose);
				}
			}
		}

		// The work place and port checks are independent. The room, shell, phone cross and group
		// port checks form one else-if chain.
		foreach (IAcadMasterSlaveObject slave in slaveList)
		{
			if (slave is ScsWorkPlace workPlace)
			{
				AddWorkPlaceSlavesToPanel(workPlace);
			}

			if (slave is ScsPort port)
			{
				AddPortToSwitchPanel(port);
			}

			if (slave is RoomContour roomContour)
			{
				AddRoomSlavesToPanel(roomContour);
			}
			else if (slave is ScsShellDistr shell)
			{
				// Локальная магистраль не должна падать в панель как дочерний элемент
				// Нужен диалог выбора конкретного порта магистрали, как с ПТ
				if (!ReferenceEquals(MainAcadNodeOwner, shell))
				{
					AddGroupPortToMaster(shell);
				}
			}
			else if (slave is ScsPhoneCross phoneCross)
			{
				AddGroupPortToMaster(phoneCross);
			}
			else if (slave is ScsGroupPort groupPort)
			{
				base.AddSlave(groupPort);
				OnObjectDirectStructChanged();
			}
		}
	}

	private void AddWorkPlaceSlavesToPanel(ScsWorkPlace workPlace)
	{
		foreach (ScsPort port in workPlace.WpPorts)
		{
			AddPortToSwitchPanel(port);
		}
	}

	/// <summary>
	/// Non-separate panels compare against the panel's own port type: environment type first, then
	/// for UTP the port type string. Separate panels require at least one compatible slot.
	/// </summary>
	private void AddPortToSwitchPanel(ScsPort port)
	{
		// Сначала проверяем совместимость с портами панели
		if (PanelType != PatchPanelType.Separate)
		{
			if (port.PortType.EnvType != PortType.EnvType)
				return;

			if (port.PortType.EnvType == CordTypeEnum.Utp &&
				PortType.PortType != port.PortType.PortType)
				return;
		}
		else
		{
			if (!HasAnyCompatibleSlot(port))
				return;
		}

		// Только после этого проверяем, нужен ли порт по назначению (PortPps)
		if (AttachMethod == AttachToPanelType.ATTACH_SELECTABLE &&
			!PortPps.Contains(port.PortPourpose))
		{
			return;
		}

		// Resetting the index makes FillPanelPorts treat the port as unpinned and give it the
		// first free compatible slot.
		port.PanelPortIndex = -1;
		base.AddSlave(port);
	}

	private void AddRoomSlavesToPanel(RoomContour room)
	{
		// Only ScsWorkPlace objects among the room's area objects are considered.
		foreach (ScsWorkPlace workPlace in room.AreaObjects.OfType<ScsWorkPlace>())
		{
			AddWorkPlaceSlavesToPanel(workPlace);
		}
	}

	private void AddGroupPortToMaster(IAcadObject obj)
	{
		using (TreePropertyPageForm propPage = new())
		{
			propPage.SetFilter(PropertyGrid.RedundantFilter);
			propPage.SetRoot(obj);
			using (Prisarix.CwPlatform.ResolveNotNull<ICursor>().SetCursor(Utils.Cursors.HourGlass))
			{
				propPage.ShowDialogOnOwner(Prisarix.CwPlatform.ResolveNotNull<IDialogStack>());
			}

			// The browsed object is saved whatever the user picks in the dialog.
			obj.Save();

			// These early returns leave the method without raising OnObjectDirectStructChanged.
			// The notification fires only after a group port is added.
			if (propPage.SelectedItem is not ScsGroupPort groupPort) { return; }
			if (groupPort.ParentObject is ScsSwitchPanel panel && 
				PortType.EnvType != panel.PortType.EnvType) { return; }

			base.AddSlave(groupPort);
		}

		OnObjectDirectStructChanged();
	}

	private void DeleteRefences(List<IAcadMasterSlaveObject> slaveList)
	{
		foreach (IAcadMasterSlaveObject slave in slaveList)
		{
			// A shell removes the group ports of every switch panel it contains, not the shell
			// itself.
			if (slave is ScsShellDistr shell)
			{
				DeleteFromPanelGroupPort(shell);
			}

			if (slave is ScsWorkPlace workPlace)
			{
				DeleteWorkPlace(workPlace);
			}

			if (slave is ScsPort port)
			{
				base.RemoveSlave(port);
			}

			if (slave is ScsGroupPort groupPort)
			{
				base.RemoveSlave(groupPort);
			}
		}
	}

	private void DeleteFromPanelGroupPort(ScsShellDistr shell)
	{
		foreach (IScsPanel panel in shell.PanelList)
		{
			if (panel is not ScsSwitchPanel switchPanel) { continue; }

			foreach (ScsGroupPort port in switchPanel.GroupPortList)
			{
				base.RemoveSlave(port);
			}
		}
	}

	private void DeleteWorkPlace(ScsWorkPlace workPlace)
	{
		foreach (ScsPort port in workPlace.WpPorts)
		{
			base.RemoveSlave(port);
		}
	}

	/// <summary>
	/// Trunk panels expose no ports. Otherwise the slots are refilled first, and OverPort is
	/// appended only when it holds ports.
	/// </summary>
	List<IPort> IPortMaster.PortList
	{
		get
		{
			if (IsTrunkPanel) { return new List<IPort>(); }

			FillPanelPorts();

			var ports = new List<IPort>(PanelPorts.ToArray());

			if (OverPort.Ports.Count > 0)
				ports.Add(OverPort);

			return ports;
		}
	}

	bool IPortMaster.IsDictate => false;

	bool IPortMaster.IsPortExpandable => false;
}
