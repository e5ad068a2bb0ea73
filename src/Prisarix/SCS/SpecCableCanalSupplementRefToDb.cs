/*
 * A specification row, marked obsolete, that references a cable-canal supplement database record
 * by id and carries a plain amount with no unit conversion. The row always reports itself as a
 * specification object and has no child rows.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [Obsolete]
    [SpecTable(Text = WireCommonLocalizationDictionary.TITLE_SCS_CC_CANAL_SUPPLEMENT,
        Category = WireCommonLocalizationDictionary.WIRE_CANALS_GROUP_NAME)]
    public class SpecCableCanalSupplementRefToDb : RefToDbObject, IDbSpecificationObject
    {
        protected override IDbObject EmptyDbRef()
        {
            return DbScsCableCanalSupplement.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.EDIT_WINDOW_TITLE)]
        public DbScsCableCanalSupplement Db => DbRef as DbScsCableCanalSupplement;

        public bool IsSpec
        {
            get => true;
            set { }
        }

        /// <summary>
        /// Returns the stored DbId, which stays -1 until an id is set.
        /// </summary>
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
        /// Static backing field, so SafeCoef is one value shared by all rows of this class. It is
        /// separate from the fields of the other spec classes.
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
    }
}
