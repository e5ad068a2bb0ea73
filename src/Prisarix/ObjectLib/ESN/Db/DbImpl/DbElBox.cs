/*
 * Defines the fuse box catalogue data type as a set of attributed properties that the data layer
 * shows in the property grid, many of them also tied to Evos property setters. Most identification
 * strings start empty. DbCode, EtmCode, Manufacturer, Url, SafeDegreeIk and Mass have no
 * initializer, and DbVoltage starts at 220. Category is the series alone, and the display text
 * follows the name. Width, Height, Depth and Db3dView re-expose the Db-prefixed dimensions and the
 * graphic reference for the dimension and graphic interfaces. The older fuse list stays as a
 * hidden, ordered child relation.
 */
using System.Collections.Generic;

using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

using Prisarix.Utils;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Db;


using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

using System;
using Prisarix.Reflection;
using Prisarix.Kit.Reflection;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using System.Drawing;
using Prisarix.Studio;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Блоки предохранителей
	/// </summary>
	[ItemSerializable]
	[DbConverter(typeof(DbFiderConverter))]
	[DbConverter(typeof(DbFiderKitItemConverter))]
	[DataType(Name = "ElBox",
		Text = ElsLocalizationDictionary.Boxes,
		Category = ElsLocalizationDictionary.Switchgears
	)]
	[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElBox>))]
	public sealed class DbElBox : DbObjectKitFiderListProvider, IFiderDbBusOld, IPropertyGridImageProvider,
		Prisarix.Platform.PlatformIfaces.IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
	{
		/// <summary>
		/// Stores the empty object in a static property, so every DbElBox sees whichever value was
		/// set last, whatever instance it was set through.
		/// </summary>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			EmptyObjRef = emptyObject;
		}

		/// <summary>
		/// Public to read and private to write. It stays null until SetEmptyObject runs on some
		/// instance.
		/// </summary>
		public static IDbObject EmptyObjRef { get; private set; }

		#region Properties

		/// <summary>
		/// Starts empty so that a new box reports an empty description instead of null.
		/// </summary>
		private string _dbDescription = string.Empty;
		/// <summary>
		/// Описание
		/// </summary>
		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description",
			Category = PlatformLocalizationDictionary.Identification,
			EditorType = typeof(MultilineEditor), MaxLength = 4096)]
		public string DbDescription
		{
			get { return _dbDescription; }
			// This is a plain assignment. The description plays no part in Category, so unlike
			// DbSeries it does not go through SetCategoryChangedValue.
			set { _dbDescription = value; }
		}

		/// <summary>
		/// Backing field for DbName. It starts empty, so DbSpecDescriptionOrDbName falls back to an
		/// empty string, not null, on a new box.
		/// </summary>
		private string _dbName = string.Empty;

		/// <summary>
		/// Наименование
		/// </summary>
		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Main = true,
			 Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
		public override string DbName
		{
			set
			{
				// The name is stored first and then copied into Text, so after every assignment of
				// DbName the two hold the same value.
				_dbName = value;
				Text = value;
			}
			// Returns the stored name as it is, including null if null was assigned.
			get { return _dbName; }
		}

		/// <summary>
		/// Описание спецификации
		/// </summary>
		[PropertyOrder(103)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription",
			 Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
		public string DbSpecDescription { get; set; } = string.Empty;


		/// <summary>
		/// Value shown in the specification: the specification description when it has at least one
		/// character, otherwise the name.
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.SpecDescription)]
		public string DbSpecDescriptionOrDbName
		{
			get
			{
				// Only null and "" count as missing here. A description made only of spaces is
				// returned as it is, and the name is not used.
				if (!string.IsNullOrEmpty(DbSpecDescription))
				{
					return DbSpecDescription;
				}

				// For example, DbSpecDescription "" with DbName "BP-1" returns "BP-1", while
				// DbSpecDescription "Fuse box 3x" returns "Fuse box 3x" whatever the name is.
				return DbName;
			}
		}

		/// <summary>
		/// Starts empty, so Category on a new box is an empty string rather than null.
		/// </summary>
		private string _dbSeries = string.Empty;
		/// <summary>
		/// Серия
		/// </summary>
		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series",
			Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosProductSeriesPropertySetter))]
		public string DbSeries
		{
			get { return _dbSeries; }
			// Goes through SetCategoryChangedValue because Category returns this field directly.
			// The third argument, false, is passed straight to that helper.
			set { SetCategoryChangedValue(ref _dbSeries, value, false); }
		}

		/// <summary>
		/// Классификационный код
		/// </summary>
		[PropertyOrder(500)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode,
			 Category = PlatformLocalizationDictionary.Classification)]
		public string DbClassificatorCode { get; set; } = string.Empty;

		/// <summary>
		/// Артикул
		/// </summary>
		[PropertyOrder(105)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Article, Name = "Code",
			Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
		public string DbCode { get; set; }

		/// <summary>
		/// Название используемое в ETM
		/// </summary>
		[PropertyOrder(107)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmName,
			Category = PlatformLocalizationDictionary.Identification, Application = new[] { ApplicationTypeEnum.Electrica },
			CadPlatform = CadPlatform.EvviVel)]
		public string EtmCode { get; set; }

		/// <summary>
		/// Документ
		/// </summary>
		[PropertyOrder(104)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document, Name = "DbDocument",
			Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
		public string DbDocument { get; set; } = string.Empty;

		/// <summary>
		/// Номинальное напряжение
		/// </summary>
		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.Unom, Name = "DbVoltage",
			Category = PlatformLocalizationDictionary.Param)]
		public double DbVoltage { get; set; } = 220d;

		/// <summary>
		/// Производитель
		/// </summary>
		[PropertyOrder(108)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer",
			Category = PlatformLocalizationDictionary.Identification)]
		[EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
		public string Manufacturer { get; set; }

		/// <summary>
		/// Сайт производителя
		/// </summary>
		[PropertyOrder(109)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url",
			Category = PlatformLocalizationDictionary.Identification,
			Description = PlatformLocalizationDictionary.UrlDescription, EditorType = typeof(UrlEditor))]
		[EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
		public string Url { get; set; }

		/// <summary>
		/// Изображение 3D
		/// </summary>
		[PropertyOrder(110)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.View3D,
			 Category = PlatformLocalizationDictionary.Identification, HasResetMenuItem = true)]
		public DbGraphic DbGraphicRef { get; set; }

		/// <summary>
		/// Hands the 3D graphic reference to the graphic interface. It is null when no 3D view has
		/// been assigned.
		/// </summary>
		public IDbGraphic Db3dView => DbGraphicRef;
		/// <summary>
		/// Width, Height and Depth are read-only views of DbWidth, DbHeight and DbDepth, so any
		/// change must go through the Db-prefixed properties.
		/// </summary>
		public double Width => this.DbWidth;
		public double Height => this.DbHeight;
		public double Depth => this.DbDepth;

		/// <summary>
		/// Изображение
		/// </summary>
		[PropertyOrder(120)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.MainImage,
			Category = PlatformLocalizationDictionary.Identification, MainImage = true,
			HasResetMenuItem = true)]
		[DataOldImageFieldName("DbImage")]
		public DbImages DbImageRef { get; set; }


		/// <summary>
		/// Ток номинальный
		/// </summary>
		[PropertyOrder(201)]
		[DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.Inom, Name = "DbInom",
			 Category = PlatformLocalizationDictionary.Param)]
		public double DbInom { get; set; }

		/// <summary>
		/// Ударный ток короткого замыкания, кА
		/// </summary>
		[PropertyOrder(202)]
		[DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz",
			Category = PlatformLocalizationDictionary.Param)]
		public double ShockIkz { get; set; }

		/// <summary>
		/// Назначение блока
		/// </summary>
		[PropertyOrder(199)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Appointment, DefaultValue = ElBoxAppointment.ENGINE_BOX,
			Category = PlatformLocalizationDictionary.Param)]
		public ElBoxAppointment BoxAppointment { get; set; }

		#region Условия эксплуатации

		/// <summary>
		/// Кабельный ввод
		/// </summary>
		[PropertyOrder(300)]
		[DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry,
			 Category = PlatformLocalizationDictionary.Environment, DefaultValue = ElCableLeadEnum.LEAD_UP)]
		public ElCableLeadEnum CableLeadIn { get; set; }

		/// <summary>
		/// Степень защиты
		/// </summary>
		[PropertyOrder(301)]
		[DataFieldParent(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ProtectiveDegreeEnvironment,
			Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
		[EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
		public SafeDegree DbSafeDegree { get; set; }

		/// <summary>
		/// Степень защиты ik
		/// </summary>
		[PropertyOrder(302)]
		[DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.SafeDegreeIk,
			Category = PlatformLocalizationDictionary.Environment, AllowFilter = true, DefaultValue = "-",
			TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
		[EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
		public string SafeDegreeIk { get; set; }

		/// <summary>
		/// Взрывозащищённое
		/// </summary>
		[PropertyOrder(303)]
		[DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ExplosionSafe,
			Category = PlatformLocalizationDictionary.Environment, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
		[EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
		public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

		/// <summary>
		/// Уровень взрывозащиты
		/// </summary>
		[PropertyOrder(304)]
		[DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
		[DataFieldParent(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ExplosionSafeLevel,
			Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
		[EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
		public ExplodeSafeLevel ExplodeLevel { get; set; }

		/// <summary>
		/// Климатическое исполнение
		/// </summary>
		[PropertyOrder(305)]
		[DataFieldParent(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ClimateTable,
			 Category = PlatformLocalizationDictionary.Environment, HasResetMenuItem = true)]
		[EvosProperty(typeof(EvosClimateMakingPropertySetter))]
		public ClimateTable DbClimate { get; set; }

		/// <summary>
		/// Масса, кг
		/// </summary>
		[PropertyOrder(306)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.MassKg, Name = "Mass",
			 Category = PlatformLocalizationDictionary.Environment)]
		[EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
		public string Mass { get; set; }

		#endregion Условия эксплуатации

		#region Габаритный размер

		/// <summary>
		/// Высота (размер D)
		/// </summary>
		[PropertyOrder(400)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height,
			 Category = PlatformLocalizationDictionary.SizesAndMass)]
		[EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
		public double DbHeight { get; set; }

		/// <summary>
		/// Ширина (размер C)
		/// </summary>
		[PropertyOrder(401)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width,
			 Category = PlatformLocalizationDictionary.SizesAndMass)]
		[EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
		public double DbWidth { get; set; }

		/// <summary>
		/// Длина (глубина D1)
		/// </summary>
		[PropertyOrder(402)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth,
			 Category = PlatformLocalizationDictionary.SizesAndMass)]
		[EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
		public double DbDepth { get; set; }

		#endregion Габаритный размер

		#region Fider

		/// <summary>
		/// Список предохранителей
		/// </summary>
		[DataFieldChild(Name = "FiderList", Text = ElsLocalizationDictionary.Fiders, RelationField = "BoxParent",
			EditorType = typeof(UnionsEditor), IsPrivateRef = true,
			Category = PlatformLocalizationDictionary.Relations, IsOrdered = true, Visible = false)]
		public List<DbElFider> FiderListOld { get; set; }

		#endregion Fider

		#endregion Properties

		#region Overrides of DbObject

		/// <summary>
		/// Коллекция образов
		/// </summary>
		public override IEnumerable<Enum> Images
		{
			// Builds a new one-item list on every read, so a caller that changes the result does
			// not affect later reads.
			get { return new List<System.Enum>() { ElectricaImages.Box }; }
		}

		#endregion Overrides of DbObject

		#region Implementation of IDbCategoryProvider

		/// <summary>
		/// The category is the series alone, with no device-type prefix. Changing DbSeries
		/// therefore changes the category directly, and an empty series gives an empty category.
		/// </summary>
		[EvosProperty(typeof(EvosCategoryPropertySetter), false)]
		public override string Category => DbSeries;

		#endregion Implementation of IDbCategoryProvider

		Prisarix.Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			// Returns null when no image reference is set, because the access is null-conditional
			// instead of throwing.
			get => DbImageRef?.Image;
		}

		/// <summary>
		/// Raised from inside this class through OnPropertyGridImageChanged.
		/// </summary>
		public event System.EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged()
		{
			// Does nothing when no handler is attached. Otherwise the sender is this box and the
			// arguments are EventArgs.Empty.
			PropertyGridImageChanged?.Invoke(this, System.EventArgs.Empty);
		}
	}
}
