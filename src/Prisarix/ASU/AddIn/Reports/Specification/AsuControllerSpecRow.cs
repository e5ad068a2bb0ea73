/*
 * Specification row for an ASU controller: the shared device row typed to DbOpsController, whose
 * empty reference is DbOpsController.EmptyObjRef.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации контроллера АСУ.
/// </summary>
[SpecTable(Text = AsuDbLocalizationDictionary.Controller, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuControllerSpecRow : AsuDeviceSpecRow<DbOpsController>
{
    protected override Data.IDbObject EmptyRow => DbOpsController.EmptyObjRef;
}
