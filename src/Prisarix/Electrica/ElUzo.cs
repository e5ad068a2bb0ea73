/*
 * Models a protective switching gadget on a feeder, backed by a DbElUzo catalogue record. Its
 * release current CurrentUzo is the only rating held locally. CopyFromDb fills it from a
 * DbElUzoGadget, and the nested CurrentUzoValuesProvider offers the record's CurrentScaleUzo
 * values as choices in the property grid. Nominal current and pole count are read from the record.
 * The specification text and SpecCount also consult the owning Fider, falling back to empty text
 * or the stored count when none is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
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
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElUzo))]
    [SpecTable(Text = ElsLocalizationDictionary.DescriptionUzo, Category = ElsLocalizationDictionary.ESN)]
    [SpecTableSb(Text = ElsLocalizationDictionary.DescriptionUzo, Category = ElsLocalizationDictionary.ESN)]
    [UgoType(3077, Text = ElsLocalizationDictionary.UzoDescription, Version = 6)]
    [Serializable]
    public sealed class ElUzo : ElFiderGadget
    {
        /// <summary>
        /// Устройство защитного отключения
        /// </summary>
        public ElUzo(IAcadNet net) : base(net)
        {
            // Starts as a Normal gadget, the only type for which SpecCount looks at phase and pole
            // counts.
            FiderGadgetType = ElsEnums.ElFiderGadgetType.Normal;
        }

        public const int Version = 6;

        /// <summary>
        /// Null when DbRef holds a record of another type; PoleCount and Inom then report P1 and 0.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Type)]
        public DbElUzo Db => DbRef as DbElUzo;

        protected override IDbObject EmptyDbRef()
        {
            return DbElUzo.EmptyObjRef;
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

        [SpecField(Text = ElsLocalizationDictionary.ProtectionDeviceUzo, Category = PlatformLocalizationDictionary.Info)]
        public string InstParams
        {
            get
            {
                // No Fider means no residual current to report, so the specification field is left
                // empty.
                if (Fider == null)
                    return string.Empty;
                var sb = new StringBuilder();
                // The Fider's residual current is formatted in the current culture and joined to
                // the nominal current by ", " to form one text.
                sb.Append(string.Format(ElsLocalizationDictionary.InstCur.GetLocalizedString(), Fider.InstUzoCurrent.ToString((string)null)));
                sb.Append(", ");
                sb.Append(string.Format(ElsLocalizationDictionary.SpecRatedCur.GetLocalizedString(), Inom.ToString((IFormatProvider)null)));
                return sb.ToString();
            }
        }

        public override Enum Image => ElectricaImages.Uzo;
        public override string FiderGadgetCode => "QD";

        [PropertyOrder(101)]
        [Property(Text = ElsLocalizationDictionary.ElCurrentMag, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        public ElUzoPoleCountEnum PoleCount => Db?.DbPoleCount ?? ElUzoPoleCountEnum.P1;

        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.Inom, Category = PlatformLocalizationDictionary.Connection, ReadOnly = true)]
        public double Inom => Db?.DbNominalCur ?? 0;


        /// <summary>
        /// Release current chosen by the user or copied from the gadget record; it stays 0 until
        /// assigned.
        /// </summary>
        double _currentUzo;

        [UgoProperty]
        [PropertyOrder(104)]
        [Property(Text = ElsLocalizationDictionary.ReleaseCurrent, Category = PlatformLocalizationDictionary.Connection)]
        [TypeConverter(typeof(CurrentUzoValuesProvider))]
        public double CurrentUzo
        {
            get => _currentUzo;
            set
            {
                _currentUzo = value;
                // Notifies RectTitle rather than CurrentUzo so the drawn title showing this value
                // refreshes.
                NotifyPropertyChanged("RectTitle");
            }
        }

        /// <summary>
        /// Both currents are written in invariant format, unlike InstParams, which uses the current
        /// culture.
        /// </summary>
        protected override string FiderGadgetCharacteristics => string.Format(ElsLocalizationDictionary.CharUzo.GetLocalizedString(),
                                                                     Inom.ToInvariantString(null),
                                                                     CurrentUzo.ToInvariantString(null));

        /// <summary>
        /// Supplies the allowed CurrentUzo values to the TypeConverter by parsing the record's
        /// CurrentScaleUzo text.
        /// </summary>
        private sealed class CurrentUzoValuesProvider : ValueListConverter<ElUzo, double>
        {
            protected override List<double> GetValues(ElUzo uzo)
            {
                // A null gadget yields an empty list, so the editor shows no choices.
                if (uzo == null)
                    return new List<double>();
                return StringToDoubleParser.ConvertStringToDoubleList(uzo.Db.CurrentScaleUzo);
            }
        }

        private double _specCount = 1;

        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.SortCountCategory, Category = PlatformLocalizationDictionary.Other, ReadOnly = true)]
        [SpecField(Text = PlatformLocalizationDictionary.SortCountCategory)]
        public override double SpecCount
        {
            get
            {
                // Without a Fider the value last assigned through the setter, 1 by default, is
                // reported.
                if (Fider == null) return _specCount;
                if (FiderGadgetType != ElsEnums.ElFiderGadgetType.Normal) return 1;

                if (Db != null && Fider != null)
                {
                    // A single-phase Fider counts as 1 unit whatever the device's pole count.
                    if (Fider.PhaseCount == DbFider.PhaseCountEnum.P1)
                        return 1;
                    else if (Fider.PhaseCount == DbFider.PhaseCountEnum.P2)
                        switch (Db.DbPoleCount)
                        {
                            // On a P2 Fider the count falls as the device's pole count rises: 1 or
                            // 2 poles gives 3 units, 3 poles gives 2, and 4 to 6 poles gives 1.
                            case ElUzoPoleCountEnum.P1:
                            case ElUzoPoleCountEnum.P2:
                                return 3;
                            case ElUzoPoleCountEnum.P3:
                                return 2;
                            case ElUzoPoleCountEnum.P4:
                            case ElUzoPoleCountEnum.P5:
                            case ElUzoPoleCountEnum.P6:
                                return 1;
                        }
                }
                // Reached with a missing record, a Fider phase count other than P1 or P2, or a
                // pole count not listed above.
                return 1;
            }
            set { _specCount = value; }
        }

        public override void CopyFromDb(DbObjectProvider dbFiderGadget)
        {
            (dbFiderGadget as DbElUzoGadget)?.Apply(_dbObject =>
            {
                CurrentUzo = _dbObject.CurrentUzo;
            });
            // Runs after CurrentUzo is set; a provider of another type skips the lambda and gets
            // only the base copy.
            base.CopyFromDb(dbFiderGadget);
        }
    }
}
