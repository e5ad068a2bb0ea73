/*
 * Keeps the calculation groups of a project. User-added groups and the lighting and socket groups
 * live in GxlList, which is serialized. Fixed groups with indices 1, 2, 3, 6 and 7 are built in
 * the constructor and kept in separate fields. GetGxGroup resolves an index by searching the list
 * first and then the fixed groups. LightGroup and SocketGroup use that lookup and append a new
 * group to the list only when the index is not found. New user groups take indices from a counter
 * that starts at 20, and CheckMaxGxlIndex raises that counter above every index already in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Gx;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;

namespace Prisarix.Electrica
{
	#region Группы расчетов

	[Serializable()]
	public class GxlContainer:IGxlContainer
	{
		#region Конструкторы

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public GxlContainer()
		{
			// Builds the fixed groups with their categories: 1 lighting (ESN), 2 power (ESP), 3
			// RTM (ESP), 6 compensator (ESP), 7 emergency lighting (ACS). None of them is added to
			// _gxlList.
			_firstGroup = new GxlGroup(1, ElsLocalizationDictionary.ГруппаРасчётаОсветительнойСети.GetLocalizedString()) { GxCategory = ElObjCategory.ESN };
			_secondGroup = new GxlGroup(2, ElsLocalizationDictionary.ГруппаРасчётаСиловойСети.GetLocalizedString()) { GxCategory = ElObjCategory.ESP };
			_rtmGroup = new GxlGroup(3, Calc.Localization.ElectricaCalcLocalizationDictionary.РТМ.GetLocalizedString()) { GxCategory = ElObjCategory.ESP };
			_compensatorGroup = new GxlGroup(CompensatorIndex, Calc.Localization.ElectricaCalcLocalizationDictionary.Комп_РеактивнойМощности.GetLocalizedString()) { GxCategory = ElObjCategory.ESP };
			_repairLightGroup = new GxlGroup(RepairLightIndex, ElsLocalizationDictionary.АварийныеСветильники___.GetLocalizedString()) { GxCategory = ElObjCategory.ACS };
		}

		#endregion


		#region Методы

		/// <summary>
		/// Добавляет группы по умолчанию, если их нет
		/// </summary>
		public void AddDefaultGxlGroups()
		{
			// The caches must be cleared together with the list. If they were not, LightGroup and
			// SocketGroup would return the old objects through ??= and never add them back to the
			// emptied list.
			_gxlList.Clear();
			_lightGroup = null;
			_socketGroup = null;
			_compensatorGroup = null;
			CheckDefaultGxlGroups();
		}

		/// <summary>
		/// Проверяет наличие и добавляет группы по умолчанию, если их нет
		/// </summary>
		public void CheckDefaultGxlGroups()
		{
			// Reading each property forces lazy creation. After a clear, indices 4 and 5 match
			// neither the list nor a fixed group, so fresh lighting and socket groups are appended
			// to the list. The compensator group is rebuilt but stays outside the list.
			_lightGroup = LightGroup;
			_socketGroup = SocketGroup;
			_compensatorGroup = CompensatorGroup;
		}

		public void CheckMaxGxlIndex()
		{
			// Example: list indices 4, 5 and 23 give 24, which lifts a counter of 20 to 24.
			// Indices 4 and 5 alone give 6, so the counter stays at 20. The counter is never
			// lowered.
			int maxIndex = _gxlList.Count > 0 ? _gxlList.Select(gr => gr.Index).Max() + 1 : 0;
			if (maxIndex > _maxIndex)
			{
				_maxIndex = maxIndex;
			}
		}
		#endregion

		#region Свойства

		/// <summary>
		/// Индекс группы расчета освещения
		/// </summary>
		public int LightIndex => 4;

		/// <summary>
		/// Группа расчета освещения
		/// </summary>
		[XmlIgnore]
		public GxlGroup LightGroup
		{
			get
			{
				// The lookup runs only while the cache is null. A group with index 4 that is
				// already in the list, such as one loaded from a file, is reused instead of
				// duplicated.
				return _lightGroup ??= GetGxGroup(LightIndex) switch
				{
					null => NewLightGroup(),
					var lightGroup => lightGroup
				};

				GxlGroup NewLightGroup()
				{
					var lightGroup = new GxlGroup(LightIndex, Sp130LocalizationDictionary.Освещение.GetLocalizedString())
					{ GxCategory = ElObjCategory.ESN };

					// Only a newly created lighting group is appended to the list, which is how it
					// comes to be serialized with GxlList.
					_gxlList.Add(lightGroup);

					return lightGroup;
				}
			}
		}

		/// <summary>
		/// Индекс группы расчета розеточной сети
		/// </summary>
		public int SocketIndex => 5;

		/// <summary>
		/// Группа расчета розеточной сети
		/// </summary>
		[XmlIgnore]
		public GxlGroup SocketGroup
		{
			get
			{
				return _socketGroup ??= GetGxGroup(SocketIndex) switch
				{
					null => NewSocketGroup(),
					var socketGroup => socketGroup
				};

				GxlGroup NewSocketGroup()
				{
					var socketGroup = new GxlGroup(SocketIndex, Sp130LocalizationDictionary.РозеточныеСети.GetLocalizedString())
					{ GxCategory = ElObjCategory.ESP };

					_gxlList.Add(socketGroup);

					return socketGroup;
				}
			}
		}

		/// <summary>
		/// Пользовательская группа расчета освещения
		/// </summary>
		[XmlIgnore]
		public GxlGroup LightUserGroup
		{
			get
			{
				if (_firstGroup == null)
				{
					_firstGroup = new GxlGroup(1, ElsLocalizationDictionary.ГруппаРасчётаОсветительнойСети.GetLocalizedString());
				}
				// The category is forced to ESN on every read, so a group assigned through the
				// setter comes back as ESN whatever category it had.
				_firstGroup.GxCategory = ElObjCategory.ESN;
				return _firstGroup;
			}
			set { _firstGroup = value; }
		}

		/// <summary>
		/// Пользовательская группа расчета силой сети
		/// </summary>
		[XmlIgnore]
		public GxlGroup PowerUserGroup
		{
			get
			{
				if (_secondGroup == null)
				{
					_secondGroup = new GxlGroup(2, ElsLocalizationDictionary.ГруппаРасчётаСиловойСети.GetLocalizedString());
				}
				// Like LightUserGroup, this getter overwrites the category on every read, here
				// with ESP.
				_secondGroup.GxCategory = ElObjCategory.ESP;
				return _secondGroup;
			}
			set { _secondGroup = value; }
		}

		/// <summary>
		/// Группа расчета силой сети (РТМ)
		/// </summary>
		[XmlIgnore]
		public GxlGroup RtmGroup
		{
			get
			{
				if (_rtmGroup == null)
				{
					_rtmGroup = new GxlGroup(3, Calc.Localization.ElectricaCalcLocalizationDictionary.РТМ.GetLocalizedString());
					// Unlike the user groups, RtmGroup sets its category only when it creates the
					// group, so a later change made to the returned object survives.
					_rtmGroup.GxCategory = ElObjCategory.ESP;
				}
				return _rtmGroup;
			}
		}

		/// <summary>
		/// Индекс группы расчета компенсатора
		/// </summary>
		public int CompensatorIndex => 6;


		/// <summary>
		/// Группа расчета компенсатора
		/// </summary>
		[XmlIgnore]
		public GxlGroup CompensatorGroup
		{
			get
			{
				if (_compensatorGroup == null)
				{
					_compensatorGroup = new GxlGroup(CompensatorIndex, Calc.Localization.ElectricaCalcLocalizationDictionary.Комп_РеактивнойМощности.GetLocalizedString());
					_compensatorGroup.GxCategory = ElObjCategory.ESP;
				}
				return _compensatorGroup;
			}
		}

		/// <summary>
		/// Индекс группы расчета аварийного освещения
		/// </summary>
		public int RepairLightIndex => 7;


		/// <summary>
		/// Группа расчета аварийного освещения
		/// </summary>
		[XmlIgnore]
		public GxlGroup RepairLightGroup
		{
			get
			{
				if (_repairLightGroup == null)
				{
					_repairLightGroup = new GxlGroup(RepairLightIndex, ElsLocalizationDictionary.АварийныеСветильники___.GetLocalizedString());
					_repairLightGroup.GxCategory = ElObjCategory.ACS;
				}
				return _repairLightGroup;
			}
		}

		/// <summary>
		/// Пользовательские группы
		/// </summary>
		public GxlGroup AddGxlGroup()
		{
			// The index 1 passed to the constructor is immediately replaced. NewMaxIndex hands out
			// 20, then 21 and so on. Call CheckMaxGxlIndex after replacing GxlList so the counter
			// is lifted above the loaded indices and new groups do not reuse them.
			GxlGroup group = new GxlGroup(1, Calc.Localization.ElectricaCalcLocalizationDictionary.НоваяГруппа.GetLocalizedString()) { Index = NewMaxIndex };
			_gxlList.Add(group);
			return group;
		}

		public void DeleteGxlGroup(GxlGroup gxlGroup)
		{
			// This removes the group from the list only, and it does not consult IsCanDeleteGroup.
			// The cached light and socket fields still point at their groups after a removal.
			_gxlList.Remove(gxlGroup);
		}

		/// <summary>
		/// Получить группу по индексу.
		/// </summary>
		internal GxlGroup GetGxGroup(int gxId)
		{
			// The list is searched before the fixed groups, so a list entry with index 1 or 2 is
			// returned instead of the user group. When the list holds duplicate indices, the first
			// one wins.
			foreach (GxlGroup gxlItem in _gxlList)
			{
				if (gxlItem.Index == gxId)
				{
					return gxlItem;
				}
			}

			// Each check reads a property getter, which can recreate a null fixed group as a side
			// effect. An index that matches nothing, such as 8, falls through to null.
			if (gxId == LightUserGroup.Index)
				return LightUserGroup;

			if (gxId == PowerUserGroup.Index)
				return PowerUserGroup;

			if (gxId == RtmGroup.Index)
				return RtmGroup;

			if (gxId == CompensatorGroup.Index)
				return CompensatorGroup;

			if (gxId == RepairLightGroup.Index)
				return RepairLightGroup;

			return null;
		}


		public bool IsCanDeleteGroup(GxlGroup group)
		{
			// Only indices 4 and 5 are protected. The fixed groups and every user group can be
			// deleted according to this check.
			if (group.Index == LightIndex || group.Index == SocketIndex)
			{
				return false;
			}
			return true;
		}

		public List<GxlGroup> GxlList
		{
			get => _gxlList;
			// Replacing the list resets neither the cached light and socket groups nor the index
			// counter.
			set => _gxlList = value;
		}

		public int NewMaxIndex
		{
			get
			{
				// Returns the current counter and then increments it, so each read hands out a new
				// index: 20, then 21.
				int value = _maxIndex;
				_maxIndex++;

				return value;
			}
			set { _maxIndex = value; }
		}

		#endregion

		private GxlGroup _lightGroup;
		private GxlGroup _socketGroup;
		private GxlGroup _firstGroup;
		private GxlGroup _secondGroup;
		private GxlGroup _rtmGroup;
		private GxlGroup _compensatorGroup;
		private GxlGroup _repairLightGroup;
		private List<GxlGroup> _gxlList = new List<GxlGroup>();
		/// <summary>
		/// The counter starts at 20 so that new user groups get indices above all the built-in ones
		/// (1 to 7).
		/// </summary>
		private int _maxIndex = 20;
	}

	#endregion
}
