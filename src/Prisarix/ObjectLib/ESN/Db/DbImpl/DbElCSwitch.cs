/*
 * Describes one catalog record for a switch as a set of attribute-tagged properties: plain
 * auto-properties hold the stored values, and a few computed members derive text from them.
 * DbNameFull builds a display name from DbName, DbInstType, DbVoltage, DbInom and DbSafeDegree on
 * every read and discards writes. DbSpecDescriptionOrDbName and Category are likewise read-only
 * views over other fields. The interface members Db3dView, Width, Height, Depth and the
 * property-grid image forward to DbGraphicRef, the dimension fields and DbImageRef, so those
 * stored properties are the single source for them. PoleCount and CSwitchKeyCount are fixed at 1
 * with no backing state, and the only shared state is the static EmptyObjRef, filled through
 * SetEmptyObject.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.CSwitch;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using static Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Implements IObjectWithDimensions, IDbGraphicProvider and IPropertyGridImageProvider by
    /// forwarding to its own stored properties rather than keeping separate state for them.
    /// </summary>
    [DataTypeOldName("Переключатель")]
    [DataType(Name = "DbElCSwitch", Text = ElsLocalizationDictionary.ПереключателиНаДваНаправления, Category = WireCommonLocalizationDictionary.DbElectricalEquipCategory)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElCSwitch>))]
    public sealed class DbElCSwitch : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        #region Static members

        /// <summary>
        /// Пустой объект
        /// </summary>
        public static new IDbObject EmptyObjRef
        {
            // Static and declared with new, so it hides the base member: code that reads
            // EmptyObjRef through the DbObject type does not see this value, and all DbElCSwitch
            // instances share one slot.
            get;
            // With a private setter, SetEmptyObject is the only way to change it, and any instance
            // can call that to overwrite the shared value.
            private set;
        }
        #endregion

		#region Поля
		/// <summary>
		/// Starts as an empty string, so DbSeries and Category return empty rather than null until
		/// a series is assigned.
		/// </summary>
		private string _dbSeries = string.Empty;
		#endregion

		#region Public methods
		/// <summary>
		/// Устанавливает пустой объект
		/// </summary>
		/// <param name="emptyObject">
		/// Пустой объект
		/// </param>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// Writes the static, not instance state, so the last call on any instance wins for the
			// whole type.
			EmptyObjRef = emptyObject;
		}
		#endregion

		/// <summary>
		/// Полное имя Выключателя
		/// </summary>
		[PropertyOrder(99)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.FullName, Name = "FullName", Main = true, Category = PlatformLocalizationDictionary.Общая, ReadOnly = true)]
		[EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
		public string DbNameFull
		{
			// Rebuilt on every read, so it always reflects the current field values; nothing is
			// cached.
			get
			{
				// Starts from the localized _П text, and the rest is appended in a fixed order:
				// install type, voltage, current, protection degree.
				string dbNameFull = ElsLocalizationDictionary._П.GetLocalizedString<ElsLocalizationDictionary>();

				// Only INST_OPEN and INST_HIDE add text; any other InstWallEnum value leaves this
				// part out, since there is no default branch.
				switch (DbInstType)
				{
					case InstWallEnum.INST_OPEN:
						dbNameFull += ElsLocalizationDictionary.С_.GetLocalizedString<ElsLocalizationDictionary>();
						break;

					case InstWallEnum.INST_HIDE:
						dbNameFull += ElsLocalizationDictionary.О_.GetLocalizedString<ElsLocalizationDictionary>();
						break;
				}

				// DbVoltage is initialised to 220 on a new instance, so an untouched record still
				// yields a voltage part; the number is formatted by DoubleParser.ToString with a
				// null second argument before the localized В_ suffix.
				dbNameFull += DoubleParser.ToString(DbVoltage, null) + ElsLocalizationDictionary.В_.GetLocalizedString<ElsLocalizationDictionary>();
				// Same pattern for the rated current; DbInom has no initialiser, so a new record
				// contributes 0 here.
				dbNameFull += DoubleParser.ToString(DbInom, null) + ElsLocalizationDictionary.А_.GetLocalizedString<ElsLocalizationDictionary>();

				// DbSafeDegree is null when no protection degree was chosen; the name then falls
				// back to a literal IPXX, and the closing bracket is still appended.
				if (DbSafeDegree == null)
				{
					dbNameFull += "IPXX]";
				}
				else
				{
					// Uses the Degree of the chosen record followed by the same closing bracket.
					dbNameFull += DbSafeDegree.Degree + "]";
				}

				// DbName is initialised to an empty string, and IsNullOrEmpty also covers a null
				// assigned later; in both cases the composed part is returned alone.
				if (string.IsNullOrEmpty(DbName))
				{
					return dbNameFull;
				}

				// Example: DbName "A1", DbVoltage 220, DbInom 10 and a degree whose Degree is
				// "IP20" give "A1 " followed by the localized prefix, the install text, the
				// formatted 220 with its suffix, the formatted 10 with its suffix and "IP20]".
				return DbName + " " + dbNameFull;
			}
			// Assignments are accepted and dropped, so writing a value here can never change what
			// the getter returns.
			set
			{
				//для форматирования значения из шаблона, само присваивание не требуется
			}
		}

		/// <summary>
		/// Серия
		/// </summary>
		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbSeries, Name = "Series", Category = PlatformLocalizationDictionary.Общая)]
		[EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
		public string DbSeries
		{
			get { return _dbSeries; }
			// Goes through SetCategoryChangedValue instead of a plain assignment because Category
			// returns this same field; the helper receives the backing field by ref.
			set { SetCategoryChangedValue(ref _dbSeries, value); }
		}

		/// <summary>
		/// Описание или Наименование
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.SpecDescriptionOrName)]
		public string DbSpecDescriptionOrDbName
		{
			// Falls back to DbName whenever DbSpecDescription is null or empty; DbSpecDescription
			// starts as an empty string, so a new record returns DbName.
			get
			{
				if(!string.IsNullOrEmpty(DbSpecDescription))
				{
					return DbSpecDescription;
				}

				return DbName;
			}
		}

		/// <summary>
		/// Артикул
		/// </summary>
		[PropertyOrder(105)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbCode, Name = "Code", Category = PlatformLocalizationDictionary.Общая)]
		[EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
		public string DbCode
		{
			get; set;
		}
		/// <summary>
		/// Артикул для ETM
		/// </summary>
		[PropertyOrder(107)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbETMCode, Category = PlatformLocalizationDictionary.Общая, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
		public string EtmCode
		{
			get; set;
		}

		/// <summary>
		/// Производитель
		/// </summary>
		[PropertyOrder(108)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbManufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Общая)]
		[EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
		public string Manufacturer
		{
			get; set;
		}

		/// <summary>
		/// Ссылка на страницу производителя
		/// </summary>
		[PropertyOrder(109)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.urlDescription,
			Name        = "Url",
			Category    = PlatformLocalizationDictionary.Общая,
			Description = PlatformLocalizationDictionary.urlDescription2,
			EditorType  = typeof(UrlEditor))]
		[EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
		public string Url
		{
			get; set;
		}

		/// <summary>
		/// Является ссылкой на схемное изображение вида УГО, по которому выключатель был размещен на схеме
		/// </summary>
		[PropertyOrder(110)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.DbGraphicDescription, Category = PlatformLocalizationDictionary.Общая, HasResetMenuItem = true)]
		public DbGraphic DbGraphicRef
		{
			// Also returned by Db3dView, so changing this reference changes the graphic exposed
			// through IDbGraphicProvider.
			get;set;
		}

		/// <summary>
		/// Upcasts DbGraphicRef to IDbGraphic; it has no storage of its own and is null whenever
		/// DbGraphicRef is.
		/// </summary>
		public IDbGraphic Db3dView => DbGraphicRef;

		/// <summary>
		/// Width, Height and Depth satisfy IObjectWithDimensions by reading DbWidth, DbHeight and
		/// DbDepth, which have no initialisers and so report 0 until set.
		/// </summary>
		public double Width => DbWidth;

		public double Height => DbHeight;

		public double Depth => DbDepth;

		/// <summary>
		/// Общее изображение
		/// </summary>
		[DataOldImageFieldName("DbImage")]
		[PropertyOrder(120)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.digital_view, Category = PlatformLocalizationDictionary.Общая, MainImage = true, HasResetMenuItem = true)]
		public DbImages DbImageRef
		{
			// Source of the property-grid image; the explicit interface member near the end reads
			// its Image.
			get;
			set;
		}

		#region Свойства Электрооборудование

		/// <summary>
		/// Номинальный ток
		/// </summary>
		[PropertyOrder(201)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbInomA, Name = "DbInom", Category = PlatformLocalizationDictionary.DataBase)]
		[EvosProperty(typeof(EvosAcEquipmentRatedCurrentPropertySetter), false)]
		public double DbInom
		{
			// No initialiser, so a new record holds 0; DbNameFull includes this value in the
			// composed name.
			get;
			set;
		}

		/// <summary>
		/// Количество полюсов
		/// </summary>
		[EvosProperty(typeof(EvosNumbersOfPolesPropertySetter), false)]
		public int PoleCount => 1;
		#endregion

		#region Свойства Коммутационный аппарат
		/// <summary>
		/// Количество клавиш
		/// </summary>
		[EvosProperty(typeof(EvosCSwitchKeyCountPropertySetter), false)]
		public int CSwitchKeyCount => 1;
		#endregion

		#region Свойства Окружающая среда

		/// <summary>
		/// Тип установки
		/// </summary>
		[PropertyOrder(299)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbInstType, Category = PlatformLocalizationDictionary.OSn, DefaultValue = InstWallEnum.INST_OPEN, AllowFilter = true)]
		[EvosProperty(typeof(EvosInstallationTypePropertySetter), false)]
		public InstWallEnum DbInstType
		{
			// The DefaultValue in the attribute does not initialise the property; a new instance
			// holds the enum's default value until something assigns it.
			get; set;
		}

		/// <summary>
		/// Степень защиты
		/// </summary>
		[PropertyOrder(300)]
		[DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegree, Category = PlatformLocalizationDictionary.OSn, HasResetMenuItem = true, AllowFilter = true)]
		[EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)]
		public SafeDegree DbSafeDegree
		{
			// May be null; DbNameFull checks for that before reading Degree.
			get; set;
		}

		/// <summary>
		/// Степень защиты IK
		/// </summary>
		[PropertyOrder(301)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbSafeDegreeIk, Category = PlatformLocalizationDictionary.OSn, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
		[EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)]
		public string SafeDegreeIk
		{
			// Kept as a string with a value-list converter; the DefaultValue "-" in the attribute
			// is not an initialiser, so the property itself starts as null.
			get; set;
		}

		/// <summary>
		/// Взрывозащита
		/// </summary>
		[PropertyOrder(302)]
		[DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.DbIsExplosionSafe, Category = PlatformLocalizationDictionary.OSn, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
		[EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter), false)]
		public EnvExplSafeBoolEnum IsExplosionSafe
		{
			get; set;
		}

		/// <summary>
		/// Категория взрывозащиты
		/// </summary>
		[PropertyOrder(303)]
		[DynamicPropertyFilter(typeof(IsExplosionSafe))]
		[DataFieldParent(Text = WireCommonLocalizationDictionary.DbIsExplosionSafeCategory, Category = PlatformLocalizationDictionary.OSn, HasResetMenuItem = true)]
		[EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter), false)]
		public ExplodeSafeLevel ExplodeLevel
		{
			// typeof in the DynamicPropertyFilter above needs a type, so it names the
			// IsExplosionSafe class brought in by the using static imports, not the
			// IsExplosionSafe property of this class.
			get; set;
		}

		/// <summary>
		/// Климатическое исполнение
		/// </summary>
		[PropertyOrder(304)]
		[DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Category = PlatformLocalizationDictionary.OSn, HasResetMenuItem = true)]
		[EvosProperty(typeof(EvosClimateMakingPropertySetter), false)]
		public ClimateTable DbClimate
		{
			get; set;
		}

		/// <summary>
		/// Масса
		/// </summary>
		[PropertyOrder(306)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbMass, Name = "Mass", Category = PlatformLocalizationDictionary.OSn)]
		[EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
		public string Mass
		{
			// Held as a string rather than a number, so its content is not checked or converted
			// here.
			get; set;
		}
		#endregion

		#region Размеры и шаблоны

		/// <summary>
		/// Высота, м
		/// </summary>
		[PropertyOrder(400)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbSizeH, Category = PlatformLocalizationDictionary.Размеры)]
		[EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
		public double DbHeight
		{
			get; set;
		}

		/// <summary>
		/// Ширина, м
		/// </summary>
		[PropertyOrder(401)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbSizeW, Category = Prisarix.PlatformLocalizationDictionary.Размеры)]
		[EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
		public double DbWidth
		{
			get; set;
		}

		/// <summary>
		/// Длина(глубина), м
		/// </summary>
		[PropertyOrder(402)]
		[DataFieldPrimitive(Text = Prisarix.PlatformLocalizationDictionary.DbSizeD, Category = Prisarix.PlatformLocalizationDictionary.Размеры)]
		[EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
		public double DbDepth
		{
			get; set;
		}

		#endregion

		/// <summary>
		/// Краткое описание выключателя
		/// </summary>
		[PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbName, Name = "Name", Category = PlatformLocalizationDictionary.Общая)]
        public override string DbName { get; set; } = string.Empty;

		/// <summary>
		/// Полное описание выключателя
		/// </summary>
		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDescription,
			Name        = "Description",
			Category    = PlatformLocalizationDictionary.Общая,
			EditorType  = typeof(MultilineEditor),
			MaxLength   = 4096)]
        public string DbDescription { get; set; } = string.Empty;

		/// <summary>
		/// Описание в спецификации
		/// </summary>
		[PropertyOrder(103)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbSpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Общая)]
		[EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
		public string DbSpecDescription { get; set; } = string.Empty;

		/// <summary>
		/// Код по классификатору
		/// </summary>
		[PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbClassificatorCode, Category = PlatformLocalizationDictionary.Андроид)]
        public string DbClassificatorCode { get; set; } = string.Empty;

		/// <summary>
		/// Нормативный документ
		/// </summary>
		[PropertyOrder(104)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.Общая)]
		[EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
		public string DbDocument { get; set; } = string.Empty;

		/// <summary>
		/// Напряжение, В
		/// </summary>
		[PropertyOrder(200)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbVoltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.DataBase)]
		[EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
		public double DbVoltage { get; set; } = 220d;

		/// <summary>
		/// Максимальное сечение подключаемого проводника
		/// </summary>
		[PropertyOrder(305)]
		[DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2, Category = PlatformLocalizationDictionary.OSn)]
		[EvosProperty(typeof(EvosMaxCordSPropertySetter), false)]
		public double DbMaxThreadSection { get; set; } = 4;

		#region IPropertyGridImageProvider members

		/// <summary>
		/// Explicit interface member, reachable only through IPropertyGridImageProvider; the
		/// null-conditional makes a missing DbImageRef yield null instead of throwing.
		/// </summary>
		IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged()
		{
			// Null-conditional invoke: with no subscribers nothing is called; the sender is this
			// record and the arguments are always EventArgs.Empty.
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Category is the series text itself, so every write to DbSeries changes it, and an unset
		/// series gives an empty category.
		/// </summary>
		[EvosProperty(typeof(EvosCategoryPropertySetter), false)]
		public override string Category => DbSeries;
	}
}
