/*
 * Specification row for a control module: the shared device row typed to
 * DbOpsControlAndOperationDevice, using that type's EmptyObjRef as its empty reference.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации модуля управления.
/// </summary>
[SpecTable(Text = AsuDbLocalizationDictionary.Module, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuModuleSpecRow : AsuDeviceSpecRow<DbOpsControlAndOperationDevice>
{
    protected override Data.IDbObject EmptyRow => DbOpsControlAndOperationDevice.EmptyObjRef;
}
