/*
 * A specification row that references a gutter supplement database record by id and carries an
 * amount and a shared SafeCoef. It also derives IsSingleUnit from the record's supplement kind and
 * cover type. The row always reports itself as a specification object and has no child rows.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;

namespace Prisarix.SCS
{
    [SpecTable(Text = WireCommonLocalizationDictionary.TITLE_SCS_GC_CANAL_SUPPLEMENT,
        Category = WireCommonLocalizationDictionary.WIRE_CANALS_GROUP_NAME)]
    public class SpecGutterSupplementRefToDb : RefToDbObject, IDbSpecificationObject
    {
        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterSupplement.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.EDIT_WINDOW_TITLE)]
        public DbScsGutterSupplement Db => DbRef as DbScsGutterSupplement;

        public bool IsSpec
        {
            get => true;
            set { }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }


        public int DbId { get; set; } = -1;

        /// <summary>
        /// Static, so all rows of this class share one SafeCoef value, starting at 1.
        /// </summary>
        private static double _safeCoef = 1;

        [SpecField(Text = CaeProjectLocalizationDictionary.SAFE_COEF)]
        public double SafeCoef
        {
            get => _safeCoef;
            set => _safeCoef = value;
        }

        [SpecField(Text = PlatformLocalizationDictionary.AMOUNT)]
        public double SpecCount { get; set; } = 1;

        [SpecField(Text = WireCommonLocalizationDictionary.IS_SINGLE_UNIT)]
        public bool IsSingleUnit
        {
            // A cable stop is never a single unit. A record with supplement NONE and cover NONE is
            // also not a single unit. Every other combination is a single unit, for example
            // supplement NONE with a cover type set. All three cases read the referenced Db
            // record.
            get
            {
                if (Db.CanalSupplement == ScsCanalSupplementEnum.CABLE_STOP)
                    return false;

                if (Db.CanalSupplement == ScsCanalSupplementEnum.NONE && Db.CoverType == ScsGcCoverType.NONE)
                    return false;

                return true;
            }
        }
    }
}
