/*
 * Represents a gutter bolting object in the drawing bound to a DbScsGutterBolting record,
 * registered as UGO type 2064 and listed in the gutter spec tables; it supplies only the typed
 * record, the empty record and its display title.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.BoM.Spec;
namespace Prisarix.SCS
{
    [DbMapType(typeof(DbScsGutterBolting))]
    [UgoType(2064, Version = ScsGutterBolting.Version, Text = WireCommonLocalizationDictionary.AcadUgoTypesGutterBolting)]
    [SpecTable(Category = WireCommonLocalizationDictionary.SpecCategoryGsElementGf, Text = WireCommonLocalizationDictionary.SpecTableTitleGutterBolting)]
    [SpecTableSb(Category = WireCommonLocalizationDictionary.SpecCategoryGsElementGf, Text = WireCommonLocalizationDictionary.SpecTableTitleGutterBolting)]
    public sealed class ScsGutterBolting : AcadDbData
    {
        /// <summary>
        /// Passed to UgoType as the stored-object version.
        /// </summary>
        public const int Version = 3;
        public ScsGutterBolting(IAcadNet net)
            : base(net)
        {
        }
        #region Свойства
        [SpecField(Text = PlatformLocalizationDictionary.ColumnEName)]
        public DbScsGutterBolting Db { get { return DbRef as DbScsGutterBolting; } }
        /// <summary>
        /// Used as the record when no bolting record is linked.
        /// </summary>
        protected override IDbObject EmptyDbRef() {
            return DbScsGutterBolting.EmptyObjRef;
        }
        #endregion
        public override String ToString() {
            // Title combines the record name with the spec count formatted invariantly.
            return string.Format(WireCommonLocalizationDictionary.UgoTitleNameFmt.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());
        }
    }
}
