/*
 * Models a frequency transformer placed on a feeder as a device gadget, with its catalogue record
 * read through Db. The record supplies the phase count and nominal power, which appear as
 * read-only properties. The power is also formatted into the characteristics text. The
 * specification count is computed from the owning feeder's phase count once the transformer sits
 * on a feeder. Before that, the count is whatever value was last assigned.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Evos.CommonValueObjects;
using Evos.Api.Common.Families;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.SP130;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [Serializable, DbMapType(typeof(DbElFrequenceTransformer))]
    [SpecTable(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElFrequenceTransformer)]
    [SpecTableSb(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElFrequenceTransformer)]
    [UgoType(3078, Text = ElsLocalizationDictionary.ElFrequenceTransformer, Version = Version)]
    public sealed class ElFrequenceTransformer : ElFiderGadget
    {
        public const int Version = 6;
        /// <summary>
        /// Backing value for SpecCount, returned only while Fider is null; the setter writes here
        /// even when the getter ignores it.
        /// </summary>
        private double _specCount = 1;
        public ElFrequenceTransformer(IAcadNet net)
            : base(net)
        {
            // Starting as a Device makes FiderGadgetCode return the FR2 abbreviation and SpecCount
            // take its phase-based branch unless the type is changed later.
            FiderGadgetType = ElFiderGadgetType.Device;
        }

        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbElFrequenceTransformer Db
        {
            // Yields null when DbRef holds a record of another type, which is why PhaseCount and
            // Pnom fall back to ONE and 0.
            get { return DbRef as DbElFrequenceTransformer; }
        }

        protected override IDbObject EmptyDbRef() { return DbElFrequenceTransformer.EmptyObjRef; }
        protected override int GetDbId()
        {
            return DbId;
        }
        private bool IsSingleDevice
        {
            get { return Fider?.MainAcadNodeOwner is ElSingleBox; }
        }
        public override Enum Image
        {
            get { return ElectricaImages.FreqTransformer; }
        }
        public override string ToString()
        {
            return Db.DbName;
        }

        public override string FiderGadgetCode
        {
            get
            {
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.Device: return LocalizationManager.Localize(ElsAbbreviationLocalizationDictionary.FR2);
                    // Any gadget type other than Device has no code and shows an empty string.
                    default: return string.Empty;
                }
            }
        }

        [PropertyOrder(101)]
        [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.Phase, Category = PlatformLocalizationDictionary.ClassifCat_Electricity, ReadOnly = true)]
        public DbFider.PhaseCountEnum PhaseCount
        {
            get { return Db?.PhaseCount ?? DbFider.PhaseCountEnum.ONE; }
        }


        [PropertyOrder(102)]
        [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.Pnom, Category = PlatformLocalizationDictionary.ClassifCat_Common, ReadOnly = true)]
        public double Pnom
        {
            get { return Db?.DbPower ?? 0; }
        }

        [PropertyOrder(200)]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.MarkerCountFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Common, ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.MarkerCountFieldText)]
        public override double SpecCount
        {
            get
            {
                // A transformer not yet attached to a feeder reports the stored count (1 unless
                // set).
                if (Fider == null) return _specCount;
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.Device:
                        var fider = Fider;

                        // A single-phase transformer on a two-phase feeder counts as 3 units; for
                        // example, feeder TwoPhase with Db.PhaseCount ONE gives 3, while any other
                        // pairing gives 1.
                        if (fider != null && fider.PhaseCount == DbFider.PhaseCountEnum.TwoPhase && Db.PhaseCount == DbFider.PhaseCountEnum.ONE) return 3;
                        return 1;
                    default: return 1;
                }
            }
            set { _specCount = value; }
        }

        protected override string FiderGadgetCharacteristics
        {
           
            // Pnom is formatted by DoubleParser and inserted into the localized FR3_P1 template,
            // so a missing record shows a power of 0.
            get { return string.Format(LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.FR3_P1), DoubleParser.ToString(Pnom, null)); }
        }
    }
}
