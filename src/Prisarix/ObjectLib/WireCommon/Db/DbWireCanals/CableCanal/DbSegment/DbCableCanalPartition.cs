/*
 * Describes a catalog entry for a cable canal partition, counted and packed by length in meters.
 * Like the cover entry, it has a static EmptyObjRef set through SetEmptyObject, a guarded
 * CountPerBox, and a LengthInBox that derives meters per package from BoxMeasureUnit. Here the
 * segment length comes from Length, which has no fallback, so in IN_SEGMENTS mode LengthInBox is
 * CountPerBox multiplied by Length exactly as stored. Partitions created by
 * DbСcCoverAndPartitionConverter take their height from the obsolete entry's PartitionHeight and
 * get Length 0.0.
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
    /// класс элемента бд - Перегородка кабельного канала
    /// </summary>
    [DataType(Name = nameof(DbCableCanalPartition), Text = WireCommonLocalizationDictionary.Перегородки, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Короба)]
    public sealed class DbCableCanalPartition : DbAcadDbData, ISpecEquipCountProvider, IBoxMeasureUnit, IDbUnitOfMeasureProvider
    {
        #region Override methods

        /// <summary>
        /// Устанавливает значение для свойства "Пустой объект"
        /// </summary>
        /// <param name="emptyObject"> Объект "Пустой объект" </param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The reference is static, so it is shared by every partition instance, and each call
            // overwrites the previous value.
            EmptyObjRef = emptyObject;
        }

        #region Properties

        /// <summary>
        /// Объект "Пустой объект"
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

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
        /// This property reports meters, matching CountType below.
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
            // Any stored value at or below zero reads as 1.0; for example, a stored -1 reads as
            // 1.0 and a stored 6 reads as 6.
            get => _countPerBox <= 0 ? 1.0 : _countPerBox;
            // Non-positive input is replaced by 1.0 before storing. With CountPerBox 4 and Length
            // 2.5, LengthInBox gives 10 in IN_SEGMENTS mode and 4 in IN_METERS mode, and any other
            // unit throws ArgumentOutOfRangeException.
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
            ScsBoxMeasureUnit.IN_SEGMENTS => CountPerBox * Length,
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
        /// Высота перегородки
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаПерегородки_Мм, Category = PlatformLocalizationDictionary.Размеры)]
        public double Height { get; set; }

        /// <summary>
        /// Длина перегородки
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаПерегородки_М, Category = PlatformLocalizationDictionary.Размеры)]
        public double Length { get; set; }

        #endregion

        #endregion

        #region Interface methods

        /// <summary>
        /// Explicit interface implementation, visible only through ISpecEquipCountProvider. It
        /// returns the same localized meter unit as MeasureUnits, so specification counts are
        /// expressed in meters.
        /// </summary>
        string ISpecEquipCountProvider.CountType => WireCommonLocalizationDictionary.М_.GetLocalizedString();
        #endregion
    }
}
