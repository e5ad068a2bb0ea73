/*
 * Models a switchboard section as a master port. It attaches section slaves from connected
 * objects, gathers the phase threads its feeder needs, supplies building, floor and room marking
 * fields, and reports highlight sets for the connection view. Slaves are attached through
 * GetSectionSlaveFromObj, which opens a selection dialog when a chosen object holds several
 * sub-feeders. Required phase threads are computed once and cached in PhaseThreads until
 * ClearPhaseThreads resets the cache.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using static Prisarix.CAE.Module.PropertyGrid;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using PropGridFilter = Prisarix.CAE.Module.PropertyGrid;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Секция щита
    /// </summary>
    [UgoType(3011, Text = WireCommonLocalizationDictionary.SectionOut, Version = Version)]
    public sealed class ElSwitchSection : AcadData, IFiderObject, IWireThreadObject, IPortSlaveOwner, ICableSupplyObject, IBuildingInfoMark, ISectionPort
    {
		/// <summary>
		/// Провайдер секций щита для маркировки по помещению и этажу
		/// </summary>
		public sealed class SwitchSectionMarkObjectProvider : IBuildingMarkObjectProvider
		{
			/// <summary>
			/// Returns the ElSwitchSection children of the area node so they can receive building
			/// marks; an area object that is not an AcadNode yields an empty list.
			/// </summary>
			List<IBuildingInfoMark> IBuildingMarkObjectProvider.GetMarkObjects(IAreaObject areaObject)
			{
				return areaObject is not AcadNode areaNode
					? Enumerable.Empty<IBuildingInfoMark>().ToList()
					: areaNode.GetChildren<ElSwitchSection>().Cast<IBuildingInfoMark>().ToList();
			}
		}

		/// <summary>
		/// Backing field for FloorObj; the setter casts the value to ScsFloorContour, so assigning
		/// any other floor contour type throws InvalidCastException, while null passes through.
		/// </summary>
		private ScsFloorContour _floorObj;

        #region public~

		/// <summary>
		/// Версия
		/// </summary>
		public const int Version = 6;

		/// <summary>
		/// Выводить ли объект на чертеж?
		/// </summary>
		[Reflection.Property(Text = PlatformLocalizationDictionary.DoMarking, Category = PlatformLocalizationDictionary.Main)]
		[Reflection.PropertyOrder(110)]
		[UgoProperty]
		public bool IsDoMarking { get; set; } = true;

		/// <summary>
		/// Номер объекта в проекте
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.Number)]
		public string NumberInProjectMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для здания
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.BuildingMarkName)]
		public string BuildingMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для этажа
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.FloorMarkName)]
		public string FloorMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для комнаты
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.RoomMarkName)]
		public string RoomMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для нумерации в здании
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.NumberInBuildingMarkName)]
		public string NumberInBuildingMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для нумерации на этаже
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.NumberInFloorMarkName)]
		public string NumberInFloorMark { get; set; } = string.Empty;

		/// <summary>
		/// Маркер для нумерации в комнате
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.NumberInRoomMarkName)]
		public string NumberInRoomMark { get; set; } = string.Empty;
		
		/// <summary>
		/// Конструктор класса
		/// </summary>
		public ElSwitchSection(IAcadNet net) : base(net)
		{
			// Initial title only; setting Label later overwrites TitleName.
			TitleName = WireCommonLocalizationDictionary.ShellExitSpur.GetLocalizedString();
			IsMaster = true;
        }

        #endregion

        #region Реализация IAcadObject

		/// <summary>
		/// Картинка для отображения вершины
		/// </summary>
		/// <remarks>является перегрузкой, в связи с особенностью реализации работой приложения,
		/// сохранять образы объектов. Что позволяет перегружать образ в ходе работы программы
		/// </remarks>
		public static Enum AppImage { get; set; }

		/// <summary>
		/// Картинка для объекта класса
		/// </summary>
		public override Enum Image => AppImage ?? Images.ELSwitchExit;

		/// <summary>
		/// Defaults to "-"; the setter mirrors every value into TitleName.
		/// </summary>
		private string _label = "-";
		/// <summary>
		/// Наименование
		/// </summary>
		[Reflection.PropertyOrder(100)]
		[UgoProperty]
		[Reflection.Property(Text = PlatformLocalizationDictionary.TitleName, Category = PlatformLocalizationDictionary.Main)]
		[SpecField(Text = PlatformLocalizationDictionary.TitleName)]
		public string Label
		{
			get => _label;
			set
			{
				_label = value;
				// Keeps TitleName in step with Label, because GetPortName, OutLabel and the slave
				// title seen by connected ElSectionSlave objects all read TitleName.
				TitleName = value;
			}
		}
		#endregion

		#region ICaeFiders
		/// <summary>
		/// Маркировка
		/// </summary>
		public string Marking { get => Label; set => Label = value; }

		/// <summary>
		/// Комментарий
		/// </summary>
		public string Comment { get; set; }

		/// <summary>
        /// Индекс присоединения в секции
        /// </summary>
        [UgoProperty]
        public int SectionIndex { get; set; }
		
		/// <summary>
		/// Получить присоединение
		/// </summary>
		public ICaeFider GetFider()
		{
			// A parent that is itself a feeder object answers first. Otherwise the result is the
			// CaeFider master of this section's ElFiderSlave child, or null when there is no such
			// child or its master is of another type.
			if (ParentObject is IFiderObject fiderObject)
			{
				return fiderObject.GetFider();
			}
			return (GetChild<ElFiderSlave>()?.Master as CaeFider);
		}
		#endregion
		
		#region Реализация ICableSupplyObject
		/// <summary>
		/// Режим прокладки кабелей в РУ
		/// </summary>
		public ElSwitchCableSupplyMode SwitchCableSupplyMode => ElSwitchCableSupplyMode.SingleCable;
		#endregion

		#region Реализация IWireThreadObject
		/// <summary>
		/// Cache for RequiredPhaseThreads; null means not yet computed.
		/// </summary>
		List<ElPhaseThread> PhaseThreads { get; set; }

		void IWireThreadObject.ClearPhaseThreads() => PhaseThreads = null;

		List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
		{
			get
			{
				if (PhaseThreads != null)
				{
					return PhaseThreads;
				}

				var result = new List<ElPhaseThread>();
				var fiderSlave = GetChild<ElFiderSlave>();
				// Without an ElFiderSlave child whose master is a CaeFider, an empty list is
				// returned and not cached, so the next call recomputes it.
				if (fiderSlave is not { Master: CaeFider fider } ) return result;
				var threadLabels = new HashSet<ThreadLabel>();
				
				// For each child section, it looks at every slave connected to it and reads the
				// required threads of that slave's parent. It keeps only the threads whose
				// SourceId is that child section.
				foreach (var sw in GetChildren<ElSwitchSection>())
				{
					foreach (var outCaeSlave in ((IPort)sw).Slaves)
					{
						if (((IAcadObject)outCaeSlave).ParentObject is not IWireThreadObject threadObj)
						{
							continue;
						}

						foreach (var te in threadObj.RequiredPhaseThreads)
						{
							if (sw.AcId != te.SourceId) continue;
							// A thread is skipped when its phase id maps to no ThreadLabel, when
							// it is already collected, or when the supply mode rejects it; in
							// SingleCable mode only A, B and C pass.
							if (!ThreadLabel.TryGetThread(te.Phase.Id, out var tLab) || threadLabels.Contains(tLab)
							    || !IsValidThreadForCableSupplySchema(tLab))
							{
								continue;
							}

							threadLabels.Add(tLab);
						}
					}
				}

				// Adds the feeder's own phase unless it is None, so that phase appears even when
				// no child slave requested it.
				if (fider.PhaseVal != ElPhaseEnum.None)
				{
					var fTl = ThreadTypeConverter.GetThreadType(fider.PhaseVal);
					if (!threadLabels.Contains(fTl))
					{
						threadLabels.Add(fTl);
					}
				}
				var tLabels = threadLabels.ToList();
				// Sorting gives a fixed order that does not depend on HashSet enumeration order.
				tLabels.Sort();
				foreach (var tLabel in tLabels)
				{
					// Every resulting thread takes the feeder's AcId as its source, not this
					// section's; the second argument stays at its default.
					result.Add(new ElPhaseThread(fider.AcId, default, tLabel));
				}

				PhaseThreads = result;
				return result;
			}
		}

		/// <summary>
		/// Thread labels accepted when the supply mode is SingleCable.
		/// </summary>
		private static readonly HashSet<ThreadLabel> _validThreadsLabelsForThreadCableSupplyMode = [
			ThreadLabel.A,
			ThreadLabel.B,
			ThreadLabel.C
		];

        private bool IsValidThreadForCableSupplySchema(ThreadLabel tLabel)
        {
            switch (SwitchCableSupplyMode)
            {
                case ElSwitchCableSupplyMode.SingleCable:
                    return _validThreadsLabelsForThreadCableSupplyMode.Contains(tLabel);
                case ElSwitchCableSupplyMode.SepareteCables:
                    return true;
                default:
                    // Any mode other than the two handled throws; SwitchCableSupplyMode here
                    // always returns SingleCable.
                    throw new ArgumentOutOfRangeException();
            }
        }
		#endregion

		#region IPortSlaveOwner

		/// <summary>
		/// For a section titled "L1" under a parent titled "Board1", this yields "Board1 : L1";
		/// with no parent the left side is empty.
		/// </summary>
		string IPortSlaveOwner.PortSlaveTitle => $"{ParentObject?.TitleName} : {TitleName}";

		/// <summary>
		/// Empty when there is no parent or the parent has no database reference.
		/// </summary>
		string IPortSlaveOwner.DbName => ParentObject?.RefToDb == null ? string.Empty : ParentObject.RefToDb.DbName;

        Enum IPortSlaveOwner.Image => Image;

		#endregion

		#region Реализация ICableSupplyObject

		bool ICableSupplyObject.IsSingleOut => true;

		bool ICableSupplyObject.IsSingleSlave => true;

		List<ScsCableOut> ICableSupplyObject.CabelOuts => GetChildren<ScsCableOut>();

		List<ScsCableSlave> ICableSupplyObject.CabelSlaves => GetChildren<ScsCableSlave>();

		/// <summary>
		/// Является ли объект главным
		/// </summary>
		public bool IsTrainMaster => true;

		/// <summary>
		/// Возвращает объект, в котором нужно выбрать кабель
		/// </summary>
		public IAcadObject GetCabelInDevice(GlobalId cabelId)
		{
			// Returns this section for any cable id.
			return this;
		}
		#endregion

        #region IBuildingInfoMark

		IRoomContour IBuildingInfoMark.RoomObj { get; set; }

		IBuildingModelFloorContour IBuildingInfoMark.FloorObj
		{
			get => _floorObj;
			set => _floorObj = (ScsFloorContour)value;
		}

		/// <summary>
		/// Получить номер комнаты для заполнения поля в спецификации
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.NumberInRoomMarkRomeName)]
		public string NumberInRoomMarkRome
		{
			get
			{
				// An empty room number shows "-". A numeric one such as "14" becomes "XIV", and
				// any other text is returned unchanged.
				if (string.IsNullOrEmpty(NumberInRoomMark))
				{
					return "-";
				}
				if (int.TryParse(NumberInRoomMark, out var arabicNumber))
				{
					return ConvertArabicNumbersToRome(arabicNumber);
				}

				return NumberInRoomMark;
			}
		}

		/// <summary>
		///  Перевод арабских чисел в римские
		/// </summary>
		public static string ConvertArabicNumbersToRome(int number)
		{
			// Paired tables in ascending value order; the same index gives a value and its
			// numeral.
			var arab = new[] { 1, 4, 5, 9, 10, 40, 50, 90, 100, 400, 500, 900, 1000 };
			var roman = new[] { "I", "IV", "V", "IX", "X", "XL", "L", "XC", "C", "CD", "D", "CM", "M" };
			// The index starts at the largest value and only moves down, since the remainder never
			// grows. For 14, the index drops to 10 to give "X", then to 4 to give "IV", so the
			// result is "XIV". An input of zero returns an empty string.
			var i = arab.Length - 1;
			var result = string.Empty;
			while (number != 0)
			{
				while (arab[i] > number)
				{
					i--;
				}

				result += roman[i];
				number -= arab[i];
			}
			return result;
		}
		#endregion 

		#region Реализация IPort

		/// <summary>
		/// Builds a new list on each call, keeping only slave references whose object is an
		/// ElSectionSlave.
		/// </summary>
		List<IPortSlave> IPort.Slaves
		{
			get
			{
				var result = new List<IPortSlave>();
				foreach (var slaveRef in SlaveList)
				{
					if (slaveRef.RefObject is ElSectionSlave slave)
					{
						ISectionSlave pSlave = slave;
						result.Add(pSlave);
					}
				}
				return result;
			}
		}

		string IPort.GetPortName()
		{
			return TitleName;
		}

		void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{
			AddSlavesToSwitchSec(slaveList);
		}

		void IPort.Remove(List<IAcadMasterSlaveObject> objList)
		{
			RemoveFromSwitchSection(objList);
		}

		ConnectHighlightInfo IPort.GetHighlightInfo()
		{
			return HighlightInfoSwitchSec();
		}

		string IPort.OutLabel => TitleName;

		/// <summary>
		/// Идентификатор мастер-обекта для кабеля
		/// </summary>
		public GlobalId MasterCableId => ParentObject?.GetChild<ScsCableSlave>()?.Master is { } masterCable
			? masterCable.AcId : default;
		#endregion

		#region private region

		private void AddSlavesToSwitchSec(List<IAcadMasterSlaveObject> portSlaveList)
		{
			foreach (var iObj in portSlaveList)
			{
				// Objects whose MainOwner equals this section's own are skipped, so nothing from
				// the same owning object gets attached.
				if (iObj.MainOwner == MainOwner)
				{
					continue;
				}

				var slave = GetSectionSlaveFromObj(iObj);
				if (slave != null)
				{
					AddSlave(slave);
				}
			}
		}

		private ElSectionSlave GetSectionSlaveFromObj(IAcadObject acadObj)
		{
			if (acadObj is null)
			{
				return null;
			}

			// For an object with sub-feeders, none gives null and exactly one is resolved
			// recursively like a plain object. Several open a tree dialog where the user picks
			// one.
			if (acadObj is ICaeSubFiderObjects caeObj) //выбрали "Выполения"
			{
				var subFiders = GetSubFiders(caeObj); //присоединения в выполении
				if (subFiders.Count <= 0)
				{
					return null;
				}

				if (subFiders.Count == 1) //одно присоединение
				{
					var acadObj2Sec = subFiders[0]; //подключается, как обычно 
					return (acadObj2Sec == null) ? null : GetSectionSlaveFromObj(acadObj2Sec);
				}

				if (subFiders.Count > 1)
				{
					using (var f = new TreePropertyPageForm())
					{
						f.SetFilter(PropGridFilter.RedundantFilter);
						f.SetRoot(caeObj);
						f.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
						// The source object is saved after the dialog closes, before the selection
						// is checked, so the save happens even when nothing usable is picked.
						acadObj.Save();
						if (!(f.SelectedItem is IFiderObject fider)) return null;
						// Choosing a CaeFider yields null, so only lower-level feeder objects
						// resolve to a section slave.
						if (fider is CaeFider) return null; //если присоединение высоковольтное, то группа не нужна
						return GetSectionSlaveFromObj(fider);
					}
				}

				return null;
			}

			// A plain object contributes its own ElSectionSlave child, or null if it has none.
			return acadObj.GetChild<ElSectionSlave>();
		}

		private List<IFiderObject> GetSubFiders(ICaeSubFiderObjects obj)
		{
			// Returns the existing feeder list when it is non-empty. A consumer-section object
			// with no feeders gets its section created first, and the list is then read again.
			var subFiders = obj.FiderObjects;
			if (subFiders.Count > 0)
			{
				return subFiders;
			}

			if (obj is not ICaeConsumerSectionObject) return subFiders;
			CaeConsumerSectionCreator.CreateConsumerSectionSafe(obj);
			return obj.FiderObjects;
		}

		private void RemoveFromSwitchSection(List<IAcadMasterSlaveObject> portSlaveList)
		{
			foreach (var iObj in portSlaveList)
			{
				var acadObj = iObj;
				// Resolves the slave the same way as when adding; if that gives null but the
				// object is itself an ElSectionSlave, that slave is removed directly.
				var slave = GetSectionSlaveFromObj(acadObj);
				if (slave != null)
				{
					RemoveSlave(slave);
				}
				else
				{
					if (acadObj is ElSectionSlave secSlave)
					{
						RemoveSlave(secSlave);
					}
				}
			}
		}

		private ConnectHighlightInfo HighlightInfoSwitchSec()
		{
			var ci = new ConnectHighlightInfo();
			// This section's owner is yellow, the owners of its own slaves are green, and the
			// owners of slaves on sibling sections under the same parent are yellow-green.
			ci.YellowObjects.Add(MainOwner.AcId);
			foreach (var o in SlaveList)
			{
				ci.GreenObjects.Add(o.RefObject.MainOwner.AcId);
			}

			foreach (var sw in ParentObject.ContentList.OfType<ElSwitchSection>())
			{
				if (sw == this)
					continue;
				foreach (var s in sw.SlaveList)
				{
					ci.YellowGreenObjects.Add(s.RefObject.MainOwner.AcId);
				}
			}
			return ci;
		}
		#endregion
    }
}
