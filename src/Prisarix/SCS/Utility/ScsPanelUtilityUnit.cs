/*
 * Ties a panel utility node to its database record type and lists it in the specification under
 * the panel utility kits category.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;

namespace Prisarix.SCS.Utility
{
    [DbMapType(typeof(DbScsPanelUtilityUnit))]
    [SpecTable(Text = WireCommonLocalizationDictionary.UtilityNode, Category = WireCommonLocalizationDictionary.PanelUtilityKits)]
    [UgoType(2068, Text = WireCommonLocalizationDictionary.UtilityNode, Version = 3)]
    public sealed class ScsPanelUtilityUnit : AcadDbData
    {
        public new const int Version = 3;


        public ScsPanelUtilityUnit(IAcadNet net) : base(net)
        {
        }
        /// <summary>
        /// Hides the base Db, casting the same DbRef to the panel record; a record of another type
        /// gives null.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DbId)]
        public new DbScsPanelUtilityUnit Db => DbRef as DbScsPanelUtilityUnit;

        /// <summary>
        /// The empty record also fixes DbIdType in AcadDbData, so it reports the panel utility unit
        /// record type.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbScsPanelUtilityUnit.EmptyObjRef;
    }
}
