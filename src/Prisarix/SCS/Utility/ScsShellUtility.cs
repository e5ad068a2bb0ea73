/*
 * Ties a shell utility item to its database record type and lists it in the specification under
 * the utility kits for tables.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;

namespace Prisarix.SCS.Utility
{
    [DbMapType(typeof(DbScsShellUtility))]
    [SpecTable(Text = WireCommonLocalizationDictionary.UtilityShellItem, Category = WireCommonLocalizationDictionary.UtilityKitForTables)]
    [UgoType(2065, Text = WireCommonLocalizationDictionary.UtilityShellItem, Version = 3)]
    public sealed class ScsShellUtility : AcadDbData
    {
        public new const int Version = 3;
        public ScsShellUtility(IAcadNet net) : base(net)
        {
        }

        [SpecField(Text = PlatformLocalizationDictionary.DbId)]
        public new DbScsShellUtility Db => DbRef as DbScsShellUtility;

        protected override IDbObject EmptyDbRef() => DbScsShellUtility.EmptyObjRef;
    }
}
