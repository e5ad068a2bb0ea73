/*
 * Defines the switchgear casing data type on top of the commutational device base. It adds an
 * installation type and a cable entry, both with default values, plus a specification text, a
 * series-based category and a property-grid image. The class attribute pairs four property
 * categories with the numbers 1 to 4. The name, series, specification description and image
 * reference it reads come from the base class. SetEmptyObject keeps a static reference that is
 * shared by every casing instance.
 */
using System;

using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;

using Prisarix.Platform;
using Prisarix.Platform.Localization;

using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Utils;
using System.Drawing;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Оболочки распределительных устройств
	/// </summary>
	[Prisarix.Reflection.CategoryOrders(new object[]
	{
		PlatformLocalizationDictionary.Identification, 1,
		PlatformLocalizationDictionary.Environment, 2,
		PlatformLocalizationDictionary.ProtectiveDegreeElectro, 3,
		PlatformLocalizationDictionary.SizesAndMass, 4
	})]
	[Prisarix.Data.DataType(Name = "ElCasing",
		Text = ElsLocalizationDictionary.Оболочки,
		Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
	public sealed class DbElCasing : ElDbCommutationalDeviceBase, IPropertyGridImageProvider
	{
		#region Data loader altering technique

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// Static storage, so each call replaces the empty object seen by all DbElCasing
			// instances.
			EmptyObjRef = emptyObject;
		}

		public static IDbObject EmptyObjRef { get; private set; }

		#endregion Data loader altering technique

		/// <summary>
		/// Описание спецификации
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.SpecDescription)]
		public string DbSpecDescriptionOrDbName
		{
			// Only null and "" make this fall back to the name. For example, an empty
			// specification description with DbName "ShchRN-12" returns "ShchRN-12", and a
			// whitespace-only description is returned unchanged.
			get
			{
				if (!string.IsNullOrEmpty(DbSpecDescription))
				{
					return DbSpecDescription;
				}

				return DbName;
			}
		}

		/// <summary>
		/// Тип установки (Утопленный монтаж, Открытый монтаж)
		/// </summary>
		[PropertyOrder(298)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InstallationType,
			Category = PlatformLocalizationDictionary.Environment, DefaultValue = InstBoxEnum.INST_MOUNTED)]
		public InstBoxEnum DbInstType { get; set; }

		/// <summary>
		/// Кабельный ввод
		/// </summary>
		[PropertyOrder(299)]
		[DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry,
			Category = PlatformLocalizationDictionary.Environment, DefaultValue = ElCableLeadEnum.LEAD_UP)]
		public ElCableLeadEnum CableLeadIn { get; set; }


		#region Overrides of DbObject

		/// <summary>
		/// Категория
		/// </summary>
		public override string Category => DbSeries;

		#endregion Overrides of DbObject

		#region Implementation of IPropertyGridImageProvider

		/// <summary>
		/// Картинка для отображения в PropertyGrid'e
		/// </summary>
		IImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			// Yields null when no image reference is set, through the null-conditional access.
			get { return DbImageRef?.Image; }
		}

		/// <summary>
		/// Событие изменения изображения
		/// </summary>
		public event EventHandler PropertyGridImageChanged;

		/// <summary>
		/// Генерирует событие PropertyGridImageChanged
		/// </summary>
		private void OnPropertyGridImageChanged()
		{
			// Nothing happens when no handler is attached. The sender is this casing and the
			// arguments are EventArgs.Empty.
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion Implementation of IPropertyGridImageProvider
	}
}
