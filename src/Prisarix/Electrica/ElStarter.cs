/*
 * Models a starter-type switching gadget on a feeder, backed by a DbElStarter catalogue record
 * that supplies every displayed value. Apart from a fallback quantity, the class keeps no state of
 * its own. Read-only properties expose the record's pole count, nominal current and fault-current
 * bounds, defaulting to P1 or zero when no record is attached. FiderGadgetCode and
 * FiderGadgetCharacteristics build the designation and characteristic text from the record's
 * device and starter types. SpecCount compares the record's phase count with that of the owning
 * Fider.
 */
using System;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using static Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElStarter))]
    [SpecTable(Text = ElsLocalizationDictionary.StarterDescription, Category = ElsLocalizationDictionary.ESN)]
    [SpecTableSb(Text = ElsLocalizationDictionary.StarterDescription, Category = ElsLocalizationDictionary.ESN)]
    [UgoType(3051, Text = ElsLocalizationDictionary.StarterAutomaticSwitch, Version = 9)]
    [Serializable]
    public sealed class ElStarter : ElFiderGadget, IElStarter
    {
        /// <summary>
        /// Стартер
        /// </summary>
        public ElStarter(IAcadNet net) : base(net)
        {
            // Starts as a Normal gadget, the only type for which SpecCount can differ from 1 once
            // a Fider is attached.
            FiderGadgetType = ElsEnums.ElFiderGadgetType.Normal;
        }

        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 9;
        [SpecField(Text = PlatformLocalizationDictionary.Type)]
        public DbElStarter Db => DbRef as DbElStarter;


        protected override IDbObject EmptyDbRef()
        {
            return DbElStarter.EmptyObjRef;
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        bool IsSingleDevice => Fider?.MainAcadNodeOwner is ElSingleBox;

        public override Enum Image => ElectricaImages.Starter;

        public override string ToString()
        {
            return Db.DbName;
        }

        public override string FiderGadgetCode
        {
            get
            {
                // Without a record the base code is used, so the lookups below always have a
                // record to read.
                if (Db == null) return base.FiderGadgetCode;
                
                // Device type is tested first, so a record of the Safe device type gets "K"
                // whatever its starter type.
                if (Db.DbDeviceType == ElsEnums.ElDeviceTypeEnum.Safe) return "K";  
                
                // For other device types the starter type picks the code; KMT goes through the
                // localization dictionary, the other listed types use fixed strings.
                switch (Db.DbStarterType)
                {
                    case ElsEnums.ElStarterTypeEnum.Hand:
                        return "KMR";
                    case ElsEnums.ElStarterTypeEnum.KMT:
                        return ElsAbbreviationLocalizationDictionary.KMT.Localize();
                    case ElsEnums.ElStarterTypeEnum.Power:
                        return "KMS";
                    default:
                        // Any starter type not listed falls back to the base code.
                        return base.FiderGadgetCode;
                }
            }
        }

        [PropertyOrder(101)]
        [Property(Text = ElsLocalizationDictionary.ElCurrentMag, Category = PlatformLocalizationDictionary.Connection,ReadOnly = true)]
        public ElsEnums.ElPoleCountEnum PoleCount => Db?.DbPoleCount ?? ElsEnums.ElPoleCountEnum.P1;

        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.Inom, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        public double Inom => Db?.DbNominalCur ?? 0;

        /// <summary>
        /// Shown subject to the DbDeviceTypeIsStarter dynamic filter, as is the upper bound below;
        /// both read 0 with no record.
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = ElsLocalizationDictionary.ElLoadCurrentMag, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(DbDeviceTypeIsStarter))]
        public double LowBound => Db?.LowBoundFaultCurrent ?? 0;

        [PropertyOrder(104)]
        [Property(Text = ElsLocalizationDictionary.ElHighLoadCurrentMag, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(DbDeviceTypeIsStarter))]

        public double HightBound => Db?.HightBoundFaultCurrent ?? 0;


        private double _specCount = 1;

        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.SortCountCategory, Category = PlatformLocalizationDictionary.Other, ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.SortCountCategory)]
        public override double SpecCount
        {
            get
            {
                // Without a Fider the value stored by the setter, 1 by default, is reported;
                // non-Normal gadgets count as 1.
                if (Fider == null) return _specCount;
                if (FiderGadgetType != ElsEnums.ElFiderGadgetType.Normal) return 1;
                // Example: a record with phase count P1 placed on a Fider whose PhaseCount is P2
                // counts as 3 units; every other combination counts as 1.
                if (Db != null && Fider != null && Db.PhaseCount == DbFider.PhaseCountEnum.P1 &&
                    Fider.PhaseCount == DbFider.PhaseCountEnum.P2) return 3;
                return 1;
            }
            set { _specCount = value; }
        }

        protected override string FiderGadgetCharacteristics
        {
            get
            {
                var sb = new StringBuilder();
                // The rated current is always included; ToString with a null provider formats it
                // in the current culture.
                sb.Append(string.Format(ElsLocalizationDictionary.SpecRatedCur.GetLocalizedString(), 
                    Inom.ToString((IFormatProvider)null)));
                // Only the Automatic device type appends the release range, written from LowBound
                // and HightBound in invariant format.
                if (Db.DbDeviceType == ElsEnums.ElDeviceTypeEnum.Automatic)
                {
                    sb.Append(string.Format(ElsLocalizationDictionary.SpecReleaseRange.GetLocalizedString(), 
                        LowBound.ToInvariantString(null), HightBound.ToInvariantString(null)));
                }
                return sb.ToString();
            }
        }
    }
}
