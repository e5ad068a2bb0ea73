/*
 * Describes an electric engine as a loading-equipment object. It sets its title, image, schema
 * name and loading category, and turns itself into consumer data. GetConsumerData first refreshes
 * power through UpdateConsumerGxAndRtm. It then yields at most one consumer, built by
 * InitConsumerData only when both GxlGroup and TechEquip are set.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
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
    [UgoType(3048, Version = 27,
        Text = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary.OBJ_ELEC_ENGINE)]
    public sealed class ElEngine : ElLoadingEq
    {
        /// <summary>
        /// Equal to the Version in the UgoType attribute above, but the two are separate literals,
        /// so raising one leaves the other unchanged.
        /// </summary>
        public const int Version = 27;

        public ElEngine(IAcadNet net, IContainer container)
            : base(net, container)
        {
            TitleName = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.PRODUCT_NAME22);
        }

        /// <summary>
        /// Takes the container from CwPlatform instead of from the caller, then runs the same title
        /// setup as the main constructor.
        /// </summary>
        public ElEngine(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        /// <summary>
        /// Hides the base Label with new so the property grid shows it read-only in the Misc
        /// category; the value itself is still base.Label.
        /// </summary>
        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.CategoryMisc, ReadOnly = true)]
        public new string Label => base.Label;

        public override Enum Image => ElectricaImages.Engine;


        /// <summary>
        /// The refresh runs before the null checks, so power values are updated even when the
        /// method returns an empty list.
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
        /// With no TechEquip the phase count falls back to p2PE, so an engine without equipment
        /// still yields a pole count.
        /// </summary>
        public override DbFider.PhaseCountEnum ActualPoleCount() //Для генерации ID потребителя
            => TechEquip?.PhaseCount ?? FiderConst.p2PE;  

        protected override string DefaultComment => LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.PRODUCT_NAME22);

        public override string SchemaName => "SCHEMA_ENGINE_CONSUMER";

        public override string ConsumerSeries => ConsumerType;

        public override string GetDefConsumerName()
        {
            return LocalizationManager.Localize(ElsLocalizationDictionary.PRODUCT_NAME22);
        }

        public override LoadingCategory DefaultLoadingCategory => LoadingCategory.Engine;
    }
}
