/*
 * Specialises the fixture node for regulating fixtures, adding Kv and regulating pressure values
 * that a property grid shows read-only. Changing DbId through the grid resets the model's real Kv
 * to the calculated one. The database picker offers only records whose pressure and Kv ranges
 * cover the calculated values. Errors extends the base list with mismatches between calculated and
 * real values, and the image provider marks the DbId row with the first of them. Every value is
 * read from the model cast to IHeatingCalcRegulationFixtureModelObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;
using static Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.PipingDB.IFaces;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems
{
    /// <summary>
    /// Регулирующая арматура
    /// </summary>
    [UsedImplicitly]
    [DeviceGroupItem(typeof(HeatingRegulationFixtureDeviceGroupItem))]
    sealed class HeatingCalcRegulationFixtureSelectEquipment : HeatingCalcFixtureSelectEquipment, IHeatingCalcRegulationFixtureSelectEquipment
    {
        public HeatingCalcRegulationFixtureSelectEquipment(IHeatingCalcFixtureModelObject modelObject) : base(modelObject)
        {
        }

        public override string Category => HtNetsLocalizationDictionary.РегулировочнаяАрматура.GetLocalizedString();

        /// <summary>
        /// For a node of this type that has errors, returns the error image with the first error
        /// text as its message. It returns null, meaning no image, when there are no errors or the
        /// object is of any other type.
        /// </summary>
        private sealed class DbIdPropertyImageProvider : IPropertyImageProvider
        {
            public PropertyImageInfo GetImage(object obj, string propertyName)
            {
                if (!(obj is HeatingCalcRegulationFixtureSelectEquipment equipment)) 
                    return null;

                var errors = equipment.Errors;
                if (errors.Any())
                    return new PropertyImageInfo(Platform.Images.Error, errors.First());
                return null;
            }
        }

        [Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.Calc, 
            HasResetMenuItem = true,  
            PropertyImageProviderType = typeof(DbIdPropertyImageProvider))]
        [PropertyOrder(100)]
        [TypeConverter(typeof(DbIdConverterWithSelector<HeatRegulationDbIdSelector>))]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        public override int DbId
        {
            get => base.DbId;
            set
            {
                // The comparison must come before the write, because afterwards base.DbId already
                // returns the new value.
                var changed = base.DbId != value;
                base.DbId = value;
                // Only a real change copies CalculatedKv into RealKv. Switching from id 5 to 7
                // does so, while setting 7 again keeps whatever RealKv was set earlier.
                if (changed)
                {
                    RegulationFixtureModelObject.RealKv = CalculatedKv;
                }
            }
        }
        
        #region Для Выбора из БД
        /// <summary>
        /// Выбор объекта из БД
        /// </summary>
        public IDataObject DbIdDataObjectSelector()
        {
            // The picker is limited to the table of the current fixture type.
            var tables = new List<Type> { DbIdType };
            var proxy = CwPlatform.ResolveNotNull<CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>();

            var tb = proxy.GetDb(typeof(DbFixture));
            // Returns null when TrySelectDbFromTables reports no selection, and the chosen record
            // otherwise.
            if (!proxy.TrySelectDbFromTables(tables, DbIdFilter, tb, out var fixture))
                return null;
            
            return fixture;
        }

        private bool DbIdFilter(object fixture)
        {
            // Fixture types that are not pressure-regulating accept every record without range
            // checks.
            if (!typeof(IDbPressureRegulationFixture).IsAssignableFrom(DbIdType))
                return true;

            var regulationFixture = fixture as IDbPressureRegulationFixture;

            // A record passes only if its pressure range is ordered and covers the calculated
            // pressure loss, and its Kv range covers the calculated Kv. For example, a pressure
            // range of 10–60 with a calculated loss of 25 passes that check. A calculated Kv of 3
            // against a Kv range of 0.5–2.5 rejects the record.
            return regulationFixture != null && regulationFixture.MaxPreassure >= regulationFixture.MinPreassure &&
                   CalculatedPressureLoss.InInterval(regulationFixture.MinPreassure, regulationFixture.MaxPreassure) &&
                   CalculatedKv.InInterval(regulationFixture.MinKv, regulationFixture.MaxKv);
        }
        #endregion

        /// <summary>
        /// Null when the model is not a regulation fixture model. The Kv and pressure properties
        /// below all read through it.
        /// </summary>
        public IHeatingCalcRegulationFixtureModelObject RegulationFixtureModelObject => FixtureModel as IHeatingCalcRegulationFixtureModelObject;

        /// <summary>
        /// Фактическая Kv
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.Kvфакт,Category = PlatformLocalizationDictionary.Calc,ReadOnly = true)]
        [PropertyOrder(105)]
        public double RealKv => RegulationFixtureModelObject.RealKv;
        
        /// <summary>
        /// Расчетная Kv
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.KvРасч, Category = PlatformLocalizationDictionary.Calc, ReadOnly = true)]
        [PropertyOrder(107)]
        public double CalculatedKv => RegulationFixtureModelObject.CalculatedKv;

        /// <summary>
        /// Фактическое регулировочное давления
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.РРегРеальное, Category = PlatformLocalizationDictionary.Calc, ReadOnly = true)]
        [PropertyOrder(110)]
        public double RealPressureLoss => RegulationFixtureModelObject.RealPressureLoss;

        /// <summary>
        /// Расчетное регулировочное давления
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.РРегРасчетное, Category = PlatformLocalizationDictionary.Calc, ReadOnly = true)]
        [PropertyOrder(120)]
        public double CalculatedPressureLoss => RegulationFixtureModelObject.CalculatedPressureLoss;


        /// <summary>
        /// Минимальная пропускная способность клапана, куб.М/Ч
        /// </summary>
        [PropertyOrder(221)]
        [Property(Text = PipingDBLocalizationDictionary.Kvmin, Category = PlatformLocalizationDictionary.Parameters, ReadOnly = true)]
        
        [DynamicPropertyFilter(typeof(RegulationFixtureModelObjectHasDbFixture))]
        public double MinKv => (RegulationFixtureModelObject as IHeatingCalcFixtureModelObject).DbFixture?.MinKv ?? 0;

        /// <summary>
        /// Максимальная пропускная способность клапана, куб.М/Ч
        /// </summary>
        [PropertyOrder(222)]
        [Property(Text = PipingDBLocalizationDictionary.Kvmax, Category = PlatformLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(RegulationFixtureModelObjectHasDbFixture))]
        public double MaxKv => (RegulationFixtureModelObject as IHeatingCalcFixtureModelObject).DbFixture?.MaxKv ?? 0;

        /// <summary>
        /// Минимальное регулировочное давление, кПа
        /// </summary>
        [PropertyOrder(223)]
        [Property(Text = PipingDBLocalizationDictionary.MinPreassure, Category = PlatformLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(RegulationFixtureModelObjectHasDbFixture))]
        public double MinPreassure => (RegulationFixtureModelObject as IHeatingCalcFixtureModelObject).DbFixture?.MinPreassure ?? 0;


        /// <summary>
        /// Максимальное регулировочное давление, кПа
        /// </summary>
        [PropertyOrder(224)]
        [Property(Text = PipingDBLocalizationDictionary.MaxPreassure, Category = PlatformLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(RegulationFixtureModelObjectHasDbFixture))]
        public double MaxPreassure => (RegulationFixtureModelObject as IHeatingCalcFixtureModelObject).DbFixture?.MaxPreassure ?? 0;
    
        /// <summary>
        /// Ошибки
        /// </summary>
        public override List<string> Errors
        {
            get
            {
                // Starts from the base list, so an unselected fixture or a diameter mismatch comes
                // first and the regulation checks are appended after it. Unlike the base, several
                // messages can be present at once.
                var errs = base.Errors;
                // Kv values are compared with EqualsWithEpsilon rather than exact equality.
                if (!CalculatedKv.EqualsWithEpsilon(RealKv))
                    errs.Add(HtNetsLocalizationDictionary.РассчитаннаяХарактеристикаПропускнойСпособностиКлапанаНеСовпадаетСРеальной.GetLocalizedString());
                if (!CalculatedPressureLoss.EqualsWithEpsilon(RealPressureLoss))
                    errs.Add(HtNetsLocalizationDictionary.РассчитанноеРегулировочноеДавлениеНеСовпадаетСРеальным.GetLocalizedString());
                // Whether the real pressure loss lies in range comes from the model's
                // CorrectRealPreassureLoss flag, not from the database limits shown above.
                if (!RegulationFixtureModelObject.CorrectRealPreassureLoss)
                    errs.Add(HtNetsLocalizationDictionary.РассчитанноеРегулировочноеДавлениеНеПопадаетВДопустимыйДиапазон.GetLocalizedString());
                return errs;
            }
        }
    }
}
