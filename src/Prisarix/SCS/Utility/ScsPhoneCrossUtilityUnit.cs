/*
 * Ties a phone cross utility unit in the drawing to its database record type, its symbol type and
 * the utility specification table. The typed database record comes from a cast of the generic
 * reference, and an empty placeholder record is supplied when there is none.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;

namespace Prisarix.SCS.Utility
{
    [DbMapType(typeof(DbScsPhoneCrossUtilityUnit))]
    [UgoType(2078, Version = 3, Text = ObjectLibScsLocalizationDictionary.PhoneCrossUtilUnitText)]
    [SpecTable(Category = WireCommonLocalizationDictionary.Utility_Spec_Title, Text = ObjectLibScsLocalizationDictionary.PhoneCrossUtilUnitText)]
    public sealed class ScsPhoneCrossUtilityUnit : AcadDbData
    {
        /// <summary>
        /// Matches the Version given in the symbol type attribute.
        /// </summary>
        public const int Version = 3;
        public ScsPhoneCrossUtilityUnit(IAcadNet net) : base(net) { }

        [SpecField(Text = PlatformLocalizationDictionary.Aditional_Information)]
        public DbScsPhoneCrossUtilityUnit Db => DbRef as DbScsPhoneCrossUtilityUnit;
        protected override IDbObject EmptyDbRef() => DbScsPhoneCrossUtilityUnit.EmptyObjRef;
    }
}
