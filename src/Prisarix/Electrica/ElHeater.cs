/*
 * Describes an electric heater as a loading-equipment object with the Heating loading category and
 * its own schema name and image. GetConsumerData refreshes power with UpdateConsumerGxAndRtm. It
 * then returns an empty list when GxlGroup or TechEquip is missing, and otherwise a single
 * consumer from InitConsumerData.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using FiderConst = Prisarix.ObjectLib.WireCommon.Db.DbFider.FiderConsts;

namespace Prisarix.Electrica
{
    [CategoryOrders(PlatformLocalizationDictionary.CategoryMisc, 1,
        PlatformLocalizationDictionary.Database, 2,
        Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary.Engine, 3,
        PlatformLocalizationDictionary.CategoryComment, 4
        )]
    [UgoType(3049, Version = 27,
        Text = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary.OBJ_ELEC_HEATER)]
    public sealed class ElHeater : ElLoadingEq
    {
        /// <summary>
        /// Kept equal to the Version in the UgoType attribute only by hand, since both are
        /// literals.
        /// </summary>
        public const int Version = 27;

        /// <summary>
        /// Only the net is passed on here. TitleName, DefaultComment and GetDefConsumerName all
        /// read the same PRODUCT_NAME string.
        /// </summary>
        public ElHeater(IAcadNet net)
            : base(net)
        {
            TitleName = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.PRODUCT_NAME);
        }

        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.CategoryMisc, ReadOnly = true)]
        public new string Label => base.Label;

        public override Enum Image => ElectricaImages.Heater;

        /// <summary>
        /// Power is refreshed even when the list comes back empty, because the update precedes the
        /// null checks.
        /// </summary>
        public override List<IConsumerData> GetConsumerData()
        {
            //Обновляем потребляемую мощность
            UpdateConsumerGxAndRtm();

            //Создаем потребитель
            var list = new List<IConsumerData>();
            if (this.GxlGroup == null || TechEquip == null)
                return list;
            list.Add(InitConsumerData());
            return list;
        }

        /// <summary>
        /// With no TechEquip the phase count falls back to p2PE.
        /// </summary>
        public override DbFider.PhaseCountEnum ActualPoleCount() //Для генерации ID потребителя
            => TechEquip?.PhaseCount ?? FiderConst.p2PE;

        protected override string DefaultComment => LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.PRODUCT_NAME);

        public override string SchemaName => "SCHEMA_HEATER_CONSUMER";

        /// <summary>
        /// The series reported for the consumer is the consumer type itself.
        /// </summary>
        public override string ConsumerSeries => ConsumerType;

        public override string GetDefConsumerName()
        {
            return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.PRODUCT_NAME);
        }

        /// <summary>
        /// Unlike the engine class, which reports Engine, this category is Heating.
        /// </summary>
        public override LoadingCategory DefaultLoadingCategory => LoadingCategory.Heating;
    }
}
