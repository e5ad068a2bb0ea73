/*
 * Models a protection device on a feeder, backed by a DbElSafeDevice catalogue record reached
 * through DbRef. The nominal Current is held locally. CopyFromDb fills it from a
 * DbElSafeDeviceGadget, and the property grid offers its choices through
 * InstCurrentValuesProvider, while CurrentValues parses the record's current scale into a list.
 * Specification output uses the owning Fider for the instantaneous current text and the record's
 * pole count for the quantity. Both fall back to empty text or the stored count while no Fider is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.DbObjects;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElSafeDevice))]
    [SpecTable(Text = ElsLocalizationDictionary.SafeDevice, Category = ElsLocalizationDictionary.ESN)]
    [SpecTableSb(Text = ElsLocalizationDictionary.SafeDevice, Category = ElsLocalizationDictionary.ESN)]
    [UgoType(3028, Text = ElsLocalizationDictionary.FuseDescription, Version = 8)]
    public sealed class ElSafeDevice : ElFiderGadget
    {
        public const int Version = 8;
        private double _current;

        public ElSafeDevice( IAcadNet net ) : base(net)
        {
            // Starts as a Normal gadget, the only type for which SpecCount derives the quantity
            // from the pole count.
            FiderGadgetType = ElsEnums.ElFiderGadgetType.Normal;
        }
        /// <summary>
        /// Null when DbRef holds a record of another type; PoleCount and CurrentValues guard with
        /// ?. or a null check, falling back to P1 or an empty list.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Type)] 
        public DbElSafeDevice Db => DbRef as DbElSafeDevice;

        protected override IDbObject EmptyDbRef()
        {
            return DbElSafeDevice.EmptyObjRef;
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        public override string ToString()
        {
            return Db.DbName;
        }


        bool IsSingleDevice => Fider?.MainAcadNodeOwner is ElSingleBox;


        [SpecField(Text = ElsLocalizationDictionary.ProtectionDevice, Category = PlatformLocalizationDictionary.Info)]
        public string InstParams
        {
            get
            {
                if (Fider == null)
                    return string.Empty;
                // Formats the Fider's instantaneous current into the localized template; the null
                // format string selects the default numeric format.
                return string.Format(ElsLocalizationDictionary.SpecInstCur.GetLocalizedString(), Fider.InstCurrent.ToString((string)null));
            }
        }

        public override Enum Image => ElectricaImages.SafeFuse;
        public override string FiderGadgetCode => "FU";

        [PropertyOrder(101)]
        [Property(Text = ElsLocalizationDictionary.ElCurrentMag, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        public ElsEnums.ElPoleCountEnum PoleCount => Db?.DbPoleCount ?? ElsEnums.ElPoleCountEnum.P1;

        [UgoProperty]
        [PropertyOrder( 106 )]
        [Property( Text = ElsLocalizationDictionary.PropNominalCurrent, Category = PlatformLocalizationDictionary.Connection)]
        [TypeConverter( typeof( InstCurrentValuesProvider<DbElSafeDevice> ) )]
        public double Current
        {
            get => _current;
            set
            {
                _current = value;
                // Raises the notification for RectTitle rather than Current, so the drawn title
                // showing this value is refreshed whenever it changes.
                NotifyPropertyChanged("RectTitle");
            }
        }

        /// <summary>
        /// Parses the record's CurrentScale text into the candidate currents; yields an empty list
        /// when no record is attached.
        /// </summary>
        public List<double> CurrentValues => Db != null ? StringToDoubleParser.ConvertStringToDoubleList(Db.CurrentScale) : new List<double>();


        protected override string FiderGadgetCharacteristics => string.Format(ElsLocalizationDictionary.CharDevice.GetLocalizedString(), 
                                                                     Current.ToString((IFormatProvider)null));

        private double _specCount = 1;

        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.SortCountCategory, Category = PlatformLocalizationDictionary.Other, ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.SortCountCategory)]
        public override double SpecCount
        {
            get
            {
                // With no Fider there is nothing to derive from, so the value last assigned
                // through the setter (initially 1) is reported.
                if (Fider == null) return _specCount;
                if (FiderGadgetType != ElsEnums.ElFiderGadgetType.Normal) return 1;
                // The count comes from the base-class CalculateCountByPhaseCount applied to the
                // record's pole count; with no record it is 1.
                if (Db != null && Fider != null) return CalculateCountByPhaseCount(Db.DbPoleCount);
                return 1;
            }
            // The stored value is only read back while Fider is null.
            set { _specCount = value; }
        }

        public override void CopyFromDb( DbObjectProvider dbFiderGadget )
        {
            (dbFiderGadget as DbElSafeDeviceGadget)?.Apply( _dbObject =>
            {
                Current = _dbObject.Current;
            });
            // The base copy runs after Current is assigned; a provider of any other type skips the
            // lambda and only the base copy happens.
            base.CopyFromDb( dbFiderGadget );
        }
    }
}
