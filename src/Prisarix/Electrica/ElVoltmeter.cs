/*
 * Models a voltmeter placed on a feeder as an additional device, backed by a DbElVoltmeter record
 * for its phase count and upper measuring bound. Unlike the protective gadgets, its specification
 * quantity is a user-editable integer Count. CopyFromDb can load Count from a
 * DbCustomCountFiderGadget, and SpecCount exposes it as a double.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElVoltmeter))]
    [SpecTable(Text = ElsLocalizationDictionary.VoltmeterDesc, Category = ElsLocalizationDictionary.ViewingDevice)]
    [SpecTableSb(Text = ElsLocalizationDictionary.VoltmeterDesc, Category = ElsLocalizationDictionary.ViewingDevice)]
    [UgoType(3102, Text = ElsLocalizationDictionary.TableType_3102, Version = 6)]
    public sealed class ElVoltmeter : ElFiderGadget
    {
        /// <summary>
        /// Вольтметр
        /// </summary>
        public ElVoltmeter(IAcadNet net) : base(net)
        {
            // Marked AdditionalDevice rather than Normal at construction.
            FiderGadgetType = ElsEnums.ElFiderGadgetType.AdditionalDevice;
        }
        public const int Version = 6;

        [SpecField(Text = PlatformLocalizationDictionary.Type)]
        public DbElVoltmeter Db => DbRef as DbElVoltmeter;

        protected override IDbObject EmptyDbRef() => DbElVoltmeter.EmptyObjRef;

        protected override int GetDbId() => DbId;
        public override Enum Image => ElectricaImages.Voltmeter;

        [PropertyOrder(101)]
        [Property(Text = ElsLocalizationDictionary.PhaseCount, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        public DbFider.PhaseCountEnum PhaseCount => (Db as DbElControlMeasureDevice)?.PhaseCount ?? DbFider.PhaseCountEnum.P1;

        [PropertyOrder(102)]
        [Property(Text = ElsLocalizationDictionary.UpperMeasureBound, Category = PlatformLocalizationDictionary.Connection)]
        public double UpperMeasureBound => Db?.UpperMeasureBound ?? 0;

        /// <summary>
        /// Defaults to 1, so a new voltmeter is specified as one unit.
        /// </summary>
        int _count = 1;

        [UgoProperty]
        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.SortCountCategory, Category = PlatformLocalizationDictionary.Other)]
        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                // Notifies RectTitle so the drawn title reflects the new count.
                NotifyPropertyChanged("RectTitle");
            }
        }

        /// <summary>
        /// Loads Count only when the provider is a DbCustomCountFiderGadget, then runs the base
        /// copy in either case.
        /// </summary>
        public override void CopyFromDb(DbObjectProvider dbFiderGadget)
        {
            (dbFiderGadget as DbCustomCountFiderGadget)?.Apply(dbElCustomCount=> Count = dbElCustomCount.Count);
            base.CopyFromDb(dbFiderGadget);
        }

        protected override string FiderGadgetCharacteristics
        {
            get
            {
                // The bound is formatted in the current culture, as the null provider selects it.
                return string.Format(ElsLocalizationDictionary.SocUpperMeasureBound.GetLocalizedString(), UpperMeasureBound.ToString((IFormatProvider)null));
            }
        }

        [SpecField(Text = PlatformLocalizationDictionary.SortCountCategory)]
        public override double SpecCount
        {
            get { return Count; }
            // Truncates toward zero: assigning 2.7 stores Count 2, and it goes through Count so
            // the title notification fires.
            set { Count = (int)value; }
        }
    }
}
