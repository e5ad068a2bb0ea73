/*
 * Specification record mapped to DbScsGcBoltingAccessoryUnits and listed in both spec tables under
 * the wire canal category. Db exposes the referenced database object as the name column. ToString
 * formats that object's name together with the record's count.
 */
using System.ComponentModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.DbObjects;

[DbMapType(typeof(DbScsGcBoltingAccessoryUnits))
 , SpecTable(Text = WireCommonLocalizationDictionary.TrayCanalBoltingUnits_NAME
           , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)
 , SpecTableSb(Text = WireCommonLocalizationDictionary.TrayCanalBoltingUnits_NAME
             , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)]
public sealed class ScsGcBoltingAccessoryUnits : AcadDbData
{
    public ScsGcBoltingAccessoryUnits(Prisarix.Acad.IAcadNet net)
        : base(net)
    {
    }

    #region Реквизиты спецификации
    [SpecField(Text = PlatformLocalizationDictionary.Name_NAME)]
    public DbScsGcBoltingAccessoryUnits Db
    {
        // Yields null when DbRef holds an object of another type, because the as cast does not
        // throw.
        get { return DbRef as DbScsGcBoltingAccessoryUnits; }
    }
    #endregion Реквизиты спецификации

    protected override IDbObject EmptyDbRef()
    {
        // Returns the type's shared EmptyObjRef as this record's empty reference.
        return DbScsGcBoltingAccessoryUnits.EmptyObjRef;
    }

    public override string ToString()
    {
        // The count is formatted with ToInvariantString, so the number does not follow the user's
        // culture.
        return string.Format(WireCommonLocalizationDictionary.SpecRecordWithCount.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());
    }
}
