/*
 * Database record for a gutter partition, holding its geometry, mass and packaging data.
 * LengthInBox derives how many meters one package holds from BoxMeasureUnit and CountPerBox,
 * multiplying by PartitionLength when packaging is counted in segments. CountPerBox and
 * PartitionLength both read as 1 whenever their stored value is not positive, so this derived
 * length stays positive. The empty-object reference is static, so it is shared by every instance.
 */
using System;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Db;


using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Data.DbObjects;
using Prisarix.CAE.Db.DbMaterialSet;


namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment {
    [DataType(Text = WireCommonLocalizationDictionary.Перегородки,
        Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки_СекцииПрямые)] 
    public sealed class DbScsGutterPartition :
        DbAcadDbData,
        ISpecEquipCountProvider,
        IBoxMeasureUnit,
        IDbUnitOfMeasureProvider {
        #region Overrides

        /// <summary>
        /// Writes the static EmptyObjRef, so the latest call replaces the reference for all
        /// instances.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject) {
            EmptyObjRef = emptyObject;
        }

        #endregion

        public static IDbObject EmptyObjRef { get; private set; }

        #region Overrides of DbAcadDbData

        public override string ToString() {
            return DbName;
        }

        #region Implementation of ISpecEquipProvider

        [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter), false)]
        public string MeasureUnits {
            // Always the localized М string, regardless of BoxMeasureUnit.
            get { return DataBaseLocalizationDictionary.М.GetLocalizedString(); }
        }

        /// <summary>
        /// Starts at 1 to match the field's DefaultValue.
        /// </summary>
        private double _countPerBox = 1;

        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияВУпаковке,
            Category = PlatformLocalizationDictionary.Характеристики,
            DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        public ScsBoxMeasureUnit BoxMeasureUnit { get; set; }

        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М,
            Category = PlatformLocalizationDictionary.Характеристики,
            DefaultValue = 1d)]
        [DynamicPropertyText(typeof(PropertyBuilder.CountPerBoxText))]
        public double CountPerBox {
            get { return _countPerBox <= 0 ? 1 : _countPerBox; }
            // Zero, negative and NaN inputs all fail the comparison and are stored as 1.
            set { _countPerBox = value > 0 ? value : 1; }
        }

        public double LengthInBox {
            get {
                // Example: IN_SEGMENTS with CountPerBox 4 and PartitionLength 2.5 gives 10 meters;
                // IN_METERS with CountPerBox 4 gives 4.
                switch (BoxMeasureUnit) {
                    case ScsBoxMeasureUnit.IN_METERS:
                        return CountPerBox;
                    case ScsBoxMeasureUnit.IN_SEGMENTS:
                        return CountPerBox * PartitionLength;
                    default:
                        // Any BoxMeasureUnit value other than the two handled cases throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        

        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Масса_Кг_м,
            Category = PlatformLocalizationDictionary.LinkedToDb)]
        public override string Mass { get; set; } = string.Empty;

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаПерегородки_Мм,
            Category = PlatformLocalizationDictionary.Геометрия)]
        public double PartitionHeight { get; set; }

        private double _partitionLength = 1;

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаПерегородки_М,
            Category = PlatformLocalizationDictionary.Геометрия, DefaultValue = 1d)]
        public double PartitionLength {
            // Unlike CountPerBox, the setter keeps the raw value: after setting 0 or -2 the field
            // holds it, but every read returns 1.
            get { return _partitionLength <= 0 ? 1 : _partitionLength; }
            set { _partitionLength = value; }
        }

        /// <summary>
        /// Explicit implementation, so the count type is reachable only through
        /// ISpecEquipCountProvider.
        /// </summary>
        string ISpecEquipCountProvider.CountType
            => WireCommonLocalizationDictionary.М_.GetLocalizedString();

        #endregion
        #endregion
    }
}
