/*
 * Specification record mapped to DbScsGcCoverUnit and shown in both spec tables under the wire
 * canal category. The database object fills the name column. ToString combines its name with the
 * record's count.
 */
using System.ComponentModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.DbObjects;

[DbMapType(typeof(DbScsGcCoverUnit))
 , SpecTable(Text = WireCommonLocalizationDictionary.TrayCanalCoverUnit_NAME
           , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)
 , SpecTableSb(Text = WireCommonLocalizationDictionary.TrayCanalCoverUnit_NAME
             , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)]
public sealed class ScsGcCoverUnit : AcadDbData
{
    public ScsGcCoverUnit(Prisarix.Acad.IAcadNet net)
        : base(net)
    {
    }

    #region Реквизиты спецификации
    [SpecField(Text = PlatformLocalizationDictionary.Name_NAME)]
    public DbScsGcCoverUnit Db
    {
        // Null if DbRef holds some other database type, since the as cast does not throw.
        get { return DbRef as DbScsGcCoverUnit; }
    }
    #endregion Реквизиты спецификации

    protected override IDbObject EmptyDbRef()
    {
        // Supplies the shared EmptyObjRef of the cover unit type as the empty reference.
        return DbScsGcCoverUnit.EmptyObjRef;
    }

    public override string ToString()
    {
        // The count is rendered with invariant formatting, independent of the user's culture.
        return string.Format(WireCommonLocalizationDictionary.SpecRecordWithCount.GetLocalizedString(), 
            Db.DbName, 
            SpecCount.ToInvariantString());
    }
}
