/*
 * Wraps a DbElFiderUtilities record as an AcadDbData object. Its attributes list it in both spec
 * table kinds under the electrics category, map it to its db type and register it under UgoType id
 * 3083 with the Version constant below.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.SCS;

namespace Prisarix.Electrica;

[DbMapType(typeof(DbElFiderUtilities))]
[SpecTable(Text = ElsLocalizationDictionary.ElFiderUtility,
    Category = ElsLocalizationDictionary.Electrics)]
[SpecTableSb(Text = ElsLocalizationDictionary.ElFiderUtility,
    Category = ElsLocalizationDictionary.Electrics)]
[UgoType(3083, Text = ElsLocalizationDictionary.ElFiderUtility, Version = Version)]
public sealed class ElFiderUtilities : AcadDbData
{
    public const int Version = 3;

    public ElFiderUtilities(IAcadNet net)
        : base(net)
    {
    }

    [SpecField(Text = PlatformLocalizationDictionary.Code)]
    public DbElFiderUtilities Db => DbRef as DbElFiderUtilities;

    protected override IDbObject EmptyDbRef()
    {
        // Hands back the shared EmptyObjRef of DbElFiderUtilities instead of building a new empty
        // record.
        return DbElFiderUtilities.EmptyObjRef;
    }
}
