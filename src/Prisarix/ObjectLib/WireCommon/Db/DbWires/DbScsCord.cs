/*
 * Describes a structured-cabling cord as a catalog record whose public properties carry
 * persistence, property-grid and product-publishing attributes, and whose setters keep a few
 * values in range. Category is computed from the transmission medium and the series, so the
 * setters of those two inputs go through SetCategoryChangedValue instead of a plain assignment.
 * The same data is also exposed through IDbCable, and the header image through
 * IPropertyGridImageProvider. The type is marked Obsolete and its DataType attribute sets Visible
 * = false.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
	[DataTypeOldName("Кабели и провода (СКС)")]
	[EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<DbScsCord>))]
	[DbConverter(typeof(OldScsCordTableConverter))]
	[Obsolete]
	[DataType(Name = "ScsCord", Text = WireCommonLocalizationDictionary.КабелиИнформационные, Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция, Visible = false)]
	internal sealed class DbScsCord : DbObject, IDbCable, IPropertyGridImageProvider, IUrlProvider
	{
		#region Свойства

		[DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Категория0_Общие, Main = true)]
		[PropertyOrder(100)]
		[EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
		public override string DbName { get; set; } = string.Empty;

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КороткоеИмя, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(101)]
		public string ShortName { get; set; } = string.Empty;

		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Комментарий, Category = PlatformLocalizationDictionary.Категория0_Общие, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
		[PropertyOrder(102)]
		public string DbComment { get; set; } = string.Empty;

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ОписаниеВСпец_, Category = PlatformLocalizationDictionary.Категория0_Общие, Name = "Description", MaxLength = 4096)]
		[PropertyOrder(103)]
		[EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
		public string DbSpecDescription { get; set; } = string.Empty;

		/// <summary>
		/// Falls back in order, with null treated like empty by IsNullOrEmpty. For example, an
		/// empty spec description and a comment of "Patch cord" give "Patch cord", and if both are
		/// empty the result is DbName.
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		public string DbSpecDescriptionOrDbDescriptionOrDbName => !string.IsNullOrEmpty(DbSpecDescription) ? DbSpecDescription : !string.IsNullOrEmpty(DbComment) ? DbComment : DbName;

		private string _dbSeries = string.Empty;
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(104)]
		[EvosProperty(typeof(EvosProductSeriesPropertySetter))]
		public string DbSeries
		{
			get => _dbSeries;
			// Category reads DbSeries, so changes are routed through SetCategoryChangedValue, as
			// the EnvType setter's are.
			set => SetCategoryChangedValue(ref _dbSeries, value);
		}

		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Стандарт, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(105)]
		[EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]		
		public string Standart { get; set; } = string.Empty;

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВБухте_М, DefaultValue = 1.0, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(105)]
		public double CountPerBox { get => _countPerBox <= 0 ? 1 : _countPerBox; set => _countPerBox = value > 0 ? value : 1; }
		/// <summary>
		/// Starts at 1 to match the DefaultValue declared on CountPerBox.
		/// </summary>
		private double _countPerBox = 1;

		[DataFieldPrimitive(Name = "Code", Text = PlatformLocalizationDictionary.Код, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(106)]
		[EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
		public string DbCode { get; set; } = string.Empty;

		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Категория0_Общие)]
		[PropertyOrder(108)]
		[EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
		public string Manufacturer { get; set; } = string.Empty;

		/// <summary>
		/// Изображение в заголовке свойств
		/// </summary>
		[DataOldImageFieldName("DbImage")]
		[DataFieldParent(Text = PlatformLocalizationDictionary.Изображения, Category = PlatformLocalizationDictionary.Категория0_Общие, MainImage = true, HasResetMenuItem = true)]
		[PropertyOrder(107)]
		public DbImages? DbImageRef { get; set; }

		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.СсылкаНаПродукт, Name="Url", Category = PlatformLocalizationDictionary.Категория0_Общие, Description = PlatformLocalizationDictionary.СсылкаНаПродукт_Описание, EditorType = typeof(UrlEditor))]
		[PropertyOrder(109)]
		[EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
		public string? Url { get; set; }

		[DataFieldParent(Text = WireCommonLocalizationDictionary.КабельнаяСистема, Category = PlatformLocalizationDictionary.Категория3_Параметры, HasResetMenuItem = true)]
		[PropertyOrder(200)]
		public ScsCableSystemType CableSystemType { get; set; }

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СредаПередачиДанных, DefaultValue = CordTypeEnum.CUPRUM, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(201)]
		public CordTypeEnum EnvType { get => _envType; set => SetCategoryChangedValue(ref _envType, value); }
		/// <summary>
		/// Defaults to copper, matching the attribute's DefaultValue.
		/// </summary>
		private CordTypeEnum _envType = CordTypeEnum.CUPRUM;

		/// <summary>
		/// The pair count and the conductor count are independent values, so changing one does not
		/// update the other. The defaults are 4 pairs and 8 conductors.
		/// </summary>
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воПар, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(202)]
		public int CordPairCount { get; set; } = 4;

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воЖил, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(203)]
		public int CordCordCount { get; set; } = 8;

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрКабеля_Мм, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(204)]
		public double Diameter { get; set; }

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СопротивлениеКабеля_МОм_м, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(205)]
		public double Resistance { get; set; }

		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_кг, Category = PlatformLocalizationDictionary.Категория3_Параметры)]
		[PropertyOrder(206)]
		[EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
		public string Mass { get; set; } = string.Empty;

		/// <summary>
		/// The getter builds the category from EnvType and DbSeries, and there is no setter here.
		/// </summary>
		[EvosProperty(typeof(EvosCategoryPropertySetter))]
		public override string Category
		{
			get
			{
				string category;
				// Only OPTIC selects the optical label, and every other medium falls to the copper
				// label.
				if (EnvType == CordTypeEnum.OPTIC)
					category = WireCommonLocalizationDictionary.Оптические.GetLocalizedString();
				else
					category = WireCommonLocalizationDictionary.Медные.GetLocalizedString();

				// When a series is present it is appended after a backslash, so an optical cord
				// with series "X" gives "<optical label>\X". With no series, only the medium label
				// is returned.
				if (!string.IsNullOrEmpty(DbSeries))
					return $"{category}\\{DbSeries}";
				else
					return category;
			}
		}

        /// <summary>
        /// The cable mark reported through IDbCable is the series.
        /// </summary>
        string IDbCable.DbMarkName => DbSeries;

        /// <summary>
        /// This value is filled from Diameter, formatted as text by DoubleParser.ToString.
        /// </summary>
        string IDbCable.DbSectionArea => DoubleParser.ToString(Diameter);

        /// <summary>
        /// This record has no conductor designation, so the value is always empty.
        /// </summary>
        string IDbCable.DbConductsDesignation => string.Empty;

        /// <summary>
        /// Returns null when no image reference is set.
        /// </summary>
        IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler? PropertyGridImageChanged;

		private void InvokePropertyGridImageChanged()
		{
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// The object is stored in a static property, so it is shared by every DbScsCord, and
			// the last call overwrites earlier ones.
			EmptyObjRef = emptyObject;
		}

		/// <summary>
		/// The value is null until SetEmptyObject has been called on some instance.
		/// </summary>
		public static IDbObject? EmptyObjRef { get; private set; }

		public override string ToString()
		{
			// The result is the DbName text, which is an empty string unless a name has been
			// assigned.
			return DbName;
		}
	}
}
