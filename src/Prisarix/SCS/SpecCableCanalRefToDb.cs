/*
 * A specification row that references a cable-canal database record by id, and reports a quantity
 * rounded up to the selected purchase unit. SpecCount holds the raw amount, and
 * SpecCountByUserSelect converts it using the static CableMeasureUnit, which every instance
 * shares. The row always counts as a specification object and has no child rows. Both SafeCoef and
 * CableMeasureUnit are static, so changing either one on a single instance affects all rows of
 * this class.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Kit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [Acad.UgoType(2105, Version = 3, IsVisibleInUgoEditor = false &&
                                   false, Text = WireCommonLocalizationDictionary.UGO_SCS_CABEL_CANAL_SEGMENT)]
    [DbMapType(typeof(DbScsCabelCanal))]
    [SpecTable(Text = WireCommonLocalizationDictionary.TITLE_SCS_CC_CANAL_SEGMENT,
        Category = WireCommonLocalizationDictionary.KIT_CATEGORY)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.TITLE_SCS_CC_CANAL_SEGMENT,
        Category = WireCommonLocalizationDictionary.KIT_CATEGORY)]
    public sealed class SpecCableCanalRefToDb : AcadData, IDbSpecificationObject, ICanalRefToDb
    {
        public const int Version = 3;

        /// <summary>
        /// -1 is the default id until a record id is assigned; GetDbId returns this value for
        /// resolving DbRef.
        /// </summary>
        public int DbId { get; set; } = -1;

        [SpecField(Text = PlatformLocalizationDictionary.AMOUNT)]
        public double SpecCount { get; set; } = 1;

        public string SpecificationId { get; set; } = string.Empty;

        public SpecCableCanalRefToDb([NotNull] IAcadNet net) : base(net) { }

        protected override IDbObject EmptyDbRef()
        {
            return DbScsCabelCanal.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.EDIT_WINDOW_TITLE)]
        public DbScsCabelCanal Db => DbRef as DbScsCabelCanal;

        /// <summary>
        /// The getter is fixed to true and the setter discards the value, so this row is always
        /// included in the specification.
        /// </summary>
        public bool IsSpec
        {
            get => true;
            set { }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Returns a new empty list on every call, so this row never adds nested rows to a report.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        [SpecField(Text = PlatformLocalizationDictionary.PANEL_UP_HEIGHT_IN_MM)]
        public double UpHeightInMm { get; set; }

        [SpecField(Text = PlatformLocalizationDictionary.PANEL_DOWN_HEIGHT_IN_MM)]
        public double DownHeightInMm { get; set; }

        /// <summary>
        /// The backing field is static, so the value is shared by every instance of this class,
        /// starting at 1.
        /// </summary>
        private static double _safeCoef = 1;

        [SpecField(Text = CaeProjectLocalizationDictionary.SAFE_COEF)]
        public double SafeCoef
        {
            get => _safeCoef;
            set => _safeCoef = value;
        }

        /// <summary>
        /// Static and shared by all instances; SpecCountByUserSelect reads it on every access, so
        /// changing it changes the output of every row.
        /// </summary>
        public static CanalMeasureUnit CableMeasureUnit { get; set; } = CanalMeasureUnit.METRE;

        [SpecField(Text = WireCommonLocalizationDictionary.RATE_COUNT)]
        public double SpecCountByUserSelect
        {
            // METRE returns SpecCount unchanged. PIECE rounds up to a whole number of segments:
            // SpecCount 7.3 with SegLength 2 gives Ceiling(3.65)=4, so 8. BOX first requires
            // positive SegLength and CountPerBox, otherwise it returns SpecCount, and then rounds
            // up to a multiple of LengthInBox: 7.3 with LengthInBox 5 gives Ceiling(1.46)=2, so
            // 10. Any other enum value throws ArgumentOutOfRangeException.
            get
            {
                switch (CableMeasureUnit)
                {
                    case CanalMeasureUnit.METRE:
                        return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        return Db.SegLength <= 0
                            ? SpecCount
                            : Math.Ceiling(SpecCount / Db.SegLength) * Db.SegLength;
                    case CanalMeasureUnit.BOX:
                        if (Db.SegLength <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;
                        return Math.Ceiling(SpecCount / Db.LengthInBox) * Db.LengthInBox;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The label is the same localized amount unit whatever CableMeasureUnit is selected.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.RATE_COUNT_MEASURE_UNIT)]
        public string SpecCountMeasureUnit => DataBaseLocalizationDictionary.AMOUNT_UNIT.GetLocalizedString();
    }
}
