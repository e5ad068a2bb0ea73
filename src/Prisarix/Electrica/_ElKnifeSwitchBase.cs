/*
 * Provides a shared base for knife-switch feeder gadgets. Its Db record supplies the nominal
 * current and pole count, both shown read-only. The specification count comes from the pole count
 * once the gadget sits on a feeder. The sealed ElKnifeSwitch narrows the record to DbElKnifeSwitch
 * and adds its own image, code and specification name field. It relies on the base for the count,
 * the characteristics text and ToString.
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
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Evos.CommonValueObjects;
using Evos.Api.Common.Families;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.SP130;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The concrete knife switch adds only its record type, image and localized FR1 code to the
    /// shared base behaviour.
    /// </summary>
    [Serializable, DbMapType(typeof(DbElKnifeSwitch))]
    [SpecTable(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElRefireSwitch)]
    [SpecTableSb(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElRefireSwitch)]
    [UgoType(3052, Text = ElsLocalizationDictionary.ElKnifeSwitch, Version = Version)]
    public sealed class ElKnifeSwitch : ElKnifeSwitchBase
    {
        public const int Version = 9;
        public ElKnifeSwitch(IAcadNet net)
            : base(net)
        {
        }
        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbElKnifeSwitch Db
        {
            // This hides the base Db with a narrower record type. It is null when DbRef is not a
            // DbElKnifeSwitch, even if the base Db would still see a DbElKnifeSwitchBase.
            get { return DbRef as DbElKnifeSwitch; }
        }

        protected override IDbObject EmptyDbRef() { return DbElKnifeSwitch.EmptyObjRef; }
        public override Enum Image
        {
            get { return ElectricaImages.KnifeSwitch; }
        }

        public override string FiderGadgetCode
        {
            get { return LocalizationManager.Localize(ElsAbbreviationLocalizationDictionary.FR1); }
        }
    }

    public class ElKnifeSwitchBase : ElFiderGadget
    {
        public const int Version = 9;
        /// <summary>
        /// Reported by SpecCount only while no Fider is present; the setter always stores here.
        /// </summary>
        private double _specCount = 1;
        public ElKnifeSwitchBase(IAcadNet net)
            : base(net)
        {
            // Every knife switch starts as a Device, so SpecCount uses the pole-based calculation
            // by default.
            FiderGadgetType = ElFiderGadgetType.Device;
        }

        public DbElKnifeSwitchBase Db
        {
            // The base view of the record. Inom, PoleCount and SpecCount all read through it, so
            // they work for any DbElKnifeSwitchBase record.
            get { return DbRef as DbElKnifeSwitchBase; }
        }

        protected override int GetDbId()
        {
            return DbId;
        }
        private bool IsSingleDevice
        {
            get { return Fider?.MainAcadNodeOwner is ElSingleBox; }
        }

        public override string ToString()
        {
            return Db.DbName;
        }

        [PropertyOrder(102)]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.NominalCurrentFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Electricity, ReadOnly = true)]
        public double Inom
        {
            get { return Db?.DbNominalCur ?? 0; }
        }

        [PropertyOrder(101)]
        [Prisarix.Reflection.Property(Text=ElsLocalizationDictionary.Poles,Category = PlatformLocalizationDictionary.ClassifCat_Electricity, ReadOnly = true)]
        public ElPoleCountEnum PoleCount
        {
            // With no record the switch is treated as single-pole.
            get { return Db?.Poles ?? ElPoleCountEnum.PC_1P; }
        }

        [PropertyOrder(200)]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.MarkerCountFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Common,ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.MarkerCountFieldText)]
        public override double SpecCount
        {
            get
            {
                // Before the switch is attached to a feeder, the stored count is returned
                // unchanged.
                if (Fider == null) return _specCount;
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.Device:
                        // When attached with a record, the count comes from
                        // CalculateCountByPhaseCount applied to the record's poles; without a
                        // record it is 1.
                        if (Db != null && Fider != null) return CalculateCountByPhaseCount(Db.Poles);
                        return 1;
                    default: return 1;
                }
            }
            set { _specCount = value; }
        }
        /// <summary>
        /// The characteristics text is In=, then Inom as rendered by DoubleParser, then A and three
        /// trailing spaces; a missing record shows a current of 0.
        /// </summary>
        protected override string FiderGadgetCharacteristics => "In=" + DoubleParser.ToString(Inom, null) + "A   ";

        
    }
}
