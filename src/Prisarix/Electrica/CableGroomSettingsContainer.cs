/*
 * Exposes cable grooming settings as ordered, localized, editable properties that hold no values
 * of their own. Each accessor reads or writes the shared GroomingSettingsStorage.Instance, in most
 * cases through the entry for one canal type (GUTTER, Trough or TUBE). Every instance of this
 * class therefore shows and changes the same settings. SetDefaultValues pushes its defaults into
 * that storage through the same setters. GroomingType alone writes to all three canal types while
 * reading back only the GUTTER entry.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Reflection;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;
using Prisarix.Electrica.Calc.Localization;
using static Prisarix.Electrica.Calc.ProjectSettings.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Electrica.Calc.ProjectSettings.PropertyVisible;

namespace Prisarix.Electrica
{
	/// <summary>
	/// The class declares no instance fields, so a serialized instance carries none of these
	/// settings; they stay in the storage singleton.
	/// </summary>
	[Serializable]
	public class CableGroomSettingsContainer : ICableGroomSettingsContainer
	{
		/// <summary>
		/// Resets the shared storage rather than this object, so every other container and any code
		/// reading the storage sees the defaults afterwards.
		/// </summary>
		public void SetDefaultValues()
		{
			// Each fill limit goes to a different canal type entry: this one to GUTTER, the next
			// to Trough, the third to TUBE.
			MaxCanalFill = 85;
			MaxGutterFill = 85;
			MaxTubeFill = 85;

			// Boxes start with restriction None while tubes start restricted by Number; both
			// counts are still written as 1.
			RestrictCablesTypeCable = ScsRestrictionCablesInCanalEnum.None;
			RestrictCablesTypeTube = ScsRestrictionCablesInCanalEnum.Number;
			RestrictCablesCountCable = 1;
			RestrictCablesCountTube = 1;

			// Going through the setter stores Groom3D in the GUTTER, TUBE and Trough entries at
			// once.
			GroomingType = GroomingMethodEnum.Groom3D;
		}

		/// <summary>
		/// Режим трассировкияя
		/// </summary>
		[PropertyOrder(1)]
		[Property(
			Text = WireCommonLocalizationDictionary.Режим_трассировки,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public GroomingMethodEnum GroomingType
		{
			get
			{
				// Only the GUTTER entry is read, so a change made directly to the TUBE or Trough
				// entry in the storage is not reflected here.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).GroomingMethod;
			}
			set
			{
				// Writes the same method to all three canal types, which keeps them equal as long
				// as they are changed only through this property.
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).GroomingMethod = value;
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).GroomingMethod = value;
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Trough).GroomingMethod = value;
			}
		}

		/// <summary>
		/// Режим трассировки плоских кабелей
		/// </summary>
		[PropertyOrder(2)]
		[Property(
			Text = WireCommonLocalizationDictionary.Режим_трассировки_плоских_кабелей,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public CableGroupingTypeEnum CableGroupingType
		{
			get
			{
				// This value is not kept per canal type; the flat cable mode is a single value on
				// the storage itself.
				return GroomingSettingsStorage.Instance.CableGroupingType;
			}
			set
			{
				GroomingSettingsStorage.Instance.CableGroupingType = value;
			}
		}

		/// <summary>
		/// Максимально допустимое заполнение каналов - коробов
		/// </summary>
		[PropertyOrder(302)]
		[Property(Text = ElectricaCalcLocalizationDictionary.Короба__,
					Category = ElectricaCalcLocalizationDictionary.МаксимальноДопустимоеЗаполнение)]
		public double MaxCanalFill
		{
			get
			{
				// Backed by the GUTTER entry, while MaxGutterFill below is backed by Trough.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).MaxFill;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).MaxFill = value;
			}
		}

		/// <summary>
		/// Максимально допустимое заполнение каналов - лотков
		/// </summary>
		[PropertyOrder(301)]
		[Property(Text = ElectricaCalcLocalizationDictionary.Лотки__,
					Category = ElectricaCalcLocalizationDictionary.МаксимальноДопустимоеЗаполнение)]
		public double MaxGutterFill
		{
			get
			{
				// Backed by the Trough entry; PropertyOrder 301 lists this before MaxCanalFill
				// (302) and MaxTubeFill (303) in their shared category.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Trough).MaxFill;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Trough).MaxFill = value;
			}
		}

		/// <summary>
		/// Максимально допустимое заполнение каналов - труб
		/// </summary>
		[PropertyOrder(303)]
		[Property(Text = ElectricaCalcLocalizationDictionary.Трубы__,
					Category = ElectricaCalcLocalizationDictionary.МаксимальноДопустимоеЗаполнение)]
		public double MaxTubeFill
		{
			get
			{
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).MaxFill;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).MaxFill = value;
			}
		}

		[PropertyOrder(7)]
		[Property(
			Text = WireCommonLocalizationDictionary.Ограничение_по_числу_кабелей_в_трубах,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public ScsRestrictionCablesInCanalEnum RestrictCablesTypeTube
		{
			get
			{
				// The restriction type and count for tubes both live on the TUBE entry.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).RestrictCablesType;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).RestrictCablesType = value;
			}
		}

		/// <summary>
		/// Stored on the TUBE entry next to RestrictCablesTypeTube; PropertyOrder 8 places it right
		/// after that type (7).
		/// </summary>
		[PropertyOrder(8)]
		[DynamicPropertyFilter(typeof(TubeRestrictByNumber))]
		[Property(
			Text = WireCommonLocalizationDictionary.Ограничение_по_числу_кабелей_в_трубах_группа,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public int RestrictCablesCountTube
		{
			get
			{
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).RestrictCablesCount;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TUBE).RestrictCablesCount = value;
			}
		}

		[PropertyOrder(9)]
		[Property(
			Text = WireCommonLocalizationDictionary.Ограничение_по_числу_кабелей_в_коробах,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public ScsRestrictionCablesInCanalEnum RestrictCablesTypeCable
		{
			get
			{
				// Box restrictions use the GUTTER entry, the same one that backs MaxCanalFill and
				// the GroomingType getter.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).RestrictCablesType;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).RestrictCablesType = value;
			}
		}

		[PropertyOrder(10)]
		[DynamicPropertyFilter(typeof(CableRestrictByNumber))]
		[Property(
			Text = WireCommonLocalizationDictionary.Ограничение_по_числу_кабелей_в_трубах_группа,
			Category = WireCommonLocalizationDictionary.Трассировка)]
		public int RestrictCablesCountCable
		{
			get
			{
				// This count belongs to the GUTTER entry and pairs with RestrictCablesTypeCable at
				// order 9.
				return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).RestrictCablesCount;
			}
			set
			{
				GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GUTTER).RestrictCablesCount = value;
			}
		}
	}
}
