/*
 * Describes a catalog entry for a cable canal cover that is counted and packed by length in
 * meters. The static EmptyObjRef holds the empty object passed to SetEmptyObject. Packaging is
 * given by BoxMeasureUnit and CountPerBox, and LengthInBox combines them with CoverLength to give
 * meters per package. Both the packaging count and the cover length read as 1.0 when they are zero
 * or negative, so such values never reach LengthInBox. DbСcCoverAndPartitionConverter also creates
 * instances of this type, filling in width, length and mass from the obsolete supplement entry.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment
{
    /// <summary>
    /// Класс элемента бд - Крышка кабельного канала
    /// </summary>
    [DataType(Name = "DcCableCanalCover", Text = WireCommonLocalizationDictionary.Крышки, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Короба)]
    public sealed class DbCableCanalCover : DbAcadDbData, ISpecEquipCountProvider, IBoxMeasureUnit, IDbUnitOfMeasureProvider
    {
        #region Override Methods

        /// <summary>
        /// Устанавливает значение для свойства "Пустой объект"
        /// </summary>
        /// <param name="emptyObject"> Объект "Пустой объект" </param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The reference is static, so one call sets it for every cover instance, and a later
            // call replaces it.
            EmptyObjRef = emptyObject;
        }

        #region Properties

        /// <summary>
        /// Объект "Пустой объект"
        /// </summary>
        public static IDbObject EmptyObjRef { get;  private set; }

        #endregion

        #endregion

        #region Override method
        /// <summary>
        /// Перегруженный метод ToString()
        /// </summary>
        /// <returns>Строковое значение объекта</returns>
        public override string ToString() => DbName;
        #endregion

        #region Properties

        /// <summary>
        /// This property reports meters, matching the explicit CountType below.
        /// </summary>
        [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter))]
        public string MeasureUnits => WireCommonLocalizationDictionary.М_.GetLocalizedString();

        
        #region Отображаемые по умолчанию вкладка Таблица

        /// <summary>
        /// Идентификатор серии производителя
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.Классификация)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.Классификация,
            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldPrimitiveTableFieldName("PrevDbSeries", "CurrentDbSeries", nameof(DbSeries))]
        public override string DbSeries { get => base.DbSeries; set => base.DbSeries = value; }

        #region Упаковка

        /// <summary>
        /// Единица измерения количества в упаковке
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияВУпаковке, Category = PlatformLocalizationDictionary.Классификация,
            DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        public ScsBoxMeasureUnit BoxMeasureUnit { get; set; }

        /// <summary>
        /// Количество единиц измерения в упаковке
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М, Category = PlatformLocalizationDictionary.Классификация, DefaultValue = 1.0)]
        [DynamicPropertyText(typeof(PropertyBuilder.CountPerBoxText))]
        public double CountPerBox
        {
            // Returns 1.0 for any stored value at or below zero, so readers never see a zero or
            // negative count; for example, a stored 0 reads as 1.0 and a stored 2.5 stays 2.5.
            get => _countPerBox <= 0 ? 1.0 : _countPerBox;
            // The setter applies the same rule before storing: setting -3 stores 1.0, and setting
            // 50 stores 50.
            set => _countPerBox = value > 0.0 ? value : 1.0;
        }

        /// <summary>
        /// Starts at 1.0 to match the DefaultValue declared on the data field.
        /// </summary>
        private double _countPerBox = 1.0;

        /// <summary>
        /// Длина в упаковке
        /// </summary>
        public double LengthInBox => BoxMeasureUnit switch
        {
            ScsBoxMeasureUnit.IN_METERS => CountPerBox,
            ScsBoxMeasureUnit.IN_SEGMENTS => CountPerBox * CoverLength,
            _ => throw new ArgumentOutOfRangeException()
        };

        #endregion

        /// <summary>
        /// Масса
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_Кг, Category = PlatformLocalizationDictionary.Специф)]
        public override string Mass { get; set; } = string.Empty;

        #endregion

        #region Вкладка "Параметры"

        /// <summary>
        /// Ширина крышки
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаКрышки_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double CoverWidth { get; set; }

        /// <summary>
        /// Длина крышки
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаКрышки_М, Category = PlatformLocalizationDictionary.Размеры)]
        public double CoverLength
        {
            // A zero or negative stored length reads as 1.0, which keeps LengthInBox positive in
            // IN_SEGMENTS mode: CountPerBox 10 with CoverLength 3 gives 30 meters, and with
            // CoverLength 0 it gives 10. IN_METERS returns CountPerBox alone, and any other unit
            // throws ArgumentOutOfRangeException.
            get => _coverLength <= 0.0 ? 1.0 : _coverLength;
            // Unlike CountPerBox, this setter stores the value as given, so the 1.0 fallback
            // applies only on read and a stored 0 stays in the field.
            set => _coverLength = value;
        }

        /// <summary>
        /// Initial value 1.0, the same value the getter uses as its fallback.
        /// </summary>
        private double _coverLength = 1.0;
        #endregion

        #endregion

        #region Interface methods

        /// <summary>
        /// Explicit interface implementation, so the count type is reachable only through
        /// ISpecEquipCountProvider. It returns the same localized meter unit as MeasureUnits, so
        /// specification counts and catalog units agree.
        /// </summary>
        string ISpecEquipCountProvider.CountType => WireCommonLocalizationDictionary.М_.GetLocalizedString();
        #endregion
    }
}
