namespace Prisarix.SCS {
	using System.Windows.Forms;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Prisarix.Acad;
	using Guard;
	using Prisarix.Data;
	using Prisarix.Data.UI;
	using Prisarix.CAE.Model.BoM;
	using Prisarix.CAE.Model.BoM.Spec;
	using Prisarix.Graphic;
	using Prisarix.ObjectLib.SCS.Db.Localization;
	using Prisarix.ObjectLib.SCS.Db.DbPanels;
	using Prisarix.ObjectLib.SCS.Db.DbPorts;
	using Prisarix.ObjectLib.WireCommon;
	using Prisarix.ObjectLib.WireCommon.Db;
	using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
	using Prisarix.Reflection;
	using Prisarix.Utils;
	using Prisarix.ObjectLib.WireCommon.Db.Localization;
	using Prisarix.Kit.Reflection;
	using Prisarix.ObjectLib.SCS.Db;
	using Prisarix.Extensions;
	using Prisarix.Et;
	using Prisarix.Platform.Platform;
using Prisarix.CAE.Model.Markers;

	/// <summary>
	///  Базовый класс для всех панелей построенных на коммутаторах
	/// </summary>
	[Serializable]
	public abstract  class ScsSwitchPanel : ScsPanel, IScsSwitchPanel, IEtPortEx {
		/// <summary>
		/// версия
		/// </summary>
		public const Int32 Version = 17;

		#region Методы реализованные в потомках



		/// <summary>
		/// Заполнение списка портов панели.
		/// </summary>
		public abstract void FillPanelPorts();
		#endregion Методы реализованные в потомках



