/*
 * Abstract base for knife-switch catalog entries, exposing electrical, mechanical and design
 * values to a property grid through attributes that set their order, category and localized
 * captions. Purpose, DbSeries and Poles are combined into the read-only Category string, which is
 * why the Purpose and Poles setters go through SetCategoryChangedValue. Both GetShortName and
 * NameNcu_OR_DbName fall back from NameConsistingOfNcu to DbName. The grid image is read from
 * DbImageRef, and subclasses must supply GetDefaultShortName and FiderGadgetName.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Kit.ImageContainer;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    ///     Базовый класс рубильников
    /// </summary>
    public abstract class DbElKnifeSwitchBase: ElDbCommutationalDeviceBase, IPropertyGridImageProvider,
        IDbFiderGadget, IDbIsModuleProvider
    {
        #region Constructors
        protected DbElKnifeSwitchBase()
        {
        }
        #endregion

        #region Metods
        public abstract string GetDefaultShortName();
        [SuppressMessage("ReSharper", "VirtualMemberNeverOverriden.Global")]
        public abstract string FiderGadgetName
        {
            get;
        }

        /// <summary>
        /// Returns the catalog name instead of the type name, so lists and debug views show DbName.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }
        #endregion

        #region Common properties
        #region Property: Purpose
        /// <summary>
        /// Starts as an empty string, but the setter can still store null, which the getter
        /// handles.
        /// </summary>
        private string _purpose = string.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Назначение,
            Category = PlatformLocalizationDictionary.Main,
            Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел,
            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Purpose
        {
            get
            {
                // A null stored by the setter is reported as an empty string, so Category and
                // other readers of Purpose never receive null.
                if (_purpose == null)
                {
                    return string.Empty;
                }

                return _purpose;
            }
            // Purpose is the first part of Category, so it is assigned through the category-aware
            // setter rather than a plain field write.
            set => SetCategoryChangedValue(ref _purpose, value);
        }
        #endregion

        #region Property: Note

        /// <summary>
        /// The default caption is localized once, when the instance is constructed, using whatever
        /// language is active at that moment.
        /// </summary>
        private string _nameConsistingOfNcu = PlatformLocalizationDictionary.Электроаппарат.GetLocalizedString();

        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Category = PlatformLocalizationDictionary.Main)]
        public string NameConsistingOfNcu
        {
            get => _nameConsistingOfNcu;
            set
            {
                _nameConsistingOfNcu = value;
                // Raises PropertyChanged for "Text" rather than for this property's own name, so
                // only listeners bound to "Text" are told that the NCU name changed.
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Read-only value for specifications: a null or empty NameConsistingOfNcu yields DbName,
        /// so "" gives the catalog name while "QS1" gives "QS1".
        /// </summary>
        [SpecField(Text = "NameNcu/(DbName if NameNcu empty)", Category = PlatformLocalizationDictionary.Main)]
        public string NameNcu_OR_DbName
        {
            get
            {
                if (!string.IsNullOrEmpty(NameConsistingOfNcu))
                {
                    return NameConsistingOfNcu;
                }

                return DbName;
            }
        }

        public PhaseCountEnum PhaseCount
        {
            get
            {
                // Maps pole layouts to phases: 1P, 1PN and 2P give ONE, while 3P, 3PN and 4P give
                // THREE. For example, a two-pole switch still counts as single-phase.
                switch (Poles)
                {
                    case ElPoleCountEnum.PC_1P:
                    case ElPoleCountEnum.PC_1PN:
                        return PhaseCountEnum.ONE;
                    case ElPoleCountEnum.PC_2P:
                        return PhaseCountEnum.ONE;
                    case ElPoleCountEnum.PC_3P:
                    case ElPoleCountEnum.PC_3PN:
                    case ElPoleCountEnum.PC_4P:
                        return PhaseCountEnum.THREE;
                }

                // Any pole value not listed in the switch is treated as single-phase.
                return PhaseCountEnum.ONE;
            }
        }
        #endregion
        #region Property: Voltage (DbVoltage.AsString)
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение_В, Name = "Voltage",
            Category = PlatformLocalizationDictionary.ElectricalCharacteristics)]
        [EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
        public double DbVoltage
        {
            // New instances start at 380.
            get;
            set;
        } = 380;
        #endregion
        #region Property: DbNominalCur (NominalCurrentInAmperes.AsString)
        /// <summary>
        ///     Номинальный ток
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Ток_А, Name = "NominalCurrent",
            Category = PlatformLocalizationDictionary.ElectricalCharacteristics)]
        [EvosProperty(typeof(EvosAcEquipmentRatedCurrentPropertySetter), false)]
        public double DbNominalCur
        {
            // New instances start at 5.
            get;
            set;
        } = 5;
        #endregion
        #region Property: ElPoleCount (DbPoleCount.AsString)
        /// <summary>
        ///     Кол-во полюсов
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.PoleCount, Name = "Poles", Category = PlatformLocalizationDictionary.ElectricalCharacteristics,
            DefaultValue = ElPoleCountEnum.PC_3P)]
        [EvosProperty(typeof (EvosElPoleCountEnumPropertySetter), false)]
        public ElPoleCountEnum Poles
        {
            get => _dbPoleCount;
            // Poles feeds the scheme part of Category, so it also uses the category-aware setter.
            set => SetCategoryChangedValue(ref _dbPoleCount, value);
        }
        /// <summary>
        /// Starts at PC_3P, which matches the DefaultValue declared on the Poles attribute.
        /// </summary>
        private ElPoleCountEnum _dbPoleCount = ElPoleCountEnum.PC_3P;
        #endregion
        #region Property: MaxDynCurrent (MaxElDynCurrent.AsString)
        /// <summary>
        ///     Номинальный ток динамической стойкости. кА
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальныйУсловныйТокКороткогоЗамыкания_Icm_КА,
            Name = "MaxDynCurrent", Category = PlatformLocalizationDictionary.ElectricalCharacteristics)]
        public double MaxDynCurrent
        {
            get;
            set;
        }
        #endregion
        #region Property:ActiveResistance
        private double _activeResistance;

        /// <summary>
        ///     Активное сопротивление (МОм)
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм, Name = "ActiveResistance",
            Category = PlatformLocalizationDictionary.MechanicalCharacteristics)]
        public double ActiveResistance
        {
            get
            {
                // The negated comparison also catches NaN, because NaN > 0 is false. Zero,
                // negative and NaN values all read as 0; for example, -1.5 reads as 0 and 2.4
                // reads as 2.4.
                if (!(_activeResistance > 0))
                {
                    return 0;
                }
                return _activeResistance;
            }
            set => _activeResistance = value;
        }
        #endregion
        #region Property: MaxCordS
        /// <summary>
        ///     Максимальное сечение кабеля (мм2)
        /// </summary>
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Макс_СечениеПроводника, Name = "MaxCordS",
            Category = PlatformLocalizationDictionary.CommutationWireChannel)]
        public double DbMaxCordS
        {
            get;
            set;
        }
        #endregion
        #region Property: Module
        /// <summary>
        ///  Модульный
        /// </summary>
        [PropertyOrder(503)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный,
            Category = PlatformLocalizationDictionary.Design)]
        public bool DbIsModule
        {
            get;
            set;
        }
        #endregion
        #region Property: Количество модулей
        /// <summary>
        ///  Количество модулей
        /// </summary>
        [PropertyOrder(504)]
        [DynamicPropertyFilter(typeof (DbIsModule))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт,
            Category = PlatformLocalizationDictionary.Design)]
        public double DbModuleCount
        {
            get;
            set;
        }
        #endregion
        #endregion
        #region  ICategory

        public override String Category
        {
            // Joins Purpose, DbSeries and the localized scheme template filled with the pole
            // count's enum string value through StringUtils.CombineCategory. Changing any of these
            // three inputs changes the result.
            get { return StringUtils.CombineCategory(Purpose, DbSeries, string.Format(ElsLocalizationDictionary.Схема__0_.GetLocalizedString<ElsLocalizationDictionary>(), EnumManager.GetStringValue(typeof(ElPoleCountEnum), Poles))); }
            // Assignments are discarded, so Category is always derived from its parts and can
            // never be set directly.
            set {}
        }

        #endregion
        #region IDbShortNameProvider Members

        /// <summary>
        ///     If NameConsistingNcu empty return DbName
        /// </summary>
        public string GetShortName()
        {
            // Uses the same fallback rule as NameNcu_OR_DbName; if either one changes, change the
            // other to match.
            if (!string.IsNullOrEmpty(NameConsistingOfNcu))
            {
                return NameConsistingOfNcu;
            }
            return DbName;
        }

        #endregion
        #region IPropertyGridImageProvider Members

        /// <summary>
        /// Explicit interface member: the result is null when DbImageRef is null, because of the
        /// null-conditional access.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage
            => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // Sends this object as the sender. Because of the null-conditional invoke, the call
            // does nothing when there are no subscribers.
            PropertyGridImageChanged?.Invoke(this, e);
        }
        #endregion
    }
}
