/*
 * Kit item that pairs an installation method with a reference to a utility-set configuration, and
 * both values are saved to the database. The constructor and Description use the same localized
 * caption.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem
{

	[ItemSerializable()]
	public sealed class DbGcMsPost : DbKitItem
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public DbGcMsPost()
		{
			Text = WireCommonLocalizationDictionary.КреплениеНесущегоЭлемента.GetLocalizedString();
		}

		/// <summary>
		/// Unlike Text, which is fixed at construction, this caption is localized again on every
		/// read.
		/// </summary>
		public override string Description
		{
			get => WireCommonLocalizationDictionary.КреплениеНесущегоЭлемента.GetLocalizedString();
		}

		[PropertyOrder(102)]
		[Property(Text = WireCommonLocalizationDictionary.InstallationMethod,
			Category = PlatformLocalizationDictionary.ADDITIONAL, EditorType = typeof(DbEditorExistObjectNotFiltred))]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
		public PostSetMathodEnum PostSetMethod { get; set; }

		[PropertyOrder(103)]
		[Property(Text = WireCommonLocalizationDictionary.КонфигурацияУзлаКрепления,
			Category = PlatformLocalizationDictionary.ADDITIONAL, EditorType = typeof(DbEditorExistObjectNotFiltred))]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		public DbScsGutterUtilitySet Post { get; set; }

		#region Вычисляемые свойства

		/// <summary>
		/// A new single-element list is built on every access.
		/// </summary>
		public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.UtilitySet };

		#endregion Вычисляемые свойства
	}
}
