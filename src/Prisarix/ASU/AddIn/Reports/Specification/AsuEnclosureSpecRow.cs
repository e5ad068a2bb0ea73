/*
 * Specification row for an ASU enclosure: the shared device row typed to DbOpsShell, whose empty
 * reference is DbOpsShell.EmptyObjRef.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации оболочки АСУ.
/// </summary>
[SpecTable(Text = WireCommonLocalizationDictionary.Enclosure, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuEnclosureSpecRow : AsuDeviceSpecRow<DbOpsShell>
{
    protected override Data.IDbObject EmptyRow => DbOpsShell.EmptyObjRef;
}
