/*
 * Adds an equipment section to the ET model window. When the service is initialized, it registers
 * itself with the ET model service. Each time the Toolbars or Menus property is read, it builds a
 * new toolbar or main menu holding a single marking command. That command numbers the devices of
 * the current net and then marks them. Each read of Tabs creates five new panels: two bus panels,
 * each filtered by its own visibility rule, and a sound calculation panel, a sound notification
 * panel and a voice notification panel. The last two share the notification record service.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.OPS.EtAppAddIn;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Generic;
using EtNode = Prisarix.ObjectLib.WireCommon.EtModel.EtNode;

namespace Prisarix.OPS;

/// <summary>
/// Сервис конфигурирования приложения.
/// </summary>
[Component]
public sealed class EtAppAddInService : CwComponent, IEtAppAddInService
{
	#region Локальные

	private readonly IOpsNumberDeviceService _opsNumberDeviceService;
	private readonly IEtModelService _etModelService;
	private readonly IOpsMarkService _opsMarkService;
	private readonly IOpsNotificationRecordService _opsNotificationRecordService;

	#endregion

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="opsNumberDeviceService">Сервис нумерации объектов.</param>
	/// <param name="opsMarkService">Сервис маркировки.</param>
	public EtAppAddInService(
		[NotNull] IOpsNumberDeviceService opsNumberDeviceService,
		[NotNull] IEtModelService etModelService,
		[NotNull] IOpsMarkService opsMarkService,
		[NotNull] IOpsNotificationRecordService opsNotificationRecordService)
	{
		// The guards reject null dependencies at construction, so later members use the fields
		// without checks.
		Guard.ThrowIf.Argument.IsNull(opsNumberDeviceService, "opsNumberDeviceService");
		Guard.ThrowIf.Argument.IsNull(etModelService, "etModelService");
		Guard.ThrowIf.Argument.IsNull(opsMarkService, "opsMarkService");
		Guard.ThrowIf.Argument.IsNull(opsNotificationRecordService, "opsNotificationRecordService");
		_opsNumberDeviceService = opsNumberDeviceService;
		_etModelService = etModelService;
		_opsMarkService = opsMarkService;
		_opsNotificationRecordService = opsNotificationRecordService;
	}

	public override void Initialize()
	{
		// Registration hands this instance to the ET model service, which then reads Toolbars,
		// Menus and Tabs from it.
		_etModelService.AddEtAppAddIn(this);
	}

	public List<IEtToolbar> Toolbars
	{
		get
		{
			// создаем панель инструментов.
			var opsToolbar = new EtToolbar(LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Оборудование));
			// The toolbar and the main menu are both filled by FillMenu, so they always offer the
			// same commands.
			FillMenu(opsToolbar);
			return
			[
				opsToolbar
			];
		}
	}

	public List<IEtMainMenuItem> Menus
	{
		get
		{
			var opsMenu = new EtMainMenuItem(LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Оборудование));
			FillMenu(opsMenu);
			return
			[
				opsMenu
			];
		}
	}

	private void FillMenu(IEtMenu opsMenu)
	{
		//Узлы в тулбаре ОПС
		//создаем пункт Маркировка мастеров
		var markMasterCmd = opsMenu.AddMenuItem(OpsCoreLocalizationDictionary.ВыполнитьМаркировку.GetLocalizedString());
		markMasterCmd.Image = OpsImages.OpsImages.MarkMasterCommand;
		// The click handler runs MarkMasterCmd against whatever net the ET model service holds at
		// click time.
		markMasterCmd.ClickDelegate = MarkMasterCmd;
	}

	private void MarkMasterCmd(MenuItemClickEventArgs eventArgs)
	{
		var net = _etModelService.Net;
		// Numbering runs before marking, so the mark service works on devices that already have
		// their numbers.
		_opsNumberDeviceService.NumberDevice(net);
		_opsMarkService.ProcessNet(net);
	}

	public List<IEtTab> Tabs
	{
		get
		{
			var tabs = new List<IEtTab>();
			// The first bus panel uses BusPanelVisibilityFilter and keeps its default title.
			var etModelBusPanel = new EtModelBusPanel { VisibilityFilter = BusPanelVisibilityFilter };
			tabs.Add(etModelBusPanel);

			// The second panel is the same bus panel type, limited to power items by
			// PowerVisibilityFilter and titled Питание.
			var etModelSubscribersPanel = new EtModelBusPanel { VisibilityFilter = PowerVisibilityFilter, TitleText = ObjectLibOpsLocalizationDictionary.Питание.GetLocalizedString() };
			tabs.Add(etModelSubscribersPanel);

			var etSoundCalculationPanel = new EtSoundCalculationPanel();
			tabs.Add(etSoundCalculationPanel);

			// The sound and voice notification panels receive the same notification record service
			// instance.
			var etSoundNotificationPanel = new EtSoundNotificationPanel(_opsNotificationRecordService);
			tabs.Add(etSoundNotificationPanel);

			var etVoiceNotificationPanel = new EtVoiceNotificationPanel(_opsNotificationRecordService);
			tabs.Add(etVoiceNotificationPanel);

			return tabs;
		}
	}

	/// <summary>
	/// Фильтр видимости узлов для сети питания.
	/// </summary>
	private bool PowerVisibilityFilter(IItem item)
	{
		// Items that are not ET nodes are always shown.
		var node = item as EtNode;
		if (node == null)
		{
			return true;
		}
		if (node.EtNodeObject is IBusDevice busDevice)
		{
			// A bus device is shown only if it has at least one socket of link type Power.
			return busDevice.GetSocketByType(Db.Enums.OpsLinkTypeEnum.Power).Count > 0;
		}
		// A node whose object is neither a bus device nor a slot socket is shown.
		if (node.EtNodeObject is not IOpsSlotSocket opsSlot)
		{
			return true;
		}
		// A slot socket is shown only when its link type is Power.
		return opsSlot.LinkType == Db.Enums.OpsLinkTypeEnum.Power;
	}

	/// <summary>
	/// Фильтр видимости узлов для панели Шлейфы.
	/// </summary>
	private bool BusPanelVisibilityFilter(IItem item)
	{
		var node = item as EtNode;
		// A missing node or an object that is not a slot socket leads to the null branch, so the
		// item stays visible.
		var opsSlot = node?.EtNodeObject as IOpsSlotSocket;
		if (opsSlot == null)
		{
			return true;
		}
		switch (opsSlot.LinkType)
		{
			// Master, SyncSignal and AuxiliaryPower slots are shown; Power slots and every other
			// link type are hidden.
			case Db.Enums.OpsLinkTypeEnum.Master:
			case Db.Enums.OpsLinkTypeEnum.SyncSignal:
			case Db.Enums.OpsLinkTypeEnum.AuxiliaryPower:
				return true;
			case Db.Enums.OpsLinkTypeEnum.Power:
				return false;
			default:
				return false;
		}
	}

	public void OnShowEtForm()
	{
	}
}