		/// <summary>
		/// Объект, соответствующий элементу базы данных
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.BindingToDb)]
		public DbScsSwitchPanel Db {
			get { return DbRef as DbScsSwitchPanel; }
		}



		#region Конструкторы


		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="net"></param>
		/// <param name="container"></param>
		protected ScsSwitchPanel(IAcadNet net, IContainer container) : base(net, container) {
			// The overflow holder is created with the panel so FillPorts can always read its port
			// count.
			UnusedPorts = new List<Int32>();
			OverPort = new ScsPanelOverPort(Net, this);
			}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="net"></param>
		protected ScsSwitchPanel(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>()) { }


		#endregion Конструкторы



		/// <summary>
		/// Получить тип порта, устанавливаемого на панель
		/// </summary>
		public virtual ScsPortType PortType {
			// The setter ignores the value; the type always comes from the catalogue entry.
			get { return Db.PortTypeSafe; }
			set { }
		}

		/// <summary>
		/// Метод присоединения к панели
		/// </summary>
		[UgoProperty]
		[Reflection.Property(Text = ObjectLibScsLocalizationDictionary.ПодключениеОбъектов_, Category = WireCommonLocalizationDictionary.Connection, ReadOnly = false)]
		[PropertyOrder(200)]
		[DynamicPropertyFilter(typeof(ObjectLib.SCS.Db.DbPanels.PropertyVisible.PropertyVisible.IsShowPortOwnerPrps))]
		public AttachToPanelType AttachMethod {
			get { return _attachMethod; }
			set { _attachMethod = value; }
		}



		/// <summary>
		/// Свойство: показывать ли настовку крепления портов
		/// </summary>
		[Reflection.Property(Visible = false)]
		public Boolean IsShowPortOwnerPrps {
			get { return Db.IsShowPortOwnerPrps; }
			set { }
		}

		/// <summary>
		/// Список всех портов для данной панели
		/// </summary>
		public List<ScsPort> PortList {
			get {
				return SlaveList.
					Select(objRef => objRef.RefObject).OfType<ScsPort>().
					ToList();
				}
			}

		/// <summary>
		/// Добавить порт без ребилда панелей
		/// </summary>
		/// <param name="port"></param>
		public virtual void AddPortWithoutRebuild(IScsPort port) {
			try {
				// Suppressing rebuild while adding means the caller must refill the ports itself
				// once all ports are added.
				RebuildPortsOnEvents = false;
				AddSlave((IAcadMasterSlaveObject)port);
				} finally {
				RebuildPortsOnEvents = true;
				}
			}

		/// <summary>
		/// Получить все свои порты
		/// </summary>
		public virtual List<ScsGroupPort> OwnPortList {
			get { return GetChildren<ScsGroupPort>(); }
			}

		/// <summary>
		/// Получить подключенные к данной панели групповые
		/// </summary>
		public virtual List<ScsGroupPort> GroupPortList {
			get {
				return SlaveList.Select(objRef => objRef.RefObject).OfType<ScsGroupPort>().ToList();
				}
			}

		/// <summary>
		/// Получить кабели, подключенные к панели
		/// </summary>
		public List<ScsPanelToPanelLine> PanelToPanelLines {
			get { return _panelToPanelLines; }
			set { _panelToPanelLines = value; }
		}

		/// <summary>
		///Возвращает объекты, явно включаемые в ДОИ. Не ссылки на эти объекты. Например панели. Из которых в спецификации расчитаются определённые объекты
		/// </summary>
		public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) {
			List<IDbSpecificationObject> objs = base.GetChildReportObjects(specFiltersInfo);
			ScsGroupPort[] ownPorts = OwnPortList.ToArray();
			// Markers are copied from the panel only when the port has none, so the ports appear
			// in the report with the panel's markers by default.
			ownPorts.ForEach(p => p.CopyMarkersFromObjectIfEmpty(this));
			objs.AddRange(ownPorts.Where(specFiltersInfo.ShowObject));
			return objs;
			}

		/// <summary>
		/// Получить список всех портов на панели
		/// </summary>
		public virtual List<ScsPanelPort> PanelPorts {
			get { return _panelPorts; }
			set { _panelPorts = value; }
		}

		/// <summary>
		/// Получить округленные порты
		/// </summary>
		protected ScsPanelOverPort OverPort {
			get { return _overPort; }
			set { _overPort = value; }
			}

		bool IEtPortEx.IsShowSlaves {
			get { return IsTrunkPanel; }
			}

		/// <summary>
		/// Является ли панель транковой
		/// </summary>
		public virtual Boolean IsTrunkPanel {
			get {
				// A panel counts as trunk if it has either its own group ports or attached ones;
				// this also decides whether slaves are shown.
				if (OwnPortList.Count > 0) {
					return true;
					}
				if (GroupPortList.Count > 0) {
					return true;
					}
				return false;
				}
			}

		/// <summary>
		/// Предполагает использования порта или нет
		/// </summary>
		/// <param name="panelPort"></param>
		/// <param name="isUsePort"></param>
		public void UsePort(ScsPanelPort panelPort, Boolean isUsePort) {
			Guard.ThrowIf.Argument.IsNull(panelPort, "panelPort");
			// UnusedPorts stores slot indexes, not port objects, so it relies on PanelPorts
			// keeping the same order between calls.
			Int32 index = PanelPorts.IndexOf(panelPort);
			if (index == -1) {
				return;
				}
			// Nothing changes and nothing is saved when the slot is already in the requested
			// state, which avoids a needless refill.
			Int32 unsedPortNumber = UnusedPorts.IndexOf(index);
			if (isUsePort) {
				if (unsedPortNumber != -1) {
					UnusedPorts.RemoveAt(unsedPortNumber);
					SaveMe();
					try {
						// Events are suppressed during the refill so slave notifications raised by
						// it do not start a second nested refill; finally restores the flag even
						// if filling throws.
						RebuildPortsOnEvents = false;
						FillPanelPorts();
						} finally {
						RebuildPortsOnEvents = true;
						}
					}
				} else {
				if (unsedPortNumber == -1) {
					UnusedPorts.Add(index);
					SaveMe();
					try {
						RebuildPortsOnEvents = false;
						FillPanelPorts();
						} finally {
						RebuildPortsOnEvents = true;
						}
					}
				}
			}

		/// <summary>
		/// Порты, данные у которых не использыются
		/// </summary>
		[UgoProperty]
		public List<Int32> UnusedPorts { get; set; }

		#region Реализация IScsSwitchPanel
		/// <summary>
		/// Заполнение панели
		/// </summary>
		internal void FillPorts() {
			// First every slot is cleared, then ports with a saved slot are placed, then the rest
			// fill free slots in order; placing fixed ports first keeps them from being taken by
			// ports without a slot.
			List<ScsPanelPort> myPorts = PanelPorts;
			// Сброс всех панельных портов
			foreach (ScsPanelPort pp in myPorts) {
				pp.IsAttached = false;
				pp.AttachedPort = null;
				}
			// Заполнение портов
			Int32 lastPanelPort = myPorts.Count;
			List<ScsPort> portList = PortList;
			List<ScsPort> unused = new List<ScsPort>();
			//Распределение портов с заданным слотом по слотам
			foreach (ScsPort port in portList) {
				//Если этот порт можно оставить по слоту
				if (port.PanelPortIndex >= 0) {
					//если не хватает слотов, порт переносится на первый свободный слот
					if (port.PanelPortIndex >= myPorts.Count) {
						// A saved slot beyond the panel's slot count is dropped and persisted, so
						// the port joins the free placement pass below and keeps that state later.
						port.PanelPortIndex = -1;
						port.SaveMe();
						} else {
						//Основной слот, прикрепляется порт
						ScsPanelPort pp = myPorts[port.PanelPortIndex];
						pp.IsAttached = true;
						pp.AttachedPort = port;
						// A port needing more inlet cords than the panel port type takes two
						// adjacent slots; on the last slot the second half is simply not taken.
						if (PortType.InletCordCount < port.PortType.InletCordCount && port.PanelPortIndex + 1 < myPorts.Count) {
							ScsPanelPort ppnext = myPorts[port.PanelPortIndex + 1];
							ppnext.IsAttached = true;
							ppnext.AttachedPort = port;
							}
						}
					}
				}
			// The cursor only moves forward, so each slot is handed out at most once in this pass;
			// for example with 24 slots the 25th unplaced port goes to the overflow list.
			Int32 curPanelPort = 0;
			//Распределение портов по слотам
			foreach (ScsPort port in portList) {
				if (port.PanelPortIndex < 0) {
					if (curPanelPort >= lastPanelPort) {
						//Портов в панели не хватат, переходим на следующую панель
						unused.Add(port);
						} else {
						//Слот, прикрепляется порт
						ScsPanelPort pp = GetNextPort(myPorts, ref curPanelPort);
						// GetNextPort can run past the end while skipping unused or attached
						// slots, so a null here also sends the port to overflow.
						if (pp == null) {
							unused.Add(port);
							} else {
							pp.IsAttached = true;
							pp.AttachedPort = port;
							if (PortType.InletCordCount < port.PortType.InletCordCount) {
								// The second slot for a wide port is the next free usable one, not
								// necessarily the adjacent index; if none is left, the port keeps
								// only one slot.
								ScsPanelPort ppnext = GetNextPort(myPorts, ref curPanelPort);
								if (ppnext != null) {
									ppnext.IsAttached = true;
									ppnext.AttachedPort = port;
									}
								}
							}
						}
					}
				}
			// The overflow counts are compared before and after so the append or remove event
			// fires only when overflow starts or ends, not on every refill.
			Int32 oldOverPortsCount = OverPort.Ports.Count;
			OverPort.SetOverPoprts(unused);
			Int32 newOverPortsCount = OverPort.Ports.Count;
			if ((oldOverPortsCount == 0) && (newOverPortsCount > 0)) {
				OnAppendPortEvent(OverPort);
				}
			if ((oldOverPortsCount > 0) && (newOverPortsCount == 0)) {
				OnRemovePortEvent(OverPort);
				}
			}

		/// <summary>
		/// Вызывается при подключении кабеля
		/// </summary>
		protected override void SlaveAppended() {
			base.SlaveAppended();
			if (RebuildPortsOnEvents) {
				FillPanelPorts();
				}
			}

		/// <summary>
		/// Вызывается при отключении кабеля
		/// </summary>
		protected override void SlaveRemoved() {
			base.SlaveRemoved();
			if (RebuildPortsOnEvents) {
				FillPanelPorts();
				}
			}

		/// <summary>
		/// Перестраивать ли порты при подключении, добавлении и удалении слейвов
		/// </summary>
		public Boolean RebuildPortsOnEvents {
			get { return _rebuildPortsOnEvents; }
			set { _rebuildPortsOnEvents = value; }
			}

		#endregion Реализация IScsSwitchPanel



		/// <summary>
		/// Число слотов
		/// </summary>
		public virtual Int32 InletCount {
			// Returns zero when no catalogue entry is loaded, so callers never see a null
			// reference here.
			get { return Db?.SlotsCount ?? 0; }
			}

		/// <summary>
		/// Удаляет всех slave
		/// </summary>
		public override void RemoveAll() {
			// Ports are refilled unconditionally after removal, even when rebuild on events is
			// switched off.
			base.RemoveAll();
			FillPanelPorts();
			}

		#region Поля
		private List<ScsPanelToPanelLine> _panelToPanelLines = new List<ScsPanelToPanelLine>();
		/// <summary>
		/// список портов у панели
		/// </summary>
		private List<ScsPanelPort> _panelPorts = new List<ScsPanelPort>();
		private Boolean _rebuildPortsOnEvents = true;
		/// <summary>
		/// Значение параметра <see cref="AttachMethod"/>
		/// </summary>
		private AttachToPanelType _attachMethod;
		/// <summary>
		/// Округленные порты
		/// </summary>
		private ScsPanelOverPort _overPort;

		#endregion Поля



		#region Методы, private, protected, internal

		/// <summary>
		/// Получить следующий порт для вставки патчкордов
		/// </summary>
		/// <param name="myPorts">список портов панели</param>
		/// <param name="curPanelPort">текущая позиция</param>
		/// <returns>следующий порт или null, если места не хватает</returns>
		protected ScsPanelPort GetNextPort(List<ScsPanelPort> myPorts, ref Int32 curPanelPort) {
			// The cursor is advanced past every inspected slot, including skipped ones, so the
			// caller never re-examines them.
			while (curPanelPort < myPorts.Count) {
				ScsPanelPort port = myPorts[curPanelPort++];
				if (port.IsUsePort && !port.IsAttached) {
					return port;
					}
				}
			return null;
			}
		#endregion Методы, private, protected, internal

		#region Методы, public
		
		/// <summary>
		/// Список типов поротов для данной панели
		/// </summary>
		/// <returns></returns>
		public virtual List<String> PanelPortTypes() {
			return new List<String>();
			}
		/// <summary>
		/// Найти панельный порт для порта
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		public ScsPanelPort GetPanelPortForPort(ScsPort port) {
			return PanelPorts.FirstOrDefault(panelPort => panelPort.AttachedPort == port);
			}

		/// <summary>
		/// Делает проверку на корректность соотвествия свойств порта и данного порта слоту панели.
		/// </summary>
		/// <param name="panelPort">Панельный порт, в которые вставляется порт</param>
		/// <param name="port">Вставялемый порт</param>
		public virtual void AddPortSlave(ScsPort port, ScsPanelPort panelPort) {
			Guard.ThrowIf.Argument.IsNull(panelPort, "panelPort");
			Guard.ThrowIf.Argument.IsNull(port, "port");
			}



		/// <summary>
		/// Очистить у портов панели линии панелей
		/// </summary>
		public void ClearPanelToPanelLines() {
			foreach (ScsPanelPort panelPort in PanelPorts) {
				panelPort.PanelToPanelLines.Clear();
				}
			}



		/// <summary>
		/// Проверяет, может ли панель принять кабель в определённый слот.
		/// </summary>
		/// <param name="port">Кабель.</param>
		/// <param name="slotIndex">Индекс слота.</param>
		/// <returns>True - может, false - нет.</returns>
		public virtual Boolean CanAcceptPortAtSlot(IScsPort port, Int32 slotIndex) {
			return true;
			}

		#endregion Методы, public
		}
	}
