/*
 * Describes one catalog record for the property grid and the database. It groups general,
 * electrical, environment and dimension fields by category and grid order, and some of them carry
 * legacy column names so older tables still load. The record's category is built from its purpose
 * and series. Its short name comes from the NKU name or, failing that, from DbName, and feeder
 * gadgets use it to label the device. Several members used here, such as DbName, DbSeries,
 * DbImageRef and SetCategoryChangedValue, come from the base class.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using System;
using System.ComponentModel;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Fixes the grid category sequence; categories not listed here fall outside this ordering.
    /// </summary>
    [CategoryOrders(PlatformLocalizationDictionary.IDS_GENERAL, 1, PlatformLocalizationDictionary.ELECTRIC, 2, PlatformLocalizationDictionary.IDS_ELECTRO, 3, PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, 4,
                  PlatformLocalizationDictionary.IDS_ALL, 5, PlatformLocalizationDictionary.IDS_DIMENSIONS, 6)]
    [DataType(Text = ElsLocalizationDictionary.Предохранители, Category = ElsLocalizationDictionary.КоммутационныеАппараты, Name = "ElSafeDevice")]
    public sealed class DbElSafeDevice : ElDbCommutationalDeviceBase, IPropertyGridImageProvider, IDbFiderGadget, ICurrentScaleProvider
    {
        /// <summary>
        /// Lists and pickers show the catalog name rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

        private string _purpose = string.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_PURPOSE, Category = PlatformLocalizationDictionary.IDS_GENERAL, Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Purpose
        {
            // A null set through SetCategoryChangedValue still reads back as an empty string, so
            // CombineCategory never receives null from here.
            get { return _purpose == null ? string.Empty : _purpose; }
            // This goes through SetCategoryChangedValue, as the reactor's series setter does,
            // because Category is built from this value.
            set { SetCategoryChangedValue(ref _purpose, value); }
        }

        /// <summary>
        /// New records start at 380, unlike the reactor's 220.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Voltage, Name = "Voltage", Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double Voltage { get; set; } = 380.0;

        /// <summary>
        /// The initializer gives a fresh record a nominal current of 5 before anything is loaded or
        /// edited.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.NominalCurrent, Name = "NominalCurrent", Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double NominalCur { get; set; } = 5;

        /// <summary>
        /// The attribute's default is PC_3P, but the property has no initializer, so a freshly
        /// constructed object holds the enum's zero value until it is loaded or set.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.PoleCount, Name = "DbPoleCountEnum", Category = PlatformLocalizationDictionary.ELECTRIC, DefaultValue = ElPoleCountEnum.PC_3P)]
        [
            EvosProperty(typeof(EvosElPoleCountEnumPropertySetter), false)
        ]
        public ElPoleCountEnum DbPoleCount { get; set; }

        /// <summary>
        /// Free text rather than a number; the list converter offers values already stored in this
        /// field. The legacy column names let older databases load into it.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.УставкаПлавкойВставки_А,
            Category = PlatformLocalizationDictionary.ELECTRIC, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldPrimitiveTableFieldName("CurScale", "CurrentScale", "Scale")]
        public string CurrentScale { get; set; }

        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ПредельнаяКоммутационнаяСпособность_КА, 
            Name = "MaxCommutation", Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double MaxCommutation { get; set; }
       
        #region Неэлектрические параметры
        /// <summary>
        /// Starts as the localized "name is empty" text, so the short name is that placeholder
        /// until edited or cleared.
        /// </summary>
        private string _nameConsistingOfNcu = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.NameIsEmpty);

        /// <summary>
        /// Order 105 and the general category place this next to the name fields in the grid, even
        /// though it sits inside the non-electrical region.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        public string NameConsistingOfNcu
        {
            get => _nameConsistingOfNcu;
            set
            {
                _nameConsistingOfNcu = value;
                // The change is raised for "Text" because the displayed short name is read from
                // this value first.
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        [SpecField(Text = $"NameNcu/(DbName if NameNcu empty)", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        public string NameNcu_OR_DbName
        {
            get
            {
                // Clearing the field to an empty string makes the spec text fall back to DbName,
                // while the initial localized placeholder counts as a real value.
                return string.IsNullOrEmpty(NameConsistingOfNcu)
                    ? DbName
                    : NameConsistingOfNcu;
            }
        }

        /// <summary>
        /// Negative or zero stored values read back as 0; the raw value is still kept as entered.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм, 
            Name = "ActiveResistance", Category = PlatformLocalizationDictionary.IDS_ELECTRO)]
        public double ActiveResistance
        {
            get
            {
                // A stored value of -2 reads as 0 and 0.5 reads as 0.5; NaN fails the comparison
                // and also reads as 0.
                if (_activeResistance > 0)
                    return _activeResistance;
                return 0.0;
            }
            // The raw value is stored unchanged, so it can be saved as it was entered.
            set => _activeResistance = value;
        }
        private double _activeResistance;

        /// <summary>
        /// Orders 399 and 403 place protection degree and climate around MaxCordS in the
        /// environment category.
        /// </summary>
        [PropertyOrder(399)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegree, Name = "SafeDegree", Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, HasResetMenuItem = true)]
        public override SafeDegree DbSafeDegree { get; set; }

        [PropertyOrder(403)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Name = "Climate", Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, HasResetMenuItem = true)]
        public override ClimateTable DbClimate { get; set; }

        /// <summary>
        /// This shares order 304 with ActiveResistance, but the two sit in different categories, so
        /// they never compete for a position.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Макс_СечениеПроводника_Мм_2, 
            Name = "MaxCordS", Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS)]
        public double MaxCordS { get; set; }
        #endregion

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_HEIGHT_MM, 
            Category = PlatformLocalizationDictionary.IDS_DIMENSIONS, Name = "Height")]
        public override double DbHeight { get; set; }

        /// <summary>
        /// The old names let a width stored under PrevWidth, DbWidth or Width load into this field.
        /// </summary>
        [PropertyOrder(501)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_WIDTH_MM, 
            Category = PlatformLocalizationDictionary.IDS_DIMENSIONS, Name = "Width")]
        [DataOldPrimitiveTableFieldName("PrevWidth", "DbWidth", "Width")]
        public override double DbWidth { get; set; }

        /// <summary>
        /// Likewise, a depth stored under PrevDepth, Depth or DbDepth loads here.
        /// </summary>
        [PropertyOrder(502)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_LENGTH_MM, 
            Category = PlatformLocalizationDictionary.IDS_DIMENSIONS, Name = "Depth")]
        [DataOldPrimitiveTableFieldName("PrevDepth", "Depth", "DbDepth")]
        public override double DbDepth { get; set; }

        /// <summary>
        /// The category is built from purpose and series, so editing either moves the fuse; the
        /// setter ignores assignments.
        /// </summary>
        public override string Category
        {
            // Purpose never yields null, so only DbSeries can reach CombineCategory empty or
            // unset.
            get { return StringUtils.CombineCategory(Purpose, DbSeries); }
            // Assignments are discarded, so the category can only change through Purpose or
            // DbSeries.
            set { }
        }

        /// <summary>
        /// Same rule as NameNcu_OR_DbName: only a null or empty NKU name falls back to DbName.
        /// </summary>
        public string GetShortName()
        {
            if (!string.IsNullOrEmpty(NameConsistingOfNcu))
                return NameConsistingOfNcu;
            return DbName;
        }

        public string GetDefaultShortName()
        {
            // Gives a fixed localized label for use when no record-specific name is wanted.
            return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Пред_);
        }

        #region Реализация IDbFiderGadgetProvider
        /// <summary>
        /// The gadget name is resolved through LocalizationManager.Localize, not through
        /// GetLocalizedString as the short names are.
        /// </summary>
        public string FiderGadgetName => LocalizationManager.Localize(ElsLocalizationDictionary.SafeFuse);
        #endregion

        #region Реализация IPropertyGridImageProvider

        /// <summary>
        /// Returns null when no image is assigned, so the grid shows nothing.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Stores the shared empty instance in a static that is separate from the reactor's.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// The static is shared by every instance of this class, so each call to SetEmptyObject
        /// replaces it for all of them.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
