/*
 * Specification row for an executive device: the shared device row typed to DbOpsExecutiveDevice,
 * using that type's EmptyObjRef as its empty reference.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации исполнительного устройства.
/// </summary>
[SpecTable(Text = ObjectLibOpsLocalizationDictionary.ExecutiveDevice, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuExecutiveDeviceSpecRow : AsuDeviceSpecRow<DbOpsExecutiveDevice>
{
    protected override Data.IDbObject EmptyRow => DbOpsExecutiveDevice.EmptyObjRef;
}
