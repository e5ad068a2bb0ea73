/*
 * Models a horizontal cross-shaped part of a gutter configuration, stored through the item and
 * database serialization attributes. Its Category and Text come from the localization dictionary,
 * and Text switches between two strings according to CrossType. CrossSeria and CrossCoverSeria
 * hold series names that the property grid offers through value-list converters. The nested
 * filters restrict those converters to cross fittings and cross covers. Images yields one icon
 * chosen by IsEnabled.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
	[ItemSerializable]
	public sealed class DbGcCross : DbGcMsPart
	{
		public DbGcCross ()
		{
		}

		/// <summary>
		/// Constant true for every instance; nothing in this class changes it.
		/// </summary>
		protected override bool IsSubDbElements
		{
			get
			{
				return true;
			}
		}

		public override string Category
		{
			get
			{
				return LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальная);
			}
		}

		public override string Text
		{
			get
			{
				// Only zero versus non-zero matters here. CrossType 0 picks the first dictionary
				// key (...СоСменойШириныЛотка). Any other value, such as 1 or -1, picks the second
				// (...БезСменыШириныЛотка).
				return this.CrossType == 0 ? LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка) : LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка);
			}
		}

		/// <summary>
		/// Plain int with no range check, so stored values other than 0 and 1 are kept as-is and
		/// fall into the non-zero branch of Text.
		/// </summary>
		[DatabaseSerializable]
		public int CrossType
		{
			get; set;
		}

		/// <summary>
		/// The grid lists DbScsGcFitting series that pass DbScsGcFittingCrossFilter, so only cross
		/// fittings are offered. Visibility follows IsDbGcMsPartsEnabledAndUse. Order 700 puts this
		/// just before the cover series at 701.
		/// </summary>
		[DatabaseSerializable (PropertyType = DbSerializablePropertyType.Primitive)]
		[Property (Text = WireCommonLocalizationDictionary.СерияЛотка, Category = WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная, TypeConverter = typeof (DbSeriesValueListConverter<DbScsGcFitting, DbScsGcFittingCrossFilter>), HasResetMenuItem = true)]
		[PropertyOrder (700)]
		[DynamicPropertyFilter (typeof (Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
		public string CrossSeria
		{
			get; set;
		}

		/// <summary>
		/// The list comes from DbScsGcCoverUnit entries accepted by CrossCoverSeriaFilter. The
		/// reset menu item lets the chosen series be cleared back in the grid.
		/// </summary>
		[DatabaseSerializable (PropertyType = DbSerializablePropertyType.Primitive)]
		[Property (Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная, TypeConverter = typeof (DbSeriesValueListConverter<DbScsGcCoverUnit, CrossCoverSeriaFilter>), HasResetMenuItem = true)]
		[DynamicPropertyFilter (typeof (Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
		[PropertyOrder (701)]
		public string CrossCoverSeria
		{
			get;
			set;
		}

		public override IEnumerable<Enum> Images
		{
			get
			{
				// A new one-element list is built on every read. Cross is used while IsEnabled is
				// true, CrossNone otherwise.
				return new List<Enum>
				{
					IsEnabled ? WireCommon.Db.Images.Cross : WireCommon.Db.Images.CrossNone
				};
			}
		}

		/// <summary>
		/// Фильтр серий "лотка" для крестообразной части.
		/// </summary>
		private sealed class DbScsGcFittingCrossFilter : IDbSeriaObjectFilter <DbScsGcFitting>
		{
			public bool Filter(DbScsGcFitting gutterFitting, Object currentObject)
			{
				// currentObject is ignored; a fitting passes only when its FittingType is CROSS.
				return gutterFitting.FittingType == ScsGutterFittingTypeEnum.CROSS;
			}
		}

		/// <summary>
		/// Фильтр "крышки" для крестообразной части.
		/// </summary>
		private sealed class CrossCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>
		{
			public bool Filter(DbScsGcCoverUnit gutterCoverCanal, Object currentObject)
			{
                // Accepts a cover unit only when its CoverType is CROSS; currentObject plays no
                // part.
                return gutterCoverCanal.CoverType == ScsGcCoverType.CROSS;
			}
		}
	}
}
