/*
 * Describes a catalog entry for a cable canal box segment, built on DbScsCanal. It counts in
 * pieces through MeasureUnits, while the Evos export reads its unit from a separate property.
 * Packaging is given by BoxMeasureUnit and CountPerBox, and LengthInBox turns them into meters
 * through SegLength; both CountPerBox and SegLength replace zero or negative values with 1.0 on
 * write and on read. Kit flags record whether a cover and a partition come with the box.
 * CabelWidth is persisted under the field name CabelHeight, and CanalSizeMarking joins it with
 * CabelDepth, so 60 and 40 give "60x40", with numbers formatted by the current culture.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using System;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment
{
    /// <summary>
    /// Короба
    /// </summary>
    [DataType(Name = "ScsCabelCanal", Text = Localization.WireCommonLocalizationDictionary.Короба,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Короба)]
    public sealed class DbScsCabelCanal : DbScsCanal, IBoxMeasureUnit, IDbUnitOfMeasureProvider
    {
        /// <summary>
        /// Перегруженный метод ToString()
        /// </summary>
        /// <returns>Строковое значение объекта</returns>
        public override string ToString() => DbName;

        /// <summary>
        /// Устанавливает значение для свойства "Пустой объект"
        /// </summary>
        /// <param name="emptyObject"> Объект "Пустой объект" </param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // EmptyObjRef is static, so this call sets it for all instances, and a later call
            // replaces it.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Shared by all instances of this type. It stays null until SetEmptyObject is first
        /// called, since its setter is private.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Reports pieces, unlike the cover and partition entries, which report meters. It carries
        /// no Evos attribute, so the Evos unit is taken from EvosMeasurementUnit below.
        /// </summary>
        public string MeasureUnits => DataBaseLocalizationDictionary.шт.GetLocalizedString();

        /// <summary>
        /// This property, not MeasureUnits, carries the Evos measurement-unit attribute here, so
        /// the Evos unit and the piece unit are separate localized strings.
        /// </summary>
        [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter))]
        public string EvosMeasurementUnit => DataBaseLocalizationDictionary.EVOS_ОтрезокКабелеСистемы.GetLocalizedString();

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
            // Any stored value at or below zero reads as 1.0; for example, a stored 0 reads as 1.0
            // and a stored 12 stays 12.
            get => _countPerBox <= 0 ? 1.0 : _countPerBox;
            // Replaces zero or negative input with 1.0 before storing: setting -4 stores 1.0.
            set => _countPerBox = value > 0.0 ? value : 1.0;
        }

        /// <summary>
        /// Starts at 1.0 to match the DefaultValue of the data field.
        /// </summary>
        private double _countPerBox = 1.0;

        /// <summary>
        /// Длина в упаковке
        /// </summary>
        public double LengthInBox => BoxMeasureUnit switch
        {
            ScsBoxMeasureUnit.IN_METERS => CountPerBox,
            ScsBoxMeasureUnit.IN_SEGMENTS => CountPerBox * SegLength,
            _ => throw new ArgumentOutOfRangeException()
        };

        #endregion

        /// <summary>
        /// Масса
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_Кг, Category = PlatformLocalizationDictionary.Комплектация)]
        public override string Mass { get; set; } = string.Empty;

        /// <summary>
        /// Комплектация: Наличие крышки
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КрышкаВКомплекте, Category = PlatformLocalizationDictionary.Комплектация, DefaultValue = true)]
        public bool CoverInKit { get; set; } = true;

        /// <summary>
        /// Комплектация: Наличие перегородки
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПерегородкаВКомплекте, Category = PlatformLocalizationDictionary.Комплектация, DefaultValue = false)]
        public bool PartitionInKit { get; set; }

        #endregion
        
        #region Вкладка "Параметры"

        /// <summary>
        /// Длина сегмента
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаСегмента_М, Category = PlatformLocalizationDictionary.Размеры)]
        public override double SegLength
        {
            // Reads the base storage and maps a non-positive base value to 1.0, so LengthInBox in
            // IN_SEGMENTS mode multiplies by a positive length: CountPerBox 20 with SegLength 2
            // gives 40 meters, and IN_METERS would give 20.
            get => base.SegLength <= 0 ? 1.0 : base.SegLength;
            // Writes 1.0 in place of zero or negative input, so this property never passes such
            // values to the base; setting 0 and then reading gives 1.0.
            set => base.SegLength = value > 0.0 ? value : 1.0;
        }

        /// <summary>
        /// Высота короба кабельного канала
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Name = "CabelHeight", Text = WireCommonLocalizationDictionary.ВысотаКороба_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double CabelWidth { get; set; }

        /// <summary>
        /// Глубина короба кабельного канала
        /// </summary>
        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ГлубинаКороба_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double CabelDepth { get; set; }

        /// <summary>
        /// Габариты канала
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.ГабаритыКанала, Category = PlatformLocalizationDictionary.Классификация)]
        public override string CanalSizeMarking => $"{CabelWidth}x{CabelDepth}";
        #endregion
    }
}
