/*
 * A specification row that references a gutter-canal database record by id, and reports a quantity
 * rounded up to the selected purchase unit. SpecCount holds the raw amount, and
 * SpecCountByUserSelect converts it using the static GutterMeasureUnit. That unit is separate from
 * the one used for cable canals. The row always counts as a specification object and returns no
 * child rows. SafeCoef and GutterMeasureUnit are static, so a change on one instance is seen by
 * every row of this class.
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
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [Acad.UgoType(2104, Version = 3, IsVisibleInUgoEditor = false &&
                                   false, Text = WireCommonLocalizationDictionary.UGO_SCS_GC_CANAL_SEGMENT)]
    [DbMapType(typeof(DbScsGutterCanal))]
    [SpecTable(Text = WireCommonLocalizationDictionary.TITLE_SCS_GC_CANAL_SEGMENT,
        Category = WireCommonLocalizationDictionary.KIT_CATEGORY2)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.TITLE_SCS_GC_CANAL_SEGMENT,
        Category = WireCommonLocalizationDictionary.KIT_CATEGORY2)]
    public sealed class SpecGutterCanalRefToDb : AcadData, IDbSpecificationObject, ICanalRefToDb
    {
        public const int Version = 3;

        /// <summary>
        /// -1 is the default id until a real record id is set; GetDbId returns this value to
        /// resolve DbRef.
        /// </summary>
        public int DbId { get; set; } = -1;

        [SpecField(Text = PlatformLocalizationDictionary.AMOUNT)]
        public double SpecCount { get; set; } = 1;

        public string SpecificationId { get; set; } = string.Empty;

        public SpecGutterCanalRefToDb([NotNull] IAcadNet net) : base(net) { }

        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterCanal.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.EDIT_WINDOW_TITLE)]
        public DbScsGutterCanal Db => DbRef as DbScsGutterCanal;

        /// <summary>
        /// The getter is fixed to true and the setter discards any assignment, so the row is always
        /// treated as a specification row.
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
        /// Returns a new empty list every time, so the row never adds nested report objects.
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
        /// The backing field is static, so every instance of this class reads and writes the same
        /// coefficient, which starts at 1.
        /// </summary>
        private static double _safeCoef = 1;

        [SpecField(Text = CaeProjectLocalizationDictionary.SAFE_COEF)]
        public double SafeCoef
        {
            get => _safeCoef;
            set => _safeCoef = value;
        }

        /// <summary>
        /// A shared static selection, independent of CableMeasureUnit, so gutters and cable canals
        /// can be counted in different units.
        /// </summary>
        public static CanalMeasureUnit GutterMeasureUnit { get; set; } = CanalMeasureUnit.METRE;

        [SpecField(Text = WireCommonLocalizationDictionary.RATE_COUNT)]
        public double SpecCountByUserSelect
        {
            // METRE returns SpecCount as is. PIECE rounds up to whole segments: 5 with SegLength 3
            // gives Ceiling(1.67)=2, so 6; a non-positive SegLength returns SpecCount. BOX returns
            // SpecCount unless both SegLength and CountPerBox are positive, then rounds up to a
            // multiple of LengthInBox: 5 with LengthInBox 4 gives Ceiling(1.25)=2, so 8. Other
            // enum values throw ArgumentOutOfRangeException.
            get
            {
                switch (GutterMeasureUnit)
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
        /// This is always the localized amount unit, regardless of GutterMeasureUnit.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.RATE_COUNT_MEASURE_UNIT)]
        public string SpecCountMeasureUnit => DataBaseLocalizationDictionary.AMOUNT_UNIT.GetLocalizedString();
    }
}
