/*
 * Kit item that links a gutter canal object to a mounting system, together with its label,
 * connection configuration, fire-proof cable system and the fittings and covers used with it. Only
 * the label, gutter, configuration, fire-proof system and series reference carry
 * DatabaseSerializable attributes; the fitting and cover properties do not. The series reference
 * is read from the gutter on each access rather than stored on its own. The context menu offers
 * one remove command, which detaches the item from its parent's children when removal is allowed
 * and the caller is not read-only.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem
{
	[ItemSerializable()]
	public sealed class DbGcMsGutter : DbKitItem
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public DbGcMsGutter()
		{
			// The caption is localized once, at construction, so it reflects the language active
			// when the object is created.
			Text = WireCommonLocalizationDictionary.Лоток.GetLocalizedString();

			// Removal is on by default; code that must keep the item in place sets the flag to
			// false after construction.
			CanBeRemoved = true;
		}


		/// <summary>
		/// A new canal instance is assigned by default, so GcSeriaConfig can read a series before
		/// any gutter is chosen.
		/// </summary>
		[PropertyOrder(102)]
		[Property(Text = WireCommonLocalizationDictionary.Лоток,
			Category = PlatformLocalizationDictionary.ADDITIONAL, EditorType = typeof(DbEditorExistObjectNotFiltred))]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		public DbScsGutterCanal Gutter { get; set; } = new DbScsGutterCanal();

		/// <summary>
		/// Order 101 is lower than the gutter's 102 and the configuration's 103.
		/// </summary>
		[PropertyOrder(101)]
		[Property(Text = WireCommonLocalizationDictionary.ОбозначениеЛотка)]
		[DatabaseSerializable]
		public string GutterLabel { get; set; } = "A";

		[PropertyOrder(103)]
		[Property(Text = WireCommonLocalizationDictionary.КонфигурацияСоединений,
			Category = PlatformLocalizationDictionary.ADDITIONAL, EditorType = typeof(DbEditorExistObjectNotFiltred))]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		public DbScsGcSeriaConfigiration GutterConfig { get; set; }


		[PropertyOrder(106)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Property(Text = WireCommonLocalizationDictionary.ОКЛ,
			Category = WireCommonLocalizationDictionary.ОКЛ, EditorType = typeof(DbEditorExistObjectNotFiltred))]
		public FireProofCableSystem FireProofCableSystem { get; set; }

		/// <summary>
		/// From here down, the properties carry no DatabaseSerializable attribute, unlike those
		/// above.
		/// </summary>
		[Property(Text = WireCommonLocalizationDictionary.Cover, Visible = true)]
		public DbScsGutterCover DbCover { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.Partition, Visible = true)]
		public DbScsGutterPartition DbPartition { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.Bend, Visible = true)]
		public DbScsGcFitting DbBend { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияУгловая_, Visible = true)]
		public DbScsGcCoverUnit DbBendCover { get; set; }

		/// <summary>
		/// The collections are get-only and created with the object, so callers change them in
		/// place and never see null.
		/// </summary>
		[Property(Text = WireCommonLocalizationDictionary.ОтветвительТ_образный, Visible = true)]
		public List<DbScsGcFitting> DbTriples { get; } = new List<DbScsGcFitting>();

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияТ_образнаяГоризонтальная_, Visible = true)]
		public List<DbScsGcCoverUnit> DbTripleCovers { get; } = new List<DbScsGcCoverUnit>();

		[Property(Text = WireCommonLocalizationDictionary.ОтветвительХ_образный, Visible = true)]
		public List<DbScsGcFitting> DbCrosses { get; } = new List<DbScsGcFitting>();

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияХ_образнаяГоризонтальная_, Visible = true)]
		public List<DbScsGcCoverUnit> DbCrossCovers { get; } = new List<DbScsGcCoverUnit>();

		[Property(Text = WireCommonLocalizationDictionary.УголВертикальныйВнутренний, Visible = true)]
		public DbScsGcFitting DbInnerBend { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.УголВертикальныйВнешний, Visible = true)]
		public DbScsGcFitting DbOuterBend { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияУгловаяВертикальнаяВнутренняя_, Visible = true)]
		public DbScsGcCoverUnit DbInnerBendCover { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияУгловаяВертикальнаяВнешняя_, Visible = true)]
		public DbScsGcCoverUnit DbOuterBendCover { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.ТорцеваяЗаглушка, Visible = true)]
		public DbScsGcFitting DbCork { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.СоеденениеНаСтык, Visible = true)]
		public DbScsGcFitting DbJoint { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.СоединительПереходнойГоризонтальный, Visible = true)]
		public List<DbScsGcFitting> DbPassages { get; } = new List<DbScsGcFitting>();

		[Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияПереходнаяГоризонтальная_, Visible = true)]
		public List<DbScsGcCoverUnit> DbPassageCovers { get; } = new List<DbScsGcCoverUnit>();

		/// <summary>
		/// This is a hidden series reference whose value always comes from the current gutter.
		/// </summary>
		[PropertyOrder(200)]
		[Property(Text = WireCommonLocalizationDictionary.СсылкаНаСериюКонфигурацийЛотков,
			Category = WireCommonLocalizationDictionary.СерииКонфигурации, Visible = false,
			TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterCanal>))]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
		public string GcSeriaConfig
		{
			get {
				// If Gutter has been set to null, this read throws a NullReferenceException.
				return this.Gutter.DbSeries;
			}
			set {
				// do nothing
			}
		}

		/// <summary>
		/// Outside code can only set the flag; only this class reads it.
		/// </summary>
		public bool CanBeRemoved { private get; set; }

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var menuItems = new List<ContextMenuCommandItem>();

			// A read-only caller or a false flag gets an empty list, never null.
			if (CanBeRemoved && !isReadOnly) {
				var deleteCommand = new ContextMenuCommandItem("_remove",
					PlatformLocalizationDictionary.Remove, null, null) {
					Image = Platform.Images.Delete,
					ClickDelegate = eventArgs => {
						// Parent is checked when the command is clicked, not when the menu is
						// built, so an item detached in between is left alone.
						if (Parent == null) {
							return;
						}

						// Remove is only attempted while this item is still among the parent's
						// children.
						if (Parent.Children.Contains(this)) {
							Parent.Children.Remove(this);
						}
					}
				};
				menuItems.Add(deleteCommand);
			}

			return menuItems;
		}

		/// <summary>
		/// A new single-element list is built on every access.
		/// </summary>
		public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.UtilitySet };
	}
}
