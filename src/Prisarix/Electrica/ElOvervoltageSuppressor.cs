/*
 * Models an overvoltage suppressor placed on a feeder as a device gadget, backed by a catalogue
 * record exposed through Db. The user-editable CircuitConnectionType is loaded from a gadget
 * record in CopyFromDb, and it selects the marking code. The specification count comes from the
 * record's pole count once the suppressor sits on a feeder. Before that, the count is whatever
 * value was last assigned.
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
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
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
using Prisarix.ObjectLib.ESN.Db.PanelBoard;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElOvervoltageSuppressor))]
    [SpecTable(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElOverVoltage)]
    [SpecTableSb(Category = ElsLocalizationDictionary.Spec_Main, Text = ElsLocalizationDictionary.ElOverVoltage)]
    [UgoType(3106, Text = ElsLocalizationDictionary.ElOverVoltage, Version = Version)]
    public sealed class ElOvervoltageSuppressor : ElFiderGadget
    {
        public const int Version = 6;
        /// <summary>
        /// Returned by SpecCount only while no Fider is present; assignments land here regardless
        /// of attachment.
        /// </summary>
        private double _specCount = 1;
        public ElOvervoltageSuppressor(IAcadNet net)
            : base(net)
        {
            // Defaulting to Device routes SpecCount through the pole-count calculation.
            FiderGadgetType = ElFiderGadgetType.Device;
        }

        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbElOvervoltageSuppressor Db
        {
            get { return DbRef as DbElOvervoltageSuppressor; }
        }

        protected override IDbObject EmptyDbRef() { return DbElOvervoltageSuppressor.EmptyObjRef; }
        protected override int GetDbId()
        {
            return DbId;
        }
        public override Enum Image
        {
            get { return ElectricaImages.OvervoltageSuppressor; }
        }
        public override string ToString()
        {
            return Db.DbName;
        }
        public override string FiderGadgetCode
        {
            get
            {
                switch (CircuitConnectionType)
                {
                    case ElCircuitConnectionType.SERIAL:
                        // A serial connection is marked FV; every other connection type, including
                        // the enum's default value, is marked FVP.
                        return "FV";

                    default:
                        return "FVP";

                }
            }
        }

        /// <summary>
        /// This is not read-only, unlike PoleCount. CopyFromDb overwrites it when loading from a
        /// DbElOvervoltageSuppressorGadget.
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.CircuitConnection, Category = PlatformLocalizationDictionary.ClassifCat_Common)]
        [PropertyOrder(202)]
        public ElCircuitConnectionType CircuitConnectionType { get; set; }

        [PropertyOrder(101)]
        [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.Poles, Category = PlatformLocalizationDictionary.ClassifCat_Electricity, ReadOnly = true)]
        public ElPoleCountEnum PoleCount
        {
            // Without a record the suppressor is treated as single-pole.
            get { return Db?.PoleCount ?? ElPoleCountEnum.PC_1P; }
        }

        [PropertyOrder(200)]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.MarkerCountFieldText, Category = PlatformLocalizationDictionary.ClassifCat_Common, ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.MarkerCountFieldText)]
        public override double SpecCount
        {
            get
            {
                // Detached from a feeder, the stored count is reported instead of a computed one.
                if (Fider == null) return _specCount;
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.Device:
                        // When attached with a record, the count is delegated to
                        // CalculateCountByPhaseCount with the record's pole count; a missing
                        // record falls back to 1.
                        if (Db != null && Fider != null) return CalculateCountByPhaseCount(Db.PoleCount);
                        return 1;
                    default: return 1;
                }
            }
            set { _specCount = value; }
        }

        public override void CopyFromDb(DbObjectProvider dbFiderGadget)
        {
            // Only gadget records of this exact kind carry a connection type; other providers
            // leave CircuitConnectionType as it was and go straight to the base copy.
            var dbOvervoltageSuppressorGadget = dbFiderGadget as DbElOvervoltageSuppressorGadget;
            if (dbOvervoltageSuppressorGadget != null)
            {
                CircuitConnectionType = dbOvervoltageSuppressorGadget.CircuitConnectionType;
            }
            base.CopyFromDb(dbFiderGadget);
        }
    }
}
